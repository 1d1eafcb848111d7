/*
 * Reads a notification setting type: whether it is switched on, and which communication channel
 * its CommunicationId names.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL
{
	public static class NotificationSettingTypeDtoExtensions
	{
		public static bool IsOn(this NotificationSettingTypeDTO x)
		{
			// SignOff inverts the meaning of the user setting. Without SignOff, the type is on
			// only when UserSettingId is positive; with SignOff, it is on only when UserSettingId
			// is 0 or below.
			var res = x.UserSettingId > 0;
			if (x.SignOff)
				res = !res;

			return res;
		}

		public static bool IsSMS(this NotificationSettingTypeDTO x)
	    {
		    return x.CommunicationId == (int)MessageCommunicationType.Enum.SMS;
	    }

		public static bool IsEmail(this NotificationSettingTypeDTO x)
	    {
		    return x.CommunicationId == (int)MessageCommunicationType.Enum.Mail;
	    }

		public static bool IsSecondaryEmail(this NotificationSettingTypeDTO x)
		{
			return x.CommunicationId == (int)MessageCommunicationType.Enum.SecondaryEmail;
		}
	}
}
