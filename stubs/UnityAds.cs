// Stand-in for Unity Ads: no ad network is reached. Once initialized an ad is always ready;
// showing one does nothing.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;
		public static bool testMode;

		public static void Initialize(string gameId)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show()
		{
		}
	}
}
