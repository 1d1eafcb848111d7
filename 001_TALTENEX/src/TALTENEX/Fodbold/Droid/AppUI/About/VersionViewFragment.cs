/*
 * Shows the app's About page: a floating page header titled "OM FODBOLD" with a button that opens
 * a browser page, a gray content header, and a scroll view holding one About tile. The whole view
 * is built by InitView. ViewDidLoad calls InitView directly, and a reactive subscription calls it
 * again whenever the view model's PageHeaderItems changes to a non-null value. Going back from the
 * page first deletes internal-storage diagnostic info files.
 */
using System.Reactive.Linq;
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ValvaVex.ViewModel.About;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.BLL.CurrentPlatform.Utilities;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.About;

public class VersionViewFragment : FragmentBase, IViewFor<VersionViewModel>
{
	public VersionViewModel ViewModel
	{
		// The view model lives in the base class's BaseViewModel and is cast on every read.
		get => (VersionViewModel) BaseViewModel;
		set => BaseViewModel = value;
	}


	/// <summary>
	/// Non-generic IViewFor access for ReactiveUI; the setter casts, so assigning an object of
	/// another type throws InvalidCastException.
	/// </summary>
	object IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (VersionViewModel) value;
	}


	/// <summary>
	/// The page's colors, status bar style, header image and floating-menu feature are fixed here,
	/// and the fragment creates its own view model, before any lifecycle call.
	/// </summary>
	public VersionViewFragment()
	{
		PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
		StatusBarStyle = VisualAppearance.Light;
		PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
		UIFeatures = new[] { UIFeature.FloatingMenu };
		ViewModel = new VersionViewModel();
	}
	

	protected override void SetupRXValueObservables()
	{
		base.SetupRXValueObservables();

		// Null values are filtered out. ObserveOn uses the synchronization context captured when
		// this method runs, so InitView reruns on that context.
		valueObservables.Add(ViewModel
			.WhenAnyValue(vm => vm.PageHeaderItems)
			.Where(x => x != null)
			.ObserveOn(System.Threading.SynchronizationContext.Current)
			.Subscribe(x =>
			{
				this.InitView();
			}));
	}


	public override void ViewDidLoad()
	{
		base.ViewDidLoad();

		SetDefaultNavigationBarButtons();

		SetupRX();

		InitView();
	}
	

	public override bool OnBackNavigation()
	{
		// Diagnostic info files are cleared before the base class handles the back navigation.
		StorageUtils.Diagnostics.DeleteAnyInternalStorageInfoFiles();
		return base.OnBackNavigation();
	}


	#region View

	private void InitView()
	{
		// One horizontal icon button, with separators on all sides, that opens the version
		// contents page in the browser.
		var buttonGroupConfiguration = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
			Orientation.Horizontal,
			ButtonGroupConfiguration.Separator.All, new ButtonConfiguration()
				.SetText("Se indholdet af versionen her")
				.SetIconBundleResource("Info_80")
				.SetIconSize(24.Px())
				.SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
				.SetAction(() => BrowserUtils.LaunchBrowser("https://klubservice.example/fodbold-app/opdateringer/")));

		var pageHeaderConfiguration = new PageHeaderConfiguration()
		{
			Title = "OM FODBOLD".ToUpper()
		};
		
		pageHeaderConfiguration.ChildControlConfigurations.Add(buttonGroupConfiguration);

		PageHeaderView = PageHeaderFactory.CreateBaseFloating(Context, pageHeaderConfiguration);

		SafeView.Add(PageHeaderView);

		// The header is pinned to the top margin, fills the width with a 15.Px() inset, and wraps
		// its content height.
		ANLayoutConstraints.Activate(
			PageHeaderView.ConstrainTop(StyleManager.Dimension.PageHeaderTopMargin),
			PageHeaderView.ConstrainFillWidth(15.Px()),
			PageHeaderView.ConstrainWrapHeight()
		);

		var contentViewHeader = ContentViewHeaderFactory.Create(Context, StyleManager.AppColor.BackgroundGray.Color);
		SafeView.Add(contentViewHeader);
		
		// The content header sits directly below the page header, separated by the bottom margin,
		// at the default fixed height.
		ANLayoutConstraints.Activate(
			contentViewHeader.Constrain(ConstraintAnchor.Top, PageHeaderView, ConstraintAnchor.Bottom, StyleManager.Dimension.PageHeaderBottomMargin),
			contentViewHeader.ConstrainFillWidth(),
		    contentViewHeader.ConstrainHeight(ContentViewHeader.DefaultHeight)
		);

		// The scroll view fills the space below the content header and receives a gray stacked
		// container for the tile.
		ScrollView = ScrollViewFactory.AddBelow(SafeView, contentViewHeader, null, UIFeatures);

		var stackedView = new RelativeLayout(Context);
		stackedView.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
		ScrollView.AddStackedSubview(stackedView);
		stackedView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

		var aboutTileView = new AboutTileView(
			Context,
			new ListItemTileConfiguration(TileIdentifier.VersionListItem)
		);

		stackedView.Add(aboutTileView);

		// White rounded background with a 5.Px() radius on each corner; the tile is inset from
		// both sides by the tile title margin.
		aboutTileView.Background = ShapeFactory.RoundedRect
			.CreateDrawable(StyleManager.AppColor.White.Color, 5.Px(), 5.Px(), 5.Px(), 5.Px());
		
		aboutTileView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent,
			new Margins(StyleManager.Dimension.TileTitleSideMargin, 0, StyleManager.Dimension.TileTitleSideMargin, 0));
		
		ScrollView.UpdateBottomFill(StyleManager.AppColor.BackgroundGray.Color);

		// Fades the scroll view in once its contents are in place.
		ScrollView.FadeTo(1);
	}

	#endregion
}
