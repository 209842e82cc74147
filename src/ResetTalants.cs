/*
 * Refunds part of the crystals spent on talents and returns every talent to its starting level and
 * value, both in memory and in ObscuredPrefs. Reset does the bookkeeping at once. A coroutine then
 * finishes the work a frame later: it recomputes stats, restores the kill target and coin
 * rendering, closes the panel and turns off further resets. The talent tab's Inside object is
 * activated at the start and deactivated at the end, around the work on the tagged talent objects.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class ResetTalants : MonoBehaviour {
	public UILabel CrystalValue;
	public GameObject Panel;
	Color Unactive = new Color (0.12f, 0.12f, 0.12f);


	public void Reset () {
		// GameObject.FindGameObjectsWithTag returns only active objects, so the tab contents are
		// switched on before the talent search below.
		NGUITools.SetActive(Game_Statistic.Camera.GetComponent<Game_Statistic>().Tab_1.GetComponent<Tab>().Inside, true);
		// The refund is 75% of the spent crystals: UsedCrystal 1000 adds 750 to Crystal, and
		// UsedCrystal then drops to 0.
		Game_Statistic.UsedCrystal = Game_Statistic.UsedCrystal * 0.75f;
		Game_Statistic.Crystal = Game_Statistic.Crystal + Game_Statistic.UsedCrystal;
		Game_Statistic.UsedCrystal = 0f;
			double crystal = Game_Statistic.Crystal;
			CrystalValue.text = string.Empty + string.Format("{0:#,###0}", crystal);
			ObscuredPrefs.SetDouble ("Crystal", Game_Statistic.Crystal);
			ObscuredPrefs.SetDouble ("UsedCrystal", 0);
		foreach(GameObject Talants_GO in GameObject.FindGameObjectsWithTag("Talant"))
		{
			Talants TalantsNow = Talants_GO.GetComponent<Talants>();
			// Talent 26 restarts at level 1 and keeps its sprite color. Every other tagged talent
			// goes to level 0, is dimmed and loses its level text. The stored level is 0 in both
			// cases.
			if (TalantsNow.Number == 26) {
				ObscuredPrefs.SetInt ("Talant_Lvl_" + TalantsNow.Number, 0);
				TalantsNow.Level = 1;
				TalantsNow.Text_Level.text = "1";
			} else {
				ObscuredPrefs.SetInt ("Talant_Lvl_" + TalantsNow.Number, 0);
				TalantsNow.Level = 0;
				TalantsNow.Talant_Sprite.color = Unactive;
				TalantsNow.Text_Level.text = string.Empty;
			}
			TalantsNow.CheckCost(1);
		}
		Game_Statistic.Talant4_BonusGoldIdle = Game_Statistic.Talant_11_BonusDPSIdle = 1f;
		ObscuredPrefs.SetFloat ("Talant_1_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_2_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_3_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_4_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_5_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_6_number", 0);
		ObscuredPrefs.SetFloat ("Talant_7_number", 0);
		ObscuredPrefs.SetFloat ("Talant_8_number", 0);
		ObscuredPrefs.SetFloat ("Talant_9_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_10_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_11_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_12_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_13_number", 0f);
		// Talant_14_number defaults to 10, which matches the NeedMonsterKill value of 10 that the
		// coroutine sets for non-boss locations.
		ObscuredPrefs.SetFloat ("Talant_14_number", 10f);
		ObscuredPrefs.SetFloat ("Talant_15_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_16_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_17_number", 0f);
		ObscuredPrefs.SetFloat ("Talant_18_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_19_number", 0f);
		ObscuredPrefs.SetFloat ("Talant_20_number", 0f);
		ObscuredPrefs.SetFloat ("Talant_21_number", 0f);
		ObscuredPrefs.SetFloat ("Talant_22_number", 0f);
		ObscuredPrefs.SetFloat ("Talant_23_number", 0f);
		ObscuredPrefs.SetFloat ("Talant_24_number", 0f);
		Game_Statistic.Talant_1_number = 1;
		Game_Statistic.Talant_2_number = 1;
		Game_Statistic.Talant_3_number = 1;
		Game_Statistic.Talant_4_number = 1;
		Game_Statistic.Talant_5_number = 1;
		Game_Statistic.Talant_6_number = 0;
		Game_Statistic.Talant_7_number = 0;
		Game_Statistic.Talant_8_number = 0;
		Game_Statistic.Talant_9_number = 1;
		Game_Statistic.Talant_10_number = 1;
		Game_Statistic.Talant_11_number = 1;
		Game_Statistic.Talant_12_number = 1;
		Game_Statistic.Talant_13_number = 0;
		Game_Statistic.Talant_14_number = 10;
		Game_Statistic.Talant_15_number = 1f;
		Game_Statistic.Talant_16_number = 1f;
		Game_Statistic.Talant_17_number = 0;
		Game_Statistic.Talant_18_number = 1;
		Game_Statistic.Talant_19_number = 0;
		Game_Statistic.Talant_20_number = 0;
		Game_Statistic.Talant_21_number = 0;
		Game_Statistic.Talant_22_number = 0;
		Game_Statistic.Talant_23_number = 0;
		Game_Statistic.Talant_24_number = 0;
		Game_Statistic.Talant_25_number = 1;
		Game_Statistic.Talant_26_number = 0.0001f;
		Game_Statistic.Talant_Cost_Slot = 1;
		ObscuredPrefs.SetFloat ("Talant_25_number", 1f);
		ObscuredPrefs.SetFloat ("Talant_26_number", 0.0001f);
		ObscuredPrefs.SetDouble ("Talant_Cost_Slot", 1);
		// The treasure chance follows Talant_10_number, which is now 1.
		Game_Statistic.Chanse_treasure = Game_Statistic.Talant_10_number;
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Stat_CritDamage.text = "x" + string.Format("{0:#,###0}", Game_Statistic.CritDamage);
		StartCoroutine (WaitSomhing ());
	}

	/// <summary>
	/// Waits for the end of the current frame and then one more frame before running the follow-up
	/// steps.
	/// </summary>
	IEnumerator WaitSomhing () {
		yield return new WaitForEndOfFrame();
		yield return null;
		Game_Statistic.Instance.ResetTalUpdater ();
		Game_Statistic.Camera.GetComponent<Game_Statistic>().DpsCheck(Game_Statistic.Camera.GetComponent<Game_Statistic>().AllUnits[1]);
		// Boss locations (multiples of 5) keep their single-kill target; all others get the
		// default of 10.
		if (Game_Statistic.CurrentLocation % 5 != 0) {
			Game_Statistic.NeedMonsterKill = 10;
		}
		Game_Statistic.Camera.GetComponent<Control>().BuyTalant14 ();
		Game_Statistic.OpenPanel = null;
		Game_Statistic.HideMoney = false;
		Panel.transform.localPosition = new Vector3 (1660, 900, 0);
		// Puts every Money-tagged renderer back at sorting order 5, the same order MoneyFall uses
		// when HideMoney is false.
		foreach(GameObject circle in GameObject.FindGameObjectsWithTag("Money")) {
			circle.renderer.sortingOrder = 5;
		}
		Game_Statistic.CanResetTalants = false;
		ObscuredPrefs.SetBool ("CanResetTalants", false);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().ResetTalantsButton.collider.enabled = false;
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Text_Reset_Talants.color = Color.red;
		NGUITools.SetActive(Game_Statistic.Camera.GetComponent<Game_Statistic>().Tab_1.GetComponent<Tab>().Inside, false);
		// Writes all the preference changes made by Reset and this coroutine to storage.
		ObscuredPrefs.Save();
	}
}
