/*
 * Shows buy buttons or owned markers for three purchasable features, based on Unibiller purchase
 * counts. While enabled it listens for completed purchases. A purchase of one of the three ids
 * triggers a refresh one second later, and activating the panel refreshes at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuyFeaturesPanel : SimplePanel
{
	#region Data

	public GameObject BuyComboSubscription;
	public GameObject BuyMultipack;
	public GameObject BuyComboForever;
	public GameObject BuyComboSubscriptIsDone;
	public GameObject BuyMultipackIsDone;
	public GameObject BuyComboForeverIsDone;
	string _purchaseId;

	#endregion

	protected override void OnEnable()
	{
		base.OnEnable();
		Unibiller.onPurchaseComplete += onPurchaseCompleted;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Unibiller.onPurchaseComplete -= onPurchaseCompleted;
	} 

	private void onPurchaseCompleted(PurchasableItem item)
	{
		// The id is kept in a field so OnSuccess can match it against the three tracked ids.
		_purchaseId = item.Id;
		OnSuccess ();
	}

	private void OnSuccess()
	{
		if(_purchaseId == gConstants.BuyList [BuysEnum.buy_multi_pack]
			||_purchaseId == gConstants.BuyList [BuysEnum.buy_combo_subscript]
			||_purchaseId == gConstants.BuyList[BuysEnum.buy_combo_forever])
		{
			StartCoroutine (UpdateWait ());
		}
	}

	private void OnFail(string errorcode)
	{
		Debug.Log (errorcode);
	}

	private IEnumerator UpdateWait()
	{
		// WaitForSeconds counts scaled time, so the refresh is held back while Time.timeScale is
		// 0.
		yield return new WaitForSeconds (1f);
		UpdateUI ();
	}

	private void UpdateUI()
	{
		if(Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_multi_pack])==0)
		{
			NGUITools.SetActive(BuyMultipackIsDone, false);
			NGUITools.SetActive(BuyMultipack, true);
		}
		else
		{
			NGUITools.SetActive(BuyMultipackIsDone, true);
			NGUITools.SetActive(BuyMultipack, false);
		}

		// An owned subscription shows its done marker but keeps its buy button active.
		if(Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_combo_subscript])==0)
		{
			NGUITools.SetActive(BuyComboSubscriptIsDone, false);
			NGUITools.SetActive(BuyComboSubscription, true);
		}
		else
		{
			NGUITools.SetActive(BuyComboSubscriptIsDone, true);
			NGUITools.SetActive(BuyComboSubscription, true);

		}

		// This check runs last, so it overrides the subscription block: owning the forever combo
		// hides both combo buy buttons and shows both done markers.
		if(Unibiller.GetPurchaseCount(gConstants.BuyList[BuysEnum.buy_combo_forever])==0)
		{
			NGUITools.SetActive(BuyComboForeverIsDone, false);
			NGUITools.SetActive(BuyComboForever, true);
		}
		else
		{
			NGUITools.SetActive(BuyComboForeverIsDone, true);
			NGUITools.SetActive(BuyComboSubscriptIsDone, true);
			NGUITools.SetActive(BuyComboForever, false);
			NGUITools.SetActive(BuyComboSubscription, false);
		}
	}

	public override void CutsomActivate ()
	{
		base.CutsomActivate ();
		UpdateUI ();
	}
}
