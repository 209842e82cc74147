/*
 * Fills the bless shop prices on activation. The first-purchase objects and the title show only
 * while FirstBuyBless is set. Each first-price label shows double the matching BleesBuyCount
 * entry, so 10 becomes 20, next to the plain amount.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelBuyBless : SimplePanel {
    public List<GameObject> FirstBuyObjects;
    public List<UILabel> FirstPrice;
    public List<UILabel> DefaultPrice;
    public GameObject TitileCrystal         = null;

    public override void CutsomActivate()
    {
        foreach (GameObject go in FirstBuyObjects) 
        {
            NGUITools.SetActive(go, Game_Statistic.FirstBuyBless);
        }
        NGUITools.SetActive(TitileCrystal, Game_Statistic.FirstBuyBless);
        for (int a = 0; a < FirstPrice.Count; a++) 
        {
            FirstPrice[a].text = (gConstants.BleesBuyCount[a] * 2).ToString();
            DefaultPrice[a].text = gConstants.BleesBuyCount[a].ToString();
        }
    }
}
