/*
 * Shows the quest part only when an ad video is ready; otherwise it completes the current quest at
 * once.
 */
using UnityEngine;

public class UIQuestAds : UIQuestPart
{
    public override void CustomActivate()
    {
		if(AdsAppToDeal.Instance.VideoIsReady())
		{
			base.CustomActivate();
		}
		else
		{
			UIPanelQuest.UpdateQuest(true);
		}
    }
}
