/*
 * Redeems promo codes. SendCode passes the typed code to ServerPromo and hides the send button.
 * The server's JSON reply arrives through onGetPromoFromServer while the panel is enabled and
 * grants gold, crystals or free blesses for each recognised key. Each granted reward object is
 * moved into GridForRewards, so the grid lays out only what was received. On close the objects go
 * back under Reward hidden, so the next activation starts with only the input shown.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;
public class UIPanelPromo : SimplePanel
{

    public ServerPromo sp;
    public GameObject SendButton;
    public GameObject Input;
    public GameObject Reward;

    public UIGrid GridForRewards;
    public GameObject AddGold;
    public UILabel GoldLabel = null;
    public GameObject AddBless;
    public UILabel BlessLabel = null;
    public GameObject AddCrystal;
    public UILabel CrystalLabel = null;

    public UIInput InputField = null;
    public  override void CutsomActivate()
    {
        base.CutsomActivate();
        NGUITools.SetActive(Reward, false);
        NGUITools.SetActive(SendButton, true);
        NGUITools.SetActive(Input, true);
    }

    protected override void OnEnable(){
        base.OnEnable();
        ServerPromo.onGetPromoFromServer += OnGetPromoFromServer;
    }

    protected override void OnDisable(){
        base.OnDisable();
        ServerPromo.onGetPromoFromServer -= OnGetPromoFromServer;
    }

    public void SendCode()
    {
        // An empty field or that fixed all-zero code is not sent.
        if (InputField.value == "0000-0000-00000000" || InputField.value == string.Empty)
            return;
        sp.SendCodeToServer(InputField.value);
        // The button stays hidden until reactivation, while the input stays visible until a reply
        // arrives.
        NGUITools.SetActive(SendButton, false);
    }
    void OnGetPromoFromServer(string value)
    {
        Debug.Log("JSON value from server " + value);
        var N = JSON.Parse(value);
        // Unknown keys are skipped. Each known key reads its value with AsInt, so {"AddGold":500}
        // adds 500 gold.
        foreach(string item in N.Keys)
        {
            switch (item)
            {
                case "AddGold":
                    Game_Statistic.Gold += N[item].AsInt;
                    AddGold.transform.parent = GridForRewards.transform;
                    GoldLabel.text = string.Format(Localization.Get("PromoAddGold"), N[item].AsInt);
                    NGUITools.SetActive(AddGold, true);
                    break;

                case "AddCrystal":
                    Game_Statistic.Crystal += N[item].AsInt;
                    AddCrystal.transform.parent = GridForRewards.transform;
                    CrystalLabel.text = string.Format(Localization.Get("PromoAddCrystal"), N[item].AsInt);
                    NGUITools.SetActive(AddCrystal, true);
                    ObscuredPrefs.SetDouble("Crystal", Game_Statistic.Crystal);
                    break;

                case "AddBless":
                    Game_Statistic.Free_Bless += N[item].AsInt;
                    AddBless.transform.parent = GridForRewards.transform;
                    BlessLabel.text = string.Format(Localization.Get("PromoAddBless"), N[item].AsInt);
                    NGUITools.SetActive(AddBless, true);
                    ObscuredPrefs.SetInt("Free_Bless", Game_Statistic.Free_Bless);
                    break;
            }
        }
        // repositionNow makes the UIGrid lay out its new children on its next update.
        GridForRewards.repositionNow = true;
        NGUITools.SetActive(Reward, true);
        NGUITools.SetActive(SendButton, false);
        NGUITools.SetActive(Input, false);
        
    }


    public  override void CutsomDeActivate(){
        base.CutsomDeActivate();
        AddGold.transform.parent = Reward.transform;
        AddBless.transform.parent = Reward.transform;
        AddCrystal.transform.parent = Reward.transform;
        NGUITools.SetActive(AddGold, false);
        NGUITools.SetActive(AddBless, false); 
        NGUITools.SetActive(AddCrystal, false);
    }

}
