/*
 * Click handler that opens a panel through PanelManager, after optional gates: the component must
 * be enabled, an InCenter button must sit at the world origin, and a NeedPrefsInt button needs its
 * PlayerPrefs key set to 1.
 */
using UnityEngine;

public class UIMenuButton : MonoBehaviour {
	
    public string ActivePanel = string.Empty;
    public bool openAsPopUp = false;
    public bool InCenter    = false;
    public bool NeedPrefsInt = false;
    public string KeyPrefsInt = string.Empty;
    public int gId = 0;
    public bool isWork = true;
    public bool Togller = false;
    /// <summary>
    /// Static, so a Togller button setting it is seen by every panel that reads UIMenuButton.Togle.
    /// This class only ever sets it to true.
    /// </summary>
    public static bool Togle = false;
    public void OnClick()
    {
        if (!this.enabled)
            return;
        if (InCenter)
        {
            Vector3 self = new Vector3(transform.position.x, transform.position.y, 0);
            // The squared distance is compared against 0.01, which is a distance of 0.1 world
            // units. A button that is off centre ignores the click.
            if ((self - Vector3.zero).sqrMagnitude >= 0.01)
                return;
        }
        if (NeedPrefsInt)
        {
            if (PlayerPrefs.GetInt(KeyPrefsInt, 0) != 1)
                return;
        }
        if (isWork)
        {
            if (ActivePanel != string.Empty)
            {
                Debug.Log("ACTIVATE " + ActivePanel);
                if(Togller)
                    Togle = true;
                // A nonzero gId opens the panel in that group, and openAsPopUp is used only when
                // gId is 0.
                if(gId == 0)
                    PanelManager.instance.ActivatePanel(ActivePanel, openAsPopUp);
                else 
                    PanelManager.instance.ActivatePanel(ActivePanel, gId);

            }
        }
    }

}
