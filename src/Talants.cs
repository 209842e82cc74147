using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One talent of the talent tab. Clicking it selects it for TalantBuy. Level 0 is locked; the
/// first level costs the shared slot price, each later level the price of PriceOfLevel.
/// </summary>
public class Talants : MonoBehaviour
{
    public ObscuredInt Number;
    public ObscuredInt Level;
    /// <summary>
    /// 0 means no cap.
    /// </summary>
    public ObscuredInt MaximumLevel;
    public ObscuredDouble TotalCost;
    public UILabel Text_Open, Text_Level, Text_CurrentLevelPercent, Text_NextLevelPercent;
    public UISprite Talant_Sprite;
    public TalantBuy TalantPanel;
    Color Unactive = new Color(0.12f, 0.12f, 0.12f);

    void Start()
    {
        Level = ObscuredPrefs.GetInt("Talant_Lvl_" + Number, 0);
        // Talent 26 is open from the start: its default value is one level's worth.
        if (Number == 26 && Level == 0)
        {
            Level = 1;
        }
        if (Level > 0)
        {
            Talant_Sprite.color = Color.white;
            Text_Level.text = "" + Level;
        }
        else
        {
            Talant_Sprite.color = Unactive;
            Text_Level.text = string.Empty;
        }
        CheckCost(1);
    }

    void OnClick()
    {
        TalantBuy.Father = this;
        Text_Open.text = Level >= 1 ? Localization.Get("tal_upgrade") : DoubleToText.CheckNumber(Game_Statistic.Talant_Cost_Slot);
        TalantPanel.TalantActivate();
        TalantPanel.uibcx.UpdateView();
    }

    /// <summary>
    /// The crystals that leaving level `level` for the next one costs.
    /// </summary>
    static double PriceOfLevel(int level)
    {
        return level;
    }

    /// <summary>
    /// Sets TotalCost to the price of the next n levels; a locked talent starts with the slot price.
    /// </summary>
    public void CheckCost(int n)
    {
        double cost = 0;
        int from = Level;
        if (from == 0)
        {
            cost = Game_Statistic.Talant_Cost_Slot;
            from = 1;
            n--;
        }
        for (int i = 0; i < n; i++)
        {
            cost += PriceOfLevel(from + i);
        }
        TotalCost = cost;
    }

    /// <summary>
    /// What reaching `level` cost in all: the slot price (none for talent 26, open from the start)
    /// and the price of every level before it.
    /// </summary>
    public static double CheckCostStatic(int number, float slotPrice, int level)
    {
        double cost = number == 26 ? 0 : slotPrice;
        for (int i = 1; i < level; i++)
        {
            cost += PriceOfLevel(i);
        }
        return cost;
    }
}
