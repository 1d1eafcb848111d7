/*
 * Interprets one communication channel entry of a notification setting. For IsOn, a positive
 * UserSettingId marks a stored user choice, and for sign-off entries that choice means off, so the
 * result is inverted. For example, IsSignOff true with UserSettingId 0 is on. CommunicationId 1 to
 * 4 map to SMS, email, app notification and secondary email.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class NotificationSettingCommunicationTypeExtensions
    {
        public static bool IsOn(this NotificationSettingCommunicationType x)
        {
            var res = x.UserSettingId > 0;
            return x.IsSignOff ? !res : res;
        }
        public static bool IsSMS(this NotificationSettingCommunicationType x)
        {
            return x.CommunicationId == 1;
        }
        public static bool IsEmail(this NotificationSettingCommunicationType x)
        {
            return x.CommunicationId == 2;
        }
        public static bool IsAppNotification(this NotificationSettingCommunicationType x)
        {
            return x.CommunicationId == 3;
        }
        public static bool IsSecondaryEmail(this NotificationSettingCommunicationType x)
        {
            return x.CommunicationId == 4;
        }
    }
}
