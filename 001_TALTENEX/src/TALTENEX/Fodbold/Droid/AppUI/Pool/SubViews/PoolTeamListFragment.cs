/*
 * Lists the teams of a pool, either as a flexible-scroll page with a floating header or as a plain
 * list inside a pager. The constructor sets styling and UI features by mode and creates a
 * TeamListViewModel keyed by pool id, using the row name as its title and the pool name as its
 * summary. ViewDidLoad starts the team fetch and calls SetupRX. After that, pager-child mode
 * builds its list at once, while flexible mode asks the view model to prepare page headers. A
 * subscription on PageHeaderItems calls InitView whenever a non-null value arrives. The nested
 * data source supplies the header, content header and bottom list, and hands the list back to the
 * fragment.
 */
using System.Reactive.Linq;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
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
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using RxObs = System.Reactive.Linq.Observable;
using RxSch = System.Reactive.Concurrency.Scheduler;
using Subj = System.Reactive.Subjects.Subject;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.SubViews;

public class PoolTeamListFragment : FragmentBase, IViewFor<TeamListViewModel>
{
	public new TeamListViewModel ViewModel
	{
		get => (TeamListViewModel)BaseViewModel;
		set => BaseViewModel = value;
	}

	object IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (TeamListViewModel)value;
	}

	public PoolTeamListFragment(PageMode mode, RowPoolTeamModel rowPoolTeam)
	{
		Mode = mode;

		switch (Mode)
		{
			// Only FlexibleController and PagerChild get styling here. Any other mode keeps the
			// base defaults.
			case PageMode.FlexibleController:

				PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
				StatusBarStyle = VisualAppearance.Light;
				PageTopBackgroundImageReference = new PageHeaderImageReference("PoolPage")
				{
					TeamId = rowPoolTeam.TeamId,
					PoolId = rowPoolTeam.PoolId
				};
				AdjustUIOnListViewScrolledSensitivity = 1.16F;

				// The floating menu is added only in flexible mode, while FlatListView below is
				// added in every mode.
				AddUIFeature(UIFeature.FloatingMenu);

				break;

			case PageMode.PagerChild:

				PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
				break;
		}

		AddUIFeature(UIFeature.FlatListView);

		ViewModel = new TeamListViewModel(rowPoolTeam.PoolId)
		{
			ViewTitle = rowPoolTeam.Row.Name,
			ViewSummary = rowPoolTeam.Pool.Name
		};
	}

	public PoolTeamListFragment()
	{
	}

	public override void ViewDidLoad()
	{
		base.ViewDidLoad();

		SetDefaultNavigationBarButtons();

		// Subscribing is what makes the ReactiveCommand run, and its result is discarded here.
		ViewModel.GetTeams.Execute().Subscribe();

		SetupRX();

		switch (Mode)
		{
			case PageMode.FlexibleController:

				// Page header will take care of initializing
				ViewModel.InitPageHeadersIfNeeded();

				break;

			case PageMode.PagerChild:

				InitView();

				break;
		}
	}

	/// <summary>
	/// SynchronizationContext.Current is read when this method runs, so InitView executes on that
	/// context. The subscription is kept in valueObservables.
	/// </summary>
	protected override void SetupRXValueObservables()
	{
		base.SetupRXValueObservables();

		valueObservables.Add(
			ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
				.Where(x => x != null)
				.ObserveOn(SynchronizationContext.Current)
				.Subscribe(_ => InitView()));
	}

	private void InitView()
	{
		switch (Mode)
		{
			case PageMode.FlexibleController:

				// A new data source is created on each call, and it reads the view model's current
				// PageHeaderItems.
				InitFlexibleController(new FlexibleDataSource(this));
				break;

			case PageMode.PagerChild:

				// The list reports a plain row index, which is wrapped with IndexPath.FromRow
				// before it is stored.
				RecyclerView = RecyclerViewFactory.Add(SafeView, (int index) => ViewModel.SelectedListIndexPath = IndexPath.FromRow(index), UIFeatures);
				break;
		}
	}

	private class FlexibleDataSource : FlexibleScrollDataSource
	{
		private readonly PoolTeamListFragment _fragment;

		public FlexibleDataSource(PoolTeamListFragment fragment) : base(true)
		{
			_fragment = fragment;
		}

		public override FlexibleScrollHeaderFragment GetHeader()
		{
			// Only the first item whose Extras is a PageHeaderConfiguration is used.
			var configItem =
				_fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

			if (configItem != null)
			{
				// If the factory returns null, the base header is used instead, and the non-header
				// items are still handled.
				Header =
					(BaseFloatingPageHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(
						configItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());

				_fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
			}
			else
			{
				Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
			}

			return Header;
		}

		public override ViewGroup GetContentHeader(ColorInfo color)
		{
			// A null color falls back to the fragment's BottomContentBackgroundColor.
			return new ContentViewHeader(_fragment.Activity)
			{
				BackgroundColor = color != null
					? color.NativeColor()
					: _fragment.BottomContentBackgroundColor
			};
		}

		public override Fragment GetBottom()
		{
			var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
				_fragment.Context,
				_fragment.UIFeatures,
				index => _fragment.ViewModel.SelectedListIndexPath = IndexPath.FromRow(index),
				out RecyclerViewExtended recyclerView);

			// The list created by the factory is stored on the fragment, so RecyclerView points at
			// the flexible page's list.
			_fragment.RecyclerView = recyclerView;

			return fragment;
		}
	}
}
