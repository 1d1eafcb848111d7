/*
 * Lets the user pick a match from three segments, each shown as a page in a bottom pager. InitView
 * builds from top to bottom the slim header, the segmented control, the co-op teams button, the
 * content header and the pager container. Each step queues constraints against the element above
 * it, and one activation at the end applies them all. Segment taps move the pager, and the pager
 * delegate writes the new page index back to the segmented control and the view model, which keeps
 * both in step. A non-null MatchSearchRequested opens a match-number search that asks the view
 * model to open a match report.
 */
using System;
using System.Reactive.Linq;
using Android.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.Search;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchSelect
{
	[AlreTor.BLL.UI.Page("MatchSelect")]
	public class MatchSelectFragment : TALTENEX.Fodbold.Droid.AppUI.Base.FragmentBase, IViewFor<TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel>
	{
		private SlimPageHeaderView _headerView;
		private ContentViewHeader _contentViewHeader;
		private TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchContext _searchContext;
		private FDKButton _coopTeamsButton;
		private TALTENEX.Fodbold.Droid.AppUI.Search.SearchTextFragment _searchPage;
		/// <summary>
		/// Index of the pager page shown first, passed to the pager as InitialPageIndex.
		/// </summary>
		private int _initialSegmentIndex;
		public new TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel ViewModel
		{
			get
			{
				return (TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel)(object)BaseViewModel;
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
				ViewModel = (TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel)value;
			}
		}

		/// <summary>
		/// Passed only to the page at index 0 in PagerFragment.GetPage.
		/// </summary>
		private int TargetMatchId { get; set; }

		/// <summary>
		/// Name of the constraint queue the Init methods fill and InitView activates once.
		/// </summary>
		private string _layoutConstraintQueue = "MatchSelectLayoutQueue";

		private class PagerFragment : FootballContentPagerFragment
		{
			private readonly TALTENEX.Fodbold.Droid.AppUI.MatchSelect.MatchSelectFragment _fragment;

			/// <summary>Initialisér en ny forekomst af <see cref="PagerFragment"/>-klassen.</summary>
			/// <param name="fragment">Fragmentet</param>
			public PagerFragment(MatchSelectFragment fragment)
				: base(3)
			{
				_fragment = fragment;
			}

			/// <summary>Initialisér en ny instans af <see cref="PagerFragment"/>-klassen.</summary>
			public PagerFragment()
			{
			}

			protected override Fragment GetPage(int index)
			{
				// Page index picks the segment: 0 UserTeam, 1 HO, 2 Club; an index outside 0 to 2
				// throws IndexOutOfRangeException.
				var segmentArray = new TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchSegment[3]
				{
					TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchSegment.UserTeam,
					TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchSegment.HO,
					TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchSegment.Club
				};

				// Existing pages are reused. IncludeCoopTeams is read only when a page is created,
				// which is why the co-op button also updates pages that already exist.
				var page = GetIndexedPage(index);
				if (page == null)
					page = new MatchSelectContextFragment(PageMode.PagerChild, _fragment._searchContext, segmentArray[index], _fragment.ViewModel.IncludeCoopTeams);

				// The target match id is written on every fetch of page 0, reused or new.
				if (index == 0)
					(page as MatchSelectContextFragment).ViewModel.TargetMatchId = _fragment.TargetMatchId;

				return SetIndexedPage(page, index);
			}
		}

		/// <summary>
		/// Mediator for events i denne siden.
		/// </summary>
		private class BottomPagerDelegate : FlexibleScrollPagerDelegate
		{
			private readonly TALTENEX.Fodbold.Droid.AppUI.MatchSelect.MatchSelectFragment _fragment;

			/// <summary>Initialisér en ny forekomst af <see cref="BottomPagerDelegate"/>-klassen.</summary>
			/// <param name="fragment">Fragmentet</param>
			public BottomPagerDelegate(MatchSelectFragment fragment)
			{
				_fragment = fragment;
			}

			public override void PageDidChange(Fragment fragment, int index)
			{
				// Marks the segment for a page change that came from swiping as well as from a
				// tap.
				_fragment.SegmentedControl.ViewModel.SelectedIndex = index;
				// The cast uses the enum's numeric value. Index 1 gives whatever member has value
				// 1, so GetPage's array order must match the enum for page and segment to agree.
				_fragment.ViewModel.HandleSegment((TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchSegment)index);
			}
		}

		/// <inheritdoc />
		public MatchSelectFragment(TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchContext searchContext, int targetMatch = 0, int initialSegmentIndex = 0)
		{
			Mode = PageMode.Normal;
			// A targetMatch of 0 and a segment index of 0 are used when the caller gives none.
			_initialSegmentIndex = initialSegmentIndex;
			_searchContext = searchContext;
			TargetMatchId = targetMatch;
			StatusBarStyle = VisualAppearance.Dark;
			BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
			UIFeatures = new TALTENEX.Fodbold.BLL.UIFeature[]
			{
				TALTENEX.Fodbold.BLL.UIFeature.FloatingMenu,
				TALTENEX.Fodbold.BLL.UIFeature.ContextMenu
			};
			// The view model is given the same page mode and UI features as the fragment.
			ViewModel = new TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel(searchContext)
			{
				PageMode = Mode,
				AssociatedUIFeatures = UIFeatures
			};
		}

		/// <summary>
		/// Page requests always start on segment 0.
		/// </summary>
		public MatchSelectFragment(MatchSelectPageRequest pageRequest)
			: this(pageRequest.SearchContext, pageRequest.TargetMatch)
		{
		}

		/// <inheritdoc />
		public MatchSelectFragment()
		{
		}

		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();

			// Fires for each non-null MatchSearchRequested value, and each one opens a new search
			// page on the context captured at subscription time.
			valueObservables.Add(
				ViewModel.WhenAnyValue(vm => vm.MatchSearchRequested)
				.Where(x => x.HasValue)
				.ObserveOn(System.Threading.SynchronizationContext.Current)
				.Subscribe(x =>
				{
					BeginMatchSearch();
				}));
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			SetDefaultNavigationBarButtons();

			// The views are built before SetupRX, so a search request arriving on subscription
			// finds the page ready.
			InitView();

			SetupRX();
		}

		private void InitView()
		{
			InitHeader();
			InitSegmentedControl();
			InitCoopTeamsButton();
			InitContentViewHeader();
			InitPager();

			// Applies every queued constraint together. The Init calls must run in this order
			// because each element is anchored to the one created before it.
			ANLayoutConstraints.ActivateQueue(_layoutConstraintQueue);
		}

		/// <summary>
		/// Initialize header view.
		/// </summary>
		private void InitHeader()
		{
			_headerView = PageHeaderFactory.CreateSlim(Context!, new SlimPageHeaderConfiguration()
			{
				Title = ViewModel.ViewTitle,
				Summary = ViewModel.HeaderSummary,
				SummaryFontSize = StyleManager.AppFont.BodyLarge.Size,
				SummaryFontWeight = SystemFontWeight.Medium,
				Accessories = ViewModel.HeaderAccessories
			});

			SafeView.Add(_headerView);

			ANLayoutConstraints.Queue(_layoutConstraintQueue, 
				_headerView.ConstrainTop(),
				_headerView.ConstrainFillWidth(15.Px()),
				_headerView.ConstrainWrapHeight());
		}

		private void InitSegmentedControl()
		{
			SegmentedControl = SSMenuControl.CreateSegmentedControl(Context);
			SegmentedControl.SelectedSegmentTitleFont = AppResources.GetFont(MontserratFontWeight.SemiBold);
			SafeView.Add(SegmentedControl);

			ANLayoutConstraints.Queue(_layoutConstraintQueue,
				SegmentedControl.ConstrainTopToBottom(_headerView),
				SegmentedControl.ConstrainFillWidth(20.Px()),
				SegmentedControl.ConstrainHeight(SegmentedControl.BarCornerRadius * 2));

			// Animation is off while items are added and turned back on after Show, so only later
			// selection changes animate.
			SegmentedControl.AnimateChangesEnabled = false;
			SegmentedControl.Build();

			// Items are added in page order, and each uses the title at the same index in
			// SegmentedControlTitles, so item n shows page n.
			SegmentedControl.AddItem(new SSMenuControlItemModel()
				.SetTitle(ViewModel.SegmentedControlTitles[0])
				.SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light))
				.SetTitleFontSize(12)
				.SetTitleColor(ColorInfo.Black)
				.SetItemClicked(_ =>
				{
					PagerController.ShowPage(0);
				}));

			SegmentedControl.AddItem(new SSMenuControlItemModel()
				.SetTitle(ViewModel.SegmentedControlTitles[1])
				.SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light))
				.SetTitleFontSize(12)
				.SetTitleColor(ColorInfo.Black)
				.SetItemClicked(_ =>
				{
					PagerController.ShowPage(1);
				}));

			SegmentedControl.AddItem(new SSMenuControlItemModel()
				.SetTitle(ViewModel.SegmentedControlTitles[2])
				.SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light))
				.SetTitleFontSize(12)
				.SetTitleColor(ColorInfo.Black)
				.SetItemClicked(_ =>
				{
					PagerController.ShowPage(2);
				}));

			SegmentedControl.Show(true, 500);
			SegmentedControl.AnimateChangesEnabled = true;
		}

		private void InitCoopTeamsButton()
		{
			_coopTeamsButton = ButtonFactory.CreateButton(Context, new ButtonConfiguration()
			   .SetText("Hent kampe med samarbejdshold")
			   .SetSize(SizeCategory.Normal)
			   .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
			   .SetButtonAction(ip =>
			   {
				   // Sets the flag for pages created later, and the loop below updates pages that
				   // already exist.
				   ViewModel.IncludeCoopTeams = true;

				   PagerController.SourceFragments.ForEach(x =>
				   {
					   if (x is MatchSelectContextFragment fragment)
						   fragment.ViewModel.IncludeCoopTeams = true;
				   });

				   // After a 350 ms fade, the top constraint is replaced with a zero-gap one and
				   // the height goes to 0. The delayed transition animates the content below
				   // moving up.
				   _coopTeamsButton.FadeAlphaTo(0, 350, () =>
				   {
					   TransitionExtensions.BeginDelayedTransition(SafeView);
					  
					   ANLayoutConstraints.Deactivate(_coopTeamsButton, ConstraintAnchor.Top);
					   
					   ANLayoutConstraints.Activate(
					   _coopTeamsButton.ConstrainAlpha(0),
					   _coopTeamsButton.ConstrainTopToBottom(SegmentedControl),
					   _coopTeamsButton.ConstrainHeight(0));
				   });
			   }));

			SafeView.Add(_coopTeamsButton);

			// The button is only given height and spacing for MatchTeamCard; in
			// other contexts it stays in the layout with zero height.
			var viewButton = _searchContext == TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchContext.MatchTeamCard;

			ANLayoutConstraints.Queue(_layoutConstraintQueue,
				_coopTeamsButton.Constrain(ConstraintAnchor.Left, SegmentedControl, ConstraintAnchor.Left),
				_coopTeamsButton.Constrain(ConstraintAnchor.Right, SegmentedControl, ConstraintAnchor.Right),
				_coopTeamsButton.ConstrainTopToBottom(SegmentedControl, viewButton ? 10.Px() : 0),
				_coopTeamsButton.ConstrainHeight(viewButton ? _coopTeamsButton.ActualHeight : 0));
		}

		private void InitContentViewHeader()
		{
			// InitView creates the button before this runs, so the content header sits below the
			// button, even when the button has zero height, and the segmented control is only a
			// fallback.
			var topElement = _coopTeamsButton != null ? _coopTeamsButton : SegmentedControl as Android.Views.View;

			_contentViewHeader = ContentViewHeaderFactory.Create(Context, BottomContentBackgroundColor);
			SafeView.Add(_contentViewHeader);

			ANLayoutConstraints.Queue(_layoutConstraintQueue,
				_contentViewHeader.ConstrainTopToBottom(topElement, 10.Px()),
				_contentViewHeader.ConstrainFillWidth(),
				_contentViewHeader.ConstrainHeightGreaterThanOrEqualTo(25.Px()));

			// Only MatchTeamCard adds a sponsor banner; MatchResult, Livescore and any other
			// context leave the header without one.
			switch (_searchContext)
			{
				case TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchContext.MatchResult:
				case TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchContext.Livescore:
					break;
				case TALTENEX.Fodbold.BLL.ViewModels.MatchSelectViewModel.SearchContext.MatchTeamCard:
					_contentViewHeader.SetSponsorInfo(new SponsorInfo(SponsorBannerType.MatchTeamCard_Matches));
					break;
			}
		}

		private void BeginMatchSearch()
		{
			_searchPage = new SearchTextFragment("Søg kamp", TXT.Get("matchcheck_messagebar"), true, Android.Views.GravityFlags.Center, async searchText =>
			{
				// Empty input and text that converts to zero or less are ignored and keep the
				// search page open. For example, "4821" opens the report for match 4821.
				if (searchText.NullOrEmpty())
					return;

				int matchId = searchText.ToInt();

				if (matchId <= 0)
					return;

				ViewModel.BeginOpenMatchReport(matchId, () =>
				{
					// The search page is dismissed only by the view model's completion callback.
					_searchPage.Dismiss();
				});
			});

			_searchPage.SummaryFontSize = 13f;
			_searchPage.Placeholder = "Kampnummer";
			_searchPage.Present();
		}

		private void InitPager()
		{
			var container = new FrameLayout(Context)
			{
				Id = 72362737 // Dynamic id
			};

			SafeView.Add(container);

			ANLayoutConstraints.Queue(_layoutConstraintQueue,
				container.ConstrainFillWidth(),
				container.ConstrainFillHeightBelow(_contentViewHeader));

			// PagerController is assigned before the transaction, so segment taps and the co-op
			// button can reach it at once.
			PagerController = new PagerFragment(this)
			{
				PagerDelegate = new BottomPagerDelegate(this),
				InitialPageIndex = _initialSegmentIndex
			};

			var ft = ChildFragmentManager.BeginTransaction();
			ft.Add(container.Id, PagerController, nameof(PagerFragment));
			// CommitAllowingStateLoss lets the commit go through even after the activity state has
			// been saved, at the cost of losing this transaction if that state is restored.
			ft.CommitAllowingStateLoss();
		}
	}
}
