/*
 * Holds the questionnaire, floating-menu, comment-composer and header-button logic that every page
 * view model inherits. The floating menu's "super shortcut" lives in a static property shared by
 * all view models. InitUserMenuMainItem seeds it with a loading item, and GetUserMenuMainItem
 * fills it from MenuAPI or a fallback, then asks the current page to redraw it.
 * BeginAssignUserShortcut loads the user's favourites and shows a two-option sheet. Those options
 * lead to UpdateUserMenuFavoriteItem or UpdateUserMenuMainItem, which both act on the page view
 * model current at that moment. The floating comment composer is built once into a field and
 * started as a view interaction, and later-added custom actions route through
 * HandleFloatingCommentComposerCustomAction.
 */
using TALTENEX.Fodbold;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RequestModels;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Questionnaire;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Sheets;
using AlreTor.BLL.Timing;
using AlreTor.BLL.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MediaPickerImage = AlreTor.BLL.Media.MediaPickerImage;
using Path = System.IO.Path;
using Orientation = AlreTor.BLL.Orientation;

#nullable enable

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public partial class ViewModelBase : ReactiveViewModelBase
    {
        #region Questionnaire
        /// <summary>
        /// Flattens the active questionnaire into one answer per selected option. A question with
        /// three selected options yields three models sharing its QuestionId and the same FreeText
        /// comment. Returns null when no questionnaire interaction is active, but an empty list
        /// when one exists with no selections or with null Questions.
        /// </summary>
        protected List<QuestionnaireAnswerModel>? GetActiveQuestionnaireAnswers()
        {
            if (ActiveQuestionnaireViewInteraction == null)
                return null;

            var answers = new List<QuestionnaireAnswerModel>();

            var questions = ActiveQuestionnaireViewInteraction.Questions;
            questions?.Where(x => x.SelectedOptions.NotNullAndAny())
                .ForEach(info =>
                {
                    // Question! assumes every question that has selected options also carries its
                    // Question object.
                    info.SelectedOptions.ForEach(x => answers.Add(new QuestionnaireAnswerModel
                    {
                        QuestionId = info.Question!.Id,
                        QuestionAnswerId = x.Id,
                        FreeText = info.Comment
                    }));
                });

            return answers;
        }

        /// <summary>
        /// The questionnaire hooks below default to null or to doing nothing, so a page shows no
        /// extra questionnaire controls unless it overrides them.
        /// </summary>
        protected virtual List<List<FormListItemTileConfiguration>>? GetQuestionnaireAdditionalPageControlConfigurations() => null;

        protected virtual List<FormListItemTileConfiguration>? GetQuestionnairePrependableControlConfigurations(int pageIndex) => null;
        
        protected virtual List<FormListItemTileConfiguration>? GetQuestionnaireAppendableControlConfigurations(int pageIndex) => null;

        /// <summary>
        /// The default body never calls onSuccess; an override decides whether and when the
        /// callback runs.
        /// </summary>
        protected virtual void ActiveQuestionnaireSubmit(Action onSuccess) { }

        protected virtual void ActiveQuestionnaireCancel(Action onSuccess) { }

        protected virtual void ActiveQuestionnaireFinish() { }
        #endregion Questionnaire
        
        /// <summary>
        /// Shorthand for the three-argument overload with TXT.Ok as the button text.
        /// </summary>
        protected void ShowAlertFootballDialog(string message, string caption)
        {
            ShowAlertFootballDialog(message, caption, TXT.Ok);
        }

        protected void ShowAlertFootballDialog(string message, string caption, string buttonText)
        {
            RequestAlertFootballDialog(message, caption, buttonText);
        }
        /// <summary>
        /// Static, so one value is shared by every view model. The setter increments
        /// s_userMenuMainItemSetCount on each assignment, including null and repeated values.
        /// </summary>
        public static Menu? UserMenuMainItem
        {
            get => s_userMenuMainItem;
            set
            {
                s_userMenuMainItem = value;
                s_userMenuMainItemSetCount++;
            }
        }

        /// <summary>
        /// Builds the floating menu's main button from UserMenuMainItem, or
        /// UserMenuMainFallbackItem when none is set. It reports that choice through
        /// activeMainItem, and the ! assumes the fallback is not null. The item's Data holds the
        /// navigation identifier built from the menu Id and PageName, and that string is what
        /// onItemClicked receives.
        /// </summary>
        public static SSMenuControlItemModel GetUserMenuMainSSMenuControlItem(float floatingMenuIconSize, Action<string?>? onItemClicked, out Menu? activeMainItem)
        {
            activeMainItem = UserMenuMainItem ?? UserMenuMainFallbackItem;
            var result = new SSMenuControlItemModel()
                .SetIconAlternativeBackgroundColor(StyleManager.AppColor.FloatingMenuMainItemBackground.ColorInfo)
                .SetBorderColor(StyleManager.AppColor.FloatingMenuMainItemForeground.ColorInfo)
                .SetIcon(new ImageReference(activeMainItem!.IconName, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FloatingMenuMainItemForeground.ColorInfo))
                .SetIconTintColor(StyleManager.AppColor.FloatingMenuMainItemForeground.ColorInfo)
                .SetIconSize(floatingMenuIconSize)
                .SetBorderWidth(2)
                .SetData(MenuUtils.GetNavigationIdentifier(activeMainItem.Id, activeMainItem.PageName))
                .SetItemClicked(x =>
                {
                    // Only a string payload is forwarded; any other Data value makes the click do
                    // nothing.
                    if (x.Data is string navId)
                        onItemClicked?.Invoke(navId);
                });

            return result;
        }

        /// <summary>
        /// Acts only while the shared item is null. It shows the loading placeholder at once and
        /// then starts GetUserMenuMainItem without awaiting it, so the real item replaces the
        /// placeholder later.
        /// </summary>
        public void InitUserMenuMainItem()
        {
            if (UserMenuMainItem == null)
            {
                UserMenuMainItem = UserMenuMainLoadingItem;
                GetUserMenuMainItem();
            }
        }
        

        #region FloatingCommentComposer
        /// <summary>
        /// Runs only for pages whose AssociatedUIFeatures include FloatingCommentComposer. Being
        /// async void, its caller cannot await it. In FlexibleController mode the composer is
        /// created one second later, so anything that needs the field must run after that.
        /// </summary>
        private async void InitFloatingCommentComposerIfNeeded()
        {
            if (AssociatedUIFeatures.NotNullAndContains(UIFeature.FloatingCommentComposer))
            {
                if (PageMode == PageMode.FlexibleController)
                    await Task.Delay(1000);

                var comment = CommentStream.CommentModel.CreateNew();
                // A null new comment means there is nothing to bind the composer to, so an error
                // alert is shown and no interaction starts.
                if (comment == default)
                {
                    ShowAlertDialog("Kommentar boks kan ikke åbnes", TXT.Error, TXT.Ok);
                    return;
                }

                // The interaction is stored in the field before it is started. Each lambda reads
                // the field when it runs, so it always acts on the composer currently stored
                // there.
                _floatingCommentComposerViewInteraction = new CommentStreamViewModel.AddCommentViewInteraction
                {
                    Comment = comment,
                    CommentFeatures = CommentStream.CommentFeatureFlags.PostText | CommentStream.CommentFeatureFlags.PostImage,
                    AlwaysVisible = true,
                    InitiallyFocused = IsFloatingCommentComposerInitiallyFocused(),
                    FeatureToolbarInitiallyVisible = false,
                    PrivateOptionName = null,
                    Save = () => HandleFloatingCommentComposerSubmit(_floatingCommentComposerViewInteraction),
                    BeginPickImage = async () =>
                    {
                        // Restricts the picker to the photo library. The result's Base64 text goes
                        // to the comment for saving, and the native image goes to the preview.
                        var settings = new MediaPickerSettings
                        {
                            PickerSources = 
                            [
                                MediaPickerSource.Library
                            ]
                        };

                        var media = await RequestImageFromMediaPickerAsync(settings);
                        _floatingCommentComposerViewInteraction!.Comment!.ImageData = media.Base64;
                        _floatingCommentComposerViewInteraction!.NativeAttachedImage = media.Image;
                        _floatingCommentComposerViewInteraction!.ShowAttachedImage();
                    },
                    BeginTakePhoto = async () =>
                    {
                        // Same flow as BeginPickImage, but the picker is restricted to the camera.
                        var settings = new MediaPickerSettings
                        {
                            PickerSources = 
                            [
                                MediaPickerSource.Camera
                            ]
                        };

                        var media = await RequestImageFromMediaPickerAsync(settings);
                        _floatingCommentComposerViewInteraction!.Comment!.ImageData = media.Base64;
                        _floatingCommentComposerViewInteraction!.NativeAttachedImage = media.Image;
                        _floatingCommentComposerViewInteraction!.ShowAttachedImage();
                    },
                    ShowPickImageOptions = async () =>
                    {
                        // Uses the default picker settings, letting the user choose the source.
                        var media = await RequestImageFromMediaPickerAsync(MediaPickerSettings.Default);
                        // Any exception while attaching the image is written to the console
                        // instead of escaping the async lambda.
                        try
                        {
                            _floatingCommentComposerViewInteraction!.Comment!.ImageData = media.Base64;
                            _floatingCommentComposerViewInteraction!.NativeAttachedImage = media.Image;
                            _floatingCommentComposerViewInteraction!.ShowAttachedImage();
                        }
                        catch (Exception e)
                        {
                            e.WriteToConsole();
                        }
                    },
                    ShowCustomActions = () =>
                    {
                        // Turns each registered custom action into a picker sheet item. Selecting
                        // an item routes it through HandleFloatingCommentComposerCustomAction, and
                        // the sheet is shown with an empty title.
                        var actions = _floatingCommentComposerViewInteraction!.CustomActions;
                        var pickerItems = new List<PickerSheetListItemModel>();

                        actions.ForEach(x =>
                        {
                            var item = new PickerSheetListItemModel
                            {
                                Title = x.Name,
                                ItemSelected = y => HandleFloatingCommentComposerCustomAction(x)
                            };
                            pickerItems.Add(item);
                        });

                        RequestPickerSheet("", pickerItems.ToArray());
                    },
                    AdditionalInputControls = GetFloatingCommentComposerAdditionalInputControls()
                };

                StartViewInteraction(_floatingCommentComposerViewInteraction);
            }
        }

        /// <summary>
        /// Payloads "__pick_image__" and "__take_photo__" are the markers set by the two helper
        /// methods below, and they start the built-in image flows. Any other action invokes its own
        /// Action, passing itself. Nothing happens before the composer exists or for a null action.
        /// </summary>
        protected virtual void HandleFloatingCommentComposerCustomAction(SSAction? action)
        {
            if (_floatingCommentComposerViewInteraction == null || action == null)
                return;

            if (action.Payload is string kind && kind == "__pick_image__")
                _floatingCommentComposerViewInteraction.BeginPickImage?.Invoke();
            else if (action.Payload is string kind2 && kind2 == "__take_photo__")
                _floatingCommentComposerViewInteraction.BeginTakePhoto?.Invoke();
            else
                action.Action?.Invoke(action);
        }

        /// <summary>
        /// The default only closes the composer through Exit; an override has to do any real
        /// saving.
        /// </summary>
        protected virtual void HandleFloatingCommentComposerSubmit(CommentStreamViewModel.AddCommentViewInteraction viewInteraction)
        {
            viewInteraction.Exit?.Invoke();
        }

        protected virtual bool IsFloatingCommentComposerInitiallyFocused() => false;
        
        protected virtual IControlConfiguration[]? GetFloatingCommentComposerAdditionalInputControls() => null;

        /// <summary>
        /// Ignored until InitFloatingCommentComposerIfNeeded has assigned the field, so actions
        /// added earlier, or during the FlexibleController delay, are lost.
        /// </summary>
        protected void AddFloatingCommentComposerAction(SSAction action)
        {
            if (_floatingCommentComposerViewInteraction != null)
                _floatingCommentComposerViewInteraction.CustomActions.Add(action);
        }

        /// <summary>
        /// The payload marker is what HandleFloatingCommentComposerCustomAction matches to open the
        /// library picker.
        /// </summary>
        protected void AddFloatingCommentComposerPickImageAction()
        {
            AddFloatingCommentComposerAction(new SSAction(TXT.Get("attach_library_image")) { Payload = "__pick_image__" });
        }

        /// <summary>
        /// The payload marker is what HandleFloatingCommentComposerCustomAction matches to open the
        /// camera.
        /// </summary>
        protected void AddFloatingCommentComposerTakePhotoAction()
        {
            AddFloatingCommentComposerAction(new SSAction(TXT.Get("attach_camera_image")) { Payload = "__take_photo__" });
        }
        
        protected void AddFloatingCommentComposerActions(params SSAction[] actions)
        {
            actions.ForEach(x => AddFloatingCommentComposerAction(x));
        }

        #endregion FloatingCommentComposer

        /// <summary>
        /// Logged-in users get their item from MenuAPI, and everyone else gets the fallback. The
        /// result is stored even if the API returns null. In that case
        /// GetUserMenuMainSSMenuControlItem falls back again, so the menu still has an item to
        /// draw.
        /// </summary>
        protected static async Task GetUserMenuMainItem()
        {
            Menu? menu = null;
            if (Auth.AuthorizationUtils.IsUserLoggedIn())
                menu = await MenuAPI.GetUserMenuMainItem(Auth.AuthorizationUtils.LocalUser!.UserID);
            else
                menu = UserMenuMainFallbackItem;

            UserMenuMainItem = menu;

            // Asks whichever page is current now, not this instance, to redraw the floating menu.
            Lib.AppResources.GetCurrentPageViewModel()?.RequestUpdateFloatingMenuUserMenuMainItem();
        }

        /// <summary>
        /// Does nothing for anonymous users. Otherwise it validates navId, loads the user's
        /// favourite list and shows a sheet to toggle the favourite or make the item the super
        /// shortcut. Every failure path ends in the generic unexpected-error alert.
        /// </summary>
        public async void BeginAssignUserShortcut(string navId, Menu menuModel)
        {
            if (!Auth.AuthorizationUtils.IsUserLoggedIn())
                return;

            NavigationIdentifier navigationIdentifier = navId.ToEnum<NavigationIdentifier>(true);
            // An identifier that resolves to Undefined cannot be offered as a shortcut.
            if (navigationIdentifier == NavigationIdentifier.Undefined)
            {
                ShowAlertUnexpectedError();
                return;
            }

            // The warning haptic is requested only on iOS.
            if (EnumExtensions.IsIOS(Global.AppPlatform))
                RequestHapticFeedback(HapticFeedbackTypes.Warning);

            ShowHudSpinner();
            // The throttle is started before the request and awaited after it, before the spinner
            // is dismissed.
            var throttler = Throttle.Initialize(300);
            var favMenuUserItemsResponse = await MenuAPI.GetFavoriteMenuList(Auth.AuthorizationUtils.LocalUser!.UserID, true);
            await throttler.Finalize();

            DismissHud();

            // An unparsed response and an empty list are treated the same, because the item must
            // appear in the list to decide which option to offer.
            if (!favMenuUserItemsResponse.Parsed || favMenuUserItemsResponse.Data.NullOrEmpty())
            {
                ShowAlertUnexpectedError();
                return;
            }

            var favMenuUserItems = favMenuUserItemsResponse.Data;
            // Matches on the raw navId string, not on the parsed enum value.
            var favItem = favMenuUserItems.FirstOrDefault(x => x.NavigationIdentifier == navId);
            if (favItem == null)
            {
                ShowAlertUnexpectedError();
                return;
            }

            // The currently selected menu item is already the menu user main item
            var isAlreadyMenuUserMainItem = menuModel.Id == UserMenuMainItem!.Id;

            // The first option's wording and action follow favItem.Selected, so a selected
            // favourite is offered for removal and an unselected one for adding. The second option
            // is disabled when this menu is already the super shortcut.
            var pickerItems = new PickerSheetListItemModel[]
            {
                new()
                {
                    Title = favItem.Selected ? "Fjern fra Mine Genveje" : "Føj til Mine Genveje",
                    Subtitle = "Mine Genveje finder du ved at vælge fodbold ikonet i den flydende menu i bunden af skærmen",
                    Payload = navigationIdentifier,
                    ItemSelected = x =>
                    {
                        // deletion is true exactly when the item is currently a favourite. The
                        // favourite count is passed on so an insert can use it.
                        UpdateUserMenuFavoriteItem(menuModel, deletion: favItem.Selected, (int)favItem.NumSelectedItems);
                    }
                },
                new()
                {
                    Title = "Gør til Min Supergenvej",
                    Subtitle = "Supergenvejen er det hvide menupunkt i den flydende menu i bunden af skærmen",
                    Payload = navigationIdentifier,
                    IsEnabled = !isAlreadyMenuUserMainItem,
                    ItemSelected = x =>
                    {
                        UpdateUserMenuMainItem(menuModel);
                    }
                }
            };

            var caption = new SheetCaptionInfo
            {
                Title = menuModel.Name,
                LeftSideIcon = new ImageReference(menuModel.IconName, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo)
            };

            RequestPickerSheet(caption, pickerItems);
        }

        /// <summary>
        /// Works through the current page view model and silently stops if that page is not a
        /// ViewModelBase. The success haptic fires for any non-null result, while the dialog
        /// caption follows IsSuccess. Only a successful update refreshes the floating menu.
        /// </summary>
        protected async void UpdateUserMenuMainItem(Menu menuModel)
        {
            var pageVM = Lib.AppResources.GetCurrentPageViewModel() as ViewModelBase;
            if (pageVM == null)
                return;

            pageVM.ShowHudSpinner();
            var throttle = Throttle.Initialize(500);
            var updateResult = await MenuAPI.UpdateUserMenuMainItem(Auth.AuthorizationUtils.LocalUser!.UserID, menuModel.Id);
            await throttle.Finalize();
            pageVM!.DismissHud();

            if (updateResult != null)
            {
                RequestHapticFeedback(HapticFeedbackTypes.Success);
                pageVM!.ShowAlertDialog(updateResult.MessageText, updateResult.IsSuccess ? TXT.Info : TXT.Error, TXT.Ok);

                if (updateResult.IsSuccess)
                    RefreshFloatingMenuUserMenuMainItem(pageVM);
            }
            else
            {
                pageVM!.ShowAlertDialog(TXT.UpdateErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }

        /// <summary>
        /// A deletion calls DeleteUserMenu. An insert calls InsertUserMenu with numSelectedItems +
        /// 1, so a user with 4 favourites sends 5. The response's Single result carries the
        /// message. On success, a MyFootballMenuViewModel page reloads its content.
        /// </summary>
        protected async void UpdateUserMenuFavoriteItem(Menu menuModel, bool deletion, int numSelectedItems)
        {
            var vm = Lib.AppResources.GetCurrentPageViewModel();
            if (vm == null)
                return;

            vm!.ShowHudSpinner();
            var throttle = Throttle.Initialize(500);
            var updateResult = deletion 
                ? await MenuAPI.DeleteUserMenu(Auth.AuthorizationUtils.LocalUser!.UserID, menuModel.Id)
                : await MenuAPI.InsertUserMenu(Auth.AuthorizationUtils.LocalUser!.UserID, menuModel.Id, numSelectedItems + 1);
            await throttle.Finalize();
            vm.DismissHud();

            // A null response and a response without a Single result both fall through to the
            // generic retry-later alert.
            if (updateResult != null && updateResult.Single != null)
            {
                var dbResult = updateResult.Single;

                RequestHapticFeedback(HapticFeedbackTypes.Success);
                vm.ShowAlertDialog(dbResult.MessageText, dbResult.IsSuccess ? TXT.Info : TXT.Error, TXT.Ok);

                if (dbResult.IsSuccess && vm is MyFootballMenuViewModel vmMyFootballMenu)
                    vmMyFootballMenu.FillContent();
            }
            else
            {
                vm.ShowAlertDialog(TXT.UpdateErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }

        /// <summary>
        /// Re-fetches the shared item, which already asks the current page to redraw. It then asks
        /// pageVM explicitly and, if that page is MyFootballMenuViewModel, reloads its list.
        /// </summary>
        private static async void RefreshFloatingMenuUserMenuMainItem(ViewModelBase pageVM)
        {
            await GetUserMenuMainItem();
            pageVM.RequestUpdateFloatingMenuUserMenuMainItem();

            if (pageVM is MyFootballMenuViewModel vmMyFootballMenu)
                vmMyFootballMenu.FillContent();
        }

        /// <summary>
        /// Used as a pulse: observers see true and the value is then reset to null. Because a
        /// reactive property only notifies on change, the reset lets the next pulse notify again.
        /// </summary>
        [Reactive]
        public bool? UpdateDynamicButtons { get; private set; }
        public void UpdateDynamicHeaderButtons()
        {
            UpdateDynamicButtons = true;
            UpdateDynamicButtons = null;
        }
        protected virtual List<DynamicButtonGroupModel>? GetDynamicButtonGroups() => null;

        /// <summary>
        /// An empty identifier matches only a group whose Identifier is empty, and otherwise the
        /// first group is used. One or two buttons are shown as they are. With three or more, the
        /// first button is shown with a "Mere" button that opens every button of the group.
        /// Identifiers count up as btn_1, btn_2, and a group without buttons yields null.
        /// </summary>
        public ButtonGroupConfiguration? GetButtonGroupConfiguration(string identifier = "")
        {
            var groups = GetDynamicButtonGroups();
            if (groups == null || !groups.Any())
                return null;

            var group = groups?.FirstOrDefault(x => x.Identifier == identifier) ?? groups?.First();

            if (group.Buttons.NotNullAndAny())
            {
                var idx = 0;
                var btnConfigs = new List<ButtonConfiguration>();

                // Count() enumerates Buttons; each branch below builds the same styled
                // ButtonConfiguration from a button model.
                if (group.Buttons.Count() == 1)
                {
                    var button0 = group.Buttons.First();
                    btnConfigs.Add(new ButtonConfiguration()
                        .SetText(button0.Title)
                        .SetIdentifier($"btn_{++idx}")
                        .SetIconBundleResource(button0.Icon)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(button0.Action));
                }
                else if (group.Buttons.Count() == 2)
                {
                    var button0 = group.Buttons.First();
                    var button1 = group.Buttons.Last();

                    btnConfigs.Add(new ButtonConfiguration()
                        .SetText(button0.Title)
                        .SetIdentifier($"btn_{++idx}")
                        .SetIconBundleResource(button0.Icon)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(button0.Action));

                    btnConfigs.Add(new ButtonConfiguration()
                        .SetText(button1.Title)
                        .SetIdentifier($"btn_{++idx}")
                        .SetIconBundleResource(button1.Icon)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(button1.Action));
                }
                else 
                {
                    var button0 = group.Buttons.First();

                    btnConfigs.Add(new ButtonConfiguration()
                        .SetText(button0.Title)
                        .SetIdentifier($"btn_{++idx}")
                        .SetIconBundleResource(button0.Icon)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(button0.Action));

                    // For a group with 4 buttons, the header shows button 1 and this "Mere"
                    // button, and the picker then lists all 4, the first included.
                    btnConfigs.Add(new ButtonConfiguration()
                        .SetText("Mere")
                        .SetIdentifier($"btn_{++idx}")
                        .SetIconBundleResource("ic_more_horiz_white_24pt")
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(() => ShowMorePicker(group)));
                }

                var grpConfig = new ButtonGroupConfiguration(
                    ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                    Orientation.Horizontal,
                    ButtonGroupConfiguration.Separator.All,
                    btnConfigs.ToArray())
                {
                    Identifier = "headerButtons"
                };

                return grpConfig;
            }

            return null;
        }

        /// <summary>
        /// Lists every button of the group with title, subtitle and icon. Selecting one runs that
        /// button's Action, and a null or empty group shows an info alert instead.
        /// </summary>
        private void ShowMorePicker(DynamicButtonGroupModel group)
        {
            if (group == null || group.Buttons.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen øvrige funktioner.", TXT.Info, TXT.Ok);
                return;
            }

            var items = new List<PickerSheetListItemModel>();
            group.Buttons.ForEach(button =>
            {
                var item = new PickerSheetListItemModel
                {
                    Title = button.Title,
                    Subtitle = button.Subtitle,
                    LeftSideImage = new ImageReference(button.Icon, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo),
                    Payload = button,
                    ItemSelected = x => button.Action()
                };
                items.Add(item);
            });
            RequestPickerSheet("Øvrige funktioner", items.ToArray());
        }
        /// <summary>
        /// The subscription is kept in valueObservables. Callbacks are marshalled to the
        /// SynchronizationContext current at subscription time, so this must be called where that
        /// context is not null.
        /// </summary>
        public void Subscribe_LocalUserLoggedIn()
        {
            valueObservables.Add(RxMessageBus.Listen<bool>("LocalUser_LoggedIn")
                .ObserveOn(System.Threading.SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    OnLocalUserLoggedIn(x);
                    // Pulses LocalUserLoggedIn to true and back to null so each login event
                    // notifies observers again.
                    LocalUserLoggedIn = true;
                    LocalUserLoggedIn = null;
                })
            );
        }

        /// <summary>
        /// Same pattern as the login subscription, on the "LocalUser_LoggedOut" channel.
        /// </summary>
        public void Subscribe_LocalUserLoggedOut()
        {
            valueObservables.Add(RxMessageBus.Listen<bool>("LocalUser_LoggedOut")
                .ObserveOn(System.Threading.SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    OnLocalUserLoggedOut(x);
                    LocalUserLoggedOut = true;
                    LocalUserLoggedOut = null;

                    // A logout also clears the application badge count to 0.
                    ApplicationBadgeCountSet = 0;
                })
            );
        }

        /// <summary>
        /// Stores the requested media picker return type from the message bus, on the subscribing
        /// thread's context.
        /// </summary>
        public void Subscribe_SetRequestedMediaPickerReturnType()
        {
            valueObservables.Add(RxMessageBus.Listen<Type>("SetRequestedMediaPickerReturnType")
                .ObserveOn(System.Threading.SynchronizationContext.Current!)
                .Subscribe(x => RequestedMediaPickerReturnType = x)
            );
        }

        /// <summary>
        /// Assigns the backing field directly, so no property setter runs when the list is
        /// replaced.
        /// </summary>
        public void SilentUpdateSectionedListItems(List<List<ListItemModel>> listItems)
        {
            _sectionedListItems = listItems;
        }
    }
}
