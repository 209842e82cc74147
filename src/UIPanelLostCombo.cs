/*
 * Tells the player how large a combo they lost. It closes itself if a combo subscription or
 * permanent combo purchase completes while it is enabled. On close it resets the lost-combo stats,
 * so the next loss starts from a value of 1 and zero clicks.
 */
using UnityEngine;

public class UIPanelLostCombo : SimplePanel {

    public UILabel ComboLostLabel = null;

    protected override void OnEnable()
    {
        base.OnEnable();
        Unibiller.onPurchaseComplete += onPurchaseCompleted;
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        Unibiller.onPurchaseComplete -= onPurchaseCompleted;
    }

    void onPurchaseCompleted(PurchasableItem item)
    {
        if (item.Id == gConstants.BuyList[BuysEnum.buy_combo_subscript] || item.Id == gConstants.BuyList[BuysEnum.buy_combo_forever])
        {
            DeactivateThis();
        }
    }

    public override void CutsomActivate()
    {
        base.CutsomActivate();
        // The value is cast to float and passed as format argument 0, and the click count as
        // argument 1.
        ComboLostLabel.text = string.Format(Localization.Get("ComboLostText"), (float)Game_Statistic.ComboLostValue, Game_Statistic.ComboLostClicks);
    }

    public override void CutsomDeActivate()
    {
        base.CutsomDeActivate();
        Game_Statistic.ComboLostValue = 1;
        Game_Statistic.ComboLostClicks = 0;
    }
}
