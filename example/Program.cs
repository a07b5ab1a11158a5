// Plays the engine's part for the game's two scenes: builds each scene's objects, sets their fields
// as the scene would, and runs frames through the engine stand-in's driver.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Creates a named object in the engine's list, sets whether it is active and returns the
	/// single component of type T added to it. An inactive object gets no Awake, Start or Update
	/// from Engine.RunFrame until SetActive(true) is called.
	/// </summary>
	static T Add<T>(string name, bool active = true) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	static Color Grey(float v)
	{
		return new Color(v, v, v, 1f);
	}

	static int Main()
	{
		// Scene 0: the privacy policy.
		ScreenPrivacyPolicy policy = Add<ScreenPrivacyPolicy>("PrivacyPolicy");
		policy.load_screen = new GameObject("load_screen");
		policy.load_screen.SetActive(false);
		policy.pp_screen = new GameObject("pp_screen");
		policy.notaccepted_screen = new GameObject("notaccepted_screen");
		// This one frame wakes and starts the policy screen. The two branches below read what that
		// frame left behind.
		Engine.RunFrame();
		if (Application.loadedLevel == 1)
		{
			Console.WriteLine("Scene 0: the consent is stored, so the game goes straight to level 1.");
		}
		else if (policy.pp_screen.activeSelf)
		{
			Console.WriteLine("Scene 0: the privacy policy is shown; Accept is clicked.");
			policy.OnBtnAccept();
		}
		// Neither branch reached level 1, for example when the first frame showed no policy and
		// loaded nothing.
		if (Application.loadedLevel != 1)
			return 1;

		// Scene 1: the system object, the menu, the board and the recorded games.
		string data = Path.Combine(AppContext.BaseDirectory, "Resources");
		ColorManager colors = Add<ColorManager>("_System");
		colors.gameObject.tag = "_System";
		// Label, outline and background share one two-colour array per side. By the board test,
		// colour scheme 0 reads index 1 and scheme 1 reads index 0.
		colors.white_lable = colors.white_lable_outline = colors.white_background_master = new[] { Grey(0.9f), Grey(0.8f) };
		colors.black_lable = colors.black_lable_outline = colors.black_background_master = new[] { Grey(0.2f), Grey(0.1f) };
		colors.gameObject.AddComponent<AdManager>();
		colors.gameObject.AddComponent<FacebookManager>();
		LangInternational lang = colors.gameObject.AddComponent<LangInternational>();
		// Awake splits this text and translates the items on the first frame. So lang_data and
		// lang.items must both be set before the RunFrame at the loop below.
		lang.lang_data = new TextAsset(File.ReadAllText(Path.Combine(data, "lang.txt")));

		MenuSettings settings = Add<MenuSettings>("Settings");
		settings.opt_soundVolume = Add<UISlider>("opt_soundVolume");
		settings.opt_piecesSpeed = Add<UISlider>("opt_piecesSpeed");
		settings.opt_ShowMoves = Add<UIToggle>("opt_ShowMoves");
		settings.opt_CheckMoves = Add<UIToggle>("opt_CheckMoves");
		settings.opt_DoubleCklick = Add<UIToggle>("opt_DoubleCklick");
		// MenuSettings turns this collider on and off as the check-moves option changes (see
		// MenuTests), so the toggle must have one.
		settings.opt_DoubleCklick.gameObject.AddComponent<Collider>();
		settings.lbl_playerName = Add<UILabel>("lbl_playerName");
		settings.flag = Add<UISprite>("flag");
		settings.spr_DoubleCklick = Add<UIPanel>("spr_DoubleCklick");
		settings.opt_Lang = Add<UIPopupList>("opt_Lang");

		MenuManager manager = Add<MenuManager>("MenuManager");
		manager.fade_bg = Add<UISprite>("fade_bg");
		manager.settings = settings;
		MenuScreen main = Screen(manager, MenuManager.MenuName.Main);
		main.button_back_available = false;
		MenuScreen settingsScreen = Screen(manager, MenuManager.MenuName.Settings);
		settingsScreen.use_ok_cancell = true;
		// Screens are looked up by menu_id with Array.Find, so their order here does not matter.
		// An id with no screen leaves none open after the current one closes.
		manager.screens = new[] { main, settingsScreen };

		// The labels that the language translates, line by line of lang.txt; the first is a coloured button.
		lang.items = new UILabel[3];
		string[] names = { "btn_play", "btn_settings", "lbl_language" };
		for (int i = 0; i < names.Length; i++)
			lang.items[i] = Add<UILabel>(names[i]);
		ColorItem play = lang.items[0].gameObject.AddComponent<ColorItem>();
		play.lable = lang.items[0];
		// vignetting gets an empty array, as the board test's items do.
		play.vignetting = new UISprite[0];
		play.background_master = play.gameObject.AddComponent<UISprite>();
		play.gameObject.AddComponent<UIButton>();
		play.gameObject.AddComponent<Collider>();

		BoardPrefab board = Add<BoardPrefab>("Board");
		board.marker_sq_master_A1 = new GameObject("marker_sq_master_A1").transform;
		// With A1 at (-3.5, 0, -3.5) and an offset of 1, the board test places square 63 at (3.5,
		// 0.01, 3.5).
		board.marker_sq_master_A1.position = new Vector3(-3.5f, 0f, -3.5f);
		board.marker_sq_side_A1 = new GameObject("marker_sq_side_A1").transform;
		board.marker_sq_side_A1.position = new Vector3(3f, 0f, -2.5f);
		board.marker_sq_offset = 1f;

		ChessUtils utils = Add<ChessUtils>("ChessUtils");
		utils.pgn_data = new TextAsset(File.ReadAllText(Path.Combine(data, "pgn_data.txt")));
		utils.chessManager = Add<ChessManager>("ChessManager");

		// The main menu has reported that it is open once its overlay has faded and gone.
		for (int frame = 1; frame <= 600; frame++)
		{
			Engine.RunFrame();
			// Main's object is active once it is open. fade_bg is deactivated when its fade ends,
			// so both together mean the opening has finished.
			if (main.gameObject.activeSelf && !manager.fade_bg.gameObject.activeSelf)
			{
				Console.WriteLine("Scene 1: the main menu is open after " + frame + " frames: " + string.Join(" | ", Array.ConvertAll(lang.items, l => l.text)));
				return 0;
			}
		}
		return 1;
	}

	static MenuScreen Screen(MenuManager manager, MenuManager.MenuName id)
	{
		// The enum value is converted by its name, giving "MainScreen" or "SettingsScreen".
		// Screens start inactive, and MenuScreen.OpenMenu activates them.
		MenuScreen screen = Add<MenuScreen>(id + "Screen", false);
		screen.menu_id = id;
		screen.menuManager = manager;
		screen.panel = screen.gameObject.AddComponent<UIPanel>();
		screen.button_ok = new GameObject("button_ok");
		screen.button_ok_center = new GameObject("button_ok_center");
		screen.button_cancell = new GameObject("button_cancell");
		screen.button_back = new GameObject("button_back");
		screen.button_forward = new GameObject("button_forward");
		return screen;
	}
}
