/*
 * Shows the inbox message list as a pager child page and drives a bottom-right floating menu with
 * a nested sub menu for acting on selected messages. Row taps and long presses from the recycler
 * view are stored as index paths on the view model, and the overrides below react when they
 * resolve to list items. The main menu opens a filter dialog or toggles list selectors. The sub
 * menu's select, mark read/unread, delete, archive and close buttons call SelectorUtils or view
 * model commands. UpdateFloatingSubMenuButtons rebuilds the sub menu's icons, enabled state and
 * click handlers from the selected ids and the loaded messages.
 */
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.MessageCenter;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using AlreTor.BLL.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{
    [Page("MessageCenterInbox")]
    public class MessageCenterInboxFragment : FragmentBase, IViewFor<MessageCenterInboxViewModel>
    {
        #region Properties

        /// <summary>
        /// Stored in the base class's BaseViewModel; the cast throws InvalidCastException if a view
        /// model of another type was assigned there.
        /// </summary>
        public new MessageCenterInboxViewModel ViewModel { get => (MessageCenterInboxViewModel)BaseViewModel; set => BaseViewModel = value; }
        /// <summary>
        /// Explicit IViewFor implementation for ReactiveUI; it routes through the typed property,
        /// so a wrong object type fails on the cast.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (MessageCenterInboxViewModel)value; }

        #endregion

        #region Construction

        public MessageCenterInboxFragment() : base()
        {
            // Mode and the UI features are set before the view model is created, because the view
            // model is initialised with PageMode = Mode and AssociatedUIFeatures = UIFeatures.
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeatures(new UIFeature[] { UIFeature.SectionedListView, UIFeature.NestedFloatingMenu });
            ViewModel = new MessageCenterInboxViewModel { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        #endregion

        #region Events

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The list view is built before SetupRX runs, so anything set up there can rely on
            // RecyclerView existing.
            InitView();
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            // Null-conditional because the view model may not be set when the page closes.
            ViewModel?.CleanUp();
        }

        #endregion

        #region Methods

        private void InitView()
        {
            // InitFloatingMenu can return without creating the menu when no page container exists,
            // hence the null-conditional Hide; a later call retries creation.
            if (FloatingMenu == null) { InitFloatingMenu(); FloatingMenu?.Hide(false); }

            // The callbacks only record index paths on the view model; resolving them to list
            // items and acting on them happens outside this method.
            RecyclerView = RecyclerViewFactory.Add(
                SafeView,
                onRowIndexPathSelected: (ip) => { ViewModel.SelectedListIndexPath = ip; },
                onRowLongPressed: (ip) => { ViewModel.LongPressedListIndexPath = ip; },
                UIFeatures);
        }

        protected override void OnListItemSelected(ListItemModel listItem)
        {
            if (SelectorUtils.IsSelectorsVisible()) { return; } // Avoid navigation when one or more selectors are visible

            // Message rows open the message page for the inbox box, the fetch-forward row asks the
            // list refresh to load further, and any other row is ignored.
            if (listItem.Data is MessageModel message) { new MessageCenterMessageFragment(message, MessageCenterBox.Inbox).Push(); }
            else if (listItem.IsFetchForwardItem) { ViewModel.ListRefresh.Forward(); }
        }

        protected override void OnListItemLongPressed(ListItemModel listItem)
        {
            if (SelectorUtils.IsSelectorsVisible()) { return; } // Avoid selector selection when one or more selectors are visible

            if (listItem.Data is MessageModel message)
            {
                // A long press on a message turns selection mode on and preselects that row; long
                // presses on non-message rows do nothing.
                SelectorUtils.SetSelectorsVisibility(true);
                SelectorUtils.ListItemSelected(listItem, true);
            }
        }

        protected override void InitFloatingMenu()
        {
            // Creation needs the current page's FloatingMenuContainer; if it is missing the method
            // exits and FloatingMenu stays null.
            if (FloatingMenu != null) { return; }              // Already created
            if (App.CurrentPageFragment == null ||
                App.CurrentPageFragment.FloatingMenuContainer == null) { return; }

            // Create and init FloatingMenu
            FloatingMenu = FloatingMenuFactory.Create(App.CurrentPageFragment.FloatingMenuContainer.Context);
            FloatingMenu.BarBackgroundColor = ColorInfo.Transparent;
            FloatingMenu.ItemBackgroundColor = StyleManager.AppColor.CtaRed.ColorInfo;
            FloatingMenu.ItemSize = SSMenuControl.FloatingMenuAdjustedItemSize;
            FloatingMenu.Spacing = SSMenuControl.FloatingMenuAdjustedItemSpacing;
            FloatingMenu.ItemShape = Shape2D.Circle;
            FloatingMenu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Wrap;
            FloatingMenu.ViewModel.ViewTitle = "FloatingMenu";

            // Add the FloatingMenu to the pages FloatingMenuContainer (view)
            App.CurrentPageFragment.FloatingMenuContainer.AddView(FloatingMenu);
            // The cast assumes the container's layout parameters are FrameLayout.LayoutParams; any
            // other parent layout type makes it throw.
            var lp = (Android.Widget.FrameLayout.LayoutParams)App.CurrentPageFragment.FloatingMenuContainer.LayoutParameters;
            lp.Height = 113.Px(); // Adjust height
            lp.BottomMargin = StyleManager.Dimension.FloatingMenuBottomMargin;
            App.CurrentPageFragment.FloatingMenuContainer.LayoutParameters = lp;

            // Update layout
            FloatingMenu.SetFrameLayoutParameters(LP.WrapContent, LP.WrapContent, GravityFlags.Bottom | GravityFlags.Right);
            FloatingMenu.FloatingMenuGravity = GravityFlags.Right;

            // Create and set items
            FloatingMenuIconSize = FloatingMenu.ItemSize.Percent(40);
            // Two buttons: the filter button calls OpenFilter, and the list-edit button is marked
            // as the selector activator and toggles selector visibility.
            FloatingMenuItems = new List<SSMenuControlItemModel>
            {
                new SSMenuControlItemModel().SetIcon(new ImageReference("Filter_Filled_80")).SetIconSize(FloatingMenuIconSize).SetBorderWidth(2)
                    .SetItemClicked((_) => OpenFilter()),
                new SSMenuControlItemModel().SetListSelectorActivator().SetIcon(new ImageReference("MO_ListEdit")).SetIconSize(FloatingMenuIconSize).SetBorderWidth(2)
                    .SetItemClicked((model) => SelectorUtils.ChangeSelectorsVisibility())
            };
            FloatingMenuItems.ForEach(x => FloatingMenu.AddItem(x));

            // Finish setup of the FloatingMenu (required after every change of Items, IconSize, ColorInfos, shapes, etc.)
            FloatingMenu.AnimateChangesEnabled = false;
            // Animation is turned off around Build so the first layout appears without animating,
            // then turned back on for later changes.
            FloatingMenu.Build();
            FloatingMenu.AnimateChangesEnabled = true;
            FloatingMenu.Hide(false);

            // A few additional stylings
            SetFloatingMenuHorizontalGravity(FloatingMenu.FloatingMenuGravity);

            // The sub menu is only created here, so it exists only once the main menu has been
            // built.
            InitFloatingSubMenu();
        }

        protected override void InitFloatingSubMenu()
        {
            if (FloatingSubMenu != null) { return; } // Already created
            if (App.CurrentPageFragment == null ||
                App.CurrentPageFragment.FloatingMenuContainer == null) { return; }

            // Create and init FloatingSubMenu
            FloatingSubMenu = FloatingMenuFactory.Create(App.CurrentPageFragment.FloatingMenuContainer.Context);
            // The sub menu starts fully transparent.
            FloatingSubMenu.Alpha = 0;
            FloatingSubMenu.BarBackgroundColor = StyleManager.AppColor.Gray.ColorInfo;
            FloatingSubMenu.ItemBackgroundColor = StyleManager.AppColor.Gray.ColorInfo;
            FloatingSubMenu.ItemSize = 40.Px();
            FloatingSubMenu.Spacing = 10.Px();
            FloatingSubMenu.ItemShape = Shape2D.Circle;
            FloatingSubMenu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Wrap;
            FloatingSubMenu.BarCornerRadius = 25.Px();
            FloatingSubMenu.SetPadding(5.Px(), 5.Px(), 5.Px(), 5.Px());

            // Add the FloatingSubMenu to the pages FloatingMenuContainer (view)
            App.CurrentPageFragment.FloatingMenuContainer.AddView(FloatingSubMenu);
            FloatingSubMenu.SetFrameLayoutParameters(LP.WrapContent, LP.WrapContent, GravityFlags.Top | GravityFlags.Right);

            // Finish setup of the FloatingSubMenu (required after every change of Items, IconSize, ColorInfos, shapes, etc.)
            FloatingSubMenu.AnimateChangesEnabled = false;
            FloatingSubMenu.Build();

            // The icon is 60 percent of the 40 px item size, giving 24 px.
            FloatingSubMenuIconSize = FloatingSubMenu.ItemSize.Percent(60);
            // Identifiers are matched as strings in UpdateFloatingSubMenuButtons, so renaming one
            // here stops that button from being updated. The three action buttons start disabled
            // at 0.2 alpha until something is selected.
            FloatingSubMenuItems = new List<SSMenuControlItemModel>
            {
                new SSMenuControlItemModel().SetIdentifier("SelectAllOrNone").SetIcon(new ImageReference("ic_select_all_48pt")).SetIconSize(FloatingSubMenuIconSize).SetIconTintColor(StyleManager.AppColor.White.ColorInfo).SetBorderWidth(0)
                    .SetItemClicked((_) =>
                    {
                        SelectorUtils.SelectAllListItems();
                    }),
                new SSMenuControlItemModel().SetIdentifier("MarkAsReadOrUnread").SetIcon(new ImageReference("ic_email_read_48pt")).SetIconSize(FloatingSubMenuIconSize).SetIconTintColor(StyleManager.AppColor.White.ColorInfo).SetBorderWidth(0).SetEnabled(false).SetItemAlpha(0.2f)
                    .SetItemClicked((_) =>
                    {
                        // This initial handler is replaced on the first update, which picks read
                        // or unread from the current selection.
                        ViewModel.UpdateMessageListIsRead.Execute(false).Subscribe();
                    }),
                new SSMenuControlItemModel().SetIdentifier("Delete").SetIcon(new ImageReference("ic_delete_48pt")).SetIconSize(FloatingSubMenuIconSize).SetIconTintColor(StyleManager.AppColor.White.ColorInfo).SetBorderWidth(0).SetEnabled(false).SetItemAlpha(0.2f)
                    .SetItemClicked((_) =>
                    {
                        // Deletion runs only from the Ok action; Cancel closes the dialog without
                        // touching the list.
                        DialogUtils.ShowConfirmation(Context, TALTENEX.Fodbold.BLL.TXT.Delete, $"Er du sikker på du vil slette beskederne",
                            new SSAction(TALTENEX.Fodbold.BLL.TXT.Ok, (x) => { ViewModel.UpdateMessageListDelete.Execute().Subscribe(); }),
                            new SSAction(TALTENEX.Fodbold.BLL.TXT.Cancel));
                    }),
                new SSMenuControlItemModel().SetIdentifier("Archive").SetIcon(new ImageReference("ic_archive_48pt")).SetIconSize(FloatingSubMenuIconSize).SetIconTintColor(StyleManager.AppColor.White.ColorInfo).SetBorderWidth(0).SetEnabled(false).SetItemAlpha(0.2f)
                    .SetItemClicked((_) =>
                    {
                        ViewModel.UpdateMessageListArchived.Execute(true).Subscribe();
                    }),
                new SSMenuControlItemModel() { IconAlternativeBackgroundColor = StyleManager.AppColor.CtaRed.ColorInfo }.SetIdentifier("Close").SetIcon(new ImageReference("ic_close_white_48pt")).SetIconSize(FloatingSubMenuIconSize).SetIconTintColor(StyleManager.AppColor.White.ColorInfo).SetBorderWidth(0)
                    .SetItemClicked((_) =>
                    {
                        // Close turns selection mode off through SelectorUtils rather than through
                        // the view model.
                        SelectorUtils.SetSelectorsVisibility(false);
                    }),
            };
            FloatingSubMenuItems.ForEach(x => FloatingSubMenu.AddItem(x));
            FloatingSubMenu.AnimateChangesEnabled = true;
        }

        protected override void UpdateFloatingMenu()
        {
            // The base class's floating menu update is handled here solely by refreshing the sub
            // menu's buttons.
            UpdateFloatingSubMenuButtons();
        }

        private void UpdateFloatingSubMenuButtons()
        {
            // Nothing to update until InitFloatingSubMenu has created the sub menu.
            if (FloatingSubMenu == null) { return; }

            bool isAnySelectorItemsUnread = false;
            // Sets the flag if any selected id belongs to an unread loaded message; ids not found
            // in MessageList are skipped, and a null id list skips the loop. Example: ids {3, 7}
            // where 3 is read and 7 unread gives true.
            ViewModel.SelectedSelectorItemIdList?.ForEach(id =>
            {
                if (ViewModel.MessageList.Any(message => message.Id == id) && !ViewModel.MessageList.First(message => message.Id == id).IsRead)
                {
                    isAnySelectorItemsUnread = true;
                }
            });

            // Each branch returns from the lambda for that item only; the Close button matches no
            // branch and is left unchanged.
            FloatingSubMenuItems.ForEach(item =>
            {
                if (item.Identifier == "SelectAllOrNone")
                {
                    // When every item is selected the button becomes select-none and deselects
                    // all; otherwise it shows select-all and selects all.
                    if (SelectorUtils.IsAllItemsSelected())
                    {
                        item.SetIcon(new ImageReference("ic_select_none_48pt"));
                        item.SetItemClicked((_) =>
                        {
                            SelectorUtils.DeselectAllListItems();
                        });
                        return;
                    }
                    item.SetIcon(new ImageReference("ic_select_all_48pt"));
                    item.SetItemClicked((_) =>
                    {
                        SelectorUtils.SelectAllListItems();
                    });
                    return;
                }

                if (item.Identifier == "MarkAsReadOrUnread")
                {
                    // NotNullAndAny treats a null and an empty selection the same, so both fall
                    // through to the disabled state.
                    if (ViewModel.SelectedSelectorItemIdList.NotNullAndAny())
                    {
                        item.SetItemAlpha(1);
                        item.SetEnabled(true);
                        // If any selected message is unread the button marks all selected as read;
                        // only when all are read does it offer marking them unread.
                        if (isAnySelectorItemsUnread)
                        {
                            item.SetIcon(new ImageReference("ic_email_read_48pt"));
                            item.SetItemClicked((_) =>
                            {
                                ViewModel.UpdateMessageListIsRead.Execute(true).Subscribe();
                            });
                            return;
                        }
                        item.SetIcon(new ImageReference("ic_email_unread_48pt"));
                        item.SetItemClicked((_) =>
                        {
                            ViewModel.UpdateMessageListIsRead.Execute(false).Subscribe();
                        });
                        return;
                    }
                    // With no selection the button is dimmed, disabled and reset to the read icon;
                    // its last click handler is kept.
                    item.SetItemAlpha(0.2f);
                    item.SetEnabled(false);
                    item.SetIcon(new ImageReference("ic_email_read_48pt"));
                    return;
                }

                if (item.Identifier == "Delete")
                {
                    // Delete is enabled exactly when at least one item is selected.
                    if (ViewModel.SelectedSelectorItemIdList.NotNullAndAny())
                    {
                        item.SetItemAlpha(1);
                        item.SetEnabled(true);
                        return;
                    }
                    item.SetItemAlpha(0.2f);
                    item.SetEnabled(false);
                    return;
                }

                if (item.Identifier == "Archive")
                {
                    // Archive follows the same enable rule as Delete.
                    if (ViewModel.SelectedSelectorItemIdList.NotNullAndAny())
                    {
                        item.SetItemAlpha(1);
                        item.SetEnabled(true);
                        return;
                    }
                    item.SetItemAlpha(0.2f);
                    item.SetEnabled(false);
                }
            });

            // Setting the flag to true and then back to null means the next call again changes it
            // from null to true, so every update is reported to the menu control.
            FloatingSubMenu.ViewModel.ItemModelsChanged = true;
            FloatingSubMenu.ViewModel.ItemModelsChanged = null;
        }

        private void OpenFilter()
        {
            // Uses the view model's IsSelectorVisible flag instead of SelectorUtils, blocking the
            // filter while selection mode is on.
            if (ViewModel.IsSelectorVisible) { return; } // Do not show filter when selectors are visible

            // The filter view is seeded with the current notification settings and date range, so
            // it opens showing the active filter.
            var filterContentView = new MessageCenterFilterContentView(Context, ViewModel.NotificationSettings, ViewModel.DateFrom, ViewModel.DateTo) // Create the filter view
            {
                DoneAction = (List<NotificationSetting> notificationSettings, DateTime startDate, DateTime endDate) =>
                {
                    ViewModel.NotificationSettings = notificationSettings;
                    ViewModel.DateFrom = startDate;
                    ViewModel.DateTo = endDate;

                    // The chosen filter values are written to the view model before RefreshList,
                    // so the reload uses them.
                    ViewModel.RefreshList(false);
                }
            };
            var dialog = new FootballDialog<MessageCenterFilterContentView>("Filter", filterContentView); // Create a dialog containing the filter control
            // The dialog only changes the list through DoneAction; closing it another way leaves
            // the filter unchanged.
            dialog.Show(); // Show the dialog
        }

        #endregion
    }
}
