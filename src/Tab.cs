/*
 * A tab button that opens its panel and marks the other tabs closed; only the object named Tab_1
 * opens itself at start.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Tab : MonoBehaviour {

	public GameObject Inside,Inside_2;
	public GameObject Open,Close;
	public GameObject[] OtherTab;
	public bool tabIsOpen;
	public string PanelName;
	public Vector3 OpenPosition_Inside,OpenPosition_Inside2;
	private Vector3 AwayPosition = new Vector3(-1500f, 190f, 0f);


	void Start () {
		if(name == "Tab_1") {
			PressTab ();
		}
	}

	public void PressTab () {
		// Pressing an open tab does nothing. Other active tabs get their Open/Close objects
		// swapped and their flag cleared, but their Inside objects stay as they are.
		if(!tabIsOpen) {
			NGUITools.SetActive(Inside, true);
			NGUITools.SetActive(Open, true);
			NGUITools.SetActive(Close, false);
			tabIsOpen = true;
			PanelManager.instance.ActivatePanel(PanelName, false);
			foreach(GameObject s in OtherTab) {
				if(s.activeSelf) {
					Tab tab = s.GetComponent<Tab>();
					NGUITools.SetActive(tab.Open,false);
					NGUITools.SetActive(tab.Close,true);
					tab.tabIsOpen = false;
				}
			}
		}
    }
}
