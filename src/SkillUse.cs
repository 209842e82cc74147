/*
 * Runs the skill buttons: each UseSkill_N starts skill N, sets its cooldown and duration in
 * Game_Statistic's static fields and saves, and each StopSkill_N ends the skill and resets its
 * effect. Skill 8 works as an amplifier. UseSkill_8 only arms it by setting Skill_8_Effect to 8.
 * The next skill used claims it: it writes its own number there, calls StopSkill_8 on the SU_8
 * instance to start skill 8's cooldown, and applies a stronger effect. Skill 9 shortens cooldowns,
 * using LastSkill and PrelastSkill, which hold the last two skills used.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkillUse : MonoBehaviour {

	public UISprite BackIcon; 
	public UILabel TextTime,Gold;
	/// <summary>
	/// The component on skill 8's button; a skill that consumes the armed amplifier calls
	/// StopSkill_8 on it.
	/// </summary>
	public SkillUse SU_8;
	public GameObject Skill_1_Hit;
	/// <summary>
	/// The scene instance used for the unit list and DPS recalculation; other state is read and
	/// written through Game_Statistic's static fields.
	/// </summary>
	public Game_Statistic GS;

	/// <summary>
	/// Puts the button back into its clickable state after the cooldown; re-enabling the collider
	/// lets it receive clicks again.
	/// </summary>
	public void ReadyToUse() {
		TextTime.color = Color.white;
		BackIcon.color = Color.cyan;
		TextTime.text = string.Format (Localization.Get ("readyT"),Game_Statistic.CurrentLocation);
		collider.enabled = true;
	}
	public void UseSkill_1() {
		TextTime.color = Color.yellow;
		collider.enabled = false;
		// The cooldown is the default reload scaled by the Talant_18_number multiplier, so 600 ×
		// 0.9 gives 540; the duration is 30 plus this skill's own talent bonus.
		Game_Statistic.Current_Timer_Skill_1 = Game_Statistic.Default_Reload_Skill_1 * Game_Statistic.Talant_18_number;
		Game_Statistic.UseSkill_Current_1 = 30 + Game_Statistic.Talant_19_number;
		// If skill 8 is armed, this skill claims it and starts skill 8's cooldown, so the test
		// below then sees 1 and takes the boosted branch. The claim must come before that test.
		if(Game_Statistic.Skill_8_Effect == 8) {
			Game_Statistic.Skill_8_Effect = 1;
			SU_8.StopSkill_8();
		}
		// The boosted run halves the hit interval, 0.04 instead of 0.08, so hits come twice as
		// often.
		if(Game_Statistic.Skill_8_Effect == 1) {
			BackIcon.color = Color.yellow;
			Game_Statistic.Skill_1Hit_Time = 0.04f; // speed
		} else {
			BackIcon.color = Color.green;
			Game_Statistic.Skill_1Hit_Time = 0.08f; // speed
		}
		Game_Statistic.Skill_Active_1 = true;
		NGUITools.SetActive(Skill_1_Hit,true);
		Skill_1_Hit.animation.Play();
		// The history shifts before this skill is recorded, so skill 9 can later reach both the
		// last skill and the one before it.
		Game_Statistic.PrelastSkill = Game_Statistic.LastSkill;
		Game_Statistic.LastSkill = 1;
		ObscuredPrefs.SetInt("LastSkill",1);
		// Save runs on the Game_Statistic component attached to the camera object and stores the
		// new timers.
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}
	public void UseSkill_2() {
		TextTime.color = Color.yellow;
		collider.enabled = false;
		Game_Statistic.Current_Timer_Skill_2 = Game_Statistic.Default_Reload_Skill_2 * Game_Statistic.Talant_18_number;
		Game_Statistic.UseSkill_Current_2 = 30 + Game_Statistic.Talant_20_number;
		Game_Statistic.Skill_Active_2 = true;
		if(Game_Statistic.Skill_8_Effect == 8) {
			Game_Statistic.Skill_8_Effect = 2;
			SU_8.StopSkill_8();
		}
		// Boosted value 4 against normal 2; StopSkill_2 sets it back to 1.
		if(Game_Statistic.Skill_8_Effect == 2) {
			BackIcon.color = Color.yellow;
			Game_Statistic.Skill_2_Effect = 4;
		} else {
			BackIcon.color = Color.green;
			Game_Statistic.Skill_2_Effect = 2;
		}
		// Each unit recomputes its damage so the new multiplier takes effect at once. DpsCheck
		// then reads AllUnits[1], which needs at least two units in the list.
		foreach(GameObject Unit in GS.AllUnits) {
			Unit.GetComponent<Units>().CheckDamage();
		}
		GS.DpsCheck(GS.AllUnits[1]);
		Game_Statistic.PrelastSkill = Game_Statistic.LastSkill;
		Game_Statistic.LastSkill = 2;
		ObscuredPrefs.SetInt("LastSkill",2);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}
	public void UseSkill_3() {
		TextTime.color = Color.yellow;
		BackIcon.color = Color.green;
		collider.enabled = false;
		Game_Statistic.Current_Timer_Skill_3 = Game_Statistic.Default_Reload_Skill_3 * Game_Statistic.Talant_18_number;
		Game_Statistic.UseSkill_Current_3 = 30 + Game_Statistic.Talant_21_number;
		Game_Statistic.Skill_Active_3 = true;
		if(Game_Statistic.Skill_8_Effect == 8) {
			Game_Statistic.Skill_8_Effect = 3;
			SU_8.StopSkill_8();
		}
		// Boosted 100 against normal 50; StopSkill_3 resets it to 0.
		if(Game_Statistic.Skill_8_Effect == 3) {
			BackIcon.color = Color.yellow;
			Game_Statistic.Skill_3_Effect = 100;
		} else {
			BackIcon.color = Color.green;
			Game_Statistic.Skill_3_Effect = 50;
		}
		Game_Statistic.PrelastSkill = Game_Statistic.LastSkill;
		Game_Statistic.LastSkill = 3;
		ObscuredPrefs.SetInt("LastSkill",3);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}
	public void UseSkill_4() {
		TextTime.color = Color.yellow;
		BackIcon.color = Color.green;
		collider.enabled = false;
		Game_Statistic.Current_Timer_Skill_4 = Game_Statistic.Default_Reload_Skill_4 * Game_Statistic.Talant_18_number;
		Game_Statistic.UseSkill_Current_4 = 30 + Game_Statistic.Talant_22_number;
		Game_Statistic.Skill_Active_4 = true;
		if(Game_Statistic.Skill_8_Effect == 8) {
			Game_Statistic.Skill_8_Effect = 4;
			SU_8.StopSkill_8();
		}
		// Boosted 4 against normal 2; StopSkill_4 resets it to 1.
		if(Game_Statistic.Skill_8_Effect == 4) {
			BackIcon.color = Color.yellow;
			Game_Statistic.Skill_4_Effect = 4;
		} else {
			BackIcon.color = Color.green;
			Game_Statistic.Skill_4_Effect = 2;
		}
		Game_Statistic.PrelastSkill = Game_Statistic.LastSkill;
		Game_Statistic.LastSkill = 4;
		ObscuredPrefs.SetInt("LastSkill",4);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}
	/// <summary>
	/// Also recolors the Gold label, and consumes an armed skill 8 without a boosted branch of its
	/// own.
	/// </summary>
	public void UseSkill_5() {
		Gold.color = Color.yellow;
		TextTime.color = Color.yellow;
		BackIcon.color = Color.green;
		collider.enabled = false;
		Game_Statistic.Current_Timer_Skill_5 = Game_Statistic.Default_Reload_Skill_5 * Game_Statistic.Talant_18_number;
		Game_Statistic.UseSkill_Current_5 = 30 + Game_Statistic.Talant_23_number;
		Game_Statistic.Skill_Active_5 = true;
		if(Game_Statistic.Skill_8_Effect == 8) {
			Game_Statistic.Skill_8_Effect = 5;
			SU_8.StopSkill_8();
		}
		Game_Statistic.PrelastSkill = Game_Statistic.LastSkill;
		Game_Statistic.LastSkill = 5;
		ObscuredPrefs.SetInt("LastSkill",5);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}
	/// <summary>
	/// Skill 6 sets its duration to 0 and leaves the text color alone. Its effect is a running
	/// increment, which StopSkill_6 does not undo.
	/// </summary>
	public void UseSkill_6() {
		collider.enabled = false;
		Game_Statistic.Current_Timer_Skill_6 = Game_Statistic.Default_Reload_Skill_6 * Game_Statistic.Talant_18_number;
		Game_Statistic.UseSkill_Current_6 = 0;
		Game_Statistic.Skill_Active_6 = true;
		if(Game_Statistic.Skill_8_Effect == 8) {
			Game_Statistic.Skill_8_Effect = 6;
			SU_8.StopSkill_8();
		}
		// Adds 0.1 when boosted or 0.05 otherwise to the stored total, so 0.2 becomes 0.3 or 0.25,
		// then saves it under Skill_6_Effect.
		if(Game_Statistic.Skill_8_Effect == 6) {
			BackIcon.color = Color.yellow;
			Game_Statistic.Skill_6_Effect = Game_Statistic.Skill_6_Effect + 0.1f;
		} else {
			BackIcon.color = Color.green;
			Game_Statistic.Skill_6_Effect = Game_Statistic.Skill_6_Effect + 0.05f;
		}
		ObscuredPrefs.SetDouble("Skill_6_Effect",Game_Statistic.Skill_6_Effect);
		foreach(GameObject Unit in GS.AllUnits) {
		Unit.GetComponent<Units>().CheckDamage();
		}
		GS.DpsCheck(GS.AllUnits[1]);
		Game_Statistic.PrelastSkill = Game_Statistic.LastSkill;
		Game_Statistic.LastSkill = 6;
		ObscuredPrefs.SetInt("LastSkill",6);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}
	public void UseSkill_7() {
		TextTime.color = Color.yellow;
		BackIcon.color = Color.green;
		collider.enabled = false;
		Game_Statistic.Current_Timer_Skill_7 = Game_Statistic.Default_Reload_Skill_7 * Game_Statistic.Talant_18_number;
		Game_Statistic.UseSkill_Current_7 = (30 + Game_Statistic.Talant_24_number);
		Game_Statistic.Skill_Active_7 = true;
		if(Game_Statistic.Skill_8_Effect == 8) {
			Game_Statistic.Skill_8_Effect = 7;
			SU_8.StopSkill_8();
		}
		// Boosted 6 against normal 3; only Unit_1 gets a DPS recheck here, unlike skills 2 and 6.
		if(Game_Statistic.Skill_8_Effect == 7) {
			BackIcon.color = Color.yellow;
			Game_Statistic.Skill_7_Effect = 6;
		} else {
			BackIcon.color = Color.green;
			Game_Statistic.Skill_7_Effect = 3;
		}
		Debug.Log("Game_Statistic.Skill_7_Effect "+Game_Statistic.Skill_7_Effect);
		GS.DpsCheck(GS.Unit_1.gameObject);
		Game_Statistic.PrelastSkill = Game_Statistic.LastSkill;
		Game_Statistic.LastSkill = 7;
		ObscuredPrefs.SetInt("LastSkill",7);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}
	/// <summary>
	/// Only arms the amplifier. No timer starts here; it starts in StopSkill_8 once another skill
	/// or skill 9 claims it.
	/// </summary>
	public void UseSkill_8() {
		collider.enabled = false;
		BackIcon.color = Color.green;
		Game_Statistic.Skill_8_Effect = 8;
	}

	/// <summary>
	/// LastSkill is not set here, so the 3600 cut applies to whichever of skills 1 to 7 was used
	/// last. Any other value skips the first switch.
	/// </summary>
	public void UseSkill_9() { // Reload
		collider.enabled = false;
		Game_Statistic.Current_Timer_Skill_9 = Game_Statistic.Default_Reload_Skill_9 * Game_Statistic.Talant_18_number;
		Game_Statistic.UseSkill_Current_9 = 0;
		Game_Statistic.Skill_Active_9 = true;
		switch(Game_Statistic.LastSkill){
		case 1: 
			Game_Statistic.Current_Timer_Skill_1 -= 1 * 60 * 60; // reload 1 hour
			break;
		case 2: 
			Game_Statistic.Current_Timer_Skill_2 -= 1 * 60 * 60; // reload 1 hour
			break;
		case 3: 
			Game_Statistic.Current_Timer_Skill_3 -= 1 * 60 * 60; // reload 1 hour
			break;
		case 4: 
			Game_Statistic.Current_Timer_Skill_4 -= 1 * 60 * 60; // reload 1 hour
			break;
		case 5: 
			Game_Statistic.Current_Timer_Skill_5 -= 1 * 60 * 60; // reload 1 hour
			break;
		case 6: 
			Game_Statistic.Current_Timer_Skill_6 -= 1 * 60 * 60; // reload 1 hour
			break;
		case 7: 
			Game_Statistic.Current_Timer_Skill_7 -= 1 * 60 * 60; // reload 1 hour
			break;
		}
		// When skill 8 is armed, skill 9 claims it to also cut 3600 from the skill used before the
		// last one.
		if(Game_Statistic.Skill_8_Effect == 8) {
			SU_8.StopSkill_8();
			switch(Game_Statistic.PrelastSkill){
			case 1: 
				Game_Statistic.Current_Timer_Skill_1 -= 1 * 60 * 60; // reload 1 hour
				break;
			case 2: 
				Game_Statistic.Current_Timer_Skill_2 -= 1 * 60 * 60; // reload 1 hour
				break;
			case 3: 
				Game_Statistic.Current_Timer_Skill_3 -= 1 * 60 * 60; // reload 1 hour
				break;
			case 4: 
				Game_Statistic.Current_Timer_Skill_4 -= 1 * 60 * 60; // reload 1 hour
				break;
			case 5: 
				Game_Statistic.Current_Timer_Skill_5 -= 1 * 60 * 60; // reload 1 hour
				break;
			case 6: 
				Game_Statistic.Current_Timer_Skill_6 -= 1 * 60 * 60; // reload 1 hour
				break;
			case 7: 
				Game_Statistic.Current_Timer_Skill_7 -= 1 * 60 * 60; // reload 1 hour
				break;
			}
		}
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}

	/// <summary>
	/// Each stop restores the idle look, clears the active flag and any claimed amplifier, and
	/// writes 0 to the skill's saved timer.
	/// </summary>
	public void StopSkill_1 () {
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Skill_Active_1 = false;
		Skill_1_Hit.animation.Stop();
		NGUITools.SetActive(Skill_1_Hit,false);
		Game_Statistic.Skill_8_Effect = 0;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_1",0);
	}
	/// <summary>
	/// The multiplier goes back to 1 first, so the damage recalculation below uses the unboosted
	/// value.
	/// </summary>
	public void StopSkill_2 () {
		Game_Statistic.Skill_2_Effect = 1;
		foreach(GameObject Unit in GS.AllUnits) {
		Unit.GetComponent<Units>().CheckDamage();
		}
		GS.DpsCheck(GS.AllUnits[1]);
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Skill_Active_2 = false;
		Game_Statistic.Skill_8_Effect = 0;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_2",0);
	}
	public void StopSkill_3 () {
		Game_Statistic.Skill_3_Effect = 0;
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Skill_Active_3 = false;
		Game_Statistic.Skill_8_Effect = 0;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_3",0);
	}
	public void StopSkill_4 () {
		Game_Statistic.Skill_4_Effect = 1;
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Skill_Active_4 = false;
		Game_Statistic.Skill_8_Effect = 0;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_4",0);
	}
	public void StopSkill_5 () {
		Gold.color = Color.white;
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Skill_Active_5 = false;
		Game_Statistic.Skill_8_Effect = 0;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_5",0);
	}
	public void StopSkill_6 () {
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Skill_Active_6 = false;
		Game_Statistic.Skill_8_Effect = 0;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_6",0);
	}
	public void StopSkill_7 () {
		Game_Statistic.Skill_7_Effect = 1;
		GS.DpsCheck(GS.Unit_1.gameObject);
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Skill_Active_7 = false;
		Game_Statistic.Skill_8_Effect = 0;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_7",0);
	}
	/// <summary>
	/// Starts skill 8's cooldown and sets WaitRestoreSkill_8 but leaves Skill_8_Effect alone.
	/// UseSkill_1 to UseSkill_7 write their own number there before calling it.
	/// </summary>
	public void StopSkill_8 () {
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Current_Timer_Skill_8 = Game_Statistic.Default_Reload_Skill_8 * Game_Statistic.Talant_18_number;
		Game_Statistic.WaitRestoreSkill_8 = true;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_8",0);
		Game_Statistic.Camera.GetComponent<Game_Statistic>().Save();
	}
	/// <summary>
	/// Skill 9's cut was applied when it was used, so stopping only restores the idle button.
	/// </summary>
	public void StopSkill_9 () {
		TextTime.color = Color.white;
		BackIcon.color = Game_Statistic.defaultgraySkillBack;
		Game_Statistic.Skill_Active_9 = false;
		Game_Statistic.Skill_8_Effect = 0;
		ObscuredPrefs.SetFloat("Current_Timer_Skill_9",0);
	}
}
