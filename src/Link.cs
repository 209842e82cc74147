/*
 * Holds button handlers that open external pages and answer the review prompt. Each of the three
 * prompt answers hides Panel_info_otziv by moving it to (2000, 2000), clearing
 * Game_Statistic.OpenPanel and deactivating the panel.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Link : MonoBehaviour {
	public void OpenURL_SpeedClicker () {
	}
	
	public void VK_Group () {
		Application.OpenURL ("https://www.facebook.com/examplestudiogames");
	}
	
	public void VK_Author () {
		Application.OpenURL ("http://vk.com/exampledev");
	}

	public void Otziv_now () {
		Application.OpenURL ("market://details?id=com.example.Fixiclicker");
		Game_Statistic.Timer_Otziv = 0;
		// Stores 0 under "Otziv", the same value Otziv_never writes. Otziv_not_now writes nothing
		// to prefs.
		ObscuredPrefs.SetInt ("Otziv", 0);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Panel_info_otziv.transform.position = new Vector3 (2000, 2000, 0);
		Game_Statistic.OpenPanel = null;
		NGUITools.SetActive (Game_Statistic.Camera.GetComponent<Game_Statistic>().Panel_info_otziv, false);
	}
	
	public void Otziv_not_now () {
		Game_Statistic.Camera.GetComponent<Game_Statistic>().OtzivColliderDisable();
		// Sets the delay to 12 * 60 * 60 = 43200 and sets Timer_Otziv to 1, where the other two
		// answers set it to 0.
		Game_Statistic.Time_otziv = 12 * 60f * 60f;
		Game_Statistic.Timer_Otziv = 1;
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Panel_info_otziv.transform.position = new Vector3 (2000, 2000, 0);
		Game_Statistic.OpenPanel = null;
		NGUITools.SetActive (Game_Statistic.Camera.GetComponent<Game_Statistic>().Panel_info_otziv, false);
	}
	
	public void Otziv_never () {
		Game_Statistic.Timer_Otziv = 0;
		ObscuredPrefs.SetInt ("Otziv", 0);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Panel_info_otziv.transform.position = new Vector3 (2000, 2000, 0);
		Game_Statistic.OpenPanel = null;
		NGUITools.SetActive (Game_Statistic.Camera.GetComponent<Game_Statistic>().Panel_info_otziv, false);
	}
}
