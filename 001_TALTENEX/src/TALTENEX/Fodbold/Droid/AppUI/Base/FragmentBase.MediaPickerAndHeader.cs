/*
 * Shows an image-source choice for the media picker, opens team cards, and drives the flexible
 * page header as it scrolls, all as part of the fragment base class. A picker request either opens
 * the library or camera directly or shows a bottom sheet of choices. The chosen image goes back to
 * the view model, shaped by the return type it asked for, or the awaited interaction is aborted.
 * An app-bar offset listener turns each scroll offset into alpha values for the navigation bar and
 * header, shows or hides the floating menu, and sends near-top events to the fragment. The file
 * also routes news and team-card openings to the right fragment and maps dialog actions to button
 * styles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Notification;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using static AlreTor.BLL.RxUI.RxInteraction;
using Drawing = System.Drawing;
using FeatureControlConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration;
using AppService = TALTENEX.Fodbold.BLL.DAL.AppService;
using Newtonsoft.Json;
using TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.News;
using Android.Webkit;
using Android.Views.InputMethods;
using Google.Android.Material.AppBar;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Activity;
using Google.Android.Material.BottomSheet;
using AndroidX.Core.Widget;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AndroidX.SwipeRefreshLayout.Widget;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.Droid.AppUI.UserAccount;

#nullable disable

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public abstract partial class FragmentBase : ReactiveFragmentBase<FrameLayout>
    {
        #region Media Picker

        protected sealed override void RequestImageDataFromMediaPicker(object options)
        {
            // The options arrive untyped and are cast to a string array, so any other type throws
            // here. A single "library" or "camera" entry skips the sheet and opens that source
            // straight away.
            var pickerOptions = (string[]) options;
            if (pickerOptions.Length == 1)
            {
                if (pickerOptions[0] == "library")
                {
                    PickLibraryImage();
                    return;
                }
                else if (pickerOptions[0] == "camera")
                {
                    TakePhoto();
                    return;
                }
            }

            // The sheet rows always come in the order delete, library, camera, cancel, whatever
            // order the options had. Each is added at most once, even if an option is repeated. An
            // empty array gives a sheet with only the cancel row.
            List<RecyclerViewHolderModel> items = new List<RecyclerViewHolderModel>();
            if (pickerOptions.Contains("delete"))
            {
                items.Add(new RecyclerViewHolderModel() {TitleText = "Fjern billede", Payload = "delete"});
            }
            if (pickerOptions.Contains("library"))
            {
                items.Add(new RecyclerViewHolderModel() {TitleText = "Vælg i bibliotek", Payload = "library"});
            }
            if (pickerOptions.Contains("camera"))
            {
                items.Add(new RecyclerViewHolderModel() {TitleText = "Tag billede", Payload = "camera"});
            }
            items.Add(new RecyclerViewHolderModel() {TitleText = TXT.Cancel, Payload = "cancel"});

            // The recovery option is reset before the sheet opens, so it reads Delete only when
            // the user picks delete in this sheet.
            RequestedMediaPickerRecoveryOption = AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.None;
            // The sheet uses the application's current activity when it is a FragmentActivity, and
            // otherwise this fragment's own activity.
            BottomSheet.ShowPickerList(SSApplication.CurrentActivity as FragmentActivity ?? Activity, _mediaPickerTitle,
                                       items.ToArray(), -1, sheetAction: index =>
                                       {
                                           // The index points into the same items list the sheet
                                           // was built from. The "cancel" payload matches no case,
                                           // so picking it does nothing here.
                                           switch (items[index].Payload)
                                           {
                                               case string stringData:
                                               {
                                                   switch (stringData)
                                                   {
                                                       case "library":
                                                           PickLibraryImage();
                                                           break;
                                                       case "camera":
                                                           TakePhoto();
                                                           break;
                                                       case "delete":
                                                           OnRequestMediaPickerImageDeletion?.Invoke();
                                                           RequestedMediaPickerRecoveryOption = AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Delete;
                                                           break;
                                                   }
                                                   break;
                                               }
                                           }
                                       });
        }

        /// <summary>
        /// Takes a camera photo and stores it the same way as PickLibraryImage.
        /// </summary>
        private void TakePhoto()
        {
            try
            {
                // Activity must be an AppCompatActivity. A failed cast, or any other exception
                // thrown while starting the camera, lands in the catch below, which also aborts
                // the awaited interaction.
                SSMediaPicker.TakePhoto(
                    (AndroidX.AppCompat.App.AppCompatActivity) Activity,
                    pickedMedia =>
                    {
                        // A result with no image, for example a cancelled capture, aborts the
                        // awaited interaction instead of delivering data.
                        if (pickedMedia.Image != null)
                        {
                            if (BaseViewModel != null)
                            {
                                // The view model chooses the form of the result: the whole
                                // MediaPickerImage or its Base64 string. For any other requested
                                // type neither property is set, but the event below still fires.
                                if (BaseViewModel.RequestedMediaPickerReturnType == typeof(MediaPickerImage))
                                {
                                    RequestedMediaPickerImage = pickedMedia;
                                }
                                else if (BaseViewModel.RequestedMediaPickerReturnType == typeof(string))
                                {
                                    RequestedMediaPickerImageData = pickedMedia.Base64;
                                }
                            }
                            OnRequestedMediaPickerImage?.Invoke(pickedMedia);
                        }
                        else
                        {
                            AbortAwaitedRxInteraction = true;
                        }
                    }
                );
            }
            catch (Exception ex)
            {
                AbortAwaitedRxInteraction = true;
                SSLogger.Log(ex.Message, nameof(this.TakePhoto));
            }
        }

        /// <summary>
        /// Picks an image from the library. A picked image is stored as the view model's requested
        /// type and raised through OnRequestedMediaPickerImage. An empty result or an exception
        /// aborts the awaited interaction.
        /// </summary>
        private void PickLibraryImage()
        {
            try
            {
                SSMediaPicker.PickLibraryImage(pickedMedia =>
                {
                    if (pickedMedia.Image != null)
                    {
                        if (BaseViewModel != null)
                        {
                            if (BaseViewModel.RequestedMediaPickerReturnType == typeof(MediaPickerImage))
                            {
                                RequestedMediaPickerImage = pickedMedia;
                            }
                            else if (BaseViewModel.RequestedMediaPickerReturnType == typeof(string))
                            {
                                RequestedMediaPickerImageData = pickedMedia.Base64;
                            }
                        }
                        OnRequestedMediaPickerImage?.Invoke(pickedMedia);
                    }
                    else
                    {
                        AbortAwaitedRxInteraction = true;
                    }
                });
            }
            catch (Exception ex)
            {
                AbortAwaitedRxInteraction = true;
                SSLogger.Log(ex.Message,nameof(PickLibraryImage));
            }
        }

        #endregion
        
        /// <summary>
        /// When both sides have a team card, the user chooses a side in a dialog. When only one
        /// side has one, that card opens directly. When neither does, nothing happens.
        /// </summary>
        public void BeginOpenTeamCard(UnifiedMatch match,
                                   bool contacts = false,
                                   bool formation = false,
                                   int hoActivityId = 0)
        {
            if (match.HomeTeamCard && match.AwayTeamCard)
            {
                TeamCardChooseSideDialogContent contents = new TeamCardChooseSideDialogContent(Context, match,
                                                                                               () =>
                                                                                               {
                                                                                                   // This closure reads the dialog field when the
                                                                                                   // button is tapped, by which point the assignment
                                                                                                   // below has run. Closing first keeps the dialog from
                                                                                                   // staying under the pushed team card.
                                                                                                   _teamCardChooseSideDialog.Close();
                                                                                                   OpenTeamCard(match, TeamSide.Home, contacts, formation,
                                                                                                                hoActivityId: hoActivityId);
                                                                                                   
                                                                                               },
                                                                                               () =>
                                                                                               {
                                                                                                   _teamCardChooseSideDialog.Close();
                                                                                                   OpenTeamCard(match, TeamSide.Away, contacts, formation,
                                                                                                                hoActivityId: hoActivityId);
                                                                                               }, null);
                
                _teamCardChooseSideDialog =
                    new FootballDialog<TeamCardChooseSideDialogContent>("Vælg hold", contents);

                _teamCardChooseSideDialog.Show();
            }
            else if (match.HomeTeamCard)
            {
                OpenTeamCard(match, TeamSide.Home, contacts, formation, hoActivityId);
            }
            else if (match.AwayTeamCard)
            {
                OpenTeamCard(match, TeamSide.Away, contacts, formation, hoActivityId);
            }
        }

        /// <summary>
        /// The deep-link flags and activity id go onto the new fragment's view model before Push,
        /// so they are in place when the team card is shown.
        /// </summary>
        private void OpenTeamCard(UnifiedMatch match,
                                  TeamSide teamSide,
                                  bool contacts = false,
                                  bool formation = false,
                                  int hoActivityId = 0)
        {
            TeamCardFragment fragment = new TeamCardFragment(match, teamSide);
            fragment.ViewModel.DeepLinkContacts = contacts;
            fragment.ViewModel.DeepLinkFormation = formation;
            fragment.ViewModel.HOActivityId = hoActivityId;
            
            fragment.Push();
        }

        #region Life cycle

        /// <summary>
        /// Gestures are only wired up when the page declares UI features and is hosted in a
        /// FragmentHostActivity. Drag is also turned on for pages that want global scroll updates.
        /// If no flag is set, the host's detector is not initialised.
        /// </summary>
        private void InitScreenGestures()
        {
            if (UIFeatures is null)
            {
                return;
            }
            if (Activity is FragmentHostActivity host)
            {
                SSGestureDetector.GestureType gestures = SSGestureDetector.GestureType.None;
                if (UIFeatures.Contains(UIFeature.DetectScreenDragGesture) || ReceiveGlobalScrollUpdates)
                {
                    gestures |= SSGestureDetector.GestureType.Drag;
                }
                if (UIFeatures.Contains(UIFeature.DetectScreenSwipeGesture))
                {
                    gestures |= SSGestureDetector.GestureType.Swipe;
                }
                if (UIFeatures.Contains(UIFeature.DetectScreenTapGesture))
                {
                    gestures |= SSGestureDetector.GestureType.SingleTap;
                }
                if (!gestures.IsZeroFlag())
                {
                    host.InitGestureDetector(gestures);
                }
            }
        }

        /// <summary>
        /// Only a fetch-forward item whose tile is a list-refresh-forward list tile with a
        /// background colour is changed. The title is set to light gray on a dark background and
        /// dark gray on a light one, so it stays readable.
        /// </summary>
        private void ColorizeListRefreshForwardListItemForRecyclerView(ListItemModel listItemModel)
        {
            if (listItemModel != null && listItemModel.IsFetchForwardItem && listItemModel.TileConfiguration.TileIdentifier == TileIdentifier.ListRefreshForwardListItem)
            {
                if (listItemModel.TileConfiguration is ListItemTileConfiguration tileConfiguration)
                {
                    ColorInfo backgroundColor = listItemModel.TileConfiguration.TileBackgroundColor;
                    if (backgroundColor != null)
                    {
                        ColorInfo titleColor = backgroundColor.NativeColor().AverageColorIsDark()
                            ? StyleManager.AppColor.BackgroundGray.ColorInfo
                            : StyleManager.AppColor.DarkGray.ColorInfo;
                        tileConfiguration.TitleTextColor = titleColor;
                    }
                }
            }
        }

        #region Flexible Header

        /// <summary>
        /// AppBarLayout reports verticalOffset as zero or negative, with its magnitude growing as
        /// the header collapses. This listener keeps the last scroll range, the previous distance
        /// for finding direction, the near-top state and the first offset it saw.
        /// </summary>
        private class AppBarOffsetChangedListener : Java.Lang.Object, AppBarLayout.IOnOffsetChangedListener
        {
            private FragmentBase _fragment;
            private bool _isNearTop = false;
            private int? _topOffset;

            private int _navBarFadeLength;
            private int _totalScrollRange;
            private int _directionTracker;
            private DateTime _offsetChangedAt;

            private int _nearLimit = 200;
            private int _headerFadeOutLength = 150;

            public AppBarOffsetChangedListener(FragmentBase fragment)
            {
                _fragment = fragment;
                // The navigation bar fades over a third of its height. For example, a height of
                // 120 gives a fade length of 40.
                _navBarFadeLength = StyleManager.Dimension.AppNavigationBarHeight.DivideToFloor(3f);
            }

            public void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset)
            {
                // totalScrollDiff is the distance still left before the header is fully collapsed.
                // With range 600 and offset -450, currentPosition is 450 and totalScrollDiff is
                // 150.
                int totalScrollDiff = Math.Abs(Math.Abs(verticalOffset) - appBarLayout.TotalScrollRange);
                int currentPosition = Math.Abs(verticalOffset);
                if (_totalScrollRange != appBarLayout.TotalScrollRange)
                {
                    _totalScrollRange = appBarLayout.TotalScrollRange;

                    // The header fades out over half the scroll range. A range of 600 gives 300.
                    // Until the range first differs from zero, the starting value of 150 is used.
                    _headerFadeOutLength = _totalScrollRange.DivideToFloor(2f);
                }
                
                
                var direction = Direction.Undefined;
                // Direction is only worked out once the header has moved off its resting position.
                // At offset 0 it stays Undefined and the tracker is not updated.
                if (currentPosition > 0)
                {
                    // A shrinking distance to full collapse counts as Up and hides the floating
                    // menu. A growing one counts as Down and shows it again.
                    if (totalScrollDiff < _directionTracker)
                    {
                        direction = Direction.Up;
                    }
                    else if (totalScrollDiff > _directionTracker)
                    {
                        direction = Direction.Down;
                    }
                    _directionTracker = totalScrollDiff;
                }
               
                switch (direction)
                {
                    case Direction.Up:
                        _fragment.HideFloatingMenu();
                        break;
                    case Direction.Down:
                        _fragment.ShowFloatingMenu(false);
                        break;
                }

                // 0 => scrolled to bottom
                // totalScrollRange => scrolled to top

                if (totalScrollDiff < StyleManager.Dimension.AppNavigationBarHeight)
                {
                    // With a bar height of 120 and fade length 40, a diff of 100 gives alpha 50
                    // and bar opacity 0.5. A diff of 80 or less clamps to 100, so the bar becomes
                    // fully transparent.
                    float alpha = (StyleManager.Dimension.AppNavigationBarHeight - totalScrollDiff) * 100f / _navBarFadeLength;
                    alpha = alpha.Clamp(0f, 100f);
                    _fragment.NavigationBar.Alpha = 1f - alpha / 100f;
                }
                else
                {
                    _fragment.NavigationBar.Alpha = 1f;
                }
                
                if (_fragment.HeaderFragment is PageHeaderFragment headerFragment && headerFragment.HeaderView is not null)
                {
                    float headerAlpha = 1f;
                    if (_fragment.AdjustFlexibleHeaderAlphaOnScroll)
                    {
                        // With a fade length of 300, a position of 150 gives header opacity 0.5,
                        // and 300 or more gives 0. The top background image always gets the same
                        // opacity as the header view.
                        float alpha = (currentPosition * 100f / _headerFadeOutLength).Clamp(0f, 100f);
                        headerAlpha = 1f - alpha / 100f;
                    }
                    headerFragment.HeaderView.Alpha = headerAlpha;
                    _fragment._topBackgroundImage.Alpha = headerAlpha;
                }

                // Slim headers use a smaller near-top threshold.
                _nearLimit = _fragment.IsSlimHeader ? 150 : 200;
               
                
                // The _isNearTop flag makes each callback fire once per crossing rather than on
                // every offset. A diff exactly equal to the limit changes neither state.
                if (!_isNearTop && totalScrollDiff < _nearLimit)
                {
                    _isNearTop = true;
                    _fragment.OnFlexibleScrollApproachingTop();
                }
                else if (_isNearTop && totalScrollDiff > _nearLimit)
                {
                    _isNearTop = false;
                    _fragment.OnFlexibleScrollLeavingTop();
                }

                // The first offset ever reported is kept as the top position. Pull-to-refresh is
                // enabled only while the header sits at that offset and refreshing backwards is
                // allowed.
                _topOffset ??= verticalOffset;
                if (_fragment._refreshControl is not null && _fragment.BaseViewModel is not null)
                {
                    _fragment._refreshControl.Enabled = verticalOffset == _topOffset.GetValueOrDefault() && _fragment._refreshBackwardsEnabled;
                }

                if (_fragment.DynamicFlexibleLayoutBottomFillerView is not null)
                {
                    // The bottom filler grows by as much as the header has collapsed, so the
                    // content below can scroll up by the same amount.
                    _fragment.DynamicFlexibleLayoutBottomFillerView.SetLayoutHeight(Math.Abs(verticalOffset), true);
                }
            }
        }
        #endregion

        #region Drag

        /// <summary>
        /// Holds pager state while a drag decides which page's floating menu to show. An index of
        /// -1 means not set.
        /// </summary>
        class FloatingMenuSwitchSettings
        {
            public int PreviousPagerIndex { get; set; } = -1;
            public int NextPagerIndex { get; set; } = -1;

            public FragmentBase PreviousPagerFragment { get; set; } = null;
            public FragmentBase NextPagerFragment { get; set; } = null;
            public bool IsDragging { get; set; } = false;
            /// <summary>
            /// A switch is needed only when both indices are set and differ. For example, 0 and 2
            /// gives true, while 1 and 1, or -1 and 2, gives false.
            /// </summary>
            public bool SwitchNeeded => PreviousPagerIndex > -1 && NextPagerIndex > -1 && PreviousPagerIndex != NextPagerIndex;

            public bool IsHidingPrevious { get; set; } = false;

            /// <summary>
            /// Drops the fragment references only. The indices and flags keep their values.
            /// </summary>
            public void CleanUp()
            {
                PreviousPagerFragment = null;
                NextPagerFragment = null;
            }
        }

        #endregion
        /// <summary>
        /// Passes the flexible pager's lifecycle events on to the owning fragment.
        /// </summary>
        private class FlexibleContentPagerDelegate : FlexibleScrollPagerDelegate
        {
            private FragmentBase _controller;

            public FlexibleContentPagerDelegate(FragmentBase controller)
            {
                _controller = controller;
            }

            #region Life cycle

            public override void PageWillChange(AndroidX.Fragment.App.Fragment fragment, int nextIndex, int previousIndex)
            {
                SSLogger.Log($"PagerUpdate :: PageWillChange");
                // For page changes the fragment is told before the base delegate runs. For
                // dragging and animation below, the base runs first.
                _controller.FlexibleScrollPager_OnPageWillChange(nextIndex, previousIndex);
                base.PageWillChange(fragment, nextIndex, previousIndex);
            }

            public override void PageDidChange(AndroidX.Fragment.App.Fragment fragment, int index)
            {
                SSLogger.Log($"PagerUpdate :: PageDidChange at {index}");
                _controller.FlexibleScrollPager_OnPageDidChange(index);
                base.PageDidChange(fragment, index);
            }

            public override void PageDidBeginDragging(int atIndex)
            {
                SSLogger.Log($"PagerUpdate :: PageDidBeginDragging at {atIndex}");
                base.PageDidBeginDragging(atIndex);
                _controller.OnPageDidBeginDragging(atIndex);
            }

            public override void PageDidFinishAnimating(int atIndex)
            {
                SSLogger.Log($"PagerUpdate :: PageDidFinishAnimating at {atIndex}");
                base.PageDidFinishAnimating(atIndex);
                _controller.OnPageDidFinishAnimating(atIndex);
            }

            #endregion
        }

        #endregion

        #region News

        protected static void OpenNewsItemPage(AppService.DTO.News newsItem)
        {
            OpenNewsItemPage(newsItem, null);
        }
        /// <summary>
        /// Long-read items open in the alternative layout, and all others open in the standard news
        /// item page. The unions list is passed on as given, and may be null.
        /// </summary>
        protected static void OpenNewsItemPage(AppService.DTO.News newsItem, List<NewsUnionDTO> unions)
        {
            if (newsItem.IsLongRead)
            {
                new NewsItemAlternativeFragment(newsItem, unions).Push();
            }
            else
            {
                new NewsItemFragment(newsItem, unions).Push();
            }
        }

        /// <summary>
        /// Requests whose guid has no visible characters are ignored. Otherwise the item is fetched
        /// by guid first, so the right layout can be chosen from its long-read flag.
        /// </summary>
        private static async void HandleNewsItemPageRequest(NewsItemPageRequest pageRequest)
        {
            if (pageRequest.NewsGuid.HasVisibleCharacters())
            {
                var newsItem = await NewsUtils.GetNewsItem(pageRequest.NewsGuid);
                if (newsItem is not null)
                {
                    if (newsItem.IsLongRead)
                    {
                        new NewsItemAlternativeFragment(newsItem, null).Push();
                    }
                    else
                    {
                        new NewsItemFragment(newsItem, null).Push();
                    }
                }
                else
                {   // WHEN CONTENT DID NOT LOAD
                    // The alternative page is opened with only the guid.
                    new NewsItemAlternativeFragment(pageRequest.NewsGuid).Push();
                }
            }
        }

        #endregion

        #region Mechanics

        /// <summary>
        /// If the first source page is a flexible content fragment, that one's top form is
        /// collapsed, even when another page is current. Otherwise the current page's form is
        /// collapsed, if that page is a FragmentBase.
        /// </summary>
        protected void CollapseContentTopAlignedForm()
        {
            if (PagerController is null)
            {
                return;
            }

            if (PagerController.SourceFragments.NullOrEmpty())
            {
                return;
            }
            if (PagerController.SourceFragments[0] is FootballFlexibleContentFragment announcementFragment)
            {
                announcementFragment.TopAlignedForm?.CollapseIfNeeded();
            }
            else if (PagerController.SourceFragments[PagerController.CurrentPageIndex] is FragmentBase fragment)
            {
                fragment.TopAlignedForm?.CollapseIfNeeded();
            }

        }

        protected async void ShowPersonValidationDialog()
        {
            // The current-page check runs only once, before the delays below.
            if (App.CurrentPageFragment != this)
            {
                return; // GODT at der er en tjek, da vi kalder via en Task og kalder Activity mv. som der er en risiko for der ikke er
            }

            // The dialog appears after two seconds, or two and a half when the end-side drawer has
            // to be closed first. It can't be dismissed by touching outside, and any exception
            // while building or showing it is logged.
            await Task.Delay(1000);
            try
            {
                FootballDialog<PersonValidationDialog> dialog = new FootballDialog<PersonValidationDialog>("Bekræft dine data ", new PersonValidationDialog(Context))
                {
                    CloseOnTouchOutside = false
                };
                await Task.Delay(1000);
                if (Drawer.IsDrawerOpen(AndroidX.Core.View.GravityCompat.End))
                {
                    CloseMainMenu(false);
                    await Task.Delay(500);
                }

                dialog.Show();
            }
            catch
            {
                SSLogger.Log("Der skete en fejl ved ShowValidationPrompt");
            }
        }

        #endregion

        
        /// <summary>
        /// Resets the page's top background to the app's default drawable.
        /// </summary>
        private void SetDefaultPageTopBackgroundImage()
        {
            PageTopBackgroundImage.SetImageResource(Resource.Drawable.taltenex_ui_page_default_background);
        }

        /// <summary>The dialog action buttons' style, under the name the dialog code calls.</summary>
        internal static FeatureControlConfiguration.ButtonConfiguration.ColorStyle ToAppButtonStyle(SSAction action)
            => GetDialogActionButtonColorStyle(action);

        /// <summary>
        /// Destructive is checked before cancel, so an action flagged as both gets Primary. Actions
        /// with neither flag get Success.
        /// </summary>
        internal static FeatureControlConfiguration.ButtonConfiguration.ColorStyle
            GetDialogActionButtonColorStyle(SSAction action)
        {
            FeatureControlConfiguration.ButtonConfiguration.ColorStyle style = FeatureControlConfiguration.ButtonConfiguration.ColorStyle.Success;
            if (action.IsDestructive)
            {
                style = FeatureControlConfiguration.ButtonConfiguration.ColorStyle.Primary;
            }
            else if (action.IsCancel)
            {
                style = FeatureControlConfiguration.ButtonConfiguration.ColorStyle.BlackGhost;
            }

            return style;
        }
    }
}
