/*
 * Shows archived messages as a list inside the message center pager, and lets the user select
 * several of them to delete or unarchive. The constructor builds the view model from this page's
 * mode and UI features. On load, the list is created so that row taps and long presses are stored
 * as index paths on the view model. A single floating button toggles selector mode. A sub-menu
 * offers select all or none, delete, unarchive and close. UpdateFloatingMenu keeps the sub-menu's
 * icons, actions and enabled states in step with the current selection.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.MessageCenter;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;

using ReactiveUI;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;

using static System.Reactive.Linq.Observable;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter;


public class MessageCenterArchiveFragment : FragmentBase, IViewFor<MessageCenterArchiveViewModel>
{
    #region IViewFor
    /// <summary>
    /// Typed view of BaseViewModel. A null base value passes through the cast, but a base value of
    /// another view model type throws InvalidCastException.
    /// </summary>
    public new MessageCenterArchiveViewModel ViewModel { get => (MessageCenterArchiveViewModel)BaseViewModel; set => BaseViewModel = value; }
    object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (MessageCenterArchiveViewModel)value; }

    #endregion IViewFor

    #region Constructors

    public MessageCenterArchiveFragment()
    {
        // PagerChild matches how this page is used: MessageCenterFragment's pager creates it as
        // page index 2.
        Mode = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        AddUIFeatures(UIFeature.SectionedListView, UIFeature.NestedFloatingMenu);
        // Created after Mode and AddUIFeatures, so the view model receives the mode and feature
        // set just assigned.
        ViewModel = new()
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures,
        };
    }

    #endregion Constructors


    #region Lifecycle

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        InitView();
        SetupRX();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();
        // The null-conditional call means closing a page without a view model does nothing here.
        ViewModel?.CleanUp();
    }

    #endregion Lifecycle


    #region View

    private void InitView()
    {
        // The floating menu is built only on the first load. InitFloatingMenu can return without
        // creating it when no host container exists, hence the null-conditional Hide.
        if (FloatingMenu == null)
        {
            InitFloatingMenu();
            FloatingMenu?.Hide(false);
        }

        // The callbacks only record index paths on the view model; nothing here opens or selects a
        // message directly.
        RecyclerView = RecyclerViewFactory.Add(
            SafeView,
            onRowIndexPathSelected: (ip) => { ViewModel.SelectedListIndexPath = ip; },
            onRowLongPressed: (ip) => { ViewModel.LongPressedListIndexPath = ip; },
            UIFeatures);
    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        // While selectors are shown, taps don't open messages; selection is handled by
        // SelectorUtils instead.
        if (SelectorUtils.IsSelectorsVisible()) return;

        if (listItem.Data is MessageModel message)
        {
            // The message opens with the Archived box. The value returned by Push is discarded.
            _ = new MessageCenterMessageFragment(message, MessageCenterBox.Archived).Push();
        }
        else if (listItem.IsFetchForwardItem)
        {
            // A fetch-forward row moves the list refresh forward. Rows that are neither a message
            // nor a fetch-forward item are ignored.
            ViewModel.ListRefresh.Forward();
        }
    }

    protected override void OnListItemLongPressed(ListItemModel listItem)
    {
        if (SelectorUtils.IsSelectorsVisible()) { return; }

        // A long press on a message enters selector mode and preselects that row. Long presses on
        // other rows, or while selectors are already visible, do nothing.
        if (listItem.Data is MessageModel)
        {
            SelectorUtils.SetSelectorsVisibility(true);
            SelectorUtils.ListItemSelected(listItem, true);
        }
    }

    #endregion View

    #region FloatingMenu

    protected override void InitFloatingMenu()
    {
        // Runs at most once per fragment. It needs the current page's FloatingMenuContainer
        // because the menu is added there, not to this fragment's own view.
        if (FloatingMenu != null || App.CurrentPageFragment == null || App.CurrentPageFragment.FloatingMenuContainer == null) return;

        FloatingMenu = FloatingMenuFactory.Create(App.CurrentPageFragment.FloatingMenuContainer.Context);
        FloatingMenu.BarBackgroundColor = ColorInfo.Transparent;
        FloatingMenu.ItemBackgroundColor = StyleManager.AppColor.CtaRed.ColorInfo;
        FloatingMenu.ItemSize = SSMenuControl.FloatingMenuAdjustedItemSize;
        FloatingMenu.Spacing = SSMenuControl.FloatingMenuAdjustedItemSpacing;
        FloatingMenu.ItemShape = Shape2D.Circle;
        FloatingMenu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Wrap;
        FloatingMenu.ViewModel.ViewTitle = "FloatingMenu";

        App.CurrentPageFragment.FloatingMenuContainer.AddView(FloatingMenu);

        var fmc_LayoutParams =
            (FrameLayout.LayoutParams)App.CurrentPageFragment.FloatingMenuContainer.LayoutParameters;
        // The shared container's height is set to 113 converted through Px(); the sub-menu added
        // later lives in the same container.
        fmc_LayoutParams.Height = 113.Px();
        App.CurrentPageFragment.FloatingMenuContainer.LayoutParameters = fmc_LayoutParams;

        FloatingMenu.SetFrameLayoutParameters(LP.WrapContent, LP.WrapContent, GravityFlags.Right | GravityFlags.Bottom);
        FloatingMenu.FloatingMenuGravity = GravityFlags.Right;

        // Icons take 40% of the item size.
        FloatingMenuIconSize = FloatingMenu.ItemSize.Percent(40);

        // The single main button only toggles selector visibility. Delete, unarchive and the other
        // actions live in the sub-menu.
        FloatingMenuItems = new()
         {
             new SSMenuControlItemModel()
                 .SetListSelectorActivator()
                 .SetIcon(new ImageReference("MO_ListEdit", ImageReference.ReferenceType.EmbeddedResource))
                 .SetIconSize(FloatingMenuIconSize)
                 .SetBorderWidth(2)
                 .SetItemClicked((model) => SelectorUtils.ChangeSelectorsVisibility())
         };

        FloatingMenuItems.ForEach(x => FloatingMenu.AddItem(x));
        // Build runs with animation off so the initial layout appears without animating, then
        // animation is switched back on for later changes.
        FloatingMenu.AnimateChangesEnabled = false;
        FloatingMenu.Build();
        FloatingMenu.AnimateChangesEnabled = true;
        FloatingMenu.Hide(false);
        SetFloatingMenuHorizontalGravity(FloatingMenu.FloatingMenuGravity);
        // The parent MessageCenterFragment listens for this event to finish floating-menu switch
        // settings for this child.
        RaiseFloatingMenuInitialized();

        InitFloatingSubMenu();
    }

    protected override void InitFloatingSubMenu()
    {
        if (FloatingSubMenu != null || App.CurrentPageFragment == null || App.CurrentPageFragment.FloatingMenuContainer == null) return;

        FloatingSubMenu = FloatingMenuFactory.Create(App.CurrentPageFragment.FloatingMenuContainer.Context);
        // The sub-menu starts fully transparent.
        FloatingSubMenu.Alpha = 0;
        FloatingSubMenu.BarBackgroundColor = StyleManager.AppColor.Gray.ColorInfo;
        FloatingSubMenu.ItemBackgroundColor = StyleManager.AppColor.Gray.ColorInfo;
        FloatingSubMenu.ItemSize = 40.Px();
        FloatingSubMenu.Spacing = 10.Px();
        FloatingSubMenu.ItemShape = Shape2D.Circle;
        FloatingSubMenu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Wrap;
        FloatingSubMenu.BarCornerRadius = 25.Px();
        FloatingSubMenu.SetPadding(5.Px(), 5.Px(), 5.Px(), 5.Px());

        App.CurrentPageFragment.FloatingMenuContainer.AddView(FloatingSubMenu);
        FloatingSubMenu.SetFrameLayoutParameters(LP.WrapContent, LP.WrapContent, GravityFlags.Top | GravityFlags.Right);

        FloatingSubMenu.AnimateChangesEnabled = false;
        FloatingSubMenu.Build();

        FloatingSubMenuIconSize = FloatingSubMenu.ItemSize.Percent(60);

        // The string identifiers are matched in UpdateFloatingSubMenuButtons, so renaming one here
        // requires the same change there. Delete and Archive start disabled at alpha 0.2 because
        // nothing is selected yet. Archive passes false to UpdateMessageListArchived, which
        // matches its unarchive icon.
        FloatingSubMenuItems = new()
         {
             new SSMenuControlItemModel()
             .SetIdentifier("SelectAllOrNone")
             .SetIcon(new ImageReference("ic_select_all_48pt", ImageReference.ReferenceType.EmbeddedResource))
             .SetIconSize(FloatingSubMenuIconSize)
             .SetIconTintColor(StyleManager.AppColor.White.ColorInfo)
             .SetBorderWidth(0)
             .SetItemClicked((_) => SelectorUtils.SelectAllListItems()),

             new SSMenuControlItemModel()
             .SetIdentifier("Delete")
             .SetIcon(new ImageReference("ic_delete_48pt", ImageReference.ReferenceType.EmbeddedResource))
             .SetIconSize(FloatingSubMenuIconSize)
             .SetIconTintColor(StyleManager.AppColor.White.ColorInfo)
             .SetBorderWidth(0)
             .SetEnabled(false)
             .SetItemAlpha(0.2f)
             .SetItemClicked((_) => ViewModel.UpdateMessageListDelete.Execute().Subscribe()),

             new SSMenuControlItemModel()
             .SetIdentifier("Archive")
             .SetIcon(new ImageReference("ic_unarchive_48pt", ImageReference.ReferenceType.EmbeddedResource))
             .SetIconSize(FloatingSubMenuIconSize)
             .SetIconTintColor(StyleManager.AppColor.White.ColorInfo)
             .SetBorderWidth(0)
             .SetEnabled(false)
             .SetItemAlpha(0.2f)
             .SetItemClicked((_) => ViewModel.UpdateMessageListArchived.Execute(false).Subscribe()),

             new SSMenuControlItemModel() { IconAlternativeBackgroundColor = StyleManager.AppColor.CtaRed.ColorInfo }
             .SetIdentifier("Close")
             .SetIcon(new ImageReference("ic_close_white_48pt", ImageReference.ReferenceType.EmbeddedResource))
             .SetIconSize(FloatingSubMenuIconSize)
             .SetIconTintColor(StyleManager.AppColor.White.ColorInfo)
             .SetBorderWidth(0)
             .SetItemClicked((_) => SelectorUtils.SetSelectorsVisibility(false))
         };

        FloatingSubMenuItems.ForEach(x => FloatingSubMenu.AddItem(x));

        FloatingSubMenu.AnimateChangesEnabled = true;
    }

    protected override void UpdateFloatingMenu()
    {
        UpdateFloatingSubMenuButtons();
    }

    private void UpdateFloatingSubMenuButtons()
    {
        // Nothing to update until InitFloatingSubMenu has created the sub-menu.
        if (FloatingSubMenu == null) return;

        FloatingSubMenuItems.ForEach((item) =>
        {
            if (item.Identifier == "SelectAllOrNone")
            {
                // Swaps icon and action together. When every item is selected, the button
                // deselects all; otherwise it selects all.
                if (SelectorUtils.IsAllItemsSelected())
                {
                    item.SetIcon(new ImageReference("ic_select_none_48pt", ImageReference.ReferenceType.EmbeddedResource));
                    item.SetItemClicked((_) => SelectorUtils.DeselectAllListItems());
                }
                else
                {
                    item.SetIcon(new ImageReference("ic_select_all_48pt", ImageReference.ReferenceType.EmbeddedResource));
                    item.SetItemClicked((_) => SelectorUtils.SelectAllListItems());
                }
            }
            else if (item.Identifier == "Delete")
            {
                // Enabled only when SelectedSelectorItemIdList is non-null and non-empty. For
                // example, one selected id gives alpha 1 and enabled, while an empty or null list
                // gives alpha 0.2 and disabled.
                if (ViewModel.SelectedSelectorItemIdList.NotNullAndAny())
                {
                    item.SetItemAlpha(1f);
                    item.SetEnabled(true);
                }
                else
                {
                    item.SetItemAlpha(0.2f);
                    item.SetEnabled(false);
                }
            }
            else if (item.Identifier == "Archive")
            {
                // Same rule as Delete, so both actions become available together.
                if (ViewModel.SelectedSelectorItemIdList.NotNullAndAny())
                {
                    item.SetItemAlpha(1f);
                    item.SetEnabled(true);
                }
                else
                {
                    item.SetItemAlpha(0.2f);
                    item.SetEnabled(false);
                }
            }
        });

        // Setting the flag to true and then back to null signals a change to the menu, and leaves
        // it ready to signal again on the next update.
        FloatingSubMenu.ViewModel.ItemModelsChanged = true;
        FloatingSubMenu.ViewModel.ItemModelsChanged = null;
    }

    #endregion FloatingMenu
}
