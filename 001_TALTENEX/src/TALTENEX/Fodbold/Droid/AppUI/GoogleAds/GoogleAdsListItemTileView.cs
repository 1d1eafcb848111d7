/*
 * Shows a FootballGoogleAdsView inside a list tile and ties the banner to the cell's lifecycle.
 * The banner is built in InitTile and loaded when UpdateTile receives a PageAdsModel. It is paused
 * and resumed with the cell and destroyed when the cell ends.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.GoogleAds;

public class GoogleAdsListItemTileView : ListItemTileView
{
    private FootballGoogleAdsView _adView;

    public GoogleAdsListItemTileView(Android.Content.Context context, 
        ListItemTileConfiguration configuration) : 
        base(context, configuration)
    {
        Configuration = configuration;
    }


    protected override void InitTile()
    {
        base.InitTile();

        _adView = new(Context);
        ContentView.Add(_adView);

        _adView.Build();

        ANLayoutConstraints.Activate(
                _adView.ConstrainFillWidth(),
                _adView.ConstrainTop(),
                _adView.ConstrainHeightGreaterThanOrEqualTo(0)
            );       
    }


    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);

        if (data is PageAdsModel ad)
        {
            _adView.LoadAd(ad);
        }
    }


    public override void CellDidPause()
    {
        base.CellDidPause();

        // The null checks cover a banner that was destroyed or not yet created.
        _adView?.AdView?.Pause();
    }


    public override void CellWillDisplay()
    {
        base.CellWillDisplay();

        _adView?.AdView?.Resume();
    }


    public override void CellWillEnd()
    {
        base.CellWillEnd();

        // Destroy clears the inner banner, so a later UpdateTile on this tile makes LoadAd build a
        // new one.
        _adView?.Destroy();
    }
}
