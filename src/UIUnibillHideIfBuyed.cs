/*
 * Toggles two objects by whether the product mapped from BuyID has been bought. With no purchases
 * ObjToHide is hidden and ObjToRevie is shown; otherwise it is the reverse. It checks on enable
 * and again after each completed purchase of that same product.
 */
using UnityEngine;

public class UIUnibillHideIfBuyed : MonoBehaviour
{
    public GameObject ObjToHide;
    public GameObject ObjToRevie;

    public BuysEnum BuyID;

    private string _purchaseId;

    private void OnEnable()
    {
        Unibiller.onPurchaseComplete += onPurchaseCompleted;
        Check();
    }

    private void OnDisable()
    {
        Unibiller.onPurchaseComplete -= onPurchaseCompleted;
    }

    private void Check()
    {
        // BuyID needs an entry in gConstants.BuyList, because the dictionary indexer throws
        // KeyNotFoundException for a missing key. Either target object may be null and is then
        // skipped.
        if (Unibiller.GetPurchaseCount(gConstants.BuyList[BuyID])==0)
        {
            if(ObjToHide!=null)
            NGUITools.SetActive(ObjToHide, false);
            if (ObjToRevie != null)
            NGUITools.SetActive(ObjToRevie, true);

        }
        else
        {
            if (ObjToHide != null)
            NGUITools.SetActive(ObjToHide, true);
            if (ObjToRevie != null)
            NGUITools.SetActive(ObjToRevie, false);
        }
    }


    void onPurchaseCompleted(PurchasableItem item)
    {     
       // The id is stored and compared in OnSuccess, so purchases of other products cause no
       // re-check.
       _purchaseId = item.Id;
        OnSuccess();
    }

    private void OnSuccess()
    {
        if (_purchaseId == gConstants.BuyList[BuyID])
        {
            Check();
        }
    }
}
