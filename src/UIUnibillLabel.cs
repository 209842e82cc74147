/*
 * Replaces a price label's text with the store's localized price for PurchaseId once the biller
 * has reported success. Reload runs on enable and once more five seconds after Start. The ready
 * event only sets a flag, so a price appears only when a later Reload finds that flag set.
 */
using UnityEngine;

public class UIUnibillLabel : MonoBehaviour
{
    public BuysEnum PurchaseId;
    public UILabel LabelPrice;
    private bool IsInitialised = false;

    private void OnEnable()
    {
        Unibiller.onBillerReady += onInitialised;
        Reload();
    }

    private void OnDisable()
    {
        Unibiller.onBillerReady -= onInitialised;
    }

    void onInitialised(UnibillState result)
    {
        if (result != UnibillState.SUCCESS)
            return;

        IsInitialised = true;
    }

    private void Awake()
    {
        // Falls back to a UILabel on the same object.
        if (LabelPrice == null)
            LabelPrice = this.gameObject.GetComponent<UILabel>();
    }

    private void Start()
    {
        Invoke("Reload", 5);
    }

    private void Reload()
    {
        if (IsInitialised == false)
            return;

        PurchasableItem[] items = Unibiller.AllPurchasableItems;
        foreach (var item in items)
        {
            // Items for other products and items with an empty price string are skipped, and the
            // first usable match wins.
            if (item.Id != gConstants.BuyList[PurchaseId]) continue;

            if (string.IsNullOrEmpty(item.localizedPriceString)) continue;
            // Removing UILocalize stops localization from driving this label's text after the
            // price is set.
            Destroy(gameObject.GetComponent<UILocalize>());

            Debug.Log(string.Format("set new text  {0} to {1} ", item.localizedPriceString, item.Id));
            LabelPrice.text = item.localizedPriceString;
            break;
        }
    }
}
