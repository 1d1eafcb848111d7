/*
 * Has only names, logo URLs, the level and times, so a row can be shown without the ids that
 * PracticeMatchRequestDetailModel carries to refill the form.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A practice match request in the club office list.
    /// </summary>
    public class PracticeMatchRequestModel
    {
        public int Id { get; set; }
        public string TeamName { get; set; }
        public string TeamLogoUrl { get; set; }
        public string OpponentTeamName { get; set; }
        public string OpponentTeamLogoUrl { get; set; }
        public string StadiumName { get; set; }
        public DateTime MatchDateTime { get; set; }
        public DateTime Created { get; set; }
        public string LevelName { get; set; }
    }
}
