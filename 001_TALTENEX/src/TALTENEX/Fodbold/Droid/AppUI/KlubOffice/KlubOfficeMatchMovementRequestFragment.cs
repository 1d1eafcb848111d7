/*
 * Runs the Android page for a single match movement request, built from a
 * KlubOfficeMatchMovementRequestPageRequest, in a flexible-scroll layout. The data source supplies
 * the floating header, a content header and a pager. The pager's page creates a recycler view,
 * stores it on the page and then asks the view model to fill its list items. The page also answers
 * Rx view interactions: a reject-dialog interaction opens a wide dialog holding
 * KlubOfficeMatchMovementRejectDialogContentView, and the interaction is then marked handled.
 */
using static System.AppPageManager;
using System.Linq;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;
namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

[Page("KlubOfficeMatchMovementRequestPage")]
public class KlubOfficeMatchMovementRequestFragment : FragmentBase, IViewFor<KlubOfficeMatchMovementRequestViewModel>, IViewFor, IActivatableView {
	public new KlubOfficeMatchMovementRequestViewModel ViewModel {
		get {
			return (KlubOfficeMatchMovementRequestViewModel)BaseViewModel;
		}
		set {
			BaseViewModel = value;
		}
	}

	object IViewFor.ViewModel {
		get {
			return ViewModel;
		}
		set {
			ViewModel = (KlubOfficeMatchMovementRequestViewModel)value;
		}
	}

	public KlubOfficeMatchMovementRequestFragment(KlubOfficeMatchMovementRequestPageRequest pageRequest)
	: base() {
		Mode = PageMode.FlexibleController;
		PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
		StatusBarStyle = VisualAppearance.Light;
		PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
		UIFeatures = new[] {
			TALTENEX.Fodbold.BLL.UIFeature.FloatingMenu,
			TALTENEX.Fodbold.BLL.UIFeature.FlatListView
		};
		// PageMode and AssociatedUIFeatures are copied from Mode and UIFeatures, so both must be
		// assigned above this line.
		ViewModel = new KlubOfficeMatchMovementRequestViewModel(pageRequest) {
			PageMode = Mode,
			AssociatedUIFeatures = UIFeatures
		};
	}

	public override void ViewDidLoad() {
		base.ViewDidLoad();
		SetDefaultNavigationBarButtons();
		SetupRX();
	}

	protected override void OnPageHeaderItemsWasSet() {
		base.OnPageHeaderItemsWasSet();
		// The data source needs the view model's header items, which is why it is created only
		// once they have been set.
		InitFlexibleController(new FlexibleDataSource(this));
	}

	/// <summary>
	/// Does not call the base method; interactions that are already handled return at once, and
	/// types other than RejectDialogViewInteraction pass through with IsHandled still false.
	/// </summary>
	protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration) {
		if (configuration.IsHandled) {
			return;
		}

		if (configuration is KlubOfficeMatchMovementRequestViewModel.RejectDialogViewInteraction viewInteraction) {
			// The content view receives the same interaction object, so its buttons and callbacks
			// talk directly to the view model's handlers.
			var contentView = new KlubOfficeMatchMovementRejectDialogContentView(Context, viewInteraction);
			var dialog = new FootballDialog<KlubOfficeMatchMovementRejectDialogContentView>(viewInteraction.DialogTitle, contentView, SSDialogWidth.Wide);
			dialog.Show();
			// Marking the interaction handled makes a repeated delivery of the same interaction
			// return at the top instead of opening a second dialog.
			configuration.IsHandled = true;
		}
	}

	class FlexibleDataSource : FlexibleScrollDataSource {
		private readonly KlubOfficeMatchMovementRequestFragment _fragment;

		public FlexibleDataSource(KlubOfficeMatchMovementRequestFragment fragment) : base(false) {
			_fragment = fragment;
		}

		public override FlexibleScrollHeaderFragment GetHeader() {
			// Takes the first header item whose Extras is a PageHeaderConfiguration; if the
			// factory then returns null, the base header is used.
			var headerItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
			if (headerItem != null) {
				Header = PageHeaderFactory.CreateHeaderFragment(headerItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
				// The remaining configuration items are applied to the page only when such a
				// header item exists.
				_fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
			} else {
				Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
			}
			return Header;
		}

		public override Android.Views.ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color) {
			// A null color falls back to BottomContentBackgroundColor, which this page's
			// constructor leaves at its default.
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
		private readonly KlubOfficeMatchMovementRequestFragment _fragment;

		public PagerFragment(KlubOfficeMatchMovementRequestFragment fragment) {
			_fragment = fragment;
		}

		public PagerFragment() {
		}

		protected override Fragment GetPage(int index) {
			// The selection callback is null, so no list tap is reported back to the view model.
			var flexibleFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures, (Action<int>)null, out var recyclerView);
			_fragment.RecyclerView = recyclerView;
			// The recycler view is stored on the page first, so it already exists when the view
			// model fills the list items.
			_fragment.ViewModel.InitListItems();
			return SetIndexedPage(flexibleFragment, index);
		}
	}
}
