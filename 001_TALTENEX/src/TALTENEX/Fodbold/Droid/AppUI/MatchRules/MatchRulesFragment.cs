/*
 * Shows match rules as a flexible-scroll page made of a page header, a content header and a bottom
 * pager holding one recycler list. The page-request constructor fills the view model with pool id,
 * row id, fixed rules and URL. ViewDidLoad only sets up subscriptions; layout starts when
 * OnPageHeaderItemsWasSet calls InitView, which hands a new FlexibleDataSource to
 * InitFlexibleController. The data source builds the header and the pager, stores the pager in
 * PagerController, and has each page write its recycler view to RecyclerView. OnRecyclerViewSet
 * then asks the view model for its list items, and row taps write SelectedListIndexPath back to
 * it.
 */
using System.Linq;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchRules
{
    [AlreTor.BLL.UI.Page("MatchRulesPage")]
	public class MatchRulesFragment : FragmentBase, IViewFor<MatchRulesViewModel>
	{
		public new MatchRulesViewModel ViewModel
		{
			get
			{
				return (MatchRulesViewModel)(object)BaseViewModel;
			}
			set
			{
				BaseViewModel = value;
			}
		}

		object IViewFor.ViewModel
		{
			get
			{
				return ViewModel;
			}
			set
			{
				ViewModel = (MatchRulesViewModel)value;
			}
		}

		/// <summary>
		/// Reads the fragment's view model on every call, so ViewModel and its PageHeaderItems must
		/// be set before the controller asks for the header.
		/// </summary>
		private class FlexibleDataSource : FlexibleScrollDataSource
		{
			private readonly MatchRulesFragment _fragment;

			public FlexibleDataSource(MatchRulesFragment fragment) : base(false)
			{
				_fragment = fragment;
			}

			public override FlexibleScrollHeaderFragment GetHeader()
			{
				// Only the first item whose Extras is a PageHeaderConfiguration decides the
				// header; all others are ignored here.
				var tile = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

				if (tile != null)
				{
					// If the factory returns null, the base header is used, but the non-header
					// items are still passed to HandleNonPageHeaderConfigurationItems.
					Header = PageHeaderFactory.CreateHeaderFragment(tile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
					_fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
				}
				else
				{
					Header = base.GetHeader();
				}

				return Header;
			}

			public override Android.Views.ViewGroup GetContentHeader(ColorInfo color)
			{
				// A null color falls back to the fragment's BottomContentBackgroundColor.
				return new Droid.AppUI.ViewHeaders.ContentViewHeader(_fragment.Activity)
				{
					BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
				};
			}

			public override AndroidX.Fragment.App.Fragment GetBottom()
			{
				// Each call creates a new pager and replaces PagerController, so the fragment
				// always refers to the latest bottom pager.
				_fragment.PagerController = new PagerFragment(_fragment);
				return _fragment.PagerController;
			}
		}

		private class PagerFragment : FootballContentPagerFragment
		{
			private readonly MatchRulesFragment _fragment;

			public PagerFragment(MatchRulesFragment fragment)
				: base(fragment.BottomContentBackgroundColor)
			{
				_fragment = fragment;
			}

			public PagerFragment()
			{
			}

			protected override AndroidX.Fragment.App.Fragment GetPage(int index)
			{
				// Each requested index gets a new recycler fragment, and RecyclerView ends up
				// pointing at the most recently created one.
				var subFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context, _fragment.UIFeatures, SelectRow, out var recyclerView);

				_fragment.RecyclerView = recyclerView;
				return SetIndexedPage((AndroidX.Fragment.App.Fragment)subFragment, index);
			}

			private void SelectRow(int index)
			{
				// A tapped row index becomes a row-only IndexPath, for example 3 becomes
				// IndexPath.FromRow(3).
				_fragment.ViewModel.SelectedListIndexPath = IndexPath.FromRow(index);
			}
		}

		public MatchRulesFragment(MatchRulesPageRequest pageRequest)
		{
			Mode = PageMode.FlexibleController;
			PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
			StatusBarStyle = VisualAppearance.Light;
			UIFeatures = new UIFeature[]
			{
				UIFeature.FloatingMenu, UIFeature.FlatListView,
			};

			// The view model is created from pool and row ids, then given the request's fixed
			// rules and URL.
			ViewModel = new MatchRulesViewModel(pageRequest.PoolId, pageRequest.RowId);
			ViewModel.Rules = pageRequest.FixedRules;
			ViewModel.MatchRulesURL = pageRequest.MatchRulesUrl;
		}

		/// <inheritdoc />
		public MatchRulesFragment()
		{
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			SetDefaultNavigationBarButtons();

			// InitView is not called here; the flexible layout waits until page header items are
			// set.
			SetupRX();
		}

		protected override void ViewWillClose()
		{
			base.ViewWillClose();
			// The null-conditional call covers the parameterless constructor, which assigns no
			// view model.
			ViewModel?.CleanUp();
		}

		protected override void OnPageHeaderItemsWasSet()
		{
			InitView();
		}

		protected override void OnRecyclerViewSet()
		{
			base.OnRecyclerViewSet();
			// List items are loaded only after a recycler view exists to show them.
			ViewModel.InitListItems();
		}

		private void InitView()
		{
			// Every new set of page header items rebuilds the controller with a fresh data source.
			InitFlexibleController(new FlexibleDataSource(this));
		}
	}
}
