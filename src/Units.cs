using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One unit of the roster (tag "Units"). Unit 1 is the tap damage, which Game_Statistic
/// computes from its Dps and Level; the others deal damage per second. A level is bought with
/// gold and a bless is bought with a free bless; both are saved under the unit's number.
/// </summary>
public class Units : MonoBehaviour
{
    /// <summary>
    /// The number of the unit the player last acted on.
    /// </summary>
    public static int CurActiveUnit = 1;

    /// <summary>
    /// Percent of damage each bless level adds, before talent 8.
    /// </summary>
    public const float BlessPercent = 10f;

    public ObscuredInt Number;
    public ObscuredInt Level;
    public ObscuredInt BlessLevel;
    /// <summary>
    /// Damage per level, and the price of the first level.
    /// </summary>
    public ObscuredDouble Dps, BaseCost;
    public ObscuredDouble TotalUnitDps, Cost, UpgradeDps = 1f;
    /// <summary>
    /// Every 25 levels (Higher_level is the last such level reached) double the damage.
    /// </summary>
    public ObscuredFloat PercentLevelUpgradeDPS = 1f, Higher_level;
    public bool haveSkill;
    public bool NeedCheckHide = true, hide = true;
    public UILabel Text_Cost, TextUnit_Dps, Text_Level, Text_BlessLevel, Text_BlessPercent;
    public UISprite BlessIcon, Icon, Background;
    public Collider Bles_Coll;

    Game_Statistic GS;

    void Awake()
    {
        StartData();
    }

    /// <summary>
    /// Loads the saved state, computes the price and damage and shows them; a hidden unit is
    /// switched off until CheckHide finds it affordable.
    /// </summary>
    public void StartData()
    {
        GS = Game_Statistic.Camera.GetComponent<Game_Statistic>();
        Level = ObscuredPrefs.GetInt("Level_Unit_" + Number, 0);
        Higher_level = ObscuredPrefs.GetFloat("Higher_level_" + Number, 0f);
        UpgradeDps = ObscuredPrefs.GetDouble("UpgradeDps_" + Number, 1);
        NeedCheckHide = ObscuredPrefs.GetBool("NeedCheckHide_" + Number, true);
        hide = ObscuredPrefs.GetBool("hide_" + Number, true);
        BlessLevel = ObscuredPrefs.GetInt("BlessLevel_" + Number, 0);
        PercentLevelUpgradeDPS = Mathf.Pow(2, Higher_level / 25f);
        ShowLevel();
        if (BlessLevel > 0)
        {
            ChangeBlessView();
        }
        CheckDamage();
        GS.DpsCheck(gameObject);
        NGUITools.SetActive(gameObject, !hide);
    }

    void ShowLevel()
    {
        Cost = System.Math.Ceiling(BaseCost * System.Math.Pow(1.07, Level));
        Text_Cost.text = DoubleToText.CheckNumber(Cost * Game_Statistic.Talant_15_number);
        Text_Level.text = Level + " " + Localization.Get("Lvl");
    }

    /// <summary>
    /// The unit's buy button: pays Cost (with talent 15) in gold for one more level.
    /// </summary>
    public void BuyLevel()
    {
        CurActiveUnit = Number;
        double price = Cost * Game_Statistic.Talant_15_number;
        if (Game_Statistic.Gold < price)
        {
            Debug.Log("Not enough gold for unit " + Number);
            return;
        }
        Game_Statistic.Gold -= price;
        GS.CC.Text_Gold.text = DoubleToText.CheckNumber(Game_Statistic.Gold);
        Level++;
        Game_Statistic.BuyUnits++;
        ObscuredPrefs.SetInt("BuyUnits", Game_Statistic.BuyUnits);
        GS.Stat_BuyUnits.text = string.Format("{0:#,###0}", (int)Game_Statistic.BuyUnits);
        if (Level >= Higher_level + 25)
        {
            Higher_level += 25;
            PercentLevelUpgradeDPS = Mathf.Pow(2, Higher_level / 25f);
            ObscuredPrefs.SetFloat("Higher_level_" + Number, Higher_level);
        }
        ShowLevel();
        CheckDamage();
        GS.DpsCheck(gameObject);
        GS.CC.EffectBuy();
        ObscuredPrefs.SetInt("Level_Unit_" + Number, Level);
    }

    /// <summary>
    /// The unit's bless button: spends one free bless for one more bless level.
    /// </summary>
    public void Bless()
    {
        if (Number == 1 || Game_Statistic.Free_Bless <= 0)
        {
            return;
        }
        CurActiveUnit = Number;
        Game_Statistic.Free_Bless--;
        ObscuredPrefs.SetInt("Free_Bless", Game_Statistic.Free_Bless);
        BlessLevel++;
        ObscuredPrefs.SetInt("BlessLevel_" + Number, BlessLevel);
        if (Game_Statistic.Free_Bless == 0)
        {
            GS.Text_Buy_Bless.color = Color.red;
        }
        ChangeBlessView();
    }

    /// <summary>
    /// Shows the bless level and the damage it gives: the bless icon becomes clickable (to take
    /// a bless back), the sprites and background take the bless look. Game_Statistic.BackBless
    /// undoes the look at 0.
    /// </summary>
    public void ChangeBlessView()
    {
        Bles_Coll.enabled = true;
        BlessIcon.spriteName = Number + "_bless";
        Icon.spriteName = Number + "_bless";
        Text_BlessLevel.text = "" + BlessLevel;
        Background.color = Game_Statistic.BlessColorUnit;
        Background.MarkAsChanged();
        Text_BlessPercent.text = "+" + string.Format("{0:#,###0}", BlessLevel * (BlessPercent + Game_Statistic.Talant_8_number)) + "%";
        CheckDamage();
        GS.DpsCheck(gameObject);
    }

    /// <summary>
    /// Recomputes TotalUnitDps. Unit 1 adds nothing to the DPS: its damage is the tap damage.
    /// </summary>
    public void CheckDamage()
    {
        if (Number == 1)
        {
            TotalUnitDps = 0;
            return;
        }
        double bless = 1 + BlessLevel * (BlessPercent + Game_Statistic.Talant_8_number) / 100.0;
        TotalUnitDps = Dps * Level * UpgradeDps * PercentLevelUpgradeDPS * bless * Game_Statistic.Talant_12_number * Game_Statistic.Skill_2_Effect * Game_Statistic.Skill_6_Effect;
        TextUnit_Dps.text = string.Format(Localization.Get("top_menu_dps"), DoubleToText.CheckNumber(TotalUnitDps));
    }

    /// <summary>
    /// The unit's DPS; without the running skill 2 factor when withSkills is false.
    /// </summary>
    public double GetMyDPS(bool withSkills)
    {
        double dps = TotalUnitDps;
        if (!withSkills)
        {
            dps /= Game_Statistic.Skill_2_Effect;
        }
        return dps;
    }

    /// <summary>
    /// A hidden unit shows, for good, once its price can be paid.
    /// </summary>
    public void CheckHide()
    {
        if (!NeedCheckHide || !hide)
        {
            return;
        }
        if (Game_Statistic.Gold >= Cost * Game_Statistic.Talant_15_number)
        {
            hide = false;
            NeedCheckHide = false;
            ObscuredPrefs.SetBool("hide_" + Number, false);
            ObscuredPrefs.SetBool("NeedCheckHide_" + Number, false);
            NGUITools.SetActive(gameObject, true);
            GS.CC.GridUnitScroll.Reposition();
        }
    }
}
