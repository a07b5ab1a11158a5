using System;

/// <summary>
/// Remote startup configuration, serializable so it can be filled from received data.
/// </summary>
[Serializable]
public class RegisterData
{
	public string 	server_main_ip;
	public string 	server_backup_ip;			// if no main ip specified, do an IP request by this backup ipv4
	public bool		ostat_res;

	public bool		chat_requre_fb;
	/// <summary>
	/// Negative values restrict to one network, 0 and positive values set the order in which both
	/// are tried.
	/// </summary>
	public int		nettype_priority;			// 0 = main -> lnet, lnet -> main, 1 = main -> lnet, 2 = lnet -> main, -1 = main only, -2 = lnet only	

	public bool		chat_sessioned_ban;
	public int		penalty_points;

	// fullscreen ads settings
    public bool     ads_fs2_beforeGO_enabled;       // ads on fullscreen before game start

    // automatch settings
    public bool automach_available;
    public float automach_tWait;

    public bool     notificationRate_skipAds;
	public bool		gameversion_production;
    public bool report_short_mode;

	public string 	location_country = "";
	public string 	location_city = "";

	/// <summary>
	/// -1 marks language and coordinates as not yet known, since 0 is a valid latitude and
	/// longitude.
	/// </summary>
	public int		location_lang_id = -1;
	public float	location_lat = -1f;
	public float	location_lon = -1f;


    public bool ads_fs1_cache_cb;
	public bool ads_fs1_cache_admob;
	public bool ads_fs1_cache_unityAds;
	public bool ads_fs2_cache_cb;
	public bool ads_fs2_cache_admob;
	public bool ads_fs2_cache_unityAds;

	public float disconnection_timeout_tn;
	public float disconnection_timeout_self;
	public float disconnection_timeout_opponent;
	public float backup_timeout;

	public float time_startup_delay;
	public float rate_notification_period;
	public int 	chat_useServerside;
	public float lobby_list_timeout;
	public float	disconnection_timeout;

    public string appVersion_latest_formated;
    public int appVersion_latest;

    public int powersave_framerate = 30;

	/// <summary>
	/// Uses the same 1, 2, 3 provider codes as the comment here; 3 enables both providers.
	/// </summary>
	public int		ads_fs1_enabled = 3;	//1 - cb, 2 - admob, 3 = both
	public int 		ads_fs1_type = 0;
	public int 		ads_fs1_interval = 1;
	/// <summary>
	/// -1 here differs from the 1 to 3 provider codes used by ads_fs1_enabled.
	/// </summary>
	public int 		ads_fs2_enabled = -1;
	public int 		ads_fs2_type = 1;
	public int		ads_fs2_interval = 2;
	public int 		ads_banner_enabled = 3;

    // new engine locking system
    public int engine_shredder_ok = 0;      // 0 - lock engine, 1 - available
    public int engine_valil_ok = 0;         // 0 - lock engine, 1 - available
    public int engine_default_overrideLevel = -1;
    public bool enable_log_feedback = false;
    /// <summary>
    /// Values below 0, including the default -1, keep the normal lobby channel.
    /// </summary>
    public int lobby_chan_override = -1;        // overrides lobby channel if >= 0
    public bool tn_separate_online_channel = false; // separate lobby channel for rated games for and all other games
}
