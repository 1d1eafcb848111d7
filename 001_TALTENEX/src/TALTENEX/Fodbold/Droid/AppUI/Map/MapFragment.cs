/*
 * Shows a page with a slim header (view model title plus the map model's location name) above a
 * rounded map, then fills the map with sponsor location pins. Control runs in a chain. ViewDidLoad
 * subscribes to the view model and builds the views. The map's initialization callback asks the
 * view model to fetch sponsor locations. When SponsorLocations first becomes non-null, the
 * subscription calls ShowSponsorLocations on the captured synchronization context. That method
 * scales the pin images, matches each location to its image by file-name key and hands the pins to
 * the map view's model as ExtraPins.
 */
using System;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Threading;
using System.Reactive.Linq;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Maps;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.CurrentPlatform.Maps;

namespace TALTENEX.Fodbold.Droid.AppUI.Map
{
  public class MapFragment : FragmentBase, IViewFor<MapViewModel>
  {
    #region Members

    private SlimPageHeaderView _headerView;
    private SSMapView _mapView;

    private Bundle _savedInstanceState;
    private Handler _getSponsorLocationsHandler;

    #endregion  // Members


    #region Binding

    /// <summary>
    /// The view model lives in the base class's BaseViewModel and is cast on every read, so
    /// assigning anything other than a MapViewModel through the IViewFor setter throws an
    /// InvalidCastException.
    /// </summary>
    public new MapViewModel ViewModel
    {
      get => (MapViewModel)BaseViewModel;
      set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
      get => ViewModel;
      set => ViewModel = (MapViewModel)value;
    }

    protected override void SetupRXValueObservables()
    {
      base.SetupRXValueObservables();
      // SkipWhile drops only the leading null values, so the first call happens when locations
      // first arrive and every later change is passed on. ObserveOn uses the context current at
      // subscription time, so ShowSponsorLocations runs where the map view can be updated.
      valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SponsorLocations).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x => ShowSponsorLocations()));
    }

    #endregion


    #region Life cycle

    /// <summary>
    /// Sets the page styling and builds the view model from the map model that the header and map
    /// both read.
    /// </summary>
    public MapFragment(MapModel mapModel)
    {
      PageBackgroundColor = StyleManager.AppColor.White.Color;
      StatusBarStyle = VisualAppearance.Dark;
      BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
      Mode = PageMode.Normal;

      ViewModel = new MapViewModel(mapModel);
    }

    /// <summary>
    /// Android recreates fragments through a public parameterless constructor. This one sets
    /// neither a view model nor page styling.
    /// </summary>
    public MapFragment() { }

    public override void OnSaveInstanceState(Bundle outState)
    {
      base.OnSaveInstanceState(outState);
    }

    protected override void RestoreSavedInstanceState(Bundle savedInstanceState)
    {
      base.RestoreSavedInstanceState(savedInstanceState);
    }

    public override void ViewDidLoad()
    {
      base.ViewDidLoad();

      SetDefaultNavigationBarButtons(null);

      // SetupRX runs before InitView, which creates the map whose initialization callback starts
      // the sponsor location request.
      SetupRX();
      InitView();
    }

    public override bool OnBackNavigation()
    {
      _getSponsorLocationsHandler?.Dispose();
      _getSponsorLocationsHandler = null;

      return base.OnBackNavigation();
    }

    #endregion  // Life cycle


    #region Init layout

    private void InitView()
    {
      InitHeader();
      InitMap();
    }

    private void InitHeader()
    {
      // Create header view
      _headerView = PageHeaderFactory.CreateSlim(Context, new SlimPageHeaderConfiguration { Title = ViewModel.ViewTitle, Summary = ViewModel.MapModel.LocationName });
      _headerView.Id = NextControlId();
      // The header is then pinned to the top and spans the full width with 15 px insets, wrapping
      // its height; the map below is anchored to its bottom.
      SafeView.Add(_headerView);

      // Layout
      ANLayoutConstraints.Activate([
        _headerView.ConstrainTop(),
        _headerView.ConstrainFillWidth(15.Px()),
        _headerView.ConstrainWrapHeight()
      ]);
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      this._savedInstanceState = savedInstanceState;
    }

    private async void InitMap()
    {
      // Map
      _mapView = new SSMapView(Activity, ViewModel.MapModel) { CornerRadius = 25.Px() };
      // The map sits directly under the header, and its bottom is inset by the system navigation
      // bar height so it is not covered by that bar.
      SafeView.Add(_mapView);

      // Layout
      ANLayoutConstraints.Activate([
        _mapView.ConstrainTopToBottom(_headerView),
        _mapView.ConstrainFillWidth(),
        _mapView.ConstrainHeight(0),
        _mapView.ConstrainBottom(DisplayHelper.SharedInstance.SystemNavigationBarHeight)
      ]);

      // Load the sponsor locations once the map has been initialized
      _mapView.OnMapInititlized = x =>
      {
        // Only a callback whose second tuple item is true triggers the request; otherwise no
        // sponsor locations are fetched and no pins appear.
        if (x.Item2)
          ViewModel.GetSponsorLocations();
      };
    }

    private void ShowSponsorLocations()
    {
      List<MapPinModel> pins = new List<MapPinModel>();

      // Each entry keeps its key and original base64 data and adds a decoded bitmap, so a later
      // call re-decodes from the original data instead of shrinking an already resized image.
      List<(string key, string imageBase64, object nativeImage)> replacements = new();
      ViewModel.LocationPinImages.ForEach(x =>
      {
        // Resize the pin images to a fixed size
        Bitmap bitmap = ImageUtils.Base64ToBitmap(x.ImageData);
        bitmap = ImageUtils.ResizeBitmap(bitmap, 28.Px(), 28.Px());
        replacements.Add((x.Key, x.ImageData, bitmap));
      });
      // The list is swapped in one step after all images are converted, so the lookups below see
      // the native bitmaps.
      ViewModel.LocationPinImages.ReplaceAll(replacements);

      ViewModel.SponsorLocations.ForEach(x =>
      {
        // The key is the image URL's file name without extension, so a URL ending in pins/cafe.png
        // yields "cafe", which must match a LocationPinImages key.
        string key = System.IO.Path.GetFileNameWithoutExtension(x.LocationPinImageUrl);
        object nativeImage = ViewModel.LocationPinImages.FirstOrDefault(y => y.Key == key).ReferenceObject;

        pins.Add(new MapPinModel(x.Latitude, x.Longitude, x.Name, x)
        {
          Id = x.Id.ToString(),
          NativeImage = nativeImage,
          IconName = key,
          Data = new Tuple<string, string, int>(x.Address, x.City, x.Zip),
          Subtitle = x.DetailText
        });
      });

      // Pins are handed over in one assignment to the map view's model, replacing any extra pins
      // set by a previous call.
      _mapView.ViewModel.Model.ExtraPins = pins;
    }

    #endregion  // Init layout
  }
}
