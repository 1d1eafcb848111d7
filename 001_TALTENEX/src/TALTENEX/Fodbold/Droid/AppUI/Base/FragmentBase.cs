/*
 * Base for the app's Android fragments: it builds each page's view tree according to its PageMode
 * and forwards app and view lifecycle events to an optional view model. OnCreate sets dialog
 * styling, copies the page request into the view model and subscribes to the scroll-to-top
 * message. OnCreateView builds the root layout and subscribes to five app lifecycle messages that
 * call the virtual OnApp* hooks. OnStart and OnResume run one-time setup only on the first start
 * or resume, or after state restoration, and otherwise refresh menus. Every lifecycle override
 * returns early while App.IsRestarting is set.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Core.View;
using Google.Android.Material.AppBar;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Menu;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL.CurrentPlatform.Media;
using System.Collections.Generic;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public abstract partial class FragmentBase : ReactiveFragmentBase<FrameLayout>
    {
        /// <summary>
        /// Set in OnCreate when a saved-state bundle exists and cleared at the end of the
        /// first-resume branch in OnResume. While it is true, that branch runs again even though
        /// resumeCount is no longer 1, so menus and ViewDidLoad are set up again for a restored
        /// fragment.
        /// </summary>
        protected bool FromSavedInstanceState { get; private set; }

        //
        // The instance of the coordinator containing the toolbar and content controller
        //
        public CoordinatorLayout FlexibleControllerPageCoordinator { get; set; }

        public bool AllowMessageCenterNavigationButton { get; set; } = true;

        public bool ShowFloatingMenuOnScrolledToEnd { get; set; } = true;

        //
        // Appbar, supports collapse
        //
        public AppBarLayout AppBar { get; set; }

        //
        // Account leftside toggle button, title, and right side menu
        //
        public MaterialToolbar Toolbar { get; set; }

        //
        // Appbar and fragment tab-control (ss menucontrol)
        //
        public AppNavigationBar NavigationBar { get; protected set; }

        //
        // Slide-in menu
        //
        public DrawerLayout Drawer { get; set; }

        /// <summary>
        /// Backing store for MessageBagdeCount, whose accessors read and write it with no other
        /// logic.
        /// </summary>
        int messageBagdeCount = 0;

        /// <summary>
        /// Read in OnCreateView to decide whether InitKeyboardObserving runs, and in
        /// OnWindowInsetsChanged. It must therefore be set before the view is created to take
        /// effect there.
        /// </summary>
        protected bool ObserveKeyboardVisibility {get;set;} = false;
        /// <summary>
        /// Updated only in OnWindowInsetsChanged, from whether the IME inset type is reported
        /// visible.
        /// </summary>
        protected bool IsKeyboardVisible {get;set;} = false;
        public bool VerticalScrollLocked {get;set;} = false;
        public bool ReceiveGlobalScrollUpdates {get;set;} = false;

        /// <summary>
        /// FlexibleController mode never assigns _pageLayout in OnCreateView, because its root is
        /// the inflated swipe-refresh layout, so that mode returns the root and the other modes
        /// return the inner page layout.
        /// </summary>
        protected Android.Views.ViewGroup SafeView 
        { 
            get 
            { 
                return (Mode == PageMode.FlexibleController) ? _rootLayout : _pageLayout;
            }
        }

        /// <summary>
        /// Empty hook that a controlling pager can call before switching pages; subclasses override
        /// it when they need to react.
        /// </summary>
        public virtual void OnControllingPagerWillChangePage(int index)
        {
        }

        public virtual void OnControllingPagerDidChangePage(int index)
        {
        }

        /// <summary>
        /// Optional view model that receives lifecycle calls; every call site uses a null check, so
        /// pages without a view model still work.
        /// </summary>
        public virtual TALTENEX.Fodbold.BLL.ViewModels.ViewModelBase BaseViewModel { get; protected set; }

        public Android.Graphics.Color GetPageBackgroundColor()
        {
            return PageBackgroundColor;
        }

        /// <summary>
        /// Defaults to the app's white and is applied to the root and filler views in OnCreateView,
        /// so it must be set before then, for example through the color constructor. PagerChild and
        /// Sidebar also read it to pick a spinner color that contrasts with it.
        /// </summary>
        protected Android.Graphics.Color PageBackgroundColor {get;set;} = BLL.Styling.StyleManager.AppColor.White.Color;
        protected Android.Graphics.Color BottomContentBackgroundColor {get;set;} = BLL.Styling.StyleManager.AppColor.BackgroundGray.Color;

        /// <summary>
        /// OnResume reads this for Normal and FlexibleController pages: Light gives white status
        /// bar content and any other value gives the football black color.
        /// </summary>
        protected VisualAppearance StatusBarStyle { get; set; } = VisualAppearance.Dark;

        public ColorInfo BusyActivitySpinnerColor { get; set; } = ColorInfo.White;

        public ColorInfo BusyActivitySpinnerBackgroundColor { get; set; } = ColorInfo.Black;

        public AlreTor.BLL.Media.ImageReference PageTopBackgroundImageReference { get; set; }

        protected ImageView PageTopBackgroundImage { get; set; }

        /// <summary>
        /// Set by the constructors; it selects the layout built in OnCreateView and the setup steps
        /// in OnCreate, OnStart and OnResume.
        /// </summary>
        public PageMode Mode { get; set; }

        protected LinearLayout PageHeaderElementsContainer { get; set; }

        protected LinearLayout PageFooterElementsContainer { get; set; }

        protected ReactiveRelativeLayoutBase PageHeaderView { get; set; }

        public SSConstraintLayout ContentHeaderView { get; protected set; }

        protected SSConstraintLayout ContentContainerView {get;set;}

        protected Controls.FilterView FilterHeaderView { get; set; }

        protected int MessageBagdeCount
        {
            get
            {
                return messageBagdeCount;
            }
            set
            {
                messageBagdeCount = value;
            }
        }

        protected FootballContentPagerFragment PagerController { get; set; }

        public FootballContentPagerFragment GetPagerController()
        {
            return PagerController;
        }

        protected bool AdjustNavigationBarOnListViewScrolled { get; set; } = false;

        protected float AdjustUIOnListViewScrolledSensitivity { get; set; } = 1f;

        protected bool AdjustFlexibleHeaderAlphaOnScroll { get; set; } = true;

        protected bool OpaqueNavigationBarOnListViewScrollLimitExceeded { get; set; } = true;

        protected bool AutoRevealPageTopBackgroundImage { get; set; } = true;

        protected SSMenuControl TabBar { get; set; }

        protected SSMenuControl SegmentedControl { get; set; }

        protected bool SetupRXOnPageViewWillAppearIfNeeded { get; set; } = true;

        protected bool OpenMainMenuBySwipeEnabled { get; set; } = true;

        /// <summary>
        /// Starts as an empty list rather than null, so callers can add items without a null check.
        /// </summary>
        public List<SSMenuControlItemModel> FloatingMenuItems { get; protected set;} = new List<SSMenuControlItemModel>();

        public bool CallBaseViewModelOnAssociatedViewFinish { get; set; } = true;

        /// <summary>
        /// Tuple of left and right reveal flags; both default to true.
        /// </summary>
        protected (bool left, bool right) PageHeaderElementsRevealSettings { get; set; } = (true, true);

        /// <summary>
        /// The setter stores the view first and then calls OnRecyclerViewSet, or
        /// OnRecyclerViewUnset when null is assigned, so those hooks can read the new value through
        /// this property.
        /// </summary>
        public RecyclerViewExtended RecyclerView 
        {
            get => _recyclerView;
            set
            {
                _recyclerView = value;
                if (value != null)
                {
                    OnRecyclerViewSet();
                }
                else
                {
                    OnRecyclerViewUnset();
                }
            }
        }

        /// <summary>
        /// Works like RecyclerView: the field is assigned before OnScrollViewSet or
        /// OnScrollViewUnset runs, and assigning null selects the unset hook.
        /// </summary>
        public IScrollViewExtended ScrollView { 
            get => _scrollView;
            set
            {
                _scrollView = value;
                if (value != null)
                {
                    OnScrollViewSet();
                }
                else
                {
                    OnScrollViewUnset();
                }
            }
        }

        /// <summary>
        /// Not cached: each read searches _rootLayout by id, and FindViewById returns null when the
        /// layout has no view with that id.
        /// </summary>
        public SwipeRefreshLayout SwipeRefreshControl
        {
            get 
            {
                return _rootLayout.FindViewById<SwipeRefreshLayout>(Resource.Id.SwipeRefreshLayout);
            }
        }

        RecyclerViewExtended _recyclerView;
        IScrollViewExtended _scrollView;

        protected bool DelayNavigationBarLogo {get;set;} = false;
        protected int InitialTabIndex { get; set; } = 0;

        int _presetRecyclerViewPaddingBottom = 0;

        Android.Graphics.Color _bottomGapFillerViewColor;

        /// <summary>
        /// Stores the color and applies it at once if the filler view already exists; otherwise the
        /// value is only kept.
        /// </summary>
        protected Android.Graphics.Color BottomGapFillerViewColor
        {
            get => _bottomGapFillerViewColor;
            set 
            { 
                _bottomGapFillerViewColor = value; 
                _bottomGapFillerView?.SetBackgroundColor(_bottomGapFillerViewColor);
            }
        }
        protected bool DidFillView = false;

        public UIFeature[] UIFeatures { get; protected set; }

        bool _isPresented = false;
        /// <summary>
        /// Setting this also sets IsDialog to the same value, so the two stay in step.
        /// </summary>
        public bool IsPresented { 
            get {
                return _isPresented;
            }
            set
            {
                _isPresented = value;
                IsDialog = _isPresented;
            }
        }
        public bool HideDefaultNavigationBar { get; set; }

        public Action OnRequestChildViewControllerRemoval { get; set; }


        //
        // Easy access to minor static UI-components commonly used

        public FrameLayout FloatingMenuContainer { get; set; }
        protected SSMenuControl FloatingMenu;
        protected int FloatingMenuIconSize;
        SSMenuControl _drawerFloatingMenu;

        protected CommentStream.CommentStreamNewFloatingInputView FloatingCommentComposer;

        protected FlexibleScrollDataSource FlexiblePageDataSource;
     
        AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout _refreshControl;
        float _floatingMenuHiddenY = 0;

        bool _isChangingFloatingMenuVisibility = false;

        FrameLayout _bottomGapFillerView;

        View DynamicFlexibleLayoutBottomFillerView {get;set;}
        View StaticFlexibleLayoutBottomFillerView {get;set;}
        View FlexibleStickableLayoutBackgroundView {get;set;}

        /// <summary>
        /// False when there is no view model; otherwise it reports the view model's own flag.
        /// </summary>
        bool AllowNextScrollToListInitialDisplayedItem { 
            get {
                return BaseViewModel != null && BaseViewModel.AllowNextScrollToListInitialDisplayedItem;
            }

        }
        protected bool HoldRecyclerViewRevealUntilRendered { get; set; } = false;
        public bool IsSlimHeader { get; set; } = false;
        bool _pageTopBackgroundImageLoaded = false;
        bool _pageTopBackgroundImageRevealed = false;

        AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption _rxInteractionResult = default;

        /// <summary>
        /// Copied into BaseViewModel.PageRequestOrigin in OnCreate, so both must be assigned before
        /// OnCreate runs.
        /// </summary>
        public System.AppPageManager.PageRequest PageRequestOrigin { get; set; } = null;
        ViewGroup _rootLayout;
        ViewGroup _pageLayout;

        public SSMenuControl FloatingSubMenu { get; set; }
        public float FloatingSubMenuIconSize { get; set; }

        public List<SSMenuControlItemModel> FloatingSubMenuItems { get; set; } = new List<SSMenuControlItemModel>();

        public FlexibleScrollDelegate Delegate { get; set; } = new FlexibleScrollDelegate();

        /// <summary>
        /// True only when a pager controller exists, its source fragments pass NotNullAndCount1,
        /// and the first source fragment is a FootballFlexibleContentFragment.
        /// </summary>
        private bool IsFlexibleSingleChilPage 
        { 
            get
            {
                return PagerController != null && PagerController.SourceFragments.NotNullAndCount1() && PagerController.SourceFragments[0] is FootballFlexibleContentFragment;
            }
        }

        MainMenuView _mainMenu;
        MainMenuHeaderView _mainMenuHeader;
        TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Menu _activeMenuUserMenuMainItem = null;

        string _mediaPickerTitle;
        string _mediaPickerPhotoPath;
        Controls.FilterView _filterView;
        WebPage.FootballWebPageFragment _paymentFragment;
        FloatingMenuSwitchSettings _floatingMenuSwitchSettings;
        Scheduling.Recurrence.RecurrenceEditorFragment _recurrenceEditor;
        TextEditFragment _viewInteractionTextEditFragment;
        FrameLayout _topBackgroundImageGradientLayer;
        SoftInput _softInputRestore;
        bool _keyboardDetectedVisible;
        int _keyboardDetectedHeight;
        FlexibleScrollHeaderFragment _headerFragment;
        FlexibleScrollPagerFragment _pagerFragment;
        FrameLayout _contentHeaderContainer;
        FrameLayout _topBackgroundImage;
        FootballDialog<TeamCardChooseSideDialogContent> _teamCardChooseSideDialog;

        public event EventHandler<EventArgs> FloatingMenuInitialized;

        /// <summary>
        /// The null-conditional invoke means raising the event with no subscribers does nothing.
        /// </summary>
        protected void RaiseFloatingMenuInitialized()
        {
            FloatingMenuInitialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Default constructor gives Normal mode; the color overload chains here, so it is also
        /// Normal.
        /// </summary>
        public FragmentBase()
        {
            Mode = PageMode.Normal;
        }

        public FragmentBase(PageMode mode) 
        {
            Mode = mode;
        }

        /// <summary>
        /// Runs the default constructor first, giving Normal mode, then replaces the default white
        /// background before OnCreateView paints it.
        /// </summary>
        public FragmentBase(Android.Graphics.Color pageBackgroundColor) : this()
        {
            this.PageBackgroundColor = pageBackgroundColor;
        }

        public TALTENEX.Fodbold.Droid.AppUI.CommonTiles.FormListItemTileView TopAlignedForm {get;protected set;}


        /// <summary>
        /// Searches the view of App.CurrentPageFragment for focus, not necessarily this fragment's
        /// view, and hides the on-screen keyboard found there.
        /// </summary>
        public virtual void DismissKeyboard()
        {
            KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(App.CurrentPageFragment.View);
        }

        /// <summary>
        /// Called from the AppMovedToForeground bus message. The profile image cache value is
        /// updated even when there is no view model.
        /// </summary>
        public virtual void OnAppWillMoveToForeground()
        {
            BaseViewModel?.OnAppWillMoveToForeground();

            TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.UpdateProfileImageCacheHandlingValue();
        }

        public virtual void OnAppMovedToBackground()
        {
        }

        /// <summary>
        /// Every live fragment receives the AppActivationSplash message, but only the one that is
        /// App.CurrentPageFragment shows the splash and logs the Splash screen, so it runs at most
        /// once per message.
        /// </summary>
        public virtual void OnAppActivationSplash() {
            if (App.CurrentPageFragment == this)
            {
                Splash.SplashView.Run(this.Context, false, true);
                AlreTor.Analytics.AnalyticsTracker.LogScreen(this.Context, new AlreTor.Analytics.Core.TrackingInfo("Splash"));
            }
        }

        public virtual void OnAppDidActivate()
        {
            BaseViewModel?.OnAppDidActivate();
        }

        public virtual void OnAppWillDeactivate()
        {
            BaseViewModel?.OnAppWillDeactivate();
        }

        protected virtual void OnPageHeaderItemsWasSet()
        {
            BaseViewModel?.OnAssociatedPageHeaderItemsWasSet();
        }

        /// <summary>
        /// Does anything only when keyboard observing is on or a floating comment composer exists.
        /// From API 30 the height is the IME inset's bottom; on older levels it is the whole system
        /// window bottom inset. The root's bottom padding is set to that height clamped at zero, so
        /// an 800 px keyboard gives 800 px padding and a hidden one gives 0 on API 30 and above.
        /// </summary>
        public virtual void OnWindowInsetsChanged(WindowInsetsCompat insets)
        {
            if (ObserveKeyboardVisibility || FloatingCommentComposer != null)
            {
                int keyboardHeight = 0;
                if (SystemUtils.OS.ApiLevel >= 30)
                {
                    keyboardHeight = insets.GetInsets(WindowInsets.Type.Ime()).Bottom;
                }
                else
                {
                    keyboardHeight = insets.SystemWindowInsetBottom;
                }

                IsKeyboardVisible = insets.IsVisible(WindowInsetsCompat.Type.Ime());
                FloatingCommentComposer?.AdjustForKeyboard(keyboardHeight, IsKeyboardVisible);
                _rootLayout.SetPaddingBottom(keyboardHeight.Clamp(0, int.MaxValue));
            }
        }
        
        protected virtual void OnFirstStart()
        {
        }

        protected virtual void OnFirstResume()
        {
        }

        /// <summary>
        /// Default returns false; overrides return true when they applied the request themselves.
        /// </summary>
        public virtual bool UpdateFromPageRequest(System.AppPageManager.PageRequest pageRequest)
        {
            return false;
        }

        /// <summary>
        /// Called from OnStart on the first start for every mode except PagerChild, which calls it
        /// from its first resume instead.
        /// </summary>
        public virtual void ViewDidLoad()
        {
            BaseViewModel?.OnAssociatedViewStart();
        }

        protected virtual void ViewWillClose()
        {
        }

        /// <summary>
        /// The base call runs before the restart check, so the Android lifecycle completes even
        /// when the rest is skipped. Presented mode marks the fragment as a dialog here, which
        /// OnCreateView relies on when it uses Dialog.Window. Child pages do not subscribe to
        /// ScrollContentToTop.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (App.IsRestarting)
            {
                return;
            }

            FromSavedInstanceState = savedInstanceState != null;

            if (Mode == PageMode.Presented)
            {
                IsDialog = true;
                SetStyle(StyleNoTitle, Resource.Style.dialog_fragment_slide_up_theme_translucent);
            }

            if (BaseViewModel != null)
            {
                BaseViewModel.PageRequestOrigin = PageRequestOrigin;
            }

            InitScreenGestures();

            // SSMediaPicker is initialized only when UIFeatures is set and contains MediaPicker,
            // and it casts Activity to AppCompatActivity.
            if (UIFeatures.NotNullAndContains(UIFeature.MediaPicker))
            {
                SSMediaPicker.Initialize((AndroidX.AppCompat.App.AppCompatActivity)this.Activity);
            }

            if (Mode != PageMode.Child)
            {
                // The subscription is stored in ValueObservables with the other subscriptions.
                ValueObservables.Add(_scrollContentToTopListener = ReactiveUI.MessageBus.Current.Listen<bool>("ScrollContentToTop").Subscribe(x => 
                {
                    OnScrollContentToTop(x);
                }));
            }

            SSLogger.Log($"{Mode} Fragment OnCreate: {ID}");
        }

         System.IDisposable _appMovedToForegroundListener;
         System.IDisposable _appActivationSplashListener;
         System.IDisposable _appMovedToBackgroundListener;
         System.IDisposable _appDidActivateListener;
         System.IDisposable _appWillDeactivateListener;
         System.IDisposable _systemLogoutNotificationListener;
         System.IDisposable _setNavigationBarMessageCenterButtonBadgeListener;

         System.IDisposable _scrollContentToTopListener;

        /// <summary>
        /// Returns null while restarting, so no view is built. Each mode builds a different root;
        /// Sidebar creates no layout in this method, so that case returns whatever _rootLayout
        /// already holds.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (App.IsRestarting)
            {
                
                return null;
            }

            SSLogger.Log($"{Mode} Fragment OnCreateView: {ID}");

            switch (Mode)
            {
                case PageMode.Normal:
                    
                    _rootLayout = (RelativeLayout) inflater.Inflate(Resource.Layout.fragment_layout_normal, container, false);
                    _rootLayout.SetBackgroundColor(PageBackgroundColor);

                    _pageLayout = new SSConstraintLayout(Context);
                    _rootLayout.AddView(_pageLayout);

                    // Pushes page content below the status bar, and also below the app navigation
                    // bar unless it is hidden; for example a 24 status bar and a 56 navigation bar
                    // give a top margin of 80 in the units those helpers return.
                    int topMargin = HideDefaultNavigationBar ? DisplayHelper.SharedInstance.StatusBarHeight : StyleManager.Dimension.AppNavigationBarHeight + DisplayHelper.SharedInstance.StatusBarHeight;
                    _pageLayout.FillLayout(new AlreTor.BLL.Geometry.Margins(0, topMargin, 0, 0));

                   

                    FloatingMenuContainer = _rootLayout.FindViewById<FrameLayout>(Resource.Id.ss_menucontrol_floatingmenu_container);

                    break;

                case PageMode.PagerChild:

                    // Pager children get a plain frame with a relative page layout and a spinner
                    // on a transparent background whose color contrasts with the page background.
                    _rootLayout = new FrameLayout(Context);
                    _rootLayout.SetBackgroundColor(PageBackgroundColor);

                    _pageLayout = new RelativeLayout(Context);
                    _rootLayout.AddView(_pageLayout);
                    _pageLayout.FillLayout();

                    BusyActivitySpinnerBackgroundColor = AlreTor.BLL.Drawing.ColorInfo.Transparent;
                    BusyActivitySpinnerColor = PageBackgroundColor.AverageColorIsLight() ? StyleManager.AppColor.FootballBlack.ColorInfo : StyleManager.AppColor.White.ColorInfo;
                    break;

                case PageMode.FlexibleController:

                    // In this mode the swipe-refresh layout itself is the root, and the
                    // coordinator, app bar, floating menu container and filler views are all found
                    // inside the inflated layout by id.
                    _refreshControl = (AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout)inflater.Inflate(Resource.Layout.fragment_layout_flexiblecontroller, container, false);

                    _rootLayout = _refreshControl;

                    FlexibleControllerPageCoordinator = _rootLayout.FindViewById<CoordinatorLayout>(Resource.Id.ss_flexiblecontroller_coordinator);
                    FloatingMenuContainer = FlexibleControllerPageCoordinator.FindViewById<FrameLayout>(Resource.Id.ss_menucontrol_floatingmenu_container);

                    AppBar = FlexibleControllerPageCoordinator.FindViewById<AppBarLayout>(Resource.Id.app_bar);
                    // Moves the app bar down by the status bar height so it starts below the
                    // status bar.
                    AppBar.SetLayoutTopMargin(DisplayHelper.SharedInstance.StatusBarHeight);

                    _rootLayout.SetBackgroundColor(PageBackgroundColor);

                    DynamicFlexibleLayoutBottomFillerView = FlexibleControllerPageCoordinator.FindViewById<View>(Resource.Id.flexiblelayout_dynamic_bottom_filler);
                    DynamicFlexibleLayoutBottomFillerView.SetBackgroundColor(PageBackgroundColor);

                    StaticFlexibleLayoutBottomFillerView = FlexibleControllerPageCoordinator.FindViewById<View>(Resource.Id.flexiblelayout_static_bottom_filler);
                    StaticFlexibleLayoutBottomFillerView.SetBackgroundColor(PageBackgroundColor);

                    FlexibleStickableLayoutBackgroundView = FlexibleControllerPageCoordinator.FindViewById<View>(Resource.Id.flexiblelayout_stickable_layout_background);
                    // The stickable background gets 25 px rounded corners on one pair of corners
                    // and none on the other, painted in the page color.
                    FlexibleStickableLayoutBackgroundView.SetRoundedBackground(PageBackgroundColor, (float)25.Px(), (float)25.Px(), 0, 0);

                    //Animate rest of content
                    FlexibleControllerPageCoordinator.Alpha = 0;
                    // The coordinator starts fully transparent and fades to opaque over 350, so
                    // the content fades in.
                    FlexibleControllerPageCoordinator.FadeAlphaTo(1, 350);
                    break;

                case PageMode.Presented:
                   
                    //If its a presended view, we don't need to apply custom created rootlayout
                    _rootLayout = new FrameLayout(Context);
                    _rootLayout.SetBackgroundColor(PageBackgroundColor);

                    _pageLayout = new SSConstraintLayout(Context);
                    _rootLayout.AddView(_pageLayout);
                    _pageLayout.FillLayout();

                    // Rounds the root with 10 px radii on one pair of corners and none on the
                    // other, painted in the page color.
                    _rootLayout.SetRoundedBackground(PageBackgroundColor, (float)10.Px(), (float)10.Px(), 0f, 0f); 

                    #pragma warning disable CA1416 // This call site is reachable on all platforms. 'Window' is unsupported on: 'android'
                    // Needs Dialog, which exists because OnCreate set IsDialog for Presented mode.
                    // The window is transparent and as tall as the screen minus the status bar, so
                    // the rounded root shows as a sheet.
                    Dialog.Window.SetBackgroundDrawable(AlreTor.BLL.CurrentPlatform.Utilities.DrawableUtils.TransparentColorDrawable);
                    Dialog.Window.SetLayout(LP.MatchParent, Screen.Height - DisplayHelper.SharedInstance.StatusBarHeight);

                    WindowManagerLayoutParams layout = Dialog.Window.Attributes;
                    // Assigning Flags replaces any other window flags with DimBehind alone; bottom
                    // gravity and the slide-up animation make the sheet rise from the bottom.
                    layout.Flags = WindowManagerFlags.DimBehind;
                    layout.Gravity = GravityFlags.Bottom;
                    layout.WindowAnimations = Resource.Style.dialog_fragment_slide_up_animation;
                    #pragma warning restore CA1416
                    break;

                case PageMode.Sidebar:

                    // Sidebar pages only adjust spinner colors here, using the same contrast rule
                    // as PagerChild.
                    BusyActivitySpinnerBackgroundColor = AlreTor.BLL.Drawing.ColorInfo.Transparent;
                    BusyActivitySpinnerColor = PageBackgroundColor.AverageColorIsLight() ? StyleManager.AppColor.FootballBlack.ColorInfo : StyleManager.AppColor.White.ColorInfo;
                    break;
            }

            if (ObserveKeyboardVisibility)
            {
                InitKeyboardObserving();
            }
            
            // These five subscriptions are made every time OnCreateView runs and are collected in
            // ValueObservables; each one only calls the matching virtual hook.
            _appMovedToForegroundListener = ReactiveUI.MessageBus.Current.Listen<bool>("AppMovedToForeground").Subscribe(x => 
            {
                OnAppWillMoveToForeground();
            });

            _appMovedToBackgroundListener = ReactiveUI.MessageBus.Current.Listen<bool>("AppMovedToBackground").Subscribe(x => 
            {
                OnAppMovedToBackground();
            });

            _appDidActivateListener = ReactiveUI.MessageBus.Current.Listen<bool>("AppDidActivate").Subscribe(x => 
            {
                OnAppDidActivate();
            });

            _appActivationSplashListener = ReactiveUI.MessageBus.Current.Listen<bool>("AppActivationSplash").Subscribe(x => 
            {
                OnAppActivationSplash();
            });

            _appWillDeactivateListener = ReactiveUI.MessageBus.Current.Listen<bool>("AppWillDeactivate").Subscribe(x => 
            {
                OnAppWillDeactivate();
            });

            ValueObservables.AddMany(new [] {
                _appMovedToForegroundListener, _appMovedToBackgroundListener, _appDidActivateListener, _appWillDeactivateListener, _appActivationSplashListener
            });

            return _rootLayout;
        }

        /// <summary>
        /// Logs before calling the base, so the entry is written even while restarting.
        /// </summary>
        public override void OnStart()
        {
            SSLogger.Log($"{Mode} Fragment OnStart: {ID}");
            
            base.OnStart();

            if (App.IsRestarting)
            {
                return;
            }

            // Setup runs only on the first start. Normal pages also set up the page header
            // container, while FlexibleController pages do not. Sidebar loads the top background
            // image with no null check on the reference and then applies chrome styling.
            // PagerChild, Presented and Child modes do nothing in this switch.
            if (startCount == 1)
            {
                switch (Mode)
                {
                    case PageMode.Normal:
                        InitNavigationBar();
                        SetNavigationBarLogo();

                        InitPageHeaderElementsContainerIfNeeded();

                        InitFloatingMenuIfNeeded();


                        if (PageTopBackgroundImageReference != null)
                        {
                            SetPageTopBackgroundImage(); 
                        }
                        break;

                    case PageMode.FlexibleController:
                        InitNavigationBar();
                        SetNavigationBarLogo();
                        InitFloatingMenuIfNeeded();

                        if (PageTopBackgroundImageReference != null)
                        {
                            SetPageTopBackgroundImage();
                        }
                        break;
                    case PageMode.Sidebar:
                        SetPageTopBackgroundImage();

                        ApplyChromeStyle();

                        break;
                }

                OnFirstStart();

                //Add BaseViewModel subscriber here
                if (Mode != PageMode.PagerChild)
                {
                    ViewDidLoad();
                }
            }
        }

        bool _refreshBackwardsEnabled;

        public override void OnResume()
        {
            SSLogger.Log($"{Mode} Fragment OnResume: {ID}");

            base.OnResume();

            if (App.IsRestarting)
            {
                return;
            }

            // The first resume, or a resume after state restoration, builds the floating and main
            // menus and runs OnFirstResume. Clearing FromSavedInstanceState makes later resumes
            // take the refresh branch.
            if (resumeCount == 1 || FromSavedInstanceState)
            {
                InitFloatingMenuIfNeeded();
                InitMainMenu();
                
                OnFirstResume();

                if (Mode == PageMode.PagerChild)
                {
                    ViewDidLoad();
                }

                FromSavedInstanceState = false;
            }
            else
            {
                //Refresh header user profile
                UpdateMainMenuHeader();

                if (Mode != PageMode.Child)
                {
                    UpdateFloatingMenuUserMenuMainItem();
                }
            }

            // Only in a FragmentHostActivity, and only for FlexibleController and Normal pages,
            // the status bar becomes transparent with content colored from StatusBarStyle.
            if (Activity is FragmentHostActivity fragmentHostActivity)
            {
                if (Mode == PageMode.FlexibleController || Mode == PageMode.Normal)
                {
                    fragmentHostActivity.ColorizeStatusBar(StyleManager.AppColor.Transparent.Color, StatusBarStyle == VisualAppearance.Light ? StyleManager.AppColor.White.Color : StyleManager.AppColor.FootballBlack.Color);
                }
            }

            // Created once per fragment because of the null check. ObserveOn uses the
            // SynchronizationContext current when OnResume runs, so the confirmation dialog is
            // shown on that context. The ok button calls UserAcceptAction and do_login calls
            // UserLoginAction; either may be null.
            if (_systemLogoutNotificationListener == null)
            {
                _systemLogoutNotificationListener = ReactiveUI.MessageBus.Current.Listen<TALTENEX.Fodbold.BLL.Auth.SystemUserLogout>("RxMessage_NotifySystemLogout").ObserveOn(SynchronizationContext.Current).Subscribe(x => 
                {
                    DialogUtils.ShowConfirmation(Activity, TXT.Info, x.DialogMessage, new SSAction(TXT.Get("ok"), action => 
                    {
                        x.UserAcceptAction?.Invoke();
                    }), new SSAction(TXT.Get("do_login"), action => 
                    {
                        x.UserLoginAction?.Invoke();
                    }));
                });
            }

            // The flag passed is true only when resumeCount is 1; a restored fragment on a later
            // resume gets false even though it took the first-resume branch above.
            BaseViewModel?.OnAssociatedViewResume(resumeCount == 1);
            // The pattern match also filters out a null header, so only headers that implement
            // IActivationAwareView are activated.
            if (ContentHeaderView is AlreTor.BLL.UI.IActivationAwareView activatedView)
            {
                activatedView?.ActivateView();
            }

            // A flexible controller passes its resume on to the view models of all pager source
            // fragments that are FragmentBase instances, with the same first-resume flag.
            if (Mode == PageMode.FlexibleController && PagerController != null)
            {
                PagerController.SourceFragments.ForEach(f => 
                {
                    if (f is FragmentBase ssBaseFragment)
                    {
                        ssBaseFragment.BaseViewModel?.OnParentControllerResume(resumeCount == 1);
                    }
                });
            }
        }

        /// <summary>
        /// Makes the two-argument FillHeaderItems call with false. When insertSpaceForButton is
        /// true it ensures the header container exists and appends a 44 px spacer, and reveal,
        /// which defaults to true, then reveals the items.
        /// </summary>
        protected void FillHeaderItems(List<TileModel> tileModels, bool insertSpaceForButton, bool reveal = true)
        {
            FillHeaderItems(tileModels, false);
            if (insertSpaceForButton)
            {
                InitPageHeaderElementsContainerIfNeeded();
                PageHeaderElementsContainer.AddSpacerView(44.Px());
            }
            if (reveal) RevealHeaderItems();
        }
    }
}
