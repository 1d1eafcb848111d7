using System;
using System.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    /// <summary>
    /// Helpers on a notification setting. They summarise which channels are active, build a display
    /// title, group the setting by its numeric Id and detect an app-notification channel. The Id
    /// checks compare against fixed lists, and the inline comments name each category.
    /// </summary>
    public static class NotificationSettingExtensions
    {
        public static string TypeCommunicationNames(this NotificationSetting setting)
        {
            // An empty or missing type list is shown with the same localized "off" text as a list
            // where no type is active.
            if (setting.TypeList.NullOrEmpty())
            {
                return TXT.Get("messagesettings_off");
            }

            // Uses the same rule as IsOn in NotificationSettingCommunicationTypeExtensions,
            // written inline: a sign-off type is active with no user setting, and an opt-in type
            // is active with one.
            var assigned = setting.TypeList.Where(x => (x.IsSignOff && x.UserSettingId == 0) || (!x.IsSignOff && x.UserSettingId > 0));

            if (assigned.NullOrEmpty())
            {
                return TXT.Get("messagesettings_off");
            }

            // Active channel names are joined with ", ", so active SMS and Email give "SMS,
            // Email". The separator is skipped only for the element that Last() returns.
            var st = "";
            assigned.ForEach(x => {
                st += x.CommunicationName;
                if (x != assigned.Last())
                {
                    st += ", ";
                }
            });

            if (setting.CategoryName == "Holdkort")
            {
                System.SSLogger.Log("");
            }
            return st;
        }

        public static string MessageCategoryDisplay(this NotificationSetting setting)
        {
            // r starts as null so the " - " separator is added only after a category was appended.
            // The result is "Category - Name", one part alone, or null when both are blank; += on
            // a null string just concatenates.
            string r = null;
            if (setting.CategoryName.HasVisibleCharacters())
            {
                r += setting.CategoryName;
            }

            if (setting.Name.HasVisibleCharacters())
            {
                if (r != null)
                {
                    r += " - ";
                }
                r += setting.Name;
            }
            return r;
        }

        public static bool IsHOActivityMessage(this NotificationSetting setting)
        {
            // Returns true only when Id is one of the seven activity message Ids listed below.
            return new int[] {
                    1,  //Tilmelding nødvendig
                    2,  //Betalt
                    3,  //Deadline for tilmelding
                    4,  //Aktivitetsgennemgang
                    8,  //Deadline for betaling
                    9,  //Reminder for betaling
                    16  //Dommer
            }.Contains(setting.Id);
        }

        public static bool IsUserMessage(this NotificationSetting setting)
        {
            return setting.Id == 10;
        }

        public static bool IsHOCommunicationBoardMessage(this NotificationSetting setting)
        {
            return new int[] {
                    6,  //Indlæg på opslagstavlen
                    7   //Svar på indlæg på opslagstavlen
            }.Contains(setting.Id);
        }

        public static bool IsMatchPracticeMessage(this NotificationSetting setting)
        {
            // Ids 12, 13 and 14 form this group, and the three single-Id checks below test each of
            // them on its own.
            return new int[] {
                    12,  //Requested
                    13,  //Response
                    14   //ResponseStateUpdated
            }.Contains(setting.Id);
        }

        public static bool IsMatchPracticeRequestMessage(this NotificationSetting setting)
        {
            return setting.Id == 12;
        }

        public static bool IsMatchPracticeResponseMessage(this NotificationSetting setting)
        {
            return setting.Id == 13;
        }

        public static bool IsMatchPracticeResponseStatusMessage(this NotificationSetting setting)
        {
            return setting.Id == 14;
        }

        public static bool IsExerciseTraining(this NotificationSetting setting)
        {
            return setting.Id == 30;
        }

        public static bool IsMatchTeamCardMessage(this NotificationSetting setting)
        {
            // Ids 5 and 15 are the team card created and team card updated messages.
            return new int[] {
                    5,  //Holdkort lavet
                    15  //Opdatering af holdkort    
            }.Contains(setting.Id);
        }

        public static bool IsAppNotificationsEnabled(this NotificationSetting setting)
        {
            // Matches the exact channel name "App Notifikation", not CommunicationId 3. It checks
            // only that such a type is listed, not whether it is on.
            var _doesContainAppNotifications = false;
            setting.TypeList.ForEach(x =>
            {
                if (x.CommunicationName == "App Notifikation")
                {
                    _doesContainAppNotifications = true;
                }
            });
            return _doesContainAppNotifications;
        }
    }
}
