/*
 * Wraps a Google Ad Manager banner in a constraint layout and manages its lifetime. Build or
 * LoadAd creates the banner through GoogleAdsUtils, LoadAd sets the unit and size and requests an
 * ad, and Destroy tears the banner down. The load callback fades the banner in on success or calls
 * OnLoadAdFailed on failure. Removal from the superview destroys the banner, and a later LoadAd
 * builds a new one, so the same instance can be reused.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using Com.Google.Android.Gms.Ads;
using Com.Google.Android.Gms.Ads.Admanager;
using System;

namespace TALTENEX.Fodbold.Droid.AppUI.GoogleAds;

public class FootballGoogleAdsView : SSConstraintLayout
{
    private AdManagerAdView? _adView = null;
    private int _physicalWidth;
    public AdManagerAdView? AdView => _adView;
    public Action? OnLoadAdFailed { get; set; }
    public Size? FixedSize { get; set; }


    public FootballGoogleAdsView(Android.Content.Context context) : base(context)
    {
    }


    protected override void RemovedFromSuperview()
    {
        base.RemovedFromSuperview();

        Destroy();
    }


    public void Build()
    {
        CreateAdView();
    }


    private void CreateAdView()
    {
        // This is the screen width minus a 25-unit inset, and it is used below as the banner
        // height when no FixedSize is set. For example, a 1080 screen where 25.Px() is 75 gives a
        // banner 1005 tall.
        _physicalWidth = Screen.Width - 25.Px();

        _adView = GoogleAdsUtils.GetBannerView(Context, success =>
        {
            // The callback can arrive after Destroy has cleared _adView, and it is then ignored.
            if (_adView == null)
            {
                return;
            }

            if (success)
            {
                _adView!.FadeAlphaTo(1f);
            }
            else
            {
                OnLoadAdFailed?.Invoke();
            }
        });

        if (_adView == null)
        {
            return;
        }

        // Keep it seperated from view below
        _adView.SetRoundedBackground(StyleManager.AppColor.White.Color, 10.Px());

        AddViewWithId(_adView);

        if (FixedSize != null)
        {
            ANLayoutConstraints.Activate(
                _adView.ConstrainSize(FixedSize),
                _adView.ConstrainTop(),
                _adView.ConstrainCenterX());
        }
        else
        {
            ANLayoutConstraints.Activate(
                    _adView.ConstrainFillWidth(),
                    _adView.ConstrainTop(),
                    _adView.ConstrainHeight(_physicalWidth)
                );
        }

        SSLogger.Log("GAD ## AdView created");
    }


    public void RecreateAdView()
    {
        Destroy();
        CreateAdView();
    }


    public void Destroy()
    {
        if (_adView == null)
        {
            return;
        }

        _adView.Destroy();
        _adView.RemoveFromParent();
        _adView.Dispose();
        _adView = null;

        SSLogger.Log("GAD ## AdView destroyed");
    }


    public void LoadAd(PageAdsModel ad, bool isReload = false)
    {
        if (_adView == null)
        {
            CreateAdView();
        }

        if (_adView == null)
        {
            return;
        }
       
        // An ad is requested only when the unit id changes, so repeated LoadAd calls with the same
        // model do nothing. A banner that already carries another unit is destroyed and rebuilt
        // before the new unit and size are set.
        if (_adView.AdUnitId != ad.AdUnitId)
        {
            if (_adView.AdUnitId != null)
            {
                RecreateAdView();

                if (_adView == null)
                {
                    return;
                }
            }
            
            _adView.AdUnitId = ad.AdUnitId;
            _adView.AdSize = new(ad.Width, ad.Height);

            _adView.LoadAd(new AdManagerAdRequest.Builder().Build());

            SSLogger.Log("GAD ## Ad loaded");
        }
    }
}
