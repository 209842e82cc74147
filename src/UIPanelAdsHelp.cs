/*
 * Ad reward panel. On activation it shows five times the current location's gold value, scaled by
 * the money upgrade, talent and skill multipliers. On deactivation with collect set, it pays that
 * same amount, unpauses the ad helper and requests an interstitial.
 */
using UnityEngine;

public class UIPanelAdsHelp : SimplePanel {
    public UILabel GoldLabel = null;
    public bool collect = false;

    public override void CutsomActivate()
    {
        base.CutsomActivate();
        // CurrentLocation is 1-based, hence the -1: location 1 reads Money[0].
        double gold = System.Convert.ToDouble(EnemyStat.Money[Game_Statistic.CurrentLocation - 1]);
        gold *= Game_Statistic.UpgradeMoney;
        gold *= Game_Statistic.Talant_1_number;
        gold *= Game_Statistic.Talant4_BonusGoldIdle;
        gold *= Game_Statistic.Skill_4_Effect;
        gold *= 5;
        GoldLabel.text = "+" + DoubleToText.CheckNumber(gold);
    }

    public override void CutsomDeActivate()
    {
        base.CutsomDeActivate();
        // isActive is cleared before paying, so a second deactivation in a row does not pay again.
        if (collect && isActive)
        {
            AdsAppToDeal.Instance.UnPause();
            isActive = false;
            double gold = System.Convert.ToDouble(EnemyStat.Money[Game_Statistic.CurrentLocation - 1]);
            gold *= Game_Statistic.UpgradeMoney;
            gold *= Game_Statistic.Talant_1_number;
            gold *= Game_Statistic.Talant4_BonusGoldIdle;
            gold *= Game_Statistic.Skill_4_Effect;
            gold *= 5;
            Game_Statistic.Gold += gold;
            AdsAppToDeal.Instance.ShowInterstitial();
        }
    }

}
