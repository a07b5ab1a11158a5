// Stand-in for Google Mobile Ads: no ad network is reached. LoadAd makes an ad ready, an interstitial
// is shown once per load, and a banner is visible after a load or Show until Hide.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class InterstitialAd
	{
		public readonly string adUnitId;
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			loaded = false;
		}
	}

	public class BannerView
	{
		public readonly string adUnitId;
		public bool visible { get; private set; }

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			visible = true;
		}

		public void Show()
		{
			visible = true;
		}

		public void Hide()
		{
			visible = false;
		}
	}
}
