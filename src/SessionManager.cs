/*
 * A static constructor runs LoadSettings before the first use of any member, so the preference
 * fields already hold stored or default values when first read. Those fields reach storage only
 * through SaveSettings, while the language, sign-in and fbid setters write and Save at once. The
 * Get methods other than the field getters read PlayerPrefs on every call, so they see the latest
 * stored value.
 */
using UnityEngine;

/// <summary>
/// The game's static session state: game mode and side, the ad settings, and the preferences that
/// PlayerPrefs keeps between runs, read back at start.
/// </summary>
public static class SessionManager
{
	public enum GameMode { Computer, Online, PGN_replay }

	public static GameMode game_mode = GameMode.Computer;
	public static int player_side = 1;
	public static bool notificationRate_active;

	// ads settings
	public static float ads_interestialLastTime;
	public static int ads_interestialShown;
	public static int ads_fs_interval;	// minutes between fullscreen ads
	public static bool ads_fs1_online_enabled;
	public static int opponent_gamever;
	public static int ads_fs1_enabled;
	public static int ads_fs2_enabled;
	public static int ads_fs1_type;
	public static int ads_fs2_type;
	public static int ads_banner_enabled;
	public static bool ads_fs1_cache_admob;
	public static bool ads_fs1_cache_unityAds;
	public static bool ads_fs2_cache_admob;
	public static bool ads_fs2_cache_unityAds;
	public static bool notificationRate_skipAds;

	public static int pref_cam_3dMode;
	public static int pref_cam_portraitMode;

	// preferences kept in PlayerPrefs
	public static float pref_soundVolume;
	public static float pref_pieces_speed;
	public static int pref_pieces_showMoves;
	public static int pref_doubleCklick;
	public static int pref_checkMoves;

	public static string idxuser;

	// Board 0 ranks by rating, board 1 by wins.
	private static readonly string[] leaderboard_ids = { "YOUR_LEADERBOARD_RATING_ID", "YOUR_LEADERBOARD_WINS_ID" };
	/// <summary>
	/// Parallel to leaderboard_ids: entry i is the PlayerPrefs key whose int is reported to board
	/// i.
	/// </summary>
	private static readonly string[] leaderboard_scores = { "player_raiting", "player_wins" };

	/// <summary>
	/// Runs once per run; LoadSettings may be called again later to re-read storage.
	/// </summary>
	static SessionManager()
	{
		LoadSettings();
	}

	/// <summary>
	/// A missing key takes its default: volume 1, piece speed 0.5, showMoves 1, double click and
	/// checkMoves 0, idxuser "0".
	/// </summary>
	public static void LoadSettings()
	{
		pref_soundVolume = PlayerPrefs.GetFloat("pref_soundVolume", 1f);
		pref_pieces_speed = PlayerPrefs.GetFloat("pref_pieces_speed", 0.5f);
		pref_pieces_showMoves = PlayerPrefs.GetInt("pref_pieces_showMoves", 1);
		pref_doubleCklick = PlayerPrefs.GetInt("pref_doubleCklick", 0);
		pref_checkMoves = PlayerPrefs.GetInt("pref_checkMoves", 0);
		idxuser = PlayerPrefs.GetString("idxuser", "0");
	}

	/// <summary>
	/// Writes only these five preferences, not idxuser, then Save flushes them so they outlive the
	/// run.
	/// </summary>
	public static void SaveSettings()
	{
		PlayerPrefs.SetFloat("pref_soundVolume", pref_soundVolume);
		PlayerPrefs.SetFloat("pref_pieces_speed", pref_pieces_speed);
		PlayerPrefs.SetInt("pref_pieces_showMoves", pref_pieces_showMoves);
		PlayerPrefs.SetInt("pref_doubleCklick", pref_doubleCklick);
		PlayerPrefs.SetInt("pref_checkMoves", pref_checkMoves);
		PlayerPrefs.Save();
	}

	public static GameMode GetGameMode()
	{
		return game_mode;
	}

	public static int GetSide()
	{
		return player_side;
	}

	public static bool GetRateNotificationState()
	{
		return notificationRate_active;
	}

	/// <summary>
	/// 0 when never set, which is the first, English, column of LangInternational's text.
	/// </summary>
	public static int GetLangSelected()
	{
		return PlayerPrefs.GetInt("lang_selected", 0);
	}

	public static void SetLangSelected(int lang)
	{
		PlayerPrefs.SetInt("lang_selected", lang);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 0 until SetSignedIn has stored a value.
	/// </summary>
	public static int GetSignedIn()
	{
		return PlayerPrefs.GetInt("signed_in", 0);
	}

	public static void SetSignedIn(int signed)
	{
		PlayerPrefs.SetInt("signed_in", signed);
		PlayerPrefs.Save();
	}

	public static int GetGameSetColorsId()
	{
		return PlayerPrefs.GetInt("game_set_colors", 0);
	}

	/// <summary>
	/// An absent key gives the empty string.
	/// </summary>
	public static string GetPlayerName(bool opponent)
	{
		return PlayerPrefs.GetString(opponent ? "opponent_name" : "player_name");
	}

	public static string GetFlagCode(bool opponent)
	{
		return PlayerPrefs.GetString(opponent ? "opponent_flag_code" : "player_flag_code");
	}

	public static void SetFBID(string fbid)
	{
		PlayerPrefs.SetString("fbid", fbid);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 1 for a paying user. Nothing here records a purchase, so it stays 0 unless the flag was stored.
	/// </summary>
	public static int GetPuser()
	{
		return PlayerPrefs.GetInt("puser", 0);
	}

	public static void SetLogScreen(string name)
	{
		Debug.Log("Screen: " + name);
	}

	/// <summary>
	/// Whole seconds since the Unix epoch, in UTC, so the value does not depend on the device's
	/// time zone.
	/// </summary>
	public static long GetAbsoluteTime()
	{
		return System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// Reports the stored score of board 0 (rating) or 1 (wins); unless silent, then opens the leaderboard.
	/// </summary>
	public static void LeaderboardScore(int board, bool silent)
	{
		// Only boards 0 and 1 index both arrays, and any other index throws. A score never stored
		// is reported as 0, and with a null callback the report's outcome is not seen.
		Social.ReportScore(PlayerPrefs.GetInt(leaderboard_scores[board]), leaderboard_ids[board], null);
		if (!silent)
			Social.ShowLeaderboardUI();
	}
}
