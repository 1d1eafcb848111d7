/*
 * Starts the Google Mobile Ads SDK and hands out Ad Manager banner views once it is ready.
 * InitializeSdk starts initialization on a thread-pool task, and the nested listener sets
 * SdkInitialized when the SDK reports completion. Until then every GetBannerView overload returns
 * null, so callers must handle a missing banner. The overloads differ in whether they set the ad
 * unit id, the ad size, or a listener that reports load success.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Com.Google.Android.Gms.Ads;
using Com.Google.Android.Gms.Ads.Admanager;
using Com.Google.Android.Gms.Ads.Initialization;
using TALTENEX.Fodbold.BLL.Media;
using AlreTor.BLL;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public static class GoogleAdsUtils
{
	private class SdkInitializationCompleteListener : Java.Lang.Object, IOnInitializationCompleteListener
	{
		public void OnInitializationComplete(IInitializationStatus p0)
		{
			SSLogger.Log("GoogleAds ## Sdk initialized");
			SdkInitialized = true;
		}
	}


	public static bool SdkInitialized { get; private set; }
	

	public static void InitializeSdk(Context context)
	{
		// Initialization is started off the calling thread, so this method returns before the SDK
		// is ready.
		Task.Run(() =>
		{
			MobileAds.Initialize(context, new SdkInitializationCompleteListener());
		});
	}


	public static AdManagerAdView GetBannerView(Context context, string id)
	{
		if (SdkInitialized is false)
		{
			return null;
		}

		var result = new AdManagerAdView(context);
		result.AdUnitId = id;

		return result;
	}
    
	public static AdManagerAdView GetBannerView(Context context, string id, AdSize adSize)
	{
		if (SdkInitialized is false)
		{
			return null;
		}

		var result = new AdManagerAdView(context);
		result.AdUnitId = id;
		result.AdSize = adSize;

		return result;
	}


	public static AdManagerAdView GetBannerView(Context context, AdSize adSize, Action<bool> adLoaded)
	{
		if (SdkInitialized is false)
		{
			return null;
		}
		
		var result = new AdManagerAdView(context);
		result.AdSize = adSize;
		result.AdListener = new GadBannerListener(adLoaded);

		return result;
	}


	public static AdManagerAdView GetBannerView(Context context, Action<bool> adLoaded)
	{
		if (SdkInitialized is false)
		{
			return null;
		}
		
		var result = new AdManagerAdView(context);
		result.AdListener = new GadBannerListener(adLoaded);

		return result;
	}


	/// <summary>
	/// Turns banner load outcomes into one callback: true when an ad loads, false when loading
	/// fails. A null callback is allowed.
	/// </summary>
	private class GadBannerListener : AdListener
	{
		private Action<bool> _adLoaded;


		public GadBannerListener(Action<bool> adLoaded)
		{
			_adLoaded = adLoaded;
		}


		public override void OnAdLoaded()
		{
			base.OnAdLoaded();
			_adLoaded?.Invoke(true);
		}


		public override void OnAdFailedToLoad(LoadAdError p0)
		{
			base.OnAdFailedToLoad(p0);
			_adLoaded?.Invoke(false);
		}
	}
}
