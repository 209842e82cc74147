/*
 * Shows the player's gold in a label, reformatted through DoubleToText.CheckNumber each time
 * Game_Statistic raises OnChangeGold while this component is enabled.
 */
using UnityEngine;

public class UIGold : MonoBehaviour {
    public UILabel UIL = null;

    void Awake()
    {
        // Falls back to a UILabel on the same object when none is assigned.
        if (UIL == null)
            UIL = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        Game_Statistic.OnChangeGold += OnChangeGold;
    }
    void OnDisable()
    {
        Game_Statistic.OnChangeGold -= OnChangeGold;
    }
    void OnChangeGold()
    {
        UIL.text = DoubleToText.CheckNumber(Game_Statistic.Gold);
    }


}
