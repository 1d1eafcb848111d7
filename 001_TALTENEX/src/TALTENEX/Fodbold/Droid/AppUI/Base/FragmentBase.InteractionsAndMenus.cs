/*
 * Part of the abstract page fragment that hosts shared page behaviour: it opens remote files,
 * shares local images, turns reactive view-interaction requests into the matching edit, select or
 * form page, and builds the navigation bar, context menu, top background image and floating menu.
 * An awaited interaction resets _rxInteractionResult to Awaiting, starts the matching page, and
 * then polls off the UI thread until FinishRxViewInteraction stores a result. The top background
 * image is loaded hidden and faded in only once, controlled by the _pageTopBackgroundImageLoaded
 * and _pageTopBackgroundImageRevealed flags. The floating menu is built once, rebuilt when the
 * user menu item changes, and its slide animations are serialised by
 * _isChangingFloatingMenuVisibility.
 */
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Notification;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using static TALTENEX.Fodbold.BLL.ViewModels.CommentStreamViewModel;
using static TALTENEX.Fodbold.BLL.ViewModels.LoginViewModel;
using TALTENEX.Fodbold.BLL.ViewModels.Selectable;
using TALTENEX.Fodbold.Droid.AppUI.Club;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.SelectableList;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using static AlreTor.BLL.SSLib;
using Com.Facebook;
using Com.Facebook.Login;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static Android.Views.View;
using Application = Android.App.Application;
using Color = Android.Graphics.Color;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using AlreTor.BLL.CurrentPlatform.Factories;
using _Microsoft.Android.Resource.Designer;
using AndroidX.Fragment.App;
using AndroidX.CoordinatorLayout.Widget;
using AlreTor.BLL.CurrentPlatform;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AndroidX.SwipeRefreshLayout.Widget;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using AlreTor.BLL.DAL.Remote;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using LayoutDirection = Android.Views.LayoutDirection;
using AndroidX.ViewPager2.Widget;
using System.Collections.Immutable;
using System.Reactive.Disposables;
using System.Drawing;
using Android.Transitions;
using AndroidX.Core.View;
using AndroidX.Lifecycle;
using Android.Views.Animations;
using Java.Util;
using LP = AlreTor.BLL.CurrentPlatform.LP;
using SSRecoveryOption = AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption;
using AndroidX.ViewPager2.Adapter;

namespace TALTENEX.Fodbold.Droid.AppUI.Base;

public abstract partial class FragmentBase : ReactiveFragmentBase<FrameLayout>
{
    /// <summary>
    /// Awaits the string extension that opens the URL with this fragment's Context and shows an
    /// informational alert when it reports failure. Because this is async void, callers cannot
    /// await it or observe exceptions from it.
    /// </summary>
    protected async void OpenRemoteFile(string documentUrl)
    {
        bool success = await documentUrl.OpenRemoteFile(Context);

        if (!success)
        {
            DialogUtils.ShowAlert(Context, "Filen kunne desværre ikke åbnes. Det kan være fordi den ikke kunne hentes fra serveren. Prøv igen senere.", "Info");
        }
    }

    /// <summary>
    /// Turns the local file into a content URI through FileProvider, using the authority
    /// "&lt;package name&gt;.provider", which has to match a provider declared for the app. The
    /// intent is always sent as image/png with read permission granted to the receiving app, and
    /// the chooser is titled with the request's DialogTitle.
    /// </summary>
    protected void ShareLocalImage(ShareLocalImageRequestInfo request)
    {
        var file = new Java.IO.File(request.FilePath);
        var uri = AndroidX.Core.Content.FileProvider.GetUriForFile(Context, Context.ApplicationContext.PackageName + ".provider", file);

        var intent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
        intent.SetType("image/png");
        intent.PutExtra(Android.Content.Intent.ExtraStream, uri);
        intent.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);

        StartActivity(Android.Content.Intent.CreateChooser(intent, request.DialogTitle));
    }

    /// <summary>
    /// Blocks the interaction until a result is stored. A page opened here ends the wait by calling
    /// FinishRxViewInteraction, and whatever value it stores is returned. If no result other than
    /// Awaiting is ever stored, the returned task never completes.
    /// </summary>
    protected override async Task<SSRecoveryOption> OnAwaitRxInteraction(IInteractionContext<RxInteraction.Command, SSRecoveryOption> interaction)
    {
        // The reset must come before the Begin calls. A handler that finishes synchronously inside
        // them would otherwise have its result overwritten by Awaiting.
        _rxInteractionResult = SSRecoveryOption.Awaiting;

        // Both overloads run in turn: the first dispatches on the configuration type, and the
        // second passes the shared InputPayload to subclasses.
        BeginRxViewInteraction(interaction.Input.Descriptor as RxViewInteractionConfiguration);
        BeginRxViewInteraction(interaction.Input.Descriptor as RxViewInteractionConfiguration, RxInteraction.Command.InputPayload);

        // Polling runs on a thread-pool thread, so the UI thread stays free to run the interaction
        // page. Each pass sleeps for the interval given by AppResources.
        await Task.Run(() =>
        {
            while (_rxInteractionResult.IsAwaiting())
            {
                System.Threading.Thread.Sleep(AppResources.GetUIInteractionWaitingLoopThreadSleepDurationMS());
            }
        });

        return _rxInteractionResult;
    }

    /// <summary>
    /// Dispatches on the concrete configuration type, and the first matching branch wins. A
    /// configuration already marked IsHandled is ignored, so repeated calls for a branch that sets
    /// the flag have no further effect. The text-edit branch leaves IsHandled unchanged here.
    /// </summary>
    protected virtual void BeginRxViewInteraction(RxViewInteractionConfiguration configuration) 
    {
        if (configuration.IsHandled)
        {
            return;
        }
        
        if (configuration is TextEditPageViewInteraction txtEditConfiguration)
        {
            // The fragment is kept in a field, so it stays reachable after this method returns.
            _viewInteractionTextEditFragment = new TALTENEX.Fodbold.Droid.AppUI.Controls.TextEditFragment(txtEditConfiguration);

            // Page-level title and description take precedence. The view title and subtitle are
            // used only when those are null.
            _viewInteractionTextEditFragment.ViewTitle = (txtEditConfiguration.InputConfiguration.PageTitle ?? txtEditConfiguration.ViewTitle);
            _viewInteractionTextEditFragment.DescriptionText = (txtEditConfiguration.InputConfiguration.PageDescription ?? txtEditConfiguration.ViewSubtitle);
            _viewInteractionTextEditFragment.DescriptionTextAlignment = txtEditConfiguration.InputConfiguration.DescriptionAlignment.ToEnum<Android.Views.GravityFlags>();
            _viewInteractionTextEditFragment.Multiline = txtEditConfiguration.InputConfiguration.IsMultiline;
            _viewInteractionTextEditFragment.IsNumeric = txtEditConfiguration.InputConfiguration.IsNumeric;
            _viewInteractionTextEditFragment.CloseButtonMode = txtEditConfiguration.PresentedCloseButtonMode;
            _viewInteractionTextEditFragment.CloseButtonText = txtEditConfiguration.PresentedCloseButtonText;

            // Push adds the page to the navigation stack, and Present shows it modally. Any other
            // presentation mode leaves the configured fragment unshown.
            switch (txtEditConfiguration.InputConfiguration.PresentationMode)
            {
                case PagePresentationMode.Push:

                    _viewInteractionTextEditFragment.Push();

                    break;

                case PagePresentationMode.Present:

                    _viewInteractionTextEditFragment.Present();

                    break;
            }

            return;
        }

        if (configuration is ClubAssignmentRequestViewInteraction clubAssignmentRequestViewInteraction)
        {
            // The request view is built with the hosting Activity and wrapped in a generic edit
            // page titled with the interaction's DialogTitle.
            ClubAssignmentRequestView requestView = new ClubAssignmentRequestView(Activity, clubAssignmentRequestViewInteraction);

            GenericViewEditPageFragment<ClubAssignmentRequestView> fragment =
                new GenericViewEditPageFragment<ClubAssignmentRequestView>(
                    requestView,
                    clubAssignmentRequestViewInteraction.DialogTitle);

            fragment.Present();

            configuration.IsHandled = true;

            return;
        }

        if (configuration is SelectableListViewModel.ViewInteraction selectableListViewInteraction)
        {
            new SelectableListFragment(selectableListViewInteraction).Push();

            configuration.IsHandled = true;

            return;
        }

        if (configuration is ConnectUserToSsoViewInteraction connectUserToSsoViewInteraction)
        {
            // The flag is set before presenting. A nested call for the same configuration made
            // while the page opens therefore already returns early.
            configuration.IsHandled = true;

            new TALTENEX.Fodbold.Droid.AppUI.UserAccount.ConnectUserToSsoFragment(connectUserToSsoViewInteraction).Present();

            return;
        }

        if (configuration is AddCommentViewInteraction addCommentViewInteraction)
        {
            // IsHandled takes the composer's return value. If the composer was not set up, a later
            // call can try again.
            configuration.IsHandled = InitFloatingCommentComposer(addCommentViewInteraction);

            return;
        }

        if (configuration is GenericFormControlStackEditPageViewInteraction genericFormControlStackEditPageViewInteraction)
        {
            // Builds the form controls into a stack, then places it in a constraint layout with
            // form padding at the top and on both sides and a height of at least zero.
            FormControlStackView contents = new FormControlStackView(Context);
            contents.AddInputs(genericFormControlStackEditPageViewInteraction.Controls);

            SSConstraintLayout layout = new SSConstraintLayout(Context);
            layout.Add(contents);

            ANLayoutConstraints.Activate(contents.ConstrainTop(TALTENEX.Fodbold.BLL.Styling.StyleManager.Dimension.FormControlInnerPadding),
                            contents.ConstrainFillWidth(TALTENEX.Fodbold.BLL.Styling.StyleManager.Dimension.FormControlInnerPadding),
                            contents.ConstrainHeightGreaterThanOrEqualTo(0));

            GenericViewEditPageFragment<SSConstraintLayout> fragment =
                new GenericViewEditPageFragment<SSConstraintLayout>(layout, genericFormControlStackEditPageViewInteraction.ViewTitle, genericFormControlStackEditPageViewInteraction.ViewSubtitle)
                {
                    RenderPageHeader = genericFormControlStackEditPageViewInteraction.RenderPageHeader,
                    PageBackgroundColorInfo = genericFormControlStackEditPageViewInteraction.PageBackgroundColorInfo,
                    PageBackgroundImage = genericFormControlStackEditPageViewInteraction.PageBackgroundImage
                };

            fragment.Present();

            // The view model closes the page through these delegates. They capture this particular
            // fragment and are assigned only after it has been presented.
            genericFormControlStackEditPageViewInteraction.Exit = () => { fragment.Dismiss(); };
            genericFormControlStackEditPageViewInteraction.ExitWithCallback = x => { fragment.Dismiss(x); };

            configuration.IsHandled = true;

            return;
        }
    }

    /// <summary>
    /// Hook for subclasses that need the interaction payload. The base implementation does nothing.
    /// </summary>
    protected virtual void BeginRxViewInteraction(RxViewInteractionConfiguration configuration, object options) { }

    /// <summary>
    /// Stores Completed, which ends the polling loop in OnAwaitRxInteraction on its next check.
    /// </summary>
    protected void FinishRxViewInteraction()
    {
        _rxInteractionResult = SSRecoveryOption.Completed;
    }

    /// <summary>
    /// Any value other than Awaiting ends the wait and becomes the interaction's return value.
    /// </summary>
    protected void FinishRxViewInteraction(SSRecoveryOption result)
    {
        _rxInteractionResult = result;
    }

    /// <summary>
    /// Same dispatch as the awaited path, but nothing waits for a result.
    /// </summary>
    protected override void OnStartRxInteraction(IInteractionContext<RxInteraction.Command, SSRecoveryOption> interaction)
    {
        BeginRxViewInteraction(interaction.Input.Descriptor as RxViewInteractionConfiguration);
        BeginRxViewInteraction(interaction.Input.Descriptor as RxViewInteractionConfiguration, RxInteraction.Command.InputPayload);
    }

    void ApplyChromeStyle()
    {
        switch (StatusBarStyle)
        {
            case VisualAppearance.Light:
                break;

            case VisualAppearance.Dark:
                break;
        }
    }

    /// <summary>
    /// Copies the global unread-message count onto the badge. It does nothing before
    /// InitNavigationBar has created the bar.
    /// </summary>
    public void UpdateNavigationBagde()
    {
        if (NavigationBar != null)
        {
            NavigationBar.MessageBagdeCount = TALTENEX.Fodbold.BLL.GlobalApp.Instance.UnReadMessageAmount;
        }
    }

    void InitNavigationBar()
    {
        // The bar is told whether this page is the main feed, and it receives the status bar style
        // and the page's UI features.
        NavigationBar = new TALTENEX.Fodbold.Droid.AppUI.Controls.AppNavigationBar(Context,
            this is MainFeedFragment,
            StatusBarStyle,
            UIFeatures)
        {
            OnBackPressed = () =>
            {
                // Inside a FragmentHostActivity, back presses go through its
                // OnBackPressedDispatcher so any registered callbacks run. Otherwise the page is
                // popped directly.
                if (Activity is FragmentHostActivity fragmentHostActivity)
                {
                    fragmentHostActivity.OnBackPressedDispatcher.OnBackPressed();

                    return;
                }

                NavigationUtils.Pop();
            }
        };

        switch (Mode)
        {
            case PageMode.Normal:

                (_rootLayout as RelativeLayout).AddView(NavigationBar);

                // In Normal mode the bar spans the root layout's width and gets a top margin equal
                // to the status bar height, so it sits just below the status bar.
                NavigationBar.SetRelativeLayoutParameters(LP.MatchParent,
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.Dimension.AppNavigationBarHeight,
                    new Margins(0, DisplayHelper.SharedInstance.StatusBarHeight, 0, 0));

                break;

            case PageMode.FlexibleController:

                // In FlexibleController mode the bar goes into the coordinator's dedicated
                // container. If that container is missing, the bar is created but never attached.
                // In any other mode it is not attached either.
                FrameLayout container = FlexibleControllerPageCoordinator.FindViewById<FrameLayout>(Resource.Id.FlexibleControllerPageNavigationBarContainer);

                if (container != null)
                {
                    container.SetHeight(LP.WrapContent);
                    container.Add(NavigationBar);
                    NavigationBar.SetFrameLayoutParameters(LP.MatchParent, TALTENEX.Fodbold.BLL.Styling.StyleManager.Dimension.AppNavigationBarHeight);
                }

                break;
        }

        // A hidden bar still exists, so code that later sets its badge or buttons keeps working.
        if (HideDefaultNavigationBar)
        {
            NavigationBar.Gone();
        }
    }

    /// <summary>
    /// Optionally waits 1000 ms before setting the logo. The null-conditional call skips the logo
    /// when no bar exists.
    /// </summary>
    async void SetNavigationBarLogo()
    {
        if (DelayNavigationBarLogo)
        {
            await Task.Delay(1000);
        }

        NavigationBar?.SetCenterLogo(Resource.Drawable.logo);
    }

    protected void SetDefaultNavigationBarButtons(bool? contextMenuButtonHidden = null)
    {
        NavigationBar?.SetDefaultNavigationBarButtons(contextMenuButtonHidden);
    }

    void SetNavigationBarMessageCenterButtonBadge(int count)
    {
        // Updates the shared global count first, because UpdateNavigationBagde reads it from
        // there.
        BLL.GlobalApp.Instance.UnReadMessageAmount = count;

        UpdateNavigationBagde();
    }

    /// <summary>
    /// Holds the currently shown context menu. It is set to null when that menu raises Dismissed,
    /// so a non-null value means a menu is live.
    /// </summary>
    protected Menu.ContextMenu ContextMenu
    {
        get;
        set;
    }

    /// <summary>
    /// Works as a toggle: if a menu is open, this request only starts closing it and returns.
    /// Otherwise it opens a new menu coloured with the page background.
    /// </summary>
    protected virtual void ContextMenuRequested(List<ContextMenuViewModel.ItemViewModel> contextMenuItems)
    {
        if (DismissContextMenuIfNeeded(null))
        {
            return;
        }

        var color = PageBackgroundColor;

        ContextMenu = new Menu.ContextMenu(contextMenuItems, PageBackgroundColor);

        ContextMenu.Dismissed += (sender, e) =>
        {
            ContextMenu = null;
        };

        ContextMenu.Show();
    }

    /// <summary>
    /// Returns true only when an open menu was found and its dismissal started. The dismissed
    /// callback goes to BeginDismiss, so when no menu is open the callback is not used. It also
    /// clears the view model's ContextMenuItems.
    /// </summary>
    protected bool DismissContextMenuIfNeeded(Action dismissed)
    {
        bool didDismiss = false;

        if (ContextMenu != null && ContextMenu.IsOpen)
        {
            ContextMenu.BeginDismiss(dismissed);

            didDismiss = true;

            BaseViewModel.ContextMenuItems = null;
        }

        return didDismiss;
    }

    /// <summary>
    /// Normal pages look in the root layout and FlexibleController pages look in the coordinator.
    /// Sidebar and any other mode yield null.
    /// </summary>
    FrameLayout GetPageTopBackgroundImageContainer()
    {
        switch (Mode)
        {
            case PageMode.Normal:

                return _rootLayout?.FindViewById<FrameLayout>(Resource.Id.PageTopBackgroundImageContainer);

            case PageMode.FlexibleController:

                return FlexibleControllerPageCoordinator?.FindViewById<FrameLayout>(Resource.Id.PageTopBackgroundImageContainer);
        }

        return null;
    }

    /// <summary>
    /// Does nothing without an image reference. The image view and the gradient overlay both start
    /// at alpha 0 and stay hidden until RevealPageTopBackgroundImageIfNeeded fades them in. With no
    /// container, the views are created but not attached.
    /// </summary>
    async void SetPageTopBackgroundImage()
    {
        if (PageTopBackgroundImageReference != null)
        {
            PageTopBackgroundImage = new ImageView(Activity);

            PageTopBackgroundImage.Alpha = 0f;

            PageTopBackgroundImage.SetScaleType(ImageView.ScaleType.FitStart);

            FrameLayout container = GetPageTopBackgroundImageContainer();

            if (container != null)
            {
                _topBackgroundImageGradientLayer = new FrameLayout(Activity);

                _topBackgroundImageGradientLayer.SetFrameLayoutParameters(LP.MatchParent, LP.MatchParent);
                _topBackgroundImageGradientLayer.Alpha = 0f;
                // The overlay is a gradient from the style's black to transparent with zero corner
                // radius, laid over the image to darken one side.
                _topBackgroundImageGradientLayer.Background = ShapeFactory.RoundedRect.CreateSSGradientDrawable(
                    new []{ TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Black.Color, TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Transparent.Color },
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Transparent.Color, 0, 0f);

                container.Add(PageTopBackgroundImage);
                PageTopBackgroundImage.SetFrameLayoutParameters(LP.MatchParent, LP.WrapContent);

                container.Add(_topBackgroundImageGradientLayer);
            }

            // Only a PageHeaderImageReference of type RemoteUrl triggers a server request. Every
            // other reference falls through to the local branch below.
            if (PageTopBackgroundImageReference is PageHeaderImageReference headerBildeRef && headerBildeRef.Type == ImageReference.ReferenceType.RemoteUrl)
            {
                ServiceResult<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageHeaderDTO> result;

                // The KO flag decides which team and club identifiers are sent. The page name,
                // pool and match ids are sent in both cases.
                if (headerBildeRef.IsKOClubTeam)
                {
                    result = await ServiceAPI.Page.GetPageHeader(headerBildeRef.PageName, headerBildeRef.KOTeamId,
                                                                 headerBildeRef.PoolId, headerBildeRef.KOClubId,
                                                                 headerBildeRef.MatchId);
                }
                else
                {
                    result = await ServiceAPI.Page.GetPageHeader(headerBildeRef.PageName, headerBildeRef.TeamId,
                                                                 headerBildeRef.PoolId, headerBildeRef.ClubId,
                                                                 headerBildeRef.MatchId);
                }

                if (result != null && result.Parsed) 
                {
                    // A missing header or a non-HTTP URL falls back to the default image, as do an
                    // unparsed or null result and a load failure.
                    if (result.Single != null && result.Single.HeaderImgUrl.IsHttp()) 
                    {
                        PageTopBackgroundImage.SetImage(result.Single.HeaderImgUrl.ToUri(), GeometricDimension.Height, () =>
                        {
                            SSLogger.Log("Success");

                            // Marks the image as loaded so a later reveal can run. Sidebar pages
                            // and pages with auto-reveal off have to call the reveal themselves.
                            _pageTopBackgroundImageLoaded = true;

                            if (Mode != PageMode.Sidebar && AutoRevealPageTopBackgroundImage)
                            {
                                RevealPageTopBackgroundImageIfNeeded();
                            }
                        }, (e) =>
                        {
                            SetDefaultPageTopBackgroundImage();
                        });
                    }
                    else
                    {
                        SetDefaultPageTopBackgroundImage();
                    }
                }
                else
                {
                    SetDefaultPageTopBackgroundImage();
                }
            }
            else
            {
                // The reference object is cast directly to string, so a non-string Reference
                // throws InvalidCastException. Only EmbeddedResource is handled. Any other type
                // leaves the hidden image empty.
                string imageSource = (string)PageTopBackgroundImageReference.Reference;

                switch (PageTopBackgroundImageReference.Type)
                {
                    case ImageReference.ReferenceType.EmbeddedResource:
                        {
                            PageTopBackgroundImage.SetResourceImage(imageSource);

                            _pageTopBackgroundImageLoaded = true;

                            if (Mode != PageMode.Sidebar && AutoRevealPageTopBackgroundImage)
                            {
                                RevealPageTopBackgroundImageIfNeeded();
                            }
                            else
                            {
                                SetDefaultPageTopBackgroundImage();
                            }

                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Convenience overload for an immediate, undelayed reveal.
    /// </summary>
    protected void RevealPageTopBackgroundImageIfNeeded()
    {
        RevealPageTopBackgroundImageIfNeeded(false);
    }

    /// <summary>
    /// Runs at most once per fragment. It requires a loaded image, sets the revealed flag before
    /// fading so later calls return early, and skips images already at full opacity. It fades the
    /// image and overlay to 1 with 2500; the delayed variant also passes 500 as the third FadeTo
    /// argument.
    /// </summary>
    protected void RevealPageTopBackgroundImageIfNeeded(bool delayed)
    {
        if (!_pageTopBackgroundImageLoaded)
        {
            return;
        }

        if (_pageTopBackgroundImageRevealed)
        {
            return;
        }

        if (PageTopBackgroundImage != null && PageTopBackgroundImage.Alpha < 1f)
        {
            _pageTopBackgroundImageRevealed = true;

            if (delayed)
            {
                PageTopBackgroundImage.FadeTo(1f, 2500, 500);
                _topBackgroundImageGradientLayer?.FadeTo(1f, 2500, 500);
            }
            else
            {
                PageTopBackgroundImage.FadeTo(1f, 2500);
                _topBackgroundImageGradientLayer?.FadeTo(1f, 2500);
            }
        }
    }

    public ImageView GetPageTopBackgroundImage()
    {
        return PageTopBackgroundImage;
    }

    public ReactiveRelativeLayoutBase GetPageHeaderView()
    {
        return PageHeaderView;
    }

    /// <summary>
    /// Builds the floating menu only on FlexibleController or Sidebar pages whose UIFeatures
    /// include FloatingMenu.
    /// </summary>
    void InitFloatingMenuIfNeeded()
    {
        if (Mode == PageMode.FlexibleController || Mode == PageMode.Sidebar)
        {
            if (UIFeatures != null)
            {
                if (UIFeatures.Contains(UIFeature.FloatingMenu))
                {
                    InitFloatingMenu();
                }
            }
        }
    }

    protected virtual void InitFloatingMenu()
    {
        // The view model's user menu item is initialised on every call, even when the menu already
        // exists or has no container.
        BaseViewModel?.InitUserMenuMainItem();

        if (FloatingMenu != null || FloatingMenuContainer == null)
        {
            return;
        }

        // The container's layout parameters are assumed to be margin parameters. They are
        // reassigned so the new bottom margin takes effect.
        var layoutParams = (ViewGroup.MarginLayoutParams)FloatingMenuContainer.LayoutParameters;

        layoutParams.BottomMargin = TALTENEX.Fodbold.BLL.Styling.StyleManager.Dimension.FloatingMenuBottomMargin;

        FloatingMenuContainer.LayoutParameters = layoutParams;
        
        FloatingMenu = FloatingMenuFactory.Add(FloatingMenuContainer);
        // The icon size is 40 percent of the menu item size. It must be set before
        // GetFloatingMenuItems, which reads it for each item.
        FloatingMenuIconSize = FloatingMenu.ItemSize.Percent(40);

        FloatingMenuItems = GetFloatingMenuItems(out var activeMenu);

        // Locking batches the item additions into one view-model update.
        FloatingMenu.ViewModel.LockUpdates();

        FloatingMenuItems.ForEach(x =>
        {
            FloatingMenu.AddItem(x);
        });

        FloatingMenu.ViewModel.UnlockUpdates();

        // Animation is off while the menu is built and first shown, so it appears without
        // animating. It is turned on afterwards for later changes.
        FloatingMenu.AnimateChangesEnabled = false;
        FloatingMenu.Build();

        FloatingMenu.Show(true);
        FloatingMenu.AnimateChangesEnabled = true;

        // Remembers which user menu item the current items were built with, so
        // UpdateFloatingMenuUserMenuMainItem can tell when they are stale.
        _activeMenuUserMenuMainItem = activeMenu;
    }

    /// <summary>
    /// Rebuilds the items only when the menu exists and the current UserMenuMainItem id differs
    /// from the one used last time. The existing control is kept and only its items are replaced.
    /// Exceptions are logged and swallowed.
    /// </summary>
    protected void UpdateFloatingMenuUserMenuMainItem()
    {

        try
        {
            if (FloatingMenu == null)
            {
                return;
            }

            if (_activeMenuUserMenuMainItem == null)
            {
                return;
            }

            if (ViewModelBase.UserMenuMainItem.Id == _activeMenuUserMenuMainItem.Id)
            {
                return;
            }

            FloatingMenuItems = GetFloatingMenuItems(out var activeMenu);

            FloatingMenu.ViewModel.LockUpdates();
            FloatingMenu.ReplaceItems(FloatingMenuItems.ToArray());
            FloatingMenu.ViewModel.UnlockUpdates();

            _activeMenuUserMenuMainItem = activeMenu;
        }
        catch (Exception ex)
        {
            SSLogger.Log($"UpdateFloatingMenuUserMenuMainItem exception: {ex.Message}");
        }
    }

    /// <summary>
    /// Returns four items in fixed order: home, the user menu item, my football and the main menu.
    /// The out parameter receives the menu chosen by ViewModelBase for the user item.
    /// </summary>
    List<SSMenuControlItemModel> GetFloatingMenuItems(out TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Menu activeMenu)
    {
        List<SSMenuControlItemModel> floatingMenuItems = new List<SSMenuControlItemModel>
        {
            new SSMenuControlItemModel()
                .SetIcon(new ImageReference(Resource.Drawable.home, ImageReference.ReferenceType.EmbeddedResource))
                .SetIconSize(FloatingMenuIconSize)
                .SetBorderWidth(3)
                .SetAccessibilityInfo(TXT.Accessibility_FloatingMenu_Home)
                .SetItemClicked(_ =>
                {
                    // On the main feed, the home button flags the reload as coming from the home
                    // button and reruns GetAllData in place. On any other page it pops the
                    // navigation stack to the root.
                    if (this is MainFeedFragment mainFeedFragment)
                    {
                        mainFeedFragment.ViewModel.IsReloadByHomeButton = true;
                        mainFeedFragment.ViewModel.IsReload = true;
                        mainFeedFragment.ViewModel.GetAllData.Execute().Subscribe();
                    }
                    else
                    {
                        NavigationUtils.PopToRoot(Context);
                    }
                }),

            ViewModelBase.GetUserMenuMainSSMenuControlItem(FloatingMenuIconSize, nav =>
            {
                // The user item's navigation string is converted to a NavigationIdentifier and
                // opened with the extra flag true. The my-football item below passes no flag.
                NavigationUtils.NavigateOrLogIn(nav.ToEnum<NavigationIdentifier>(), true);
            }, out activeMenu),

            new SSMenuControlItemModel()
                .SetIcon(new ImageReference(Resource.Drawable.football_white, ImageReference.ReferenceType.EmbeddedResource))
                .SetIconSize(FloatingMenuIconSize)
                .SetBorderWidth(3)
                .SetAccessibilityInfo(TXT.Accessibility_FloatingMenu_MyFootball)
                .SetItemClicked(_ =>
                {
                    NavigationUtils.NavigateOrLogIn(NavigationIdentifier.MyFootball);
                }),

            new SSMenuControlItemModel()
                .SetIcon(new ImageReference(Resource.Drawable.menu, ImageReference.ReferenceType.EmbeddedResource))
                .SetIconSize(FloatingMenuIconSize)
                .SetBorderWidth(3)
                .SetAccessibilityInfo(TXT.Accessibility_FloatingMenu_MainMenu_Open)
                .SetItemClicked(_ =>
                {
                    OpenMainMenu();
                }),
        };

        return floatingMenuItems;
    }

    /// <summary>
    /// Does nothing without a container or when the view model keeps the menu always shown. The
    /// container slides to Y 0 over 350 ms and fades in over 150 ms.
    /// </summary>
    private void ShowFloatingMenu(bool interruptChanging = false)
    {
        if (FloatingMenuContainer == null || BaseViewModel.AlwaysShowFloatingMenu)
        {
            return;
        }

        // With interruptChanging, a running slide is cancelled and the show starts immediately.
        // Without it, a show requested during a running animation is ignored.
        if (_isChangingFloatingMenuVisibility && interruptChanging)
        {
            FloatingMenuContainer.ClearAnimation();
            _isChangingFloatingMenuVisibility = false;
        }

        if (!_isChangingFloatingMenuVisibility)
        {
            _isChangingFloatingMenuVisibility = true;

            FloatingMenuContainer.Animate().SetDuration(350).SetInterpolator(new Android.Views.Animations.DecelerateInterpolator()).Y(0);
            FloatingMenuContainer.FadeAlphaTo(1, 150);

            // The busy flag is cleared 400 ms later on the main thread, after the 350 ms slide has
            // finished.
            new Android.OS.Handler(Looper.MainLooper).PostDelayed(() =>
            {
                _isChangingFloatingMenuVisibility = false;
            }, 400);
        }
    }

    /// <summary>
    /// Hiding has no interrupt option, so a hide requested while a show is animating is dropped.
    /// </summary>
    private void HideFloatingMenu()
    {
        if (FloatingMenuContainer == null || BaseViewModel.AlwaysShowFloatingMenu)
        {
            return;
        }

        // The hidden position is computed once and cached, with zero meaning not yet computed. It
        // is the screen height minus the parent's Y plus 10 dp in pixels. For example, a 2000 px
        // screen, a parent at 1800 and 10.Px() of 30 give 230, which pushes the container past the
        // bottom edge.
        if (_floatingMenuHiddenY == 0)
        {
            if (FloatingMenuContainer.Parent is ViewGroup layout)
            {
                var y = layout.GetY();

                _floatingMenuHiddenY = Screen.Height - y + 10.Px();
            }
        }

        if (!_isChangingFloatingMenuVisibility)
        {
            _isChangingFloatingMenuVisibility = true;

            FloatingMenuContainer.Animate().SetDuration(350).SetInterpolator(new Android.Views.Animations.DecelerateInterpolator()).Y(_floatingMenuHiddenY);
            FloatingMenuContainer.FadeAlphaTo(0, 350);

            new Android.OS.Handler(Looper.MainLooper).PostDelayed(() =>
            {
                _isChangingFloatingMenuVisibility = false;
            }, 400);
        }
    }

    public SSMenuControl GetFloatingMenu()
    {
        return FloatingMenu;
    }

    /// <summary>
    /// Falls back to the floating menu of the app's current page fragment and returns null when
    /// neither has one.
    /// </summary>
    public SSMenuControl FindFloatingMenu()
    {
        return FloatingMenu ?? TALTENEX.Fodbold.Droid.App.CurrentPageFragment?.GetFloatingMenu();
    }
}
