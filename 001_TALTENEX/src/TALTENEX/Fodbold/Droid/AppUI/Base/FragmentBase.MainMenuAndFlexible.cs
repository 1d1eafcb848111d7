/*
 * Provides the page chrome for FragmentBase: an end-edge drawer main menu with its own floating
 * close button, hand-over of floating menus between pager pages, keyboard detection from window
 * insets, and setup of the flexible controller (collapsing header, pager or single bottom
 * fragment, tab bar, content header). Pager triggers drive the menu hand-over in two steps. The
 * will-change or drag-start step stores the previous page in _floatingMenuSwitchSettings. The
 * did-change or finish-animating step adds the next page and fades the menus. Finalize does
 * nothing unless an Initialize call created the settings first. Keyboard state is tracked in
 * _keyboardDetectedVisible and _keyboardDetectedHeight, which the global layout handler updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.CommentStream;
using TALTENEX.Fodbold.Droid.AppUI.Menu;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Google.Android.Material.AppBar;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Base;

public abstract partial class FragmentBase : ReactiveFragmentBase<FrameLayout>
{
  /// <summary>
  /// Set by InitFlexibleController from the data source; stays null before that call or when the
  /// data source returns no header.
  /// </summary>
  public FlexibleScrollHeaderFragment? HeaderFragment => _headerFragment;
  
  #region Events
  /// <summary>
  /// Raised by FlexibleScrollPager_OnPageWillChange with the next index, after the previous page is
  /// recorded and before OnFlexiblePageWillChange.
  /// </summary>
  public event EventHandler<int>? OnPageWillChange;
  /// <summary>
  /// Raised with the new index after pager bookkeeping (refresh control, floating menu switch, tab
  /// bar sync) and before OnFlexiblePageDidChange.
  /// </summary>
  public event EventHandler<int>? OnPageDidChange;
  #endregion
  
  #region Main Menu / Floating Menu
  /// <summary>
  /// Builds the drawer's own floating menu with a single close item; tapping it takes the animated
  /// close path of CloseMainMenu.
  /// </summary>
  private void InitMainMenuFloatingMenu(FrameLayout container)
  {
    _drawerFloatingMenu = FloatingMenuFactory.Add(container);
    // The icon inside the close item is sized from the menu's item size rather than a fixed value,
    // so it scales with the item.
    int borderSize = _drawerFloatingMenu.ItemSize.Percent(40);
    _drawerFloatingMenu.AddItem(new SSMenuControlItemModel()
      .SetIcon(new ImageReference(global::TALTENEX.Fodbold.Droid.Resource.Drawable.ic_fab_close, ImageReference.ReferenceType.EmbeddedResource))
      .SetIconSize(borderSize)
      .SetBorderWidth(3)
      .SetItemClicked(_ => { CloseMainMenu(true); }));
    _drawerFloatingMenu.Build();
    _drawerFloatingMenu.Show(false);
  }
  
  /// <summary>
  /// Declared async void, so FinalizeFloatingMenuSwitchSettings returns while the fades and the
  /// optional delay are still running.
  /// </summary>
  private async void SwitchFloatingMenuIfNeeded()
  {
    SSLogger.Log("PagerUpdate :: SwitchFloatingMenuIfNeeded");
    if (_floatingMenuSwitchSettings is null) return;
    // Reset on every run so a value left over from an earlier switch cannot cause the delay below.
    _floatingMenuSwitchSettings.IsHidingPrevious = false;
    if (_floatingMenuSwitchSettings.PreviousPagerFragment?.FloatingMenu is not null)
    {
      _floatingMenuSwitchSettings.IsHidingPrevious = true;
      // The previous page's menus fade out over 50 ms and end as Gone, so they no longer take
      // touches.
      _floatingMenuSwitchSettings.PreviousPagerFragment.FloatingMenu.FadeAlphaTo(alpha: 0, duration: 50, viewState: ViewStates.Gone);
      _floatingMenuSwitchSettings.PreviousPagerFragment.FloatingSubMenu?.FadeAlphaTo(alpha: 0, duration: 50, viewState: ViewStates.Gone);
    }
    // The next page brings its own menu (or declares a nested one), so the parent's menu fades out
    // and the next page's menu fades in over 200 ms.
    if (_floatingMenuSwitchSettings.NextPagerFragment is not null &&
        (_floatingMenuSwitchSettings.NextPagerFragment.FloatingMenu is not null ||
         _floatingMenuSwitchSettings.NextPagerFragment.UIFeatures.Contains(UIFeature.NestedFloatingMenu))) 
    {
      // Fade out current floating menu
      FloatingMenu?.FadeTo(0, 10);
      FloatingSubMenu?.FadeTo(0, 10);
      // Gravity follows the parent's menu even while it fades out, keeping the container aligned
      // with it.
      if (FloatingMenu is not null)
        SetFloatingMenuHorizontalGravity(gravity: FloatingMenu.FloatingMenuGravity);
      // Show new floading menu
      _floatingMenuSwitchSettings.NextPagerFragment.FloatingMenu?.Visible();
      _floatingMenuSwitchSettings.NextPagerFragment.FloatingMenu?.FadeAlphaTo(alpha: 1, duration: 200, viewState: ViewStates.Visible);
    }
    else
    {
      // With no menu on the next page, the parent's menu comes back; waiting 55 ms lets the
      // previous page's 50 ms fade finish first.
      if (_floatingMenuSwitchSettings.IsHidingPrevious)
        await Task.Delay(55);
      // Falls back to right alignment when the parent has no floating menu.
      SetFloatingMenuHorizontalGravity(gravity: FloatingMenu?.FloatingMenuGravity ?? GravityFlags.Right);
      FloatingMenu?.FadeAlphaTo(alpha: 1, duration: 200);
    }
  }
  
  /// <summary>
  /// Used by the will-change trigger, where the pager is not being dragged.
  /// </summary>
  private void InitializeFloatingMenuSwitchSettings(int previousIndex) => InitializeFloatingMenuSwitchSettings(previousIndex, isDragging: false);

  /// <summary>
  /// Snapshots the page being left. An index of -1 gives a null previous page. A bad index or
  /// missing pager throws inside the initializer; the exception is logged, and the field keeps its
  /// earlier value.
  /// </summary>
  private void InitializeFloatingMenuSwitchSettings(int previousIndex, bool isDragging)
  {
    SSLogger.Log($"PagerUpdate :: InitializeFloatingMenuSwitchSettings at: {previousIndex} - Dragging: {isDragging}");
    try {
      // A new object replaces the old one, so next-page data from an earlier switch is dropped.
      _floatingMenuSwitchSettings = new FloatingMenuSwitchSettings
      {
        PreviousPagerFragment = previousIndex > -1 ? (FragmentBase?)PagerController.SourceFragments[previousIndex] : null,
        PreviousPagerIndex    = previousIndex,
        IsDragging            = isDragging
      };  
    } catch (Exception e) {
      SSLogger.Log("Exception in FragmentBase.InitializeFloatingMenuSwitchSettings: " + e.Message);
    }
  }

  /// <summary>
  /// Overload with terminate set to false.
  /// </summary>
  protected void FinalizeFloatingMenuSwitchSettings(int atIndex) => FinalizeFloatingMenuSwitchSettings(atIndex, terminate: false);
  
  /// <summary>
  /// Completes the switch started by InitializeFloatingMenuSwitchSettings. It returns silently when
  /// the pager, its source list or the fragment at atIndex is missing, and acts only when that
  /// fragment is a FragmentBase and settings exist.
  /// </summary>
  protected void FinalizeFloatingMenuSwitchSettings(int atIndex, bool terminate)
  {
    SSLogger.Log("PagerUpdate :: FinalizeFloatingMenuSwitchSettings");
    if (PagerController is null) return;
    if (PagerController.SourceFragments is null) return;
    if (PagerController.SourceFragments.Length == 0) return;
    try {
      // An out-of-range index throws here and ends in the log below.
      Fragment? fragment = PagerController.SourceFragments[atIndex];
      if (fragment == null)
      {
        return;
      }
      if (fragment is FragmentBase fragmentBase && _floatingMenuSwitchSettings is not null)
      { 
        _floatingMenuSwitchSettings.NextPagerIndex    = atIndex;
        if (_floatingMenuSwitchSettings.NextPagerIndex > -1)
        {
          _floatingMenuSwitchSettings.NextPagerFragment = fragmentBase;
          // Not awaited; the fades continue after this method returns.
          SwitchFloatingMenuIfNeeded();
        }
      }
    } catch (Exception e) {
      SSLogger.Log("Exception in FragmentBase.FinalizeFloatingMenuSwitchSettings: " + e.Message);
    }
  }
  
  /// <summary>
  /// Works only when the container's layout params are FrameLayout.LayoutParams; reassigning them
  /// makes the view apply the new gravity.
  /// </summary>
  protected void SetFloatingMenuHorizontalGravity(GravityFlags gravity)
  {
    if (FloatingMenuContainer is not null)
    {
      var layoutParams = (FrameLayout.LayoutParams)FloatingMenuContainer.LayoutParameters;
      layoutParams.Gravity = gravity;
      FloatingMenuContainer.LayoutParameters = layoutParams;
    }
  }
  
  /// <summary>
  /// Hook for subclasses; does nothing by default.
  /// </summary>
  protected virtual void InitFloatingSubMenu() {}

  /// <summary>
  /// Hook for subclasses; does nothing by default.
  /// </summary>
  protected virtual void UpdateFloatingMenu()
  {
  }
  
  /// <summary>
  /// Creates the composer at most once, and only for pages that declare the feature. Returns true
  /// only when it was created by this call, and false when it already exists or the feature is
  /// absent.
  /// </summary>
  protected virtual bool InitFloatingCommentComposer(CommentStreamViewModel.AddCommentViewInteraction viewInteraction)
  {
    if (FloatingCommentComposer is null && UIFeatures.Contains(UIFeature.FloatingCommentComposer))
    {
      FloatingCommentComposer = new CommentStreamNewFloatingInputView(Context, viewInteraction);
      // The floating commment composer needs to be notified of global scroll up / down events.
      ReceiveGlobalScrollUpdates = true;
      // Keeps the composer clear of the system navigation bar.
      FloatingCommentComposer.ExtraBottomInset = DisplayHelper.SharedInstance.SystemNavigationBarHeight;
      // If we already have one we dont have to restore it like below
      _softInputRestore = GetSoftInputMode();
      SetSoftInputAdjustResize();
      if (viewInteraction.AlwaysVisible)
      {
        // Always-visible composers attach to the root layout right away.
        FloatingCommentComposer.Show(_rootLayout); 
      }
      return true;
    }

    return false;
  }

  #endregion
  
  #region Main Menu Control
  protected void InitMainMenu()
  {
    // Only Normal and FlexibleController pages have a drawer; other modes leave _mainMenu null.
    bool hasDrawer = Mode == PageMode.Normal || Mode == PageMode.FlexibleController;
    if (!hasDrawer) return;
    // Makes the method idempotent, so the DrawerClosed handler and the dismissal handler are
    // attached once.
    if (_mainMenu is not null) return;
    FrameLayout mainMenuContainer = Drawer.FindViewById<FrameLayout>(Resource.Id.drawerMenu);
    _mainMenu = new MainMenuView(Context);
    mainMenuContainer.Add(_mainMenu);
    _mainMenu.FillLayout();
    // Drawer Header
    FrameLayout mainMenuHeaderFrame = Drawer.FindViewById<FrameLayout>(Resource.Id.drawer_header_frame);
    _mainMenuHeader = new MainMenuHeaderView(Context);
    mainMenuHeaderFrame.Add(_mainMenuHeader);
    _mainMenuHeader.FillLayout();
    // Profile taps take the fade-out close path, not the animated drawer slide.
    _mainMenuHeader.OnProfileInfoTapped = () => { CloseMainMenu(false); };
    // Floating menu in drawer
    FrameLayout drawerFloatingMenuContainer = Drawer.FindViewById<FrameLayout>(Resource.Id.drawer_floatingmenu_frame);
    InitMainMenuFloatingMenu(drawerFloatingMenuContainer);
    _mainMenu.OnRequestDismissal += (s, e) =>
    {
      CloseMainMenu(false);
    };
    // After each close the swipe lock is restored, since OpenMainMenu unlocks it.
    Drawer.DrawerClosed += OnMainMenuClosed;
    if (!OpenMainMenuBySwipeEnabled)
      LockMainMenuOpenSwipe();
  }

  private void UpdateMainMenuHeader()
  {
    if (_mainMenuHeader is null) return;
    _mainMenuHeader.Reload();
  }
  
  /// <summary>
  /// Reloads the header so it shows current data, opens the drawer from the end edge, then unlocks
  /// swiping so the open drawer can be swiped closed.
  /// </summary>
  protected void OpenMainMenu()
  {
    UpdateMainMenuHeader();
    Drawer.OpenDrawer((int)GravityFlags.End);
    UnlockMainMenuOpenSwipe();
  }

  /// <summary>
  /// The close button slides the drawer shut. Other callers fade the floating menu (250 ms) and
  /// drawer content (300 ms), then close without animation.
  /// </summary>
  public void CloseMainMenu(bool fromCloseButton)
  {
    if (fromCloseButton)
    {
      Drawer.CloseDrawer((int)GravityFlags.End, animate: true);
    }
    else
    {
      FrameLayout drawerFloatingMenuContainer = Drawer.FindViewById<FrameLayout>(Resource.Id.drawer_floatingmenu_frame);
      drawerFloatingMenuContainer.FadeAlphaTo(alpha: 0, duration: 250);
      LinearLayout drawerContent = Drawer.FindViewById<LinearLayout>(Resource.Id.drawerContent);
      drawerContent.FadeAlphaTo(alpha: 0, duration: 300, completion: () =>
      {
        Drawer.CloseDrawer((int)GravityFlags.End, animate: false);
        // Alpha is restored after the instant close so the next open does not show a transparent
        // drawer.
        drawerContent.Alpha = 1;
        drawerFloatingMenuContainer.Alpha = 1;
      });
    }
  }
  
  private void OnMainMenuClosed(object sender, DrawerLayout.DrawerClosedEventArgs e)
  {
    // Broadcasts a null payload under this contract string; only subscribers using the same string
    // receive it.
    MessageBus.Current.SendMessage<object>(null, "DissmissSearchBarKeyboard");
    if (!OpenMainMenuBySwipeEnabled)
      LockMainMenuOpenSwipe();
  }
  
  protected void LockMainMenuOpenSwipe()
  {
    Drawer.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
  }
  
  protected void UnlockMainMenuOpenSwipe()
  {
    Drawer.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
  }
  #endregion

  #region KeyboardControl

  /// <summary>
  /// Removing before adding keeps repeated calls from stacking duplicate handlers.
  /// </summary>
  private void InitKeyboardObserving()
  {
    _rootLayout.ViewTreeObserver.GlobalLayout -= RootLayout_ViewTreeObserver_GlobalLayout;
    _rootLayout.ViewTreeObserver.GlobalLayout += RootLayout_ViewTreeObserver_GlobalLayout;
  }

  /// <summary>
  /// Runs on every layout pass but acts only when visibility differs from the stored state.
  /// CheckKeyboardVisibility refreshes _keyboardDetectedHeight first, so the hooks receive the new
  /// height.
  /// </summary>
  private void RootLayout_ViewTreeObserver_GlobalLayout(object sender, EventArgs e)
  {
    bool visible = CheckKeyboardVisibility();
    if (visible != _keyboardDetectedVisible)
    {
      KeyboardVisibilityDidChange(visible, _keyboardDetectedHeight);
      if (visible)
        KeyboardDidShow(_keyboardDetectedHeight);
      else
        KeyboardDidHide();
      // Stored after the hooks run, so during them the field still holds the previous state.
      _keyboardDetectedVisible = visible;
      BottomSheet.NotifyKeyboardVisibilityChanged(_keyboardDetectedVisible, _keyboardDetectedHeight);
    }
  }

  /// <summary>
  /// Also updates _keyboardDetectedHeight as a side effect. It returns false with the height
  /// unchanged when the view or its insets are missing or an exception occurs.
  /// </summary>
  protected bool CheckKeyboardVisibility()
  {
    try
    {
      if (SafeView is null) return false;
      if (SafeView.RootWindowInsets is null) return false;
      var insets = AndroidX.Core.View.WindowInsetsCompat.ToWindowInsetsCompat(SafeView.RootWindowInsets);
      bool visible = insets.IsVisible(AndroidX.Core.View.WindowInsetsCompat.Type.Ime());
      // The height excludes the system bar, e.g. an IME inset of 900 px with a 48 px bar gives
      // 852; a hidden keyboard gives 0.
      _keyboardDetectedHeight = visible ? insets.GetInsets(AndroidX.Core.View.WindowInsetsCompat.Type.Ime()).Bottom -
                                          insets.GetInsets(AndroidX.Core.View.WindowInsetsCompat.Type.SystemBars()).Bottom : 0;
      return visible;
    }
    catch (Exception e)
    {
      SSLogger.Log("FragmentBase -> CheckKeyboardVisibility ## Exception: " + e.Message);
    }
    return false;
  }
  
  /// <summary>
  /// Hook for subclasses, called before KeyboardDidShow or KeyboardDidHide.
  /// </summary>
  protected virtual void KeyboardVisibilityDidChange(bool visible, int keyboardHeight)
  {
  }
  
  protected virtual void KeyboardDidShow(int keyboardHeight)
  {
    SSLogger.Log("KeyboardDidShow");
  }
  
  /// <summary>
  /// The default reaction to the keyboard closing also dismisses any open bottom sheet.
  /// </summary>
  protected virtual void KeyboardDidHide()
  {
    BottomSheet.DismissSheet();
  }
  #endregion
  
  /// <summary>
  /// This method initializes the Flexible Controller with a header and a bottom content.
  ///
  /// Note: You can avoid the pager actions by setting FlexiblePageDataSource.SinglePagedBottom = true,
  ///       This will instead get the FlexiblePageDataSource.GetBottom() as a simple fragment and add it to the controller.
  ///       Useful for popups etc.
  /// </summary>
  protected void InitFlexibleController(FlexibleScrollDataSource flexDataSource)
  {
    FlexiblePageDataSource = flexDataSource;
    // The scrim color is set one second later on the main looper.
    CollapsingToolbarLayout? collapsingToolbar = FlexibleControllerPageCoordinator.FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsingToolbar);
    if (collapsingToolbar is not null)
    {
      Handler handler = new Handler(Looper.MainLooper);
      handler.PostDelayed(() => { collapsingToolbar?.SetContentScrimColor(PageBackgroundColor);}, 1000);

    }

    // The scrim appears once the toolbar's visible height falls to this many pixels; slim headers
    // use a lower trigger.
    if (IsSlimHeader)
    {
      collapsingToolbar.ScrimVisibleHeightTrigger = 150;
    }
    else
    {
      collapsingToolbar.ScrimVisibleHeightTrigger = 200;
    }
    
    
    _topBackgroundImage = FlexibleControllerPageCoordinator.FindViewById<FrameLayout>(Resource.Id.topBackgroundImage);
    // The listener is bound to this fragment.
    AppBar.AddOnOffsetChangedListener(new AppBarOffsetChangedListener(this));
    FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();
    transaction.SetReorderingAllowed(true);

#pragma warning disable CS0618
    _headerFragment = FlexiblePageDataSource.GetHeader();
    
    if (_headerFragment is not null) 
      transaction.Add(Resource.Id.headerContainer, fragment: _headerFragment, tag: "FlexibleScrollHeaderFragment");
    // Single-paged mode adds a plain fragment; no pager delegate is set, so the pager triggers in
    // this file are not wired up by this method.
    if (FlexiblePageDataSource.SinglePagedBottom)
    {
      AndroidX.Fragment.App.Fragment? bottom = FlexiblePageDataSource.GetBottom();
      if (bottom is not null)
        transaction.Add(Resource.Id.contentContainer, fragment: bottom, tag: "FlexibleContentFragment");
      else if (Global.IsDevDebug)
        DialogUtils.ShowAlert(Context,
          message: "Har du glemt at implementere PagerFragment eller at aktivere single-content i FlexibleDataSource?",
          caption: "Bottom fragment er null");
    }
    else
    {
      // Pager mode requires a FlexibleScrollPagerFragment; any other result adds no content and
      // only alerts in dev debug builds.
      if (FlexiblePageDataSource.GetBottom() is FlexibleScrollPagerFragment fragment)
      {
        _pagerFragment = fragment;
        // The delegate links pager callbacks back to this fragment.
        _pagerFragment.PagerDelegate = new FlexibleContentPagerDelegate(this);
        transaction.Add(Resource.Id.contentContainer, _pagerFragment, tag: "FlexibleContentFragment");
      }
      else if (Global.IsDevDebug)
        DialogUtils.ShowAlert(Context, message: "Har du glemt at implementere PagerFragment eller at aktivere single-content i FlexibleDataSource?", caption: "Bottom pager er null");
    }
#pragma warning restore CS0618
    
    // Allows committing even after state is saved, at the cost of losing this transaction if the
    // state is restored. The commit is scheduled, so the added fragments may not be attached yet
    // when the calls below run.
    transaction.CommitAllowingStateLoss();
    DidInitFlexibleController();
    // Called after _headerFragment is assigned, because the binding depends on its type.
    BindDynamicHeaderButtons();
  }

  protected virtual void DidInitFlexibleController()
  {
  }
  
  /// <summary>
  /// Acts only with a pager and a DynamicHeaderFragment header; on each page change it rebuilds the
  /// header buttons from the page's button group.
  /// </summary>
  protected void BindDynamicHeaderButtons()
  {
    if (PagerController is not null)
    {
      if (_headerFragment is DynamicHeaderFragment dvc)
      {
        PagerController.PagerDelegate.OnPageDidChange += (s, index)
        => {
          // A page that is no ReactiveFragmentBase (a plain content page) names no group: it gets the page's default group.
          var identifier = (PagerController.SourceFragments[index] as ReactiveFragmentBase)?.DynamicButtonsIdentifier ?? "";
          dvc.UpdateHeaderButtons(new List<IControlConfiguration> { BaseViewModel.GetButtonGroupConfiguration(identifier) });
        };
      }
    }
  }
  
  /// <summary>
  /// Notifies each pager page's view model that the parent pager is finishing; does nothing without
  /// a pager or source list.
  /// </summary>
  protected void FinalizeFlexibleControllerIfNeeded() 
    => _pagerFragment?.SourceFragments?.ForEach(x => (x as FragmentBase)?.BaseViewModel?.OnParentPagerFinish());
  
  /*
   * This will hide the Bottom content. This is useful if you want to add a custom tabbar implementation.
   */
  public void HideBottomContent() => FlexibleControllerPageCoordinator.FindViewById<FrameLayout>(Resource.Id.contentContainer)!.Gone();
  /*
   * This will reset the visibility which has been changed by HideBottomContent().
   */
  public void ShowBottomContent() => FlexibleControllerPageCoordinator.FindViewById<FrameLayout>(Resource.Id.contentContainer)!.Visible();
  
  /*
   * This is for creating a native 'tabbar like' menu on top of the content. It will follow the scroll.
   */
  protected void InitTabBar(TabBarConfiguration configuration)
  {
    // Without a tabBarContainer in the layout, no tab bar is created.
    FrameLayout? container = FlexibleControllerPageCoordinator.FindViewById<FrameLayout>(Resource.Id.tabBarContainer);
    if (container is not null)
    {
      TabBar = TabBarFactory.Add(container, configuration);
      configuration.ItemClicked = (item) =>
      {
        // Tab taps are routed to OnTabBarIndexSelected with the tapped item's index.
        OnTabBarIndexSelected(item.Index);
      };
      // The outer container gets the default tab bar height plus a 10.Px() margin.
      SetTabBarOuterContainerHeight(SSMenuControl.DefaultTabBarHeight + 10.Px());
      container.SetBackgroundColor(PageBackgroundColor);
    }
  }

  protected void CollapseTabBarOuterContainer()
  {
    // Collapses to the same 10.Px() margin rather than zero.
    SetTabBarOuterContainerHeight(10.Px());
  }

  private void SetTabBarOuterContainerHeight(int height)
  {
    NestedScrollView? tabBarContainer = FlexibleControllerPageCoordinator.FindViewById<NestedScrollView>(Resource.Id.tabBarOuterContainer);
    if (tabBarContainer is null) return;
    tabBarContainer.SetHeight(height);
  }

  /// <summary>
  /// Looks up the container on the first call and reuses it afterwards. The header comes from the
  /// data source, colored with the tile's cell background; when none comes back, the container is
  /// hidden.
  /// </summary>
  protected void InitContentViewHeader(TileModel model)
  {
    if (_contentHeaderContainer == null)
    {
      _contentHeaderContainer = FlexibleControllerPageCoordinator.FindViewById<FrameLayout>(Resource.Id.contentHeaderContainer);
    }

    ViewGroup? headerView = FlexiblePageDataSource.GetContentHeader(model.CellBackgroundColor);
    if (headerView is not null)
    {
      _contentHeaderContainer!.Add(headerView);
      headerView.SetFrameLayoutParameters(width: LP.MatchParent, height: LP.WrapContent);
      // A sponsor is applied only to ContentViewHeader instances.
      if (headerView is ContentViewHeader cvh && model.Sponsor != null)
      {
        cvh.SetSponsorInfo(model.Sponsor);
      }
      // Assumes every returned header is an SSConstraintLayout.
      ContentHeaderView = (SSConstraintLayout)headerView;
    }
    else _contentHeaderContainer.Gone();
  }

  /// <summary>
  /// Does nothing for a null sponsor or when the current header is not a ContentViewHeader.
  /// </summary>
  protected void SetSponsorInContentViewHeader(SponsorInfo sponsor)
  {
    if (sponsor != null &&
        ContentHeaderView is ContentViewHeader cvh)
    {
      cvh.SetSponsorInfo(sponsor);
    }
  }
  
  protected void AddToPageContentViewHeader(ViewGroup view)
    => AddToPageContentViewHeader(view, new Margins(0));
    
  /// <summary>
  /// Silently ignored when no ContentViewHeader is installed.
  /// </summary>
  protected void AddToPageContentViewHeader(ViewGroup view, Margins margins)
  {
    if (ContentHeaderView is ContentViewHeader contentViewHeader)
      contentViewHeader.AddCustomView(view, margins);
  }

  protected ContentViewHeader? GetPageContentViewHeader()
  {
    if (ContentHeaderView is ContentViewHeader contentViewHeader)
      return contentViewHeader;
    else return null;
  }

  protected void CollapseContentViewHeaderContainer()
  {
    NestedScrollView? contentHeaderOuterContainer = FlexibleControllerPageCoordinator.FindViewById<NestedScrollView>(Resource.Id.contentHeaderOuterContainer);
    if (contentHeaderOuterContainer is null) return;
    contentHeaderOuterContainer.Gone();
  }

  /// <summary>
  /// Uses the tile list to set up or collapse the tab bar and content header. A null list collapses
  /// both. SingleOrDefault throws when two tiles share an identifier. A tab bar tile whose Extras
  /// is not a TabBarConfiguration neither initializes nor collapses the tab bar.
  /// </summary>
  protected void HandleNonPageHeaderConfigurationItems(List<TileModel>? tileModels)
  {
    object? tabBarConfiguration = tileModels?.SingleOrDefault(x => x.CellIdentifier.ToEnum<TileIdentifier>(ignoreCase: true) == TileIdentifier.TabBar)?.Extras;
    if (tabBarConfiguration is null)
      CollapseTabBarOuterContainer();
    else if (tabBarConfiguration is TabBarConfiguration configuration)
      InitTabBar(configuration);
    TileModel? contentViewHeader = tileModels?.SingleOrDefault(x => x.CellIdentifier.ToEnum<TileIdentifier>(ignoreCase: true) == TileIdentifier.ContentViewHeader);
    if (contentViewHeader is not null)
      InitContentViewHeader(contentViewHeader);
    else
      CollapseContentViewHeaderContainer();
  }
  #region Actions
  
  /// <summary>
  /// The clamp turns a negative index such as -1 into 0.
  /// </summary>
  protected virtual void OnFlexiblePageWillChange(int pageIndex)
  {
    if (BaseViewModel is not null)
      BaseViewModel.FlexiblePageIndex = pageIndex.Clamp(0, int.MaxValue);
  }
  
  /// <summary>
  /// The page name is the fragment's type name without a trailing "Fragment", e.g. NewsFragment
  /// gives News.
  /// </summary>
  protected virtual void OnFlexiblePageDidChange(int pageIndex)
  {
    if (PagerController is not null)
      PagerController.CurrentFragment = PagerController.SourceFragments[pageIndex];
    if (BaseViewModel is not null && PagerController is not null && PagerController.CurrentFragment is not null)
      BaseViewModel.FlexiblePageName = PagerController.CurrentFragment!.GetType().Name.RemoveEnding("Fragment");
  }
  
  /// <summary>
  /// Dragging starts the menu hand-over from the page being dragged away from.
  /// </summary>
  protected virtual void OnPageDidBeginDragging(int pageIndex) => InitializeFloatingMenuSwitchSettings(pageIndex, isDragging: true);
  
  /// <summary>
  /// Completes the hand-over at the page where animation stopped.
  /// </summary>
  protected virtual void OnPageDidFinishAnimating(int pageIndex)
  {
    FinalizeFloatingMenuSwitchSettings(pageIndex, terminate: true);
  }
  
  
  protected virtual void OnFlexibleScrollApproachingTop()
  {
    BaseViewModel?.OnAssociatedViewFlexibleScrollApproachingTop();
  }
  
  protected virtual void OnFlexibleScrollLeavingTop()
  {
    BaseViewModel?.OnAssociatedViewFlexibleScrollLeavingTop();
  }
  
  /// <summary>
  /// The composer reacts only to downward scrolls.
  /// </summary>
  public virtual void OnGlobalScrollStarted(Direction direction)
  {
    BaseViewModel?.OnAssociatedPageScrollStarted();
    SSLogger.Log($"Scroll event :: OnGlobalScrollStarted");
    if (FloatingCommentComposer is not null && direction == Direction.Down)
      FloatingCommentComposer.HandleGlobalScrollDownStarted();
  }
  #endregion

  #region Triggers
  /// <summary>
  /// Order matters: the previous page is recorded before listeners and the virtual hook see the
  /// change.
  /// </summary>
  private void FlexibleScrollPager_OnPageWillChange(int nextIndex, int previousIndex)
  {
    InitializeFloatingMenuSwitchSettings(previousIndex);
    OnPageWillChange?.Invoke(this, nextIndex);
    OnFlexiblePageWillChange(nextIndex);
  }
  
  /// <summary>
  /// Order matters: refresh control, floating menu finalization and tab bar sync run before the
  /// event and the virtual hook.
  /// </summary>
  private void FlexibleScrollPager_OnPageDidChange(int index)
  {
    if (PagerController is not null)
    {
      InitListRefreshControlIfNeeded(index);
      FinalizeFloatingMenuSwitchSettings(index, terminate: true);
      SelectorUtils.SetSelectorsVisibility(false);
      // Sets the tab bar's selection only when it differs from the page index, so it is not set
      // again to the same value.
      if (TabBar is not null && TabBar.ViewModel is not null && TabBar.ViewModel.SelectedIndex != index)
        TabBar.ViewModel.SelectedIndex = index;
    }
    OnPageDidChange?.Invoke(this, index);
    OnFlexiblePageDidChange(index);
  }
  
  /// <summary>
  /// The page's own ListRefresh takes precedence; the current pager page's ListRefresh is used only
  /// when this page has none. In both cases BackwardEnabled is cleared when Backwards() returns
  /// true.
  /// </summary>
  private void FlexibleController_OnRefreshControlStarted(object? sender, EventArgs e)
  {
    if (BaseViewModel is not null && BaseViewModel.ListRefresh is not null)
    {
      if (BaseViewModel.ListRefresh.Backwards())
        BaseViewModel.ListRefresh.BackwardEnabled = false;
    }
    else if (PagerController is not null)
    {
      if (PagerController.CurrentFragment is FragmentBase fragment &&
          fragment.BaseViewModel?.ListRefresh is not null && fragment.BaseViewModel.ListRefresh.Backwards())
        fragment.BaseViewModel.ListRefresh.BackwardEnabled = false;
    }
  }
  #endregion
}
