/*
 * Builds RecyclerViewExtended lists that use a FootballRecyclerViewAdapter and a linear layout
 * manager, and attaches them to parent views. The Create overloads share one setup: a transparent
 * background, Alpha 0, scroll-start forwarding and bottom padding from GetBottomInset. They differ
 * only in which caller callbacks they wire to the adapter's click, long-press and section-collapse
 * hooks. Each Add overload calls the matching Create, inserts the list into the parent by the
 * parent's layout type, and then calls FillLayout. Further helpers build a horizontal list that
 * snaps to items and reports the snapped index, choose and fill section header views for a list
 * item, and attach swipe handlers for both directions to a list's adapter.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppUI;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.SectionHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Geometry;
using System;
using System.Linq;
using Color = Android.Graphics.Color;
using ListSectionHeaderView = TALTENEX.Fodbold.Droid.AppUI.Controls.RecyclerViewSectionHeaderView;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    /// <summary>
    /// Holds no state of its own; the only outside values it reads are App, AppGlobal and
    /// DisplayHelper, and only when it computes the bottom inset.
    /// </summary>
    public static class RecyclerViewFactory
    {
        /* Normal view with item index callback */
        public static RecyclerViewExtended Create(Context context, Action<int> onRowIndexSelected, params UIFeature[] uiFeatures)
        {
            // Alpha 0 leaves the new list invisible until something sets its Alpha above 0.
            var recyclerView = new RecyclerViewExtended(context).With(x =>
            {
                x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
                x.Alpha = 0;
                // The adapter is looked up through Source each time the event fires, so this
                // handler works even though Source is only assigned further down.
                x.ScrollStarted += (s, e) =>
                {
                    (x.Source as FootballRecyclerViewAdapter)?.ScrollStarted?.Invoke();
                };
            });

            recyclerView.SetLayoutManager(new LinearLayoutManagerExtended(context));

            // The padding keeps the last rows clear of floating UI and the system navigation bar.
            // Clipping to padding is turned off whenever the padding is non-zero, so rows can
            // scroll under that area instead of being cut off at its edge.
            int bottomInset = GetBottomInset(uiFeatures);
            recyclerView.SetPadding(0, 0, 0, bottomInset);
            recyclerView.ClipToPadding = (bottomInset == 0);

            recyclerView.Source = new FootballRecyclerViewAdapter().With(x =>
            {
                x.ItemClick += (sender, position) =>
                {
                    // Passes the raw adapter position. Unlike the IndexPath overloads, this
                    // handler does not check UserInteractionEnabled.
                    onRowIndexSelected?.Invoke(position);
                };
            });
            return recyclerView;
        }

        /* Normal view with indexpath callback */
        public static RecyclerViewExtended Create(Context context, Action<IndexPath> onRowIndexPathSelected, params UIFeature[] uiFeatures)
        {
            var recyclerView = new RecyclerViewExtended(context).With(x =>
            {
                x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
                x.Alpha = 0;
                x.ScrollStarted += (s, e) =>
                {
                    (x.Source as FootballRecyclerViewAdapter)?.ScrollStarted?.Invoke();
                };
            });

            recyclerView.SetLayoutManager(new LinearLayoutManagerExtended(context));

            int bottomInset = GetBottomInset(uiFeatures);
            recyclerView.SetPadding(0, 0, 0, bottomInset );
            recyclerView.ClipToPadding = (bottomInset == 0);

            recyclerView.Source = new FootballRecyclerViewAdapter().With(x =>
            {
                x.ItemClick += (sender, position) =>
                {
                    // Clicks are ignored while the adapter has user interaction turned off.
                    if (x.UserInteractionEnabled)
                    {
                        // The item's own IndexPath is used when it has one. Otherwise a row-only
                        // path is built from the adapter position, so position 5 becomes
                        // IndexPath.FromRow(5).
                        var itemModel = ((FootballRecyclerViewAdapter)sender).Items[position];
                        onRowIndexPathSelected?.Invoke(itemModel.IndexPath ?? IndexPath.FromRow(position));
                    }
                };
            });
            return recyclerView;
        }

        /* Normal view with indexpath callback, and item long press */
        public static RecyclerViewExtended Create(Context context, Action<IndexPath> onRowIndexPathSelected, Action<IndexPath> onRowLongPressed, params UIFeature[] uiFeatures)
        {
            var recyclerView = new RecyclerViewExtended(context).With(x =>
            {
                x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
                x.Alpha = 0;
                x.ScrollStarted += (s, e) =>
                {
                    (x.Source as FootballRecyclerViewAdapter)?.ScrollStarted?.Invoke();
                };
            });

            recyclerView.SetLayoutManager(new LinearLayoutManagerExtended(context));

            int bottomInset = GetBottomInset(uiFeatures);
            recyclerView.SetPadding(0, 0, 0, bottomInset);
            recyclerView.ClipToPadding = (bottomInset == 0);

            recyclerView.Source = new FootballRecyclerViewAdapter().With(x =>
            {
                x.ItemClick += (sender, position) =>
                {
                    if (x.UserInteractionEnabled)
                    {
                        var itemModel = ((FootballRecyclerViewAdapter)sender).Items[position];
                        onRowIndexPathSelected?.Invoke(itemModel.IndexPath ?? IndexPath.FromRow(position));
                    }
                };
                // The long-press handler is subscribed only when a callback is given.
                if (onRowLongPressed != null)
                {
                    x.ItemLongPressed += (sender, position) =>
                    {
                        if (x.UserInteractionEnabled)
                        {
                            // Uses the same IndexPath fallback as clicks, so an item without an
                            // IndexPath at position 3 reports IndexPath.FromRow(3).
                            var itemModel = ((FootballRecyclerViewAdapter)sender).Items[position];
                            onRowLongPressed?.Invoke(itemModel.IndexPath ?? IndexPath.FromRow(position));
                        }
                    };
                }
            });
            return recyclerView;
        }

        /* Normal view with section header collapse toggle callback */
        public static RecyclerViewExtended Create(Context context, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled, params UIFeature[] uiFeatures)
        {
            var recyclerView = new RecyclerViewExtended(context).With(x =>
            {
                x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
                x.Alpha = 0;
                x.ScrollStarted += (s, e) =>
                {
                    (x.Source as FootballRecyclerViewAdapter)?.ScrollStarted?.Invoke();
                };
            });

            recyclerView.SetLayoutManager(new LinearLayoutManagerExtended(context));

            int bottomInset = GetBottomInset(uiFeatures);
            recyclerView.SetPadding(0, 0, 0, bottomInset);
            recyclerView.ClipToPadding = (bottomInset == 0);

            recyclerView.Source = new FootballRecyclerViewAdapter().With(x =>
            {
                x.ItemClick += (sender, position) =>
                {
                    if (x.UserInteractionEnabled)
                    {
                        var itemModel = ((FootballRecyclerViewAdapter)sender).Items[position];
                        onRowIndexPathSelected?.Invoke(itemModel.IndexPath ?? IndexPath.FromRow(position));
                    }
                };
                // This is an assignment, not an event subscription, so it replaces any collapse
                // handler already on the adapter. The section index is passed through unchanged.
                x.OnSectionHeaderCollapseToggled = (sectionIndex) =>
                {
                    onSectionHeaderCollapseToggled?.Invoke(sectionIndex);
                };
            });
            return recyclerView;
        }

        public static RecyclerViewExtended CreateHorizontalPeeking(Context context, Action<int> itemClick)
        {
            // Defaults to no peeking on either side and view holders that match the parent's
            // width.
            return CreateHorizontalPeeking(context, 0, 0, LP.MatchParent, itemClick);
        }

        /// <summary>
        /// peekLeft, peekRight and viewHolderWidth are handed to the adapter as given. indexChanged
        /// is optional, and without it no scroll listener is added.
        /// </summary>
        public static RecyclerViewExtended CreateHorizontalPeeking(Context context, int peekLeft, int peekRight, int viewHolderWidth, Action<int> itemClick, Action<int> indexChanged = null)
        {
            var recyclerView = new RecyclerViewExtended(context).With(x =>
            {
                x.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
                x.Alpha = 0;
                x.ScrollStarted += (s, e) =>
                {
                    (x.Source as FootballRecyclerViewAdapter)?.ScrollStarted?.Invoke();
                };
            } );
            // Lays items out horizontally, not reversed, so index 0 sits at the start edge.
            var linearLayoutManager = new LinearLayoutManagerExtended(context, LinearLayoutManager.Horizontal, false);
            recyclerView.SetLayoutManager(linearLayoutManager);
            recyclerView.Source = new FootballRecyclerViewAdapter().With(x =>
            {
                x.PeekingRight = peekRight;
                x.PeekingLeft = peekLeft;
                x.ViewHolderWidth = viewHolderWidth;
                x.ItemClick += (sender, position) =>
                {
                    itemClick?.Invoke(position);
                };
            });
            // Tells RecyclerView that the list's own size does not depend on the adapter's
            // contents.
            recyclerView.HasFixedSize = true;
            var snapHelper = new StartSnapHelper();
            // The snap helper is attached after the adapter and layout manager are set, so it
            // works on the final configuration.
            snapHelper.AttachToRecyclerView(recyclerView);
            if (indexChanged != null)
            {
                recyclerView.Scrolled += (s, e) =>
                {
                    // A negative snap position means there is no item to snap to and is ignored.
                    // The callback fires only when the index differs from the one stored on the
                    // snap helper. For example, scrolling from item 0 to item 1 reports 1 once,
                    // and further scroll events while 1 stays snapped report nothing.
                    int index = snapHelper.GetSnapPosition(recyclerView.GetLayoutManager());
                    if (index >= 0 && index != snapHelper.CurrentIndex)
                    {
                        snapHelper.CurrentIndex = index;
                        indexChanged?.Invoke(index);
                    }
                };
            }
            return recyclerView;
        }

        #region Private

        /// <summary>
        /// Returns the padding in the same units as AppGlobal.FloatingMenuBottomInset and the
        /// navigation bar height, which are added together here.
        /// </summary>
        private static int GetBottomInset(UIFeature[] uiFeatures)
        {
            int bottomInset = 0;

            if (uiFeatures != null)
            {
                // Any one of the three floating features, or App.IsFloatingMenuOnCurrentPage, adds
                // a single FloatingMenuBottomInset; several features do not stack. The App check
                // is reached only when the array is not null. With params, an empty array is
                // passed when no features are given, but an explicit null skips the check.
                bottomInset = uiFeatures.Contains(UIFeature.FloatingMenu) || uiFeatures.Contains(UIFeature.NestedFloatingMenu) || uiFeatures.Contains(UIFeature.FloatingArea) || App.IsFloatingMenuOnCurrentPage
                            ? AppGlobal.FloatingMenuBottomInset : 0;

                if (uiFeatures.Contains(UIFeature.FloatingCommentComposer))
                {
                    // The comment composer's height is added on top of any floating-menu inset.
                    bottomInset += AppUI.CommentStream.CommentStreamNewFloatingInputView.TotalBaseHeight;
                }
            }

            // The navigation bar height is always added, even when uiFeatures is null. For
            // example, FloatingMenu plus FloatingCommentComposer gives FloatingMenuBottomInset +
            // TotalBaseHeight + the navigation bar height.
            return bottomInset + DisplayHelper.SharedInstance.SystemNavigationBarHeight;
        }

        /* Convenience methods */

        public static RecyclerViewExtended Add(ViewGroup to, params UIFeature[] uiFeatures)
        {
            // The cast selects the IndexPath overload; a bare null would match both the
            // Action<int> and the Action<IndexPath> overloads.
            return Add(to, (Action<IndexPath>)null, uiFeatures);
        }

        public static RecyclerViewExtended Add(ViewGroup to, Action<int> onRowIndexSelected, params UIFeature[] uiFeatures)
        {
            var recyclerView = RecyclerViewFactory.Create(to.Context, onRowIndexSelected, uiFeatures);
            // SSConstraintLayout parents receive the list through AddViewWithId, and every other
            // parent goes through AddToNonConstraintLayout.
            var constraintLayout = to as SSConstraintLayout;
            if (constraintLayout != null)
            {
                constraintLayout.AddViewWithId(recyclerView);
            }
            else
            {
                AddToNonConstraintLayout(recyclerView, to);
            }
            // FillLayout is called only after the list has been added to its parent.
            recyclerView.FillLayout();
            return recyclerView;
        }

        public static RecyclerViewExtended Add(ViewGroup to, Action<IndexPath> onRowIndexPathSelected, params UIFeature[] uiFeatures)
        {
            // Same insertion path as the int overload, but clicks report an IndexPath and respect
            // UserInteractionEnabled.
            var recyclerView = RecyclerViewFactory.Create(to.Context, onRowIndexPathSelected, uiFeatures);
            var constraintLayout = to as SSConstraintLayout;
            if (constraintLayout != null)
            {
                constraintLayout.AddViewWithId(recyclerView);
            }
            else
            {
                AddToNonConstraintLayout(recyclerView, to);
            }
            recyclerView.FillLayout();
            return recyclerView;
        }

        public static RecyclerViewExtended Add(ViewGroup to, Action<IndexPath> onRowIndexPathSelected, Action<IndexPath> onRowLongPressed, params UIFeature[] uiFeatures)
        {
            // Long presses are wired only if onRowLongPressed is not null; see the matching
            // Create.
            var recyclerView = RecyclerViewFactory.Create(to.Context, onRowIndexPathSelected, onRowLongPressed, uiFeatures);
            var constraintLayout = to as SSConstraintLayout;
            if (constraintLayout != null)
            {
                constraintLayout.AddViewWithId(recyclerView);
            }
            else
            {
                AddToNonConstraintLayout(recyclerView, to);
            }
            recyclerView.FillLayout();
            return recyclerView;
        }

        public static RecyclerViewExtended Add(ViewGroup to, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled, params UIFeature[] uiFeatures)
        {
            // The collapse callback reaches the adapter's OnSectionHeaderCollapseToggled through
            // the matching Create.
            var recyclerView = RecyclerViewFactory.Create(to.Context, onRowIndexPathSelected, onSectionHeaderCollapseToggled, uiFeatures);
            var constraintLayout = to as SSConstraintLayout;
            if (constraintLayout != null)
            {
                constraintLayout.AddViewWithId(recyclerView);
            }
            else
            {
                AddToNonConstraintLayout(recyclerView, to);
            }
            recyclerView.FillLayout();
            return recyclerView;
        }

        /// <summary>
        /// Same as the plain Add, except the list is laid out below the given view with space as
        /// its top margin.
        /// </summary>
        public static RecyclerViewExtended Add(ViewGroup to, ViewGroup below, int space, Action<int> onRowIndexSelected, params UIFeature[] uiFeatures)
        {
            var recyclerView = RecyclerViewFactory.Create(to.Context, onRowIndexSelected, uiFeatures);
            var constraintLayout = to as SSConstraintLayout;
            if (constraintLayout != null)
            {
                constraintLayout.AddViewWithId(recyclerView);
            }
            else
            {
                AddToNonConstraintLayout(recyclerView, to);
            }
            // The margin puts space only above the list; the left, right and bottom margins stay
            // 0.
            recyclerView.FillLayout(below, new Margins(0, space, 0, 0), true);
            return recyclerView;
        }

        public static RecyclerViewExtended Add(ViewGroup to, ViewGroup below, int space, (Color Color, bool FullHeight)? background, Action<int> onRowIndexSelected, params UIFeature[] uiFeatures)
        {
            var recyclerView = RecyclerViewFactory.Create(to.Context, onRowIndexSelected, uiFeatures);
            // A null background leaves the list transparent, as Create set it.
            if (background != null)
            {
                // For FullHeight, a separate colored FrameLayout is added and laid out below the
                // same anchor with the same top margin. It is added before the list, so the list
                // is the later child.
                if (background.Value.FullHeight)
                {
                    var box = new FrameLayout(to.Context);
                    box.SetBackgroundColor(background.Value.Color);
                    to.Add(box);
                    box.FillLayout(below!, new Margins(0, space, 0, 0), false);
                }
                else
                {
                    // Otherwise only the list's own background is colored, replacing the
                    // transparent color set in Create.
                    recyclerView.SetBackgroundColor(background.Value.Color);
                }
            }
            var constraintLayout = to as SSConstraintLayout;
            if (constraintLayout != null)
            {
                constraintLayout.AddViewWithId(recyclerView);
            }
            else
            {
                AddToNonConstraintLayout(recyclerView, to);
            }
            // The list and any background box share the same anchor and top margin, so their top
            // edges line up.
            recyclerView.FillLayout(below, new Margins(0, space, 0, 0), true);
            return recyclerView;
        }

        public static RecyclerViewExtended Add(ViewGroup to, ViewGroup below, int space, Action<IndexPath> onRowIndexPathSelected, params UIFeature[] uiFeatures)
        {
            var recyclerView = RecyclerViewFactory.Create(to.Context, onRowIndexPathSelected, uiFeatures);
            var constraintLayout = to as SSConstraintLayout;
            if (constraintLayout != null)
            {
                constraintLayout.AddViewWithId(recyclerView);
            }
            else
            {
                AddToNonConstraintLayout(recyclerView, to);
            }
            recyclerView.FillLayout(below, new Margins(0, space, 0, 0), true);
            return recyclerView;
        }

        private static void AddToNonConstraintLayout(RecyclerViewExtended control, ViewGroup to)
        {
            // RelativeLayout parents take a path that also assigns the list an Id.
            var relativeLayout = to as RelativeLayout;
            if (relativeLayout != null)
            {
                AddToRelativeLayout(control, relativeLayout);
                return;
            }

            // Default
            to.AddView(control);
        }

        private static void AddToRelativeLayout(RecyclerViewExtended control, RelativeLayout to)
        {
            // An Id is assigned only when the list's Context is a FragmentHostActivity, drawing
            // from that activity's NextControlId. RelativeLayout rules refer to siblings by Id.
            if (control.Context is FragmentHostActivity activity)
            {
                control.Id = activity.NextControlId();
            }
            to.AddView(control);
        }

        #endregion

        #region Section Header Logic

        /// <summary>
        /// Checks run in a fixed order: a PoolPositionSectionHeaderConfiguration first, then any
        /// other configuration, then a bare Section. Null is returned when the item has neither a
        /// configuration nor a section.
        /// </summary>
        public static ViewGroup CreateSectionHeaderView(Context context, ListItemModel item, Action<int> sectionHeaderCollapseToggled = null)
        {
            if (item.SectionHeaderConfiguration is PoolPositionSectionHeaderConfiguration poolPositionsectionHeaderConfiguration)
            {
                var view = new PoolPositionRecyclerViewSectionHeaderView(context, poolPositionsectionHeaderConfiguration!);
                // Pool position headers get index -1 and no icon, and take their title from the
                // configuration.
                UpdateSectionHeaderView(view, -1, poolPositionsectionHeaderConfiguration.Title, null, item, sectionHeaderCollapseToggled);
                return view;
            }
            else if (item.SectionHeaderConfiguration != null)
            {
                var view = new ListSectionHeaderView(context, item.SectionHeaderConfiguration);

                // Only the update is guarded. If it throws, the exception is written to the
                // console and the partly updated view is still returned.
                try
                {
                    if (item.Section is not null)
                    {
                        UpdateSectionHeaderView(view, item.Section.Index, item.Section.Title, item.Section.IconResource, item, sectionHeaderCollapseToggled);
                    }
                    else if (item.SectionHeaderConfiguration.Title.HasVisibleCharacters())
                    {
                        UpdateSectionHeaderView(view, -1, item.SectionHeaderConfiguration.Title, null, item, sectionHeaderCollapseToggled);
                    }
                }
                catch (Exception ex)
                {
                    ex.WriteToConsole();
                }
                return view;
            }
            else if (item.Section != null)
            {
                // The default configuration is stored back on the item, so a later call for the
                // same item takes the second branch instead of this one.
                item.SectionHeaderConfiguration ??= new ListSectionHeaderConfiguration(item.Section.Title);
                var view = new ListSectionHeaderView(context, item.SectionHeaderConfiguration);
                UpdateSectionHeaderView(view, item.Section.Index, item.Section.Title, item.Section.IconResource, item, sectionHeaderCollapseToggled);
                return view;
            }
            // Reached only when the item has neither a SectionHeaderConfiguration nor a Section.
            return null;
        }

        public static void UpdateSectionHeaderView(RecyclerViewSectionHeaderView headerView, int index, string title, string iconImageResourceName, ListItemModel item, Action<int> sectionHeaderCollapseToggled = null)
        {
            headerView.Index = index;
            headerView.Title = title;
            headerView.IconImageResource = iconImageResourceName;
            // The caller's callback is wrapped, so the header always gets a non-null handler even
            // when sectionHeaderCollapseToggled is null.
            headerView.OnSectionHeaderCollapseToggled = (a) =>
            {
                sectionHeaderCollapseToggled?.Invoke(a);
            };
            // Accessories are updated last, after index, title and icon are set, using the item's
            // section (which may be null) and configuration.
            headerView.UpdateSectionHeaderAccessoriesIfNeeded(item.Section, item.SectionHeaderConfiguration);
        }
        #endregion

        public static void ConnectContextualActionDelegate(RecyclerView recyclerView, ListContextualActionDelegate @delegate, ViewModelBase baseviewmodel)
        {
            // A null list is ignored and nothing is attached.
            if (recyclerView == null)
            {
                return;
            }

            ((recyclerView.GetAdapter() as FootballRecyclerViewAdapter)!).ContextualActionDelegate = @delegate;

            /* Setup context action for swiping in direction 'Start' 
             ***************************************************************/
            var simpleListLeadingActionSwipeController = new ContextualLeadingSwipeCallback(recyclerView.Context, recyclerView, (recyclerView.GetAdapter() as FootballRecyclerViewAdapter)!);
            // Each direction gets its own callback and its own ItemTouchHelper, both working on
            // the same adapter, whose ContextualActionDelegate has already been set. Calling this
            // method again on the same list adds another pair of helpers instead of replacing the
            // existing ones.
            simpleListLeadingActionSwipeController.SetItemViewSwipeEnabled(true);
            var itemTouchhelperLeadingActionSwipe = new ItemTouchHelper(simpleListLeadingActionSwipeController);
            itemTouchhelperLeadingActionSwipe.AttachToRecyclerView(recyclerView);

            /* Setup context action for swiping in direction 'End' 
             ***************************************************************/
            var simpleListTrailingActionSwipeController = new ContextualTrailingSwipeCallback(recyclerView.Context, recyclerView, (recyclerView.GetAdapter() as FootballRecyclerViewAdapter)!);
            // Mirrors the leading setup for swipes toward the end edge.
            simpleListTrailingActionSwipeController.SetItemViewSwipeEnabled(true);
            var itemTouchhelperTrailingActionSwipe = new ItemTouchHelper(simpleListTrailingActionSwipeController);
            itemTouchhelperTrailingActionSwipe.AttachToRecyclerView(recyclerView);
        }
    }
}
