/*
 * Drives the selector (multi-select) mode of the list on the current page. Each public method
 * resolves the active fragment and view model afresh, and list-wide calls act on FlatListItems
 * when set, otherwise on the flattened SectionedListItems. Selected ids live in the view model's
 * SelectedSelectorItemIdList, apart from each item's IsSelected flag, so both are updated
 * together. Showing selectors dims and disables the ordinary floating menu items, shows the sub
 * menu, can disable swipe-to-refresh and posts false on UpdateListRefreshVisibility; hiding does
 * the reverse and also clears the selection.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public static class SelectorUtils
{
    #region Utility methods

    /// <summary>
    /// Picks the fragment whose view model holds the list. In FlexibleController mode the pager's
    /// current child wins if it is a FragmentBase with a view model; otherwise the page itself is
    /// used if it has one. Example: a controller page whose child lacks a view model falls back to
    /// the page; if neither has one, the result is null.
    /// </summary>
    private static FragmentBase GetFragmentBase()
    {
        if(App.CurrentPageFragment != null)
        {
            var currentPage = App.CurrentPageFragment;
            var isControllerMode = currentPage.Mode == PageMode.FlexibleController;
            if(isControllerMode)
            {
                var pagerController = currentPage.GetPagerController();
                if(pagerController != null)
                {
                    if(pagerController.CurrentFragment is FragmentBase currentPageFragment && currentPageFragment.BaseViewModel != null)
                        return currentPageFragment;
                }
            }

            if(currentPage.BaseViewModel != null)
                return currentPage;
        }

        return null;
    }

    private static ViewModelBase GetViewModel()
    {
        var fragmentBase = GetFragmentBase();
        return fragmentBase?.BaseViewModel;
    }

    #endregion

    /// <summary>
    /// FlatListItems takes precedence: when it is non-null the sectioned list is never checked,
    /// even if no flat item has a selector.
    /// </summary>
    public static bool HasSelectors()
    {
        var vm = GetViewModel();

        if(vm?.FlatListItems != null)
            return vm.FlatListItems.Exists(x => x.ListSelector != null);

        if(vm?.SectionedListItems != null)
            return vm.SectionedListItems.Flatten().Exists(x => x.ListSelector != null);

        return false;
    }

    public static bool IsSelectorsVisible()
    {
        var vm = GetViewModel();
        return vm is { IsSelectorVisible: true };
    }

    /// <summary>
    /// UpdateVisibility must run before the flag flips, because its toggle branch reads
    /// IsSelectorsVisible to choose a direction. With no list at all the flag still flips, but
    /// nothing is shown or hidden.
    /// </summary>
    public static void ChangeSelectorsVisibility()
    {
        var vm = GetViewModel();
        if(vm != null)
        {
            if(vm.FlatListItems != null)
                UpdateVisibility(vm.FlatListItems);
            else if(vm.SectionedListItems != null)
                UpdateVisibility(vm.SectionedListItems.Flatten());

            vm.IsSelectorVisible = !vm.IsSelectorVisible;
            UpdateListRefreshEnabled(vm);
        }
    }

    /// <summary>
    /// Forces the given state instead of toggling, so calling it twice with true leaves the
    /// selectors shown.
    /// </summary>
    public static void SetSelectorsVisibility(bool setVisible)
    {
        var vm = GetViewModel();
        if(vm != null)
        {
            if(vm.FlatListItems != null)
                UpdateVisibility(vm.FlatListItems, setVisible);
            else if(vm.SectionedListItems != null)
                UpdateVisibility(vm.SectionedListItems.Flatten(), setVisible);

            vm.IsSelectorVisible = setVisible;
            UpdateListRefreshEnabled(vm);
        }
    }

    /// <summary>
    /// A null setVisible means toggle from the current flag. The toggle branch passes an explicit
    /// bool to UpdateFloatingMenu because the flag has not flipped yet; a null there would reread
    /// the old state and set the menus the wrong way.
    /// </summary>
    private static void UpdateVisibility(List<ListItemModel> list, bool? setVisible = null)
    {
        if(setVisible.IsTrue())
        {
            UpdateFloatingMenu(setVisible);
            list?.ForEach(item => item.ListSelector?.Show());

            MessageBus.Current.SendMessage(false, "UpdateListRefreshVisibility");
        }
        else if(setVisible.IsFalse())
        {
            // Hiding clears the selected ids before the menus are restored, so no hidden selection
            // survives.
            EmptyListItemsSelected();
            UpdateFloatingMenu(setVisible);
            list?.ForEach(item => item.ListSelector?.Hide());

            MessageBus.Current.SendMessage(true, "UpdateListRefreshVisibility");
        }
        else
        {
            if(IsSelectorsVisible())
            {
                EmptyListItemsSelected();
                UpdateFloatingMenu(false);
                list?.ForEach(item => item.ListSelector?.Hide());

                MessageBus.Current.SendMessage(true, "UpdateListRefreshVisibility");
            }
            else
            {
                UpdateFloatingMenu(true);
                list?.ForEach(item => item.ListSelector?.Show());

                MessageBus.Current.SendMessage(false, "UpdateListRefreshVisibility");
            }
        }

        // Updates bottom menus, ignore if not necessary
        var vm = GetViewModel();
        // Setting UpdateFloatingMenu to true and straight back to null pulses the flag for
        // observers of the view model and leaves it null between calls.
        if(vm != null)
        {
            vm.UpdateFloatingMenu = true;
            vm.UpdateFloatingMenu = null; // Reset
        }
    }

    /// <summary>
    /// Only lists with a ListRefresh have their pull gesture changed, and pulling is disabled while
    /// selectors are visible. It uses the page fragment rather than the pager child that
    /// GetFragmentBase may return, and it skips layouts that are not SSSwipeRefreshLayout.
    /// </summary>
    private static void UpdateListRefreshEnabled(ViewModelBase vm)
    {
        if(vm.ListRefresh != null)
        {
            var fragmentBase = App.CurrentPageFragment;
            if(fragmentBase != null)
            {
                var swipeRefreshLayout = fragmentBase.SwipeRefreshControl as AlreTor.BLL.CurrentPlatform.Views.SSSwipeRefreshLayout;
                swipeRefreshLayout?.SetPullEnabled(!vm.IsSelectorVisible);
            }
        }
    }

    /// <summary>
    /// Requires listItem.ListSelector to be non-null. The id list is updated before the item's
    /// flag, and the floating menu pulse follows.
    /// </summary>
    public static void ListItemSelected(ListItemModel listItem, bool isSelected)
    {
        if(isSelected)
            SetListItemSelected(listItem.ListSelector.ItemId);
        else
            RemoveListItemSelected(listItem.ListSelector.ItemId);

        listItem.ListSelector.IsSelected = isSelected;

        // Updates bottom menus, ignore if not necessary
        var vm = GetViewModel();
        if(vm != null)
        {
            vm.UpdateFloatingMenu = true;
            vm.UpdateFloatingMenu = null; // Reset
        }
    }

    /// <summary>
    /// Adds the id only once, so repeated selection keeps a single entry; nothing is added without
    /// a view model.
    /// </summary>
    private static void SetListItemSelected(int id)
    {
        var vm = GetViewModel();
        if(vm != null && !vm.SelectedSelectorItemIdList.Contains(id))
            vm.SelectedSelectorItemIdList.Add(id);

        Log();
    }

    private static void RemoveListItemSelected(int id)
    {
        var vm = GetViewModel();
        if(vm != null && vm.SelectedSelectorItemIdList.Contains(id))
            vm.SelectedSelectorItemIdList.Remove(id);

        Log();
    }

    /// <summary>
    /// Replaces the list with a new empty one rather than clearing it, so any reference taken to
    /// the old list keeps its ids.
    /// </summary>
    public static void EmptyListItemsSelected()
    {
        var vm = GetViewModel();
        if(vm != null)
            vm.SelectedSelectorItemIdList = [];

        Log();
    }

    /// <summary>
    /// Marks each item that has a selector and records its id, skipping items without one. Each id
    /// add resolves the view model again, and the menu pulse fires once at the end.
    /// </summary>
    public static void SelectAllListItems()
    {
        var vm = GetViewModel();
        if(vm != null)
        {
            if(vm.FlatListItems != null)
            {
                vm.FlatListItems.ForEach(x =>
                {
                    if(x.ListSelector != null)
                    {
                        x.ListSelector.IsSelected = true;
                        SetListItemSelected(x.ListSelector.ItemId);
                    }
                });
            }
            else if(vm.SectionedListItems != null)
            {
                vm.SectionedListItems.Flatten().ForEach(x =>
                {
                    if(x.ListSelector != null)
                    {
                        x.ListSelector.IsSelected = true;
                        SetListItemSelected(x.ListSelector.ItemId);
                    }
                });
            }

            // Updates bottom menus, ignore if not necessary
            vm.UpdateFloatingMenu = true;
            vm.UpdateFloatingMenu = null; // Reset
        }
    }

    /// <summary>
    /// Clears each item's flag first and then the id list, so both records of the selection end up
    /// empty.
    /// </summary>
    public static void DeselectAllListItems()
    {
        var vm = GetViewModel();
        if(vm != null)
        {
            if(vm.FlatListItems != null)
                vm.FlatListItems.ForEach(x => { if(x.ListSelector != null) x.ListSelector.IsSelected = false; });

            else if(vm.SectionedListItems != null)
                vm.SectionedListItems.Flatten().ForEach(x => { if(x.ListSelector != null) x.ListSelector.IsSelected = false; });

            EmptyListItemsSelected();

            // Updates bottom menus, ignore if not necessary
            vm.UpdateFloatingMenu = true;
            vm.UpdateFloatingMenu = null; // Reset
        }
    }

    /// <summary>
    /// Ordinary items (not the selector activator) follow activateSelector: true dims them to 0.2
    /// alpha and disables them, false restores 1.0 and enables them, and null decides from the
    /// current visibility flag.
    /// </summary>
    private static void UpdateFloatingMenu(bool? activateSelector = null)
    {
        var fragmentBase = GetFragmentBase();
        if(fragmentBase != null)
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            fragmentBase.FloatingMenuItems?.ForEach(item =>
            {
                if(!item.IsListSelectorActivator)
                {
                    if(activateSelector.IsFalse())
                    {
                        item.SetItemAlpha(1.0f);
                        item.SetEnabled(true);
                    }
                    else if(activateSelector.IsTrue())
                    {
                        item.SetItemAlpha(0.2f);
                        item.SetEnabled(false);
                    }
                    else
                    {
                        if(IsSelectorsVisible())
                        {
                            item.SetItemAlpha(0.2f);
                            item.SetEnabled(false);
                        }
                        else
                        {
                            item.SetItemAlpha(1.0f);
                            item.SetEnabled(true);
                        }
                    }
                }
            });

            // The sub menu is handled only when it has items. It is brought to the front before
            // showing so it draws above sibling views.
            if(fragmentBase.FloatingSubMenuItems.NotNullAndAny())
            {
                if(activateSelector.IsFalse())
                {
                    fragmentBase.FloatingSubMenu?.Hide(animated: true);
                }
                else if(activateSelector.IsTrue())
                {
                    fragmentBase.FloatingSubMenu?.BringToFront();
                    fragmentBase.FloatingSubMenu?.Show(animated: true);
                }
                else
                {
                    if(IsSelectorsVisible())
                    {
                        fragmentBase.FloatingSubMenu?.BringToFront();
                        fragmentBase.FloatingSubMenu?.Show(animated: true);
                    }
                    else
                    {
                        fragmentBase.FloatingSubMenu?.Hide(animated: true);
                    }
                }
            }

            // Pulses ItemModelsChanged on the floating menu's view model, true then null, after
            // the item states are set.
            var fabMenu = fragmentBase.FindFloatingMenu();
            if(fabMenu != null)
            {
                fabMenu.ViewModel.ItemModelsChanged = true;
                fabMenu.ViewModel.ItemModelsChanged = null;
            }
        }
    }

    /// <summary>
    /// Only items with a selector count. With a view model but no selectable items the result is
    /// true; with no view model it is false. Example: selectable ids 1, 2 and 3 with {1, 2}
    /// selected gives false.
    /// </summary>
    public static bool IsAllItemsSelected()
    {
        var vm = GetViewModel();
        if(vm != null)
        {
            var allSelected = true;
            var list = new List<ListItemModel>();
            if(vm.FlatListItems != null)
                list = vm.FlatListItems;
            else if(vm.SectionedListItems != null)
                list = vm.SectionedListItems.Flatten();

            list.Where(x => x.ListSelector != null).ForEach(item =>
            {
                if(!vm.SelectedSelectorItemIdList.Contains(item.ListSelector.ItemId))
                    allSelected = false;
            });

            return allSelected;
        }

        return false;
    }

    private static void Log()
    {
    }
}
