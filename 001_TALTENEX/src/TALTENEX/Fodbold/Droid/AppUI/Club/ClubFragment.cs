/*
 * Shows a club page made of a collapsible header above a pager with five tabs. The constructor
 * sets FlexibleController mode, red and gray backgrounds and a view model for the club id and
 * initial tab. On the first start it sets up navigation buttons and bindings, and on the first
 * resume it loads club info. Once the page header items are set, InitView builds the flexible
 * controller through FlexibleDataSource. FlexibleDataSource supplies the header, the content
 * header and a PagerFragment that builds each child page for the club. Tab selection switches the
 * pager page and updates the sponsor shown above the content.
 */
using System;
using System.Linq;
using Android.Views;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Quarantine;
using TALTENEX.Fodbold.Droid.AppUI.Stadium;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.Droid.AppUI.Club;

[Page("ClubPage")]
public class ClubFragment : FragmentBase, IViewFor<ClubViewModel>
{
    #region Properties
    public ClubViewModel ViewModel
    {
        get => (ClubViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (ClubViewModel)value;
    }
    #endregion Properties

    #region Constructors
    public ClubFragment(int clubId, int inititalTapIndex = 0)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        StatusBarStyle = VisualAppearance.Light;
        // Setting ClubId ties the header background image to this club; the child fragments'
        // Normal mode uses the same page key without a club.
        PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage")
                                          {
                                              ClubId = clubId
                                          };
        AutoRevealPageTopBackgroundImage = true;

        UIFeatures = new[] {UIFeature.FloatingMenu};
        
        ViewModel = new ClubViewModel(clubId, inititalTapIndex)
                    {
                        PageMode = Mode,
                        AssociatedUIFeatures = UIFeatures
                    };
    }

    /// <summary>
    /// The request's child page identifier, converted to int, becomes the tab selected first.
    /// </summary>
    public ClubFragment(ClubPageRequest pageRequest) : this(pageRequest.ClubId, pageRequest.ChildPageIdentifier.ToInt())
    {
    }

    public ClubFragment() 
    {
    }
    #endregion Constructors

    #region Methods
    public override void OnStart()
    {
        base.OnStart();
        // startCount equal to 1 limits navigation buttons and subscriptions to the first start, so
        // restarts do not add them twice.
        if (startCount == 1)
        {
            SetDefaultNavigationBarButtons();

            SetupRX();
        }
    }

    public override void OnResume()
    {
        base.OnResume();
        // Club info is fetched only on the first resume.
        if (resumeCount == 1)
        {
            ViewModel.GetClubInfo.Execute().Subscribe();
        }
    }

    /// <summary>
    /// Layout is built only after header items exist, because FlexibleDataSource.GetHeader reads
    /// PageHeaderItems.
    /// </summary>
    protected override void OnPageHeaderItemsWasSet()
    {
        InitView();
    }

    void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnTabBarIndexSelected(int index)
    {
        // PagerController stays null until GetBottom has run, hence the null-conditional call.
        PagerController?.ShowPage(index);
        // The sponsor info is looked up by the same tab index, so the sponsor changes with each
        // tab.
        SetSponsorInContentViewHeader(ViewModel.GetContentPageSponsorInfo(index));
    }
    #endregion Methods
    #region FlexibleDataSource
    class FlexibleDataSource(ClubFragment fragment) : FlexibleScrollDataSource(false)
    {
        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // Uses the first header item whose Extras is a PageHeaderConfiguration; the remaining
            // non-configuration items go to both the factory and the fragment.
            var pagerHeaderModel = fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

            if (pagerHeaderModel != null)
            {
                // Falls back to the base header when the factory returns null; either way the
                // result is stored in Header before it is returned.
                Header = PageHeaderFactory.CreateHeaderFragment(pagerHeaderModel, fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();

                fragment.HandleNonPageHeaderConfigurationItems(fragment.ViewModel.NonPageHeaderConfigurationItems);

                return Header;
            }

            Header = base.GetHeader();

            return Header;
        }

        public override ViewGroup GetContentHeader(ColorInfo color)
        {
            // When no color is given, the header uses the fragment's bottom content color, which
            // is the gray set in the constructor.
            return new ContentViewHeader(fragment.Activity){BackgroundColor = color?.NativeColor() ?? fragment.BottomContentBackgroundColor};
        }

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // Each call creates a new pager and stores it on the fragment so that tab selection
            // can reach it.
            fragment.PagerController = new PagerFragment(fragment);

            return fragment.PagerController;
        }
    }
    #endregion FlexibleDataSource

    #region PagerFragment
    public class PagerFragment : FootballContentPagerFragment
    {
        private ClubFragment _fragment;

        /// <summary>
        /// Five pages, matching indices 0 to 4 in GetPage.
        /// </summary>
        public PagerFragment(ClubFragment fragment) : base(5, fragment.BottomContentBackgroundColor)
        {
            _fragment = fragment;
        }

        public PagerFragment()
        {
        }

        protected override AndroidX.Fragment.App.Fragment GetPage(int index)
        {
            // Reuses a page created earlier for this index, so each tab's fragment is created once
            // per pager.
            var pager = GetIndexedPage(index);

            if (pager == null)
            {
                // Every page gets the club id and PagerChild mode; an index outside 0 to 4 leaves
                // pager null, and null is passed on to SetIndexedPage.
                pager = index switch
                        {
                            0 => new ClubTeamListFragment(PageMode.PagerChild, _fragment.ViewModel.ClubId),
                            1 => new ClubInfoFragment(PageMode.PagerChild, _fragment.ViewModel.ClubId),
                            2 => new StadiumListFragment(PageMode.PagerChild, _fragment.ViewModel.ClubId),
                            3 => new ClubContactsFragment(PageMode.PagerChild, _fragment.ViewModel.ClubId),
                            4 => new QuarantinesFragment(PageMode.PagerChild, QuarantinesViewModel.QuarantineScope.Club, _fragment.ViewModel.ClubId, 0),
                            _ => pager
                        };
            }

            return SetIndexedPage(pager, index);
        }
    }
    #endregion PagerFragment
}
