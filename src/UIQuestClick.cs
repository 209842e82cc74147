/*
 * Click handler that sets the quest to a configured number and stage, or completes the current
 * quest when isFinalPart is set. It then forwards the click to ObjSendClick if one is assigned.
 */
using UnityEngine;

public class UIQuestClick : MonoBehaviour
{
    public int ActivateQuestNum = -1;
    public int ActivateQuestStage;
    public bool isFinalPart;
    public GameObject ObjSendClick;

    private bool isPress = false;


    private void OnClick()
    {
        // isPress blocks a re-entrant click while UpdateQuest and the forwarded message run.
        if (isPress) return;
        isPress = true;
        UIPanelQuest.UpdateQuest(ActivateQuestNum, ActivateQuestStage, isFinalPart);

        if (ObjSendClick != null)
        {
            Debug.Log("on quest click");
            ObjSendClick.SendMessage("OnClick");
        }

        isPress = false;
    }
}
