using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;

public class Game_Statistic : MonoBehaviour
{
    public bool paused;
    private GameCenter gameCenter;

    #region ==== START VARIABLES ====
    public static GameObject Camera;
    public GameObject BLock_LocScroll, CurrentLoc_Light, Panel_info_otziv, Otziv_Now, Otziv_Later, Otziv_Never, Panel_after_resetBless, ResetTalantsButton;
    public static GameObject OpenPanel;
    public Tab TabStatPanel, TabSkillPanel;
    public GameObject[] Loc_Scene, AllUnits;
    public UIAtlas atlas_1, atlas_2;
    public Units Unit_1;
    public GameObject Tab_1, ButtonLeader, ServiceConnect, AllButton;
    #endregion

    #region ==== OBSCURED VARIABLES ====
    public static Color BlessColorUnit = new Color(0.4f, 0.63f, 0.69f);
    public static ObscuredInt NeedMonsterKill, CurrentMonsterKill, positionCurrentLoc_Light, LocationComplete;

    public static bool FirstBuyCrystals, FirstBuyBless = true;
    public static ObscuredInt MaxLevel, fingerTouch = 1;
    public static ObscuredBool ReadyToNextLoc, BlockScrollActive;
    private static ObscuredInt _CurrentLocation = 1;
    private static ObscuredDouble _earnedCrystal;
    private static ObscuredInt _freeBless;
    private static ObscuredDouble _Crystal;
    public static ObscuredDouble Dps, BasicClickDamage = 1f, UsedCrystal, Talant_Cost_Slot;
    public static double Dps_CopyForText;
    public static ObscuredDouble UpgradeMoney, Combo_value_total, ComboLostValue;
    public static ObscuredDouble AchBonusDps = 1f;
    public static ObscuredDouble TotalClickDamage, UpgradeClickDamage, PercentClickDamage, UpgradeDPSForAll;
    public static ObscuredDouble ChanceCrit;
    public static ObscuredDouble CritDamage;
    public static ObscuredInt TotalRestart, MonsterBuy;
    public static ObscuredInt Skill_2_Effect = 1, Skill_3_Effect = 0, Skill_4_Effect = 1;
    public static ObscuredDouble Skill_6_Effect;
    public static ObscuredInt Skill_7_Effect = 1, Skill_8_Effect = 0;
    public static ObscuredFloat Chanse_treasure;
    public static GameObject UnitForResetBless;
    public static ObscuredBool Music, CanRestart, CanResetTalants, FarmMode;
    public static ObscuredInt Clicks, Combo_Click, ComboLostClicks;
    public static ObscuredInt MonsterKills, BossKilled, NumberOfBoss, TreasureChestKills, BuyUnits;
    public static ObscuredInt LastSkill, PrelastSkill;
    public static ObscuredBool timerBossActive, ServicesConnected;
    #endregion

    #region ==== SKILLS VARIABLES ====
    public static ObscuredBool Skill_Active_1, Skill_Active_2, Skill_Active_3, Skill_Active_4, Skill_Active_5, Skill_Active_6, Skill_Active_7, Skill_Active_9;
    public static ObscuredBool WaitRestoreSkill_1, WaitRestoreSkill_2, WaitRestoreSkill_3, WaitRestoreSkill_4, WaitRestoreSkill_5, WaitRestoreSkill_6, WaitRestoreSkill_7, WaitRestoreSkill_8, WaitRestoreSkill_9;
    #endregion

    #region ==== TALANTS VARIABLES ====
    public static ObscuredFloat Talant_1_number, Talant_2_number, Talant_3_number, Talant_4_number, Talant_5_number, Talant_6_number, Talant_7_number, Talant_8_number, Talant_9_number, Talant_10_number;
    public static ObscuredFloat Talant_11_number, Talant_12_number, Talant_13_number, Talant_14_number, Talant_15_number, Talant_16_number, Talant_17_number, Talant_18_number, Talant_19_number, Talant_20_number;

    public static ObscuredFloat Talant_21_number, Talant_22_number, Talant_23_number, Talant_24_number, Talant_25_number, Talant_26_number;
    #endregion

    #region ==== RELOAD TIME SKILLS VARIABLES ====
    public static ObscuredFloat Default_Reload_Skill_1, Default_Reload_Skill_2, Default_Reload_Skill_3, Default_Reload_Skill_4, Default_Reload_Skill_5;
    public static ObscuredFloat Default_Reload_Skill_6, Default_Reload_Skill_7, Default_Reload_Skill_8, Default_Reload_Skill_9;
    public static ObscuredFloat UseSkill_Default_1, UseSkill_Default_2, UseSkill_Default_3, UseSkill_Default_4, UseSkill_Default_5, UseSkill_Default_6, UseSkill_Default_7, UseSkill_Default_8, UseSkill_Default_9;
    public static ObscuredFloat UseSkill_Current_1, UseSkill_Current_2, UseSkill_Current_3, UseSkill_Current_4, UseSkill_Current_5, UseSkill_Current_6, UseSkill_Current_7, UseSkill_Current_8, UseSkill_Current_9;
    public static ObscuredFloat Current_Timer_Skill_1, Current_Timer_Skill_2, Current_Timer_Skill_3, Current_Timer_Skill_4, Current_Timer_Skill_5, Current_Timer_Skill_6, Current_Timer_Skill_7, Current_Timer_Skill_8, Current_Timer_Skill_9;
    public float t_UseSkill_Current_1, t_UseSkill_Current_2, t_UseSkill_Current_3, t_UseSkill_Current_4, t_UseSkill_Current_5, t_UseSkill_Current_6, t_UseSkill_Current_7, t_UseSkill_Current_8, t_UseSkill_Current_9;
    public float t_Current_Timer_Skill_1, t_Current_Timer_Skill_2, t_Current_Timer_Skill_3, t_Current_Timer_Skill_4, t_Current_Timer_Skill_5, t_Current_Timer_Skill_6, t_Current_Timer_Skill_7, t_Current_Timer_Skill_8, t_Current_Timer_Skill_9;
    public static ObscuredFloat Skill_1Hit_Time, Timer_show_Add;
    #endregion

    #region ==== TIME IN GAME VARIABLES ====
    public static ObscuredFloat time_in_sec, time_in_min, time_in_hour, time_in_day;
    #endregion

    #region ==== TALANT IDLE GOLD AND DPS ====
    public static ObscuredFloat Talant4_BonusGoldIdle, Talant_11_BonusDPSIdle;
    public static ObscuredFloat TimerTalantGold = 60f, TimerTalantDPS = 60f;
    #endregion
    #region ==== CHECK UNIT VISIBLE AND HIDE ====
    public static ObscuredFloat timerCheckUnit;
    #endregion

    #region ==== INTERFACE VARIABLES ====
    public UILabel ComboUILabel;
    public UILabel Stat_Clicks, Stat_MonsterKills, Stat_BossKilled, Stat_TreasureChest, Stat_BuyUnits, Text_Dps, Text_Damage_Click, Stat_CritDamage, Stat_ChanceCrit;
    public UILabel Stat_MaxLevel, Stat_Restart, Stat_Time_in_Game, Stat_Monster_Buy;
    public UILabel Text_Crystal, Service_Text, Restart_text_crystal, UnusedBless, RootUnusedBless, Text_Cost_Reset_Bless, Text_Reset_Talants, Text_Buy_Bless, Text_Crystal_Buy_1, Text_Crystal_Buy_2;
    public UILabel Text_Crystal_Buy_3, Text_Crystal_Buy_4, Text_Crystal_Buy_5, TextRewardForBoss, Text_otziv, Text_Combo_X;
    public static ObscuredBool LanguageSelected, HideMoney;
    public static ObscuredBool Talant_idle_gold, Talant_idle_dps;
    public static ObscuredBool Timer_idle_combo, CanCreateTreasure, MultiPack, Combo_Forever, Combo_Subscript;
    public static ObscuredInt Timer_Otziv;
    public static ObscuredFloat Time_otziv = 1200f;
    private ObscuredFloat Timer_Save = 3f, Default_Timer_Save = 3f;
    #endregion

    #region ==== COLOR BACK TIME SKILLS ====
    public static Color defaultgraySkillBack = new Color(0.47f, 0.47f, 0.47f);
    public UISprite PanelLevelSize;
    public Farm FarmS;
    double Damage, S_Clicks, S_MonsterKills, S_BossKilled, S_TreasureChest;
    string SaveGold;
    #endregion

    #region ==== TALANT IDLE COMBO VARIABLES ====
    public static ObscuredFloat TimerTalantCombo, Combo_ClickText;
    #endregion

    #region ==== SKILLS VARIABLES ==== 
    public SkillUse SU_1, SU_2, SU_3, SU_4, SU_5, SU_6, SU_7, SU_8, SU_9;
    #endregion

    #region ==== CONTROL SCRIPT ====
    public Control CC;
    #endregion
    #region ==== CHECK CLICKER ====
    public static ObscuredInt DefaultCheckClick;
    public static ObscuredFloat lastTimeClick;
    #endregion

    #region ==== IDLE VARIABLES ====
    public static ObscuredInt CountPomogator;
    public static ObscuredBool InfinityPomogator, InfinityPomogatorIsRun = false;
    #endregion

    #region ==== IDLE ACHIEVE VARIABLES ==== 
    public static ObscuredBool FixiMaster;
    #endregion

    #region ==== EVENTS ====
    public delegate void ChangeLocationHandler();
    public static event ChangeLocationHandler OnChangeLocation;

    public static ObscuredInt CurrentLocation
    {
        get { return _CurrentLocation; }
        set
        {
            _CurrentLocation = value;
            if(OnChangeLocation != null)
                OnChangeLocation();
        }
    }

    public delegate void ChangeCrystalHandler();
    public static event ChangeCrystalHandler OnChangeCrystal;

    public static ObscuredDouble Earned_Crystal
    {
        get { return _earnedCrystal; }
        set
        {
            _earnedCrystal = value;
            if(OnChangeCrystal != null)
                OnChangeCrystal();
        }
    }

    public static ObscuredInt Free_Bless
    {
        get { return _freeBless; }
        set
        {
            _freeBless = value;
            Camera.GetComponent<Game_Statistic>().UnusedBless.text = "" + string.Format("{0:#,###0}", value);
            Camera.GetComponent<Game_Statistic>().RootUnusedBless.text = "" + string.Format("{0:#,###0}", value);
        }
    }

    public static ObscuredDouble Crystal
    {
        get { return _Crystal; }
        set
        {
            _Crystal = value;
            Camera.GetComponent<Game_Statistic>().Text_Crystal.text = DoubleToText.CheckNumber(value);
        }
    }
    #endregion
    #region ==== GOLD PROPERTY ====
    public delegate void ChangeGoldHandler();
    public static event ChangeGoldHandler OnChangeGold;

    private static ObscuredDouble _gold;

    public static ObscuredDouble Gold
    {
        get { return _gold; }
        set
        {
            _gold = value;
            if(OnChangeGold != null)
                OnChangeGold();
        }
    }
    #endregion

    #region ==== MONO BEHAVIOUR ====
    public static Game_Statistic Instance;
    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        Combo_value_total = 1f;
        Default_Reload_Skill_1 = 600f;
        Default_Reload_Skill_2 = 600f;
        Default_Reload_Skill_3 = 1800f;
        Default_Reload_Skill_4 = 1800f;
        Default_Reload_Skill_5 = 3600f;
        Default_Reload_Skill_6 = 28800f;
        Default_Reload_Skill_7 = 3600f;
        Default_Reload_Skill_8 = 3600f;
        Default_Reload_Skill_9 = 3600f;

        gameCenter = new GameCenter();

        ServicesConnected = ObscuredPrefs.GetBool("ServicesConnect", false);

        SpeedHackDetector.StartDetection(OnSpeedHackDetected, 1f, 5);
        #if !UNITY_IPHONE
        ServiceConnect.GetComponent<UISprite>().spriteName = "googleplay";
        Service_Text.text = Localization.Get("googleplay");
        #else
        ServiceConnect.GetComponent<UISprite>().spriteName = "gamecenter";
        Service_Text.text = Localization.Get("gamecenter");
        #endif
        if(ServicesConnected)
        {
            ConnectGameCenter(0);
        }
        ServiceConnect.GetComponent<UISprite>().MarkAsChanged();
        ReadyToNextLoc = false;
        Camera = this.gameObject;
        CC = Camera.GetComponent<Control>();
        // СТАНДАРТНЫЕ КОНФИГИ
        string LoadGold = "" + ObscuredPrefs.GetString("Gold", "0");
        Gold = System.Convert.ToDouble(LoadGold);
        CC.Text_Gold.text = DoubleToText.CheckNumber(Gold);
        Free_Bless = ObscuredPrefs.GetInt("Free_Bless", 0);
        int FBless = Free_Bless;
        RootUnusedBless.text = "" + string.Format("{0:#,###0}", FBless);
        NumberOfBoss = ObscuredPrefs.GetInt("NumberOfBoss", 1);
        Music = ObscuredPrefs.GetBool("Music", true);
        Timer_Otziv = ObscuredPrefs.GetInt("Otziv", 1);
        CanRestart = ObscuredPrefs.GetBool("CanRestart", false);
        CanResetTalants = ObscuredPrefs.GetBool("CanResetTalants", false);
        if(CanResetTalants == true)
        {
            ResetTalantsButton.collider.enabled = true;
            Text_Reset_Talants.color = Color.white;
        }
        else
        {
            ResetTalantsButton.collider.enabled = false;
            Text_Reset_Talants.color = Color.red;
        }
        LoadCatch();
        double check = CheckUsedCrystal();
        if(UsedCrystal < check)
        {
            UsedCrystal = check;
        }

        LastSkill = ObscuredPrefs.GetInt("LastSkill", 0);
        Current_Timer_Skill_1 = ObscuredPrefs.GetFloat("Current_Timer_Skill_1", 0);
        Current_Timer_Skill_2 = ObscuredPrefs.GetFloat("Current_Timer_Skill_2", 0);
        Current_Timer_Skill_3 = ObscuredPrefs.GetFloat("Current_Timer_Skill_3", 0);
        Current_Timer_Skill_4 = ObscuredPrefs.GetFloat("Current_Timer_Skill_4", 0);
        Current_Timer_Skill_5 = ObscuredPrefs.GetFloat("Current_Timer_Skill_5", 0);
        Current_Timer_Skill_6 = ObscuredPrefs.GetFloat("Current_Timer_Skill_6", 0);
        Current_Timer_Skill_7 = ObscuredPrefs.GetFloat("Current_Timer_Skill_7", 0);
        Current_Timer_Skill_8 = ObscuredPrefs.GetFloat("Current_Timer_Skill_8", 0);
        Current_Timer_Skill_9 = ObscuredPrefs.GetFloat("Current_Timer_Skill_9", 0);
        Skill_6_Effect = ObscuredPrefs.GetDouble("Skill_6_Effect", 1);
        TotalRestart = ObscuredPrefs.GetInt("TotalRestart", 0);
        MaxLevel = ObscuredPrefs.GetInt("MaxLevel", 0);
        MonsterBuy = ObscuredPrefs.GetInt("MonsterBuy", 0);
        CritDamage = ObscuredPrefs.GetDouble("CritDamage", 10);
        ChanceCrit = ObscuredPrefs.GetDouble("ChanceCrit", 0);
        UpgradeMoney = ObscuredPrefs.GetDouble("UpgradeMoney", 1);
        PercentClickDamage = ObscuredPrefs.GetDouble("PercentClickDamage", 0);
        UpgradeDPSForAll = ObscuredPrefs.GetDouble("UpgradeDPSForAll", 1);
        UpgradeClickDamage = ObscuredPrefs.GetDouble("UpgradeClickDamage", 1);
        CurrentMonsterKill = ObscuredPrefs.GetInt("CurrentMonsterKill", 0);

        #region ==== LOAD STATISTIC AND TIMER ====
        Clicks = ObscuredPrefs.GetInt("Clicks", 0);
        MonsterKills = ObscuredPrefs.GetInt("MonsterKills", 0);
        BossKilled = ObscuredPrefs.GetInt("BossKilled", 0);
        TreasureChestKills = ObscuredPrefs.GetInt("TreasureChestKills", 0);
        LocationComplete = ObscuredPrefs.GetInt("LocationComplete", 0);
        CurrentLocation = ObscuredPrefs.GetInt("CurrentLocation", 1);
        BuyUnits = ObscuredPrefs.GetInt("BuyUnits", 0);
        time_in_sec = ObscuredPrefs.GetFloat("Time_sec", 0);
        time_in_min = ObscuredPrefs.GetFloat("Time_min", 0);
        time_in_hour = ObscuredPrefs.GetFloat("Time_hour", 0);
        time_in_day = ObscuredPrefs.GetFloat("Time_day", 0);

        int buy = BuyUnits;
        Stat_BuyUnits.text = "" + string.Format("{0:#,###0}", buy);
        int monsterBuy = MonsterBuy;
        Stat_Monster_Buy.text = "" + string.Format("{0:#,###0}", monsterBuy);

        Restart_text_crystal.text = string.Format("{0:#,###0}", DoubleToText.CheckNumber(Earned_Crystal)) + " " + Localization.Get("restartCrystals");

        FarmMode = ObscuredPrefs.GetBool("FarmMode", true);
        #endregion

        #region ==== LOAD TALANTS ====
        Talant_1_number = ObscuredPrefs.GetFloat("Talant_1_number", 1);
        Talant_2_number = ObscuredPrefs.GetFloat("Talant_2_number", 1);
        Talant_3_number = ObscuredPrefs.GetFloat("Talant_3_number", 1);
        Talant_4_number = ObscuredPrefs.GetFloat("Talant_4_number", 1);
        Talant_5_number = ObscuredPrefs.GetFloat("Talant_5_number", 1);
        Talant_6_number = ObscuredPrefs.GetFloat("Talant_6_number", 0);
        Talant_7_number = ObscuredPrefs.GetFloat("Talant_7_number", 0);
        Talant_8_number = ObscuredPrefs.GetFloat("Talant_8_number", 0);
        Talant_9_number = ObscuredPrefs.GetFloat("Talant_9_number", 1);
        Talant_10_number = ObscuredPrefs.GetFloat("Talant_10_number", 1);
        Talant_11_number = ObscuredPrefs.GetFloat("Talant_11_number", 1);
        Talant_12_number = ObscuredPrefs.GetFloat("Talant_12_number", 1);
        Talant_13_number = ObscuredPrefs.GetFloat("Talant_13_number", 0);
        Talant_14_number = ObscuredPrefs.GetFloat("Talant_14_number", 10);
        Talant_15_number = ObscuredPrefs.GetFloat("Talant_15_number", 1);
        Talant_16_number = ObscuredPrefs.GetFloat("Talant_16_number", 1);
        Talant_17_number = ObscuredPrefs.GetFloat("Talant_17_number", 0);
        Talant_18_number = ObscuredPrefs.GetFloat("Talant_18_number", 1);
        Talant_19_number = ObscuredPrefs.GetFloat("Talant_19_number", 0);
        Talant_20_number = ObscuredPrefs.GetFloat("Talant_20_number", 0);
        Talant_21_number = ObscuredPrefs.GetFloat("Talant_21_number", 0);
        Talant_22_number = ObscuredPrefs.GetFloat("Talant_22_number", 0);
        Talant_23_number = ObscuredPrefs.GetFloat("Talant_23_number", 0);
        Talant_24_number = ObscuredPrefs.GetFloat("Talant_24_number", 0);
        Talant_25_number = ObscuredPrefs.GetFloat("Talant_25_number", 1);
        Talant_26_number = ObscuredPrefs.GetFloat("Talant_26_number", 0.0001f);

        Stat_ChanceCrit.text = "" + ChanceCrit;
        Stat_CritDamage.text = "x" + string.Format("{0:#,###0}", CritDamage * Talant_16_number);

        Stat_MaxLevel.text = "" + string.Format("{0:#,###0}", MaxLevel);
        Stat_Restart.text = "" + string.Format("{0:#,###0}", TotalRestart);
        Chanse_treasure = Talant_10_number;
        Talant4_BonusGoldIdle = 1f;
        Talant_11_BonusDPSIdle = 1f;

        #region ==== MONSTER KILLS ON LOCATION ====
        if(CurrentLocation % 5 == 0)
        {
            timerBossActive = true;
            NeedMonsterKill = 1;
        }
        else
        {
            NeedMonsterKill = (int)Talant_14_number;
        }
        #endregion
        #endregion

        LevelCheck(false, false);
        CheckCrystalBuyText();

        #region => MULTIPACK
        MultiPack = ObscuredPrefs.GetBool("MultiPack", false);
        Combo_Forever = ObscuredPrefs.GetBool("Combo_Forever", false);
        Combo_Subscript = ObscuredPrefs.GetBool("Combo_Subscript", false);
        #endregion

        #region => CHECK SLEEP AND CLICK !!!
        if(MultiPack)
        {
            Debug.Log("@@@@@@@@@@@@ we have multipack");
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            fingerTouch = 2;
            DefaultCheckClick = 25;
            NGUITools.SetActive(GetComponent<Crystal>().IconMultiBuy, false);
        }
        else
        {
            DefaultCheckClick = 15;
            Screen.sleepTimeout = 30;
        }

        if(Combo_Forever == true || Combo_Subscript == true)
        {
            Combo_Click = ObscuredPrefs.GetInt("ComboClicks", 0);
            CC.ViewCombo();
        }

        CountPomogator = ObscuredPrefs.GetInt("CountPomogator", 5);
        InfinityPomogator = ObscuredPrefs.GetBool("InfinityPomogator", false);

        if(InfinityPomogator == true)
        {
            PanelManager.instance.ActivatePanel("FixiAnimation", 2);
            DpsCheck(1);
        }

        FixiMaster = ObscuredPrefs.GetBool("FixiMaster", false);

        FirstBuyCrystals = ObscuredPrefs.GetBool("FirstBuyCrystals", true);
        FirstBuyBless = ObscuredPrefs.GetBool("FirstBuyBless", true);
        #endregion
    }

    private double CheckUsedCrystal()
    {
        double startValue = -1;

        var level = 0;
        for(int i = 1; i <= 26; i++)
        {
            var talantLvl = ObscuredPrefs.GetInt("Talant_Lvl_" + i.ToString(), 0);
            if(talantLvl == 0)
            {
                continue;
            }
            var cost = Talants.CheckCostStatic(i, Mathf.Pow(2, level), talantLvl);
            level += 1;

            startValue += cost;
        }
        return startValue;
    }

    private void LoadCatch()
    {
        try
        {
            Crystal = ObscuredPrefs.GetDouble("Crystal", 0);
            Earned_Crystal = ObscuredPrefs.GetDouble("Earned_Crystal", 0);
            UsedCrystal = ObscuredPrefs.GetDouble("UsedCrystal", 0);
            Talant_Cost_Slot = ObscuredPrefs.GetDouble("Talant_Cost_Slot", 1);
        }
        catch(System.Exception e)
        {
            Debug.Log("EXCEPTION " + e);

            int oldTalant_Cost_Slot = ObscuredPrefs.GetInt("Talant_Cost_Slot", 1);
            int oldCrystal = ObscuredPrefs.GetInt("Crystal", 0);
            int oldEarned_Crystal = ObscuredPrefs.GetInt("Earned_Crystal", 0);
            int oldUsedCrystal = ObscuredPrefs.GetInt("UsedCrystal", 0);

            {
                if(oldCrystal < 0)
                {
                    oldCrystal = -oldCrystal;
                }

                if(oldEarned_Crystal < 0)
                {
                    oldEarned_Crystal = -oldEarned_Crystal;
                }

                if(oldUsedCrystal < 0)
                {
                    oldUsedCrystal = -oldUsedCrystal;
                }

                if(oldTalant_Cost_Slot < 0)
                {
                    oldTalant_Cost_Slot = -oldTalant_Cost_Slot;
                }
            }

            ObscuredPrefs.SetDouble("Talant_Cost_Slot", oldTalant_Cost_Slot);
            ObscuredPrefs.SetDouble("Crystal", oldCrystal);
            ObscuredPrefs.SetDouble("Earned_Crystal", oldEarned_Crystal);
            ObscuredPrefs.SetDouble("UsedCrystal", oldUsedCrystal);
            LoadCatch();
        }
    }

    private void Start()
    {
        #region => Free gift for New Save
        if(ObscuredPrefs.GetBool("FreeGift_", false))
        {
        }
        else
        {
            Crystal += 10;
            ObscuredPrefs.SetDouble("Crystal", Crystal);
            ObscuredPrefs.SetBool("FreeGift_", true);
        }
        #endregion
    }

    void Update()
    {
        #region ==== CHECK SKILLS ====
        if(Skill_Active_1 == true)
        {
            Skill_1Hit_Time -= Time.deltaTime;
            if(Skill_1Hit_Time < 0)
            {
                if(Skill_8_Effect == 1)
                {
                    Skill_1Hit_Time = 0.04f;
                }
                else
                {
                    Skill_1Hit_Time = 0.08f;
                }
                CC.ClickButton(false);
            }

            UseSkill_Current_1 -= Time.deltaTime;
            Current_Timer_Skill_1 -= Time.deltaTime;

            if(TabSkillPanel.tabIsOpen == true)
            {
                t_UseSkill_Current_1 = UseSkill_Current_1;
                SU_1.TextTime.text = (int)(t_UseSkill_Current_1 / 60) + ":" + string.Format("{0:#00}", (int)(t_UseSkill_Current_1 % 60));
            }

            if(UseSkill_Current_1 <= 0)
            {
                SU_1.StopSkill_1();
                WaitRestoreSkill_1 = true;
            }
        }
        else if(WaitRestoreSkill_1 == true)
        {
            if(Current_Timer_Skill_1 > 0)
            {
                Current_Timer_Skill_1 -= Time.deltaTime;

                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_1 = Current_Timer_Skill_1;
                    SU_1.TextTime.text = (int)(t_Current_Timer_Skill_1 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_1 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_1 = false;
                SU_1.ReadyToUse();
            }
        }

        if(Skill_Active_2 == true)
        {
            UseSkill_Current_2 -= Time.deltaTime;
            Current_Timer_Skill_2 -= Time.deltaTime;

            if(TabSkillPanel.tabIsOpen == true)
            {
                t_UseSkill_Current_2 = UseSkill_Current_2;
                SU_2.TextTime.text = (int)(t_UseSkill_Current_2 / 60) + ":" + string.Format("{0:#00}", (int)(t_UseSkill_Current_2 % 60));
            }

            if(UseSkill_Current_2 <= 0)
            {
                SU_2.StopSkill_2();
                WaitRestoreSkill_2 = true;
            }
        }
        else if(WaitRestoreSkill_2 == true)
        {
            if(Current_Timer_Skill_2 > 0)
            {
                Current_Timer_Skill_2 -= Time.deltaTime;
                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_2 = Current_Timer_Skill_2;
                    SU_2.TextTime.text = (int)(t_Current_Timer_Skill_2 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_2 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_2 = false;
                SU_2.ReadyToUse();
            }
        }

        if(Skill_Active_3 == true)
        {
            UseSkill_Current_3 -= Time.deltaTime;
            Current_Timer_Skill_3 -= Time.deltaTime;
            if(TabSkillPanel.tabIsOpen == true)
            {
                t_UseSkill_Current_3 = UseSkill_Current_3;
                SU_3.TextTime.text = (int)(t_UseSkill_Current_3 / 60) + ":" + string.Format("{0:#00}", (int)(t_UseSkill_Current_3 % 60));
            }

            if(UseSkill_Current_3 <= 0)
            {
                SU_3.StopSkill_3();
                WaitRestoreSkill_3 = true;
            }
        }
        else if(WaitRestoreSkill_3 == true)
        {
            if(Current_Timer_Skill_3 > 0)
            {
                Current_Timer_Skill_3 -= Time.deltaTime;
                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_3 = Current_Timer_Skill_3;
                    SU_3.TextTime.text = (int)(t_Current_Timer_Skill_3 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_3 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_3 = false;
                SU_3.ReadyToUse();
            }
        }

        if(Skill_Active_4 == true)
        {
            UseSkill_Current_4 -= Time.deltaTime;
            Current_Timer_Skill_4 -= Time.deltaTime;
            t_UseSkill_Current_4 = UseSkill_Current_4;
            if(TabSkillPanel.tabIsOpen == true)
            {
                SU_4.TextTime.text = (int)(t_UseSkill_Current_4 / 60) + ":" + string.Format("{0:#00}", (int)(t_UseSkill_Current_4 % 60));
            }

            if(UseSkill_Current_4 <= 0)
            {
                SU_4.StopSkill_4();
                WaitRestoreSkill_4 = true;
            }
        }
        else if(WaitRestoreSkill_4 == true)
        {
            if(Current_Timer_Skill_4 > 0)
            {
                Current_Timer_Skill_4 -= Time.deltaTime;
                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_4 = Current_Timer_Skill_4;
                    SU_4.TextTime.text = (int)(t_Current_Timer_Skill_4 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_4 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_4 = false;
                SU_4.ReadyToUse();
            }
        }

        if(Skill_Active_5 == true)
        {
            UseSkill_Current_5 -= Time.deltaTime;
            Current_Timer_Skill_5 -= Time.deltaTime;
            if(TabSkillPanel.tabIsOpen == true)
            {
                t_UseSkill_Current_5 = UseSkill_Current_5;
                SU_5.TextTime.text = (int)(t_UseSkill_Current_5 / 60) + ":" + string.Format("{0:#00}", (int)(t_UseSkill_Current_5 % 60));
            }

            if(UseSkill_Current_5 <= 0)
            {
                SU_5.StopSkill_5();
                WaitRestoreSkill_5 = true;
            }
        }
        else if(WaitRestoreSkill_5 == true)
        {
            if(Current_Timer_Skill_5 > 0)
            {
                Current_Timer_Skill_5 -= Time.deltaTime;
                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_5 = Current_Timer_Skill_5;
                    SU_5.TextTime.text = (int)(t_Current_Timer_Skill_5 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_5 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_5 = false;
                SU_5.ReadyToUse();
            }
        }

        if(Skill_Active_6 == true)
        {
            UseSkill_Current_6 -= Time.deltaTime;
            if(UseSkill_Current_6 <= 0)
            {
                SU_6.StopSkill_6();
                WaitRestoreSkill_6 = true;
            }
        }
        else if(WaitRestoreSkill_6 == true)
        {
            if(Current_Timer_Skill_6 > 0)
            {
                Current_Timer_Skill_6 -= Time.deltaTime;
                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_6 = Current_Timer_Skill_6;
                    SU_6.TextTime.text = (int)(t_Current_Timer_Skill_6 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_6 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_6 = false;
                SU_6.ReadyToUse();
            }
        }

        if(Skill_Active_7 == true)
        {
            UseSkill_Current_7 -= Time.deltaTime;
            Current_Timer_Skill_7 -= Time.deltaTime;
            if(TabSkillPanel.tabIsOpen == true)
            {
                t_UseSkill_Current_7 = UseSkill_Current_7;
                SU_7.TextTime.text = (int)(t_UseSkill_Current_7 / 60) + ":" + string.Format("{0:#00}", (int)(t_UseSkill_Current_7 % 60));
            }

            if(UseSkill_Current_7 <= 0)
            {
                SU_7.StopSkill_7();
                WaitRestoreSkill_7 = true;
            }
        }
        else if(WaitRestoreSkill_7 == true)
        {
            if(Current_Timer_Skill_7 > 0)
            {
                Current_Timer_Skill_7 -= Time.deltaTime;
                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_7 = Current_Timer_Skill_7;
                    SU_7.TextTime.text = (int)(t_Current_Timer_Skill_7 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_7 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_7 = false;
                SU_7.ReadyToUse();
            }
        }

        if(WaitRestoreSkill_8 == true)
        {
            if(Current_Timer_Skill_8 > 0)
            {
                Current_Timer_Skill_8 -= Time.deltaTime;
                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_8 = Current_Timer_Skill_8;
                    SU_8.TextTime.text = (int)(t_Current_Timer_Skill_8 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_8 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_8 = false;
                SU_8.ReadyToUse();
            }
        }

        if(Skill_Active_9 == true)
        {
            UseSkill_Current_9 -= Time.deltaTime;
            if(UseSkill_Current_9 <= 0)
            {
                SU_9.StopSkill_9();
                WaitRestoreSkill_9 = true;
            }
        }
        else if(WaitRestoreSkill_9 == true)
        {
            if(Current_Timer_Skill_9 > 0)
            {
                Current_Timer_Skill_9 -= Time.deltaTime;
                if(TabSkillPanel.tabIsOpen == true)
                {
                    t_Current_Timer_Skill_9 = Current_Timer_Skill_9;
                    SU_9.TextTime.text = (int)(t_Current_Timer_Skill_9 / 60) + ":" + string.Format("{0:#00}", (int)(t_Current_Timer_Skill_9 % 60));
                }
            }
            else
            {
                WaitRestoreSkill_9 = false;
                SU_9.ReadyToUse();
            }
        }
        #endregion

        #region ==== CHECK OTZIV ====
        if(Timer_Otziv == 1)
        {
            Time_otziv -= Time.deltaTime;
        }
        if(Time_otziv <= 0)
        {
            Text_otziv.text = string.Format(Localization.Get("statMessgae"), MonsterKills);
            Invoke("OtzivColliderEnable", 1.5f);
            Timer_Otziv = 0;
            NGUITools.SetActive(Panel_info_otziv, true);
            Panel_info_otziv.transform.position = Vector3.zero;
            Time_otziv = 12 * 60 * 60;
            OpenPanel = Panel_info_otziv;
            HideMoney = true;


            foreach(GameObject objGold in GameObject.FindGameObjectsWithTag("Money"))
            {
                objGold.renderer.sortingOrder = 0;
            }
        }
        #endregion

        #region ==== TALANT GOLD AND DPS LOGIC ====
        Timer_Save -= Time.deltaTime;

        if(Talant_idle_gold == false)
        {
            if(TimerTalantGold > 0)
            {
                TimerTalantGold -= Time.deltaTime;
            }
            else
            {
                Talant_idle_gold = true;
                Talant4_BonusGoldIdle = Talant_4_number;
            }
        }
        if(Talant_idle_dps == false)
        {
            if(TimerTalantDPS > 0)
            {
                TimerTalantDPS -= Time.deltaTime;
            }
            else
            {
                Talant_idle_dps = true;
                Talant_11_BonusDPSIdle = Talant_11_number;
                DpsCheck(AllUnits[1]);
            }
        }
        #endregion

        #region ==== TALANT COMBO LOGIC ====
        if(Timer_idle_combo == true && Combo_Forever == false && Combo_Subscript == false && lastTimeClick <= Time.realtimeSinceStartup)
        {
            ComboLostClicks = Combo_Click;
            ComboLostValue = Combo_value_total;

            if(ComboLostClicks > gConstants.ClicksToComboPanel)
            {
                PanelManager.instance.ActivatePanel("ComboLost", true);
            }
            Combo_value_total = 1f;
            Combo_Click = 0;
            Text_Damage_Click.color = Color.white;
            Text_Dps.color = Color.white;
            Timer_idle_combo = false;
            CC.Text_Combo_X.text = "";
            CC.Text_Combo_Percent.text = "";
            DpsCheck(AllUnits[1]);

            NGUITools.SetActive(CC.Text_Combo_Percent.gameObject, false);
        }
        #endregion

        #region ==== SAVE | CHECK ====

        #region ==== SAVE ====
        if(Timer_Save < 0)
        {
            Save();
        }
        #endregion

        #region ==== CHECK UNIT VISIBLE AND HIDE ====
        if(timerCheckUnit > 0)
        {
            timerCheckUnit -= Time.deltaTime;
        }
        else
        {
            foreach(GameObject Unit in AllUnits)
            {
                Unit.GetComponent<Units>().CheckHide();
            }
            Unit_1.GetComponent<Units>().CheckHide();

            timerCheckUnit = 1f;
        }
        #endregion
        #endregion

        #region ==== STATISTIC CHECK ====
        if(TabStatPanel.tabIsOpen == true)
        {
            S_Clicks = Clicks;
            Stat_Clicks.text = string.Format("{0:#,###0}", S_Clicks);
            S_MonsterKills = MonsterKills;
            Stat_MonsterKills.text = string.Format("{0:#,###0}", S_MonsterKills);
            S_BossKilled = BossKilled;
            Stat_BossKilled.text = string.Format("{0:#,###0}", S_BossKilled);
            S_TreasureChest = TreasureChestKills;
            Stat_TreasureChest.text = string.Format("{0:#,###0}", S_TreasureChest);
        }
        #endregion

        #region ==== TIME IN GAME ==== 
        time_in_sec += Time.deltaTime;
        if(time_in_sec >= 60f)
        {
            time_in_sec = 0f;
            time_in_min++;
            if(time_in_min >= 60f)
            {
                time_in_min = 0;
                time_in_hour++;
                if(time_in_hour >= 24f)
                {
                    time_in_hour = 0f;
                    time_in_day++;
                }
            }
        }

        if(TabStatPanel.tabIsOpen == true)
        {
            if(time_in_day > 0)
            {
                Stat_Time_in_Game.text = string.Format(Localization.Get("timeFormat1"), time_in_day, time_in_hour, time_in_min);
            }
            else if(time_in_hour > 0)
            {
                Stat_Time_in_Game.text = string.Format(Localization.Get("timeFormat2"), time_in_hour, time_in_min);
            }
            else
            {
                Stat_Time_in_Game.text = string.Format(Localization.Get("timeFormat3"), time_in_min);
            }
        }
        #endregion
    }

    #region => Method OTZIV
    public void OtzivColliderEnable()
    {
        Otziv_Later.collider.enabled = true;
        Otziv_Now.collider.enabled = true;
        Otziv_Never.collider.enabled = true;
    }
    public void OtzivColliderDisable()
    {
        Otziv_Later.collider.enabled = false;
        Otziv_Now.collider.enabled = false;
        Otziv_Never.collider.enabled = false;
    }
    #endregion

    #region ==== SAVE METHOD ====
    public void Save()
    {
        SaveGold = Gold.ToString();
        ObscuredPrefs.SetString("Gold", "" + SaveGold);

        #region ==== STATISTIC SAVE ====
        ObscuredPrefs.SetInt("Clicks", Clicks);
        ObscuredPrefs.SetInt("ComboClicks", Combo_Click);
        ObscuredPrefs.SetInt("MonsterKills", MonsterKills);
        ObscuredPrefs.SetInt("BossKilled", BossKilled);
        ObscuredPrefs.SetInt("TreasureChestKills", TreasureChestKills);
        ObscuredPrefs.SetFloat("Time_sec", time_in_sec);
        ObscuredPrefs.SetFloat("Time_min", time_in_min);
        ObscuredPrefs.SetFloat("Time_hour", time_in_hour);
        ObscuredPrefs.SetFloat("Time_day", time_in_day);
        #endregion
        ObscuredPrefs.SetFloat("Current_Timer_Skill_1", Current_Timer_Skill_1);
        ObscuredPrefs.SetFloat("Current_Timer_Skill_2", Current_Timer_Skill_2);
        ObscuredPrefs.SetFloat("Current_Timer_Skill_3", Current_Timer_Skill_3);
        ObscuredPrefs.SetFloat("Current_Timer_Skill_4", Current_Timer_Skill_4);
        ObscuredPrefs.SetFloat("Current_Timer_Skill_5", Current_Timer_Skill_5);
        ObscuredPrefs.SetFloat("Current_Timer_Skill_6", Current_Timer_Skill_6);
        ObscuredPrefs.SetFloat("Current_Timer_Skill_7", Current_Timer_Skill_7);
        ObscuredPrefs.SetFloat("Current_Timer_Skill_8", Current_Timer_Skill_8);
        ObscuredPrefs.SetFloat("Current_Timer_Skill_9", Current_Timer_Skill_9);

        Timer_Save = Default_Timer_Save;
        ObscuredPrefs.Save();
    }
    #endregion

    #region => CHECK BUY CRYSTAL
    public void CheckCrystalBuyText()
    {
        double c = Earned_Crystal + UsedCrystal;

        #if UNITY_ANDROID || UNITY_IPHONE || UNITY_IPAD
        Text_Crystal_Buy_1.text = "" + string.Format("{0:#,###0}", gConstants.CrysBuyCount[0] + (c));
        Text_Crystal_Buy_2.text = "" + string.Format("{0:#,###0}", gConstants.CrysBuyCount[1] + (c * 2));
        Text_Crystal_Buy_3.text = "" + string.Format("{0:#,###0}", gConstants.CrysBuyCount[2] + (c * 4));
        Text_Crystal_Buy_4.text = "" + string.Format("{0:#,###0}", gConstants.CrysBuyCount[3] + (c * 12));
        Text_Crystal_Buy_5.text = "" + string.Format("{0:#,###0}", gConstants.CrysBuyCount[4] + (c * 24));
        #endif
    }
    #endregion
    #region => Reset Talants method
    public void ResetTalUpdater()
    {
        foreach(GameObject Unit in AllUnits)
        {
            Units unitCurrent = Unit.GetComponent<Units>();
            Debug.Log(unitCurrent.Number);

            if(Unit.GetComponent<Units>().Number != 1)
            {
                if(unitCurrent.BlessLevel > 0)
                {
                    unitCurrent.ChangeBlessView();
                }
            }
            Unit.GetComponent<Units>().StartData();
            Unit.GetComponent<Units>().CheckDamage();
        }
    }
    #endregion
    #region => CHECK ALL UNIT TO DPS AND CLICK DAMAGE
    public void DpsCheck(int defN = 1)
    {
        if(defN != 1)
        {
            foreach(GameObject Unit in AllUnits)
            {
                Unit.GetComponent<Units>().CheckDamage();
            }
        }
        DpsCheck(AllUnits[1]);
    }
    #endregion
    #region => LIGHT DPS
    public void LightDps()
    {
        Dps_CopyForText = System.Math.Ceiling(Dps);
        if(Timer_idle_combo == true)
        {
            Dps_CopyForText = Dps_CopyForText * Combo_value_total;
            Text_Dps.color = Color.yellow;
            Text_Damage_Click.color = Color.yellow;
        }
        if(InfinityPomogatorIsRun || InfinityPomogator == true)
        {
            Dps_CopyForText = Dps_CopyForText * 10;
        }
        if(Talant_11_BonusDPSIdle > 1.05f)
        {
            Dps_CopyForText = Dps_CopyForText * Talant_11_BonusDPSIdle;
            Text_Dps.text = string.Format(Localization.Get("top_menu_dps_bonus"), DoubleToText.CheckNumber(Dps_CopyForText));
        }
        else
        {
            Text_Dps.text = string.Format(Localization.Get("top_menu_dps"), DoubleToText.CheckNumber(Dps_CopyForText));
        }
    }
    #endregion

    #region => LIGHT DAMAGE
    public void LightClickDamageCheck()
    {
        LightDps();

        TotalClickDamage = System.Math.Ceiling((Unit_1.GetComponent<Units>().Dps * Unit_1.GetComponent<Units>().Level + BasicClickDamage) * AchBonusDps * UpgradeClickDamage * UpgradeDPSForAll * Talant_2_number * Combo_value_total * (InfinityPomogatorIsRun || InfinityPomogator == true ? 10 : 1) + (Dps_CopyForText * PercentClickDamage * Skill_7_Effect));

        Text_Damage_Click.text = string.Format(Localization.Get("top_menu_click"), DoubleToText.CheckNumber(TotalClickDamage));
    }
    #endregion

    #region => CHECK ALL UNIT BUY PRICE AND DPS
    public void DpsCheck(GameObject UNIT)
    {
        #region => PLUS OTHER 
        if(UNIT.GetComponent<Units>().Number != 1)
        {
            Dps = 0f;
            foreach(GameObject Unit in AllUnits)
            {
                Dps += Unit.GetComponent<Units>().TotalUnitDps;
            }
        }
        #endregion
        Unit_1.GetComponent<Units>().TextUnit_Dps.text = string.Format(Localization.Get("top_menu_click"), DoubleToText.CheckNumber(Unit_1.GetComponent<Units>().Dps * Unit_1.GetComponent<Units>().Level + BasicClickDamage));
        LightClickDamageCheck();
    }
    #endregion

    #region ==== FARM AND CAMERA MOVING METHODS ==== 
    #region => Method Locations
    public void FarmStopBossKillYou()
    {
        CurrentLocation--;
        ObscuredPrefs.SetInt("CurrentLocation", CurrentLocation);
        CC.Timer.SetActive(false);
        timerBossActive = false;
        LevelCheck(false, false);
        CurrentLoc_Light.transform.parent = Loc_Scene[2].transform;
        CurrentLoc_Light.transform.localPosition = Vector3.zero;
        CurrentLoc_Light.SetActive(true);
        positionCurrentLoc_Light = CurrentLocation;
        FarmS.SwitchFarmMode();
        CC.TimeRessurectMonster = 0f;

        Control.Ressurect = true;
    }
    #endregion

    public void ActivateLocation()
    {
        LocationComplete = ObscuredPrefs.GetInt("LocationComplete", 0);
        ObscuredPrefs.SetInt("CurrentLocation", LocationComplete + 1);
        CurrentLocation = LocationComplete + 1;
        if(CurrentLocation % 5 == 0)
        {
            NeedMonsterKill = 1;
            CC.Timer.SetActive(true);
            CC.Skull.SetActive(false);
            CC.timerBoss = 30f + Talant_7_number;
            timerBossActive = true;
        }
        else
        {
            NeedMonsterKill = (int)Talant_14_number;
            CC.Timer.SetActive(false);
            timerBossActive = false;
            TextRewardForBoss.text = "";
        }
        if(LocationComplete > MaxLevel)
        {
            MaxLevel = LocationComplete;
            ObscuredPrefs.SetInt("MaxLevel", MaxLevel);
            Stat_MaxLevel.text = "" + MaxLevel;
        }
        NGUITools.SetActive(BLock_LocScroll, false);
        BlockScrollActive = false;
        LevelCheck(false, false);
        CurrentLoc_Light.transform.parent = Loc_Scene[2].transform;
        CurrentLoc_Light.transform.localPosition = Vector3.zero;
        CurrentLoc_Light.SetActive(true);
        positionCurrentLoc_Light = CurrentLocation;
        ReadyToNextLoc = false;
    }

    public void FarmNewLevel()
    {
        LocationComplete += 1;
        Dictionary<string, string> paramMap2 = new Dictionary<string, string>();
        paramMap2["lvl"] = LocationComplete.ToString();
        paramMap2["world"] = TotalRestart.ToString();

        FlurryWrapperController.Instance.logEvent("LevelChangeNew", paramMap2);

        ObscuredPrefs.SetInt("LocationComplete", LocationComplete);
        CurrentMonsterKill = 0;
        ObscuredPrefs.SetInt("CurrentMonsterKill", 0);
        CurrentLocation += 1;
        ObscuredPrefs.SetInt("CurrentLocation", CurrentLocation);
        ReadyToNextLoc = true;

        #region ==== CHECK AND ACTIVATE BOSS TIMER | STANDART MONSTER KILL ==== 
        if(CurrentLocation % 5 == 0)
        {
            NeedMonsterKill = 1;
            CC.Timer.SetActive(true);
            CC.Skull.SetActive(false);
            CC.timerBoss = 30f + Talant_7_number;
            timerBossActive = true;
        }
        else
        {
            NeedMonsterKill = (int)Talant_14_number;
            CC.Timer.SetActive(false);
            timerBossActive = false;
            TextRewardForBoss.text = "";
        }
        #endregion

        #region ==== MAX POSTED LEVEL ====  
        if(LocationComplete > MaxLevel)
        {
            MaxLevel = LocationComplete;
            ObscuredPrefs.SetInt("MaxLevel", MaxLevel);
            Stat_MaxLevel.text = "" + MaxLevel;
        }
        #endregion

        NGUITools.SetActive(BLock_LocScroll, false);
        BlockScrollActive = false;
        LevelCheck(false, false);
        CurrentLoc_Light.transform.parent = Loc_Scene[2].transform;
        CurrentLoc_Light.transform.localPosition = Vector3.zero;
        CurrentLoc_Light.SetActive(true);
        positionCurrentLoc_Light = CurrentLocation;
        ReadyToNextLoc = false;
    }

    public void LevelCheck(bool arrow, bool fromControl)
    {
        CC.CheckLevel();
        if(fromControl == false)
        {
            if(arrow == false)
            {
                Loc_Scene[0].GetComponent<Location>().NumberLoc = CurrentLocation - 2;
                Loc_Scene[1].GetComponent<Location>().NumberLoc = CurrentLocation - 1;
                Loc_Scene[2].GetComponent<Location>().NumberLoc = CurrentLocation;
                Loc_Scene[3].GetComponent<Location>().NumberLoc = CurrentLocation + 1;
                Loc_Scene[4].GetComponent<Location>().NumberLoc = CurrentLocation + 2;
            }

            #region ==== CHECK LIGHT NUMBER IN RIGHT ==== 
            if(Loc_Scene[3].GetComponent<Location>().NumberLoc > LocationComplete + 1)
            {
                NGUITools.SetActive(Loc_Scene[4], false);
            }
            else
            {
                NGUITools.SetActive(Loc_Scene[3], true);
                NGUITools.SetActive(Loc_Scene[4], true);
            }
            #endregion
            #region ==== CHECK LIGHT ACTIVE IN LEFT ==== 
            if(Loc_Scene[2].GetComponent<Location>().NumberLoc == 1)
            {
                NGUITools.SetActive(Loc_Scene[0], false);
                NGUITools.SetActive(Loc_Scene[1], false);
            }
            else if(Loc_Scene[2].GetComponent<Location>().NumberLoc == 2)
            {
                NGUITools.SetActive(Loc_Scene[1], true);
                NGUITools.SetActive(Loc_Scene[0], false);
            }
            else if(Loc_Scene[2].GetComponent<Location>().NumberLoc == 3)
            {
                NGUITools.SetActive(Loc_Scene[1], true);
                NGUITools.SetActive(Loc_Scene[0], true);
            }
            else if(Loc_Scene[2].GetComponent<Location>().NumberLoc == 4)
            {
                NGUITools.SetActive(Loc_Scene[0], true);
            }
            #endregion
        }
        CC.LevelLocation.text = "" + CurrentLocation + " " + Localization.Get("Lvl");
        #region ==== CHECK BOSS OR NO ENCOLOR TEXT LOCATION ==== 
        foreach(GameObject Loc in Loc_Scene)
        {
            Loc.GetComponent<Location>().Text_Level.text = "" + Loc.GetComponent<Location>().NumberLoc;
            if(Loc.GetComponent<Location>().NumberLoc % 5 == 0)
            {
                Loc.GetComponent<Location>().Text_Level.color = Color.red;
            }
            else
            {
                Loc.GetComponent<Location>().Text_Level.color = Color.blue;
            }
        }
        #endregion
        #region ==== CHECK BIG BLOCK LOCATION ==== 
        foreach(GameObject LOC in Loc_Scene)
        {
            if(LOC.GetComponent<Location>().NumberLoc == LocationComplete + 2)
            {
                BLock_LocScroll.transform.parent = LOC.transform;
                BLock_LocScroll.transform.localPosition = Vector3.zero;
            }
        }
        if(BLock_LocScroll.transform.parent == Loc_Scene[3].transform)
        {
            if(Loc_Scene[3].GetComponent<Location>().NumberLoc == LocationComplete + 2 && CurrentMonsterKill != NeedMonsterKill && ReadyToNextLoc == false)
            {
                NGUITools.SetActive(BLock_LocScroll, true);
                BlockScrollActive = true;
                Loc_Scene[3].GetComponent<Location>().Text_Level.text = "";
            }
        }
        else if(BLock_LocScroll.transform.parent == Loc_Scene[4].transform)
        {
            if(Loc_Scene[4].GetComponent<Location>().NumberLoc == LocationComplete + 2 && CurrentMonsterKill != NeedMonsterKill)
            {
                if(ReadyToNextLoc == false)
                {
                    NGUITools.SetActive(BLock_LocScroll, true);
                    BlockScrollActive = true;
                    Loc_Scene[4].GetComponent<Location>().Text_Level.text = "";
                }
            }
            else
            {
                NGUITools.SetActive(BLock_LocScroll, false);
            }
        }
        else
        {
            NGUITools.SetActive(BLock_LocScroll, false);
        }
        #endregion
    }

    public void ArrowLeft2()
    {
        if(CurrentLocation > 1)
        {
            CurrentLocation -= 1;
            ObscuredPrefs.SetInt("CurrentLocation", CurrentLocation);
            LevelCheck();
            CanCreateTreasure = false;
            if(Control.Enemy != null)
            {
                if(Control.Ressurect == false)
                {
                    CC.TimeRessurectMonster = 0f;
                    Control.Ressurect = true;
                }
            }
            if(CC.DropMoney != null)
            {
                if(CC.DropMoney.activeSelf == true)
                {
                    CC.DropMoney.GetComponent<MoneyFall>().DestroyMoney();
                }
            }
        }
    }

    public void ArrowRight2()
    {
        if(CurrentLocation <= LocationComplete || (CurrentLocation > LocationComplete && ReadyToNextLoc == true))
        {
            CanCreateTreasure = false;
            if(CurrentLocation > LocationComplete)
            {
                FarmNewLevel();
            }
            else
            {
                CurrentLocation += 1;
                ObscuredPrefs.SetInt("CurrentLocation", CurrentLocation);
                NeedMonsterKill = CurrentLocation % 5 == 0 ? 1 : (int)Talant_14_number;
                LevelCheck();
            }
            if(Control.Enemy != null)
            {
                if(Control.Ressurect == false)
                {
                    CC.TimeRessurectMonster = 0f;
                    Control.Ressurect = true;
                }
            }
            if(CC.DropMoney != null)
            {
                if(CC.DropMoney.activeSelf == true)
                {
                    CC.DropMoney.GetComponent<MoneyFall>().DestroyMoney();
                }
            }
        }
    }
    public void LevelCheck()
    {
        CC.CheckLevel();
        CC.LevelLocation.text = "" + CurrentLocation;
    }

    public void ArrowLeft()
    {
        if(Loc_Scene[2].GetComponent<Location>().NumberLoc > 1)
        {
            foreach(GameObject Loc in Loc_Scene)
            {
                Loc.GetComponent<Location>().NumberLoc--;
            }
            LevelCheck(true, false);

            #region ==== CHECK PARENT AND LOCATION LIGHT ==== 
            if(CurrentLoc_Light.transform.parent == Loc_Scene[0].transform)
            {
                if(CurrentLoc_Light.activeSelf == true)
                {
                    CurrentLoc_Light.transform.parent = Loc_Scene[1].transform;
                    CurrentLoc_Light.transform.localPosition = Vector3.zero;
                }
                if(Loc_Scene[0].GetComponent<Location>().NumberLoc == CurrentLocation)
                {
                    NGUITools.SetActive(CurrentLoc_Light, true);
                }
            }
            else if(CurrentLoc_Light.transform.parent == Loc_Scene[1].transform)
            {
                CurrentLoc_Light.transform.parent = Loc_Scene[2].transform;
                CurrentLoc_Light.transform.localPosition = Vector3.zero;
            }
            else if(CurrentLoc_Light.transform.parent == Loc_Scene[2].transform)
            {
                CurrentLoc_Light.transform.parent = Loc_Scene[3].transform;
                CurrentLoc_Light.transform.localPosition = Vector3.zero;
            }
            else if(CurrentLoc_Light.transform.parent == Loc_Scene[3].transform)
            {
                CurrentLoc_Light.transform.parent = Loc_Scene[4].transform;
                CurrentLoc_Light.transform.localPosition = Vector3.zero;
            }

            else if(CurrentLoc_Light.transform.parent == Loc_Scene[4].transform)
            {
                NGUITools.SetActive(CurrentLoc_Light, false);
            }
            #endregion
        }
    }

    public void ArrowRight()
    {
        if(Loc_Scene[3].GetComponent<Location>().NumberLoc <= LocationComplete + 1)
        {

            foreach(GameObject Loc in Loc_Scene)
            {
                Loc.GetComponent<Location>().NumberLoc++;
            }
            LevelCheck(true, false);

            #region ==== CHECK PARENT AND LOCATION LIGHT ====
            if(CurrentLoc_Light.transform.parent == Loc_Scene[4].transform)
            {
                if(CurrentLoc_Light.activeSelf == true)
                {
                    CurrentLoc_Light.transform.parent = Loc_Scene[3].transform;
                    CurrentLoc_Light.transform.localPosition = Vector3.zero;
                }
                if(Loc_Scene[4].GetComponent<Location>().NumberLoc == CurrentLocation)
                {
                    NGUITools.SetActive(CurrentLoc_Light, true);
                }
            }
            else if(CurrentLoc_Light.transform.parent == Loc_Scene[3].transform)
            {
                CurrentLoc_Light.transform.parent = Loc_Scene[2].transform;
                CurrentLoc_Light.transform.localPosition = Vector3.zero;
            }
            else if(CurrentLoc_Light.transform.parent == Loc_Scene[2].transform)
            {
                CurrentLoc_Light.transform.parent = Loc_Scene[1].transform;
                CurrentLoc_Light.transform.localPosition = Vector3.zero;
            }
            else if(CurrentLoc_Light.transform.parent == Loc_Scene[1].transform)
            {
                CurrentLoc_Light.transform.parent = Loc_Scene[0].transform;
                CurrentLoc_Light.transform.localPosition = Vector3.zero;
            }

            else if(CurrentLoc_Light.transform.parent == Loc_Scene[0].transform)
            {
                NGUITools.SetActive(CurrentLoc_Light, false);
            }
            #endregion
        }
    }
    #endregion
    #region => Bless methods
    public void CheckTextBlessCost()
    {
        if(Crystal < 2f)
        {
            Text_Cost_Reset_Bless.color = Color.red;
        }
        else
        {
            Text_Cost_Reset_Bless.color = Color.green;
        }
    }
    public void BackBless()
    {
        if(Crystal >= 2f)
        {
            if(UnitForResetBless == null)
                Debug.Log("AAAA");
            Units unitObj = UnitForResetBless.GetComponent<Units>();
            Free_Bless++;
            Crystal -= 2;
            CheckTextBlessCost();
            ObscuredPrefs.SetDouble("Crystal", Crystal);
            ObscuredPrefs.SetInt("Free_Bless", Free_Bless);
            int FBless = Free_Bless;
            UnusedBless.text = "" + string.Format("{0:#,###0}", FBless);
            RootUnusedBless.text = "" + string.Format("{0:#,###0}", FBless);
            if(Text_Buy_Bless.color != Color.green)
            {
                Text_Buy_Bless.color = Color.green;
            }
            unitObj.BlessLevel--;
            ObscuredPrefs.SetInt("BlessLevel_" + unitObj.Number, unitObj.BlessLevel);
            unitObj.ChangeBlessView();
            if(unitObj.BlessLevel == 0)
            {
                OpenPanel.transform.position = new Vector3(1600f, 1000f, 0);
                OpenPanel = Panel_after_resetBless;
                unitObj.Bles_Coll.enabled = false;
                unitObj.BlessIcon.spriteName = unitObj.Number.ToString();
                unitObj.Icon.spriteName = unitObj.Number.ToString();
                unitObj.Text_BlessLevel.text = "";
                unitObj.Background.MarkAsChanged();
                unitObj.Text_BlessPercent.text = "";
            }
        }
    }
    #endregion
    #region => RESTART methods
    public void Restart()
    {
        if(CanRestart)
        {
            NGUITools.SetActive(Tab_1, true);
            Tab_1.GetComponent<Tab>().PressTab();
            NumberOfBoss = 1;
            Debug.Log("AAAAAAAAAAAAA " + Earned_Crystal + " Crystal " + Crystal);
            Crystal += Earned_Crystal;
            Debug.Log("AAAAAAAAAAAAA " + Earned_Crystal + " Crystal " + Crystal);
            Gold = 0f;
            Gold = Gold + Talant_13_number;
            SaveGold = Gold.ToString();
            CurrentMonsterKill = 0;
            Earned_Crystal = 0;
            LocationComplete = 0;
            CurrentLocation = 1;
            Talant_Cost_Slot = 1;
            TotalRestart += 1;
            BuyUnits = 0;
            CritDamage = 10;
            ChanceCrit = 0;
            UpgradeMoney = 1;
            PercentClickDamage = 0;
            UpgradeDPSForAll = 1;
            Timer_idle_combo = false;
            UpgradeClickDamage = 1;
            CanRestart = false;
            ObscuredPrefs.SetInt("NumberOfBoss", 1);
            ObscuredPrefs.SetDouble("Crystal", Crystal);
            ObscuredPrefs.SetString("Gold", "" + SaveGold);
            ObscuredPrefs.SetInt("CurrentMonsterKill", 0);
            ObscuredPrefs.SetDouble("Earned_Crystal", 0);
            ObscuredPrefs.SetInt("LocationComplete", 0);
            ObscuredPrefs.SetInt("CurrentLocation", 1);
            ObscuredPrefs.SetInt("TotalRestart", TotalRestart);
            ObscuredPrefs.SetInt("BuyUnits", 0);
            ObscuredPrefs.SetDouble("CritDamage", 10);
            ObscuredPrefs.SetDouble("ChanceCrit", 0);
            ObscuredPrefs.SetDouble("UpgradeMoney", 1);
            ObscuredPrefs.SetDouble("PercentClickDamage", 0);
            ObscuredPrefs.SetDouble("UpgradeDPSForAll", 1);
            ObscuredPrefs.SetDouble("UpgradeClickDamage", 1);
            ObscuredPrefs.SetBool("CanRestart", false);
            #region ==== RESET ALL SKILLS ==== 
            Current_Timer_Skill_9 = Current_Timer_Skill_8 = Current_Timer_Skill_7 = Current_Timer_Skill_6 = Current_Timer_Skill_5 = Current_Timer_Skill_4 = Current_Timer_Skill_3 = Current_Timer_Skill_2 = Current_Timer_Skill_1 = 0f;
            WaitRestoreSkill_9 = WaitRestoreSkill_8 = WaitRestoreSkill_7 = WaitRestoreSkill_6 = WaitRestoreSkill_5 = WaitRestoreSkill_4 = WaitRestoreSkill_3 = WaitRestoreSkill_2 = WaitRestoreSkill_1 = false;
            Skill_Active_9 = Skill_Active_7 = Skill_Active_6 = Skill_Active_5 = Skill_Active_4 = Skill_Active_3 = Skill_Active_2 = Skill_Active_1 = false;
            Skill_2_Effect = 1;
            Skill_3_Effect = 0;
            Skill_4_Effect = 1;
            Skill_6_Effect = 1f;
            Skill_7_Effect = 1;
            Skill_8_Effect = 0;

            ObscuredPrefs.SetDouble("Skill_6_Effect", 1);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_1", 0);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_2", 0);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_3", 0);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_4", 0);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_5", 0);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_6", 0);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_7", 0);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_8", 0);
            ObscuredPrefs.SetFloat("Current_Timer_Skill_9", 0);
            #endregion
            AchBonusDps = 1f;
            #region ==== RESET SAVE | DEFAULT UNITS ==== 
            GameObject[] units = GameObject.FindGameObjectsWithTag("Units");
            foreach(GameObject Unit in units)
            {
                Units unit = Unit.GetComponent<Units>();
                if(unit.haveSkill == true)
                {
                    ObscuredPrefs.SetBool("BuySkill_" + unit.Number, false);
                }
                unit.PercentLevelUpgradeDPS = 1f;
                unit.Higher_level = 0f;
                unit.UpgradeDps = 1f;
                unit.Level = 0;
                unit.NeedCheckHide = true;
                unit.hide = true;

                ObscuredPrefs.SetInt("Level_Unit_" + unit.Number, 0);
                ObscuredPrefs.SetBool("Upgrade_1_Complete_" + unit.Number, false);
                ObscuredPrefs.SetBool("Upgrade_2_Complete_" + unit.Number, false);
                ObscuredPrefs.SetBool("Upgrade_3_Complete_" + unit.Number, false);
                ObscuredPrefs.SetBool("Upgrade_4_Complete_" + unit.Number, false);
                ObscuredPrefs.SetBool("Upgrade_5_Complete_" + unit.Number, false);
                ObscuredPrefs.SetBool("Upgrade_6_Complete_" + unit.Number, false);
                ObscuredPrefs.SetBool("Upgrade_7_Complete_" + unit.Number, false);

                ObscuredPrefs.SetFloat("Higher_level_" + unit.Number, 0f);
                ObscuredPrefs.SetDouble("UpgradeDps_" + unit.Number, 1f);
                ObscuredPrefs.SetBool("NeedCheckHide_" + unit.Number, true);
                ObscuredPrefs.SetBool("hide_" + unit.Number, true);
            }
            #endregion
            #region ==== RESET SAVE | DEFAULT ==== 
            for(int i = 100; i < 2205; i += 5)
            {
                ObscuredPrefs.DeleteKey("Boss_Kill_lvl_" + i);
                ObscuredPrefs.DeleteKey("Boss_Crystal_lvl_" + i);
            }
            #endregion

            ObscuredPrefs.SetInt("CountPomogator", CountPomogator + 1);

            Dictionary<string, string> paramMap = new Dictionary<string, string>();
            paramMap["game_world"] = TotalRestart.ToString();
            paramMap["game_lvl"] = CurrentLocation.ToString();
            FlurryWrapperController.Instance.logEvent("NewWorld", paramMap);

            ObscuredPrefs.SetInt("ComboClicks", 0);
            Combo_Click = 0;
            ObscuredPrefs.Save();
            Application.LoadLevel("LoadScene_Change_World");
        }
    }
    #endregion
    #region => Google Play And Game Center
    public void ConnectGameCenter(int connect)
    {
    }
    public void ShowAchievement()
    {
        if(ServicesConnected == false)
        {
            ConnectGameCenter(1);
        }
        else
        {
            GetComponent<CheckAch>().CheckAchievement();
        }
    }
    public void ShowLeader()
    {
        if(ServicesConnected == false)
        {
            ConnectGameCenter(2);
        }
        else
        {
            int level = MaxLevel;
            if(level >= 2200)
            {
                level = 2200;
            }

        }
    }
    #endregion
    #region => Exit Application
    public void Exit()
    {
        Save();
        Application.Quit();
    }
    #endregion
    #region ==== CHECK MODEVIEL ====

    private void OnObscuredTypeCheatingDetected()
    {
    }
    #endregion

    #region ==== CHECK PUASE COUNTER ==== 
    private void OnApplicationPause()
    {
        Save();
    }
    #endregion


    private void OnSpeedHackDetected()
    {
        Application.Quit();
    }
    #endregion
    private void OnGUI()
    {
    }

    public static string GenerateLevelStr()
    {
        string levelStr = "";
        if(MaxLevel <= 50)
        {
            levelStr = MaxLevel.ToString();
        }
        else if(MaxLevel <= 100)
        {
            levelStr = (MaxLevel / 10 * 10).ToString();
        }
        else
        {
            levelStr = (MaxLevel / 100 * 100).ToString();
        }
        if(TotalRestart > 0)
        {
            levelStr = TotalRestart.ToString() + "-" + levelStr;
        }
        return levelStr;
    }
}
