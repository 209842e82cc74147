/*
 * Base for clickable quest markers. Each lists the quest and stage pairs it belongs to and shows
 * itself only while the global quest state matches one of them. CheckView runs on enable and on
 * every OnQuestActivate broadcast, records the matching item's index, and calls CustomActivate or
 * CustomDeactivate, which subclasses override to add their own conditions. A click on an active
 * part advances or completes the quest through UIPanelQuest.UpdateQuest.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIQuestPart : MonoBehaviour
{
    [System.Serializable]
	public class QuestItem
	{
		public int ActivateQuestNum;
		public int ActivateQuestStage;
		public bool isFinalPart;

	}

	public List<QuestItem> Quests = new List<QuestItem>();
	public int UnitNum = 1;

	/// <summary>
	/// Index into Quests of the item matched by the last successful CheckView, read by clicks and
	/// subclasses.
	/// </summary>
	protected int curLocalQuestIndex;
	protected int curStage;
	public bool isActivate = true;
	public GameObject view;

	public bool ActivatedInfo;

    public GameObject ObjSendClick;

    private bool isPress = false;

	private void Awake()
	{
		// Each item marked isFinalPart tells UIPanelQuest which stage ends its quest.
		foreach (var questItem in Quests)
		{
			if (questItem.isFinalPart)
			{
                UIPanelQuest.Register(questItem.ActivateQuestNum, questItem.ActivateQuestStage);
			}
		}
	}

	public virtual void OnEnable()
	{
		UIPanelQuest.OnQuestActivate += OnQuestActivate;
		CheckView();
	}

	public virtual void OnDisable()
	{
		UIPanelQuest.OnQuestActivate -= OnQuestActivate;
	}

	protected bool CheckView()
	{

		for (var index = 0; index < Quests.Count; index++)
		{
			var item = Quests[index];
			// The first matching item decides. With ActivatedInfo set, a part whose UnitNum
			// differs from Units.CurActiveUnit stays hidden.
			if (item.ActivateQuestNum == UIPanelQuest.curActiveQuest && UIPanelQuest.curActiveQuestPart == item.ActivateQuestStage)
			{
				if (ActivatedInfo && UnitNum != Units.CurActiveUnit)
				{
					CustomDeactivate();
					return false;
				}

				if (extendedView())
				{
					curLocalQuestIndex = index;
					CustomActivate();
					return true;
				}

				CustomDeactivate();
				return false;
			}
		}

		CustomDeactivate();
		return false;
	}

	protected virtual bool extendedView()
	{
		return true;
	}

	void OnQuestActivate(int questNum, int questStage)
	{
		CheckView();
	}

	public virtual void CustomActivate()
	{
		isActivate = true;
		collider.enabled = true;
		NGUITools.SetActive(view, true);
	}

	public virtual void CustomDeactivate()
	{
		NGUITools.SetActive(view, false);
		collider.enabled = false;
		isActivate = false;
	}

	private void OnClick()
	{
        if (isActivate)
        {
            if (isPress)
                return;

            Debug.Log("UpdateQuest " + gameObject);
            isPress = true;
            // Once isActivate is cleared, later clicks no longer change the quest, but they are
            // still forwarded to ObjSendClick.
            UIPanelQuest.UpdateQuest(Quests[curLocalQuestIndex].isFinalPart);
            isPress = false;
            isActivate = false;
        }

        if (ObjSendClick != null)
        {
            Debug.Log("on quest click to " + ObjSendClick);
            ObjSendClick.SendMessage("OnClick");
        }
	
	}
}
