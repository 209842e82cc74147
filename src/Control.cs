/*
 * Drives the tap-to-damage loop: touches are raycast against the Button collider and passed to
 * ClickButton, while Update also drains the current enemy's HP by the damage-per-second value
 * every frame. When HP reaches zero, Dead works out the kill reward, picks a money drop, updates
 * kill and boss counters, advances level progress through CheckNeedKill and sets the static
 * Ressurect flag. Update then waits TimeRessurectMonster seconds and calls NewEnemy to show the
 * next pooled enemy or treasure chest. Most of the state read and written here lives in static
 * Game_Statistic fields, with persistent values saved through ObscuredPrefs. The static events
 * OnChangeHP, OnEnemyClick and OnEnemyKill let other scripts follow HP changes, hits and kills.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Control : MonoBehaviour
{
    /// <summary>
    /// Backgrounds are chosen by groups of ten locations in CheckLevel, which keeps
    /// CurrentBackground pointing at the one it last activated.
    /// </summary>
    public UnityEngine.GameObject[] Background;
    public UISprite HP_Monster;
    public UIGrid GridUnitScroll;
    private Camera MainCamera;
    public GameObject Button;
    public GameObject Skull;
    public GameObject Timer;
    public GameObject InfoPanel;
    public GameObject AchPanel;
    public GameObject ShopPanel;
    public GameObject ExitButton;
    public GameObject Sound;
    public GameObject CurrentBackground;
    public GameObject Explosion;
    public UILabel Text_Gold;
    public UILabel Text_DamageClick;
    public UILabel Text_EnemyHp;
    public UILabel Text_EnemyName;
    public UILabel NeedKill;
    public UILabel LevelLocation;
    public UILabel TimerBoss;
    public UILabel Text_Combo_X;
    public UILabel Text_Combo_Percent;

    /// <summary>
    /// Delay in seconds between a kill and the next NewEnemy call; Update counts it down while
    /// Ressurect is set and puts it back to 0.6 afterwards.
    /// </summary>
    public ObscuredFloat TimeRessurectMonster = 0.6f;
    /// <summary>
    /// Static so other scripts can reach the active enemy object; together with En it is only null
    /// for a moment inside NewEnemy.
    /// </summary>
    public static GameObject Enemy;
    public GameObject Respawn;
    public Enemy En;
    /// <summary>
    /// Set by Dead and cleared by Update after the respawn delay; while it is set, Dead skips its
    /// reward logic, so each kill is paid once.
    /// </summary>
    public static ObscuredBool Ressurect;
    public GameObject[] Money;
    public GameObject[] Hit;
    public GameObject[] AllEnemy;
    public GameObject[] AllMoney;
    public GameObject[] BuyPref;
    public GameObject[] TextMoney;
    public GameObject[] Text_MoneyRoot;
    public System.Collections.Generic.List<ParticlesEffectRunner> CritPref;
    /// <summary>
    /// Ring index into Hit that wraps from 9 to 0, so Hit must hold at least ten objects.
    /// </summary>
    private ObscuredInt HitNumber;
    /// <summary>
    /// Ring index into CritPref that wraps from 4 to 0, so CritPref needs at least five entries.
    /// </summary>
    private ObscuredInt CritChanceNumber;
    /// <summary>
    /// Ring index into BuyPref that wraps from 9 to 0, so BuyPref needs at least ten entries.
    /// </summary>
    private ObscuredInt BuyNumber;
    public static ObscuredInt TextMoneyNumber;
    public GameObject DropMoney;
    /// <summary>
    /// Gold for the latest kill, set by Dead and paid out separately by AddGoldForKill.
    /// </summary>
    public ObscuredDouble giveMoney;
    /// <summary>
    /// Gold granted per click while Skill_Active_5 is on.
    /// </summary>
    public ObscuredDouble giveMoneySkill;
    /// <summary>
    /// Seconds left to beat a boss; it starts at 30 plus Talant_7_number.
    /// </summary>
    public float timerBoss;
    /// <summary>
    /// Counts down one-second windows; once it drops below zero, checkClick is refilled.
    /// </summary>
    public float timer_checkClick;
    public GameObject TreasureChest;
    public static ObscuredString MoneyFall;
    public UIButton test;
    /// <summary>
    /// Touch hits still allowed in the current window, with one spent per accepted touch. With
    /// DefaultCheckClick at 15, at most 15 touch hits count per second and any extra touches are
    /// dropped.
    /// </summary>
    public ObscuredInt checkClick = 15;
    private float comboValue;
    public AudioClip Audio_ClickPanel;
    public AudioClip Audio_NextLevel;
    /// <summary>
    /// Last raycast result. ClickButton and EffectBuy place effects at hit.point, so it holds the
    /// position of the last touch even when a call did not come from a touch.
    /// </summary>
    private RaycastHit hit;
    private Game_Statistic GS;

    //EVENTS
    public delegate void ChangeHPEventHandler(float val);
    /// <summary>
    /// Raised with the HP fraction (current over max) after each DPS tick and after each click.
    /// </summary>
    public static event ChangeHPEventHandler OnChangeHP;

    public delegate void ClickByEnemyHandler(bool isCrit);
    /// <summary>
    /// Raised once per accepted click, before damage is applied, with whether the hit was critical.
    /// </summary>
    public static event ClickByEnemyHandler OnEnemyClick;

    public delegate void EnemyKillHandler();
    /// <summary>
    /// Raised at the start of every Dead call.
    /// </summary>
    public static event EnemyKillHandler OnEnemyKill;

    /// <summary>
    /// Kill reward without the drop multiplier or the chest factor, set by CheckGiveMoneyForVideo.
    /// </summary>
    public ObscuredDouble giveMoneyVideo;

    void Awake() //Здесь мы делаем первоначальную инициализацию
    {
        MainCamera = gameObject.GetComponent<Camera>(); //скрипта камеры
        GS = gameObject.GetComponent<Game_Statistic>(); //скрипта в этом же объекте
    }

    void Start()
    {
        // Start fills the click allowance, spawns the first enemy and writes the location and
        // kill-counter labels.
        checkClick = Game_Statistic.DefaultCheckClick;
        NewEnemy();
        LevelLocation.text = Game_Statistic.CurrentLocation + " " + Localization.Get("Lvl");
        NeedKill.text = Game_Statistic.CurrentMonsterKill + " / " + Game_Statistic.NeedMonsterKill;
    }

    void Update()
    {
        // Escape opens the exit panel when no panel is open; otherwise it closes the open panel,
        // but only if that panel is tagged Panel. The click sound plays in both cases.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Game_Statistic.OpenPanel == null)
            {
                ExitButton.GetComponent<ControlPanel>().OpenPanel();
            }
            else
            {
                if (Game_Statistic.OpenPanel.tag == "Panel")
                {
                    Game_Statistic.OpenPanel.GetComponent<ControlPanel>().ClosePanel();
                }
            }

            if (Audio.Sound)
            {
                Sound.audio.volume = 0.5f;
                Sound.audio.pitch = 1.05f;
                Sound.audio.clip = Audio_ClickPanel;
                Sound.audio.Play();
            }
        }

        // Every new touch is tested, but only touch indices below fingerTouch are used, so with
        // fingerTouch at 2 a third finger is ignored.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                Debug.Log("fingerTouch " + Game_Statistic.fingerTouch);
                if (i < Game_Statistic.fingerTouch)
                {
                    // Construct a ray from the current touch coordinates
                    Ray ray_Mobile_Finger = MainCamera.camera.ScreenPointToRay(Input.GetTouch(i).position);

                    // Mask 256 limits the ray to layer 8. A hit counts only when it lands on the
                    // Button object, no panel is open and allowance is left.
                    if (Physics.Raycast(ray_Mobile_Finger, out hit, Mathf.Infinity, 256) && hit.collider.gameObject == Button && Game_Statistic.OpenPanel == null && checkClick > 0)
                    {
                        checkClick--;
                        ClickButton(true);
                    }
                }
            }
        }

        // DPS damage is scaled by frame time: at 50 DPS and 0.02 s per frame, the enemy loses 1 HP
        // each frame. The HP > 0 test stops a dead enemy from being damaged again while the
        // respawn delay runs.
        if (Enemy != null && En.CurrentHP > 0)
        {
            En.CurrentHP = En.CurrentHP - Game_Statistic.Dps_CopyForText * Time.deltaTime;
            // The label shows HP rounded up, so 0.3 HP left reads as 1 rather than 0.
            Text_EnemyHp.text = string.Format("{0:#,###0}", DoubleToText.CheckNumber(Math.Ceiling(En.CurrentHP))) + " " + Localization.Get("hpBarText");
            ObscuredFloat val = (float)(En.CurrentHP / En.MaxHP);
            HP_Monster.fillAmount = val;
            if (OnChangeHP != null)
            {
                OnChangeHP(val);
            }
            if (En.CurrentHP <= 0)
            {
                Dead();
            }
        }

        // The allowance refills once per second: the timer runs from 1 down past 0, then resets to
        // 1 and checkClick returns to its default.
        if (timer_checkClick >= 0)
        {
            timer_checkClick -= Time.deltaTime;
        }
        else
        {
            timer_checkClick = 1f;
            checkClick = Game_Statistic.DefaultCheckClick;
        }

        // On boss levels the countdown runs every frame. When it expires, a farm run on a location
        // not yet completed ends through FarmStopBossKillYou; otherwise the boss is healed to full
        // and the timer starts again.
        if (Game_Statistic.timerBossActive)
        {
            if (timerBoss > 0f)
            {
                timerBoss -= Time.deltaTime;
                TimerBoss.text = string.Format("{0:#0.0}", timerBoss) + " " + Localization.Get("timerBoss");
            }
            else
            {
                var not_repair = SoundManager.LoadFromGroup("NotRepare");
                SoundManager.PlaySFX(not_repair);
                if (Game_Statistic.FarmMode && Game_Statistic.CurrentLocation > Game_Statistic.LocationComplete)
                {
                    GS.FarmStopBossKillYou();
                }
                else
                {
                    timerBoss = 30 + Game_Statistic.Talant_7_number;
                    En.CurrentHP = En.MaxHP;
                }
            }
        }

        if (Ressurect)
        {
            if (TimeRessurectMonster >= 0)
            {
                TimeRessurectMonster -= Time.deltaTime;
            }
            else
            {
                // Boss locations are multiples of five, for example 10 but not 12. On those the
                // timer is restarted and shown before the next enemy appears.
                if (Game_Statistic.CurrentLocation % 5 == 0)
                {
                    timerBoss = 30 + Game_Statistic.Talant_7_number;
                    NGUITools.SetActive(Timer, true);
                    Game_Statistic.timerBossActive = true;
                }
                NewEnemy();
                // The bar is emptied until the next HP update redraws it for the new enemy.
                HP_Monster.fillAmount = 0;
                TimeRessurectMonster = 0.6f;
                Ressurect = false;
            }
        }
    }

    /// <summary>
    /// Enemies are reused scene objects: the previous one is hidden, and the chosen one is shown
    /// and set up as a monster or a chest.
    /// </summary>
    public void NewEnemy()
    {
        if (Enemy != null)
        {
            NGUITools.SetActive(Enemy, false);
        }

        Enemy = null;
        En = null;

        // The roll lies in [0, 100). A chest appears when the roll is below Chanse_treasure, so a
        // value of 5 gives about a 5% chance. Chests never appear on boss locations and only
        // appear while CanCreateTreasure is set.
        float PutTreasure = UnityEngine.Random.Range(0f, 100f);

        if (Game_Statistic.CanCreateTreasure && Game_Statistic.CurrentLocation % 5 != 0 && PutTreasure < Game_Statistic.Chanse_treasure)
        {
                Enemy = TreasureChest;
                En = Enemy.GetComponent<Enemy>();
                En.TreasureSummon();
        }
        else
        {
                // The int overload of Random.Range excludes its upper bound, so every entry of
                // AllEnemy can be picked and none past the end.
                Enemy = AllEnemy[UnityEngine.Random.Range(0, AllEnemy.Length)];
                En = Enemy.GetComponent<Enemy>();
                En.SelectMonster();
        }

        NGUITools.SetActive(Enemy, true);
        // The flag is set again after every spawn, so a false value only affects the next spawn.
        Game_Statistic.CanCreateTreasure = true;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // On pause, the stored lastTimeClick is moved 60 seconds past the current real time,
            // compared with 10 seconds for a click.
            UpdateComboTimer(60);
        }
    }

    void UpdateComboTimer(float t)
    {
        Game_Statistic.lastTimeClick = Time.realtimeSinceStartup + t;
    }

    public void ViewCombo()
    {
        Text_Combo_X.text = string.Format(Localization.Get("comboClicks"), Game_Statistic.Combo_Click.ToString());
        // The combo multiplier grows linearly with the click count: with Talant_26_number at 0.05
        // and 20 combo clicks it is 1 + 0.05 * 20 = 2.
        Game_Statistic.Combo_value_total = 1 + (Game_Statistic.Talant_26_number * Game_Statistic.Combo_Click);
        comboValue = (float)Game_Statistic.Combo_value_total;
        NGUITools.SetActive(Text_Combo_Percent.gameObject, true);
        Text_Combo_Percent.text = string.Format(Localization.Get("comboText"), comboValue);
    }

    /// <summary>
    /// click is true for touches, which place effects at the raycast point, and false otherwise,
    /// which places them on the enemy. Calls are ignored when there is no enemy or it is already at
    /// zero HP.
    /// </summary>
    public void ClickButton(bool click)
    {
        if (Enemy != null && En.CurrentHP > 0)
        {
            // Any click resets both talent idle timers to 60, turns on the combo state (turning
            // the damage labels yellow the first time), extends the combo and sets the idle gold
            // and DPS multipliers back to 1.
            Game_Statistic.TimerTalantGold = 60;
            Game_Statistic.TimerTalantDPS = 60;

            if (!Game_Statistic.Timer_idle_combo)
            {
                Game_Statistic.Timer_idle_combo = true;
                GS.Text_Dps.color = Color.yellow;
                GS.Text_Damage_Click.color = Color.yellow;
            }
            Game_Statistic.Combo_Click++;
            ViewCombo();
            UpdateComboTimer(10);
            Game_Statistic.Talant4_BonusGoldIdle = Game_Statistic.Talant_11_BonusDPSIdle = 1;
            Game_Statistic.Talant_idle_gold = false;//Талант для БОНУСА ЗОЛОТА за отсутсвие кликов
            if (Game_Statistic.Talant_idle_dps)
            {
                // If the idle DPS bonus was active, unit damage is recomputed once so the bonus
                // drops out.
                GS.DpsCheck(GS.AllUnits[1]); //UPDATE UNIT DAMAGE 
                Game_Statistic.Talant_idle_dps = false;//Талант для БОНУСА УРОНА ЗА ВСЕ ЮНИТЫ, за отсутсвие кликов
            }
            Game_Statistic.Clicks++;
            float clickCritChance = UnityEngine.Random.Range(0f, 100f);
            // Crit chance is a percentage: with ChanceCrit at 10 and Skill_3_Effect at 5, a roll
            // below 15 crits, so about 15% of clicks are critical.
            bool isCrit = clickCritChance < (Game_Statistic.ChanceCrit + Game_Statistic.Skill_3_Effect);
            if (OnEnemyClick != null)
            {
                OnEnemyClick(isCrit);
            }
            if (isCrit)
            {
                // Crit damage multiplies click damage by CritDamage and Talant_16_number, for
                // example 100 * 2 * 1.5 = 300.
                En.CurrentHP = En.CurrentHP - Game_Statistic.TotalClickDamage * ( Game_Statistic.CritDamage * Game_Statistic.Talant_16_number) ;
                if (Settings.Switch_Monster)
                {
                    if (click)
                    {
                        CritPref[CritChanceNumber].transform.position = hit.point;
                    }
                    else
                    {
                        CritPref[CritChanceNumber].transform.position = En.transform.position;
                    }
                    if (Audio.Sound)
                    {
                        CritPref[CritChanceNumber].audio.Play();
                    }
                    // With crit effects switched off, a crit shows the normal hit effect and
                    // advances HitNumber instead.
                    if (Settings.Switch_Critical)
                    {
                    CritPref[CritChanceNumber].Play();
                    }
                    else
                    {
                        if (click)
                        {
                            Hit[HitNumber].transform.position = hit.point;
                        }
                        else
                        {
                            Hit[HitNumber].transform.position = En.transform.position;
                        }
                        Hit[HitNumber].animation.Play();
                        if (HitNumber < 9)
                        {
                            HitNumber++;
                        }
                        else
                        {
                            HitNumber = 0;
                        }
                    }
                }
                // CritChanceNumber advances on every crit, even when effects are switched off.
                if (CritChanceNumber < 4)
                {
                    CritChanceNumber++;
                }
                else
                {
                    CritChanceNumber = 0;
                }
            }
            else
            {
                if (Settings.Switch_Monster)
                {
                    if (click)
                    {
                        Hit[HitNumber].transform.position = hit.point;
                    }
                    else
                    {
                        Hit[HitNumber].transform.position = En.transform.position;
                    }

                    // A hit object may carry either an Animation or a ParticlesEffectRunner, and
                    // the animation is used when present.
                    Animation hitAnim = Hit[HitNumber].GetComponent<Animation>();

                    if (hitAnim != null)
                    {
                            Hit[HitNumber].animation.Play();
                    }
                    else
                    {
                        Hit[HitNumber].GetComponent<ParticlesEffectRunner>().Play();
                    }

                    if (Audio.Sound)
                    {
                        // Pitch varies between 0.85 and 1.15, and playback starts 0.1 s into the
                        // clip.
                        Hit[HitNumber].audio.pitch = UnityEngine.Random.Range(0.85f, 1.15f);
                        Hit[HitNumber].audio.time = 0.1f;
                        Hit[HitNumber].audio.Play();
                    }
                    if (HitNumber < 9)
                    {
                        HitNumber++;
                    }
                    else
                    {
                        HitNumber = 0;
                    }
                }
                En.CurrentHP = En.CurrentHP - Game_Statistic.TotalClickDamage;
            }
            Text_EnemyHp.text = string.Format("{0:#,###0}", DoubleToText.CheckNumber(Math.Ceiling(En.CurrentHP))) + " " + Localization.Get("hpBarText");
            ObscuredFloat hp_value = (float)(En.CurrentHP / En.MaxHP);
            HP_Monster.fillAmount = hp_value;
            if (OnChangeHP != null)
            {
                OnChangeHP(hp_value);
            }

            // Dead runs before the gold skill below. En still refers to the killed enemy because
            // NewEnemy waits for the respawn delay, so the killing click also earns skill gold.
            if (En.CurrentHP <= 0)
            {
                Dead();
            }
            // Per-click gold from Skill_Active_5 is a fraction of the kill reward: 1% for monsters
            // and 0.1% for bosses, doubled when Skill_8_Effect is 5. Chests use the extra 9.5 *
            // Talant_5_number factor. A monster worth 1000, with every other factor at 1, pays 10
            // per click.
            if (Game_Statistic.Skill_Active_5)
            {
                if (!En.Treasure)
                {
                    if (En.Boss)
                    {
                        if (Game_Statistic.Skill_8_Effect == 5)
                        {
                            giveMoneySkill = En.Money * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * Game_Statistic.Skill_4_Effect * 0.002f * Game_Statistic.Talant_25_number;
                        }
                        else
                        {
                            giveMoneySkill = En.Money * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * Game_Statistic.Skill_4_Effect * 0.001f * Game_Statistic.Talant_25_number;
                        }
                    }
                    else
                    {
                        if (Game_Statistic.Skill_8_Effect == 5)
                        {
                            giveMoneySkill = En.Money * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * Game_Statistic.Skill_4_Effect * 0.02f * Game_Statistic.Talant_25_number;
                        }
                        else
                        {
                            giveMoneySkill = En.Money * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * Game_Statistic.Skill_4_Effect * 0.01f * Game_Statistic.Talant_25_number;
                        }
                    } 
                }
                else
                {                   
                    if (Game_Statistic.Skill_8_Effect == 5)
                    {
                        giveMoneySkill = En.Money * (9.5f * Game_Statistic.Talant_5_number) * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * Game_Statistic.Skill_4_Effect * 0.02f * Game_Statistic.Talant_25_number;
                    }
                    else
                    {
                        giveMoneySkill = En.Money * (9.5f * Game_Statistic.Talant_5_number) * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * Game_Statistic.Skill_4_Effect * 0.01f * Game_Statistic.Talant_25_number;
                    }
                }
                
                Game_Statistic.Gold = Game_Statistic.Gold + giveMoneySkill;
                Text_Gold.text = DoubleToText.CheckNumber(Game_Statistic.Gold);
            }
            GS.LightClickDamageCheck();
        }
    }

    /// <summary>
    /// OnEnemyKill fires on every call. The reward, drop, counters and progress below run once per
    /// kill, because Ressurect is set at the end and only cleared after the respawn.
    /// </summary>
    void Dead()
    {
        if (OnEnemyKill != null)
        {
            OnEnemyKill();
        }
        if (!Ressurect)
        {
            if (Audio.Sound)
            {
                En.audio.Play();
            }
            // A chest is hidden at once, while other enemies stay visible until NewEnemy replaces
            // them.
            if (En.Treasure)
            {
                NGUITools.SetActive(Enemy, false);
            }

            int mnozhitel;
            float randomItemsDrop = UnityEngine.Random.Range(0f, 100f);

            // Drop multiplier: a roll below Talant_6_number percent makes the reward ten times
            // larger.
            if (randomItemsDrop < Game_Statistic.Talant_6_number)
            {
                mnozhitel = 10;
            }
            else
            {
                mnozhitel = 1;
            }

            // giveMoney is only stored here; AddGoldForKill adds it to Gold.
            if (!En.Treasure)
            {
                giveMoney = En.Money * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * mnozhitel * Game_Statistic.Skill_4_Effect;
            }
            else
            {
                giveMoney = En.Money * (9.5f * Game_Statistic.Talant_5_number) * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * mnozhitel * Game_Statistic.Skill_4_Effect;
            }

            // The range of drop prefabs grows with the location. Location 1 uses index 0, 2 uses
            // 0-1, 3 uses 0-3 and 4 uses 0-4. Boss locations and chests use index 8, and all
            // others pick from 0-7, so AllMoney needs at least nine entries.
            if (Game_Statistic.CurrentLocation == 1)
            {
                DropMoney = AllMoney[0];
            }
            else
                if (Game_Statistic.CurrentLocation == 2)
                {
                    DropMoney = AllMoney[UnityEngine.Random.Range(0, 2)];
                }
                else
                    if (Game_Statistic.CurrentLocation == 3)
                    {
                        DropMoney = AllMoney[UnityEngine.Random.Range(0, 4)];
                    }
                    else
                        if (Game_Statistic.CurrentLocation == 4)
                        {
                            DropMoney = AllMoney[UnityEngine.Random.Range(0, 5)];
                        }
                        else
                            if (Game_Statistic.CurrentLocation % 5 == 0 || En.Treasure)
                            {
                                DropMoney = AllMoney[8];
                            }
                            else
                            {
                                DropMoney = AllMoney[UnityEngine.Random.Range(0, 8)];
                            }

            // A drop still active from an earlier kill is cleared first, so the same object can be
            // reused.
            if (DropMoney != null && DropMoney.activeSelf)
            {
                DropMoney.GetComponent<MoneyFall>().DestroyMoney();
            }

            NGUITools.SetActive(DropMoney, true);

            Text_EnemyHp.text = Localization.Get("hpBarDone");
            DropMoney.GetComponent<MoneyFall>().MoneyAgain();

            if (En.Boss)
            {
                var greateSounds = SoundManager.LoadFromGroup("Greate");
                SoundManager.PlaySFX(greateSounds);
                Game_Statistic.BossKilled++;
                NGUITools.SetActive(Timer, false);
                Game_Statistic.timerBossActive = false;
                // From location 100 on, the first boss kill at each location adds RewardBoss
                // crystals and allows a restart. A per-location key in ObscuredPrefs prevents a
                // second payment. Every tenth such location also grants one free bless, once.
                if (Game_Statistic.CurrentLocation >= 100)
                {
                    if (!ObscuredPrefs.GetBool("Boss_Kill_lvl_" + Game_Statistic.CurrentLocation))
                    {
                        Game_Statistic.Earned_Crystal = Game_Statistic.Earned_Crystal + (int)En.RewardBoss;
                        Game_Statistic.NumberOfBoss++;
                        ObscuredPrefs.SetInt("NumberOfBoss", Game_Statistic.NumberOfBoss);
                        ObscuredPrefs.SetDouble("Earned_Crystal", Game_Statistic.Earned_Crystal);
                        ObscuredPrefs.SetBool("Boss_Kill_lvl_" + Game_Statistic.CurrentLocation, true);
                        Game_Statistic.CanRestart = true;
                        ObscuredPrefs.SetBool("CanRestart", true);
                        GS.Restart_text_crystal.text = DoubleToText.CheckNumber(Game_Statistic.Earned_Crystal) + " " + Localization.Get("restartCrystals");
                    }
                    if (Game_Statistic.CurrentLocation % 10 == 0)
                    {
                        if (!ObscuredPrefs.GetBool("Bless_Gift_lvl_" + Game_Statistic.CurrentLocation))
                        {
                            Game_Statistic.Free_Bless++;
                            ObscuredPrefs.SetInt("Free_Bless", Game_Statistic.Free_Bless);
                            ObscuredPrefs.SetBool("Bless_Gift_lvl_" + Game_Statistic.CurrentLocation, true);
                            int freeBless = Game_Statistic.Free_Bless;
                            GS.UnusedBless.text = string.Empty + string.Format("{0:#,###0}", freeBless);
                            GS.RootUnusedBless.text = string.Empty + string.Format("{0:#,###0}", freeBless);
                        }
                    }
                }
            }
            else
                if (En.Treasure)
                {
                    Game_Statistic.TreasureChestKills++;
                }
                else
                {
                    Game_Statistic.MonsterKills++;
                }
            // Progress is updated before Ressurect schedules the respawn.
            CheckNeedKill();
            Ressurect = true;
        }
    }

    public void AddGoldForKill()
    {
        // Adds the amount stored by the latest Dead call and refreshes the gold label.
        Game_Statistic.Gold = Game_Statistic.Gold + giveMoney;
        Text_Gold.text = DoubleToText.CheckNumber(Game_Statistic.Gold);
    }

    public void EffectBuy()
    {
        // Plays a purchase effect at the last raycast point, cycling through the ten pooled
        // BuyPref objects.
        BuyPref[BuyNumber].transform.position = hit.point;
        BuyPref[BuyNumber].particleEmitter.Emit();
        if (Audio.Sound)
        {
            BuyPref[BuyNumber].audio.Play();
        }
        if (BuyNumber < 9)
        {
            BuyNumber++;
        }
        else
        {
            BuyNumber = 0;
        }
    }

    public void CheckNeedKill()
    {
        // Kills count toward progress only while the count is below the target and the current
        // location is beyond LocationComplete. With NeedMonsterKill at 10, the kill that moves the
        // count from 9 to 10 hides the skull, stops the boss timer and calls LevelCheck.
        if (Game_Statistic.CurrentMonsterKill < Game_Statistic.NeedMonsterKill)
        {
            if (Game_Statistic.CurrentLocation > Game_Statistic.LocationComplete)
            {
                Game_Statistic.CurrentMonsterKill++;
                NeedKill.text = Game_Statistic.CurrentMonsterKill + " / " + Game_Statistic.NeedMonsterKill;
                if (Game_Statistic.CurrentMonsterKill >= Game_Statistic.NeedMonsterKill)
                {
                    NGUITools.SetActive(Skull, false);
                    Game_Statistic.timerBossActive = false;
                    // If scrolling to the next location is still blocked, farm mode moves on
                    // through FarmNewLevel and the level-up sound plays. Otherwise the location is
                    // marked ready and the scroll block is removed.
                    if (Game_Statistic.BlockScrollActive)
                    {
                        if (Game_Statistic.FarmMode)
                        {
                            GS.FarmNewLevel();
                        }
                        if (Audio.Sound)
                        {
                            Sound.audio.volume = 1f;
                            Sound.audio.clip = Audio_NextLevel;
                            Sound.audio.Play();
                        }
                    }
                    else
                    {
                        Game_Statistic.ReadyToNextLoc = true;
                        NGUITools.SetActive(GS.BLock_LocScroll, false);
                        Game_Statistic.BlockScrollActive = false;
                    }
                    GS.LevelCheck(false, true);
                }
                // The kill count is saved on every counted kill, not only when the target is
                // reached.
                ObscuredPrefs.SetInt("CurrentMonsterKill", Game_Statistic.CurrentMonsterKill);
            }
            else
            {
                // On a location that is already completed, farm mode calls ActivateLocation
                // instead of counting the kill.
                if (Game_Statistic.FarmMode)
                {
                    GS.ActivateLocation();
                }
            }
        }
    }

    public void BuyTalant14()
    {
        // Recomputes the kill target after the talent changes: boss locations need one kill,
        // others need Talant_14_number truncated, so 7.9 gives 7. If the current count already
        // meets the new target on a non-boss location, the location is unlocked at once, as in
        // CheckNeedKill.
        if (Game_Statistic.CurrentLocation % 5 == 0)
        {
            Game_Statistic.NeedMonsterKill = 1;
        }
        else
        {
            Game_Statistic.NeedMonsterKill = (int)Game_Statistic.Talant_14_number;
        }
        NeedKill.text = Game_Statistic.CurrentMonsterKill + " / " + Game_Statistic.NeedMonsterKill;
        if (Game_Statistic.CurrentMonsterKill >= Game_Statistic.NeedMonsterKill)
        {
            if (Game_Statistic.CurrentLocation % 5 != 0)
            {
                NGUITools.SetActive(Skull, false);
                Game_Statistic.timerBossActive = false;
                Game_Statistic.ReadyToNextLoc = true;
                if (Game_Statistic.BlockScrollActive)
                {
                    if (Audio.Sound)
                    {
                        Sound.audio.volume = 1f;
                        Sound.audio.clip = Audio_NextLevel;
                        Sound.audio.Play();
                    }
                }
                NGUITools.SetActive(GS.BLock_LocScroll, false);
                Game_Statistic.BlockScrollActive = false;
                GS.LevelCheck(false, true);
                ObscuredPrefs.SetInt("CurrentMonsterKill", Game_Statistic.CurrentMonsterKill);
            }
        }
    }

    public void CheckLevel()
    {
        // Sets the skull, boss timer and scroll block for the current location. Uncompleted
        // locations show the skull until the kill target is met, and boss locations (multiples of
        // five) show and start the timer in every branch.
        if (Game_Statistic.CurrentLocation > Game_Statistic.LocationComplete)
        {
            NGUITools.SetActive(Skull, true);
            NeedKill.text = Game_Statistic.CurrentMonsterKill + " / " + Game_Statistic.NeedMonsterKill;
            if (Game_Statistic.CurrentMonsterKill >= Game_Statistic.NeedMonsterKill)
            {
                NGUITools.SetActive(Skull, false);
                NGUITools.SetActive(GS.BLock_LocScroll, false);
                Game_Statistic.BlockScrollActive = false;
                Game_Statistic.ReadyToNextLoc = true;
                if (Game_Statistic.CurrentLocation % 5 == 0)
                {
                    NGUITools.SetActive(Timer, true);
                    NGUITools.SetActive(Skull, false);
                    Game_Statistic.timerBossActive = true;
                }
                else
                {
                    NGUITools.SetActive(Timer, false);
                }
            }
            else if (Game_Statistic.CurrentLocation % 5 == 0)
            {
                    NGUITools.SetActive(Timer, true);
                    NGUITools.SetActive(Skull, false);
                    Game_Statistic.timerBossActive = true;
                }
                else
                {
                    NGUITools.SetActive(Timer, false);
                    Game_Statistic.timerBossActive = false;
                }
            }
            else
            {
                // Completed locations hide the skull and never block scrolling.
                NGUITools.SetActive(Skull, false);
                if (Game_Statistic.CurrentLocation % 5 == 0)
                {
                    NGUITools.SetActive(Timer, true);
                    NGUITools.SetActive(Skull, false);
                    Game_Statistic.timerBossActive = true;
                }
                else
                {
                    NGUITools.SetActive(Timer, false);
                    Game_Statistic.timerBossActive = false;
                }
                NGUITools.SetActive(GS.BLock_LocScroll, false);
                Game_Statistic.BlockScrollActive = false;
            }
        // Each background covers ten locations: 1-10 use index 0 and 11-20 use index 1, while 30
        // gives 3 minus 1 = 2.
        int bgNumber = Game_Statistic.CurrentLocation / 10;

        if (Game_Statistic.CurrentLocation % 10 == 0)
        {
            bgNumber--;
        }

        int i = bgNumber;
        // Indices wrap while they are greater than the array length: with 4 backgrounds, 9 becomes
        // 5 and then 1. An index equal to the length, or a negative one such as location 0
        // produces, falls back to 0 below.
        while (i > Background.Length)
        {
            bgNumber = i -= Background.Length;
        }

        if (bgNumber < 0 || bgNumber >= Background.Length)
        {
            bgNumber = 0;
        }
        
        // The background is swapped only when it changes, and the previous one is hidden.
        if (CurrentBackground.gameObject != Background[bgNumber].gameObject)
        {
           NGUITools.SetActive(CurrentBackground, false);
           NGUITools.SetActive(Background[bgNumber], true);
           CurrentBackground = Background[bgNumber];
        }
    }

    void OnGUI()
    {
    }

    public void CheckGiveMoneyForVideo()
    {
        // Uses the same reward formula as a normal monster kill in Dead, without the drop
        // multiplier or the chest factor.
        giveMoneyVideo = En.Money * Game_Statistic.UpgradeMoney * Game_Statistic.Talant_1_number * Game_Statistic.Talant4_BonusGoldIdle * Game_Statistic.Skill_4_Effect;
    }
}
