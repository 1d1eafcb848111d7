/*
 * Renders a match's weather forecast tile and refreshes it whenever the view model's weather
 * changes. The constructor creates a WeatherViewModel from the configuration's match and pool ids
 * and then calls SetupRX. SetupRXValueObservables subscribes to the view model's Weather property
 * and routes each non-null value to UpdateWeather. InitTile builds the labels and images with
 * placeholder text, and UpdateWeather overwrites those labels with values from a WeatherDTO.
 * Because UpdateWeather writes to fields that InitTile assigns, InitTile has to have run before
 * the first non-null Weather arrives.
 */
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Styling;
using System;
using System.Linq;
using System.Reactive.Linq;
using Android.Content;
using Android.Widget;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using Math = System.Math;

namespace TALTENEX.Fodbold.Droid.AppUI.Weather;

/// <summary>
/// List tile that is bound to a WeatherViewModel, which is fixed to one match and pool when the
/// tile is created.
/// </summary>
public class WeatherListItemTileView : ListItemTileView, IViewFor<WeatherViewModel>
{
    /// <summary>
    /// Assigned in InitTile and rewritten by UpdateWeather; every other view in the tile is local
    /// to InitTile and is set up only once.
    /// </summary>
    private ImageView weatherImage;
    private FDKLabel weatherLabel;
    private FDKLabel windPressureLabel;
    private FDKLabel rainLabel;
    private FDKLabel sunSetLabel;

    #region IViewFor Interface implementation
    public WeatherViewModel ViewModel { get; set; }
    /// <summary>
    /// Untyped IViewFor access that forwards to the typed property; the setter casts, so assigning
    /// any other type throws InvalidCastException.
    /// </summary>
    object IViewFor.ViewModel
    {
        get { return ViewModel; }
        set { ViewModel = (WeatherViewModel)value; }
    }
    #endregion

    public WeatherListItemTileView(Context context, WeatherTileConfiguration configuration) : base(context, configuration)
	{
        // The view model must be assigned before SetupRX, because SetupRXValueObservables skips
        // the weather subscription while ViewModel is null.
        ViewModel = new WeatherViewModel(configuration.MatchId, configuration.PoolId);
        SetupRX();
    }

    #region Overrides
    /// <summary>
    /// Adds the weather subscription to valueObservables next to the base class's subscriptions.
    /// ObserveOn captures SynchronizationContext.Current at the moment this runs, so it must be
    /// called on the thread that owns the views for the label updates to land there.
    /// </summary>
    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();
        
        if (ViewModel != null)
        {
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.Weather)
                .Where(x => x != null)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(x => UpdateWeather(x)));
        }
    }
    
    /// <summary>
    /// Stacks four rows inside ContentView: the title, the symbol with the temperature, the wind,
    /// sunset and rain columns, and the source footer. Each row is pinned below the previous one
    /// with a 10 px gap. In the middle row, the sunset icon is centred and the wind and rain icons
    /// sit 45 px to its left and right, with each value label centred under its icon.
    /// </summary>
    protected override void InitTile()
    {
        base.InitTile();

        // Title
        var titleLayout = new SSConstraintLayout(Context);
        ContentView.Add(titleLayout);
        var titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size);
        titleLabel.Text = "Vejrudsigt";
        titleLayout.Add(titleLabel);
        
        // Weather Temperature
        var weatherLayout = new SSConstraintLayout(Context);
        ContentView.Add(weatherLayout);
        weatherImage = new ImageView(Context);
        weatherLayout.Add(weatherImage);
        weatherLabel = LabelFactory.Create(Context, StyleManager.AppFont.H2.Font, StyleManager.AppFont.H2.Size);
        // The placeholder texts stay visible until UpdateWeather receives a non-null WeatherDTO.
        weatherLabel.Text = "--°";
        weatherLayout.AddSubview(weatherLabel);
        
        var windAndSunSetLayout = new SSConstraintLayout(Context);
        ContentView.Add(windAndSunSetLayout);
        var windImage = new ImageView(Context);
        windImage.SetImageResource(Resource.Drawable.ic_wind);
        windAndSunSetLayout.Add(windImage);
        windPressureLabel = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size);
        windPressureLabel.Text = "-.- m/s";
        windAndSunSetLayout.Add(windPressureLabel);
        var sunSetImage = new ImageView(Context);
        sunSetImage.SetImageResource(Resource.Drawable.ic_sunset);
        windAndSunSetLayout.Add(sunSetImage);
        sunSetLabel = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size);
        sunSetLabel.Text = "Kl. --:--";
        windAndSunSetLayout.Add(sunSetLabel);
        var rainImage = new ImageView(Context);
        rainImage.SetImageResource(Resource.Drawable.ic_rain);
        windAndSunSetLayout.Add(rainImage);
        rainLabel = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size);
        rainLabel.Text = "-.- mm";
        windAndSunSetLayout.Add(rainLabel);
        
        // Footer
        var footerLayout = new SSConstraintLayout(Context);
        ContentView.Add(footerLayout);
        var footerLabel = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size);
        footerLabel.Text = "Baseret på data fra MET Norge";
        footerLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        footerLayout.Add(footerLabel);
       
        // Constraints
        ANLayoutConstraints.Activate(
            titleLayout.ConstrainLeft(20.Px()),
            titleLayout.ConstrainRight(20.Px()),
            titleLayout.ConstrainTop(20.Px()),
            titleLayout.ConstrainHeightGreaterThanOrEqualTo(25.Px()),
            
            titleLabel.ConstrainLeft(),
            titleLabel.ConstrainWidthGreaterThanOrEqualTo(25.Px()),
            titleLabel.ConstrainHeightGreaterThanOrEqualTo(25.Px()),

            weatherLayout.ConstrainTopToBottom(titleLayout, 10.Px()),
            weatherLayout.ConstrainCenterX(),
            weatherLayout.ConstrainWrapWidth(),
            weatherLayout.ConstrainHeightGreaterThanOrEqualTo(50.Px()),
            
            weatherImage.ConstrainCenterY(),
            weatherImage.ConstrainWidthGreaterThanOrEqualTo(50.Px()),
            weatherImage.ConstrainHeightGreaterThanOrEqualTo(50.Px()),

            weatherLabel.Constrain(ConstraintAnchor.Left, weatherImage, ConstraintAnchor.Right, 5.Px()),
            weatherLabel.ConstrainCenterY(),
            weatherLabel.ConstrainWrapHeight(),
            weatherLabel.ConstrainWrapWidth(),
            
            windAndSunSetLayout.ConstrainLeft(20.Px()),
            windAndSunSetLayout.ConstrainRight(20.Px()),
            windAndSunSetLayout.ConstrainTopToBottom(weatherLayout, 10.Px()),
            windAndSunSetLayout.ConstrainHeightGreaterThanOrEqualTo(60.Px()),
            
            windImage.Constrain(ConstraintAnchor.Right, sunSetImage, ConstraintAnchor.Left, 45.Px()),
            windImage.ConstrainTop(),
            windImage.ConstrainWidth(35.Px()),
            windImage.ConstrainHeight(35.Px()),
            
            windPressureLabel.ConstrainCenterX(windImage),
            windPressureLabel.ConstrainTopToBottom(windImage, 5.Px()),
            windPressureLabel.ConstrainWrapWidth(),
            windPressureLabel.ConstrainWrapHeight(),
            
            sunSetImage.ConstrainCenterX(),
            sunSetImage.ConstrainTop(),
            sunSetImage.ConstrainWidth(35.Px()),
            sunSetImage.ConstrainHeight(35.Px()),

            sunSetLabel.ConstrainCenterX(sunSetImage),
            sunSetLabel.ConstrainTopToBottom(sunSetImage, 5.Px()),
            sunSetLabel.ConstrainWrapWidth(),
            sunSetLabel.ConstrainWrapHeight(),

            rainImage.Constrain(ConstraintAnchor.Left, sunSetImage, ConstraintAnchor.Right, 45.Px()),
            rainImage.ConstrainTop(),
            rainImage.ConstrainWidth(35.Px()),
            rainImage.ConstrainHeight(35.Px()),
            
            rainLabel.ConstrainCenterX(rainImage),
            rainLabel.ConstrainTopToBottom(rainImage, 5.Px()),
            rainLabel.ConstrainWrapWidth(),
            rainLabel.ConstrainWrapHeight(),
            
            footerLayout.ConstrainLeft(20.Px()),
            footerLayout.ConstrainRight(20.Px()),
            footerLayout.ConstrainTopToBottom(windAndSunSetLayout, 10.Px()),
            footerLayout.ConstrainHeightGreaterThanOrEqualTo(25.Px()),
            
            footerLabel.ConstrainCenterX(),
            footerLabel.ConstrainTop(),
            footerLabel.ConstrainBottom(20.Px()),
            footerLabel.ConstrainWrapWidth(),
            footerLabel.ConstrainWrapHeight());
    }
    #endregion
    
    #region Private
    /// <summary>
    /// Maps one WeatherDTO onto the tile. Wind and rain are rounded to one decimal with
    /// Math.Round's default to-even rule, so 3.46 shows "3.5 m/s" and 2.25 shows "2.2". The number
    /// is formatted with the current culture, so the decimal separator can be a comma.
    /// </summary>
    private void UpdateWeather(WeatherDTO weather)
    {
        if (weather != null)
        {
            // Spaces are stripped so the code forms part of a drawable name; for example, "partly
            // cloudy" resolves to "yrweathersymbol_partlycloudy".
            var weatherCode = weather.SymbolCode.Replace(" ", "");
            weatherImage.SetResourceImage("yrweathersymbol_" + weatherCode);
            // The temperature is shown without rounding or a format string, exactly as its
            // ToString produces it.
            weatherLabel.Text = weather.Temperature.ToString() + "°"; 
            windPressureLabel.Text = $"{Math.Round(weather.WindSpeed, 1)} m/s";
            rainLabel.Text = $"{Math.Round(weather.Rain, 1)} mm";
            // A missing sunset time puts back the same placeholder that InitTile shows; otherwise
            // it is shown as a 24-hour time such as "Kl. 21:47".
            sunSetLabel.Text = weather.SunDown == null ? "Kl. --:--" : "Kl. " + weather.SunDown.Value.ToString("HH:mm");
        }
    }
    #endregion
}
