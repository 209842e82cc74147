/*
 * Fills the crystal shop amounts on activation, showing the first-purchase elements only while
 * FirstBuyCrystals is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelBuyCrystal : SimplePanel {
    public List<GameObject> FirstBuyObjects;
    public List<UILabel> FirstPrice;
    public List<UILabel> DefaultPrice;
    public GameObject TitileCrystal         = null;

    public override void CutsomActivate()
    {
        foreach (GameObject go in FirstBuyObjects)
        {
            NGUITools.SetActive(go, Game_Statistic.FirstBuyCrystals);
        }
        NGUITools.SetActive(TitileCrystal, Game_Statistic.FirstBuyCrystals);
        double CrystalUnlock = Game_Statistic.Earned_Crystal + Game_Statistic.UsedCrystal;
        for (int a = 0; a < FirstPrice.Count; a++)
        {
            // The pack amount grows with crystals earned plus spent: (BaseCrystalCount + total/28)
            // * CrysBuyCount[a], and it is doubled for the first-buy label. For example, base 10,
            // total 280 and factor 5 give (10+10)*5 = 100, with a first price of 200.
            FirstPrice[a].text   = DoubleToText.CheckNumber((gConstants.BaseCrystalCount + (CrystalUnlock / 28)) * gConstants.CrysBuyCount[a] * 2);
            DefaultPrice[a].text = DoubleToText.CheckNumber((gConstants.BaseCrystalCount + (CrystalUnlock / 28)) * gConstants.CrysBuyCount[a]);
        }
    }
}
