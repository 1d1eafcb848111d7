/*
 * Hosts the message center as a flexible scroll page: a header built from the view model's page
 * header items above a three-page pager. The pager holds the inbox, sent and archive lists. The
 * view is rebuilt each time PageHeaderItems changes to a non-null value. The nested
 * FlexibleDataSource supplies the header, content header and pager. PagerFragment creates child
 * pages lazily and subscribes to each new child's FloatingMenuInitialized event, so this page can
 * finish floating-menu setup for that child. Selecting a tab shows the matching page. Switching
 * pages or starting a drag hides any visible selectors.
 */
using System;
using System.Linq;
using System.Threading;

using Android.Views;
using Android.Widget;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.MessageCenter;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.TemplateViews;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;

using ReactiveUI;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.UI;

using AndroidX.Fragment.App;

using static System.Reactive.Linq.Observable;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter;


[Page("MessageCenter")]
public class MessageCenterFragment : FragmentBase, IViewFor<MessageCenterViewModel>
{
    #region IViewFor
    public new MessageCenterViewModel ViewModel { get => (MessageCenterViewModel)BaseViewModel; set => BaseViewModel = value; }
    object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (MessageCenterViewModel)value; }

    #endregion IViewFor

    #region Constructors

    public MessageCenterFragment()
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        AutoRevealPageTopBackgroundImage = false;
        // An empty feature set, unlike the child list pages, which add their own features.
        UIFeatures = Array.Empty<UIFeature>();

        ViewModel = new()
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };

        // Set after ViewModel is assigned, since BaseViewModel is that same object.
        BaseViewModel.AlwaysShowFloatingMenu = true;
    }

    /// <summary>
    /// The page request is ignored; construction is the same as the default constructor.
    /// </summary>
    public MessageCenterFragment(AppPageManager.PageRequest pageRequest) : this()
    {
    }

    #endregion Constructors

    #region Lifecycle

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // The subscription is kept in valueObservables. ObserveOn uses the SynchronizationContext
        // captured when this method runs, so InitView is delivered there.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe((x) =>
                {
                    InitView();
                }));
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    protected override void OnTabBarIndexSelected(int index)
    {
        // Tab indexes map directly to pager pages. The null check covers tab events that arrive
        // before GetBottom has created the pager.
        PagerController?.ShowPage(index);
    }

    protected override void OnFlexiblePageWillChange(int pageIndex)
    {
        base.OnFlexiblePageWillChange(pageIndex);
        // Hiding selectors on a page change keeps one list's selection mode from carrying over to
        // another list.
        SelectorUtils.SetSelectorsVisibility(false);
    }

    protected override void OnPageDidBeginDragging(int fromIndex)
    {
        base.OnPageDidBeginDragging(fromIndex);
        SelectorUtils.SetSelectorsVisibility(false);
    }

    #endregion Lifecycle

    #region View

    private void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    private void HandleChildPageFloatingMenuInitialized(object sender, EventArgs e)
    {
        if (sender is FragmentBase page)
        {
            // Unsubscribes after the first notification, so each child's menu setup is finalized
            // only once, using its ChildIndex.
            page.FloatingMenuInitialized -= HandleChildPageFloatingMenuInitialized;
            FinalizeFloatingMenuSwitchSettings(page.ChildIndex);
        }
    }

    #endregion View

    #region Data Types

    private class FlexibleDataSource : FlexibleScrollDataSource
    {
        private MessageCenterFragment _fragment;

        public FlexibleDataSource(MessageCenterFragment fragment) : base(false)
        {
            _fragment = fragment;
        }

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // Uses the first header item whose Extras is a PageHeaderConfiguration, but only if
            // that item is a TileModel; otherwise the base header is used. A null result from the
            // factory also falls back to the base header.
            if (_fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration) is TileModel tileModel)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(tileModel, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);

                return Header;
            }

            Header = base.GetHeader();
            return Header;
        }

        public override ViewGroup GetContentHeader(ColorInfo color)
        {
            // A null color falls back to the fragment's BottomContentBackgroundColor.
            return new ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
            };
        }

        public override Fragment GetBottom()
        {
            // Each call creates a new pager and stores it on the fragment, which
            // OnTabBarIndexSelected uses. The pager opens at InitialTabIndex.
            _fragment.PagerController = new PagerFragment(_fragment) { InitialPageIndex = _fragment.InitialTabIndex };
            return _fragment.PagerController;
        }
    }

    private class PagerFragment : FootballContentPagerFragment
    {
        private MessageCenterFragment _fragment;

        /// <summary>
        /// Three pages: inbox, sent and archive.
        /// </summary>
        public PagerFragment(MessageCenterFragment fragment) : base(3, fragment.BottomContentBackgroundColor)
        {
            _fragment = fragment;
        }

        /// <summary>
        /// With this constructor _fragment stays null, so pages it creates get no
        /// FloatingMenuInitialized handler.
        /// </summary>
        public PagerFragment() : base() { }

        protected override Fragment GetPage(int index)
        {
            // Cached pages are reused. New pages are created and subscribed only when
            // GetIndexedPage returns null.
            var page = GetIndexedPage(index);

            if (page == null)
            {
                switch (index)
                {
                    case 0:
                        page = new MessageCenterInboxFragment();
                        break;

                    case 1:
                        page = new MessageCenterSentFragment();
                        break;

                    case 2:
                        page = new MessageCenterArchiveFragment();
                        break;

                    // Any index outside 0 to 2 gets a template placeholder page.
                    default:
                        page = new TemplateFlexibleContentFragment();
                        break;
                }

                if (page is FragmentBase pageBase && _fragment != null)
                {
                    pageBase.FloatingMenuInitialized += _fragment.HandleChildPageFloatingMenuInitialized;
                }
            }

            // Stores the page under its index so later calls reuse it.
            return SetIndexedPage(page, index);
        }
    }

    #endregion Data Types
}
