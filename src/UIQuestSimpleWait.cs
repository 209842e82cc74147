/*
 * A quest part that, once activated, waits timeWait seconds before showing itself and enabling its
 * collider. Deactivation stops the wait and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIQuestSimpleWait : UIQuestPart
{
    public float timeWait = 60;

    public bool cIsS;

    public override void CustomActivate()
    {
        isActivate = true;
        // Cleared so a part that was deactivated earlier can run its wait again.
        cIsS = false;
        StartCoroutine(WaitQuest());
    }

    public override void CustomDeactivate()
    {
        cIsS = true;
        StopAllCoroutines();
        base.CustomDeactivate();
    }

    private IEnumerator WaitQuest()
    {
        yield return new WaitForSeconds(timeWait);
        // Deactivation stops this wait and sets cIsS, which cancels the pending show.
        if (cIsS)
            yield break;

        collider.enabled = true;
        NGUITools.SetActive(view, true);
    }
}
