/*
 * A quest part that does not show on activation. After that, each enemy kill shows it and enables
 * its collider only when the current location is a multiple of 5 (10 qualifies, 12 does not).
 */
using UnityEngine;

public class UIQuestBoss : UIQuestPart
{
    public override void OnEnable()
    {
        base.OnEnable();
        Control.OnEnemyKill += OnEnemyKill;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        Control.OnEnemyKill -= OnEnemyKill;
    }

    public override void CustomActivate()
    {
        isActivate = true;
    }

    private void OnEnemyKill()
    {
        if (!isActivate) return;
        collider.enabled = Game_Statistic.CurrentLocation%5 == 0;
        NGUITools.SetActive(view, Game_Statistic.CurrentLocation%5 == 0);
    }
}
