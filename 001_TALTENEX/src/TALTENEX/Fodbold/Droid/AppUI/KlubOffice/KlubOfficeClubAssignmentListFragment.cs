/*
 * Builds the Android page that lists club assignments for a ClubAccessModel in a flexible-scroll
 * layout. The constructor sets the page's look and mode, then creates the view model. Once header
 * items are set, the page installs FlexibleDataSource. That data source builds the floating
 * header, a content header and a PagerFragment as the bottom part. The pager's only page is a
 * recycler view, which it stores back on the page, and taps on the list write the chosen IndexPath
 * into the view model. The view model's form starts from OnRecyclerViewSet, so it starts only
 * after a recycler view has been set.
 */
using static System.AppPageManager;
using System.Linq;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;
namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

[Page("KlubOfficeClubAssignmentListPage")]
public class KlubOfficeClubAssignmentListFragment : FragmentBase, IViewFor<KlubOfficeClubAssignmentListViewModel>, IViewFor, IActivatableView {
	/// <summary>
	/// Typed view of BaseViewModel; the getter's cast throws if BaseViewModel holds a different
	/// view model type.
	/// </summary>
	public new KlubOfficeClubAssignmentListViewModel ViewModel {
		get {
			return (KlubOfficeClubAssignmentListViewModel)BaseViewModel;
		}
		set {
			BaseViewModel = value;
		}
	}

	/// <summary>
	/// Explicit IViewFor implementation so untyped ReactiveUI access reads and writes the same
	/// BaseViewModel; setting any other type throws InvalidCastException.
	/// </summary>
	object IViewFor.ViewModel {
		get {
			return ViewModel;
		}
		set {
			ViewModel = (KlubOfficeClubAssignmentListViewModel)value;
		}
	}

	public KlubOfficeClubAssignmentListFragment(ClubAccessModel clubAccess, string subtitle)
	: base() {
		Mode = PageMode.FlexibleController;
		PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
		BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
		StatusBarStyle = VisualAppearance.Light;
		PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
		HoldRecyclerViewRevealUntilRendered = true;
		ReceiveGlobalScrollUpdates = true;
		UIFeatures = new[] {
			TALTENEX.Fodbold.BLL.UIFeature.FloatingMenu,
			TALTENEX.Fodbold.BLL.UIFeature.FlatListView
		};
		// PageMode and AssociatedUIFeatures are copied from Mode and UIFeatures, so both must be
		// assigned above this line.
		ViewModel = new KlubOfficeClubAssignmentListViewModel(clubAccess) {
			ViewSubtitle = subtitle,
			PageMode = Mode,
			AssociatedUIFeatures = UIFeatures
		};
	}

	/// <summary>
	/// Navigation entry point; unpacks the request's payload and subtitle into the main
	/// constructor.
	/// </summary>
	public KlubOfficeClubAssignmentListFragment(PageRequest<ClubAccessModel> pageRequest)
	: this(pageRequest.Payload, pageRequest.PageSubtitle) {
	}

	public override void ViewDidLoad() {
		base.ViewDidLoad();
		SetDefaultNavigationBarButtons();
		SetupRX();
	}

	protected override void OnPageHeaderItemsWasSet() {
		base.OnPageHeaderItemsWasSet();
		InitFlexibleController(new FlexibleDataSource(this));
	}

	protected override void OnRecyclerViewSet() {
		base.OnRecyclerViewSet();
		ViewModel.InitForm();
	}

	public override void OnGlobalScrollStarted(Direction direction) {
		base.OnGlobalScrollStarted(direction);
		// Only an upward scroll collapses the top-aligned form; other directions get the base
		// behaviour alone.
		if (direction == Direction.Up) {
			CollapseContentTopAlignedForm();
		}
	}

	class FlexibleDataSource : FlexibleScrollDataSource {
		private readonly KlubOfficeClubAssignmentListFragment _fragment;

		public FlexibleDataSource(KlubOfficeClubAssignmentListFragment fragment) : base(false) {
			_fragment = fragment;
		}

		public override FlexibleScrollHeaderFragment GetHeader() {
			// Takes the first header item whose Extras is a PageHeaderConfiguration; the remaining
			// configuration items are passed to the factory and to the page together.
			var headerItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
			if (headerItem != null) {
				// If the factory returns null, the base header is used instead.
				Header = PageHeaderFactory.CreateHeaderFragment(headerItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
				_fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
			} else {
				Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
			}
			return Header;
		}

		public override Android.Views.ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color) {
			// A null color falls back to the page's BottomContentBackgroundColor.
			return new ContentViewHeader(_fragment.Activity) {
				BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
			};
		}

		public override Fragment GetBottom() {
			// The pager is stored on the page so the page keeps a reference to its bottom content.
			_fragment.PagerController = new PagerFragment(_fragment);
			return _fragment.PagerController;
		}
	}

	class PagerFragment : FootballContentPagerFragment {
		private readonly KlubOfficeClubAssignmentListFragment _fragment;

		public PagerFragment(KlubOfficeClubAssignmentListFragment fragment) {
			_fragment = fragment;
		}

		public PagerFragment() {
		}

		protected override Fragment GetPage(int index) {
			// The selection callback stores each tapped IndexPath in SelectedListIndexPath, and
			// the recycler view comes back through the out parameter.
			var flexibleFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context, _fragment.ViewModel.GetListFilterControlConfiguration(), _fragment.UIFeatures, (IndexPath indexPath) => {
				_fragment.ViewModel.SelectedListIndexPath = indexPath;
			}, out var recyclerView);
			// Handing the recycler view to the page lets the page's own list handling, including
			// OnRecyclerViewSet, work against it.
			_fragment.RecyclerView = recyclerView;
			return SetIndexedPage(flexibleFragment, index);
		}
	}
}
