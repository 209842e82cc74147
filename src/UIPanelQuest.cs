/*
 * Holds the game's quest progress as a static quest number plus stage, saves it under "lastQuest"
 * and "lastQuestPart", and broadcasts each change through OnQuestActivate so UIQuestPart objects
 * can show or hide themselves. Progress moves through UpdateQuest. A finished quest pays its
 * crystal reward and moves to its ChildQuest at stage 0, while any other call sets the quest and
 * stage directly. Quest parts register each quest's final stage, and the panel uses that table to
 * show reward text and hide the close button on that stage.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UIPanelQuest : SimplePanel
{
    /// <summary>
    /// Index into allQ of the running quest. It is loaded in Init and written back by SendEvent.
    /// </summary>
    public static int curActiveQuest = -1;

    /// <summary>
    /// Stage within the quest. 0 is set right after a quest completes, and CutsomActivate shows it
    /// as the no-quest text.
    /// </summary>
    public static int curActiveQuestPart = -1;

    public UILabel TitleQuest;

    public UILabel DescriptionQuest;

    public UILabel RewardCount;

    public GameObject CloseButton;

    public GameObject RewardButton;

    public GameObject RewardLabel;

    /// <summary>
    /// Looked up by list position, which matches each entry's IdQuest here. Play order follows
    /// ChildQuest, not list order: for example 2 leads to 4, then 20, then 3.
    /// </summary>
    public static List<BaseQuest> allQ = new List<BaseQuest>
    { 
    new BaseQuest(0,1,QuestRewardTypes.Crystals,3),
        new BaseQuest(1,2,QuestRewardTypes.Crystals,4),
        new BaseQuest(2,4,QuestRewardTypes.Crystals,5),
        new BaseQuest(3,5,QuestRewardTypes.Crystals,3),
        new BaseQuest(4,20,QuestRewardTypes.Crystals,3),
        new BaseQuest(5,10,QuestRewardTypes.Crystals,2),
        new BaseQuest(6,9,QuestRewardTypes.Crystals,3),
        new BaseQuest(7,13,QuestRewardTypes.Crystals,3),
        new BaseQuest(8,14,QuestRewardTypes.Crystals,3),
        new BaseQuest(9,21,QuestRewardTypes.Crystals,3),
        new BaseQuest(10,6,QuestRewardTypes.Crystals,3),
        new BaseQuest(11,12,QuestRewardTypes.Crystals,3),
        new BaseQuest(12,7,QuestRewardTypes.Crystals,3),
        new BaseQuest(13,8,QuestRewardTypes.Crystals,1),
        new BaseQuest(14,15,QuestRewardTypes.Crystals,5),
        new BaseQuest(15,16,QuestRewardTypes.Crystals,10),
        new BaseQuest(16,17,QuestRewardTypes.Crystals,20),
        new BaseQuest(17,18,QuestRewardTypes.Crystals,40),
        new BaseQuest(18,19,QuestRewardTypes.Crystals,80),
        new BaseQuest(19,22,QuestRewardTypes.Crystals,150),
        new BaseQuest(20,3,QuestRewardTypes.Crystals,0),
        new BaseQuest(21,11,QuestRewardTypes.Crystals,2),
        new BaseQuest(22,23,QuestRewardTypes.Crystals,250),
        new BaseQuest(23,24,QuestRewardTypes.Crystals,500),
        new BaseQuest(24,25,QuestRewardTypes.Crystals,1000),


    };

    /// <summary>
    /// Maps a quest number to its final stage and is filled by Register. A second registration for
    /// the same quest overwrites the first.
    /// </summary>
    private static Dictionary<int, int> _questsEnds = new Dictionary<int, int>();

    public static event ActivateQuestHandler OnQuestActivate;

    public override void Init()
    {
        curActiveQuest = ObscuredPrefs.GetInt("lastQuest");
        curActiveQuestPart = ObscuredPrefs.GetInt("lastQuestPart");

        // Parts that enabled before Init loaded the saved values re-check themselves when this
        // delayed broadcast arrives.
        StartCoroutine(LateActivate());
    }

    private IEnumerator LateActivate()
    {
        yield return new WaitForSeconds(3);
        SendEvent();
    }

    public override void CutsomActivate()
    {
        base.CutsomActivate();

        // Stage 0 follows a completed quest, so the reward controls are hidden and only the close
        // button stays.
        if (curActiveQuestPart == 0)
        {
            TitleQuest.text = Localization.Get("quest_title_none");
            DescriptionQuest.text = Localization.Get("quest_title_none_desc");
            NGUITools.SetActive(RewardButton, false);
            NGUITools.SetActive(RewardLabel,false);
            RewardCount.text = "0";
            NGUITools.SetActive(CloseButton,true);
            return;
        }

        TitleQuest.text = Localization.Get("quest_title_" + curActiveQuest);

        DescriptionQuest.text = Localization.Get("quest_title_" + curActiveQuest + "_des");
        NGUITools.SetActive(CloseButton, true);

        // On the registered final stage the close button is hidden and the reward text replaces
        // the description. A quest with no registration never enters this branch.
        if (_questsEnds.ContainsKey(curActiveQuest) && _questsEnds[curActiveQuest] == curActiveQuestPart)
        {
            NGUITools.SetActive(CloseButton, false);
            DescriptionQuest.text = Localization.Get("quest_" + curActiveQuest + "_reward");
        }

        // Needs curActiveQuest to be a valid allQ index. The amount gets a leading plus, e.g. "+5"
        // for quest 2.
        RewardCount.text = "+" + allQ[curActiveQuest].RewardCount;
        NGUITools.SetActive(RewardButton, true);
        NGUITools.SetActive(RewardLabel, true);
    }

    /// <summary>
    /// Moves the current quest one stage forward, or completes it when isDone is true.
    /// </summary>
    public static void UpdateQuest(bool isDone)
    {
        Debug.Log("update quest " + curActiveQuest + " " + curActiveQuestPart + 1);
        UpdateQuest(curActiveQuest, curActiveQuestPart + 1, isDone);
    }

    /// <summary>
    /// When isDone is true, q and qs are not used. The current quest's reward is added and saved,
    /// the crystal label is reformatted, and progress moves to the child quest at stage 0;
    /// finishing quest 4, for example, adds 3 crystals and moves to quest 20. Otherwise quest and
    /// stage are set to q and qs as given.
    /// </summary>
    public static void UpdateQuest(int q, int qs, bool isDone)
    {
        if (isDone)
        {
            Debug.Log("QUEST FIN");
            Game_Statistic.Crystal += allQ[curActiveQuest].RewardCount;
            ObscuredPrefs.SetDouble("Crystal", Game_Statistic.Crystal);
            Game_Statistic.Camera.GetComponent<Game_Statistic>().Text_Crystal.text = string.Empty + string.Format("{0:#,###0}", Game_Statistic.Crystal);
            curActiveQuest = allQ[curActiveQuest].ChildQuest;
            curActiveQuestPart = 0;
        }
        else
        {
            curActiveQuest = q;
            curActiveQuestPart = qs;
            Debug.Log(curActiveQuest + " " + curActiveQuestPart);
        }

        SendEvent();
    }

    /// <summary>
    /// Saves before notifying, so the stored state already matches when listeners run. The null
    /// check covers the case with no subscribers.
    /// </summary>
    private static void SendEvent()
    {
        ObscuredPrefs.SetInt("lastQuest", curActiveQuest);
        ObscuredPrefs.SetInt("lastQuestPart", curActiveQuestPart);

        if (OnQuestActivate != null)
        {
            OnQuestActivate(curActiveQuest, curActiveQuestPart);
        }
    }

    /// <summary>
    /// Called from UIQuestPart.Awake for each item marked isFinalPart.
    /// </summary>
    public static void Register(int q, int qs)
    {
        _questsEnds[q] = qs;
    }

    public delegate void ActivateQuestHandler(int questNum, int questStage);

    /// <summary>
    /// One quest row: its id, the quest that follows it, and the reward type and amount paid on
    /// completion.
    /// </summary>
    public class BaseQuest
    {
        public int IdQuest;
        public int ChildQuest; 
        public QuestRewardTypes RewardType;
        public int RewardCount;

        public BaseQuest(int id, int chid, QuestRewardTypes rt, int rc)
        {
            IdQuest = id;
            ChildQuest = chid;
            RewardType = rt;
            RewardCount = rc;
        }
    }
}
