/*
 * Loads the user's notification settings from the message API, groups them by category, and turns
 * each setting into a collapsed list tile with one checkbox per communication channel. A checkbox
 * change goes to CommunicationTypeSettingChanged. That method either asks for SMS confirmation,
 * parks the choice for a secondary-email dialog, shows an app-notifications-disabled notice, or
 * runs the update command. The update command inserts or deletes the user's row on the server.
 * UpdateNotificationSettings then writes the resulting id into the in-memory settings and rebuilds
 * the tiles, so the checkbox state always comes from NotificationSettings.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using static AlreTor.BLL.RxUI.RxInteraction;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels.Settings
{
    public class NotificationSettingsViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Outer list holds one group per category name and each inner list holds that category's
        /// settings. GetNotificationSettingsImpl fills it, and UpdateTiles and
        /// UpdateNotificationSettings read it.
        /// </summary>
        private List<List<NotificationSetting>> _notificationSettings;

        public List<List<NotificationSetting>> NotificationSettings
        {
            get { return _notificationSettings; }
            set { this.RaiseAndSetIfChanged(ref _notificationSettings, value); }
        }

        /// <summary>
        /// UpdateTiles sets this to true once any setting reports app notifications. Nothing here
        /// sets it back to false, so it stays true across later rebuilds.
        /// </summary>
        private bool _doesContainAppNotifications;

        private bool? _notifyAppNotificationsDisabled;

        /// <summary>
        /// The view watches this flag. This class only ever sets it to true, when local app
        /// notifications are off and an app-notification channel is involved.
        /// </summary>
        public bool? NotifyAppNotificationsDisabled
        {
            get { return _notifyAppNotificationsDisabled; }
            set { this.RaiseAndSetIfChanged(ref _notifyAppNotificationsDisabled, value); }
        }

        private bool? _showEmailDialog;

        /// <summary>
        /// Set to true when the user checks the secondary-email channel while no secondary email is
        /// stored. The pending setting and type keep that choice until the dialog is resolved.
        /// </summary>
        public bool? ShowEmailDialog
        {
            get { return _showEmailDialog; }
            set { this.RaiseAndSetIfChanged(ref _showEmailDialog, value); }
        }

        /// <summary>
        /// Holds the setting that opened the email dialog. It is cleared after every update attempt
        /// and by ResetCommunicationTypeSettingChanged.
        /// </summary>
        private NotificationSetting _pendingNotificationSetting;

        public NotificationSetting PendingNotificationSetting
        {
            get { return _pendingNotificationSetting; }
            set { this.RaiseAndSetIfChanged(ref _pendingNotificationSetting, value); }
        }

        private NotificationSettingCommunicationType _pendingCommunicationType;

        public NotificationSettingCommunicationType PendingCommunicationType
        {
            get { return _pendingCommunicationType; }
            set { this.RaiseAndSetIfChanged(ref _pendingCommunicationType, value); }
        }

        /// <summary>
        /// Built on each read, so the text quotes the current localized cancel label.
        /// </summary>
        public string SecondaryEmailDialogMessage
        {
            get { return $"Bemærk: Hvis du trykker '{TXT.Get("cancel")}' bliver den indstilling du lige slog til, automatisk slået fra igen."; }
        }

        public SettingsViewModel SettingsVM { get; set; }

        #endregion

        #region Constructors

        public NotificationSettingsViewModel(string underlyingViewModelProviderId) : base()
        {
            // The cast throws if the provider id resolves to a view model of another type.
            SettingsVM = (SettingsViewModel)ViewModelProvider.Instance.Get(underlyingViewModelProviderId);
            AnalyticsTrackingSegment = TrackingAppSegment.IS;
        }
        #endregion

        #region IViewModel Command Implementation

        public ReactiveCommand<Unit, List<List<NotificationSetting>>> GetNotificationSettings
        {
            // Each read creates a new command instance, so results are only seen by subscribers of
            // the instance that was executed.
            get { return ReactiveCommand.CreateFromTask(_ => GetNotificationSettingsImpl()); }
        }

        public ReactiveCommand<(NotificationSetting setting, NotificationSettingCommunicationType communicationType, bool isChecked), bool> UpdateNotificationSettingCommunicationType
        {
            // The result is true whenever no exception was thrown, even when the server reported a
            // failure and an alert was shown.
            get { return ReactiveCommand.CreateFromTask<(NotificationSetting setting, NotificationSettingCommunicationType communicationType, bool isChecked), bool>(UpdateNotificationSettingCommunicationTypeImpl); }
        }

        private async Task<List<List<NotificationSetting>>> GetNotificationSettingsImpl()
        {
            try
            {
                IsBusy = true;

                var settings = await MessageAPI.GetNotificationSettingList();

                // A device id above zero means a registered device. Its AcceptNotification flag is
                // copied into the local settings row with id 1, which the app-notification checks
                // later read through CoreSettings.Get().
                var deviceID = CoreSettings.GetDeviceID();
                if (deviceID > 0)
                {
                    var device = await ServiceAPI.Device.GetDevice(deviceID);

                    if (device != null)
                    {
                        var coreSettings = CoreSettings.GetSingle(1);
                        coreSettings.IsNotificationEnabled = device.AcceptNotification.ToInt();
                        coreSettings.Save();
                    }
                }

                // IsBusy is cleared before grouping. A null list from the API returns null and
                // leaves NotificationSettings unchanged.
                IsBusy = false;

                if (settings != null)
                {
                    // Grouping is by the CategoryName value. For example, three settings spread
                    // over two categories give two inner lists.
                    NotificationSettings = AlreTor.BLL.DAL.Remote.Service.DTO.BaseGroupableDTO.GroupBy(settings, "CategoryName"); ;

                    return NotificationSettings;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the fetch, device lookup or save returns null, and IsBusy is
                // reset so the view does not stay busy.
                IsBusy = false;
                return null;
            }
        }

        private async Task<bool> UpdateNotificationSettingCommunicationTypeImpl((NotificationSetting setting, NotificationSettingCommunicationType communicationType, bool isChecked) data)
        {
            try
            {
                var setting = data.setting;
                var communicationType = data.communicationType;
                var isChecked = data.isChecked;

                IsBusy = true;

                // This only raises the notice; the server update below still runs.
                if (communicationType.IsAppNotification() //Brugeren er i gang med at slå en Apmeddelelses-indstilling til
                    && CoreSettings.Get().IsNotificationEnabled == 0 //Men der ud fra den lokale instilling @Settings.IsNotificationEnabled == false er Appmeddelelse til nu.
                    && isChecked) // Brugeren har netop slået denne meddelelsestype til igen.
                {
                    // Giv besked om appmeddelelse er deaktiverede.
                    NotifyAppNotificationsDisabled = true;
                }

                // An insert is needed when the new checkbox state differs from IsSignOff, and a
                // delete when they match. For example, IsSignOff false and checked true inserts a
                // row, while IsSignOff true and checked true deletes the existing row.
                if (isChecked != communicationType.IsSignOff) // @isChecked og signoff er forskellige.
                {
                    DBReturnStatus response = await MessageAPI.InsertNotificationSettingCommunication(setting.Id, communicationType.CommunicationId);

                    if (response.IsSuccess)
                    {
                        // ReturnValue becomes the channel's UserSettingId, so a later toggle can
                        // delete that row.
                        UpdateNotificationSettings(setting.Id, communicationType.CommunicationId, response.ReturnValue);
                    }
                    else
                    {
                        ShowAlertDialog(response.MessageText, TXT.Error, TXT.Ok);
                        // Rebuilding from the unchanged model puts the checkbox back in its stored
                        // state.
                        UpdateTiles();
                    }
                }
                else // @isChecked og signoff er ens.
                {
                    // If UserSettingId has no value, .Value throws and the catch returns false.
                    DBReturnStatus response = await MessageAPI.DeleteNotificationSettingCommunication(communicationType.UserSettingId.Value);

                    if (response.IsSuccess)
                    {
                        UpdateNotificationSettings(setting.Id, communicationType.CommunicationId, null);
                    }
                    else
                    {
                        ShowAlertDialog(response.MessageText, TXT.Error, TXT.Ok);
                        UpdateTiles();
                    }
                }

                // Clearing here ends any pending email-dialog choice, whatever the server
                // answered.
                PendingNotificationSetting = null;
                IsBusy = false;

                return true;
            }
            catch
            {
                // Failures from the API calls or from reading UserSettingId end up here.
                PendingNotificationSetting = null;
                IsBusy = false;
                return false;
            }
        }

        #endregion

        #region ViewModel Event Handling

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // Settings are fetched only on the first resume. Later resumes keep the list that is
            // already loaded.
            if (firstResume)
            {
                // Hent indstillingerne for meddelelser
                GetNotificationSettings.Execute().Subscribe();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        public void UpdateTiles()
        {
            // Starts from the current estimate and only ever raises it.
            float estimatedListItemsHeight = EstimatedListItemsHeight;

            // Builds sectioned list items grouped by CategoryName. Each item's Payload starts out
            // as its NotificationSetting.
            var tmp = ListItemModelFactory.Wrap(
                NotificationSettings.Flatten(),
                "CategoryName",
                TileIdentifier.MultipleCheckboxesListItem,
                new ListItemModelFactory.NoFormattingWrappingDataSource<string>()
            );

            // Items that have channels get their Payload replaced in place by a CheckboxListModel.
            // Items without channels keep their original payload and configuration.
            tmp.Flatten().ForEach(x =>
            {
                var item = (NotificationSetting)x.Payload;

                if (item != null && item.TypeList.NotNullAndAny())
                {
                    var list = new List<CheckboxItemModel>();
                    item.TypeList.ForEach(t =>
                    {
                        // The checkbox id is the CommunicationId, which
                        // CommunicationTypeSettingChanged uses to find the channel again.
                        list.Add(new CheckboxItemModel()
                        {
                            Id = t.CommunicationId,
                            Text = t.CommunicationName,
                            InitiallyChecked = t.IsOn(),
                            CheckedChanged = (isChecked, id) =>
                            {
                                CommunicationTypeSettingChanged(item, id, isChecked);
                            },
                            Enabled = t.IsEditable
                        });
                    });

                    var model = new CheckboxListModel()
                    {
                        Title = item.Name,
                        Details = item.Remark,
                        CheckboxItems = list
                    };

                    x.Payload = model;
                    x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.MultipleCheckboxesListItem)
                    {
                        ShowVisualClickEffect = false,
                        UnderlyingViewModelProviderId = RuntimeID
                    };

                    // Every category section with checkbox items starts collapsed.
                    x.Section.CollapsibleState = AlreTor.BLL.ListSectionCollapsibleState.Collapsed;

                    x.SectionHeaderConfiguration.Height = StyleManager.Dimension.SectionHeaderHeight;
                    x.SectionHeaderConfiguration.TopPadding = 15;

                    if (!_doesContainAppNotifications) // Hvis vi ikke allerede kender appnotifikationernes status
                    {
                        _doesContainAppNotifications = item.IsAppNotificationsEnabled(); // Hvis denne settingItem/Node indeholder App-notifikationer, så opdater listens _doesContainAppNotifications variabel (mindst ét element skal til at indeholde AppNotifikationer)
                    }

                    //Configure presetHeight to allow user, if he has all items expanded, to collapse those lists that has less items than 5 items
                    x.PresetCellHeight = 90 + (list.Count * 45);
                    // The height is 90 plus 45 per checkbox, so three channels give 225. The
                    // largest height found is kept as the list estimate.
                    if (x.PresetCellHeight > estimatedListItemsHeight)
                    {
                        estimatedListItemsHeight = (float)x.PresetCellHeight;
                    }
                }
            });

            EstimatedListItemsHeight = estimatedListItemsHeight;

            // Show info tile only when this list contains Appnotifications
            if (CoreSettings.Get().IsNotificationEnabled == 0 && _doesContainAppNotifications)
            {
                // This is only raised when at least one setting reported app notifications and the
                // local flag is off.
                NotifyAppNotificationsDisabled = true;
            }

            // Tilføj info tile øverst
            tmp.Insert(0, new List<ListItemModel>()
            {
                new ListItemModel()
                {
                    // The info tile is inserted at index 0 as its own non-collapsible section with
                    // an empty header, so it sits above every category.
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = "Her kan du styre hvad der videresendes fra beskedcenteret og hvordan",
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView),
                    Section = new AlreTor.BLL.DataSet.SectionInfo() { Collapsible = false },
                    SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                    {
                        IgnoreTitle = true,
                        Height = 0
                    }
                }
            });

            // Assigning the whole list replaces what the view shows.
            SectionedListItems = tmp;
        }

        /// <summary>
        /// Branch order matters. SMS is checked first, then a missing secondary email, then locally
        /// disabled app notifications, and otherwise the update runs directly. The SMS and email
        /// branches apply only when checking a box. The app-notification branch applies to both
        /// checking and unchecking and sends nothing to the server.
        /// </summary>
        private async void CommunicationTypeSettingChanged(NotificationSetting setting, int communicationTypeId, bool isChecked)
        {
            var communicationType = setting.TypeList.FirstOrDefault(x => x.CommunicationId == communicationTypeId);

            if (communicationType != null)
            {
                if (isChecked && communicationType.IsSMS())
                {
                    // With a visible mobile number, only the Confirm choice updates the server.
                    // The terms choice opens a browser and cancel does nothing.
                    if (AuthorizationUtils.LocalUser.Mobile.HasVisibleCharacters())
                    {
                        var response = await AwaitConfirmationDialog(TXT.Get("ho_sms_notificationsetting_info"), TXT.Get("info")
                            , true
                            , new Command() { CommandName = TXT.Get("activate_sms"), CommandRecoveryOption = Command.RecoveryOption.Confirm }
                            , new Command() { CommandName = $"{TXT.Get("read")} {TXT.Get("terms_and_conditions")}", CommandRecoveryOption = Command.RecoveryOption.Custom1 }
                            , Command.CancelOption());

                        if (response == Command.RecoveryOption.Confirm)
                        {
                            await UpdateNotificationSettingCommunicationType.Execute((setting, communicationType, isChecked));
                        }
                        else if (response == Command.RecoveryOption.Custom1)
                        {
                            string sMSterms = "https://www.association.example/system/privatlivspolitik/";
                            BrowserUtils.LaunchBrowser(sMSterms);
                        }
                    }
                    else
                    {
                        // Without a mobile number, the user is only offered the profile page.
                        var response = await AwaitConfirmationDialog(TXT.Get("sms_activated_user_mobile_missing_please_add"), TXT.Get("note"), new Command() { CommandName = TXT.Get("go_to_the_profile_page"), CommandRecoveryOption = Command.RecoveryOption.Custom1 }, Command.CancelOption());

                        if (response == Command.RecoveryOption.Custom1)
                        {
                            RequestPage("UserAccount");
                        }
                    }
                    // After a confirmed update the model already holds the new id, so the box
                    // stays checked. Otherwise the rebuild reverts it.
                    UpdateTiles();
                }
                else if (isChecked && communicationType.IsSecondaryEmail() && UserAccount.GetSecondaryEmail().HasNoVisibleCharacters())
                {
                    // No server call happens here. The view completes or cancels the change using
                    // the pending values.
                    PendingNotificationSetting = setting;
                    PendingCommunicationType = communicationType;
                    ShowEmailDialog = true;
                }
                else if (communicationType.IsAppNotification() && CoreSettings.Get().IsNotificationEnabled == 0)
                {
                    // Nothing is sent to the server, and the rebuild reverts the checkbox.
                    NotifyAppNotificationsDisabled = true;
                    UpdateTiles();
                }
                else
                {
                    await UpdateNotificationSettingCommunicationType.Execute((setting, communicationType, isChecked));
                }
            }
            else
            {
                // Reached when the checkbox id matches no channel in this setting.
                ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }

        public void ResetCommunicationTypeSettingChanged()
        {
            // Clearing both values and rebuilding returns the checkbox that opened the email
            // dialog to its stored state.
            PendingNotificationSetting = null;
            PendingCommunicationType = null;
            UpdateTiles();
        }

        public void UpdateNotificationSettings(int settingId, int communicationTypeId, int? userSettingId)
        {
            // Searches all categories for the setting id, then the channel by CommunicationId. A
            // null userSettingId marks the row as deleted.
            var setting = NotificationSettings.Flatten().FirstOrDefault(x => x.Id == settingId);

            if (setting != null)
            {
                var communicationType = setting.TypeList.FirstOrDefault(x => x.CommunicationId == communicationTypeId);

                if (communicationType != null)
                {
                    communicationType.UserSettingId = userSettingId;
                }
            }

            // Tiles are rebuilt even when no setting or channel matched.
            UpdateTiles();
        }

        #endregion
    }
}
