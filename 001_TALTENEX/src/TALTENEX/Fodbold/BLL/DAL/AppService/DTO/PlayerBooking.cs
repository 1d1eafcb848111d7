using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A player's booking or quarantine as the web API's Booking calls return it (JSON). Points is
    /// set for bookings counted in points; the others are given as days or as a period. Dates the
    /// service did not assign come as 0001-01-01.
    /// </summary>
    public class PlayerBooking
    {
        public string PlayerName { get; set; }
        public string PersonTypeName { get; set; }
        public string TeamName { get; set; }
        public string RowName { get; set; }
        public string PoolName { get; set; }
        public DateTime MatchDate { get; set; }
        public List<DateTime> MatchDates { get; set; }
        public int? Points { get; set; }
        public int? NumberOfDays { get; set; }
        public DateTime? AssignDate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
