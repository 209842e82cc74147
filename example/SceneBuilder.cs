// The host's part: the game's main scene, built in code. It holds what the engine's scene
// file would hold, in the least code: every object the scripts look up or are handed, the
// buttons that start each job (UIButton with EventDelegates to the game's public methods),
// and blank objects for the views the scripts only write to.
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Keeps the main scripts and the unit and talent lists in public fields, so callers of Build can
/// reach them; the hidden and panels lists serve only the build itself.
/// </summary>
public class SceneBuilder
{
    public GameObject Root, CameraObject;
    public Game_Statistic GS;
    public Control CC;
    public Crystal Crystal;
    /// <summary>
    /// Filled in unit order 1 to 6 by BuildUnits. BuildQuests reads its first entry, so the units
    /// must be built first.
    /// </summary>
    public readonly List<Units> Units = new List<Units>();
    /// <summary>
    /// Filled with the 26 talents in number order by BuildTalents.
    /// </summary>
    public readonly List<Talants> Talants = new List<Talants>();
    /// <summary>
    /// Objects to switch off once everything is wired. Make turns them off before the roots are
    /// activated, so they come up inactive.
    /// </summary>
    readonly List<GameObject> hidden = new List<GameObject>();
    /// <summary>
    /// Every SimplePanel built, in build order. It is handed to PanelManager.Panels only at the end
    /// of Make.
    /// </summary>
    readonly List<SimplePanel> panels = new List<SimplePanel>();

    /// <summary>
    /// With a null parent the object stays at the top level of the scene; otherwise it is placed
    /// under the parent's transform.
    /// </summary>
    static GameObject Obj(string name, GameObject parent)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Creates a child object named name and returns the new T component on it.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// When key is given, a UILocalize with that key is added to the same object, next to the
    /// label.
    /// </summary>
    static UILabel Label(GameObject parent, string name, string key = null)
    {
        var label = Add<UILabel>(parent, name);
        if (key != null) label.gameObject.AddComponent<UILocalize>().key = key;
        return label;
    }

    /// <summary>A clickable object (a collider, as NGUI needs) whose UIButton calls target.method(args).</summary>
    static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method, params object[] args)
    {
        var go = Obj(name, parent);
        // The collider is needed: Host's click command refuses any object whose collider is
        // missing or disabled.
        go.AddComponent<Collider>();
        // args go into the EventDelegate as given, for example a BuysEnum value for
        // Crystal.BuySome.
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method, args));
        return go;
    }

    /// <summary>
    /// A click target with no UIButton; the caller adds its own script or button to it.
    /// </summary>
    static GameObject Clickable(GameObject parent, string name)
    {
        var go = Obj(name, parent);
        go.AddComponent<Collider>();
        return go;
    }

    /// <summary>
    /// Adds T and runs set on it at once, before returning. Lambdas that read loop variables
    /// therefore see the values current at that moment.
    /// </summary>
    static T With<T>(GameObject go, System.Action<T> set) where T : Component
    {
        var c = go.AddComponent<T>();
        set(c);
        return c;
    }

    /// <summary>
    /// Records go for switching off at the end of Make and returns it unchanged, so it can wrap an
    /// Obj call inline.
    /// </summary>
    GameObject Hidden(GameObject go)
    {
        hidden.Add(go);
        return go;
    }

    /// <summary>
    /// A bare clip that carries only a name and a length; the length defaults to 1.
    /// </summary>
    static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

    /// <summary>Builds the scene inactive, wires it, then starts it: PanelManager, then Game_Statistic, then the rest.</summary>
    public static SceneBuilder Build()
    {
        var s = new SceneBuilder();
        s.Make();
        return s;
    }

    /// <summary>The loading scene the game opens with: LoadLevel picks the language before the main scene writes a label.</summary>
    public static void BuildLoading()
    {
        // This is a top-level object, outside the main scene's roots.
        Obj("Loading", null).AddComponent<LoadLevel>();
    }

    void Make()
    {
        // Each root is created inactive, so no script on it starts while the rest of the scene is
        // still missing.
        var managerRoot = Obj("PanelManager", null);
        managerRoot.SetActive(false);
        var manager = managerRoot.AddComponent<PanelManager>();

        var cameras = Obj("Cameras", null);
        cameras.SetActive(false);
        var particleCamera = Obj("CameraParticle", cameras);
        particleCamera.tag = "CameraParticle";
        particleCamera.AddComponent<Camera>();
        var blessCamera = Obj("CameraBless", cameras);
        blessCamera.tag = "CameraBless";
        blessCamera.AddComponent<Camera>().enabled = false;

        Root = Obj("UI Root", null);
        Root.SetActive(false);
        // The main camera carries the core scripts. Control, Game_Statistic and Crystal are kept
        // in CC, GS and Crystal for the build methods that follow.
        CameraObject = Obj("Main Camera", null);
        CameraObject.SetActive(false);
        CameraObject.AddComponent<Camera>();
        CC = CameraObject.AddComponent<Control>();
        GS = CameraObject.AddComponent<Game_Statistic>();
        Crystal = CameraObject.AddComponent<Crystal>();
        CameraObject.AddComponent<EnemyStat>();
        CameraObject.AddComponent<Flurry>();
        CameraObject.AddComponent<CheckAch>();
        CameraObject.AddComponent<ServerTime>();
        CameraObject.AddComponent<LogOutputInitializer>();
        CameraObject.AddComponent<AudioSource>();
        With<Music>(CameraObject, m => m.Music_ = new[] { Clip("Track_1", 90), Clip("Track_2", 120), Clip("Track_3", 100) });

        // The order of these calls matters. BuildTop sets videoButton and BuildUnits fills
        // blessIcons, and BuildQuests and BuildControlPanels read them later. The panels list is
        // complete only after BuildSimplePanels.
        BuildTop();
        BuildBattle();
        BuildLocations();
        BuildUnits();
        BuildTabs();
        BuildControlPanels();
        BuildSimplePanels();
        BuildSettingsAndLinks();
        BuildSmallBehaviours();
        // Panels is assigned only now, after every Panel and MakeTab call has added to the list.
        manager.Panels = panels;

        // Hidden objects are switched off while their roots are still inactive. The roots then
        // come up in this order: PanelManager, the cameras, Main Camera, then UI Root.
        foreach (var go in hidden) go.SetActive(false);
        managerRoot.SetActive(true);
        cameras.SetActive(true);
        CameraObject.SetActive(true);
        Root.SetActive(true);
    }

    void BuildTop()
    {
        // The top bar: labels that Control and Game_Statistic write to, plus buttons that call
        // Game_Statistic and the ad service.
        var top = Obj("Top", Root);
        CC.Text_Gold = Label(top, "Gold");
        // No field holds GoldTotal; only its own UIGold component refers to it here.
        Label(top, "GoldTotal").gameObject.AddComponent<UIGold>();
        GS.Text_Crystal = Label(top, "Crystals");
        GS.Text_Dps = Label(top, "Dps");
        GS.Text_Damage_Click = Label(top, "TapDamage");
        GS.ComboUILabel = Label(top, "ComboTotal");
        GS.Text_Combo_X = Label(top, "ComboX");
        GS.RootUnusedBless = Label(top, "FreeBless");
        GS.Restart_text_crystal = Label(top, "EarnedCrystals");
        GS.PanelLevelSize = Add<UISprite>(top, "LevelSize");
        // ServiceConnect is a sprite and also the parent of Service_Text, so hiding it hides the
        // text too.
        var service = Obj("ServiceConnect", top);
        service.AddComponent<UISprite>();
        GS.ServiceConnect = service;
        GS.Service_Text = Label(service, "Text");
        Button(top, "ShowAchievement", GS, "ShowAchievement");
        GS.ButtonLeader = Button(top, "ShowLeader", GS, "ShowLeader");
        GS.AllButton = Obj("AllButton", top);
        // The object is kept in videoButton so BuildQuests can point the video quest at it. A
        // click calls ShowVideo on AdsAppToDeal.Instance.
        videoButton = Button(top, "Video", AdsAppToDeal.Instance, "ShowVideo");
        var count = Obj("HelperCount", top);
        // The helper counter's label, lock, infinity and boost objects are all children of
        // HelperCount itself.
        With<UICountPomogator>(count, c =>
        {
            c.CountLabel = Label(count, "Count");
            c.Lock = Obj("Lock", count);
            c.Infinity = Obj("Infinity", count);
            c.PomogatorTidish = Add<UISprite>(count, "Boost");
        });
    }

    /// <summary>
    /// Set in BuildTop and read in BuildQuests; it stays null until BuildTop has run.
    /// </summary>
    GameObject videoButton;

    void BuildBattle()
    {
        // The battle area: enemy, hp and combo views on Control, the tap area, coin effects and
        // hit effects.
        var battle = Obj("Battle", Root);
        CC.HP_Monster = Add<UISprite>(battle, "HpBar");
        CC.Text_EnemyHp = Label(battle, "EnemyHp");
        CC.Text_EnemyName = Label(battle, "EnemyName");
        CC.NeedKill = Label(battle, "Kills");
        CC.LevelLocation = Label(battle, "Level");
        CC.Text_DamageClick = Label(battle, "DamageClick");
        CC.Text_Combo_X = Label(battle, "Combo");
        CC.Text_Combo_Percent = Label(battle, "ComboPercent");
        CC.Skull = Obj("Skull", battle);
        // The boss timer starts hidden. Its text label is a child of it, so showing Timer also
        // shows the text.
        CC.Timer = Hidden(Obj("Timer", battle));
        CC.TimerBoss = Label(CC.Timer, "Text");
        CC.timerBoss = 30f;
        GS.TextRewardForBoss = Label(battle, "BossReward");
        CC.Sound = Obj("Sound", battle);
        CC.Sound.AddComponent<AudioSource>();
        CC.Audio_ClickPanel = Clip("ClickPanel");
        CC.Audio_NextLevel = Clip("NextLevel");
        // Kept as Control's Button: an object with a collider but no UIButton.
        CC.Button = Clickable(battle, "TapArea");
        CC.Button.layer = 8;
        var respawn = Obj("Respawn", battle);
        // Respawn is the parent of the sixteen coin text roots below, and its transform is handed
        // to every MoneyFall.
        CC.Respawn = respawn;

        var backgrounds = new List<GameObject>();
        // Four backgrounds. Only Background_1 stays visible and becomes the current one; the other
        // three start hidden.
        for (int i = 1; i <= 4; i++)
        {
            var bg = Obj("Background_" + i, battle);
            bg.AddComponent<Animator>();
            bg.AddComponent<BGController>();
            if (i > 1) Hidden(bg);
            backgrounds.Add(bg);
        }
        CC.Background = backgrounds.ToArray();
        CC.CurrentBackground = backgrounds[0];

        var enemies = new List<GameObject>();
        // Enemies 1 to 5 get the keys enemy_1 to enemy_5. The chest is built the same way with
        // Treasure set. All six start hidden.
        for (int i = 1; i <= 5; i++) enemies.Add(Enemy(battle, "Enemy_" + i, "enemy_" + i, false));
        CC.AllEnemy = enemies.ToArray();
        CC.TreasureChest = Enemy(battle, "TreasureChest", "item_chest", true);

        // One set of 16 clips, Fall_0 to Fall_15, is shared by all nine MoneyFall objects.
        var clips = new AnimationClip[16];
        for (int i = 0; i < 16; i++) clips[i] = new AnimationClip { name = "Fall_" + i };
        CC.AllMoney = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            var money = Hidden(Obj("Money_" + (i + 1), battle));
            // Coins per money object, using integer division: i from 0 to 2 gives 1, i from 3 to 5
            // gives 2, i 6 and 7 give 3, and the ninth object, i = 8, gives 5.
            int coins = i < 8 ? 1 + i / 3 : 5;
            for (int c = 0; c < coins; c++)
            {
                var coin = Obj("Coin_" + (c + 1), money);
                // Every coin is tagged Money and carries its own Animation and Renderer.
                coin.tag = "Money";
                coin.AddComponent<Animation>();
                coin.AddComponent<Renderer>();
            }
            With<MoneyFall>(money, m =>
            {
                // Number matches the count of coins actually created under this object.
                m.Number = coins;
                m.MoneyFallAnim = clips;
                m.Respawn = respawn.transform;
            });
            CC.AllMoney[i] = money;
        }
        CC.TextMoney = new GameObject[16];
        CC.Text_MoneyRoot = new GameObject[16];
        // Sixteen text roots under Respawn. TextMoney[i] is the label object inside
        // Text_MoneyRoot[i], at the same index.
        for (int i = 0; i < 16; i++)
        {
            CC.Text_MoneyRoot[i] = Obj("CoinTextRoot_" + (i + 1), respawn);
            CC.TextMoney[i] = Label(CC.Text_MoneyRoot[i], "CoinText").gameObject;
            CC.TextMoney[i].AddComponent<Animation>();
        }
        CC.Hit = new GameObject[10];
        CC.BuyPref = new GameObject[10];
        // Ten hit effects and ten buy effects, paired by index; each one has its own AudioSource.
        for (int i = 0; i < 10; i++)
        {
            CC.Hit[i] = Obj("Hit_" + (i + 1), battle);
            CC.Hit[i].AddComponent<Animation>();
            CC.Hit[i].AddComponent<AudioSource>();
            CC.BuyPref[i] = Obj("BuyEffect_" + (i + 1), battle);
            CC.BuyPref[i].AddComponent<ParticleEmitter>();
            CC.BuyPref[i].AddComponent<AudioSource>();
        }
        // Five crit effects. The list holds their ParticlesEffectRunner components, not the
        // objects.
        CC.CritPref = new List<ParticlesEffectRunner>();
        for (int i = 0; i < 5; i++)
        {
            var crit = Obj("Crit_" + (i + 1), battle);
            crit.AddComponent<ParticleEmitter>();
            crit.AddComponent<AudioSource>();
            CC.CritPref.Add(crit.AddComponent<ParticlesEffectRunner>());
        }
    }

    GameObject Enemy(GameObject parent, string name, string key, bool treasure)
    {
        // Each enemy starts hidden. It reads CC.Text_EnemyName and GS.TextRewardForBoss, so
        // BuildBattle must set those labels before its first Enemy call.
        var go = Hidden(Obj(name, parent));
        go.AddComponent<AudioSource>();
        var anim = go.AddComponent<Animator>();
        With<Enemy>(go, e =>
        {
            e.keyName = key;
            e.Treasure = treasure;
            e.TextNameEnemy = CC.Text_EnemyName;
            e.TextRewardForBoss = GS.TextRewardForBoss;
            // anim is the Animator added just above, on the same object.
            e.anim = anim;
        });
        return go;
    }

    void BuildLocations()
    {
        // Five location buttons; each one calls ChangeLocation on its own Location component.
        var locations = Obj("Locations", Root);
        GS.Loc_Scene = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var loc = Obj("Loc_" + (i + 1), locations);
            loc.AddComponent<Collider>();
            var location = loc.AddComponent<Location>();
            location.Text_Level = Label(loc, "Text");
            loc.AddComponent<UIButton>().onClick.Add(new EventDelegate(location, "ChangeLocation"));
            GS.Loc_Scene[i] = loc;
        }
        GS.BLock_LocScroll = Obj("LocBlock", locations);
        // The current-location light is made a child of the third location, Loc_3.
        GS.CurrentLoc_Light = Obj("LocLight", GS.Loc_Scene[2]);
        Button(locations, "ArrowLeft", GS, "ArrowLeft");
        Button(locations, "ArrowRight", GS, "ArrowRight");
        Button(locations, "ArrowLeft2", GS, "ArrowLeft2");
        Button(locations, "ArrowRight2", GS, "ArrowRight2");
        // Farm is a clickable whose Farm component holds both its off and on sprites;
        // Game_Statistic keeps it as FarmS.
        var farm = Clickable(locations, "Farm");
        GS.FarmS = With<Farm>(farm, f =>
        {
            f.FarmSpriteOff = Add<UISprite>(farm, "FarmOff");
            f.FarmSpriteOn = Add<UISprite>(farm, "FarmOn");
        });
    }

    /// <summary>
    /// Base cost per unit: each is ten times the one before, from 5 up to 500000. The six entries
    /// give six units.
    /// </summary>
    static readonly double[] UnitCost = { 5, 50, 500, 5000, 50000, 500000 };
    /// <summary>
    /// Dps per unit, read at the same index as UnitCost. For example, unit 3 costs 500 and has Dps
    /// 40.
    /// </summary>
    static readonly double[] UnitDps = { 1, 5, 40, 300, 2000, 15000 };

    void BuildUnits()
    {
        // Each unit is a child of the grid and is tagged Units.
        var grid = Obj("GridUnitScroll", Root);
        CC.GridUnitScroll = grid.AddComponent<UIGrid>();
        for (int n = 1; n <= UnitCost.Length; n++)
        {
            var go = Obj("Unit_" + n, grid);
            go.tag = "Units";
            var unit = go.AddComponent<Units>();
            unit.Number = n;
            // The arrays are 0-based while Number starts at 1, hence n - 1.
            unit.BaseCost = UnitCost[n - 1];
            unit.Dps = UnitDps[n - 1];
            unit.Text_Cost = Label(go, "Cost");
            unit.TextUnit_Dps = Label(go, "Damage");
            unit.Text_Level = Label(go, "Level");
            unit.Text_BlessLevel = Label(go, "BlessLevel");
            unit.Text_BlessPercent = Label(go, "BlessPercent");
            unit.Icon = Add<UISprite>(go, "Icon");
            unit.Background = Add<UISprite>(go, "Background");
            // The buy button's name carries the unit number, for example Unit_3_Buy; the click
            // command looks it up by that name.
            Button(go, "Unit_" + n + "_Buy", unit, "BuyLevel");
            // Units 2 to 6 get a bless button and a bless icon with its own ControlPanel. Unit 1
            // gets only a sprite and a plain clickable area.
            if (n > 1)
            {
                Button(go, "Unit_" + n + "_Bless", unit, "Bless");
                var icon = Obj("Unit_" + n + "_BlessIcon", go);
                unit.BlessIcon = icon.AddComponent<UISprite>();
                unit.Bles_Coll = icon.AddComponent<Collider>();
                // The icon's collider starts disabled, so the click command reports it as not
                // clickable until something enables it.
                unit.Bles_Coll.enabled = false;
                // BlessIcon.Father points back to the unit's object.
                icon.AddComponent<BlessIcon>().Father = go;
                icon.AddComponent<ControlButton>();
                // This ControlPanel gets no Panel here; BuildControlPanels sets it through
                // blessIcons.
                icon.AddComponent<ControlPanel>();
                blessIcons.Add(icon);
            }
            else
            {
                unit.BlessIcon = Add<UISprite>(go, "BlessIcon");
                // Unit 1's bless area is a plain clickable. Its collider is kept as Bles_Coll and
                // starts disabled.
                unit.Bles_Coll = Clickable(go, "BlessArea").collider;
                unit.Bles_Coll.enabled = false;
            }
            Units.Add(unit);
        }
        // AllUnits holds the unit objects in the same order as Units.
        GS.AllUnits = Units.ConvertAll(u => u.gameObject).ToArray();
        GS.Unit_1 = Units[0];
    }

    /// <summary>
    /// The bless icons of units 2 to 6, in order. BuildControlPanels needs them, so BuildUnits must
    /// run first.
    /// </summary>
    readonly List<GameObject> blessIcons = new List<GameObject>();

    /// <summary>A tab's panel: a SimplePanel whose one child is the tab's Inside.</summary>
    Tab MakeTab(GameObject bar, string name, string panelName)
    {
        // The panel object sits under UI Root, apart from the tab button, and is added to panels
        // for PanelManager.
        var panelObject = Obj("Panel_" + panelName, Root);
        var panel = panelObject.AddComponent<SimplePanel>();
        panel.Panel = panelName;
        panels.Add(panel);
        var tabObject = Clickable(bar, name);
        var tab = tabObject.AddComponent<Tab>();
        tab.PanelName = panelName;
        // Inside is both the tab's Inside and the panel's Content, and it starts hidden.
        tab.Inside = panel.Content = Hidden(Obj("Inside", panelObject));
        tab.Open = Obj("Open", tabObject);
        tab.Close = Obj("Close", tabObject);
        tabObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(tab, "PressTab"));
        return tab;
    }

    void BuildTabs()
    {
        var bar = Obj("Tabs", Root);
        // The talents tab is named Tab_1, unlike the other two; the click command must use these
        // names exactly as written.
        var talents = MakeTab(bar, "Tab_1", "Talants");
        var skills = MakeTab(bar, "Tab_Skills", "Skills");
        var stats = MakeTab(bar, "Tab_Stats", "Stats");
        // Each tab lists the other two in OtherTab.
        talents.OtherTab = new[] { skills.gameObject, stats.gameObject };
        skills.OtherTab = new[] { talents.gameObject, stats.gameObject };
        stats.OtherTab = new[] { talents.gameObject, skills.gameObject };
        GS.Tab_1 = talents.gameObject;
        GS.TabSkillPanel = skills;
        GS.TabStatPanel = stats;

        BuildTalents(talents.Inside);

        // Sized 10 so the skills can be indexed 1 to 9; su[0] stays null.
        var su = new SkillUse[10];
        for (int n = 1; n <= 9; n++)
        {
            var go = Clickable(skills.Inside, "Skill_" + n);
            su[n] = go.AddComponent<SkillUse>();
            su[n].GS = GS;
            su[n].BackIcon = Add<UISprite>(go, "Back");
            // Each skill's time label is localized with the key readyT.
            su[n].TextTime = Label(go, "Time", "readyT");
            su[n].Gold = Label(go, "Gold");
            // Skill n's button calls UseSkill_n on its own SkillUse; for example, Skill_4 calls
            // UseSkill_4.
            go.AddComponent<UIButton>().onClick.Add(new EventDelegate(su[n], "UseSkill_" + n));
        }
        // One hidden hit effect is shared by all nine skills.
        var hitEffect = Hidden(Obj("Skill_1_Hit", skills.Inside));
        hitEffect.AddComponent<Animation>();
        // A second pass is needed because every skill refers to su[8], which exists only after the
        // first loop ends.
        for (int n = 1; n <= 9; n++)
        {
            su[n].SU_8 = su[8];
            su[n].Skill_1_Hit = hitEffect;
        }
        GS.SU_1 = su[1]; GS.SU_2 = su[2]; GS.SU_3 = su[3]; GS.SU_4 = su[4]; GS.SU_5 = su[5];
        GS.SU_6 = su[6]; GS.SU_7 = su[7]; GS.SU_8 = su[8]; GS.SU_9 = su[9];

        // The stat labels sit inside the Stats tab's Inside, so they are hidden along with it.
        var s = stats.Inside;
        GS.Stat_Clicks = Label(s, "Clicks");
        GS.Stat_MonsterKills = Label(s, "MonsterKills");
        GS.Stat_BossKilled = Label(s, "BossKilled");
        GS.Stat_TreasureChest = Label(s, "TreasureChests");
        GS.Stat_BuyUnits = Label(s, "UnitsBought");
        GS.Stat_CritDamage = Label(s, "CritDamage");
        GS.Stat_ChanceCrit = Label(s, "CritChance");
        GS.Stat_MaxLevel = Label(s, "MaxLevel");
        GS.Stat_Restart = Label(s, "Worlds");
        GS.Stat_Time_in_Game = Label(s, "TimeInGame");
        GS.Stat_Monster_Buy = Label(s, "MonstersBought");
    }

    /// <summary>
    /// Maximum levels for talents 9, 14, 15 and 18. Every other talent gets 0 from the TryGetValue
    /// fallback in BuildTalents.
    /// </summary>
    static readonly Dictionary<int, int> TalentCaps = new Dictionary<int, int> { { 9, 20 }, { 14, 9 }, { 15, 25 }, { 18, 10 } };

    void BuildTalents(GameObject inside)
    {
        // The shared buy panel: one Crystals label, one Open label and one pair of percent labels
        // serve all 26 talents.
        var panel = Obj("TalantBuy", inside);
        var buy = panel.AddComponent<TalantBuy>();
        buy.CrystalValue = Label(panel, "Crystals");
        var open = Label(panel, "Open");
        var current = Label(panel, "CurrentPercent");
        var next = Label(panel, "NextPercent");
        // Seven crystal sound objects, each with its own AudioSource.
        buy.sound_crystal = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            buy.sound_crystal[i] = Obj("CrystalSound_" + (i + 1), panel);
            buy.sound_crystal[i].AddComponent<AudioSource>();
        }
        var x = Clickable(panel, "XBuys");
        // The X-buys selector keeps its count and cost labels as its own children.
        buy.uibcx = With<UIButtonChangeXBuys>(x, b =>
        {
            b.CountLabel = Label(x, "Count");
            b.CostLabel = Label(x, "Cost");
        });
        Button(panel, "BuyTalant", buy, "BuyTalant");

        // ResetTalants is given the same crystal label object as TalantBuy.
        var resetButton = Clickable(inside, "ResetTalants");
        var reset = resetButton.AddComponent<ResetTalants>();
        reset.CrystalValue = buy.CrystalValue;
        reset.Panel = Obj("Panel_ResetTalants", inside);
        resetButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(reset, "Reset"));
        GS.ResetTalantsButton = resetButton;
        GS.Text_Reset_Talants = Label(resetButton, "Text");

        // Talents numbered 1 to 26, all tagged Talant. For example, talent 15 gets MaximumLevel 25
        // and talent 16 gets 0.
        for (int n = 1; n <= 26; n++)
        {
            var go = Clickable(inside, "Talant_" + n);
            go.tag = "Talant";
            var t = go.AddComponent<Talants>();
            t.Number = n;
            t.MaximumLevel = TalentCaps.TryGetValue(n, out var cap) ? cap : 0;
            t.Talant_Sprite = Add<UISprite>(go, "Sprite");
            t.Text_Level = Label(go, "Level");
            t.Text_Open = open;
            t.Text_CurrentLevelPercent = current;
            t.Text_NextLevelPercent = next;
            t.TalantPanel = buy;
            Talants.Add(t);
        }
    }

    /// <summary>A panel ControlPanel opens (tag "Panel"): its own ControlPanel closes it.</summary>
    GameObject InfoPanel(string name, GameObject after = null)
    {
        // Info panels are hidden children of UI Root, and the ControlPanel on each has the panel
        // itself as its Panel.
        var panel = Hidden(Obj(name, Root));
        panel.tag = "Panel";
        var cp = panel.AddComponent<ControlPanel>();
        cp.Panel = panel;
        // after is given only for the bless-reset panel, which passes the bless panel.
        cp.Panel_after_resetBless = after;
        Button(panel, name + "_Close", cp, "ClosePanel");
        return panel;
    }

    /// <summary>
    /// An opener is a clickable under UI Root with a ControlPanel and a ControlButton; its Panel is
    /// the info panel it shows.
    /// </summary>
    ControlPanel Opener(string name, GameObject panel)
    {
        var go = Clickable(Root, name);
        var cp = go.AddComponent<ControlPanel>();
        cp.Panel = panel;
        go.AddComponent<ControlButton>();
        return cp;
    }

    void BuildControlPanels()
    {
        // Restart panel: the opener's ControlPanel holds the crystal and accept labels, and the
        // accept button calls Restart on Game_Statistic.
        var restart = InfoPanel("Panel_Info_Restart");
        var openRestart = Opener("Open_Restart", restart);
        openRestart.Text_CrystalSoul = Label(restart, "Crystals");
        openRestart.Text_Accept_Restart = Label(restart, "Accept", "restartAccept");
        Button(restart, "Restart_Accept", GS, "Restart");

        var about = InfoPanel("Panel_Info_About");
        // The about panel's Id label is held by its opener.
        Opener("Open_About", about).Text_id = Label(about, "Id");

        var bless = InfoPanel("Panel_Info_Bless");
        var openBless = Opener("Open_Bless", bless);
        // One label serves as UnusedBless for both the opener and Game_Statistic.
        openBless.UnusedBless = GS.UnusedBless = Label(bless, "FreeBless");
        // One localized label object is shared by three fields, on the opener, Game_Statistic and
        // Crystal.
        openBless.Text_Buy = GS.Text_Buy_Bless = Crystal.Text_Buy_Bless = Label(bless, "BuyBless", "buyBless");
        GS.Panel_after_resetBless = bless;

        // The bless-reset panel passes the bless panel as after; Game_Statistic also keeps the
        // bless panel as Panel_after_resetBless.
        var blessReset = InfoPanel("Panel_Info_Bless_Reset", bless);
        GS.Text_Cost_Reset_Bless = Label(blessReset, "Cost", "blessBackCost");
        Button(blessReset, "BackBless", GS, "BackBless");
        // Links the ControlPanel of each unit's bless icon to the bless-reset panel.
        foreach (var icon in blessIcons) icon.GetComponent<ControlPanel>().Panel = blessReset;

        var crystals = InfoPanel("Panel_BuyCrystal");
        Opener("Open_BuyCrystal", crystals);
        GS.Text_Crystal_Buy_1 = Label(crystals, "Pack_1");
        GS.Text_Crystal_Buy_2 = Label(crystals, "Pack_2");
        GS.Text_Crystal_Buy_3 = Label(crystals, "Pack_3");
        GS.Text_Crystal_Buy_4 = Label(crystals, "Pack_4");
        GS.Text_Crystal_Buy_5 = Label(crystals, "Pack_5");
        // Five crystal packs, matched by index to the BuyCrystal buttons and the price writers.
        var packs = new[] { BuysEnum.buy_crystal_500, BuysEnum.buy_crystal_1200, BuysEnum.buy_crystal_2500, BuysEnum.buy_crystal_6500, BuysEnum.buy_crystal_14000 };
        // The price writers stay active, so they hear the store report ready while the panel is closed.
        var prices = Obj("StorePrices", Root);
        for (int i = 0; i < packs.Length; i++)
        {
            // Each buy button calls Crystal.BuySome with its pack.
            var b = Button(crystals, "BuyCrystal_" + (i + 1), Crystal, "BuySome", packs[i]);
            // The price label is a child of the buy button inside the closed panel, while its
            // writer sits under StorePrices. With runs at once, so packs[i] is read for the
            // current i.
            With<UIUnibillLabel>(Obj("Price_" + (i + 1), prices), l => { l.PurchaseId = packs[i]; l.LabelPrice = Label(b, "Price"); });
        }

        // Bless packs: five buttons, each calling Crystal.BuySome with its BuysEnum; there are no
        // price labels here.
        var blessPacks = InfoPanel("Panel_BuyBless");
        Opener("Open_BuyBless", blessPacks);
        var blessBuys = new[] { BuysEnum.buy_bless_5, BuysEnum.buy_bless_15, BuysEnum.buy_bless_38, BuysEnum.buy_bless_110, BuysEnum.buy_bless_280 };
        for (int i = 0; i < blessBuys.Length; i++) Button(blessPacks, "BuyBless_" + (i + 1), Crystal, "BuySome", blessBuys[i]);

        var exit = InfoPanel("Panel_Exit");
        // Control keeps the exit opener as ExitButton.
        var exitButton = Opener("ExitButton", exit);
        CC.ExitButton = exitButton.gameObject;
        Label(exit, "Text", "exitAsk");
        // Exit_Yes calls Exit on Game_Statistic.
        Button(exit, "Exit_Yes", GS, "Exit");

        // This panel is hidden but has no ControlPanel; its three buttons call Link methods.
        var otziv = Hidden(Obj("Panel_info_otziv", Root));
        GS.Panel_info_otziv = otziv;
        GS.Text_otziv = Label(otziv, "Text");
        // Link sits on UI Root itself and also serves the two VK buttons below.
        var link = Root.AddComponent<Link>();
        GS.Otziv_Now = Button(otziv, "Otziv_Now", link, "Otziv_now");
        GS.Otziv_Later = Button(otziv, "Otziv_Later", link, "Otziv_not_now");
        GS.Otziv_Never = Button(otziv, "Otziv_Never", link, "Otziv_never");
        // Called during the build, while UI Root is still inactive.
        GS.OtzivColliderDisable();
        Button(Root, "VK_Group", link, "VK_Group");
        Button(Root, "VK_Author", link, "VK_Author");
    }

    /// <summary>
    /// Like the panel in MakeTab, but typed and grouped: T picks the panel class, group goes to
    /// GroupID, and the content object is created hidden.
    /// </summary>
    T Panel<T>(string panelName, int group = 0) where T : SimplePanel
    {
        var go = Obj("Panel_" + panelName, Root);
        var panel = go.AddComponent<T>();
        panel.Panel = panelName;
        panel.GroupID = group;
        panel.Content = Hidden(Obj("Content", go));
        panels.Add(panel);
        return panel;
    }

    /// <summary>A part of a SimplePanel's content: shown with it when the panel is activated.</summary>
    static GameObject Part(SimplePanel panel, string name) { return Obj(name, panel.Content); }

    /// <summary>
    /// Every menu button made here opens its panel by name, as a pop-up, in the given group.
    /// </summary>
    static UIMenuButton Menu(GameObject parent, string name, string panel, int group = 0)
    {
        var go = Clickable(parent, name);
        var m = go.AddComponent<UIMenuButton>();
        m.ActivePanel = panel;
        m.openAsPopUp = true;
        m.gId = group;
        return m;
    }

    /// <summary>
    /// The close button sits inside the panel's content, so it shows only with the panel. Its name
    /// follows the panel, for example Quest_Close.
    /// </summary>
    GameObject CloseButton(SimplePanel panel)
    {
        var close = Part(panel, panel.Panel + "_Close");
        close.AddComponent<Collider>();
        close.AddComponent<UIButton>().onClick.Add(new EventDelegate(panel, "DeactivateThis"));
        return close;
    }

    void BuildSimplePanels()
    {
        // Menu holds the buttons that open panels by name, plus the purchase marks below.
        var menu = Obj("Menu", Root);

        // The group comes from DisplayLayers.PopUp cast to int; FixiAnimation below uses group 2
        // directly.
        var ads = Panel<UIPanelAdsHelp>("AdsCollect", (int)DisplayLayers.PopUp);
        ads.collect = true;
        ads.GoldLabel = Label(Part(ads, "Gold"), "Text");
        // Collect only closes the panel through DeactivateThis.
        var collect = Part(ads, "AdsCollect_Collect");
        collect.AddComponent<Collider>();
        collect.AddComponent<UIButton>().onClick.Add(new EventDelegate(ads, "DeactivateThis"));

        // Two characters with weights 1 and 2 in WeigthSimplePomo, in the same order as
        // SimplePromo.
        var fixi = Panel<UIPanelFixiCharacters>("FixiAnimation", 2);
        fixi.gs = GS;
        fixi.SimplePromo = new List<AnimationSprites>();
        fixi.WeigthSimplePomo = new List<int> { 1, 2 };
        for (int i = 1; i <= 2; i++)
        {
            var character = Part(fixi, "Character_" + i);
            var sprite = Obj("Sprite", character).AddComponent<SpriteRenderer>();
            fixi.SimplePromo.Add(With<AnimationSprites>(character, a =>
            {
                a.UnitySprite = sprite;
                a.UIFC = fixi;
                // Each character has one manual animation of two sprites, c1_1 and c1_2 for
                // character 1, repeated 3 times.
                a.ManAnimations = new List<AnimationSprites.ManualAnimation>
                {
                    new AnimationSprites.ManualAnimation { SpriteList = new List<Sprite> { new Sprite { name = "c" + i + "_1" }, new Sprite { name = "c" + i + "_2" } }, RepeatCount = 3 }
                };
            }));
        }

        var helper = Panel<UIPanelInfinityPomogator>("InfinityPomogator");
        helper.BuyID = BuysEnum.buy_infinityPomogator;
        helper.ButtonBuy = Part(helper, "Helper_Buy");
        helper.ButtonBuy.AddComponent<Collider>();
        // Helper_Buy buys buy_infinityPomogator through Crystal, while Helper_Activate opens
        // FixiAnimation in group 2.
        helper.ButtonBuy.AddComponent<UIButton>().onClick.Add(new EventDelegate(Crystal, "BuySome", BuysEnum.buy_infinityPomogator));
        helper.ButtonActivate = Part(helper, "Helper_Activate");
        helper.ButtonActivate.AddComponent<Collider>();
        var activate = helper.ButtonActivate.AddComponent<UIMenuButton>();
        activate.ActivePanel = "FixiAnimation";
        activate.gId = 2;
        helper.TextBuyAdd = Label(Part(helper, "TextBuy"), "Text", "helperBuy").gameObject;
        helper.TextDescAdd = Label(Part(helper, "TextDesc"), "Text", "helperDesc").gameObject;
        helper.IsActivated = Label(Part(helper, "Activated"), "Text", "helperActive");
        CloseButton(helper);
        Menu(menu, "Menu_Helper", "InfinityPomogator");

        var master = Panel<UIPanelFixiMaster>("FixiMaster");
        Label(Part(master, "Text"), "Text", "masterDesc");
        var masterBuy = Part(master, "Master_Buy");
        masterBuy.AddComponent<Collider>();
        masterBuy.AddComponent<UIButton>().onClick.Add(new EventDelegate(Crystal, "BuySome", BuysEnum.buy_fixiMaster));
        CloseButton(master);
        // Only the master menu button has Togller set.
        Menu(menu, "Menu_Master", "FixiMaster").Togller = true;

        // The lost combo, offline reward, ads and tutorial panels use the pop-up group. The others
        // keep the default 0, except FixiAnimation.
        var combo = Panel<UIPanelLostCombo>("ComboLost", (int)DisplayLayers.PopUp);
        combo.ComboLostLabel = Label(Part(combo, "Lost"), "Text");
        CloseButton(combo);

        var offline = Panel<UIPanelOfflineReward>("OfflineReward", (int)DisplayLayers.PopUp);
        offline.RepairCount = Label(Part(offline, "Repairs"), "Text");
        offline.WorkCount = Label(Part(offline, "Work"), "Text");
        // MasterBonus holds a localized label of its own; NoMaster has none.
        offline.HaveMasterFixi = Part(offline, "MasterBonus");
        Label(offline.HaveMasterFixi, "Text", "masterBonus");
        offline.NotHaveMasterFixi = Part(offline, "NoMaster");
        offline.MasterFixiBoxLabel = Label(Part(offline, "MasterAfter"), "Text");
        CloseButton(offline);

        var promo = Panel<UIPanelPromo>("Promo");
        // ServerPromo lives on its own object under UI Root, outside the promo content, so it
        // stays active while the content is hidden.
        promo.sp = Obj("ServerPromo", Root).AddComponent<ServerPromo>();
        promo.Input = Part(promo, "Promo_Input");
        promo.InputField = promo.Input.AddComponent<UIInput>();
        // The type command can replace this text only while the content is shown, because it looks
        // for an active object.
        promo.InputField.value = "0000-0000-00000000";
        promo.SendButton = Part(promo, "Promo_Send");
        promo.SendButton.AddComponent<Collider>();
        promo.SendButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(promo, "SendCode"));
        promo.Reward = Part(promo, "Reward");
        promo.GridForRewards = Add<UIGrid>(promo.Reward, "Grid");
        // The three reward rows start hidden inside Reward.
        promo.AddGold = Hidden(Obj("AddGold", promo.Reward));
        promo.GoldLabel = Label(promo.AddGold, "Text");
        promo.AddCrystal = Hidden(Obj("AddCrystal", promo.Reward));
        promo.CrystalLabel = Label(promo.AddCrystal, "Text");
        promo.AddBless = Hidden(Obj("AddBless", promo.Reward));
        promo.BlessLabel = Label(promo.AddBless, "Text");
        CloseButton(promo);
        Menu(menu, "Menu_Promo", "Promo");

        var quest = Panel<UIPanelQuest>("Quest");
        quest.TitleQuest = Label(Part(quest, "Title"), "Text");
        quest.DescriptionQuest = Label(Part(quest, "Description"), "Text");
        quest.RewardCount = Label(Part(quest, "Reward"), "Text");
        // The quest panel keeps its close button; its reward button is wired in BuildQuests.
        quest.CloseButton = CloseButton(quest);
        quest.RewardLabel = Part(quest, "RewardLabel");
        quest.RewardButton = Part(quest, "Quest_Reward");
        // Passed to BuildQuests as the object the reward part sends its click to.
        var menuQuest = Menu(menu, "Menu_Quest", "Quest").gameObject;

        var tutor = Panel<UIPanelTutorPopups>("TutorPopups", (int)DisplayLayers.PopUp);
        tutor.TitlePopUp = Label(Part(tutor, "Title"), "Text");
        tutor.TextPopUpp = Label(Part(tutor, "Body"), "Text");
        CloseButton(tutor);
        Menu(menu, "Menu_Tutor", "TutorPopups");

        var features = Panel<BuyFeaturesPanel>("BuyFeatures");
        features.BuyMultipack = Part(features, "Buy_MultiPack");
        features.BuyComboSubscription = Part(features, "Buy_ComboSubscript");
        features.BuyComboForever = Part(features, "Buy_ComboForever");
        features.BuyMultipackIsDone = Part(features, "MultiPack_Done");
        features.BuyComboSubscriptIsDone = Part(features, "ComboSubscript_Done");
        features.BuyComboForeverIsDone = Part(features, "ComboForever_Done");
        // Each feature button calls its Crystal method with no argument.
        foreach (var (go, method) in new[] { (features.BuyMultipack, "MakePurchaseMultiPack"), (features.BuyComboSubscription, "StartPurchaseSubscript"), (features.BuyComboForever, "StartPurchaseForeverCombo") })
        {
            go.AddComponent<Collider>();
            go.AddComponent<UIButton>().onClick.Add(new EventDelegate(Crystal, method));
        }
        CloseButton(features);
        Menu(menu, "Menu_BuyFeatures", "BuyFeatures");

        var crystalPacks = Panel<UIPanelBuyCrystal>("BuyCrystal");
        var blessPacks = Panel<UIPanelBuyBless>("BuyBless");
        // Both pack panels get the same layout: five packs, each with a FirstBuy child and two
        // Count labels, for example BuyCrystal_Pack_2.
        foreach (SimplePanel p in new SimplePanel[] { crystalPacks, blessPacks })
        {
            var first = new List<GameObject>();
            var firstPrice = new List<UILabel>();
            var price = new List<UILabel>();
            for (int i = 1; i <= 5; i++)
            {
                var pack = Part(p, p.Panel + "_Pack_" + i);
                var bonus = Obj("FirstBuy", pack);
                first.Add(bonus);
                firstPrice.Add(Label(bonus, "Count"));
                // price holds the Count label directly on the pack, while firstPrice holds the one
                // inside FirstBuy.
                price.Add(Label(pack, "Count"));
            }
            var title = Part(p, "FirstBuyTitle");
            // The two panel types are separate classes, so their fields are set one by one through
            // pattern matching.
            if (p is UIPanelBuyCrystal c)
            {
                c.FirstBuyObjects = first; c.FirstPrice = firstPrice; c.DefaultPrice = price; c.TitileCrystal = title;
            }
            else if (p is UIPanelBuyBless b)
            {
                b.FirstBuyObjects = first; b.FirstPrice = firstPrice; b.DefaultPrice = price; b.TitileCrystal = title;
            }
            CloseButton(p);
            // The menu button's name is Menu_ plus the panel name, for example Menu_BuyBless.
            Menu(menu, "Menu_" + p.Panel, p.Panel);
        }

        Crystal.IconMultiBuy = Obj("IconMultiBuy", menu);
        // Both repeat-buy blocks start hidden under Menu.
        Crystal.BlockRepeatBuy = Hidden(Obj("BlockRepeatBuy", menu));
        Crystal.BlockRepeatBuyBless = Hidden(Obj("BlockRepeatBuyBless", menu));
        // Bought and NotBought are children of the marker and are handed to the hide script for
        // buy_multi_pack.
        With<UIUnibillHideIfBuyed>(Obj("MultiPackMark", menu), h =>
        {
            h.BuyID = BuysEnum.buy_multi_pack;
            h.ObjToHide = Obj("Bought", h.gameObject);
            h.ObjToRevie = Obj("NotBought", h.gameObject);
        });

        // BuildQuests needs the quest panel's reward part and its menu button, so it runs last.
        BuildQuests(quest.RewardButton, menuQuest);
    }

    /// <summary>
    /// Quest markers of each kind, on the first quests of the chain. The quest panel's reward
    /// button is a quest part of every final stage: it pays there and opens the panel anew.
    /// </summary>
    void BuildQuests(GameObject reward, GameObject menuQuest)
    {
        // Quest markers sit under their own Quests object on UI Root.
        var quests = Obj("Quests", Root);
        var finals = new List<UIQuestPart.QuestItem>();
        // Each marker gets a collider, one QuestItem for its quest and stage, and a localized
        // Marker view; final stages are also copied into finals.
        T Quest<T>(string name, int quest, int stage, bool final = false) where T : UIQuestPart
        {
            if (final) finals.Add(new UIQuestPart.QuestItem { ActivateQuestNum = quest, ActivateQuestStage = stage, isFinalPart = true });
            var go = Obj(name, quests);
            go.AddComponent<Collider>();
            var part = go.AddComponent<T>();
            // isFinalPart on the marker's own item matches final.
            part.Quests = new List<UIQuestPart.QuestItem> { new UIQuestPart.QuestItem { ActivateQuestNum = quest, ActivateQuestStage = stage, isFinalPart = final } };
            part.view = Obj("Marker", go);
            Label(part.view, "Text", "questMarker");
            return part;
        }
        // The chains: quests 0, 1, 2 and 5 end at stage 2, and quests 4, 20 and 3 end at stage 1.
        // Quest 10 has only stage 0 and no final.
        Quest<UIQuestPart>("Quest_0_Start", 0, 0);
        Quest<UIQuestNeedMoney>("Quest_0_Money", 0, 1).NeedMoney = 5;
        Quest<UIQuestPart>("Quest_0_Done", 0, 2, true);
        Quest<UIQuestPart>("Quest_1_Start", 1, 0);
        var level = Quest<UIQuestNeedLevel>("Quest_1_Level", 1, 1);
        level.Unit = Units[0];
        level.LevelNeeded = 1;
        Quest<UIQuestPart>("Quest_1_Done", 1, 2, true);
        Quest<UIQuestPart>("Quest_2_Start", 2, 0);
        Quest<UIQuestCombo>("Quest_2_Combo", 2, 1).ComoboNeeded = 20;
        Quest<UIQuestPart>("Quest_2_Done", 2, 2, true);
        Quest<UIQuestPart>("Quest_4_Start", 4, 0);
        Quest<UIQuestLocation>("Quest_4_Boss", 4, 1, true).SpecificLocation = new List<int> { 5 };
        Quest<UIQuestPart>("Quest_20_Start", 20, 0);
        Quest<UIQuestBoss>("Quest_20_Boss", 20, 1, true);
        Quest<UIQuestPart>("Quest_3_Start", 3, 0);
        // The video quest sends its click to the Video button from BuildTop.
        Quest<UIQuestAds>("Quest_3_Video", 3, 1, true).ObjSendClick = videoButton;
        Quest<UIQuestPart>("Quest_5_Start", 5, 0);
        Quest<UIQuestSimpleWait>("Quest_5_Wait", 5, 1).timeWait = 30;
        Quest<UIQuestCrystalNeed>("Quest_5_Crystals", 5, 2, true).NeededCrystal = 1;
        Quest<UIQestNewWorldLock>("Quest_10_NewWorld", 10, 0);
        reward.AddComponent<Collider>();
        // By now finals holds seven items, one per chain that has a final stage, so the reward
        // part answers every one of them.
        With<UIQuestPart>(reward, p => { p.Quests = finals; p.view = Obj("View", reward); p.ObjSendClick = menuQuest; });
    }

    void BuildSettingsAndLinks()
    {
        // Four settings, numbered 1 to 4 and paired by index with methods and names; for example,
        // Settings_Critical gets number 3 and calls CriticalSwitch.
        var settings = Obj("Settings", Root);
        string[] methods = { "MonsterSwitch", "PurchaseSwitch", "CriticalSwitch", "GoldTextSwitch" };
        string[] names = { "Monster", "Purchase", "Critical", "GoldText" };
        for (int i = 0; i < 4; i++)
        {
            var go = Clickable(settings, "Settings_" + names[i]);
            var setting = go.AddComponent<Settings>();
            setting.number = i + 1;
            // Each switch label is localized with the key On.
            setting.Text_switch = Label(go, "Text", "On");
            setting.uis = Add<UISprite>(go, "Sprite");
            go.AddComponent<UIButton>().onClick.Add(new EventDelegate(setting, methods[i]));
        }
        // The two language buttons call Rus_Language and Eng_Language on one shared
        // LanguageSelect.
        var language = Obj("Language", settings);
        var select = language.AddComponent<LanguageSelect>();
        Button(language, "Lang_Rus", select, "Rus_Language");
        Button(language, "Lang_Eng", select, "Eng_Language");
    }

    void BuildSmallBehaviours()
    {
        // Single-purpose scripts with little or no wiring, grouped under Misc.
        var misc = Obj("Misc", Root);
        Add<FPS>(misc, "FPS");
        Add<FpsTest>(misc, "FpsTest");
        Add<EndlessCorotune>(misc, "EndlessCorotune");
        Add<StartClose>(misc, "Splash");
        // AllChars starts as an empty list.
        Add<ChangeAtlasesLinks>(misc, "AtlasLinks").AllChars = new List<AnimationSprites>();
        With<testLoc>(Obj("TestLoc", misc), t => { t.someL = Label(t.gameObject, "Text"); t.someNum = 5; });
        With<UILabelDamageType>(Obj("DamageType", misc), d =>
        {
            d.LevelCliclDamage = new List<int> { 1 };
            d.Label = Label(d.gameObject, "Text");
            d.key1 = "damageTap";
            d.key2 = "damageDps";
        });
        // Android is the only listed platform.
        With<UISwitcherPlatform>(Obj("AndroidOnly", misc), p => p.ListPlatforms = new List<RuntimePlatform> { RuntimePlatform.Android });
    }
}
