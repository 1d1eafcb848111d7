/*
 * Holds one national team match for a feed tile. It has schedule, team and opponent names and
 * images, stadium, TV and ticket details, and stores placement and gender as raw integer ids. Two
 * read-only properties turn those ids into enums through ToEnum on every read, so they always
 * follow the stored ids.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed
{
    public class NationalTeamMatch
    {
        public int Id { get; set; }
        public DateTime MatchDate { get; set; }
        public string MatchTime { get; set; }
        public string MatchName { get; set; }
        public string TeamName { get; set; }
        public int TeamTypeId { get; set; }
        public string TeamImageUrl { get; set; }
        public string OpponentName { get; set; }
        public string OpponentImageUrl { get; set; }
        public string StadiumName { get; set; }
        public int PlacementId { get; set; }
        public int GenderId { get; set; }
        public string WebUrl { get; set; }
        public string TVChannel { get; set; }
        public string TVChannelImageUrl { get; set; }
        public string TileBackgroundImageUrl { get; set; }
        public string TicketUrl { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime TicketSaleStart { get; set; }
        public bool TicketSoldOut { get; set; }
        /// <summary>
        /// Worked out from PlacementId each time it is read, not stored. Setting PlacementId
        /// changes this value at once.
        /// </summary>
        public PlayingFieldLocationType PlayingFieldLocation => PlacementId.ToEnum<PlayingFieldLocationType>();
        public Gender Gender => GenderId.ToEnum<Gender>();
    }
}
