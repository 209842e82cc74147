/*
 * On scene start, keeps the screen from sleeping. Only on the first run it picks Russian or
 * English from the device language and records that a choice was made.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoadLevel : MonoBehaviour {

	public AdsNames AdName = AdsNames.AdmobFullScreenStart;
	
	void Start () {
		Go ();
	}
	
	public void Go () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Game_Statistic.LanguageSelected = ObscuredPrefs.GetBool("Language_Selected", false);
		if (Game_Statistic.LanguageSelected == false){
			if (Application.systemLanguage.ToString() == "Russian"){Localization.language = "Russian";}
			else {Localization.language = "English";}
			ObscuredPrefs.SetBool("Language_Selected", true);
		}
	}
}
