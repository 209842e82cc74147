/*
 * A quest part shown, with its collider, only once Game_Statistic.Earned_Crystal reaches
 * NeededCrystal. It re-checks on enable, on activation and on every crystal change event.
 */
using UnityEngine;

public class UIQuestCrystalNeed : UIQuestPart
{
    public int NeededCrystal = 10;

    public override void OnEnable()
    {
        base.OnEnable();
        Game_Statistic.OnChangeCrystal += OnCrystal;
        OnCrystal();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        Game_Statistic.OnChangeCrystal -= OnCrystal;
    }

    public override void CustomActivate()
    {
        isActivate = true;
        OnCrystal();
    }

    private void OnCrystal()
    {
        if (!isActivate) return;
        // Inclusive: with the default of 10, exactly 10 earned crystals shows it.
        var visible = NeededCrystal <= Game_Statistic.Earned_Crystal;
        Debug.Log("STATE CRYSTAL " + NeededCrystal + " " + Game_Statistic.Earned_Crystal);
        collider.enabled = visible;
        NGUITools.SetActive(view, visible);
    }
}
