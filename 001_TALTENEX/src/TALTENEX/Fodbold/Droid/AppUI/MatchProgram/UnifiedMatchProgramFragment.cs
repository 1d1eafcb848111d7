/*
 * Shows a team or pool match program in a sectioned list, either as a flexible-scroll controller
 * with a page header or as a pager child with a plain recycler view. The private constructor sets
 * colours and UI features by mode and builds the view model from the configuration. On the first
 * resume only, pager children build their list and fetch at once. Flexible controllers wait until
 * the view model has page header items, then build the header, content header and bottom list
 * through the nested data source and fetch. Reactive subscriptions open a match page when a match
 * is selected. They also switch between team and pool programs when message-bus signals arrive.
 */
using System.Collections.Generic;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using System;
using System.Threading;
using System.Reactive.Linq;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using AlreTor.Analytics.Core;
using System.Linq;
using Android.Views;
using View = Android.Views.View;
using AlreTor.BLL.Media;
using Fragment = AndroidX.Fragment.App.Fragment;


namespace TALTENEX.Fodbold.Droid.AppUI.MatchProgram
{

	public class UnifiedMatchProgramFragment : FragmentBase, IViewFor<UnifiedMatchProgramViewModel>
	{
		private readonly Dictionary<string, IndexPath> _switchIndexPaths = new Dictionary<string, IndexPath>() {{ "Team", null }, { "Pool", null}};

		private UnifiedMatchProgramFragment(UnifiedMatchProgramConfiguration configuration, PageMode mode) : base(mode)
		{
			Mode = mode;

			// Only AppShell, Standalone and PagerChild set a background here; FlexibleController,
			// the mode CreateStandalone uses, matches no case.
			switch (Mode)
			{
				case PageMode.AppShell:
				case PageMode.Standalone:
				{
					PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
					StatusBarStyle = VisualAppearance.Light;
					PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
					break;
				}
				case PageMode.PagerChild:
				{
					PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
					break;
				}
			}

			if (Mode == PageMode.FlexibleController)
			{
				AddUIFeature(UIFeature.FloatingMenu);
			}
			
			AddUIFeature(UIFeature.SectionedListView);

			// AssociatedUIFeatures is set after both AddUIFeature calls, so it sees the
			// sectioned-list feature and, in flexible mode, the floating menu.
			ViewModel = new UnifiedMatchProgramViewModel(configuration)
			{
				PageMode = mode,
				AssociatedUIFeatures = UIFeatures
			};
			
			// Title and subtitle are overridden only when the configuration has visible
			// characters; otherwise the view model keeps its own values.
			if (configuration.ViewTitle.HasVisibleCharacters())
			{
				ViewModel.ViewTitle = configuration.ViewTitle;
			}

			if (configuration.ViewSubtitle.HasVisibleCharacters())
			{
				ViewModel.ViewSubtitle = configuration.ViewSubtitle;
			}
		}

		/// <summary>
		/// Android recreates fragments through a public parameterless constructor; this one sets no
		/// view model or mode.
		/// </summary>
		public UnifiedMatchProgramFragment()
		{
		}
		
		public static UnifiedMatchProgramFragment CreateStandalone(UnifiedMatchProgramConfiguration configuration)
		{
			return new UnifiedMatchProgramFragment(configuration, PageMode.FlexibleController);
		}

		public static UnifiedMatchProgramFragment CreatePagerChild(UnifiedMatchProgramConfiguration configuration)
		{
			return new UnifiedMatchProgramFragment(configuration, PageMode.PagerChild);
		}

		public UnifiedMatchProgramViewModel ViewModel
		{
			// Stored in the base class's BaseViewModel; the getter throws InvalidCastException if
			// a different view model type was assigned there.
			get => (UnifiedMatchProgramViewModel) BaseViewModel;
			set => BaseViewModel = value;
		}

		object IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (UnifiedMatchProgramViewModel) value;
		}

		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();
			if (Mode == PageMode.FlexibleController) {
				// WhenAnyValue emits the current value and each later change, so every non-null
				// PageHeaderItems value runs InitFlexible again, including a fresh fetch.
				valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(x => InitFlexible()));
			}
			
			valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedMatch).WhereNotNull().ObserveOn(SynchronizationContext.Current)
				.Subscribe(x =>
				{
					// Example: a live match with CanShowMatchFact true opens MatchFragment on
					// "MatchFact"; the flag is then cleared, so later selections open with an
					// empty section name. Matches that are neither live nor finished always get
					// the empty name.
					var presentMatchFact = (x.LiveScoreStatus == LiveScoreStatus.Finished ||
					                        x.LiveScoreStatus == LiveScoreStatus.Live) &&
					                       ViewModel.CanShowMatchFact;
					ViewModel.CanShowMatchFact = false;
					new MatchFragment(x.MatchId, x.PoolId, null, presentMatchFact ? "MatchFact" : "").Push();
				}));

            // Hides the list at alpha 0 until rendering finishes and allows one scroll to the
            // initial item, then switches the kind and refetches; the bool payload is ignored.
            valueObservables.Add(MessageBus.Current.Listen<bool>("ShowTeamMatchProgram").ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                ViewModel.AllowNextScrollToListInitialDisplayedItem = true;
                this.RecyclerView.Alpha = 0f;
                HoldRecyclerViewRevealUntilRendered = true;
                ViewModel.Configuration.MatchProgramKind = MatchProgramKind.Team;
                ViewModel.GetMatchProgram.Execute().Subscribe();
            }));

            valueObservables.Add(MessageBus.Current.Listen<bool>("ShowPoolMatchProgram").ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                ViewModel.AllowNextScrollToListInitialDisplayedItem = true;
                this.RecyclerView.Alpha = 0f;
                HoldRecyclerViewRevealUntilRendered = true;
                ViewModel.Configuration.MatchProgramKind = MatchProgramKind.Pool;
                ViewModel.GetMatchProgram.Execute().Subscribe();
            }));
		}

		public override void OnResume()
		{
			base.OnResume();
			// resumeCount of 1 limits this setup to the first resume.
			if (resumeCount == 1)
			{
				if (Mode == PageMode.PagerChild)
				{
					InitPagerChild();
					// RecyclerView is assigned before SetupRX, so the message-bus handlers that
					// set its Alpha already have a list when they fire.
					SetupRX();
					ViewModel.GetMatchProgram.Execute().Subscribe();
				}
				else
				{
					SetupRX();
					// In flexible mode the fetch happens later, in InitFlexible, once header items
					// arrive.
					SetDefaultNavigationBarButtons();
				}
			}
		}

		private void InitPagerChild()
		{
			// Row selection is reported back by writing SelectedListIndexPath on the view model.
			RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath => ViewModel.SelectedListIndexPath = indexPath, UIFeatures);
			RecyclerView.SetBackgroundColor(PageBackgroundColor);
			ViewModel.EstimatedListItemsHeight = 145.Px();
		}

		private void InitFlexible()
		{
			InitFlexibleController(new FlexibleDataSource(this));
			InitListRefreshControlWithoutPagerIfNeeded();
			ViewModel.GetMatchProgram.Execute().Subscribe();
		}

		private class FlexibleDataSource : FlexibleScrollDataSource
		{
			private readonly UnifiedMatchProgramFragment _fragment;

			public FlexibleDataSource(UnifiedMatchProgramFragment fragment) : base(true)
			{
				this._fragment = fragment;
			}

			public override FlexibleScrollHeaderFragment GetHeader()
			{
				var pageHeaderItem =
					_fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

				if (pageHeaderItem != null)
				{
					// Falls back to the base header when the factory returns null, but the
					// non-header items are still handed to the fragment either way.
					Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ??
					         base.GetHeader();
					_fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
				}
				else
				{
					Header = base.GetHeader();
				}

				return Header;
			}

			public override ViewGroup GetContentHeader(ColorInfo color)
			{
				return new ContentViewHeader(this._fragment.Activity)
				{
					BackgroundColor = color != null ? color.NativeColor() : this._fragment.BottomContentBackgroundColor
				};
			}

			public override Fragment GetBottom()
			{
				var bottom = FootballFlexibleContentFragment.CreateRecyclerViewFragment(this._fragment.Context, _fragment.UIFeatures,
					indexPath =>
					{
						_fragment.ViewModel.SelectedListIndexPath = indexPath;
					}, out var recyclerViewExtended);
				
				// The recycler created for the bottom fragment becomes the fragment's
				// RecyclerView, so the message-bus handlers and list setup act on it.
				_fragment.RecyclerView = recyclerViewExtended;
				_fragment.RecyclerView.SetBackgroundColor(_fragment.BottomContentBackgroundColor);

				return bottom;
			}
			
		}
	}
}
