using UnityEngine;

/// <summary>
/// The x1/x10/x100 button of the talent panel: its click cycles TalantBuy.CountToBuy and shows
/// the count and the price of that many levels of the selected talent.
/// </summary>
public class UIButtonChangeXBuys : MonoBehaviour
{
    public UILabel CountLabel;
    public UILabel CostLabel;

    void Start()
    {
        UpdateView();
    }

    void OnClick()
    {
        if (TalantBuy.CountToBuy == 1)
        {
            TalantBuy.CountToBuy = 10;
        }
        else if (TalantBuy.CountToBuy == 10)
        {
            TalantBuy.CountToBuy = 100;
        }
        else
        {
            TalantBuy.CountToBuy = 1;
        }
        UpdateView();
    }

    public void UpdateView()
    {
        CountLabel.text = "x" + TalantBuy.CountToBuy;
        if (TalantBuy.Father == null)
        {
            CostLabel.text = string.Empty;
            return;
        }
        TalantBuy.Father.CheckCost(TalantBuy.CountToBuy);
        CostLabel.text = DoubleToText.CheckNumber(TalantBuy.Father.TotalCost);
    }
}
