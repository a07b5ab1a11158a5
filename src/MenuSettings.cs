/*
 * Connects the settings screen's controls to the preferences held in SessionManager. Start runs
 * only on the instance marked main. It fills the language popup with two entries, selects the
 * stored language, and, once per run, re-authenticates a user recorded as signed in and then posts
 * leaderboard scores. OnMenuOpened copies preferences into the controls and enables Update. While
 * the menu is open, Update applies volume live, locks the double-click toggle while check-moves is
 * on, and retranslates when the language changes. OnMenuClosed writes the controls back, saves,
 * and disables Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuSettings : MonoBehaviour {
	
	public UISlider opt_soundVolume;
	public UISlider opt_piecesSpeed;
	public UIToggle opt_ShowMoves;
	public UIToggle opt_CheckMoves;
	public UIToggle opt_DoubleCklick;
	public UILabel lbl_playerName;
	public UISprite flag;
	public UIPanel spr_DoubleCklick;
    public UIPopupList opt_Lang;

    public bool main = true;
	private bool menu_opened = false;
    /// <summary>
    /// Static, so it is shared by every instance, and the automatic sign-in is attempted at most
    /// once per process.
    /// </summary>
    private static bool signed_processed = false;
    
    // Use this for initialization
    void Start () 
	{
		if (!main)
			return;
		
		// Popup items 0 and 1 stand for language ids 0 and 1; Update relies on this order.
		opt_Lang.items = new List<string>();
		opt_Lang.AddItem (LangInternational.instance.GetLangDescription(0));
		opt_Lang.AddItem (LangInternational.instance.GetLangDescription(1));
		if (SessionManager.GetLangSelected() == 0) 
		{
			opt_Lang.value = opt_Lang.items [0];
		} else {
			opt_Lang.value = opt_Lang.items [1];
		}

		// The stored flag is set to 1 after a successful sign-in in OnButton_LederBoard.
		if (SessionManager.GetSignedIn() == 1 && !signed_processed) 
		{
			signed_processed = true; 

			Social.localUser.Authenticate((bool success) => 
			                              {
				if (success) 
				{
					SessionManager.LeaderboardScore (0, true);
					SessionManager.LeaderboardScore (1, true);
				}
			});
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Prevents the controls from overwriting preferences before OnMenuOpened has loaded them.
		if (!menu_opened)
			return;
		
		SessionManager.pref_soundVolume = opt_soundVolume.value;
		AudioListener.volume = SessionManager.pref_soundVolume;

        
        if (opt_CheckMoves.value) 
		{
			// The alpha check changes the toggle only once per state change. Half alpha plus a
			// disabled collider greys out the toggle and blocks clicks on it.
			if (spr_DoubleCklick.alpha != 0.5f) 
			{
				spr_DoubleCklick.alpha = 0.5f;
				opt_DoubleCklick.GetComponent<Collider>().enabled = false;
			}
		} else 
		{
			if (spr_DoubleCklick.alpha != 1f) 
			{
				spr_DoubleCklick.alpha = 1f;
				opt_DoubleCklick.GetComponent<Collider>().enabled = true;
			}
		}

		// A value that matches neither item falls back to language 0.
		int langSelected = 0;
		
		if (opt_Lang.value == opt_Lang.items [0]) 
			langSelected = 0;
		
		if (opt_Lang.value == opt_Lang.items [1]) 
			langSelected = 1;
		
		// Translation and saving happen only when the selection differs from the current language,
		// not every frame.
		if (LangInternational.instance.GetLangCurrent () != langSelected) 
		{
			LangInternational.instance.TranslateItems (langSelected);
			SessionManager.SetLangSelected (langSelected);
		}
	}

	public void ResetSettings ()
	{
		// Deletes every PlayerPrefs key, not just the ones set on this screen.
		PlayerPrefs.DeleteAll ();
	}

	public void OnMenuOpened ()
	{
		opt_soundVolume.value = SessionManager.pref_soundVolume;
		opt_piecesSpeed.value = SessionManager.pref_pieces_speed;

		opt_ShowMoves.value = SessionManager.pref_pieces_showMoves == 1;
        
		opt_DoubleCklick.value = SessionManager.pref_doubleCklick == 1;
        
		opt_CheckMoves.value = SessionManager.pref_checkMoves == 1;

		lbl_playerName.text = SessionManager.GetPlayerName (false);
		// Uses the current language, so Update's next comparison finds no change and does not
		// retranslate.
		opt_Lang.value = LangInternational.instance.GetLangDescription (LangInternational.instance.GetLangCurrent ());
		
		// Flag sprites are looked up by the lowercase flag code.
		flag.spriteName = SessionManager.GetFlagCode (false).ToLower ();
		
		menu_opened = true;
	}
	
	public void OnMenuClosed ()
	{
		SessionManager.pref_pieces_speed = opt_piecesSpeed.value;
		SessionManager.pref_soundVolume = opt_soundVolume.value;

        if (opt_CheckMoves.value) 
		{
			SessionManager.pref_checkMoves = 1;
		} else 
		{
			SessionManager.pref_checkMoves = 0;
		}
        
        if (opt_DoubleCklick.value) 
		{
			SessionManager.pref_doubleCklick = 1;
		} else 
		{
			SessionManager.pref_doubleCklick = 0;
		}
        
		
      	AudioListener.volume = SessionManager.pref_soundVolume;
		
		if (opt_ShowMoves.value == true)
			SessionManager.pref_pieces_showMoves = 1;
		else
			SessionManager.pref_pieces_showMoves = 0;
		
		SessionManager.SaveSettings ();
		
		menu_opened = false;
	}

	public void OnButton_LederBoard ()
	{
		// Authenticate completes through a callback. On success the signed-in flag is stored so
		// later Start calls sign in again automatically.
		if (!Social.localUser.authenticated) 
		{	
			Social.localUser.Authenticate((bool success) => 
			                              {
				if (success) 
				{
					SessionManager.SetSignedIn(1);
					SessionManager.LeaderboardScore (0, false);
					SessionManager.LeaderboardScore (1, false);
				}
			});
		} else 
		{
			SessionManager.LeaderboardScore (0, false);
			SessionManager.LeaderboardScore (1, false);
		}
	}

}
