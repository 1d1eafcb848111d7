/*
 * Base model for a team activity. It holds the name, type, description, start, end and meeting
 * times, sign-up rules and limits, optional match and team ids, payment price and fee, recurrence
 * data, sign-up deadlines, access flags and car seat settings. Type and SignUpType are read-only
 * views that turn TypeId and SignUpTypeId into enums through ToEnum each time they are read, so
 * changing the ids changes them at once. TeamActivityDetailModel inherits all of this.
 */
using Newtonsoft.Json;
using System;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamActivityModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int TypeId { get; set; }
        public string Description { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime? MeetingTime { get; set; }
        public string MeetingPlace { get; set; }
        public string StadiumText { get; set; }
        public bool UseReminderSettingsFromActivityType { get; set; }
        /// <summary>
        /// Computed and not stored, so a serializer writing this object may also write this value.
        /// Only TypeId can be set.
        /// </summary>
        public TeamActivityType Type => TypeId.ToEnum<TeamActivityType>();
        public int SignUpTypeId { get; set; }
        public SignUpType SignUpType => SignUpTypeId.ToEnum<SignUpType>();
        public bool ConfirmSelection { get; set; }
        /// <summary>
        /// Two nullable caps, one for confirmed participants and one overall. Null means no cap is
        /// set, and this type does not check one against the other.
        /// </summary>
        public int? MaxParticipantsConfirmed { get; set; }
        public int? MaxParticipants { get; set; }
        public int? MatchId { get; set; }
        public int? FodaTeamId { get; set; }
        public int KOTeamId { get; set; }
        public bool PaymentActivated { get; set; }
        public decimal? Price { get; set; }
        public decimal? AdministrationFee { get; set; }
        /// <summary>
        /// Set when this activity belongs to a recurring series. RecurrenceRule and RecurrenceText
        /// below hold the rule and its text.
        /// </summary>
        public int? RecurrenceParentId { get; set; }
        public string RecurrenceRule { get; set; }
        public int? SubscriptionDeadlineDaysBefore { get; set; }
        public int? SubscriptionDeadlineHoursBefore { get; set; }
        public string RecurrenceText { get; set; }
        public bool IsPublic { get; set; }
        public bool IsOpenForSignup { get; set; }
        /// <summary>
        /// Spelled IsOpenForSignoff here but IsOpenForSignOff in KOTeamActivityModel, so these
        /// members do not match exactly by name.
        /// </summary>
        public bool IsOpenForSignoff { get; set; }
        public bool IsReasonForSignOffRequired { get; set; }
        public bool IsOpenForTaskSignup { get; set; }
        public bool HideSelection { get; set; }
        public DateTime? SubscriptionDeadline { get; set; }
        public bool HasLimitedAccess { get; set; }
        public bool VisibleToAll { get; set; }
        public int? MinCarSeats { get; set; }
        public bool OpenForCarSelection { get; set; }
        public bool HasSignUpPerson { get; set; }
    }
}
