/*
 * Message kinds numbered from Undefined 0; the Obsolete attribute below, which needs this System
 * import, points to NotificationSetting instead.
 */
using System;

namespace TALTENEX.Fodbold.BLL{

	/// <summary>
	/// Without the error flag set, uses still build and only warn.
	/// </summary>
	[Obsolete("Kasper siger den snart udgår - map to NotificationSetting")]
	public enum MessageCenterMessageType
	{
		Undefined,
		HO_SMS,
		HO_Email,
		HO_Reminder,
		HO_StatusChangeFromPlayer,
		HO_StatusChange,
		HO_TaskStatusChangeFromPlayer,
		HO_TaskStatusChange,
		HO_Comment,
		HO_NewMessage,
		TeamCardReminder,
		ClubLicenseRequest,
		HO_CommunicationBoardPost,
		HO_CommunicationBoardPostComment,
		MatchPracticeRequest,
		MatchPracticeResponse,
		MatchPracticeResponseStatus
	}

}
