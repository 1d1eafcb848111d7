/*
 * Registers this device with the backend and copies the server's reply into the local CoreSettings
 * row and GlobalApp state. UpdateDevice normalises the push token, hardware string and phone id,
 * then awaits UpdateDeviceToken. That method fills gaps from CoreSettings row 1, calls
 * ServiceAPI.Device.UpdateDeviceData and hands a non-null reply to UpdateDeviceRegisteredDate.
 * UpdateDeviceRegisteredDate saves the settings, broadcasts them on the MessageBus and then
 * reports through the completion callback, whose tutorial list UpdateDevice filters before calling
 * its own onComplete. DidProcessUpdateDevice is set just before each reported outcome.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class DeviceUtils
    {
        static bool s_didUpdateDevice = false;
        /// <summary>
        /// Set to true just before every callback invocation, on success or failure, and never set
        /// back to false in this class.
        /// </summary>
        public static bool DidProcessUpdateDevice { get; private set; }

        /// <summary>
        /// Always returns null; the outcome goes through completeAction instead. A null reply sends
        /// no callback and leaves DidProcessUpdateDevice unchanged. Any exception, including one
        /// thrown while saving the reply, reports false with no tutorials.
        /// </summary>
        public static async Task<object> UpdateDeviceToken(string pushToken, string hardwareString, string phoneId, AlreTor.BLL.Platform platform, Action<bool, List<TutorialUrlDTO>> completeAction)
        {
            try
            {
                var coreSettings = CoreSettings.GetSingle(1);

                var notificationProviderId = coreSettings.NotificationProviderId;
                // A blank token falls back to the stored one, which may be the GUID seeded by
                // LocalDBUtils.InitDB or a token saved from an earlier reply.
                if (pushToken.IsNullEmptyOrWhiteSpace())
                {
                    pushToken = coreSettings.NotificationToken;
                }

                DeviceReturnDTO dto = null;
                // A stored -1 is sent as 0; any other value, such as 42, is sent unchanged.
                var newNotificationProviderId = notificationProviderId == -1 ? 0 : notificationProviderId;
                // IsFirstRun is sent as it stands and is cleared only after a successful reply, so
                // a failed call reports a first run again on the next attempt.
                dto = await ServiceAPI.Device.UpdateDeviceData("",
                                                                pushToken,
                                                                platform,
                                                                newNotificationProviderId,
                                                                hardwareString,
                                                                phoneId,
                                                                Global.AppVersion.ToString(),
                                                                Global.OSVersion.ToString(),
                                                                GlobalApp.Instance.IsFirstRun,
                                                                coreSettings.SponsorAddsDisabled.ToBoolean());
                                                            
                if (dto != null)
                    UpdateDeviceRegisteredDate(1, dto, completeAction);

            }
            catch
            {
                DidProcessUpdateDevice = true;
                completeAction?.Invoke(false, null);
            }
            return null;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. An exception outside
        /// UpdateDeviceToken's try block, such as from the hardware or phone id lookups, is not
        /// caught here.
        /// </summary>
        public static async void UpdateDevice(string token, Action<TutorialUrlDTO[]> onComplete)
        {
            // onComplete runs only when the reply carries tutorials. It gets the array if the
            // first tutorial id is not yet in the local Tutorial table, otherwise null. Failures
            // and replies without tutorials never call onComplete.
            Action<bool, List<TutorialUrlDTO>> completeAction = (bool success, List<TutorialUrlDTO> tutorials) =>
            {
                if (tutorials.NotNullAndAny())
                {
                    if (Tutorial.SelectByTutorialId(tutorials.First().TutorialId).NullOrEmpty())
                    {
                        onComplete?.Invoke(tutorials.ToArray());
                    }
                    else
                    {
                        onComplete?.Invoke(null);
                    }
                }
            };
            // Strips angle brackets and spaces, so "<ab12 cd34>" becomes "ab12cd34"; a null token
            // stays null and is replaced by the stored token later.
            var pushToken = token?.Replace("<", "").Replace(">", "").Replace(" ", "");
            var hardware = "";
            var phoneID = "";

            // Commas in the hardware string become underscores and colons in the phone id become
            // dashes, so "aa:bb" is sent as "aa-bb".
            hardware = SystemUtils.Hardware.HardwareString.Replace(",", "_");
            phoneID = Lib.AppResources.GetPhoneID().Replace(":", "-");
            await UpdateDeviceToken(pushToken, hardware, phoneID, Global.AppPlatform, completeAction);

            // Set once the await finishes, whether or not the update succeeded, since
            // UpdateDeviceToken catches its own exceptions.
            s_didUpdateDevice = true;
        }

        /// <summary>
        /// Copies the reply into the settings row, saves it and publishes it before updating
        /// GlobalApp and calling completeAction, so CoreSettingsUpdated subscribers receive
        /// already-saved values.
        /// </summary>
        static void UpdateDeviceRegisteredDate(int coreSettingsId, DeviceReturnDTO dto, Action<bool, List<TutorialUrlDTO>> completeAction)
        {
            var coreSettings = CoreSettings.GetSingle(coreSettingsId);
            // The reminder popup count is cleared only when the subscription end date changes, for
            // example after a renewal. Both dates are stored as ticks, so the comparison is exact.
            if (coreSettings.SubscriptionDateTo != dto.SubscriptionDateTo.Ticks)
                coreSettings.SubscriptionReminderPopupCount = default;

            coreSettings.NotificationProviderId = dto.ID;
            coreSettings.NotificationToken = dto.Token;
            coreSettings.DeviceRegistered = dto.Inserted.Ticks;
            coreSettings.SubscriptionDateTo = dto.SubscriptionDateTo.Ticks;
            coreSettings.NoExpire = dto.NoExpire;
            coreSettings.AppStoreUrl = dto.AppStoreUrl;
            coreSettings.GooglePlayUrl = dto.GooglePlayUrl;
            coreSettings.SoccerRulesUrl = dto.SoccerLawUrl;
            coreSettings.SoccerRulesBaseUrl = dto.SoccerBaseLawUrl;
            coreSettings.TeamCardHelpPageUrl = dto.TeamCardHelpPageUrl;
            coreSettings.TeamCardHelpPageBaseUrl = dto.TeamCardHelpPageBaseUrl;
            coreSettings.GATrackingID = dto.GATrackingID;
            coreSettings.ClubSearchThrottle = dto.ClubSearchThrottle;
            coreSettings.IsNotificationEnabled = dto.AcceptNotification.ToInt();

            coreSettings.Save();
            MessageBus.Current.SendMessage(coreSettings, "CoreSettingsUpdated");

            GlobalApp.Instance.IsFirstRun = false;
            GlobalApp.Instance.UpdateVersion = dto.Version;
            GlobalApp.Instance.ForceVersionUpdate = dto.ForceVersionUpdate;
            GlobalApp.Instance.VersionUpdatePopupContent = dto.VersionUpdatePopupContent;
            // Limits of zero or below from the server leave the current GlobalApp values in place.
            if (dto.MaxImageUploadSizePx > 0)
                GlobalApp.Instance.MaxImageUploadSizePx = dto.MaxImageUploadSizePx;
            if (dto.MaxImageUploadCompression > 0)
                GlobalApp.Instance.MaxImageUploadCompression = dto.MaxImageUploadCompression;
            Console.WriteLine("UpdateDeviceRegisteredDate complete." + "\n" + "\tProviderId: {0}" + "\n" + "\tDevice registered: {1}" + "\n" + "\tSubscription expires: {2}" + "\n" + "\tNo expire: {3}", dto.ID, dto.Inserted, dto.SubscriptionDateTo, dto.NoExpire);


            // Tutorials are passed on at most once per session: after the first hand-off,
            // HasShownTutorialInSession makes later replies report null.
            if (dto.TutorialUrlList.NotNullAndAny() && !GlobalApp.Instance.HasShownTutorialInSession)
            {
                var tutorial = Tutorial.SelectByTutorialId(dto.TutorialUrlList.First().TutorialId);
                DidProcessUpdateDevice = true;
                completeAction?.Invoke(true, dto.TutorialUrlList);

                GlobalApp.Instance.HasShownTutorialInSession = true;
            }
            else
            {
                DidProcessUpdateDevice = true;
                completeAction?.Invoke(true, null);
            }
        }
    }
}
