/*
 * Switches the text language on demand and refreshes labels that were already formatted: the
 * location label, the two DpsCheck calls for AllUnits[1] and Unit_1, and the restart crystal
 * label. Each handler sets Localization.language before calling Localization.Get, so those lookups
 * read the new language's strings.
 */
using UnityEngine;

public class LanguageSelect : MonoBehaviour {
	public void Rus_Language () {
		Localization.language = "Russian";
		Game_Statistic.Camera.GetComponent<Control>().LevelLocation.text = string.Format(Localization.Get("locationLvl"), Game_Statistic.CurrentLocation);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().DpsCheck(Game_Statistic.Camera.GetComponent<Game_Statistic>().AllUnits[1]);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().DpsCheck(Game_Statistic.Camera.GetComponent<Game_Statistic>().Unit_1.gameObject);
		double crystal = Game_Statistic.Earned_Crystal;
		// The Russian path formats the crystal count with the "{0:#,###0}" pattern, giving digit
		// grouping such as 1,234,567 (the separator depends on the current culture). The English
		// path passes the count to DoubleToText.CheckNumber instead.
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Restart_text_crystal.text = string.Format(Localization.Get("crystalSel"), string.Format("{0:#,###0}", crystal));
	}
	
	public void Eng_Language () {
		Localization.language = "English";
		Game_Statistic.Camera.GetComponent<Control>().LevelLocation.text = string.Format(Localization.Get("locationLvl"), Game_Statistic.CurrentLocation);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().DpsCheck(Game_Statistic.Camera.GetComponent<Game_Statistic>().AllUnits[1]);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().DpsCheck(Game_Statistic.Camera.GetComponent<Game_Statistic>().Unit_1.gameObject);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Restart_text_crystal.text = string.Format(Localization.Get("crystalSel"), DoubleToText.CheckNumber(Game_Statistic.Earned_Crystal));
	}
}
