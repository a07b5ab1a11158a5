/*
 * Shows a consent screen and skips to scene 1 when PlayerPrefs already holds a non-empty consent
 * value. Reject and Back toggle between the consent and refusal panels, and Exit quits. Accept
 * stores a time string as that value, then loads scene 1.
 */
using UnityEngine;

public class ScreenPrivacyPolicy : MonoBehaviour {

    private const string KEY_USER_CONSENT_ACCEPTED = "user_consent_acceptance";

    public GameObject load_screen;
    public GameObject pp_screen;
    public GameObject notaccepted_screen;

    private void Start() {
        pp_screen.SetActive(true);
        notaccepted_screen.SetActive(false);

        // Only presence matters: any non-empty stored string counts as consent, and the time value
        // is never read.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(KEY_USER_CONSENT_ACCEPTED))) {
            load_screen.SetActive(true);
            Application.LoadLevel(1);
        }
    }

	public void OnBtnReject(){
	    pp_screen.SetActive(false);
        notaccepted_screen.SetActive(true);
	}

	public void OnBtnBack(){
        pp_screen.SetActive(true);
        notaccepted_screen.SetActive(false);
	}

    public void OnBtnExit() {
        Application.Quit();
    }

    public void OnBtnAccept() {
        PlayerPrefs.SetString(KEY_USER_CONSENT_ACCEPTED, SessionManager.GetAbsoluteTime().ToString());
        // Writes to disk now rather than waiting for Unity's save on a normal quit.
        PlayerPrefs.Save();
        load_screen.SetActive(true);
        pp_screen.SetActive(false);
        Application.LoadLevel(1);
    }

}
