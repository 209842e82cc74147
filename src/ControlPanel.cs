/*
 * Opens and closes one UI panel and keeps shared game state in step with it. OpenPanel lowers the
 * particle camera, records the panel as Game_Statistic.OpenPanel and fills labels chosen by the
 * panel's name. ClosePanel restores the camera depth and money sorting, then parks this object
 * off-screen. Awake must run first, because both methods use the two cameras it finds by tag.
 * ClosePanel reads the panel recorded by an earlier OpenPanel, so it relies on that field being
 * set.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ControlPanel : MonoBehaviour
{
    public Camera ParticleCamera;
    public Camera BlessCamera;
    /// <summary>
    /// Local position this object is moved to when closed.
    /// </summary>
    Vector3 ClosePosition = new Vector3(1660f, 900f, 0);
    public GameObject Panel;
    public GameObject Panel_after_resetBless;
    public GameObject Info_Restart_Text;
    public GameObject Cannot_Restart_Text;
    public UILabel Text_CrystalSoul;
    public UILabel Text_id;
    public UILabel UnusedBless;
    public UILabel Text_Buy;
    public UILabel Text_Accept_Restart;
    public UILabel Text_Cost_1, Text_Cost_2, Text_Cost_3, Text_Cost_4, Text_Cost_5, Text_Cost_11, Text_Cost_12, Text_Cost_13, Text_Cost_14, Text_Cost_15;
    public GameObject Father, Check, BuyInfo;

    void Awake()
    {
        // Both tagged objects must exist when Awake runs; otherwise FindGameObjectWithTag returns
        // null and the .camera access fails.
        ParticleCamera = GameObject.FindGameObjectWithTag("CameraParticle").camera;
        BlessCamera = GameObject.FindGameObjectWithTag("CameraBless").camera;
    }

    public void OpenPanel()
    {
        // Depth -1 draws the particle camera before the others while a panel is open; ClosePanel
        // sets it back to 1.
        ParticleCamera.depth = -1;
        NGUITools.SetActive(Panel, true);
        Game_Statistic.OpenPanel = Panel;
        // Every panel except the bless-reset one hides money by dropping the money objects'
        // sorting order to 0; ClosePanel raises it back to 5.
        if (Panel.name != "Panel_Info_Bless_Reset")
        {
            Game_Statistic.HideMoney = true;
            foreach (GameObject p in GameObject.FindGameObjectsWithTag("Money"))
            {
                p.renderer.sortingOrder = 0;
            }
        }
        else
        {
            Game_Statistic.Camera.GetComponent<Game_Statistic>().CheckTextBlessCost();
            // The reset panel acts on the unit held by this object's BlessIcon, so a BlessIcon
            // component must be present here.
            Game_Statistic.UnitForResetBless = GetComponent<BlessIcon>().Father;
            if (Game_Statistic.UnitForResetBless == null)
                Debug.Log("AAAA11");
        }
        Panel.transform.localPosition = Vector3.zero;
        if (Panel.name == "Panel_Info_Restart")
        {
			Text_CrystalSoul.text = string.Format(Localization.Get("getStars"), DoubleToText.CheckNumber(Game_Statistic.Earned_Crystal));
			if (!Game_Statistic.CanRestart)
                Text_Accept_Restart.color = Color.red;
            else
                Text_Accept_Restart.color = Color.white;
        }
        else if (Panel.name == "Panel_Info_About")
        {
            Text_id.text = "id: " + Flurry.id_flurry;
        }
        else if (Panel.name == "Panel_Info_Bless")
        {
            BlessCamera.enabled = true;
            if (Game_Statistic.Free_Bless > 0)
            {
                Text_Buy.color = Color.green;
            }
            else
            {
                Text_Buy.color = Color.red;
            }
            int freeBless = Game_Statistic.Free_Bless;
            // The format "{0:#,###0}" groups thousands and keeps at least one digit, e.g. 12345
            // shows as 12,345 and 0 shows as 0.
            UnusedBless.text = string.Empty + string.Format("{0:#,###0}", freeBless);
        }
        else if (Panel.name == "Panel_BuyCrystal")
        {
            Game_Statistic.Camera.GetComponent<Game_Statistic>().CheckCrystalBuyText();
        }
        else if (Panel.name == "Panel_BuyBless")
        {
            Game_Statistic.Camera.GetComponent<Game_Statistic>().CheckCrystalBuyText();
        }
    }

    public void ClosePanel()
    {
        ParticleCamera.depth = 1;
        if (Game_Statistic.OpenPanel.name == "Panel_Info_Bless")
        {
            BlessCamera.enabled = false;
        }
        // Closing the bless-reset or bless-buy panel leaves money hidden and hands OpenPanel to
        // Panel_after_resetBless, so the panel underneath counts as open again. Closing any other
        // panel clears OpenPanel.
        if (Game_Statistic.OpenPanel.name != "Panel_Info_Bless_Reset" && Game_Statistic.OpenPanel.name != "Panel_BuyBless")
        {
            Game_Statistic.HideMoney = false;
            foreach (GameObject p in GameObject.FindGameObjectsWithTag("Money"))
            {
                p.renderer.sortingOrder = 5;
            }
            Game_Statistic.OpenPanel = null;

        }
        else
        {
            Game_Statistic.OpenPanel = Panel_after_resetBless;
        }
        // This moves and deactivates the object carrying this component, while OpenPanel acts on
        // the Panel field.
        gameObject.transform.localPosition = ClosePosition;
        NGUITools.SetActive(gameObject, false);
    }
}
