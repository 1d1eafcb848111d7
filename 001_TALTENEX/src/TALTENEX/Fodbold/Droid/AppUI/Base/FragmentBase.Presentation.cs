/*
 * Handles the teardown, saved-state handoff and navigation for the fragment base class. OnPause
 * notifies the view models and releases the logout listener. OnDestroyView releases the recycler
 * view, view references and app-state listeners. OnDestroy then runs ViewWillClose and CleanUpPage
 * before dropping the view model. Push hands the instance to a new host activity through
 * FragmentHostActivity.PendingFragment. Present shows it as a dialog and records it in
 * AppGlobal.Instance.PresentedFragment, which OnDismiss and ClosePage read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Menu;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using Google.Android.Material.AppBar;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.Analytics;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public abstract partial class FragmentBase : ReactiveFragmentBase<FrameLayout>
    {
        public override void OnPause()
        {
            base.OnPause();

            // While the app is restarting, the view model is not notified and the logout listener
            // is kept.
            if (App.IsRestarting)
                return;

            BaseViewModel?.OnAssociatedViewPause();

            // The listener is nulled after disposal, so the disposal in OnDestroyView does nothing
            // for it if the fragment was paused first.
            if (_systemLogoutNotificationListener != null)
            {
                _systemLogoutNotificationListener.Dispose();
                _systemLogoutNotificationListener = null;
            }

            ContentHeaderView?.DeactivateView();

            // Only in flexible-controller mode are the child pages told their parent paused;
            // entries that are not FragmentBase are skipped by the cast.
            if (Mode == PageMode.FlexibleController && PagerController != null)
            {
                PagerController.SourceFragments.ForEach(x => (x as FragmentBase)?.BaseViewModel?.OnParentControllerPause());
            }
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // The global is cleared only when it still points at this fragment, so dismissing an
            // older dialog cannot wipe a newer presented fragment.
            if (IsPresented && AppGlobal.Instance.PresentedFragment == this)
            {
                AppGlobal.Instance.PresentedFragment = null;
            }

            base.OnDismiss(dialog);
        }

        public override void OnDestroyView()
        {
            // Cells are told they are ending before the adapter is detached, while the holders are
            // still bound.
            NotifyRecyclerViewHolders_CellWillEnd();
            RecyclerView?.SetAdapter(null);

            ContentHeaderView?.TerminateView();

            AppBar = null;
            Toolbar = null;
            NavigationBar = null;
            Drawer = null;
            FlexibleControllerPageCoordinator = null;
            PageTopBackgroundImageReference = null;
            // The bitmap is released from the image view itself, while the image reference on the
            // line above is only dropped.
            PageTopBackgroundImage?.SetImageBitmap(null);
            BusyActivitySpinnerColor = null;
            BusyActivitySpinnerBackgroundColor = null;
            PageHeaderElementsContainer = null;
            PageFooterElementsContainer = null;
            PageHeaderView = null;
            ContentHeaderView = null;
            ContentContainerView = null;
            FilterHeaderView = null;
            PagerController = null;
            TabBar = null;
            SegmentedControl = null;
            RecyclerView = null;
            ScrollView = null;
            OnRequestChildViewControllerRemoval = null;
            FloatingMenuItems = null;
            FloatingMenuContainer = null;
            DynamicFlexibleLayoutBottomFillerView = null;
            StaticFlexibleLayoutBottomFillerView = null;
            FlexibleStickableLayoutBackgroundView = null;
            FloatingMenu = null;
            FlexiblePageDataSource = null;

            _rootLayout = null;
            _pageLayout = null;

            _mainMenu = null;
            _mainMenuHeader = null;
            PagerController = null;
            _bottomGapFillerView = null;

            // Each app-state subscription is disposed and then nulled, so a repeated teardown
            // finds nothing left to dispose.
            _appMovedToForegroundListener?.Dispose();
            _appMovedToForegroundListener = null;

            _appMovedToBackgroundListener?.Dispose();
            _appMovedToBackgroundListener = null;

            _appDidActivateListener?.Dispose();
            _appDidActivateListener = null;

            _appWillDeactivateListener?.Dispose();
            _appWillDeactivateListener = null;

            _systemLogoutNotificationListener?.Dispose();
            _systemLogoutNotificationListener = null;

            _setNavigationBarMessageCenterButtonBadgeListener?.Dispose();
            _setNavigationBarMessageCenterButtonBadgeListener = null;

            _scrollContentToTopListener?.Dispose();
            _scrollContentToTopListener = null;

            _drawerFloatingMenu = null;
            _refreshControl = null;

            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            System.SSLogger.Log($"{Mode} Fragment OnDestroy: {ID}");
            base.OnDestroy();
            // These run after base.OnDestroy, and BaseViewModel is nulled last because CleanUpPage
            // still calls into it.
            ViewWillClose();
            CleanUpPage();
            BaseViewModel = null;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Tags the bundle so OnViewStateRestored can tell a bundle written here from other
            // state.
            outState.MarkSavedInstanceState();

            base.OnSaveInstanceState(outState);
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            // A restored fragment re-registers itself as the pending fragment, the same handoff
            // Push uses before starting a host activity.
            if (savedInstanceState.IsSavedInstanceState())
                FragmentHostActivity.PendingFragment = this;

            base.OnViewStateRestored(savedInstanceState);
        }

        public override void CleanUpPage()
        {
            // Sidebar and pager-child pages skip the view-model finish, flexible-controller
            // finalisation and observable unsubscription. They still clean the floating menu and
            // scroll callback below.
            if (!(Mode == PageMode.Sidebar || Mode == PageMode.PagerChild))
            {
                AlreTor.BLL.Global.StickyFocusControlID = null;

                if (CallBaseViewModelOnAssociatedViewFinish)
                {
                    BaseViewModel?.OnAssociatedViewFinish();
                }

                FinalizeFlexibleControllerIfNeeded();
                UnsubscribeValueObservables();
            }

            _floatingMenuSwitchSettings?.CleanUp();

            // Read once into a local so the null check and the assignment use the same instance.
            var scrollView = ScrollView;
            if (scrollView != null)
                scrollView.ScrollStarted = null;
        }

        // Page
        public FragmentBase Push(bool animated)
        {
            // The intent carries no extras, so the new host activity can only receive this
            // instance through the static PendingFragment, which must be set before StartActivity.
            FragmentHostActivity.PendingFragment = this;

            Intent pushedActivity;

            if (this is MainFeedFragment)
            {
                pushedActivity = new Intent(SSApplication.CurrentActivity, typeof(MainFeedFragmentHostActivity));
                // With ClearTop, an existing main-feed host activity in the task is brought
                // forward and the activities above it are finished, instead of stacking a second
                // one.
                pushedActivity.AddFlags(ActivityFlags.ClearTop);
            }
            else
            {
                pushedActivity = new Intent(SSApplication.CurrentActivity, typeof(FragmentHostActivity));
            }

            SSApplication.CurrentActivity.StartActivity(pushedActivity);
            App.SetActivityTransitions(SSApplication.CurrentActivity, NavigationDirection.Forward, animated);

            return this;
        }

        public FragmentBase Push()
        {
            return Push(animated: true);
        }

        public FragmentBase Push(bool clearBackStack, bool animated)
        {
            return Push(animated);
        }

        public void Present()
        {
            Present(false);
        }

        /// <summary>
        /// Being async void, callers cannot await it. With delayed true, it returns at the 300 ms
        /// wait and the state is set only afterwards.
        /// </summary>
        public async void Present(bool delayed)
        {
            if (delayed)
            {
                await Task.Delay(300);
            }

            IsPresented = true;
            Mode = PageMode.Presented;
            AppGlobal.Instance.PresentedFragment = this;
            // The current activity must be an AppCompatActivity. The tag is the runtime type name
            // plus "_Tag", for example "NewsFragment_Tag".
            Show((SSApplication.CurrentActivity as AppCompatActivity).SupportFragmentManager, GetType().Name + "_Tag");
        }

        public void Dismiss(Action dismissedAction)
        {
            base.Dismiss();

            // The callback runs right after the base dismissal request, not from OnDismiss.
            dismissedAction?.Invoke();
        }

        protected void ClosePage()
        {
            // Whichever fragment is currently presented is dismissed, which need not be this one;
            // only with no dialog shown does navigation pop.
            if (AppGlobal.Instance.PresentedFragment != null)
            {
                AppGlobal.Instance.PresentedFragment.Dismiss(null);
            }
            else
            {
                NavigationUtils.Pop();
            }
        }

        protected void AddUIFeature(UIFeature feature)
        {
            // A null feature array starts as an empty list. The array is rebuilt with the feature
            // appended, and duplicates are not filtered.
            var features = UIFeatures?.ToList() ?? new List<UIFeature>();
            features.Add(feature);
            UIFeatures = features.ToArray();
        }

        protected void AddUIFeatures(params UIFeature[] features)
        {
            var uiFeatures = UIFeatures?.ToList() ?? new List<UIFeature>();
            // Appends the given features in order to a copy of the current ones, then stores the
            // rebuilt array.
            features.ForEach(f => uiFeatures.Add(f));
            UIFeatures = uiFeatures.ToArray();
        }
    }
}
