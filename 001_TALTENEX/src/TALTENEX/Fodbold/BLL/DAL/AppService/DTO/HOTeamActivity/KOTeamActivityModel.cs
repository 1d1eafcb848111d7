/*
 * Carries a team activity in a flat form made of ids and settings: team, club Guid, type, timing,
 * meeting place, sign-up rules, payment, recurrence, deadlines, access lists, car seats and task
 * ids. Unlike TeamActivityModel, it has no properties that turn TypeId or SignUpTypeId into enums.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class KOTeamActivityModel
    {
        public int Id { get; set; }
        public int TeamId { get; set; }
        public Guid ClubId { get; set; }

        public string Name { get; set; }
        public int TypeId { get; set; }
        public string Description { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Nullable, unlike StartTime and EndTime, so an activity can have no meeting time.
        /// </summary>
        public DateTime? MeetingTime { get; set; }
        public string MeetingPlace { get; set; }
        public string StadiumText { get; set; }
        public bool UseReminderSettingsFromActivityType { get; set; }
        public int SignUpTypeId { get; set; }
        public bool ConfirmSelection { get; set; }
        public int? MaxParticipantsConfirmed { get; set; }
        public bool PaymentActivated { get; set; }
        public decimal? Price { get; set; }
        public string RecurrenceRule { get; set; }
        /// <summary>
        /// The days and hours offsets are separate nullable values, and SubscriptionDeadline below
        /// is a nullable date. Nothing in this type keeps them consistent with each other.
        /// </summary>
        public int? SubscriptionDeadlineDaysBefore { get; set; }
        public int? SubscriptionDeadlineHoursBefore { get; set; }
        public bool IsPublic { get; set; }
        public bool IsOpenForSignup { get; set; }
        public bool IsOpenForSignOff { get; set; }
        public bool IsReasonForSignOffRequired { get; set; }
        public bool IsOpenForTaskSignup { get; set; }
        public bool HideSelection { get; set; }
        public int? MaxParticipants { get; set; }
        public DateTime? SubscriptionDeadline { get; set; }
        public bool HasLimitedAccess { get; set; }
        public bool VisibleToAll { get; set; }
        /// <summary>
        /// Persons are listed as decimal values and groups as ints, so the two lists are not
        /// interchangeable.
        /// </summary>
        public List<decimal> PersonAccessList { get; set; }
        public List<int> GroupAccessList { get; set; }
        public int? MinCarSeats { get; set; }
        public bool OpenForCarSelection { get; set; }
        /// <summary>
        /// A list of integer values for the activity's tasks; it is null until a caller sets it.
        /// </summary>
        public List<int> TeamTasksList { get; set; }
    }
}
