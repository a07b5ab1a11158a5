/*
 * Keeps one ad controller alive across scenes. It loads and shows AdMob interstitials and banners
 * and Unity Ads full-screen ads, taking its switches and counters from SessionManager static
 * state. AdsCache preloads the networks for a placement. AdShowFullscreen checks the interval,
 * game mode and notification state, then AdsShowSelector tries the placement's preferred network
 * and falls back to the other. A successful show writes the time back to SessionManager, which the
 * next interval check reads. AdsBannerShow decides banner visibility and stores it in
 * banner_state, which RequestBanner applies again after each reload.
 */
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; any later copy removes its own component instead.
	/// </summary>
	public static AdManager instance;
	
	private InterstitialAd interstitial;
	private BannerView bannerView;
	
	/// <summary>
	/// Last visibility chosen by AdsBannerShow; false until that runs, so a banner loaded before it
	/// starts hidden.
	/// </summary>
	private bool banner_state;
	
	private void Awake()
	{
		// A second AdManager destroys only this component, not its GameObject, so the first
		// instance stays the one in use.
		if (instance)
		{
			DestroyImmediate(this);
		}
		else 
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}
	
	public void AdInit()
	{
		if (SessionManager.GetPuser() == 1)
		{			
			return;
		}
		SessionManager.ads_interestialLastTime =  -999;
								
	}
	
	public void AdsCache(int _id, bool intitalise)
	{
		if (SessionManager.GetPuser() == 1)
		{			
			return;
		}
		
		// Placement 1 preloads an AdMob interstitial and starts Unity Ads, each only when its
		// cache switch for this placement is on; Unity Ads start is skipped once it reports
		// initialised.
		if (_id == 1)
		{
			if (SessionManager.ads_fs1_cache_admob)
			{
				RequestInterstitial();
			}
			
			if (!Advertisement.isInitialized)
			{
				if (SessionManager.ads_fs1_cache_unityAds)
				{
					Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
					Debug.Log("Advertisement.Initialize TEST " + Advertisement.testMode);
				}
			}
			
			Debug.Log(Advertisement.isInitialized);
			
		}
		
		
		// Placement 2 follows the same steps with its own switches and also loads the banner.
		if (_id == 2)
		{
			if (SessionManager.ads_fs2_cache_admob)
			{
				instance.RequestInterstitial();
			}
			
			if (!Advertisement.isInitialized)
			{
				if (SessionManager.ads_fs2_cache_unityAds)
				{
					Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
					Debug.Log("Advertisement.Initialize TEST " + Advertisement.testMode);
				}
			}
			
			RequestBanner();
						
		}
	}
	
	public bool AdShowFullscreen(int placement_id)
	{
		if (SessionManager.GetPuser() == 1)
		{			
			return false;			
		}
		
		SessionManager.SetLogScreen("ShowFullscreen_start_" + placement_id);
		
		bool adShown = false;
		
		// Shows only when more than ads_fs_interval minutes have passed since the last shown ad.
		// AdInit sets the last time to -999, so the first check passes unless the interval is 17
		// minutes or more, measured against Time.time.
		if (UnityEngine.Time.time - SessionManager.ads_interestialLastTime > SessionManager.ads_fs_interval*60)
		{
			if (placement_id == 1)	
			{			
				// Online games need online ads enabled and an opponent game version above 2;
				// offline games need only ads_fs1_enabled.
				if (SessionManager.GetGameMode() == SessionManager.GameMode.Online)
				{
					if (SessionManager.ads_fs1_online_enabled && SessionManager.opponent_gamever > 2)
					{
						if (SessionManager.ads_fs1_enabled != 0)
						{
							adShown = AdsShowSelector(placement_id);
							
							SessionManager.SetLogScreen("ShowFullscreen_result_" + placement_id + "=" + adShown);
						}
						else
						{
						SessionManager.SetLogScreen("ShowFullscreen_result_" + placement_id + "=ONLINE_DISABLED_FAIL");
						}
					}
					else
					{
					SessionManager.SetLogScreen("ShowFullscreen_result_" + placement_id + "=ONLINE_GAMEVER_FAIL");
					}
				}
				else
				{
					if (SessionManager.ads_fs1_enabled != 0)
					{
						adShown = AdsShowSelector(placement_id);
							
						SessionManager.SetLogScreen("ShowFullscreen_result_" + placement_id + "=" + adShown);
					}
				}				
			}
			if (placement_id == 2)
			{
				// Skipped only when the rate notification is active and notificationRate_skipAds
				// is set; if either is false the ad may show.
				if (!SessionManager.GetRateNotificationState() || !SessionManager.notificationRate_skipAds)
				{
					if (SessionManager.ads_fs2_enabled != 0)
					{
						adShown = AdsShowSelector(placement_id);

						SessionManager.SetLogScreen("ShowFullscreen_result_" + placement_id + "=" + adShown);
					}
				}
				else
				{
					SessionManager.SetLogScreen("ShowFullscreen_result_" + placement_id + "=NOTIFICATION_FAIL");
				}
			}
		}
		else
		{
			SessionManager.SetLogScreen("ShowFullscreen_result_" + placement_id + "=INTERVAL_FAIL");
		}
		// A placement id other than 1 or 2 passes the interval check but returns false with no
		// result logged.
		return adShown;
	}
	
	/// <summary>
	/// Type 1 tries AdMob then Unity Ads, type 3 tries Unity Ads then AdMob; any other type,
	/// including 0 for an unknown placement, shows nothing.
	/// </summary>
	private bool AdsShowSelector(int placement_id)
	{
		int ads_type = 0;
		
		if (placement_id  == 1)
		{
			ads_type = SessionManager.ads_fs1_type;
		}
		if (placement_id  == 2)
		{
			ads_type = SessionManager.ads_fs2_type;
		}
		
		bool adShown = false;
		
		
		if (ads_type == 1)
		{
			adShown = ShowAdsFullAdmob(placement_id);
			
			if (!adShown){
				adShown = ShowAdsFullUnityAds(placement_id);
			}
		}
		
		if (ads_type == 3)
		{
			//unity
			
			adShown = ShowAdsFullUnityAds(placement_id);
			
			if (!adShown){
				adShown = ShowAdsFullAdmob(placement_id);
			}
		}
		
		return adShown;
	}
	
	private bool ShowAdsFullAdmob(int id)
	{
		// Null until RequestInterstitial has run through AdsCache.
		if (interstitial == null)
		{
			return false;		
		}
		
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
			// Count and time change only on a real show, so a failed attempt does not restart the
			// interval.
			SessionManager.ads_interestialShown++;
			SessionManager.ads_interestialLastTime = UnityEngine.Time.time;
			SessionManager.SetLogScreen("ShowFullscreen_progress_" + id + "=adm_showed");
			return true;
		}
		else
		{
			// Failure is logged only when the placement caches AdMob; any id other than 1 uses
			// placement 2's switch.
			if (id  == 1)
			{
				if (SessionManager.ads_fs1_cache_admob)
				{
					SessionManager.SetLogScreen("ShowFullscreen_progress_" + id + "=adm_failed");
				}
			}
			else
			{
				if (SessionManager.ads_fs2_cache_admob)
				{
					SessionManager.SetLogScreen("ShowFullscreen_progress_" + id + "=adm_failed");
				}
			}
		}
		return false;
	}
	
	private static bool ShowAdsFullUnityAds(int id)
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
			SessionManager.ads_interestialShown++;
			SessionManager.ads_interestialLastTime = UnityEngine.Time.time;
			SessionManager.SetLogScreen("ShowFullscreen_progress_" + id + "=uni_showed");
			return true;
		}
		else
		{
			// Same rule as the AdMob path: log only if this placement caches Unity Ads.
			if (id  == 1)
			{
				if (SessionManager.ads_fs1_cache_unityAds)
				{
					SessionManager.SetLogScreen("ShowFullscreen_progress_" + id + "=uni_failed");
				}
			}
			else
			{
				if (SessionManager.ads_fs2_cache_unityAds)
				{
					SessionManager.SetLogScreen("ShowFullscreen_progress_" + id + "=uni_failed");
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// force_disabled hides the banner whatever the settings say.
	/// </summary>
	public bool AdsBannerShow(bool force_disabled)
	{
		if (SessionManager.ads_banner_enabled != 1)
		{
			return false;
		}
		
		bool result = false;
		
		if (SessionManager.GetPuser() == 1)
		{			
			return false;			
		}
		
		if (!force_disabled && SessionManager.ads_banner_enabled == 1 && SessionManager.GetGameMode() != SessionManager.GameMode.PGN_replay)
		{				
			if (SessionManager.pref_cam_3dMode == 1)
			{
				result = true;
			}
			else
			{
				// Long side over short side, so the ratio is at least 1 in either orientation;
				// 1080x1920 gives about 1.78 and passes 1.68, while 1080x1620 gives 1.5 and fails.
				float ratio = (float)Screen.width/Screen.height;
				
				if (Screen.height > Screen.width)
				{
					ratio = (float)Screen.height/Screen.width;
				}
				
				if (ratio >= 1.68f)
				{
					result = true;
				}
				// In this branch 3D mode is never 1, so the banner stays only when portrait mode
				// is 1 and the ratio test passed.
				if (SessionManager.pref_cam_3dMode != 1 && SessionManager.pref_cam_portraitMode != 1)
				{
					result = false;
				}
			}
		}
		// Stored so RequestBanner applies the same visibility after loading a new ad.
		banner_state = result;
		
		if (bannerView != null)
		{
			if (banner_state)
			{
				bannerView.Show();
			}
			else
			{
				bannerView.Hide();
			}
		}
		
		return result;
	}
	
	public void RequestBanner(){
		
		if (SessionManager.ads_banner_enabled != 1)
		{
			return;
		}
		
		// Created once and reused; each call loads a fresh ad into the same view.
		if (bannerView == null)
		{
			bannerView = new BannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Top);
		}
		
		AdRequest request = new AdRequest.Builder().Build();
		
		bannerView.LoadAd(request);
	
		if (!banner_state)
		{	
			bannerView.Hide();
		}
		else
		{
			bannerView.Show();
		}
	}
	
	private void RequestInterstitial(){
		
		if (interstitial == null)
		{
			interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
		}

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
}
