/*
 * Checks enemy HP tables, number shortening and talent price sums by calling the game's static
 * members directly, without starting a host. Creating the component fills the enemy tables, and
 * they are only read after that. The talent test compares the per-level price from CheckCost with
 * the cumulative CheckCostStatic.
 */
using System;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void EnemyTablesScaleBossesWithoutCompoundingAndSlowDownAfter140()
    {
        // EnemyStat.HP and Money are read only after this component has been created.
        new GameObject("Stats").AddComponent<EnemyStat>();
        double Hp(int i) => double.Parse(EnemyStat.HP[i]);
        Assert.Equal("1056", (string)EnemyStat.HP[4]);
        // Each multiplier is a float literal widened to double, for example 1.565f, so the
        // expected ceiling matches float arithmetic exactly.
        Assert.Equal(Math.Ceiling(1870 * 1.565000057220459f), Hp(12));
        // A boss is about ten times the chain, and the entry after it grows from the chain.
        Assert.Equal(Math.Ceiling(Hp(143) * 14.5), Hp(144));
        // Entry 145 grows from the chain value of 143, ceiled after each of two ×1.45 steps, and
        // not from the boss value at 144.
        Assert.Equal(Math.Ceiling(Math.Ceiling(Hp(143) * 1.4500000476837158) * 1.4500000476837158), Hp(145));
        Assert.Equal(Math.Ceiling(Hp(140) * 1.4500000476837158), Hp(141));
        // From entry 401 onward the step is 1.4f instead of 1.45f.
        Assert.Equal(Math.Ceiling(Hp(401) * 1.399999976158142), Hp(402));
        Assert.NotNull((string)EnemyStat.Money[2199]);
    }

    [Theory]
    [InlineData(0, "0")]
    [InlineData(999999.7, "999,999")]
    [InlineData(1234567, "1.23M")]
    [InlineData(5e12, "5T")]
    [InlineData(2.5e15, "2.5aa")]
    public void DoubleToTextShortensBigNumbers(double value, string text)
    {
        // Invariant culture fixes "," as the thousands separator and "." as the decimal point in
        // the expected strings.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Assert.Equal(text, DoubleToText.CheckNumber(value));
    }

    [Fact]
    public void TalentPriceOfALevelIsTheSlotPlusTheSingleLevelPricesBeforeIt()
    {
        var talent = new GameObject("T").AddComponent<Talants>();
        talent.Number = 4;
        for (int level = 1; level <= 12; level++)
        {
            // The expected price starts at the slot price 8 and adds the single-level price of
            // every level below the target.
            double expected = 8;
            for (int l = 1; l < level; l++)
            {
                talent.Level = l;
                talent.CheckCost(1);
                expected += talent.TotalCost;
            }
            Assert.Equal(expected, Talants.CheckCostStatic(4, 8, level));
        }
        talent.Level = 3;
        talent.CheckCost(10);
        // Buying ten levels from level 3 must cost the cumulative price at 13 minus the cumulative
        // price at 3, both taken with a slot price of 0.
        Assert.Equal(Talants.CheckCostStatic(4, 0, 13) - Talants.CheckCostStatic(4, 0, 3), (double)talent.TotalCost);
    }
}
