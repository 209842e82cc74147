/*
 * Wraps the Appodeal ad SDK in one persistent component that sets up interstitial and
 * rewarded-video ads, shows them on request and receives their callbacks. The instance comes
 * either from Awake, which keeps the first copy and destroys later ones, or from the Instance
 * getter, which finds or creates one. Showing a rewarded video first halts game time and mutes
 * audio, saving the old volumes in the two public fields. The closed callback restores them, and
 * the finished callback opens the reward panel.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdsAppToDeal : MonoBehaviour, IBannerAdListener, IInterstitialAdListener, IRewardedVideoAdListener
{
	public float VolLisener = 1;
	public float VolSoundManager = 1;

	private static AdsAppToDeal _instance = null;
	public static AdsAppToDeal Instance 
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType(typeof(AdsAppToDeal)) as AdsAppToDeal;
				if(_instance == null)
				{
					// A new object marked DontDestroyOnLoad is made only when no AdsAppToDeal
					// exists in any loaded scene.
					GameObject container = new GameObject("AdsAppToDeal");
					DontDestroyOnLoad(container);
					_instance = container.AddComponent(typeof(AdsAppToDeal)) as AdsAppToDeal;
				}
				if (_instance == null) 
				{
					Debug.LogError("Problem during the creation of " + typeof(AdsAppToDeal).ToString());
					return null;
				}
				_instance.Init();
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == null) 
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
			_instance.Init();
		} 
		else 
		{
			// A later copy destroys its whole GameObject, so one instance survives scene loads.
			Destroy(gameObject);
		}

	}

 	void Init()
 	{
		// Only interstitial and rewarded video are requested here, and both callback sets point
		// back to this component.
		Appodeal.initialize(gConstants.AppODealKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
		Appodeal.disableNetwork("flurry");
		Appodeal.setInterstitialCallbacks(this);
		Appodeal.setRewardedVideoCallbacks(this);
	}
	
	public void ShowVideo()
	{
		SetPause ();
		Appodeal.show(Appodeal.REWARDED_VIDEO);
	}

	public void ShowInterstitial()
	{
		Appodeal.show(Appodeal.INTERSTITIAL);
	}

	public bool VideoIsReady()
	{
		return Appodeal.isLoaded (Appodeal.REWARDED_VIDEO);
	}
	
	public void onInterstitialLoaded ()
	{
		Debug.Log ("Interstitial loaded");
	}

	public void onInterstitialFailedToLoad ()
	{
		Debug.Log ("Interstitial failed");
	}
	
	public void onInterstitialShown ()
	{
		Debug.Log ("Interstitial opened");
	}
	
	public void onInterstitialClosed ()
	{
		Debug.Log ("Interstitial closed");
	}

	public void onInterstitialClicked ()
	{
		Debug.Log ("Interstitial clicked");
	}

	private void UserSeeAds()
	{		
		PanelManager.instance.ActivatePanel("AdsCollect", (int)DisplayLayers.PopUp);
	}

	private void SetPause()
	{
		Debug.Log ("SetPause");
		VolLisener = AudioListener.volume;
		VolSoundManager = SoundManager.GetVolume ();
		// Volumes are recorded before being zeroed so UnPause can put them back; time scale 0
		// stops scaled time.
		Time.timeScale = 0;
		AudioListener.volume = 0;
		SoundManager.SetVolume (0);
	}

	public void UnPause()
	{
		Debug.Log ("UnPause");
		// Time scale returns to 1, not to whatever value it had before SetPause.
		Time.timeScale = 1;
		AudioListener.volume = VolLisener;
		SoundManager.SetVolume (VolSoundManager);
	}

	public void onRewardedVideoLoaded ()
	{
		Debug.Log ("Video loaded");
	}
	
	public void onRewardedVideoFailedToLoad ()
	{
		Debug.Log ("Video failed");
	}
	
	public void onRewardedVideoShown ()
	{
		Debug.Log ("Video opened");
	}
	
	/// <summary>
	/// amount and name are ignored; finishing only opens the AdsCollect pop-up, while resuming
	/// waits for the closed callback.
	/// </summary>
	public void onRewardedVideoFinished (int amount, string name)
	{
		UserSeeAds ();
		Debug.Log ("Video finished");
	}
	
	public void onRewardedVideoClosed ()
	{
		Debug.Log ("Video closed");
		UnPause ();
	}

	#region IBannerAdListener

	public void onBannerLoaded ()
	{
		// Each banner load immediately shows it at the bottom of the screen.
		Appodeal.show (Appodeal.BANNER_BOTTOM);
		Debug.Log ("baner load");
	}

	public void onBannerFailedToLoad ()
	{
		Debug.LogError ("Banner not load");
	}	

	public void onBannerShown ()
	{
		Debug.Log ("Banner show");
	}

	public void onBannerClicked ()
	{
		Debug.Log ("Banner click");
	}

	#endregion
}
