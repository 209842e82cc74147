/*
 * Plays the game through text commands given to Run (taps, waits, clicks, keys) and checks the
 * labels Text reads back, the Game_Statistic counters, the log and the prefs file. Restart starts
 * the game again from its save, so a test sees what persists, and PlayerPrefs values set before a
 * Restart pick the starting location.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The core jobs, played through the host as a player types them.</summary>
public class CoreJobTests : GameTest
{
    /// <summary>Taps until the current enemy is repaired, then lets the coins land.</summary>
    void Kill()
    {
        // The 500-tap cap ends the loop even if the label never reads Repaired!, so the test still
        // reaches its assertions.
        for (int i = 0; i < 500 && Text("Battle/EnemyHp") != "Repaired!"; i++) Run("tap");
        Run("wait 1.3");
    }

    [Fact]
    public void NewGameStartsWithTheGiftAndASaveComesBack()
    {
        // Each level-1 kill pays 1 gold, so after two kills and a Restart, 2 gold and 2 / 10 show
        // that both kills were saved.
        Assert.Equal("0", Text("Top/Gold"));
        Assert.Equal("10", Text("Top/Crystals"));
        Assert.Equal("1 Lvl", Text("Battle/Level"));
        Assert.Equal("0 / 10", Text("Battle/Kills"));
        Assert.StartsWith("Broken", Text("Battle/EnemyName"));
        Assert.Equal("10 HP", Text("Battle/EnemyHp"));
        Kill();
        Kill();
        Restart();
        Assert.Equal("2", Text("Top/Gold"));
        Assert.Equal("10", Text("Top/Crystals"));
        Assert.Equal("2 / 10", Text("Battle/Kills"));
    }

    [Fact]
    public void TapLowersTheEnemyHpAndCountsTheCombo()
    {
        // One tap from 10 HP leaves 9: with no units bought, a tap does 1 damage.
        Run("tap");
        Assert.Equal("9 HP", Text("Battle/EnemyHp"));
        Assert.Equal("Combo: 1", Text("Battle/Combo"));
        Assert.Equal(1, (int)Game_Statistic.Clicks);
    }

    [Fact]
    public void AtMostTheAllowanceOfTapsCountsInASecond()
    {
        // Of fifty taps sent at once at location 51, only 15 or 16 count as clicks.
        PlayerPrefs.SetInt("LocationComplete", 50);
        PlayerPrefs.SetInt("CurrentLocation", 51);
        Restart();
        Run("tap 50");
        Assert.InRange((int)Game_Statistic.Clicks, 15, 16);
    }

    [Fact]
    public void KillPaysTheKillGoldAndBringsTheNextEnemy()
    {
        // Six taps repair the first enemy, matching the six clicks the statistics test reads after
        // one Kill.
        for (int i = 0; i < 6; i++) Run("tap");
        Assert.Equal("Repaired!", Text("Battle/EnemyHp"));
        Run("wait 1.3");
        Assert.Equal("1", Text("Top/Gold"));
        Assert.Equal("1", Text("Top/GoldTotal"));
        Assert.Equal("1 / 10", Text("Battle/Kills"));
        Assert.Equal("10 HP", Text("Battle/EnemyHp"));
        Assert.Contains("CoinText: 1", Run("show CoinText"));
    }

    [Fact]
    public void BuyingUnitsSpendsGoldAndRaisesDamage()
    {
        // Traced: 60 gold less unit 1's cost of 5 leaves 55, and one second of unit 2's 5 DPS
        // takes the enemy from 10 to 5 HP. The last click leaves unit 2 at level 1, and BuyUnits
        // stays at 2.
        Assert.Contains("no active object", Run("click Unit_1_Buy"));
        GiveGold(60);
        Run("click Unit_1_Buy");
        Assert.Equal("55", Text("Top/Gold"));
        Assert.Equal("1 Lvl", Text("Unit_1/Level"));
        Assert.Equal("6", Text("Unit_1/Cost"));
        Assert.Equal("2 per tap", Text("Unit_1/Damage"));
        Run("wait 1.1", "click Unit_2_Buy");
        Assert.Equal("5 DPS", Text("Unit_2/Damage"));
        Assert.Equal("5 DPS", Text("Top/Dps"));
        Assert.Equal("54", Text("Unit_2/Cost"));
        Run("wait 1");
        Assert.Equal("5 HP", Text("Battle/EnemyHp"));
        Run("click Unit_2_Buy");
        Assert.Equal("1 Lvl", Text("Unit_2/Level"));
        Assert.Equal(2, (int)Game_Statistic.BuyUnits);
    }

    [Fact]
    public void TenKillsOpenTheNextLevelAndTheFifthIsABossOnATimer()
    {
        Run("click Farm");
        for (int i = 0; i < 10; i++) Kill();
        Assert.Equal("10 / 10", Text("Battle/Kills"));
        Run("click ArrowRight2");
        Assert.Equal("2 Lvl", Text("Battle/Level"));
        Assert.Equal("0 / 10", Text("Battle/Kills"));
        Run("click ArrowLeft2", "click ArrowRight2");
        Assert.Equal(1, (int)Game_Statistic.LocationComplete);
        Assert.Equal(2, (int)Game_Statistic.CurrentLocation);

        // Location 4 with 9 kills saved makes one Kill reach level 5, a boss level needing one
        // kill against a 30-second timer; the timer is back at 30.0 after a Restart, and letting
        // it run out drops to level 4 and ends farm mode.
        Run("click Farm");
        PlayerPrefs.SetInt("LocationComplete", 3);
        PlayerPrefs.SetInt("CurrentLocation", 4);
        PlayerPrefs.SetInt("CurrentMonsterKill", 9);
        Restart();
        Kill();
        Assert.Equal("5 Lvl", Text("Battle/Level"));
        Assert.Equal("0 / 1", Text("Battle/Kills"));
        Assert.Equal("29.3 sec", Text("Timer/Text"));
        Restart();
        Assert.Equal("5 Lvl", Text("Battle/Level"));
        Assert.Equal("30.0 sec", Text("Timer/Text"));
        Run("wait 30");
        Assert.Equal("4 Lvl", Text("Battle/Level"));
        Assert.False(Game_Statistic.FarmMode);
        Run("click Loc_3", "click ArrowRight2");
        Assert.Equal("0 / 1", Text("Battle/Kills"));
    }

    [Fact]
    public void SkillTwoDoublesDpsUntilItEndsAndReloads()
    {
        // Skill 2 doubles 5 DPS to 10; at 31 s it has ended but is still reloading, and by 601 s
        // in all it is Ready and a click gives no message.
        GiveGold(100);
        Run("click Unit_2_Buy", "click Tab_Skills", "click Skill_2");
        Assert.Equal("10 DPS", Text("Top/Dps"));
        Assert.Contains("not clickable", Run("click Skill_2"));
        Run("wait 31");
        Assert.Equal("5 DPS", Text("Top/Dps"));
        Assert.Contains("not clickable", Run("click Skill_2"));
        Run("wait 570");
        Assert.Equal("Ready", Text("Skill_2/Time"));
        Assert.Equal("", Run("click Skill_2"));
    }

    [Fact]
    public void PanelsOpenWithTheirTextsAndTheBackKeyClosesThem()
    {
        // The first escape closes the open panel, so its label reads null; the second, with no
        // panel open, asks to quit.
        Run("click Open_Restart");
        Assert.Equal("A new world gives 0 crystals", Text("Panel_Info_Restart/Crystals"));
        Run("key escape");
        Assert.Null(Text("Panel_Info_Restart/Crystals"));
        Run("key escape");
        Assert.Equal("Quit the game?", Text("Panel_Exit/Text"));
        Run("click Panel_Exit_Close", "click Open_About");
        Assert.Equal("id: " + Flurry.id_flurry, Text("Panel_Info_About/Id"));
        Run("click Panel_Info_About_Close", "click Menu_Tutor");
        Assert.Equal("Tap to repair", Text("Panel_TutorPopups/Content/Title/Text"));
        Run("click TutorPopups_Close", "click Tab_Stats");
        Assert.Null(Text("Panel_TutorPopups/Content/Title/Text"));
        Assert.True(Game_Statistic.Camera.GetComponent<Game_Statistic>().TabStatPanel.tabIsOpen);
    }

    [Fact]
    public void StatisticsTabShowsClicksKillsAndTime()
    {
        Run("click Tab_Stats");
        Kill();
        Run("wait 60");
        Assert.Equal("6", Text("Panel_Stats/Inside/Clicks"));
        Assert.Equal("1", Text("Panel_Stats/Inside/MonsterKills"));
        Assert.Equal("1m", Text("Panel_Stats/Inside/TimeInGame"));
    }

    [Fact]
    public void SettingsSwitchFlipsAndIsKeptAfterARestart()
    {
        // The Off setting survives a Restart, and after it a kill shows no CoinText.
        Run("click Settings_GoldText");
        Assert.Equal("Off", Text("Settings_GoldText/Text"));
        Restart();
        Assert.Equal("Off", Text("Settings_GoldText/Text"));
        Kill();
        Assert.DoesNotContain("CoinText: ", Run("show CoinText"));
    }

    [Fact]
    public void LanguageButtonsSwitchTheLabels()
    {
        // With the prefs file deleted, a new start takes its labels from the language given to
        // Start; German gives the English labels.
        Run("click Lang_Rus");
        Assert.Equal("Вкл", Text("Settings_Monster/Text"));
        Assert.Equal("1 Ур", Text("Battle/Level"));
        Run("click Lang_Eng");
        Assert.Equal("On", Text("Settings_Monster/Text"));
        Run("quit");
        File.Delete(Prefs);
        Start(language: "Russian");
        Assert.Equal("Вкл", Text("Settings_Monster/Text"));
        Assert.Equal("1 Ур", Text("Battle/Level"));
        Assert.Equal("0 кристаллов за новый мир", Text("Top/EarnedCrystals"));
        Assert.Equal("Урон нажатия", Text("DamageType/Text"));
        Restart();
        Assert.Equal("Вкл", Text("Settings_Monster/Text"));
        Run("quit");
        File.Delete(Prefs);
        Start(language: "German");
        Assert.Equal("1 Lvl", Text("Battle/Level"));
    }

    [Fact]
    public void ReviewPromptOpensAfterTwentyMinutesAndLinksOpen()
    {
        Run("wait 1201");
        Assert.Equal("You have repaired 0 devices. Rate the game?", Text("Panel_info_otziv/Text"));
        Run("wait 2", "click Otziv_Later");
        Assert.Null(Text("Panel_info_otziv/Text"));
        Run("click VK_Author");
        Assert.Equal("http://vk.com/exampledev", Application.OpenedUrls.Last());
    }

    [Fact]
    public void LostComboOpensItsPanelWithTheLostValue()
    {
        // Forty one-second rounds of 15 taps build the combo and 11 idle seconds lose it; closing
        // the panel zeroes the lost count.
        PlayerPrefs.SetInt("LocationComplete", 50);
        PlayerPrefs.SetInt("CurrentLocation", 51);
        Restart();
        for (int i = 0; i < 40; i++) Run("tap 15", "wait 1");
        Run("wait 11");
        Assert.True(Game_Statistic.ComboLostClicks > 500);
        Assert.Equal(string.Format("Combo x{0:0.00} of {1} taps is lost", (float)Game_Statistic.ComboLostValue, (int)Game_Statistic.ComboLostClicks),
            Text("Panel_ComboLost/Content/Lost/Text"));
        Run("click ComboLost_Close");
        Assert.Equal(0, (int)Game_Statistic.ComboLostClicks);
    }

    [Fact]
    public void MusicMovesToANewTrackAndEffectsAreHeard()
    {
        // With the track list cut to one 1-second clip, the next 130 s must finish within 20 s of
        // real time and replay that clip at least twice.
        Kill();
        Run("wait 130");
        var log = Log.ToString();
        Assert.True(log.Split('\n').Count(l => l.Contains("Main Camera plays Track_")) >= 2);
        Assert.Contains("Hit_1 plays", log);
        Assert.Contains("Enemy_", log);
        Host.Scene.CameraObject.GetComponent<Music>().Music_ = new[] { new AudioClip { name = "Solo", length = 1 } };
        Assert.True(System.Threading.Tasks.Task.Run(() => Run("wait 130")).Wait(20000));
        Assert.True(Log.ToString().Split('\n').Count(l => l.Contains("Main Camera plays Solo")) >= 2);
    }

    [Fact]
    public void FpsReadoutsAreDrawn()
    {
        Run("wait 1");
        var shown = Run("show");
        Assert.Contains("gui: FPS: 50.00", shown);
        Assert.Matches("gui: [0-9.]+\n", shown);
    }

    [Fact]
    public void ServicesStayUnconnectedAndExitSaves()
    {
        // The Social stub logs achievements UI whenever it is called, so that line's absence shows
        // the buttons never reach it; quitting then saves the kill's 1 gold.
        Run("click ShowAchievement", "click ShowLeader");
        Assert.DoesNotContain("achievements UI", Log.ToString());
        Kill();
        Run("key escape", "click Exit_Yes");
        Assert.True(Host.Quit);
        Assert.Contains("Gold\t1", File.ReadAllText(Prefs));
    }

    [Fact]
    public void SmallBehavioursDoWhatTheirCodeSays()
    {
        // AndroidOnly stays active because the stubbed platform is Android.
        Assert.Equal("You have repaired 5 devices. Rate the game?", Text("TestLoc/Text"));
        Assert.Equal("Tap damage", Text("DamageType/Text"));
        Assert.Contains(Engine.Objects, o => o.name == "AndroidOnly" && o.activeSelf);
        Run("wait 1");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Splash" && o.activeSelf);
        Assert.Contains("\nprint", Log.ToString());
        Run("quit");
        File.Delete(EvneLor.Unity.Utils.LogOutput.FilePath);
        Start(development: true);
        Run("wait 0.1");
        Assert.Contains("time server", File.ReadAllText(EvneLor.Unity.Utils.LogOutput.FilePath));
    }
}
