// Stand-in for the Facebook SDK for Unity: no Facebook is reached. The signed-in Facebook user is the
// AccessToken that the test or the start gives (AccessToken.CurrentAccessToken); FB keeps the calls it
// was given in FB.calls; dialogs, with nobody at them, answer as closed. MiniJSON hands on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface IGraphResult : IResult { }
	public interface ILoginResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IAppInviteResult : IResult { }

	public class Result : IGraphResult, ILoginResult, IAppRequestResult, IAppInviteResult
	{
		public string Error { get; private set; }
		public string RawResult { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }

		internal Result(string error, object answer)
		{
			Error = error;
			if (answer != null)
			{
				RawResult = JsonSerializer.Serialize(answer);
				ResultDictionary = (IDictionary<string, object>)MiniJSON.Json.Deserialize(RawResult);
			}
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken;
		public readonly string UserId;

		public AccessToken(string userId)
		{
			UserId = userId;
		}
	}

	public static class FB
	{
		public static readonly List<string> calls = new List<string>();
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		/// <summary>
		/// onHideUnity is never called here, whereas the SDK calls it when its overlay hides or
		/// shows the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
			calls.Add("ActivateApp");
		}

		// Only the signed-in user's own object is known here: "/me?fields=id" answers with its id.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			calls.Add("API " + query);
			if (!IsLoggedIn)
				callback(new Result("not logged in", null));
			else if (query != "/me?fields=id")
				callback(new Result("unknown query " + query, null));
			else
				callback(new Result(null, new Dictionary<string, string> { { "id", AccessToken.CurrentAccessToken.UserId } }));
		}

		// A Facebook session already given logs in; else the login dialog is closed by nobody.
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			calls.Add("LogInWithReadPermissions " + string.Join(",", permissions));
			callback(IsLoggedIn ? new Result(null, new Dictionary<string, string> { { "user_id", AccessToken.CurrentAccessToken.UserId } }) : Closed());
		}

		public static void LogOut()
		{
			calls.Add("LogOut");
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Only message and filters are used; the recipients, exclusions, limit, data and title are
		/// ignored.
		/// </summary>
		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			calls.Add("AppRequest " + message + " " + string.Join(",", filters));
			callback(Closed());
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
			{
				calls.Add("AppInvite " + appLinkUrl);
				callback(Closed());
			}
		}

		private static Result Closed()
		{
			return new Result(null, new Dictionary<string, bool> { { "cancelled", true } });
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double.
		public static object Deserialize(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return Convert(document.RootElement);
		}

		private static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> obj = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						obj[p.Name] = Convert(p.Value);
					return obj;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(Convert(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long n;
					return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
