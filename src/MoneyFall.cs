/*
 * Drives a burst of falling coins. MoneyAgain plays a random fall animation on every child and
 * schedules DestroyMoney 1.2 seconds later. DestroyMoney can show per-coin gold labels, awards the
 * gold through Control.AddGoldForKill and hides the burst. Location also calls DestroyMoney
 * directly.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class MoneyFall : MonoBehaviour {	
	
	public ObscuredInt Number;
	public AnimationClip[] MoneyFallAnim;
	public ObscuredBool AlreadyDestroy;
	public bool LotMoney;

	private Control CTR;
	public Transform Respawn;
	
	private string money;

	void Awake () {
		CTR = Game_Statistic.Camera.GetComponent<Control> ();
	}

	public void MoneyAgain () 
	{
		if (AlreadyDestroy) {
			CancelInvoke("DestroyMoney");
		}
		foreach (Transform Child in transform) {
			// Random.Range with ints excludes the upper bound, so indices 0 to 15 are used and
			// MoneyFallAnim needs at least 16 clips.
			Child.animation.clip = MoneyFallAnim[UnityEngine.Random.Range(0, 16)];
			Child.animation.Play();
			if (Game_Statistic.HideMoney == true) {
				Child.renderer.sortingOrder = 0;
			} else {
				Child.renderer.sortingOrder = 5;
			}
		}
		Invoke ("DestroyMoney", 1.2f);
	}


	public void DestroyMoney ()
	{
		if (Settings.Switch_GoldText == true) {
            // Each coin shows an equal share: for example, giveMoney 1000 over Number 4 shows 250.
            money = DoubleToText.CheckNumber (Math.Round (CTR.giveMoney / Number));
            foreach (Transform Child in transform)
            {
                CTR.TextMoney[Control.TextMoneyNumber].GetComponent<UILabel>().text = money;
                CTR.Text_MoneyRoot[Control.TextMoneyNumber].transform.parent = Child.transform;
                CTR.Text_MoneyRoot[Control.TextMoneyNumber].transform.localPosition = Vector3.zero;
                CTR.TextMoney[Control.TextMoneyNumber].animation.Play();
                CTR.Text_MoneyRoot[Control.TextMoneyNumber].transform.parent = Respawn;
                // Labels come from a pool of 16 that is reused in a ring: after index 15 the next
                // coin takes index 0.
                if (Control.TextMoneyNumber < 15)
                {
                    Control.TextMoneyNumber++;
                }
                else
                {
                    Control.TextMoneyNumber = 0;
                }
            }
		}
		AlreadyDestroy = true;
		CTR.AddGoldForKill ();
        // Cancels any pending scheduled call, so a direct call does not award the gold a second
        // time.
        CancelInvoke ("DestroyMoney");
		NGUITools.SetActive (gameObject, false);
	}
}
