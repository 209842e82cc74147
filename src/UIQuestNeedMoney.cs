/*
 * A quest part gated on Game_Statistic.Gold being at least NeedMoney. Every gold change event
 * reruns the base CheckView, which shows or hides the part against the current quest stage.
 */
using UnityEngine;

public class UIQuestNeedMoney : UIQuestPart
{
    public double NeedMoney = 5;

    public override void OnEnable()
    {
        base.OnEnable();
        Game_Statistic.OnChangeGold += GameStatisticOnOnChangeGold;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        Game_Statistic.OnChangeGold -= GameStatisticOnOnChangeGold;
    }

    protected override bool extendedView()
    {
        return Game_Statistic.Gold >= NeedMoney;
    }

    private void GameStatisticOnOnChangeGold()
    {
        CheckView();
    }
}
