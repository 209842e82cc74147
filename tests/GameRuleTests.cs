/*
 * Checks the core game rules by writing save keys through GameTest.Save, restarting the host so
 * the game loads them, and then driving it with commands. Results are read back from displayed
 * labels, from the current enemy's HP or from the static Game_Statistic values. Keys written here
 * go into the test's own temporary save, so they do not carry into other tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the core jobs rest on: damage, gold, prices, backgrounds, skills.</summary>
public class GameRuleTests : GameTest
{
    /// <summary>Starts again at location 51, where an enemy takes many taps.</summary>
    void AtLevelFiftyOne(params (string key, object value)[] values)
    {
        // Fifty completed locations make 51 a valid current location. The caller's values are
        // written after these two keys, so they can override them, and Restart makes the game read
        // all of them.
        Save(("LocationComplete", 50), ("CurrentLocation", 51));
        Save(values);
        Restart();
    }

    /// <summary>
    /// Damage is read as max HP minus current HP, so it only holds while the same enemy is still
    /// alive and has not been replaced.
    /// </summary>
    double Damage { get { var en = Host.Scene.CC.En; return en.MaxHP - en.CurrentHP; } }

    [Theory]
    [InlineData(10, "Background_1")]
    [InlineData(11, "Background_2")]
    [InlineData(45, "Background_1")]
    [InlineData(51, "Background_2")]
    public void TenLevelsShareABackgroundAndTheListWraps(int level, string background)
    {
        // Sixty completed locations let every level in the data be the current one. The cases
        // expect levels 10 and 45 to share a background, and levels 11 and 51 to share another.
        Save(("LocationComplete", 60), ("CurrentLocation", level));
        Restart();
        // The names are compared as a one-element sequence, so the test fails if a second
        // background is also active.
        Assert.Equal(new[] { background }, Engine.Objects.Where(o => o.name.StartsWith("Background_") && o.activeSelf).Select(o => o.name));
    }

    [Fact]
    public void CritDealsTheTapDamageTimesCritDamage()
    {
        // The string "100" goes through Save's string branch, and a single tap must then take
        // exactly 10 HP.
        AtLevelFiftyOne(("ChanceCrit", "100"));
        Run("tap");
        Assert.Equal(10, Damage);
    }

    [Fact]
    public void ComboRaisesTheTapDamageByTalent26PerTap()
    {
        // Four taps at 0.25 each double the tap damage: 100 × (1 + 4 × 0.25) = 200.
        AtLevelFiftyOne(("Level_Unit_1", 99), ("hide_1", false), ("Talant_26_number", 0.25f));
        Assert.Equal("100 per tap", Text("Top/TapDamage"));
        Run("tap 4");
        Assert.Equal("200 per tap", Text("Top/TapDamage"));
    }

    [Fact]
    public void KillGoldIsTheLocationMoneyTimesTalentOne()
    {
        Save(("LocationComplete", 1), ("CurrentLocation", 2), ("Talant_1_number", 1.5f), ("Level_Unit_1", 30), ("hide_1", false));
        Restart();
        Run("tap", "wait 1.3");
        Assert.Equal("3", Text("Top/Gold"));
    }

    [Fact]
    public void EveryTwentyFifthLevelDoublesTheUnitDps()
    {
        // Level 24 plus one purchase gives level 25, which takes the DPS from 120 to 250.
        // Restarting confirms that the new level and the doubled DPS are both read back from the
        // save.
        Save(("Level_Unit_2", 24), ("hide_2", false));
        Restart();
        Assert.Equal("120 DPS", Text("Unit_2/Damage"));
        GiveGold(1000);
        Run("click Unit_2_Buy");
        Assert.Equal("250 DPS", Text("Unit_2/Damage"));
        Assert.Equal("272", Text("Unit_2/Cost"));
        Restart();
        Assert.Equal("250 DPS", Text("Unit_2/Damage"));
    }

    [Fact]
    public void MirrorDoublesTheNextSkillAndReloadCutsAnHour()
    {
        Save(("Level_Unit_2", 1), ("hide_2", false));
        Restart();
        // The three clicks are Mirror, then skill 2, and Top/Dps is read straight after them.
        // Skill 9 and the 31-second wait then bring the DPS back to 5 and skill 2 to Ready. After
        // that, Mirror can no longer be clicked.
        Run("click Tab_Skills", "click Skill_8", "click Skill_2");
        Assert.Equal("20 DPS", Text("Top/Dps"));
        Run("click Skill_9", "wait 31");
        Assert.Equal("5 DPS", Text("Top/Dps"));
        Assert.Equal("Ready", Text("Skill_2/Time"));
        Assert.Contains("not clickable", Run("click Skill_8"));
    }

    [Fact]
    public void AutoTapsOfSkillOneRepairWithoutTapping()
    {
        Run("click Tab_Skills", "click Skill_1", "wait 5");
        // No tap command is issued, so every kill and click counted here comes from skill 1 within
        // the five seconds.
        Assert.True(Game_Statistic.MonsterKills > 0);
        Assert.True(Game_Statistic.Clicks > 20);
    }
}
