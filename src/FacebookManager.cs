/*
 * Connects the app to the Facebook SDK and passes the player's Facebook id to SessionManager.
 * Awake initialises the SDK, or just logs an activation if it is already up; Update fetches the
 * logged-in account's id once for a player without a session user. Button handlers start invites,
 * requests, login and logout, each logging a screen name, and static helpers read friend lists or
 * one string field from Graph API JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.MiniJSON;

public class FacebookManager : MonoBehaviour {

    /// <summary>
    /// Set as soon as the id request is sent, not when it answers, so Update asks at most once per
    /// component, even if the request fails.
    /// </summary>
    private bool tried = false;

    void Awake()
    {
        if (!FB.IsInitialized) 
            {
                FB.Init(InitCallback, OnHideUnity);
            } 
            else 
            {
                FB.ActivateApp();
            }
    }

    void Update()
    {
        if (!tried)
        {
            if (SessionManager.idxuser == string.Empty || SessionManager.idxuser == "0")
            {
                if (FB.IsLoggedIn) //Login in System if logged in Facebook
                {
                    FB.API("/me?fields=id", HttpMethod.GET, graphResult =>
                    {
                        if (!string.IsNullOrEmpty(graphResult.Error))
                        {

                        }
                        else
                        {
                            // A Graph error is ignored and the Facebook id stays unset.
                            SessionManager.SetFBID(graphResult.ResultDictionary["id"] as string);
                        } 
                    });
                    tried = true;
                }
            }
        }
    }

    void Flist(IGraphResult result)
    {
        List<object> friends = DeserializeJSONFriends(result.RawResult);

        foreach (object f in friends)
        {
            Dictionary<string, object> friend = (Dictionary<string, object>)f;
        }
    }

    public  static List<object> DeserializeJSONFriends(string response)
    {
        var responseObject = Json.Deserialize(response) as Dictionary<string, object>;
        object objFriends;
        List<object> friendList = new List<object>();

        // Results from invitable_friends and friends are merged into one list; when neither key is
        // present the list is empty.
        if (responseObject.TryGetValue("invitable_friends", out objFriends))
        {
            // The list parsed from invitable_friends is used directly, so friends entries below
            // are appended to that same list.
            friendList = (List<object>)(((Dictionary<string, object>)objFriends)["data"]);
        }

        if (responseObject.TryGetValue("friends", out objFriends))
        {
            friendList.AddRange((List<object>)(((Dictionary<string, object>)objFriends)["data"]));
        }

        return friendList;
    }

    public void OnBtnAppInvite()
    {
        FB.Mobile.AppInvite(new System.Uri("https://fb.me/YOUR_APP_LINK_ID"), null, HandleResult);
        SessionManager.SetLogScreen("FB_AppInvite");
    }

    //Friends_Invite_To_Claim_Gift
    public void OnBtnAppRequest()
    {
        // The app_users filter limits the request's recipient picker to people who already use the
        // app.
        List<object> filters = new List<object>() { "app_users" };

        FB.AppRequest(
            "Let's play!", null, filters, null, 0, string.Empty, string.Empty, HandleResult);
        SessionManager.SetLogScreen("FB_AppRequest");
    }

    public void OnBtnLogIn()
    {
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        FB.LogInWithReadPermissions(perms, AuthCallback);
        SessionManager.SetLogScreen("FB_LogIn");
    }

    public void OnBtnLogOut()
    {
        SessionManager.SetFBID(string.Empty);
        FB.LogOut();
        SessionManager.SetLogScreen("FB_LogOut");
    }

    private void InitCallback()
	{
        // Init reports here whether it succeeded; failure is only logged.
        if (FB.IsInitialized) {
			    // Signal an app activation App Event
			    FB.ActivateApp();
		} else {
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}
	
	private void OnHideUnity(bool isGameShown)
	{
	}

	protected void HandleResult(IResult result)
	{
	}

	private void AuthCallback(ILoginResult result)
	{
	}

    /// <summary>
    /// Returns the named top-level field of a JSON object as a string, or null when it is missing;
    /// the value must be a string.
    /// </summary>
    public static string GetStringDeserializeJSON(string response, string field)
    {
        var responseObject = Json.Deserialize(response) as Dictionary<string, object>;
        object objValue;
        // The one-entry dictionary starts the field at null, so a missing key returns null.
        Dictionary<string, string> fieldValues = new Dictionary<string, string>() { { field, null } };

        if (responseObject.TryGetValue(field, out objValue))
        {
            fieldValues[field] = (string)objValue;
        }

        Debug.Log("Data: " + field + " " + fieldValues[field]);

        return fieldValues[field];
    }

	
}
