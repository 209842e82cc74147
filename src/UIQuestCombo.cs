/*
 * A quest part that, once activated, checks every frame whether Game_Statistic.Combo_Click exceeds
 * ComoboNeeded. When it does, the quest advances one stage past the matched item's stage.
 */
using UnityEngine;

public class UIQuestCombo : UIQuestPart
{
    public int ComoboNeeded = 1000;

    public override void CustomActivate()
    {
        isActivate = true;
    }

    private void Update()
    {
        if (!isActivate) return;

        // Strictly greater: with the default of 1000, a combo of 1000 does not count but 1001
        // does.
        if (Game_Statistic.Combo_Click > ComoboNeeded)
        {
            UIPanelQuest.UpdateQuest(Quests[curLocalQuestIndex].ActivateQuestNum, Quests[curLocalQuestIndex].ActivateQuestStage + 1, Quests[curLocalQuestIndex].isFinalPart);
        }
    }
}
