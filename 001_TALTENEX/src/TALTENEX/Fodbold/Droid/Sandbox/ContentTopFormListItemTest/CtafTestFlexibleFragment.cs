/*
 * Page registered as "CtafTest" that builds a flexible scroll layout from a header, a content
 * header and a two-page pager at the bottom. The constructor sets the red background, the light
 * status bar, auto-revealed top image, global scroll callbacks and the floating menu, then creates
 * the view model with the page mode and those UI features. ViewDidLoad calls SetupRX, and the
 * PageHeaderItems subscription rebuilds the flexible controller through InitView each time a
 * non-null value arrives. FlexibleDataSource supplies the three parts and stores the pager on the
 * fragment so tab selection can reach it. Scrolling up collapses the top-aligned form.
 */
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Sandbox.ContentTopFormListItemTest;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using static System.AppPageManager;
using System.Reactive.Linq;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using Direction = AlreTor.BLL.Direction;


namespace TALTENEX.Fodbold.Droid.Sandbox.ContentTopFormListItemTest;

[AlreTor.BLL.UI.Page("CtafTest")]
public class CtafTestFlexibleFragment : FragmentBase, IViewFor<CtafTestViewModel>
{
    public CtafTestViewModel ViewModel
    {
        get { return (CtafTestViewModel) BaseViewModel; }
        set { BaseViewModel = value; }
    }
    object IViewFor.ViewModel
    {
        get { return ViewModel; }
        set { ViewModel = (CtafTestViewModel) value; }
    }
    public CtafTestFlexibleFragment(PageMode mode) : base(mode)
    {
        PageBackgroundColor = Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
        AutoRevealPageTopBackgroundImage = true; // Enable auto reveal
        ReceiveGlobalScrollUpdates = true; // Enables OnGlobalScrollStarted & OnGlobalScrollStopped

        AddUIFeatures(
            UIFeature.FloatingMenu // This will require page with list inside
            );

        // AddUIFeatures runs first, so the UIFeatures handed to the view model already include the
        // floating menu.
        ViewModel = new()
        {
            PageMode = mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    /// <summary>
    /// A page request only contributes its PageMode; the rest of the request is not used here.
    /// </summary>
    public CtafTestFlexibleFragment(PageRequest pageRequest) : this(pageRequest.PageMode)
    {
    }

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // Each non-null PageHeaderItems value, including later changes, calls InitView again, and
        // every call builds a new FlexibleDataSource. SynchronizationContext.Current is captured
        // when this method runs, so InitView is invoked on that context. The subscription is kept
        // in valueObservables.
        valueObservables.Add(ViewModel
            .WhenAnyValue(vm => vm.PageHeaderItems)
            .Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                InitView();
            })
        );
    }


    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // Navigation buttons are set before the reactive subscriptions start.
        SetDefaultNavigationBarButtons();

        SetupRX();
    }

    private void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnTabBarIndexSelected(int index)
    {
        // A tab index is passed straight to the pager as a page index; before GetBottom has
        // created the pager, nothing happens.
        PagerController?.ShowPage(index);
    }

    public override void OnGlobalScrollStarted(Direction direction)
    {
        base.OnGlobalScrollStarted(direction);

        // Only an upward scroll collapses the form; other directions only reach the base handler.
        if (direction == Direction.Up)
        {
            CollapseContentTopAlignedForm();
        }
    }

    private class FlexibleDataSource : FlexibleScrollDataSource
    {
        private CtafTestFlexibleFragment _controller;
        public FlexibleDataSource(CtafTestFlexibleFragment fragment) : base(false) // false = no touch events go forwards to all children
        {
            _controller = fragment;
        }

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // The first item whose Extras is a PageHeaderConfiguration is chosen; PageHeaderItems
            // is not null-checked here.
            var pageHeaderModel = _controller.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is BLL.ControlConfiguration.PageHeaderConfiguration);
            if(pageHeaderModel != null)
            {
                // If the factory returns null, the base header is used instead. The
                // non-page-header items go both to the factory and to the fragment's own handler.
                Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderModel, _controller.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _controller.HandleNonPageHeaderConfigurationItems(_controller.ViewModel.NonPageHeaderConfigurationItems);
                return Header;
            }

            // Without a matching item, the default header is used and the non-page-header items
            // are not handled.
            Header = base.GetHeader(); // Now the known defaults will be inited

            return Header;
        }

        public override ViewGroup GetContentHeader(ColorInfo color)
        {
            // A null color, or one that converts to null, falls back to the fragment's
            // BottomContentBackgroundColor.
            var header = new ContentViewHeader(_controller.Activity)
            {
                BackgroundColor = color?.NativeColor() ?? _controller.BottomContentBackgroundColor
            };
            return header;
        }

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // Each call creates a new pager and replaces the fragment's reference, which
            // OnTabBarIndexSelected uses, and the deep link ID picks its first page.
            _controller.PagerController = new PagerFragment(_controller);
            _controller.PagerController.InitialPageDeepLinkID = _controller.DeepLinkID;
            return _controller.PagerController;
        }
    }

    private class PagerFragment : FootballContentPagerFragment
    {
        private CtafTestFlexibleFragment _controller;

        /// <summary>
        /// The base receives a page count of 2, matching the two indexes handled in GetPage.
        /// </summary>
        public PagerFragment(CtafTestFlexibleFragment fragment) : base(2, fragment.BottomContentBackgroundColor)
        {
            _controller = fragment;
        }

        /// <summary>
        /// _controller stays null here; GetPage never reads it.
        /// </summary>
        public PagerFragment()
        {
        }

        protected override AndroidX.Fragment.App.Fragment GetPage(int index)
        {
            // A page that was already created for this index is reused; otherwise indexes 0 and 1
            // both get a new CtafTestFlexibleContentFragment, and any other index leaves fragment
            // null.
            var fragment = GetIndexedPage(index);
            if (fragment == null)
            {
                switch (index)
                {
                    case 0:
                        {

                            fragment = new CtafTestFlexibleContentFragment();
                        }
                        break;
                    case 1:
                        {

                            fragment = new CtafTestFlexibleContentFragment();
                        }
                        break;
                }
            }

            // The page is stored under its index and returned, so later calls for the same index
            // find it.
            return SetIndexedPage(fragment, index);
        }
    }
}
