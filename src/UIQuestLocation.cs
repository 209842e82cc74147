using System.Collections.Generic;
using UnityEngine;

public class UIQuestLocation : UIQuestPart
{
	/// <summary>
	/// Parallel to Quests: the entry at curLocalQuestIndex is the target location for that quest
	/// item. A value of -1 accepts any multiple of 5.
	/// </summary>
	public List<int> SpecificLocation = new List<int>();

	/// <summary>
	/// The entry for the current quest item; an empty list counts as -1.
	/// </summary>
	int Target { get { return SpecificLocation.Count == 0 ? -1 : SpecificLocation[curLocalQuestIndex]; } }

	public override void OnEnable()
	{
		base.OnEnable();
		Game_Statistic.OnChangeLocation += OnChangeLocation;
        Control.OnEnemyKill += OnEnemyKill;
        OnChangeLocation();
	}


	public override void OnDisable()
	{
		base.OnDisable();
		Game_Statistic.OnChangeLocation -= OnChangeLocation;
        Control.OnEnemyKill -= OnEnemyKill;
        OnChangeLocation();
	}

	public override void CustomActivate()
	{
		isActivate = true;
		// If the player is already at or past the target, e.g. at 15 with target 10, the part
		// completes at once; with no target or -1, only on a multiple of 5.
		if (Target == -1 ? Game_Statistic.CurrentLocation % 5 == 0 : Game_Statistic.CurrentLocation >= Target)
		{
			UIPanelQuest.UpdateQuest(Quests[curLocalQuestIndex].isFinalPart);
		}
	}

	private void OnChangeLocation()
	{
		if (!isActivate) return;
        Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaa " + Target + " " + curLocalQuestIndex);


		// Visible only on a multiple of 5 that equals the target, or on any such location when the
		// target is -1.
		var visible = (Game_Statistic.CurrentLocation % 5 == 0 && (SpecificLocation.Count == 0 || Game_Statistic.CurrentLocation == SpecificLocation[curLocalQuestIndex] || SpecificLocation[curLocalQuestIndex]==-1));
      
	  Debug.Log(gameObject + " OnChangeLocation " + visible);
		collider.enabled = visible;
		NGUITools.SetActive(view, visible);
	}

    private void OnEnemyKill()
    {
        if (!isActivate) return;
        Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaa " + Target + " " + curLocalQuestIndex);


        // A kill on the target location completes the part. Unlike activation, a later location
        // does not count here.
        if (Game_Statistic.CurrentLocation % 5 == 0)
        {
            if(SpecificLocation.Count == 0 || Game_Statistic.CurrentLocation == SpecificLocation[curLocalQuestIndex] || SpecificLocation[curLocalQuestIndex] == -1)
            {
                UIPanelQuest.UpdateQuest(Quests[curLocalQuestIndex].isFinalPart);
            }
        }
    }
}
