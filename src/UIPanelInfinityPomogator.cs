/*
 * Shows the infinite-helper offer in one of three states. It refreshes on activation, on enable,
 * and after a matching store purchase while it is enabled. Owned or running shows the activated
 * label. No charges left shows the buy button and text. Remaining charges show both the buy and
 * activate buttons.
 */
using UnityEngine;

public class UIPanelInfinityPomogator : SimplePanel {
    public GameObject ButtonBuy;
    public GameObject ButtonActivate;
    public GameObject TextBuyAdd;
    public GameObject TextDescAdd;
    public UILabel IsActivated = null;

    private string _purchaseId;
    public BuysEnum BuyID;

    public override void CutsomActivate()
    {
        base.CutsomActivate();
        Check();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Unibiller.onPurchaseComplete += onPurchaseCompleted;
        Check();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Unibiller.onPurchaseComplete -= onPurchaseCompleted;
    }

    void Check()
    {
        // Ownership is read from the store's purchase count for the infinite helper id, and a
        // running timed helper also counts as activated.
        if (Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_infinityPomogator]) > 0 || Game_Statistic.InfinityPomogatorIsRun) 
        {
            NGUITools.SetActive(ButtonBuy, false);
            NGUITools.SetActive(TextBuyAdd, false);
            NGUITools.SetActive(TextDescAdd, true);
            NGUITools.SetActive(ButtonActivate, false);
            NGUITools.SetActive(IsActivated.gameObject, true);
        }
        else 
        {
            NGUITools.SetActive(IsActivated.gameObject, false);
            if (Game_Statistic.CountPomogator <= 0) 
            {
                NGUITools.SetActive(TextBuyAdd, true);
                NGUITools.SetActive(ButtonBuy, true);
                NGUITools.SetActive(TextDescAdd, false);
                NGUITools.SetActive(ButtonActivate, false);
            }
            else 
            {
                NGUITools.SetActive(TextBuyAdd, false);
                NGUITools.SetActive(TextDescAdd, true);
                NGUITools.SetActive(ButtonBuy, true);
                NGUITools.SetActive(ButtonActivate, true);
            }
        }
    }

    void onPurchaseCompleted(PurchasableItem item){
        // _purchaseId keeps the last completed purchase id for OnSuccess to compare.
        _purchaseId = item.Id;
        OnSuccess();
    }

    void OnSuccess()
    {
        // Only a purchase whose id equals the BuyID entry refreshes the buttons.
        if (_purchaseId == gConstants.BuyList[BuyID])
        {
            Check();
        }
    }
}
