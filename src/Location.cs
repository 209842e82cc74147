/*
 * Handles a tap on a location button. Depending on how NumberLoc compares with the current and
 * completed locations, it replays, unlocks or jumps to a location, then sets the kill target and
 * the boss timer. Every location divisible by 5 is a boss stage with one kill and a countdown;
 * other locations need Talant_14_number kills. Shared state lives in static Game_Statistic fields
 * and is saved through ObscuredPrefs. The Game_Statistic and Control components cached in Awake
 * must exist before ChangeLocation runs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Location : MonoBehaviour
{
	public ObscuredInt NumberLoc;

	public UILabel Text_Level;
	private Game_Statistic GS;
	private Control CTR;

	void Awake ()
	{
		GS = Game_Statistic.Camera.GetComponent<Game_Statistic> ();
		CTR = Game_Statistic.Camera.GetComponent<Control> ();
	}

	public void ChangeLocation ()
	{
		Game_Statistic.CanCreateTreasure = false;
		if (NumberLoc == Game_Statistic.CurrentLocation) {
			if (Game_Statistic.CurrentLocation % 5 == 0) {
				Game_Statistic.NeedMonsterKill = 1;
				StartTimer ();
			} else {
				Game_Statistic.NeedMonsterKill = (int) Game_Statistic.Talant_14_number;
				StopTimer ();
			}
		} else if (NumberLoc == Game_Statistic.LocationComplete + 2) {
			if (Game_Statistic.ReadyToNextLoc == true) {
				Game_Statistic.LocationComplete++;
				ObscuredPrefs.SetInt ("LocationComplete", Game_Statistic.LocationComplete);
				FlurryWrapperController.Instance.logEvent ("OpenNewLevel", new System.Collections.Generic.Dictionary<string, string> () {
					{ "lvl", Game_Statistic.LocationComplete.ToString () }, 
					{ "world", Game_Statistic.TotalRestart.ToString () } 
				});
				Game_Statistic.CurrentMonsterKill = 0;
				ObscuredPrefs.SetInt ("CurrentMonsterKill", 0);
				Game_Statistic.CurrentLocation = NumberLoc;
				ObscuredPrefs.SetInt ("CurrentLocation", Game_Statistic.CurrentLocation);
				Game_Statistic.ReadyToNextLoc = false;
                if (Game_Statistic.CurrentLocation % 5 == 0)
                {
                    Game_Statistic.NeedMonsterKill = 1;
                    StartTimer ();
                }
				else {
					Game_Statistic.NeedMonsterKill = (int) Game_Statistic.Talant_14_number;
					StopTimer ();
				}
				if (Game_Statistic.LocationComplete > Game_Statistic.MaxLevel) {
					Game_Statistic.MaxLevel = Game_Statistic.LocationComplete;
					ObscuredPrefs.SetInt("MaxLevel", Game_Statistic.MaxLevel);
					GS.Stat_MaxLevel.text = string.Empty + Game_Statistic.MaxLevel;
				}
			}
		} else {
			// Any other location, such as an earlier one, is entered directly without touching
			// LocationComplete.
			Game_Statistic.CurrentLocation = NumberLoc;
			ObscuredPrefs.SetInt ("CurrentLocation", Game_Statistic.CurrentLocation);
			if (Game_Statistic.CurrentLocation % 5 == 0)
			{
				Game_Statistic.NeedMonsterKill = 1;
				StartTimer ();
			} 
			else 
			{
				Game_Statistic.NeedMonsterKill = (int) Game_Statistic.Talant_14_number;
				StopTimer ();
			}
		}
		GS.LevelCheck (false, false);
		GS.CurrentLoc_Light.transform.parent = GS.Loc_Scene [2].transform;
		GS.CurrentLoc_Light.transform.localPosition = Vector3.zero;
		GS.CurrentLoc_Light.SetActive (true);
		Game_Statistic.positionCurrentLoc_Light = Game_Statistic.CurrentLocation;
		// If an enemy exists and no resurrection is pending, one is requested with a wait of zero.
		if (Control.Enemy != null && !Control.Ressurect) {
			CTR.TimeRessurectMonster = 0;
			Control.Ressurect = true;
		}
		if (CTR.DropMoney != null)
		if (CTR.DropMoney.activeSelf) {
            CTR.DropMoney.GetComponent<MoneyFall> ().DestroyMoney();
		}
    }


	public void StartTimer ()
	{
        CTR.Timer.SetActive (true);
		CTR.Skull.SetActive (false);
		// Talant_7_number adds to the base of 30; with the reset default of 0 the timer starts at
		// 30.
		CTR.timerBoss = 30 + Game_Statistic.Talant_7_number;
		Game_Statistic.timerBossActive = true;
	}

	public void StopTimer ()
	{
        CTR.Timer.SetActive (false);
		Game_Statistic.timerBossActive = false;
	}
}
