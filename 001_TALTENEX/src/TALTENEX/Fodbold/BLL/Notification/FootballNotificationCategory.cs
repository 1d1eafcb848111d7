/*
 * Pairs a notification category identifier with its actions. Identifiers lists the known category
 * identifier strings.
 */
namespace TALTENEX.Fodbold.BLL.Notification;

using AlreTor.BLL.Notification;

public class FootballNotificationCategory {
    public static class Identifiers {
        public const string HOActivity = "ho_activity";
        public const string HOActivitySponsored = "ho_activity_sponsored";
        public const string MessageCenterReplyable = "messagecenter_replyable";
        public const string Passport = "passport";
        public const string Sponsor = "sponsor";
    }

    public string Identifier { get; set; }
    public SSNotificationAction[] Actions { get; set; }
}
