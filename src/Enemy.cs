/*
 * Sets up the on-screen enemy for the current location from the EnemyStat tables and reacts to two
 * static Control events. SelectMonster or TreasureSummon must run after EnemyStat.Awake has filled
 * those tables, since both index them with CurrentLocation minus one, so valid locations are 1 to
 * 2200. Boss reward outcomes are kept in ObscuredPrefs, so a boss location keeps its outcome
 * across visits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Enemy: MonoBehaviour {

	public ObscuredDouble CurrentHP;
	public double	Copy_CurrentHP_ForText;
	public ObscuredDouble MaxHP;
	public ObscuredBool Boss;
	public ObscuredBool Treasure;
	public ObscuredDouble Money;
	public ObscuredDouble RewardBoss;
	public UILabel TextNameEnemy;
	public string keyName;
	ObscuredFloat chanse_treasure;
	public UILabel TextRewardForBoss;
	public Animator anim;
	
	
	[System.Serializable]
	public class ProcGamePair{
		public float pFrom; 
		public float pTo;
		public GameObject view;
	}

	public List<ProcGamePair> states = new List<ProcGamePair>();
	
	
	/// <summary>
	/// Every fifth location is a boss, with HP scaled by Talant_9_number. Boss rewards start at
	/// location 100. Multiples of 100 pay unless that location's kill flag is set. Other boss
	/// locations roll once and store the result.
	/// </summary>
	public void SelectMonster(){
			MaxHP = System.Convert.ToDouble(EnemyStat.HP[Game_Statistic.CurrentLocation-1]);
			Copy_CurrentHP_ForText = MaxHP;
			Money = System.Convert.ToDouble(EnemyStat.Money[Game_Statistic.CurrentLocation - 1]);
			TextNameEnemy.text = Localization.Get(keyName);
			
			if(Game_Statistic.CurrentLocation%5==0){
				MaxHP = MaxHP * Game_Statistic.Talant_9_number;
				Boss = true;

				if(Game_Statistic.CurrentLocation >=100){
					if(Game_Statistic.CurrentLocation%100==0){
						if(!ObscuredPrefs.GetBool("Boss_Kill_lvl_"+Game_Statistic.CurrentLocation)){
							RewardBoss = Math.Floor(Game_Statistic.NumberOfBoss*Game_Statistic.Talant_3_number);
							TextRewardForBoss.text = string.Format(Localization.Get("bossRew"),RewardBoss);
						}else{
							RewardBoss = 0;
							TextRewardForBoss.text = string.Empty;
						}
					}else{
						if(!ObscuredPrefs.GetBool("Boss_Kill_lvl_"+Game_Statistic.CurrentLocation)){
							// A stored value of 0 means not yet rolled, 1 means the roll won and 2
							// means it lost, so a revisit cannot reroll. With Talant_17_number at
							// 5 the win chance is 30 percent.
							if(ObscuredPrefs.GetInt("Boss_Crystal_lvl_"+Game_Statistic.CurrentLocation,0)==0)
							{
								var randomChance = UnityEngine.Random.Range(0f,100f);
								if(randomChance<25+Game_Statistic.Talant_17_number){
									RewardBoss =  Math.Floor(Game_Statistic.NumberOfBoss*Game_Statistic.Talant_3_number);
									TextRewardForBoss.text = string.Format(Localization.Get("bossRew"),RewardBoss);
									ObscuredPrefs.SetInt("Boss_Crystal_lvl_"+Game_Statistic.CurrentLocation, 1);
								}else{
									RewardBoss = 0;
									TextRewardForBoss.text = string.Empty;
									ObscuredPrefs.SetInt("Boss_Crystal_lvl_"+Game_Statistic.CurrentLocation, 2);
								}
							}
							else if(ObscuredPrefs.GetInt("Boss_Crystal_lvl_"+Game_Statistic.CurrentLocation,0)==1)
							{
								RewardBoss =  Math.Floor(Game_Statistic.NumberOfBoss*Game_Statistic.Talant_3_number);
								TextRewardForBoss.text = string.Format(Localization.Get("bossRew"),RewardBoss);
							}
							else if(ObscuredPrefs.GetInt("Boss_Crystal_lvl_"+Game_Statistic.CurrentLocation,0)==2)
							{
								RewardBoss = 0;
								TextRewardForBoss.text = string.Empty;
							}
							
						}else{
							RewardBoss = 0;
							TextRewardForBoss.text = string.Empty;
						}
					}
				}else{
						RewardBoss = 0;
						TextRewardForBoss.text = string.Empty;
				}
			}else{
				Boss = false;
				RewardBoss = 0;
				TextRewardForBoss.text = string.Empty;
			}
			CurrentHP = MaxHP;
	}
	
	/// <summary>
	/// Uses the same table row as a normal enemy but leaves Boss and RewardBoss as the last
	/// SelectMonster call set them.
	/// </summary>
	public void TreasureSummon(){
		MaxHP = System.Convert.ToDouble(EnemyStat.HP[Game_Statistic.CurrentLocation-1]);
		Copy_CurrentHP_ForText = MaxHP;
		Money = System.Convert.ToDouble(EnemyStat.Money[Game_Statistic.CurrentLocation - 1]);
		TextNameEnemy.text = Localization.Get("item_chest");
		CurrentHP = MaxHP;
	}
	
	/// <summary>
	/// Each subscription to a static event is undone in OnDisable, so a disabled enemy gets no
	/// callbacks.
	/// </summary>
	void OnEnable() {
		Control.OnChangeHP += OnChangeHp;
		Control.OnEnemyClick += OnEnemyClick;
	}
	
	void OnDisable() {
		Control.OnChangeHP -= OnChangeHp;
		Control.OnEnemyClick -= OnEnemyClick;
	}
	
	/// <summary>
	/// Shows each view whose half-open range from pFrom up to pTo contains prog and hides the
	/// others. At prog 0.5, a pair from 0 to 0.5 is hidden and a pair from 0.5 to 1 is shown.
	/// </summary>
	void OnChangeHp(float prog){
		foreach ( var p in states ){
			NGUITools.SetActive(p.view,  (p.pFrom<=prog) && (prog<p.pTo) );
		}
	}
	
	void OnEnemyClick(bool isCrit){
		anim.SetTrigger("click");
	}
}
