/*
 * Builds and drives the list-related parts of a page fragment: the pull-to-refresh control, a
 * stacked header container above the content, the recycler view and scroll view contents,
 * scroll-to-top handling and image picking. Header tiles are created from tile models and stacked
 * into one lazily created vertical container, while list data is flattened and handed to the
 * recycler adapter. Assigning adapter items triggers a layout, whose completion callback runs
 * OnRecyclerViewRendered to size the bottom filler, scroll to an initial item and fade views in.
 * User actions on list items, sections and refresh are forwarded to the view model. Pager children
 * defer refresh ending and scroll-to-top to App.CurrentPageFragment when that fragment is a
 * flexible controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.AppBar;
using Java.Lang;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Utilities;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.Droid.AppLogic;
using Fragment = AndroidX.Fragment.App.Fragment;
using SSGestureDetector = AlreTor.BLL.CurrentPlatform.SSGestureDetector;
using Geometry = AlreTor.BLL.Geometry;
using Helpers = AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.ListRefresh;
using Plugin.Connectivity;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public abstract partial class FragmentBase : ReactiveFragmentBase<FrameLayout>
    {
        // Flexible Controller Inited From Pager

        void InitListRefreshControlIfNeeded(int pageIndex)
        {
            // Without a pager there is no page list to inspect; the pager-less variant below
            // handles that case.
            if (PagerController == null) return;
            if (_refreshControl == null) return;
            // Detach first so that switching pages never leaves more than one subscription from
            // this method, whichever branch runs next.
            _refreshControl.Refresh -= FlexibleController_OnRefreshControlStarted;

            // pageIndex must be a valid index into SourceFragments, or this lookup throws.
            Fragment fragment = PagerController.SourceFragments[pageIndex];

            // This fragment's own view model wins; otherwise the selected page fragment's
            // ListRefresh settings decide whether pulling triggers a backward refresh.
            if (BaseViewModel.ExistsAndIsNonNull() && BaseViewModel.ListRefreshBackwardEnabled)
            {
                _refreshControl.Refresh += FlexibleController_OnRefreshControlStarted;
                _refreshBackwardsEnabled = true;
            }
            else if (fragment is FragmentBase fb && fb.BaseViewModel.ExistsAndIsNonNull() && fb.BaseViewModel.ListRefresh.ExistsAndIsNonNull() && fb.BaseViewModel.ListRefresh.BackwardEnabled)
            {
                _refreshControl.Refresh += FlexibleController_OnRefreshControlStarted;
                _refreshBackwardsEnabled = true;
            }
            else
            {
                // The handler was already removed above, so only the flag needs resetting here.
                _refreshBackwardsEnabled = false;
            }
        }

        public void InitListRefreshControlWithoutPagerIfNeeded()
        {
            // Unlike the pager variant, this does not detach before attaching, so it relies on
            // being called once per refresh control setup.
            if (_refreshControl == null) return;

            if (BaseViewModel.ExistsAndIsNonNull() && BaseViewModel.ListRefreshBackwardEnabled)
            {
                _refreshControl.Refresh += FlexibleController_OnRefreshControlStarted;
                _refreshBackwardsEnabled = true;
            }
            else
            {
                _refreshControl.Refresh -= FlexibleController_OnRefreshControlStarted;
                _refreshBackwardsEnabled = false;
            }
        }

        public void EndRefreshControl()
        {
            // Only flexible controllers and pager children own or share a refresh control; other
            // modes return without touching any spinner.
            if (Mode != PageMode.FlexibleController && Mode != PageMode.PagerChild) return;

            if (_refreshControl != null)
            {
                _refreshControl.Refreshing = false;
            }
            else
            {
                // A pager child has no refresh control of its own, so it asks the current page
                // fragment to stop its spinner; the self-check stops endless recursion when this
                // fragment is the current page.
                if (App.CurrentPageFragment != this) App.CurrentPageFragment?.EndRefreshControl();
            }
        }

        void InitPageHeaderElementsContainerIfNeeded()
        {
            // Created once and reused, so later header elements are appended below the earlier
            // ones.
            if (PageHeaderElementsContainer != null) return;

            // Vertical orientation stacks header elements top to bottom in the order they are
            // added.
            PageHeaderElementsContainer = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };
            PageHeaderElementsContainer.SetGravity(GravityFlags.Center);
            (_pageLayout as SSConstraintLayout).AddViewWithId(PageHeaderElementsContainer);

            // The container is pinned to the top and full width of the page layout, which must be
            // an SSConstraintLayout for the cast to work.
            ANLayoutConstraints.Activate(new ANLayoutConstraint[]
            {
                PageHeaderElementsContainer.ConstrainTop(),
                PageHeaderElementsContainer.ConstrainFillWidth(),
                PageHeaderElementsContainer.ConstrainWrapHeight(),
                PageHeaderElementsContainer.ConstrainAlpha(PageHeaderElementsRevealSettings.Item1 ? 0 : 1)
            });
        }

        void AddPageHeaderElement(ViewGroup view)
        {
            AddPageHeaderElement(view, 0);
        }

        void AddPageHeaderElement(ViewGroup view, int sideMargins)
        {
            // Guarantees the container exists, so callers may add elements before anything else is
            // set up.
            InitPageHeaderElementsContainerIfNeeded();
            PageHeaderElementsContainer.Add(view);

            // A segmented control gets a fixed height of twice its corner radius, making its ends
            // fully rounded; for example a corner radius of 18 gives a height of 36.
            if (view is SSMenuControl mc && mc.IsSegmentedControl)
            {
                view.SetLinearLayoutParameters(LP.MatchParent, mc.BarCornerRadius * 2, new Geometry.Margins(sideMargins, 0, sideMargins, 0));
            }
            else
            {
                // Margins apply to the left and right sides only; top and bottom are 0, so
                // vertical gaps come from spacer views.
                view.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(sideMargins, 0, sideMargins, 0));
            }
        }

        protected void FillHeaderItems(List<TileModel> tileModels, bool reveal = true)
        {
            // Tiles are added in list order, which is also their top-to-bottom order in the header
            // container.
            tileModels.ForEach(x =>
            {
                // The identifier is parsed case-insensitively; values outside the cases below fall
                // through the switch and add nothing.
                switch (x.CellIdentifier.ToEnum<TileIdentifier>(ignoreCase: true))
                {
                    case TileIdentifier.PersonPageHeader:
                    case TileIdentifier.BaseFloatingPageHeader:
                    case TileIdentifier.SlimPageHeader:
                        // All three page header kinds share the PageHeaderView slot, so a later
                        // one of these replaces the reference to an earlier one, though both stay
                        // in the container.
                        PageHeaderView = (ReactiveRelativeLayoutBase)TileFactory.Create(Context, x);
                        AddPageHeaderElement(PageHeaderView, 15.Px());

                        if (x.Extras is TALTENEX.Fodbold.BLL.ControlConfiguration.PageHeaderConfiguration pageHeaderConfig)
                        {
                            // The spacer is only added for a positive SpaceBelow; zero or negative
                            // values leave no gap.
                            if (pageHeaderConfig.SpaceBelow > 0)
                            {
                                PageHeaderElementsContainer.AddSpacerView((int)pageHeaderConfig.SpaceBelow);
                            }
                        }
                        break;
                    case TileIdentifier.ContentViewHeader:
                        ContentHeaderView = (ContentViewHeader)TileFactory.Create(Context, x);
                        AddPageHeaderElement(ContentHeaderView);
                        break;
                    case TileIdentifier.SegmentedControl:
                        // Without a SegmentedControlConfiguration in Extras, this tile is skipped
                        // entirely.
                        if (x.Extras is TALTENEX.Fodbold.BLL.ControlConfiguration.SegmentedControlConfiguration segmentedConfiguration)
                        {
                            SegmentedControl = SegmentedControlFactory.Create(Context, segmentedConfiguration);
                            AddPageHeaderElement(SegmentedControl, segmentedConfiguration.SideMargin.Px());
                            // Build runs after the control is attached and laid out with its
                            // margins.
                            SegmentedControlFactory.Build(SegmentedControl, segmentedConfiguration);

                            PageHeaderElementsContainer.AddSpacerView(15);
                        }
                        break;
                    case TileIdentifier.Filter:
                        FilterHeaderView = (FilterView)TileFactory.Create(Context, x);
                        AddPageHeaderElement(FilterHeaderView, 15.Px());
                        FilterHeaderView.Build();

                        PageHeaderElementsContainer.AddSpacerView(5.Px());
                        break;
                }
            });

            // Passing reveal as false lets a caller add more header items first and call
            // RevealHeaderItems itself.
            if (reveal) RevealHeaderItems();
        }

        protected void RevealHeaderItems()
        {
            // Only a hidden container is faded, so repeated calls do nothing once it is visible.
            if (PageHeaderElementsContainer != null && PageHeaderElementsContainer.Alpha == 0)
            {
                // Item2 selects the default fade; otherwise the fade call is given an explicit 0
                // argument.
                if (PageHeaderElementsRevealSettings.Item2)
                {
                    PageHeaderElementsContainer.FadeAlphaTo(1);
                }
                else
                {
                    PageHeaderElementsContainer.FadeAlphaTo(1, 0);
                }
            }
        }

        protected void FillRecyclerView(RecyclerViewExtended recyclerView, List<List<ListItemModel>> dataSet)
        {
            // The recycler view's Source must be a FootballRecyclerViewAdapter, or this cast
            // throws.
            var adapter = (FootballRecyclerViewAdapter)recyclerView.Source;

            if (recyclerView.GetLayoutManager() is LinearLayoutManagerExtended lm)
            {
                // The callback is attached before the items are assigned, so the layout caused by
                // the new items reaches OnRecyclerViewRendered.
                lm.LayoutCompleted = (state, firstRender) =>
                {
                    OnRecyclerViewRendered(firstRender);
                };
            }

            // Sections are flattened into one row list, so row indexes used later count across all
            // sections.
            adapter.Items = dataSet.Flatten();
            RevealRecyclerViewAndSiblings();
        }

        /// <summary>
        /// Same flow as the sectioned overload, but the layout manager must be a
        /// LinearLayoutManagerExtended since it is cast directly.
        /// </summary>
        protected void FillRecyclerView(RecyclerViewExtended recyclerView, List<ListItemModel> dataSet)
        {
            var adapter = (FootballRecyclerViewAdapter)recyclerView.Source;

            ((LinearLayoutManagerExtended)recyclerView.GetLayoutManager()).LayoutCompleted = (state, firstRender) =>
            {
                OnRecyclerViewRendered(firstRender);
            };

            adapter.Items = dataSet;
            RevealRecyclerViewAndSiblings();
        }

        void RevealRecyclerViewAndSiblings()
        {
            // When HoldRecyclerViewRevealUntilRendered is set, the list stays hidden here and
            // OnRecyclerViewRendered fades it in after layout instead.
            if (!HoldRecyclerViewRevealUntilRendered)
            {
                if (ContentHeaderView != null)
                {
                    ContentHeaderView.FadeAlphaTo(1);
                }

                RecyclerView.FadeAlphaTo(1);
                HoldRecyclerViewRevealUntilRendered = false;
            }

            if (PageHeaderElementsContainer != null && PageHeaderElementsContainer.Alpha == 0)
            {
                PageHeaderElementsContainer.FadeAlphaTo(1);
            }

            PagerController?.ShowPager(true);

            // A pager child's list lives inside the current page fragment, whose content header is
            // faded in as well.
            if (Mode == PageMode.PagerChild)
            {
                if (App.CurrentPageFragment.ContentHeaderView != null) App.CurrentPageFragment.ContentHeaderView.FadeTo(1);
            }

            if (BaseViewModel != null)
            {
                // A non-null color override on the view model replaces the fragment's default
                // bottom content color for every filler and background below.
                var bottomColor = BaseViewModel.BottomContentBackgroundColorOverride != null ? BaseViewModel.BottomContentBackgroundColorOverride.NativeColor() : BottomContentBackgroundColor;
                RecyclerView.UpdateBottomFill(bottomColor);
                DynamicFlexibleLayoutBottomFillerView?.SetBackgroundColor(bottomColor);
                StaticFlexibleLayoutBottomFillerView?.SetBackgroundColor(bottomColor);
                // The first two corner values are 25 px and the last two are 0, so only one side
                // of the stickable background is rounded.
                FlexibleStickableLayoutBackgroundView?.SetRoundedBackground(bottomColor, 25.Px(), 25.Px(), 0, 0);
            }

            // If a flexstuck bg exists
            View flexStuckBg = RecyclerView.FindSiblingWithTag("FlexibleContentBackground");
            // The sibling is looked up by its tag string, so the view must have been tagged with
            // exactly "FlexibleContentBackground".
            if (flexStuckBg != null)
            {
                flexStuckBg.FadeAlphaTo(1);
            }
        }

        protected void RefreshRecyclerView(List<List<ListItemModel>> dataSet)
        {
            var adapter = (FootballRecyclerViewAdapter)RecyclerView.Source;
            // A null data set clears the adapter items instead of throwing in Flatten.
            adapter.Items = dataSet == null ? null : dataSet.Flatten();
        }

        protected void RefreshRecyclerView(List<ListItemModel> dataSet)
        {
            var adapter = (FootballRecyclerViewAdapter)RecyclerView.Source;
            // Unlike FillRecyclerView, refreshing neither rewires the layout callback nor reveals
            // any views; it only swaps the data.
            adapter.Items = dataSet;
        }

        protected virtual void OnListItemSelected(ListItemModel listItem)
        {
            // Selection and press handlers forward to the view model; with no view model the event
            // is dropped.
            BaseViewModel?.OnAssociatedListItemSelected(listItem);
        }

        protected virtual void OnListIndexPathSelected(AlreTor.BLL.DataSet.IndexPath indexPath)
        {
            BaseViewModel?.OnAssociatedListIndexPathSelected(indexPath);
        }

        protected virtual void OnListItemLongPressed(ListItemModel listItem)
        {
            BaseViewModel?.OnAssociatedListItemLongPressed(listItem);
        }

        protected virtual void OnListIndexPathLongPressed(AlreTor.BLL.DataSet.IndexPath indexPath)
        {
            BaseViewModel?.OnAssociatedListIndexPathLongPressed(indexPath);
        }

        protected virtual void OnListSectionHeaderFoldToggled(int sectionIndex)
        {
            BaseViewModel?.OnAssociatedListSectionHeaderCollapseToggled(sectionIndex);
        }

        // To be invoked from other controller
        public virtual void OnListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
        {
            // The endRefresh callback is handed through so the view model can stop the refresh
            // indicator when loading finishes.
            BaseViewModel?.OnAssociatedListRefresh(dateTimes, direction, endRefresh);
        }

        protected virtual void OnTabBarIndexSelected(int index)
        {

        }

        // To be invoked from other controller
        public virtual void OnScreenSwiped(SSGestureDetector.GestureDirection direction)
        {

        }

        public virtual void OnScreenDragStarted(SSGestureDetector.GestureDirection direction)
        {

        }
        
        public virtual void OnScreenTapped()
        {

        }

        /// <summary>
        /// Subclasses may override this to change what a scroll-to-top request does; by default it
        /// scrolls the page.
        /// </summary>
        protected virtual void OnScrollPageToTopRequest(bool animated) => ScrollPageToTop(animated);

        public void ScrollPageToTop(bool animated)
        {
            // A pager child inside a flexible controller delegates, because the outer page owns
            // the scrolling container and app bar.
            if (Mode == PageMode.PagerChild && App.CurrentPageFragment != null && App.CurrentPageFragment.Mode == PageMode.FlexibleController)
            {
                App.CurrentPageFragment.ScrollPageToTop(animated);
                return;
            }

            // The main feed resets both its scroll view and its app bar; every other page uses
            // only the first of app bar, recycler view or scroll view that exists.
            if (this is MainFeedFragment)
            {
                if (ScrollView != null) ScrollView.ScrollTo(0, 0);
                AppBar?.SetExpanded(true, true);
            }
            else if (AppBar != null)
            {
                AppBar.SetExpanded(true, true);
            }
            else if (RecyclerView != null)
            {
                RecyclerView.ScrollTo(0, 0);
            }
            else if (ScrollView != null)
            {
                ScrollView.ScrollTo(0, 0);
            }
        }

        protected virtual void OnScrollContentToTop(bool animated)
        {
            // Collapsing the app bar moves the content up so that it starts at the top of the
            // screen.
            AppBar?.SetExpanded(false, true);
        }

        protected virtual void OnScrollViewSet()
        {
            // Must be paired with OnScrollViewUnset, or the handler stays attached to the old
            // scroll view.
            if (ScrollView != null) ScrollView.OnScrolledToEnd += OnScrollViewScrolledToEnd;
        }

        protected virtual void OnScrollViewUnset()
        {
            if (ScrollView != null) ScrollView.OnScrolledToEnd -= OnScrollViewScrolledToEnd;
        }

        void OnScrollViewScrolledToEnd(object sender, EventArgs e)
        {
            // Normal pages never show the floating menu at the end of scrolling.
            if (Mode == PageMode.Normal) return;

            if (ShowFloatingMenuOnScrolledToEnd)
            {
                ShowFloatingMenu(true);
            }
        }

        protected virtual void OnRecyclerViewSet() { }
        protected virtual void OnRecyclerViewUnset() { }

        /// <summary>
        /// The method is async void, so its awaits let other UI work run between steps and callers
        /// cannot wait for it to finish.
        /// </summary>
        protected virtual async void OnRecyclerViewRendered(bool firstRender)
        {
            // Positioning runs on the first render or when a further scroll to the initial item
            // has been allowed; otherwise only the pull-to-refresh branch below can apply.
            if (firstRender || AllowNextScrollToListInitialDisplayedItem)
            {
                // Last Item Up
                if (StaticFlexibleLayoutBottomFillerView != null)
                {
                    int[] location = new int[2];
                    RecyclerView.GetLocationOnScreen(location);
                    var topFromWindow = location[1];

                    int recyclerViewHeight = RecyclerView.Height;
                    // For example a 2000 px screen with the list top at 300 px and a height of
                    // 1200 px leaves 500 px below the list.
                    int bottomFromWindow = Screen.Height - topFromWindow - recyclerViewHeight;

                    string calcFillerDescStr = $"Calc flexible static filler height // recyclerview y: {topFromWindow} / recyclerview height: {recyclerViewHeight} / recyclerview bottom: {bottomFromWindow}";

                    // Calculate filler height, incl. bottom nav if app is handling it
                    int fillerHeight = bottomFromWindow + Helpers.DisplayHelper.SharedInstance.SystemNavigationBarHeight;
                    SSLogger.Log(calcFillerDescStr + $" / filler: {fillerHeight}");

                    // Only a positive height is applied; if the list already reaches the screen
                    // bottom the filler keeps its current height.
                    if(fillerHeight > 0)
                    {
                        StaticFlexibleLayoutBottomFillerView.SetLayoutHeight(fillerHeight, true);
                    }
                }

                // Logic for scrolling to item of list
                if (BaseViewModel.ExistsAndIsNonNull() && RecyclerView != null)
                {
                    // Ensure it happens only once
                    BaseViewModel.AllowNextScrollToListInitialDisplayedItem = false;
                    // Stays -1 unless one of the sources below sets it, which means no row scroll.
                    int targetIndex = -1;
                    // Priority: an override row, then the initial displayed item's index, then the
                    // plain initial index; scrolling to the bottom is used only when none of these
                    // is set.
                    if (BaseViewModel.ListInitialDisplayedItem != null)
                    {
                        // Must override list initial displayed item with a specific row
                        if (BaseViewModel.OverrideListInitialDisplayedIndexPath != null)
                        {
                            targetIndex = BaseViewModel.OverrideListInitialDisplayedIndexPath.Row;
                        }
                        else
                        {
                            targetIndex = BaseViewModel.ListInitialDisplayedItem.Index;
                        }
                    }
                    else if (BaseViewModel.ListInitialItemIndex.HasValue)
                    {
                        targetIndex = BaseViewModel.ListInitialItemIndex.Value;
                    }
                    else if (BaseViewModel.ListInitialDisplayedAtBottom)
                    {
                        // The short wait gives the adapter time to settle before jumping to its
                        // last row, ItemCount - 1.
                        await Task.Delay(50);
                        RecyclerView.ScrollToPosition(RecyclerView.GetAdapter().ItemCount - 1);
                    }

                    // Row 0 is already at the top, so only indexes above 0 scroll.
                    if (targetIndex > 0)
                    {
                        // Add padding, the top content container in the fragment may be taller than accounted for,
                        // leaving a blank space above the list.
                        var correctBottomPadding = RecyclerView.PaddingBottom + RecyclerView.RectOnScreen().Top;
                        // For example with 20 px bottom padding and a list top at 400 px on
                        // screen, the padding becomes 420 px minus 50.Px().
                        RecyclerView.SetPaddingBottom(correctBottomPadding - 50.Px());

                        // Scroll to index
                        RecyclerView.ScrollToRow(targetIndex);
                    }
                }

                if (firstRender)
                {
                    BaseViewModel?.OnAssociatedListFirstRender();
                }
            }

            // From PullToRefresh
            else if (BaseViewModel.ExistsAndIsNonNull() && BaseViewModel.ListRefresh.ExistsAndIsNonNull() && BaseViewModel.ListRefresh.ListLengthBackwardRefreshHandlingPending 
                && BaseViewModel.ListRefresh.ListBackwardRefreshRecalculatedStartIndexPath != null && RecyclerView != null)
            {
                // The pending flag is cleared first, so later layouts do not scroll again for the
                // same refresh.
                BaseViewModel.ListRefresh.ListLengthBackwardRefreshHandlingPending = false;
                RecyclerView.ScrollToRow(BaseViewModel.ListRefresh.ListBackwardRefreshRecalculatedStartIndex);
                await Task.Delay(100);
                // After jumping to the recalculated start row, the list moves back up by three
                // quarters of an estimated cell height; an estimate of 80 px gives a 60 px scroll
                // up, showing part of the loaded content.
                RecyclerView.SmoothScrollBy(0, -ListCellBase.EstimatedHeight.Percent(75));
            }

            // Fade content header and recyclerview
            if (ContentHeaderView != null && ContentHeaderView.Alpha < 1)
            {
                ContentHeaderView.FadeAlphaTo(1);
            }
            if (RecyclerView != null && RecyclerView.Alpha < 1)
            {
                RecyclerView.FadeAlphaTo(1);
            }
        }

        void NotifyRecyclerViewHolders_CellWillEnd()
        {
            if (RecyclerView != null)
            {
                // Only attached child views are visited, so rows outside the visible layout are
                // not notified.
                for (int i = 0; i < RecyclerView.ChildCount; i++)
                {
                    var holder = RecyclerView.GetChildViewHolder(RecyclerView.GetChildAt(i)) as ICellBase;
                    if (holder != null && holder.CellView is ListItemTileView itemTile)
                    {
                        itemTile.CellWillEnd();
                    }
                }
            }
        }

        public virtual void OnPopWithoutAnimation()
        {

        }

        protected void FillScrollView(IScrollViewExtended scrollView, List<ListItemModel> dataSet)
        {
            // Existing subviews are removed first, so each call replaces the whole stacked
            // content.
            scrollView?.RemoveAllStackedSubviews();
            dataSet?.ForEach(x =>
            {
                var isTile = x.TileConfiguration != null;

                var viewGroup = TileFactory.Create(Context, x);
                // Plain items are always visible; tiles start hidden only when their configuration
                // says InitiallyHidden.
                viewGroup.VisibleOrGone(!isTile || !x.TileConfiguration.InitiallyHidden);
                scrollView.AddStackedSubview(viewGroup);
                // The tile is updated after being added, so it already has a parent when its data
                // is applied.
                TileFactory.UpdateTile(viewGroup, x);

                if (x.TileConfiguration is TALTENEX.Fodbold.BLL.ControlConfiguration.ListItemTileConfiguration li)
                {
                    if (li.IgnoreSideMargins)
                    {
                        viewGroup.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, Geometry.Margins.Empty);
                    }
                    else
                    {
                        // Side margins use the shared tile outer padding; cards asking to ignore
                        // side margins span the full width instead.
                        viewGroup.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0));
                    }
                    viewGroup.SetRoundedBackground(li.TileBackgroundColor.NativeColor(), (float)StyleManager.CornerRadius.CardView);
                }
                else
                {
                    viewGroup.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
                }

                if (isTile)
                {
                    // The callback holds this specific view, letting the configuration show or
                    // hide its tile later without a lookup.
                    x.TileConfiguration.SetTileVisible = new Action<bool>((visible) =>
                    {
                        viewGroup.VisibleOrGone(visible);
                    });
                }

            });

            // The scroll view and a still-hidden header container fade in once all tiles are
            // added.
            scrollView.FadeAlphaTo(1);
            if (PageHeaderElementsContainer != null && PageHeaderElementsContainer.Alpha == 0)
            {
                PageHeaderElementsContainer.FadeAlphaTo(1);
            }
        }


        #region Image Picker

        /// <summary>
        /// Both short overloads forward to the full one with no delete action; the first also
        /// passes no settings.
        /// </summary>
        protected void RequestImageFromMediaPicker(Action<MediaPickerImage> onComplete)
        {
            RequestImageFromMediaPicker(onComplete, onDelete: null, settings: null);
        }

        protected void RequestImageFromMediaPicker(Action<MediaPickerImage> onComplete, MediaPickerSettings settings)
        {
            RequestImageFromMediaPicker(onComplete, onDelete: null, settings);
        }

        protected void RequestImageFromMediaPicker(Action<MediaPickerImage> onComplete, Action onDelete, MediaPickerSettings settings)
        {
            // Require user confirmation?
            if (settings != null && settings.PrePickUserMessage.HasVisibleCharacters())
            {
                // The picker is only opened from the dialog's continue action; cancelling ends the
                // request with no callback.
                DialogUtils.ShowConfirmation(
                    Activity,

                    settings.PrePickUserMessageTitle,
                    settings.PrePickUserMessage,

                    okAction: new SSAction(settings.PrePickUserMessageContinueButtonText, a =>
                    {
                        // Clearing the message before calling again stops the dialog from showing
                        // a second time, but it also changes the caller's settings object.
                        settings.PrePickUserMessage = null;
                        RequestImageFromMediaPicker(onComplete, onDelete, settings);
                    }),

                    cancelAction: new SSAction(TXT.Cancel)
                );

                return;
            }

            List<string> types = new List<string>();

            // A delete option is offered only when settings are given and a delete action exists.
            if (settings != null && onDelete != null)
            {
                types.Add("delete");

                // The deletion callback clears itself after one call, so a later unrelated delete
                // does nothing.
                OnRequestMediaPickerImageDeletion = () =>
                {
                    onDelete?.Invoke();
                    OnRequestMediaPickerImageDeletion = null;
                };
            }

            // Always include when we don't specify settings
            if (settings == null)
            {
                // With no settings both library and camera are offered, and the picker title is
                // left as it was.
                types.AddMany(MediaPickerSource.Library.ToLowercaseString(), MediaPickerSource.Camera.ToLowercaseString());
            }
            else
            {
                // With settings, only the listed sources are offered, in their listed order, as
                // lowercase strings.
                settings.PickerSources.ForEach(x => types.Add(x.ToLowercaseString()));
                _mediaPickerTitle = settings.PickerTitle;
            }

            // Like the deletion callback, this clears itself after one image, so each request gets
            // at most one completion.
            OnRequestedMediaPickerImage = (image) =>
            {
                onComplete?.Invoke(image);
                OnRequestedMediaPickerImage = null;
            };

            RequestImageDataFromMediaPicker(types.ToArray());
        }

        #endregion
    }
}
