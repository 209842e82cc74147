/*
 * A quest part that, once activated, polls every frame and shows itself the first time Unit.Level
 * reaches LevelNeeded.
 */
using UnityEngine;

public class UIQuestNeedLevel : UIQuestPart
{
    public Units Unit;
    public int LevelNeeded;
    private bool _isRun;


    public override void CustomActivate()
    {
        isActivate = true;
    }

    private void View()
    {
        // _isRun is never reset here, so this path shows the part only once per component.
        if (_isRun) return;
        _isRun = true;

        collider.enabled = true;
        NGUITools.SetActive(view, true);
    }

    private void Update()
    {
        if (!isActivate) return;

        if (Unit.Level >= LevelNeeded)
        {
            View();
        }
    }
}
