/*
 * Tests for the ad and Facebook managers, each run against a fresh scene built by SceneTest. Ads()
 * sets the SessionManager ad settings, adds an AdManager, runs a frame and calls AdInit, and each
 * ad test then changes single settings, screen sizes or game modes to reach one outcome per check.
 * The ad checks read the outcome from the return value, from the log text and from
 * SessionManager.ads_interestialShown. The Facebook test reads calls recorded in FB.calls and
 * values in PlayerPrefs.
 */
using System.Collections.Generic;
using System.Reflection;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServiceTests : SceneTest
{
	// Both placements on, AdMob first, both networks cached, a one-minute interval.
	private static AdManager Ads()
	{
		SessionManager.ads_fs_interval = 1;
		SessionManager.ads_fs1_enabled = SessionManager.ads_fs2_enabled = 1;
		SessionManager.ads_fs1_type = SessionManager.ads_fs2_type = 1;
		SessionManager.ads_fs1_cache_admob = SessionManager.ads_fs1_cache_unityAds = true;
		SessionManager.ads_fs2_cache_admob = SessionManager.ads_fs2_cache_unityAds = true;
		SessionManager.ads_fs1_online_enabled = true;
		SessionManager.opponent_gamever = 3;
		SessionManager.notificationRate_active = SessionManager.notificationRate_skipAds = false;
		SessionManager.ads_banner_enabled = 1;
		SessionManager.pref_cam_3dMode = 0;
		SessionManager.pref_cam_portraitMode = 1;
		SessionManager.ads_interestialShown = 0;
		// Cleared here so the first test can show that AdsCache initializes Unity Ads.
		Advertisement.isInitialized = false;
		Add<AdManager>();
		// One frame runs before AdManager.instance is read and AdInit is called.
		Engine.RunFrame();
		AdManager.instance.AdInit();
		return AdManager.instance;
	}

	[Fact]
	public void FullscreenAds_CachedAdShowsOnce_ThenTheOtherNetwork_AfterTheInterval()
	{
		AdManager ads = Ads();
		ads.AdsCache(1, true);
		Assert.True(Advertisement.isInitialized);

		Assert.True(ads.AdShowFullscreen(1));
		Assert.Contains("ShowFullscreen_progress_1=adm_showed", log.ToString());
		Assert.Contains("ShowFullscreen_result_1=True", log.ToString());
		Assert.Equal(1, SessionManager.ads_interestialShown);

		// Calling again at once fails on the interval, not on a missing ad.
		Assert.False(ads.AdShowFullscreen(1));
		Assert.Contains("ShowFullscreen_result_1=INTERVAL_FAIL", log.ToString());

		// 61 seconds is one second past the one-minute interval. The AdMob ad was used by the
		// first show, so AdMob fails, Unity Ads shows instead and the count goes from 1 to 2.
		Engine.RunFrame(61f);
		Assert.True(ads.AdShowFullscreen(1));
		Assert.Contains("ShowFullscreen_progress_1=adm_failed", log.ToString());
		Assert.Contains("ShowFullscreen_progress_1=uni_showed", log.ToString());
		Assert.Equal(2, SessionManager.ads_interestialShown);
	}

	[Fact]
	public void FullscreenAds_OnlineVersion_RateNotification_NetworkOrder_PayingUser()
	{
		AdManager ads = Ads();
		ads.AdsCache(1, true);
		SessionManager.game_mode = SessionManager.GameMode.Online;
		SessionManager.opponent_gamever = 2;
		// An online opponent on version 2 is refused, while version 3 gets past that check to the
		// enabled check.
		Assert.False(ads.AdShowFullscreen(1));
		Assert.Contains("ShowFullscreen_result_1=ONLINE_GAMEVER_FAIL", log.ToString());
		SessionManager.opponent_gamever = 3;
		SessionManager.ads_fs1_enabled = 0;
		Assert.False(ads.AdShowFullscreen(1));
		Assert.Contains("ShowFullscreen_result_1=ONLINE_DISABLED_FAIL", log.ToString());

		SessionManager.notificationRate_active = SessionManager.notificationRate_skipAds = true;
		// An active rate notification with skipAds set blocks placement 2.
		Assert.False(ads.AdShowFullscreen(2));
		Assert.Contains("ShowFullscreen_result_2=NOTIFICATION_FAIL", log.ToString());

		// Type 3 asks Unity Ads first, and the AdMob ad stays loaded.
		SessionManager.notificationRate_skipAds = false;
		SessionManager.ads_fs2_type = 3;
		Assert.True(ads.AdShowFullscreen(2));
		Assert.Contains("ShowFullscreen_progress_2=uni_showed", log.ToString());
		Assert.DoesNotContain("adm_", log.ToString());

		// With puser set to 1 and the interval passed, the show still fails.
		PlayerPrefs.SetInt("puser", 1);
		Engine.RunFrame(61f);
		// Nothing may be logged, so the lengths before and after must match.
		int logged = log.ToString().Length;
		Assert.False(ads.AdShowFullscreen(2));
		Assert.Equal(logged, log.ToString().Length);
	}

	[Fact]
	public void Banner_ShownOrHiddenByModeRatioAndReplay()
	{
		AdManager ads = Ads();
		ads.AdsCache(2, true);
		// The banner is a private field, so it is read by reflection.
		BannerView banner = (BannerView)typeof(AdManager).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
		Assert.False(banner.visible);

		Screen.width = 720;
		Screen.height = 1280;
		// A 720x1280 portrait screen shows the banner; passing true hides it again.
		Assert.True(ads.AdsBannerShow(false));
		Assert.True(banner.visible);
		Assert.False(ads.AdsBannerShow(true));
		Assert.False(banner.visible);

		Screen.width = 1024;
		Screen.height = 768;
		// On a 1024x768 landscape screen the banner stays off in 2D mode and shows in 3D mode, and
		// RequestBanner leaves it visible.
		Assert.False(ads.AdsBannerShow(false));
		SessionManager.pref_cam_3dMode = 1;
		Assert.True(ads.AdsBannerShow(false));
		ads.RequestBanner();
		Assert.True(banner.visible);

		SessionManager.pref_cam_3dMode = 0;
		SessionManager.pref_cam_portraitMode = 0;
		Screen.width = 1280;
		Screen.height = 720;
		// With portrait mode off on 1280x720, 2D mode hides the banner, and 3D mode still hides it
		// during a PGN replay.
		Assert.False(ads.AdsBannerShow(false));
		SessionManager.pref_cam_3dMode = 1;
		SessionManager.game_mode = SessionManager.GameMode.PGN_replay;
		Assert.False(ads.AdsBannerShow(false));
		Assert.False(banner.visible);
	}

	[Fact]
	public void Facebook_StoresTheSessionUsersId_AndButtonsReachTheSdk()
	{
		AccessToken.CurrentAccessToken = new AccessToken("4242");
		FB.calls.Clear();
		FacebookManager fb = Add<FacebookManager>();
		// Three frames let FB start up and store the token's user id 4242 as fbid, with one /me
		// call.
		Engine.RunFrames(3);
		Assert.True(FB.IsInitialized);
		Assert.Equal("4242", PlayerPrefs.GetString("fbid"));
		Assert.Single(FB.calls, "API /me?fields=id");

		fb.OnBtnLogIn();
		fb.OnBtnAppInvite();
		fb.OnBtnAppRequest();
		fb.OnBtnLogOut();
		Assert.Contains("LogInWithReadPermissions public_profile,email,user_friends", FB.calls);
		Assert.Contains("AppInvite https://fb.me/YOUR_APP_LINK_ID", FB.calls);
		Assert.Contains("AppRequest Let's play! app_users", FB.calls);
		// Logging out ends the login and sets fbid to an empty string.
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("", PlayerPrefs.GetString("fbid"));
		// Each button logs its own screen name.
		foreach (string screen in new[] { "FB_LogIn", "FB_AppInvite", "FB_AppRequest", "FB_LogOut" })
			Assert.Contains(screen, log.ToString());

		// A stored game user id needs no Facebook id.
		Engine.Reset();
		AccessToken.CurrentAccessToken = new AccessToken("4242");
		// With idxuser set to 77, no /me call is made.
		SessionManager.idxuser = "77";
		FB.calls.Clear();
		Add<FacebookManager>();
		Engine.RunFrames(3);
		Assert.DoesNotContain("API /me?fields=id", FB.calls);

		List<object> friends = FacebookManager.DeserializeJSONFriends("{\"invitable_friends\":{\"data\":[{\"id\":\"1\"}]},\"friends\":{\"data\":[{\"id\":\"2\"},{\"id\":\"3\"}]}}");
		// Invitable friends come first, then friends, giving ids 1, 2, 3.
		Assert.Equal(new object[] { "1", "2", "3" }, friends.ConvertAll(f => ((Dictionary<string, object>)f)["id"]));
		Assert.Empty(FacebookManager.DeserializeJSONFriends("{}"));
		Assert.Equal("Ann", FacebookManager.GetStringDeserializeJSON("{\"name\":\"Ann\",\"id\":\"5\"}", "name"));
	}
}
