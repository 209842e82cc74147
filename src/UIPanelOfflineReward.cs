/*
 * Grants an offline reward when the server time arrives. A stored last-seen time is refreshed
 * every 60 seconds, on pause and on disable. When ServerTime reports the current time, the gap
 * since the stored time advances the skill timers. The same gap also gives a kill count from total
 * unit DPS against the reached location's enemy HP, and gold from that location's money value.
 * FixiMaster owners also get a periodic crystal and bless bonus, or a countdown to it, and receive
 * ten times the gold.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPanelOfflineReward : SimplePanel {

    public UILabel RepairCount      = null;
    public UILabel WorkCount        = null;
    public GameObject HaveMasterFixi = null;
    public GameObject NotHaveMasterFixi = null;
    public UILabel    MasterFixiBoxLabel  = null;
    Units[] allUnits = null;
    /// <summary>
    /// Default for both stored times. A read that returns it means nothing has been saved yet.
    /// </summary>
    int baseTime = 1423475921;
    string _keyLastTime = "lastServTime";

    public override void Init()
    {
        base.Init();
        allUnits = FindObjectsOfType<Units>();
        // TimeSaver starts itself again after each save, so the save repeats every 60 seconds.
        StartCoroutine(TimeSaver());
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        ServerTime.onGetTimeFromServer += onGetTimeFromServer;
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause)
            SaveExitFromApp();
    }

    IEnumerator TimeSaver()
    {
        yield return new WaitForSeconds(60);
        SaveExitFromApp();
        StartCoroutine(TimeSaver());
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        ServerTime.onGetTimeFromServer -= onGetTimeFromServer;
        SaveExitFromApp();
    }

    void SaveExitFromApp()
    {
        var epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        double NowLocalTime = (System.DateTime.UtcNow - epochStart).TotalSeconds;
        // Local time only moves the stored value forward, and only once a server time has been
        // stored, so it never creates the first entry.
        if (NowLocalTime > ObscuredPrefs.GetInt(_keyLastTime, baseTime) && ObscuredPrefs.GetInt(_keyLastTime, baseTime) != baseTime)
        {
            SetTime((int)NowLocalTime);
        }
    }

    void SetTime(int time)
    {
        Debug.LogWarning("save lastServTime" + time);
        ObscuredPrefs.SetInt(_keyLastTime, time);
    }

    void onGetTimeFromServer(int servTime)
    {
        int OldServTime;
        int oldTimeImprove;
        OldServTime  = ObscuredPrefs.GetInt(_keyLastTime, baseTime);
        oldTimeImprove = ObscuredPrefs.GetInt("ImproveOfflineTime", baseTime);
        // The first server time seen also starts the bonus clock.
        if (oldTimeImprove == baseTime)
            ObscuredPrefs.SetInt("ImproveOfflineTime", servTime);

        // The new time is stored before any check, so the next reward measures from now even when
        // this one is skipped.
        SetTime(servTime);
        
        // With no earlier time stored, nothing is paid.
        if (baseTime == OldServTime)
            return;
        int OfflineTime = servTime - OldServTime;
        // Gaps under 360 seconds (100 in debug builds) earn nothing.
        if (OfflineTime < (Debug.isDebugBuild ? 100 : 360))
            return;

        double dps = 0;
        foreach (Units unit in allUnits) 
            dps += unit.GetMyDPS(false);
        dps *= Game_Statistic.Talant_11_BonusDPSIdle;
        dps *= Game_Statistic.Combo_value_total;
        ObscuredInt Location = Game_Statistic.LocationComplete;
        // A location number divisible by 5, other than 0, reads the previous entry:
        // LocationComplete 10 reads index 9.
        if (Game_Statistic.LocationComplete % 5 == 0 && Game_Statistic.LocationComplete != 0)
            Location--;
        double HP = System.Convert.ToDouble(EnemyStat.HP[Location]);
        double Gold = System.Convert.ToDouble(EnemyStat.Money[Location]);
        // Kills = seconds away × DPS ÷ HP, so 3600 s at 50 DPS against 1000 HP gives 180. A 0/0
        // result is NaN and counts as no kills.
        double timeCount = OfflineTime * dps / HP;
        if (double.IsNaN(timeCount))
            timeCount = 0;
        // The skill timers advance by the whole offline time, whether or not a reward is shown.
        Game_Statistic.Current_Timer_Skill_1 -= OfflineTime;
        Game_Statistic.Current_Timer_Skill_2 -= OfflineTime;
        Game_Statistic.Current_Timer_Skill_3 -= OfflineTime;
        Game_Statistic.Current_Timer_Skill_4 -= OfflineTime;
        Game_Statistic.Current_Timer_Skill_5 -= OfflineTime;
        Game_Statistic.Current_Timer_Skill_6 -= OfflineTime;
        Game_Statistic.Current_Timer_Skill_7 -= OfflineTime;
        Game_Statistic.Current_Timer_Skill_8 -= OfflineTime;
        Game_Statistic.Current_Timer_Skill_9 -= OfflineTime;
        
        bool TakeMaster = false;

        if (Game_Statistic.FixiMaster)
        {
            NGUITools.SetActive(NotHaveMasterFixi, false);
            TakeMaster = true;
            // The bonus is due once 86400 seconds (900 in debug builds) have passed since the
            // stored improve time. Paying it resets that time to now.
            if (servTime > oldTimeImprove + (Debug.isDebugBuild ? 900 : 86400))
            {
                NGUITools.SetActive(HaveMasterFixi, true);
                NGUITools.SetActive(MasterFixiBoxLabel.gameObject, false);
                ObscuredPrefs.SetInt("ImproveOfflineTime", servTime);
                Game_Statistic.Crystal += 10;
                Game_Statistic.Free_Bless += 1;
                ObscuredPrefs.SetDouble("Crystal", Game_Statistic.Crystal);
                ObscuredPrefs.SetInt("Free_Bless", Game_Statistic.Free_Bless);
            }
            else 
            {
                NGUITools.SetActive(MasterFixiBoxLabel.gameObject, true);
                // The remaining seconds are split into hours and minutes: 5000 s gives 1 h 23 min.
                int TimerSecToActive = oldTimeImprove + (Debug.isDebugBuild ? 900 : 86400) - servTime;
                Debug.Log(TimerSecToActive + " secDo ! " + (TimerSecToActive % 3600) + "");
                NGUITools.SetActive(HaveMasterFixi, false);
                int H = TimerSecToActive / 3600;
                int M = (TimerSecToActive % 3600) / 60;
                string str = string.Format(Localization.Get("OfflineFixiMasterAfter"), H, M);
                MasterFixiBoxLabel.text = str;
            }  
        }
        else {
            NGUITools.SetActive(NotHaveMasterFixi, true);
            NGUITools.SetActive(HaveMasterFixi, false);
            NGUITools.SetActive(MasterFixiBoxLabel.gameObject, false);
        }

        // Less than one kill still earns one per hour for an absence of at least an hour, rounded:
        // 5400 s gives Math.Round(1.5) = 2.
        if (timeCount < 1) {
            timeCount = 0;
            if (OfflineTime >= 3600)
            {
                timeCount = System.Math.Round(OfflineTime / 3600f);
            }
        }
        // FixiMaster owners still see the panel even with zero kills.
        if (timeCount < 1 && !TakeMaster)
            return;
        // Kills are capped at one per second spent offline.
        if (timeCount > OfflineTime)
            timeCount = OfflineTime;
        Debug.Log("in Offline " + OfflineTime + " you kill " + timeCount + " rewards " + Gold * timeCount);
        RepairCount.text = string.Format(Localization.Get("OfflineModeRepairCount"), System.Math.Round(timeCount));
        WorkCount.text = DoubleToText.CheckNumber(System.Math.Ceiling(Gold * timeCount));
        // The label shows the base gold, while FixiMaster owners receive ten times that amount.
        Game_Statistic.Gold += System.Math.Ceiling(Gold * timeCount) * (Game_Statistic.FixiMaster ? 10 : 1);

        PanelManager.instance.ActivatePanel(Panel, GroupID);
    }

    public virtual void CutsomActivate()
    {
        isActive = true;

    }

    public override void CutsomDeActivate()
    {
        if (isActive)
        {
            isActive = false;
            // Shows an interstitial on close only when no Togller button has set
            // UIMenuButton.Togle, the opposite of UIPanelFixiMaster.
            if (!UIMenuButton.Togle)
            {
                base.CutsomDeActivate();
                AdsAppToDeal.Instance.ShowInterstitial();
            }
        }
    }
}
