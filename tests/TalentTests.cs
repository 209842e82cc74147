/*
 * Drives the talent panel, talent reset, blessings and the new-world restart through host clicks.
 * Each result is checked on the labels, in the Game_Statistic values and in ObscuredPrefs, so both
 * the screen and the save are covered. A fresh save shows 10 crystals, and tests that need more
 * write a "Crystal" string into the save before restarting.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

/// <summary>Talents, their reset, blessings and the new world, played through the host.</summary>
public class TalentTests : GameTest
{
    [Fact]
    public void TalentFirstLevelCostsTheSlotThenLevelsCostTheirPrice()
    {
        // The first level costs the slot price of 1, taking the crystals from 10 to 9.
        Run("click Talant_1", "click BuyTalant");
        Assert.Equal("9", Text("Top/Crystals"));
        Assert.Equal("1", Text("Talant_1/Level"));
        Assert.Equal("+5%", Text("TalantBuy/CurrentPercent"));
        Assert.Equal("+10%", Text("TalantBuy/NextPercent"));
        // Two more levels take the crystals to 6, so 4 crystals have been used in total.
        Run("click BuyTalant", "click BuyTalant");
        Assert.Equal("6", Text("Top/Crystals"));
        Assert.Equal(4.0, (double)Game_Statistic.UsedCrystal);
        // The first level of talent 2 costs 2 (6 to 4), and the slot price then reads 4.
        Run("click Talant_2", "click BuyTalant");
        Assert.Equal("4", Text("Top/Crystals"));
        Assert.Equal(4.0, (double)Game_Statistic.Talant_Cost_Slot);
        // With x10 selected and 4 crystals left, only the levels that can be paid for are bought:
        // talent 2 reaches level 3 and 1 crystal is left.
        Run("click XBuys");
        Assert.Equal("x10", Text("XBuys/Count"));
        Run("click BuyTalant");
        Assert.Equal("1", Text("Top/Crystals"));
        Assert.Equal("3", Text("Talant_2/Level"));
        Assert.Equal(1.6f, (float)Game_Statistic.Talant_2_number, 3);
    }

    [Fact]
    public void TalentsStopAtTheirCapAndWithoutCrystals()
    {
        // The crystal count is saved as a string and goes through Save's string branch.
        Save(("Crystal", "47"), ("FreeGift_", true));
        Restart();
        Run("click Talant_14", "click XBuys", "click BuyTalant");
        // The x10 purchase stops at level 9, the cap, shown as "Maximum", and leaves 10 of the 47
        // crystals.
        Assert.Equal("9", Text("Talant_14/Level"));
        Assert.Equal("Maximum", Text("TalantBuy/NextPercent"));
        // With talent 14 at its cap, the kill target shows 1. After a reset it shows 10 again.
        Assert.Equal("0 / 1", Text("Battle/Kills"));
        Assert.Equal("10", Text("Top/Crystals"));
        // These purchases take the crystals down to 4. Talent 4 reaches level 1, and talent 5
        // stays unbought.
        Run("click XBuys", "click XBuys", "click Talant_3", "click BuyTalant", "click Talant_4", "click BuyTalant", "click Talant_5", "click BuyTalant");
        Assert.Equal("4", Text("Top/Crystals"));
        Assert.Equal("1", Text("Talant_4/Level"));
        Assert.Null(Text("Talant_5/Level"));
    }

    [Fact]
    public void TalentThreeStepsByTiers()
    {
        // Starting from 1.98, two levels lead to 2.07. The label then shows +111% for the next
        // level.
        Save(("Crystal", "10000"), ("Talant_3_number", 1.98f));
        Restart();
        Run("click Talant_3", "click BuyTalant", "click BuyTalant");
        Assert.Equal(2.07f, (float)Game_Statistic.Talant_3_number, 3);
        Assert.Equal("+111%", Text("TalantBuy/NextPercent"));
        Assert.Equal(2.07f, ObscuredPrefs.GetFloat("Talant_3_number"), 3);
    }

    [Fact]
    public void ResetGivesBackThreeQuartersAndRestoresTheDefaults()
    {
        Save(("Crystal", "100"));
        Restart();
        // Of the 100 crystals, 39 are spent and 61 are left.
        Run("click Talant_14", "click XBuys", "click BuyTalant", "click XBuys", "click XBuys", "click Talant_25", "click BuyTalant");
        Assert.Equal(39.0, (double)Game_Statistic.UsedCrystal);
        Run("click ResetTalants", "wait 0.1");
        // The reset returns 0.75 × 39 = 29.25, so the crystals become 61 + 29.25 = 90.25.
        Assert.Equal(61 + 39 * 0.75, (double)Game_Statistic.Crystal);
        Assert.Equal("0 / 10", Text("Battle/Kills"));
        Assert.Equal(10f, (float)Game_Statistic.Talant_14_number);
        Assert.Equal(1.0, (double)Game_Statistic.Talant_Cost_Slot);
        Assert.False(Game_Statistic.CanResetTalants);
        // The reset button's collider is turned off, so the button cannot be pressed again.
        Assert.False(Host.Scene.GS.ResetTalantsButton.collider.enabled);
        Restart();
        Assert.Equal(1f, (float)Game_Statistic.Talant_25_number);
        // After a restart the saved level of talent 14 is 0, so the reset was written to the save.
        Assert.Equal(0, ObscuredPrefs.GetInt("Talant_Lvl_14"));
        Run("click Tab_Stats", "click Tab_1");
        Assert.Equal("1", Text("Talant_26/Level"));
        Assert.Null(Text("Talant_14/Level"));
    }

    [Fact]
    public void TalentTwentySixIsNotChargedASlotWhenUsedCrystalsAreRecountedAtStart()
    {
        // Two talents cost 1 crystal each, taking the crystals from 10 to 8.
        Run("click Talant_26", "click BuyTalant", "click Talant_1", "click BuyTalant");
        Assert.Equal("8", Text("Top/Crystals"));
        Restart();
        // After the restart, the used crystals are counted again from the talent levels. Reset
        // returns 2 × 0.75 = 1.5, giving 9.5, so talent 26 was not charged an extra slot.
        Run("click ResetTalants", "wait 0.1");
        Assert.Equal(8 + 2 * 0.75, (double)Game_Statistic.Crystal);
    }

    [Fact]
    public void BlessRaisesDpsAndTakingItBackCostsTwoCrystals()
    {
        // Two blessings on unit 2 give +20% and 18 DPS. With unit 3 at 44 DPS the total is 62.
        Save(("Free_Bless", 3), ("Level_Unit_2", 3), ("hide_2", false), ("Level_Unit_3", 1), ("hide_3", false));
        Restart();
        Run("click Unit_2_Bless", "click Unit_2_Bless", "click Unit_3_Bless");
        Assert.Equal("0", Text("Top/FreeBless"));
        Assert.Equal("+20%", Text("Unit_2/BlessPercent"));
        Assert.Equal("18 DPS", Text("Unit_2/Damage"));
        Assert.Equal("44 DPS", Text("Unit_3/Damage"));
        Assert.Equal("62 DPS", Text("Top/Dps"));
        // Taking a blessing back costs 2 crystals (10 to 8) and returns the blessing. Unit 3 then
        // drops from 44 to its unblessed 40 DPS.
        Run("click Unit_3_BlessIcon", "click BackBless");
        Assert.Equal("8", Text("Top/Crystals"));
        Assert.Equal("1", Text("Top/FreeBless"));
        Assert.Equal("40 DPS", Text("Unit_3/Damage"));
        Assert.Null(Text("Unit_3/BlessLevel"));
        Restart();
        Assert.Equal(0, ObscuredPrefs.GetInt("BlessLevel_3"));
    }

    [Fact]
    public void BlessIsNotTakenBackUnderTwoCrystals()
    {
        // With only 1 crystal the blessing cannot be taken back. Since it stays on unit 2, unit 3
        // has none left to receive.
        Save(("Crystal", "1"), ("FreeGift_", true), ("Free_Bless", 1), ("hide_2", false));
        Restart();
        Run("click Unit_2_Bless", "click Unit_2_BlessIcon", "click BackBless");
        Assert.Equal("1", Text("Top/Crystals"));
        Assert.Equal("1", Text("Unit_2/BlessLevel"));
        Run("click Unit_3_Bless");
        Assert.Null(Text("Unit_3/BlessLevel"));
    }

    [Fact]
    public void NewWorldOpensWithTheFirstCrystalBossAndRebuildsTheScene()
    {
        // The save puts the player at location 100 with unit 6 at level 2000.
        Save(("LocationComplete", 99), ("CurrentLocation", 100), ("Level_Unit_6", 2000), ("Higher_level_6", 1250f), ("hide_6", false));
        Restart();
        // On the first try the accept label is red. The crystal count for a new world is checked
        // after a two-second wait.
        Run("click Open_Restart", "click Restart_Accept");
        Assert.Equal("100 Lvl", Text("Battle/Level"));
        Assert.Equal(UnityEngine.Color.red, AcceptColor());
        Run("click Panel_Info_Restart_Close", "wait 2");
        Assert.Equal("1 crystals for a new world", Text("Top/EarnedCrystals"));
        var oldScene = Host.Scene;
        Run("click Open_Restart");
        Assert.Equal("A new world gives 1 crystals", Text("Panel_Info_Restart/Crystals"));
        Assert.Equal(UnityEngine.Color.white, AcceptColor());
        // Accepting replaces the scene. The 1 earned crystal is added to the 10 (giving 11), gold
        // and level are reset, unit 6 is hidden and TotalRestart becomes 1.
        Run("click Restart_Accept");
        Assert.NotSame(oldScene, Host.Scene);
        Assert.Equal("11", Text("Top/Crystals"));
        Assert.Equal("0", Text("Top/Gold"));
        Assert.Equal("1 Lvl", Text("Battle/Level"));
        Assert.Equal("0 crystals for a new world", Text("Top/EarnedCrystals"));
        Assert.Null(Text("Unit_6/Level"));
        Assert.Equal(1, (int)Game_Statistic.TotalRestart);
        // Six taps kill the first enemy, so the kill count becomes 1 of 10.
        Run("wait 1", "tap 6", "wait 1.3");
        Assert.Equal("1 / 10", Text("Battle/Kills"));
        // Accepting again with 0 crystals earned leaves the crystals at 11.
        Run("click Open_Restart", "click Restart_Accept");
        Assert.Equal("11", Text("Top/Crystals"));
    }

    /// <summary>
    /// Returns the colour of the label on the first object named Accept, which the test compares
    /// before and after the crystal is earned.
    /// </summary>
    static UnityEngine.Color AcceptColor()
    {
        return System.Linq.Enumerable.First(UnityEngine.Engine.Objects, o => o.name == "Accept").GetComponent<UILabel>().color;
    }
}
