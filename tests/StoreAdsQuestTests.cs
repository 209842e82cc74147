/*
 * Exercises crystal, blessing and feature purchases through Unibiller, where a purchase is paid
 * only after PayNextPurchase. It also covers rewarded and interstitial ads, the helper boost and
 * the quest chain. Messages are checked in Log, which GameTest connects to Debug output. Quest
 * progress is driven either by clicks or by calling the UIPanelQuest statics directly. A fresh
 * save shows 10 crystals, which most of the expected values start from.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>Purchases (the store stand-in pays only when a test says so), ads, the helper boost and quests.</summary>
public class StoreAdsQuestTests : GameTest
{
    /// <summary>
    /// Counts log lines that contain the text, split on '\n'. A message that appears twice on one
    /// line is counted only once.
    /// </summary>
    int Count(string text) { return Log.ToString().Split('\n').Count(l => l.Contains(text)); }

    [Fact]
    public void PricesShowAndAnUnpaidPurchaseCreditsNothingAndReleasesTheBlock()
    {
        // The five-second wait comes before the store panel is opened, and each of the five packs
        // must then show a price.
        Run("wait 5", "click Open_BuyCrystal");
        for (int i = 1; i <= 5; i++) Assert.NotNull(Text("BuyCrystal_" + i + "/Price"));
        // The same pack is clicked twice. Two "not paid" lines show that the first failed attempt
        // released the block, so the second reached the store.
        Run("click BuyCrystal_1", "click BuyCrystal_1");
        Assert.Equal(2, Count("not paid"));
        Assert.Equal("10", Text("Top/Crystals"));
        // An unpaid purchase does not use up the first-buy double.
        Assert.True(Game_Statistic.FirstBuyCrystals);
    }

    [Fact]
    public void PaidPacksCreditWhatTheGameSaysDoubledTheFirstTime()
    {
        Run("click Menu_BuyCrystal");
        // The first purchase of this pack is shown as 500 against the usual 250.
        Assert.Equal("500", Text("BuyCrystal_Pack_1/FirstBuy/Count"));
        Assert.Equal("250", Text("BuyCrystal_Pack_1/Count"));
        Run("click BuyCrystal_Close");
        Unibiller.PayNextPurchase();
        Run("click Open_BuyCrystal", "click BuyCrystal_1");
        // Starting crystals 10 plus the doubled first pack of 500 gives 510.
        Assert.Equal(510.0, (double)Game_Statistic.Crystal);
        Unibiller.PayNextPurchase();
        Run("click BuyCrystal_2");
        // The second pack is worth 250 × 2.4f, compared to three decimals because the multiplier
        // is a float.
        Assert.Equal(510 + 250 * 2.4f, (double)Game_Statistic.Crystal, 3);
        Run("click Panel_BuyCrystal_Close", "click Open_BuyBless");
        Unibiller.PayNextPurchase();
        Run("click BuyBless_2");
        Assert.Equal("60", Text("Top/FreeBless"));
        Restart();
        Run("click Menu_BuyCrystal");
        // After a restart the first-buy label is gone and FirstBuyBless is false, so both are kept
        // in the save.
        Assert.Null(Text("BuyCrystal_Pack_1/FirstBuy/Count"));
        Assert.False(Game_Statistic.FirstBuyBless);
        Assert.Equal("60", Text("Top/FreeBless"));
    }

    [Fact]
    public void BoughtFeaturesAreSavedAndRestoredAtTheNextStart()
    {
        Run("click Menu_BuyFeatures");
        foreach (var button in new[] { "Buy_MultiPack", "Buy_ComboForever" })
        {
            Unibiller.PayNextPurchase();
            Run("click " + button);
        }
        Run("wait 1.1", "click BuyFeatures_Close", "click Menu_Master");
        Unibiller.PayNextPurchase();
        Run("click Master_Buy", "click FixiMaster_Close", "click Menu_Helper");
        Unibiller.PayNextPurchase();
        Run("click Helper_Buy");
        Assert.True(Game_Statistic.InfinityPomogator);
        // Three taps 0.7 seconds apart build a combo of 3, which Combo_Forever carries through the
        // restart.
        for (int i = 0; i < 3; i++) Run("tap", "wait 0.7");
        Restart();
        Assert.Equal(25, (int)Game_Statistic.DefaultCheckClick);
        Assert.Equal(2, (int)Game_Statistic.fingerTouch);
        Assert.True(Game_Statistic.Combo_Forever);
        Assert.True(Game_Statistic.FixiMaster);
        Assert.Equal("Combo: 3", Text("Battle/Combo"));
        Run("wait 0.1");
        Assert.Equal("11 per tap", Text("Top/TapDamage"));
        Run("click Menu_BuyFeatures");
        Assert.Contains(Engine.Objects, o => o.name == "MultiPack_Done" && o.activeInHierarchy);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Buy_MultiPack" && o.activeInHierarchy);
    }

    [Fact]
    public void AReceiptTheStoreDidNotIssueIsRefused()
    {
        // A receipt the store did not issue is passed straight to the private purchase handler by
        // reflection.
        var item = new PurchasableItem { Id = gConstants.BuyList[BuysEnum.buy_crystal_500], receipt = "forged" };
        typeof(Crystal).GetMethod("onPurchaseCompleted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Host.Scene.Crystal, new object[] { item });
        // The crystals stay at the starting 10 and the hash check logs error_wrong_hash.
        Assert.Equal("10", Text("Top/Crystals"));
        Assert.Contains("error_wrong_hash", Log.ToString());
    }

    [Fact]
    public void RewardedVideoPausesThenOffersFiveTimesTheGoldOnce()
    {
        Run("click Video");
        var log = Log.ToString();
        // The game must be paused before the video opens.
        Assert.True(log.IndexOf("SetPause") < log.IndexOf("Video opened"));
        Assert.Equal("+5", Text("Panel_AdsCollect/Content/Gold/Text"));
        Run("click AdsCollect_Collect");
        Assert.Equal(5.0, (double)Game_Statistic.Gold);
        Assert.Equal("5", Text("Top/GoldTotal"));
        // Closing the ads help panel after collecting must not pay a second time. The time scale
        // must be back to 1, and an interstitial must have been shown.
        Object.FindObjectOfType<UIPanelAdsHelp>().DeactivateThis();
        Assert.Equal(5.0, (double)Game_Statistic.Gold);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("Interstitial opened", Log.ToString());
    }

    [Fact]
    public void HelperBoostSpendsAChargeForTenfoldDamageFiveMinutes()
    {
        Save(("CountPomogator", 1));
        Restart();
        // Each character's animations are replaced with a move from x 100 followed by an inverted
        // animation repeated at x 50. This makes the sprite transform predictable enough to assert
        // on.
        foreach (var character in Engine.Objects.Where(o => o.name.StartsWith("Character_")))
            character.GetComponent<AnimationSprites>().ManAnimations = new List<AnimationSprites.ManualAnimation>
            {
                new AnimationSprites.ManualAnimation { SpriteList = new List<Sprite> { new Sprite() }, NeedMove = true, FromV3 = new Vector3(100, 0, 0), Speed = 1000 },
                new AnimationSprites.ManualAnimation { SpriteList = new List<Sprite> { new Sprite() }, RepeatCount = 100, FromV3 = new Vector3(50, 0, 0), isInvertedSprite = true }
            };
        Run("click Menu_Helper", "click Helper_Activate", "wait 1");
        // The inverted sprite shows as an x scale of −150 at x 50.
        Assert.Contains(Engine.Objects, o => o.name == "Sprite" && o.transform.localScale.x == -150 && o.transform.localPosition.x == 50);
        Assert.Equal("10 per tap", Text("Top/TapDamage"));
        Assert.Contains("PlayAnim", Log.ToString());
        // Activating the boost spends the only charge, and the saved count drops to 0.
        Assert.Equal(0, ObscuredPrefs.GetInt("CountPomogator"));
        // After 300 seconds the boost ends, the tap damage falls back to 1 and the lock is shown.
        // With no charge left, Helper_Activate is no longer reachable.
        Run("wait 300");
        Assert.Equal("1 per tap", Text("Top/TapDamage"));
        Assert.Contains(Engine.Objects, o => o.name == "Lock" && o.activeInHierarchy);
        Run("click InfinityPomogator_Close", "click Menu_Helper");
        Assert.Contains("no active object", Run("click Helper_Activate"));
    }

    [Fact]
    public void QuestMarkersMoveTheQuestOnAndTheRewardButtonPaysTheFinalPart()
    {
        // The first quest marker is checked only after a wait of 3.1 seconds.
        Run("wait 3.1");
        Assert.Equal("(!) Quest", Text("Quest_0_Start/Marker/Text"));
        Run("click Quest_0_Start");
        Assert.Null(Text("Quest_0_Start/Marker/Text"));
        // The money part cannot be clicked until the quest has been started and there is gold to
        // spend.
        Assert.Contains("not clickable", Run("click Quest_0_Money"));
        Run("click Menu_Quest");
        Assert.Contains("not clickable", Run("click Quest_Reward"));
        Run("click Quest_Close");
        GiveGold(5);
        Run("click Quest_0_Money", "click Menu_Quest");
        Assert.Equal("First gold", Text("Panel_Quest/Content/Title/Text"));
        Assert.Equal("Take your reward", Text("Panel_Quest/Content/Description/Text"));
        // While a reward is waiting, the close button is inactive, so the player has to take the
        // reward.
        Assert.Contains("no active object", Run("click Quest_Close"));
        Run("click Quest_Reward");
        // The final part pays 3 crystals, taking the total from 10 to 13, and moves the marker on
        // to quest 1.
        Assert.Equal("13", Text("Top/Crystals"));
        Assert.Equal("(!) Quest", Text("Quest_1_Start/Marker/Text"));
        Assert.Null(Text("Quest_0_Done/Marker/Text"));
        Run("click Quest_Close");
        Assert.Null(Text("Panel_Quest/Content/Title/Text"));
        // The quest step is saved, so after a restart quest 1's marker comes back.
        Restart();
        Run("wait 3.1");
        Assert.Equal("(!) Quest", Text("Quest_1_Start/Marker/Text"));
    }

    [Fact]
    public void QuestPartsWaitForAFittingLevelAndTheirFullTime()
    {
        var boss = Engine.Objects.First(o => o.name == "Quest_4_Boss").GetComponent<UIQuestLocation>();
        // The active quest is checked only after the second call, the one made with location −1
        // allowed.
        boss.SpecificLocation = new List<int>();
        UIPanelQuest.UpdateQuest(4, 1, false);
        boss.SpecificLocation = new List<int> { -1 };
        UIPanelQuest.UpdateQuest(4, 1, false);
        Assert.Equal(4, UIPanelQuest.curActiveQuest);
        Assert.Equal(1, UIPanelQuest.curActiveQuestPart);
        // Quest 5 part 1 is started, reset to part 0 after 20 seconds, then started again. At 35
        // seconds after the first start there is still no marker, so the wait counts from the
        // latest start.
        UIPanelQuest.UpdateQuest(5, 1, false);
        Run("wait 20");
        UIPanelQuest.UpdateQuest(5, 0, false);
        UIPanelQuest.UpdateQuest(5, 1, false);
        Run("wait 15");
        Assert.Null(Text("Quest_5_Wait/Marker/Text"));
        Run("wait 16");
        Assert.Equal("(!) Quest", Text("Quest_5_Wait/Marker/Text"));
    }

    [Fact]
    public void FinishingAQuestPaysItsOwnRewardThenFollowsTheChain()
    {
        UIPanelQuest.UpdateQuest(4, 1, false);
        // Finishing quest 4 pays 3 crystals (10 to 13) and moves on to quest 20. Finishing quest
        // 20 pays nothing and moves on to quest 3, part 0.
        UIPanelQuest.UpdateQuest(true);
        Assert.Equal(13.0, (double)Game_Statistic.Crystal);
        Assert.Equal(20, UIPanelQuest.curActiveQuest);
        UIPanelQuest.UpdateQuest(true);
        Assert.Equal(13.0, (double)Game_Statistic.Crystal);
        Assert.Equal(3, UIPanelQuest.curActiveQuest);
        Assert.Equal(0, UIPanelQuest.curActiveQuestPart);
    }
}
