/*
 * Handles in-app purchases through Unibiller and applies their rewards to Game_Statistic, saving
 * them with ObscuredPrefs. A caller either sets buy_crystal_count or buy_bless_count and runs
 * MakePurchase (directly or through StartPurchase), or calls one of the named purchase methods.
 * All of these go through InitPurchase, whose static flag allows one pending purchase at a time. A
 * completed purchase sends its receipt to InAppPurchaseChecking, and OnSuccess grants the reward
 * matching the stored product id. OnFail, cancellation and failure all end in DisableBlock. A
 * successful biller start restores transactions, which reapplies owned unlocks.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class Crystal : MonoBehaviour
{
    public UILabel Text_Buy_Bless;
    /// <summary>
    /// Selects which crystal pack (1–5) MakePurchase buys. It is checked before buy_bless_count,
    /// and OnSuccess resets both to 0.
    /// </summary>
    public static ObscuredInt buy_crystal_count;
    /// <summary>
    /// Selects which bless pack (1–5) MakePurchase buys; it is only consulted when
    /// buy_crystal_count matches no pack.
    /// </summary>
    public static ObscuredInt buy_bless_count;
    public static ObscuredBool buyMulti;
    public static ObscuredBool fastrepeatpurchase;
    public GameObject IconMultiBuy;
    public GameObject BlockRepeatBuy;
    public GameObject BlockRepeatBuyBless;
    public ControlPanel CP_MultiClose;
    /// <summary>
    /// Static, so once the first successful init sets it, restoreTransactions is not called again
    /// for the rest of the process.
    /// </summary>
    public static bool IsInitialised;
    public static bool init, subsript_combo, combo_forever;

    private void Awake()
    {
        Debug.Log("@@@@@ Initialise unibill");
        // The outcome comes back through Unibiller.onBillerReady and is handled by onInitialised
        // once OnEnable has subscribed it.
        Unibiller.Initialise(null);
    }    

    #region Unibiller

    void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so store events are only handled while
        // this object is enabled.
        Unibiller.onBillerReady += onInitialised;
        Unibiller.onPurchaseComplete += onPurchaseCompleted;
        Unibiller.onPurchaseCancelled += onPurchaseCancelled;
        Unibiller.onPurchaseFailed += onPurchaseFailed;
        Unibiller.onTransactionsRestored += onRestored;
    }

    public void OnDisable()
    {
        Unibiller.onBillerReady -= onInitialised;
        Unibiller.onPurchaseComplete -= onPurchaseCompleted;
        Unibiller.onPurchaseCancelled -= onPurchaseCancelled;
        Unibiller.onPurchaseFailed -= onPurchaseFailed;
        Unibiller.onTransactionsRestored -= onRestored;
    }

    public IEnumerator StartPurchase()
    {
        // Waits 0.1 seconds of scaled time, then buys using whatever counters are set at that
        // moment.
        yield return new WaitForSeconds(0.1f);
        MakePurchase();
    }

    private void onInitialised(UnibillState result)
    {
        Debug.Log("@@@@@@@@@@@@ onInitialised");
        if (result == UnibillState.SUCCESS)
        {
            if (!IsInitialised)
            {
                IsInitialised = true;
                Unibiller.restoreTransactions();
            }
        }
    }

    void onRestored(bool success)
    {
        if (success)
        {
            // Each unlock is reapplied when the store reports exactly one purchase. The
            // subscription is the exception: any nonzero count enables it, and a count of 0
            // switches it off.
            if (Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_multi_pack]) == 1)
            {
                SaveMultiPack();
            }
            if (Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_combo_subscript]) == 0)
            {
                DisableSubscript();
            }
            else
            {
                SaveComboSubscript();
            }
            if (Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_combo_forever]) == 1)
            {
                SaveForeveCombo();
            }
            if (Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_fixiMaster]) == 1)
            {
                Savebuy_fixiMaster();
            }
            if (Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_infinityPomogator]) == 1)
            {
                SaveinfinityPomogator();
            }
        }
    }

    public void MakePurchaseMultiPack()
    {
        Debug.Log("@@@@@@@@@@@@ MakePurchaseMultiPack");
        // buyMulti is cleared again by OnSuccess, while fastrepeatpurchase is only cleared by an
        // error_request_fail in OnFail.
        buyMulti = true;
        fastrepeatpurchase = true;
        InitPurchase(gConstants.BuyList[BuysEnum.buy_multi_pack], SystemInfo.deviceUniqueIdentifier);
    }

    public void StartPurchaseSubscript()
    {
        Debug.Log("@@@@@@@@@@@@ StartPurchaseSubscript");
        subsript_combo = true;
        InitPurchase(gConstants.BuyList[BuysEnum.buy_combo_subscript], SystemInfo.deviceUniqueIdentifier);
    }

    public void testsubsc()
    {
        Debug.Log(Unibiller.GetPurchasableItemById(gConstants.BuyList[BuysEnum.buy_combo_subscript]).AvailableToPurchase);
    }

    public void BuySome(BuysEnum buy)
    {
        InitPurchase(gConstants.BuyList[buy], SystemInfo.deviceUniqueIdentifier);
    }

    public void StartPurchaseForeverCombo()
    {
        Debug.Log("@@@@@@@@@@@@ StartPurchaseForeverCombo");
        combo_forever = true;
        InitPurchase(gConstants.BuyList[BuysEnum.buy_combo_forever], SystemInfo.deviceUniqueIdentifier);
    }

    /// <summary>
    /// Clears the first-buy flag for the bought kind, so the next purchase of that kind is no
    /// longer doubled. It then saves both balances, whichever kind was bought.
    /// </summary>
    void UpdateCrystalsBless(bool crystal)
    {
        if (crystal)
        {
            ObscuredPrefs.SetBool("FirstBuyCrystals", false);
            Game_Statistic.FirstBuyCrystals = false;
        }
        else
        {
            ObscuredPrefs.SetBool("FirstBuyBless", false);
            Game_Statistic.FirstBuyBless = false;
        }
        ObscuredPrefs.SetDouble("Crystal", Game_Statistic.Crystal);
        ObscuredPrefs.SetInt("Free_Bless", Game_Statistic.Free_Bless);
        if (Game_Statistic.Free_Bless > 0)
        {
            Text_Buy_Bless.color = Color.green;
        }

    }

    /// <summary>
    /// Picks one product from the counters, checking crystal counters first; when neither counter
    /// is 1–5, nothing is bought. A crystal purchase carries a payload of the device id, "_c_" and
    /// the amount from the same formula OnSuccess uses. For example, with Earned_Crystal +
    /// UsedCrystal = 280, 280 / 28 = 10, so pack 1 sends (BaseCrystalCount + 10) * CrysBuyCount[0],
    /// doubled while FirstBuyCrystals is true. Bless packs pass an empty payload, which
    /// InitPurchase replaces with the device id.
    /// </summary>
    public static void MakePurchase()
    {
        double Checkcost = Game_Statistic.Earned_Crystal + Game_Statistic.UsedCrystal;
        if (buy_crystal_count == 1)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_crystal_500], SystemInfo.deviceUniqueIdentifier + "_c_" + ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[0]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1));
        }
        else if (buy_crystal_count == 2)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_crystal_1200], SystemInfo.deviceUniqueIdentifier + "_c_" + ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[1]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1));
        }
        else if (buy_crystal_count == 3)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_crystal_2500], SystemInfo.deviceUniqueIdentifier + "_c_" + ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[2]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1));
        }
        else if (buy_crystal_count == 4)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_crystal_6500], SystemInfo.deviceUniqueIdentifier + "_c_" + ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[3]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1));
        }
        else if (buy_crystal_count == 5)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_crystal_14000], SystemInfo.deviceUniqueIdentifier + "_c_" + ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[4]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1));
        }
        else if (buy_bless_count == 1)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_bless_5], string.Empty);
        }
        else if (buy_bless_count == 2)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_bless_15], string.Empty);
        }
        else if (buy_bless_count == 3)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_bless_38], string.Empty);
        }
        else if (buy_bless_count == 4)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_bless_110], string.Empty);
        }
        else if (buy_bless_count == 5)
        {
            InitPurchase(gConstants.BuyList[BuysEnum.buy_bless_280], string.Empty);
        }
    }

    /// <summary>
    /// True from initiatePurchase until DisableBlock runs. While it is set, further InitPurchase
    /// calls return without doing anything.
    /// </summary>
    static bool _waitAnswerFromServer;

    static void InitPurchase(string item, string payload = "")
    {
        if (_waitAnswerFromServer)
        {
            return;
        }
        _waitAnswerFromServer = true;
        // A null or empty payload is replaced by the device id before it reaches the store.
        Unibiller.initiatePurchase(item, string.IsNullOrEmpty(payload) ? SystemInfo.deviceUniqueIdentifier : payload);
    }
    string _purchaseId;

    void onPurchaseCompleted(PurchasableItem item)
    {
        Debug.Log("@onPurchaseCompleted " + item.Id);
        // The id is kept in a field because receipt checking reports back through OnSuccess and
        // OnFail, which receive no item.
        _purchaseId = item.Id;
        InAppPurchaseChecking.CheckReceipt(item.receipt, this.OnSuccess, this.OnFail);
    }

    void onPurchaseCancelled(PurchasableItem item)
    {
        DisableBlock();
    }

    void onPurchaseFailed(PurchasableItem item)
    {
        DisableBlock();
    }

    void OnSuccess()
    {
        Debug.Log("@@@@@@@@@@@@ OnSuccess purchase (" + _purchaseId + ")");
        Debug.Log("$");
        // The amount is recomputed at grant time from the current totals. For example, a sum of
        // 560 gives 560 / 28 = 20, so buy_crystal_1200 adds (BaseCrystalCount + 20) *
        // CrysBuyCount[1], or twice that on the first crystal purchase.
        double Checkcost = Game_Statistic.Earned_Crystal + Game_Statistic.UsedCrystal;
        if (_purchaseId == gConstants.BuyList[BuysEnum.buy_crystal_500])
        {
            Game_Statistic.Crystal += ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[0]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1);
            UpdateCrystalsBless(true);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_crystal_1200])
        {
            Game_Statistic.Crystal += ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[1]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1);
            UpdateCrystalsBless(true);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_crystal_2500])
        {
            Game_Statistic.Crystal += ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[2]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1);
            UpdateCrystalsBless(true);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_crystal_6500])
        {
            Game_Statistic.Crystal += ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[3]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1);
            UpdateCrystalsBless(true);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_crystal_14000])
        {
            Game_Statistic.Crystal += ((gConstants.BaseCrystalCount + Checkcost / 28) * gConstants.CrysBuyCount[4]) * (Game_Statistic.FirstBuyCrystals ? 2 : 1);
            UpdateCrystalsBless(true);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_bless_5])
        {
            // Bless packs add a fixed count from BleesBuyCount, doubled while FirstBuyBless is
            // true; a count of 5 gives 10 on the first bless purchase.
            Game_Statistic.Free_Bless += gConstants.BleesBuyCount[0] * (Game_Statistic.FirstBuyBless ? 2 : 1);
            UpdateCrystalsBless(false);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_bless_15])
        {
            Game_Statistic.Free_Bless += gConstants.BleesBuyCount[1] * (Game_Statistic.FirstBuyBless ? 2 : 1);
            UpdateCrystalsBless(false);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_bless_38])
        {
            Game_Statistic.Free_Bless += gConstants.BleesBuyCount[2] * (Game_Statistic.FirstBuyBless ? 2 : 1);
            UpdateCrystalsBless(false);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_bless_110])
        {
            Game_Statistic.Free_Bless += gConstants.BleesBuyCount[3] * (Game_Statistic.FirstBuyBless ? 2 : 1);
            UpdateCrystalsBless(false);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_bless_280])
        {
            Game_Statistic.Free_Bless += gConstants.BleesBuyCount[4] * (Game_Statistic.FirstBuyBless ? 2 : 1);
            UpdateCrystalsBless(false);
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_combo_forever])
        {
            SaveForeveCombo();
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_combo_subscript])
        {
            SaveComboSubscript();
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_multi_pack])
        {
            SaveMultiPack();
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_fixiMaster])
        {
            Savebuy_fixiMaster();
        }
        else if (_purchaseId == gConstants.BuyList[BuysEnum.buy_infinityPomogator])
        {
            SaveinfinityPomogator();
        }

        // Every successful check clears the selection counters and purchase flags and releases the
        // purchase lock, even when no id matched.
        buyMulti = false;
        combo_forever = false;
        subsript_combo = false;
        buy_crystal_count = buy_bless_count = 0;
        DisableBlock();
    }

    void SaveinfinityPomogator()
    {
        PanelManager.instance.ActivatePanel("FixiAnimation", 2);
        Game_Statistic.InfinityPomogator = true;
        ObscuredPrefs.SetBool("InfinityPomogator", true);
    }

    void Savebuy_fixiMaster()
    {
        Game_Statistic.FixiMaster = true;
        ObscuredPrefs.SetBool("FixiMaster", true);
    }

    void DisableSubscript()
    {
        Game_Statistic.Combo_Subscript = false;
        ObscuredPrefs.SetBool("Combo_Subscript", false);
    }

    void SaveComboSubscript()
    {
        ComboRestore();
        Debug.Log("subsript_combo");
        Game_Statistic.Combo_Subscript = true;
        ObscuredPrefs.SetBool("Combo_Subscript", true);
    }

    void SaveMultiPack()
    {
        Debug.Log("@@@@@@@@@@@@ MultiPack buy");
        Game_Statistic.MultiPack = true;
        // Besides the flag, the multi pack keeps the screen awake and changes the touch and click
        // values; only MultiPack is written to ObscuredPrefs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Game_Statistic.fingerTouch = 2;
        Game_Statistic.DefaultCheckClick = 25;
        ObscuredPrefs.SetBool("MultiPack", true);
    }

    void SaveForeveCombo()
    {
        ComboRestore();
        Debug.Log("@@@@@@@@@@@@ combo_forever");
        Game_Statistic.Combo_Forever = true;
        ObscuredPrefs.SetBool("Combo_Forever", true);
    }

    /// <summary>
    /// Called before either combo unlock is saved. It raises Combo_Click to ComboLostClicks when
    /// that is at least as large: 40 lost clicks over a current 25 sets it to 40, while 10 leaves
    /// it at 25.
    /// </summary>
    void ComboRestore()
    {
        if (Game_Statistic.ComboLostClicks >= Game_Statistic.Combo_Click)
        {
            Game_Statistic.Combo_Click = Game_Statistic.ComboLostClicks;
        }
    }

    /// <summary>
    /// Clears the pending flag so InitPurchase can start a new purchase, and hides both repeat-buy
    /// blocking objects. Every purchase outcome ends here.
    /// </summary>
    void DisableBlock()
    {
        _waitAnswerFromServer = false;
        Debug.Log("@@@@@@@@@@@@ DisableBlock");
        NGUITools.SetActive(BlockRepeatBuy, false);
        NGUITools.SetActive(BlockRepeatBuyBless, false);
    }

    void OnFail(string errorcode)
    {
        Debug.Log(errorcode);
        // error_request_fail also clears fastrepeatpurchase; error_wrong_hash and any other code
        // lead only to the shared cleanup below.
        switch (errorcode)
        {
            case "error_wrong_hash":
                {
                    break;
                }
            case "error_request_fail":
                {
                    fastrepeatpurchase = false;
                    break;
                }
        }
        DisableBlock();
    }
    #endregion
}
