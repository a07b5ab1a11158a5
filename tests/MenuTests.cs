using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	private MenuManager manager;
	private MenuScreen main;
	private MenuScreen settingsScreen;
	private MenuSettings settings;
	private LangInternational lang;

	/// <summary>
	/// All three screens start hidden, so what shows after the first frame comes from the script
	/// alone.
	/// </summary>
	private ScreenPrivacyPolicy Policy()
	{
		ScreenPrivacyPolicy policy = Add<ScreenPrivacyPolicy>();
		policy.load_screen = NewObject(false);
		policy.pp_screen = NewObject(false);
		policy.notaccepted_screen = NewObject(false);
		return policy;
	}

	private MenuScreen Page(MenuManager.MenuName id)
	{
		// Created inactive, like the example program's screens, because opening a menu activates
		// its screen.
		MenuScreen screen = Add<MenuScreen>(false);
		screen.menu_id = id;
		screen.menuManager = manager;
		screen.panel = screen.gameObject.AddComponent<UIPanel>();
		screen.button_ok = NewObject();
		screen.button_ok_center = NewObject();
		screen.button_cancell = NewObject();
		screen.button_back = NewObject();
		screen.button_forward = NewObject();
		return screen;
	}

	// The menu scene: the language items, the settings with their controls, the main page with
	// forward only, and the settings page in OK/cancel mode.
	private void Menu()
	{
		lang = Add<LangInternational>();
		lang.lang_data = Data("lang.txt");
		lang.items = new[] { Add<UILabel>(), Add<UILabel>() };

		settings = Add<MenuSettings>();
		settings.opt_soundVolume = Add<UISlider>();
		settings.opt_piecesSpeed = Add<UISlider>();
		settings.opt_ShowMoves = Add<UIToggle>();
		settings.opt_CheckMoves = Add<UIToggle>();
		settings.opt_DoubleCklick = Add<UIToggle>();
		settings.opt_DoubleCklick.gameObject.AddComponent<Collider>();
		settings.lbl_playerName = Add<UILabel>();
		settings.flag = Add<UISprite>();
		settings.spr_DoubleCklick = Add<UIPanel>();
		settings.opt_Lang = Add<UIPopupList>();

		manager = Add<MenuManager>();
		manager.fade_bg = Add<UISprite>();
		manager.settings = settings;
		main = Page(MenuManager.MenuName.Main);
		main.button_back_available = false;
		settingsScreen = Page(MenuManager.MenuName.Settings);
		settingsScreen.use_ok_cancell = true;
		manager.screens = new[] { main, settingsScreen };
	}

	[Fact]
	public void PrivacyPolicy_AcceptStoresConsentAndLoadsMenu_NextStartSkipsPolicy()
	{
		ScreenPrivacyPolicy policy = Policy();
		Engine.RunFrame();
		Assert.True(policy.pp_screen.activeSelf);
		Assert.False(policy.load_screen.activeSelf);

		policy.OnBtnReject();
		Assert.True(policy.notaccepted_screen.activeSelf);
		Assert.False(policy.pp_screen.activeSelf);
		policy.OnBtnBack();
		Assert.True(policy.pp_screen.activeSelf);
		Assert.False(policy.notaccepted_screen.activeSelf);

		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		policy.OnBtnExit();
		Application.quitting -= onQuit;
		Assert.True(quit);
		Assert.Equal(0, Application.loadedLevel);

		string saved = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		// Deleting the file lets the check below see only what Accept's save wrote.
		File.Delete(saved);
		policy.OnBtnAccept();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(policy.load_screen.activeSelf);
		Assert.False(policy.pp_screen.activeSelf);
		Assert.Contains("user_consent_acceptance", File.ReadAllText(saved));

		// Reset sets loadedLevel back to 0. A 1 after the next frame therefore shows that the new
		// policy screen loaded level 1 itself, from the stored consent.
		Engine.Reset();
		policy = Policy();
		Engine.RunFrame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(policy.load_screen.activeSelf);
	}

	[Fact]
	public void MenuPages_OpenWithTheirButtons_AndFadeTheOverlay()
	{
		Menu();
		// Ten frames let MenuManager.Start open Main and its overlay fade finish.
		Engine.RunFrames(10);
		Assert.True(main.gameObject.activeSelf);
		Assert.False(main.button_back.activeSelf);
		Assert.True(main.button_forward.activeSelf);
		Assert.False(main.button_ok.activeSelf || main.button_ok_center.activeSelf || main.button_cancell.activeSelf);
		Assert.False(manager.fade_bg.gameObject.activeSelf);
		Assert.Equal(0f, manager.fade_bg.alpha);

		manager.OpenMenu(MenuManager.MenuName.Settings);
		// One frame later the overlay is mid-fade and Settings is still closed. It opens only
		// after Main reports it has closed.
		Engine.RunFrame();
		Assert.True(manager.fade_bg.gameObject.activeSelf);
		Assert.True(manager.fade_bg.alpha > 0f && manager.fade_bg.alpha < 1f);
		Assert.False(settingsScreen.gameObject.activeSelf);

		Engine.RunFrames(10);
		Assert.False(main.gameObject.activeSelf);
		Assert.True(settingsScreen.gameObject.activeSelf);
		Assert.False(manager.fade_bg.gameObject.activeSelf);
		// OK/cancel mode with back and forward: cancel and OK, no centred OK, no arrows.
		Assert.True(settingsScreen.button_cancell.activeSelf);
		Assert.True(settingsScreen.button_ok.activeSelf);
		Assert.False(settingsScreen.button_ok_center.activeSelf || settingsScreen.button_back.activeSelf || settingsScreen.button_forward.activeSelf);
	}

	[Fact]
	public void Settings_ShowStoredPreferences_FollowTheControls_AndSaveOnClose()
	{
		PlayerPrefs.SetFloat("pref_soundVolume", 0.25f);
		PlayerPrefs.SetInt("pref_checkMoves", 1);
		PlayerPrefs.SetString("player_name", "Ann");
		PlayerPrefs.SetString("player_flag_code", "GB");
		// These values are loaded before the scene's scripts exist, so the settings screen shows
		// them when it opens.
		SessionManager.LoadSettings();
		Menu();
		Engine.RunFrames(10);
		manager.OpenMenu(MenuManager.MenuName.Settings);
		Engine.RunFrames(20);

		Assert.Equal(0.25f, settings.opt_soundVolume.value);
		Assert.True(settings.opt_CheckMoves.value);
		Assert.Equal("Ann", settings.lbl_playerName.text);
		// The stored flag code "GB" is shown as the lower-case sprite name "gb".
		Assert.Equal("gb", settings.flag.spriteName);
		Assert.Equal("English", settings.opt_Lang.value);
		// With check-moves on, the double-click option is half transparent and takes no clicks.
		Assert.Equal(0.5f, settings.spr_DoubleCklick.alpha);
		Assert.False(settings.opt_DoubleCklick.GetComponent<Collider>().enabled);

		settings.opt_soundVolume.value = 0.75f;
		settings.opt_CheckMoves.value = false;
		settings.opt_DoubleCklick.value = true;
		// One frame is enough for the settings to read the changed controls: the volume reaches
		// AudioListener and the double-click option becomes usable.
		Engine.RunFrame();
		Assert.Equal(0.75f, AudioListener.volume);
		Assert.Equal(1f, settings.spr_DoubleCklick.alpha);
		Assert.True(settings.opt_DoubleCklick.GetComponent<Collider>().enabled);

		// Leaving the settings screen stores its values, which are read back below.
		manager.OpenMenu(MenuManager.MenuName.Main);
		Engine.RunFrames(20);
		Assert.True(main.gameObject.activeSelf);
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("pref_soundVolume"));
		Assert.Equal(0, PlayerPrefs.GetInt("pref_checkMoves", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("pref_doubleCklick"));

		// After ResetSettings, pref_checkMoves is no longer stored, so the default -1 comes back.
		settings.ResetSettings();
		Assert.Equal(-1, PlayerPrefs.GetInt("pref_checkMoves", -1));
	}

	[Fact]
	public void Language_ChoosingTheOtherTranslatesAndIsStored()
	{
		Menu();
		Engine.RunFrames(10);
		// The popup's entries are the language names from the first line of lang.txt.
		Assert.Equal(new[] { "English", "Русский" }, settings.opt_Lang.items);
		Assert.Equal("Play", lang.items[0].text);

		manager.OpenMenu(MenuManager.MenuName.Settings);
		Engine.RunFrames(20);
		settings.opt_Lang.value = "Русский";
		// A single frame after the popup's value changes, the items are translated and language 1
		// is stored.
		Engine.RunFrame();
		Assert.Equal("Играть", lang.items[0].text);
		Assert.Equal("Настройки", lang.items[1].text);
		Assert.Equal(1, SessionManager.GetLangSelected());
	}

	[Fact]
	public void Leaderboard_SignsInReportsAndOpens_NextStartSignsInSilently()
	{
		PlayerPrefs.SetInt("player_raiting", 1500);
		PlayerPrefs.SetInt("player_wins", 7);
		Menu();
		// One frame alone does not sign in when no earlier sign-in is stored.
		Engine.RunFrame();
		Assert.False(Social.localUser.authenticated);

		settings.OnButton_LederBoard();
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(1, SessionManager.GetSignedIn());
		Assert.Equal(new[] { (1500L, "YOUR_LEADERBOARD_RATING_ID"), (7L, "YOUR_LEADERBOARD_WINS_ID") }, Social.reported);
		Assert.Equal(2, Social.leaderboardShown);

		// After a new start, the first frame signs in again and reports the two scores, but opens
		// no board.
		Engine.Reset();
		Menu();
		Engine.RunFrame();
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(2, Social.reported.Count);
		Assert.Equal(0, Social.leaderboardShown);
	}
}
