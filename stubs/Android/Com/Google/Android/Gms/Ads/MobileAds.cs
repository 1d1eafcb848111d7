// Plain stand-in (stubs/) for Google's mobile ads SDK: initialising completes at once; an ad request reaches no ad server,
// so loading an ad fails and the view's listener hears so.
namespace Com.Google.Android.Gms.Ads
{
    public partial class MobileAds : Java.Lang.Object
    {
        /// <summary>
        /// The listener is called at once on the calling thread here, unlike the SDK, which calls
        /// it later, when initialization completes.
        /// </summary>
        public static void Initialize(global::Android.Content.Context context, Initialization.IOnInitializationCompleteListener listener)
            => listener?.OnInitializationComplete(new Initialization.InitializationStatus());
    }

    public partial class AdSize : Java.Lang.Object
    {
        public AdSize(int width, int height) { Width = width; Height = height; }

        public int Width { get; }

        public int Height { get; }
    }

    public partial class AdError : Java.Lang.Object
    {
        public AdError(int code, string message, string domain) { Code = code; Message = message; Domain = domain; }

        public int Code { get; }

        public string Message { get; }

        public string Domain { get; }
    }

    public partial class LoadAdError : AdError
    {
        public LoadAdError(int code, string message, string domain) : base(code, message, domain) { }
    }

    public abstract partial class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }

        public virtual void OnAdFailedToLoad(LoadAdError p0) { }
    }

    public partial class AdRequest : Java.Lang.Object
    {
        public const int ErrorCodeNetworkError = 2;
    }

    /// <summary>A banner view: it keeps its unit id, size and listener; loading fails with a network error after the current UI work.</summary>
    public partial class BaseAdView : global::Android.Views.ViewGroup
    {
        public BaseAdView(global::Android.Content.Context context) : base(context) { }

        public string AdUnitId { get; set; }

        public AdSize AdSize { get; set; }

        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request)
        {
            var listener = AdListener;
            new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() =>
                listener?.OnAdFailedToLoad(new LoadAdError(AdRequest.ErrorCodeNetworkError, "No ad server on this device.", "com.google.android.gms.ads")));
        }

        public void Pause() { }

        public void Resume() { }

        /// <summary>
        /// Only the listener is dropped here; the SDK's destroy also releases the view and its ad.
        /// </summary>
        public void Destroy() => AdListener = null;
    }
}

namespace Com.Google.Android.Gms.Ads.Initialization
{
    public partial interface IInitializationStatus : global::Android.Runtime.IJavaObject
    {
    }

    public partial interface IOnInitializationCompleteListener : global::Android.Runtime.IJavaObject
    {
        void OnInitializationComplete(IInitializationStatus p0);
    }

    public partial class InitializationStatus : Java.Lang.Object, IInitializationStatus
    {
    }
}

namespace Com.Google.Android.Gms.Ads.Admanager
{
    public partial class AdManagerAdView : BaseAdView
    {
        public AdManagerAdView(global::Android.Content.Context context) : base(context) { }
    }

    public partial class AdManagerAdRequest : AdRequest
    {
        public partial class Builder : Java.Lang.Object
        {
            public AdManagerAdRequest Build() => new AdManagerAdRequest();
        }
    }
}
