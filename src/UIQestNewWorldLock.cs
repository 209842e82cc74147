/*
 * Lets its quest part show only while Game_Statistic.CanRestart is true.
 */
using UnityEngine;

public class UIQestNewWorldLock : UIQuestPart
{
    protected override bool extendedView()
    {
        return Game_Statistic.CanRestart;
    }
}
