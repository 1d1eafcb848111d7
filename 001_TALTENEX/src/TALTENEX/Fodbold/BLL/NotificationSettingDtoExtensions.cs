/*
 * Produces display text and category tests for notification settings. TypeCommunicationNames lists
 * the communication channels that are switched on, and MessageCategoryDisplay joins the category
 * and the setting name. The Is… predicates classify a setting by whether its Id is in a fixed id
 * set; MessageModelExtensions forwards to those predicates.
 */
using System.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
	public static class NotificationSettingDtoExtensions
	{
	    public static string TypeCommunicationNames(this NotificationSettingDTO setting)
	    {
		    if(setting.Types.NullOrEmpty())
			    return  TXT.Get("messagesettings_off");

		    // A type counts as on when it is signed off with UserSettingId 0, or not signed off
		    // with a positive UserSettingId; this matches IsOn for non-negative ids. When no type
		    // qualifies, the text for the "messagesettings_off" key is returned.
		    var assigned = setting.Types.Where(x => (x.SignOff && x.UserSettingId == 0) || (!x.SignOff && x.UserSettingId > 0));
			if(assigned.NullOrEmpty())
				return TXT.Get("messagesettings_off");

		    string typeNames = "";
		    // The ", " separator is left out only after the element that equals the last one. For
		    // example, Mail and SMS give "Mail, SMS".
		    assigned.ForEach(x =>
		    {
			    typeNames += x.CommunicationName;

				if(x != assigned.Last())
					typeNames += ", ";
		    });

		    // This branch only logs an empty line and does not change the returned text.
		    if (setting.CategoryName == "Holdkort")
		    {
			    System.SSLogger.Log("");
		    }

			return typeNames;
	    }

	    /// <summary>
	    /// Returns null when both parts are blank; otherwise the category alone, the name alone, or
	    /// "Category - Name". Using += on a null string treats it as empty.
	    /// </summary>
	    public static string MessageCategoryDisplay(this NotificationSetting setting)
	    {
		    string res = null;
		    if (setting.CategoryName.HasVisibleCharacters())
		    {
			    res += setting.CategoryName;
		    }

		    if (setting.Name.HasVisibleCharacters())
		    {
			    if(res != null)
				    res += " - ";
			    res += setting.Name;
		    }

		    return res;
	    }

	    /// <summary>
	    /// Uses the same logic as the NotificationSetting overload, applied to the DTO type.
	    /// </summary>
	    public static string MessageCategoryDisplay(this NotificationSettingDTO setting)
	    {
		    string res = null;
		    if (setting.CategoryName.HasVisibleCharacters())
		    {
			    res += setting.CategoryName;
		    }

		    if (setting.Name.HasVisibleCharacters())
		    {
			    if (res != null)
				    res += " - ";
			    res += setting.Name;
		    }

		    return res;
	    }

	    /// <summary>
	    /// Checks whether the Id is in a fixed set; ids outside it, such as 10, return false.
	    /// </summary>
	    public static bool IsHOActivityMessage(this NotificationSetting setting)
	    {
		    return new int[] {1,
			    2,
				3,
				4,
				8,
				9,
				16,
		    }.Contains(setting.Id);
	    }

	    public static bool IsUserMessage(this NotificationSetting setting)
	    {
		    return setting.Id == 10;
	    }

	    public static bool IsHOCommunicationBoardMessage(this NotificationSetting setting)
	    {
		    return new int[]{6,7}.Contains(setting.Id);
	    }

	    public static bool IsMatchPracticeMessage(this NotificationSetting setting)
	    {
		    return new int[]
		    {
			    12,13,14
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
		    return new int[]{5,15}.Contains(setting.Id);
	    }
	}
}
