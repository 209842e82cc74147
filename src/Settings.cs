/*
 * Drives one on/off toggle on a settings screen, and `number` picks which one: 1 to 4 map to the
 * Switch_Monster, Switch_Purchase, Switch_Critical and Switch_GoldText flags. Each flag is a
 * static field shared by every Settings instance, and every flip saves it to ObscuredPrefs. Each
 * toggle method inverts its flag, saves it, and then sets the label's localization key and text
 * and the sprite color, white for On and gray for Off.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Settings : MonoBehaviour {

	public ObscuredInt number;
	public static ObscuredBool Switch_Monster;
	public static ObscuredBool Switch_Purchase;
	public static ObscuredBool Switch_Critical;
	public static ObscuredBool Switch_GoldText;
	public UILabel Text_switch;
	public UISprite uis;


	/// <summary>
	/// The toggle runs twice so the loaded value comes back and the label and sprite are forced to
	/// match it. For example, a stored false becomes true and then false again, ending on Off with
	/// a gray sprite. A number outside 1 to 4 leaves the UI untouched.
	/// </summary>
	void Awake () {
		if(number == 1) {
			// A missing preference defaults to true, so a fresh install shows On.
			Switch_Monster = ObscuredPrefs.GetBool("Switch_Monster",true);
			MonsterSwitch();
			MonsterSwitch();
		}
		else if(number == 2) {
			Switch_Purchase = ObscuredPrefs.GetBool("Switch_Purchase",true);
			PurchaseSwitch();
			PurchaseSwitch();
		}
		else if(number == 3) {
			Switch_Critical = ObscuredPrefs.GetBool("Switch_Critical",true);
			CriticalSwitch();
			CriticalSwitch();
		}
		else if(number == 4) {
			Switch_GoldText = ObscuredPrefs.GetBool("Switch_GoldText",true);
			GoldTextSwitch();
			GoldTextSwitch();
		}
	}

	/// <summary>
	/// Both branches set the UILocalize key as well as the text, so the label keeps the matching
	/// word when UILocalize refreshes it.
	/// </summary>
	public void MonsterSwitch () {
		if(!Switch_Monster) {
			Switch_Monster = true;
			ObscuredPrefs.SetBool("Switch_Monster",true);
			Text_switch.GetComponent<UILocalize>().key = "On";
			Text_switch.text = Localization.Get("On");
			uis.color = Color.white;
		}
		else {
			Switch_Monster = false;
			ObscuredPrefs.SetBool("Switch_Monster",false);
			Text_switch.GetComponent<UILocalize>().key = "Off";
			Text_switch.text = Localization.Get("Off");
			uis.color = Color.gray;
		}
	}

	public void PurchaseSwitch () {
		if(!Switch_Purchase) {
			Switch_Purchase = true;
			ObscuredPrefs.SetBool("Switch_Purchase",true);
			Text_switch.GetComponent<UILocalize>().key = "On";
			Text_switch.text = Localization.Get("On");
			uis.color = Color.white;
		}
		else {
			Switch_Purchase = false;
			ObscuredPrefs.SetBool("Switch_Purchase",false);
			Text_switch.GetComponent<UILocalize>().key = "Off";
			Text_switch.text = Localization.Get("Off");
			uis.color = Color.gray;
		}
	}

	public void CriticalSwitch () {
		if(!Switch_Critical) {
			Switch_Critical = true;
			ObscuredPrefs.SetBool("Switch_Critical",true);
			Text_switch.GetComponent<UILocalize>().key = "On";
			Text_switch.text = Localization.Get("On");
			uis.color = Color.white;
		}
		else {
			Switch_Critical = false;
			ObscuredPrefs.SetBool("Switch_Critical",false);
			Text_switch.GetComponent<UILocalize>().key = "Off";
			Text_switch.text = Localization.Get("Off");
			uis.color = Color.gray;
		}
	}

	public void GoldTextSwitch () {
		if(!Switch_GoldText) {
			Switch_GoldText = true;
			ObscuredPrefs.SetBool("Switch_GoldText",true);
			Text_switch.GetComponent<UILocalize>().key = "On";
			Text_switch.text = Localization.Get("On");
			uis.color = Color.white;
		}
		else {
			Switch_GoldText = false;
			ObscuredPrefs.SetBool("Switch_GoldText",false);
			Text_switch.GetComponent<UILocalize>().key = "Off";
			Text_switch.text = Localization.Get("Off");
			uis.color = Color.gray;
		}
	}
}
