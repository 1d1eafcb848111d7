/*
 * Shows a list page as a flexible scroll controller made of a header fragment, a content header
 * and a bottom pager. Each pager tab holds a RefereeDialogListChildPageFragment. After the page
 * header items are set, the page awaits GetDialogList and only then builds the controller through
 * FlexibleDataSource. That data source creates the header from the view model's header items and
 * creates the PagerFragment, storing it as PagerController. Tab bar selections are forwarded to
 * that pager, and the pager's page count comes from TabFlags.
 */
using Android.Views;
using System;
using static System.AppPageManager;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.RefereeDialog;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;

public class RefereeDialogListFragment : FragmentBase, IViewFor<RefereeDialogListViewModel>
{
    #region IViewFor

    public RefereeDialogListViewModel ViewModel
    {
        get => (RefereeDialogListViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (RefereeDialogListViewModel)value;
    }

    #endregion IViewFor

    #region Constructors

    public RefereeDialogListFragment()
    {
        Mode = PageMode.FlexibleController;
        StatusBarStyle = VisualAppearance.Light;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        PageTopBackgroundImageReference = new PageHeaderImageReference(nameof(RefereeDialog));
        AutoRevealPageTopBackgroundImage = true;
        UIFeatures = new[]
        {
            UIFeature.FloatingMenu,
        };

        ViewModel = new RefereeDialogListViewModel
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    #endregion Constructors

    #region Lifecycle

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();
        ViewModel.CleanUp();
    }

    /// <summary>
    /// Because this is async void, the base lifecycle does not wait for it. InitFlexibleController
    /// runs only after GetDialogList has finished, so the header and pager are built from whatever
    /// that command loaded.
    /// </summary>
    protected override async void OnPageHeaderItemsWasSet()
    {
        base.OnPageHeaderItemsWasSet();
        await ViewModel.GetDialogList.Execute();
        InitFlexibleController(new FlexibleDataSource(this));
    }

    #endregion Lifecycle
    
    #region Overrides

    /// <summary>
    /// The null-conditional call ignores tab selections made before GetBottom has created the
    /// pager.
    /// </summary>
    protected override void OnTabBarIndexSelected(int index)
    {
        PagerController?.ShowPage(index);
    }

    #endregion Overrides

    #region Classes

    private class FlexibleDataSource : AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollDataSource
    {
        private readonly RefereeDialogListFragment _fragment;

        public FlexibleDataSource(RefereeDialogListFragment fragment) : base(false)
        {
            _fragment = fragment;
        }

        /// <summary>
        /// The first header item whose Extras is a PageHeaderConfiguration is used. The factory
        /// result falls back to the base header when it returns null. The non-header items are
        /// still handed to the fragment whenever such an item exists, even if the fallback header
        /// is used. With no such item, the base header is used alone. The chosen header is stored
        /// in Header and returned.
        /// </summary>
        public override AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollHeaderFragment GetHeader()
        {
            var headerElem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (headerElem is not null)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(headerElem, _fragment.ViewModel.NonPageHeaderConfigurationItems)
                         ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else 
            {
                Header = base.GetHeader();
            }
            
            return Header;
        }

        public override ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
        {
            // A null color falls back to the fragment's bottom content background color. Otherwise
            // the given color is converted to a native color.
            return new ContentViewHeader(_fragment.Activity) { BackgroundColor = color is null ? _fragment.BottomContentBackgroundColor : color.NativeColor() };
        }

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // Each call creates a new pager and replaces PagerController, which
            // OnTabBarIndexSelected then uses.
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    private class PagerFragment : FootballContentPagerFragment
    {
        #region Fields

        private readonly RefereeDialogListFragment _fragment;

        #endregion Fields

        #region ctor

        /// <summary>
        /// The page count equals the number of TabFlags entries, and the pager background matches
        /// the page's bottom content color.
        /// </summary>
        public PagerFragment(RefereeDialogListFragment fragment) :
            base(fragment.ViewModel.TabFlags.Count(), fragment.BottomContentBackgroundColor)
        {
            _fragment = fragment;
        }
        
        public PagerFragment()
        {
        }

        #endregion ctor

        #region Methods

        /// <summary>
        /// Cached pages are reused. A new page is created only when none is stored for the index.
        /// Index 1 gets showAllItems false, and every other index, such as 0 or 2, gets true. All
        /// pages receive the parent view model's RuntimeID. SetIndexedPage stores the page so later
        /// calls for the same index return it.
        /// </summary>
        protected override AndroidX.Fragment.App.Fragment GetPage(int index)
        {
            AndroidX.Fragment.App.Fragment page = GetIndexedPage(index);

            if (page is null)
            {
                switch (index)
                {
                    case 1:
                        page = new RefereeDialogListChildPageFragment(_fragment.ViewModel.RuntimeID, false); break;
                    default:
                        page = new RefereeDialogListChildPageFragment(_fragment.ViewModel.RuntimeID, true); break;
                }
            }

            //add to set
            return SetIndexedPage(page, index);
        }

        #endregion Methods
    }

    #endregion Classes
}
