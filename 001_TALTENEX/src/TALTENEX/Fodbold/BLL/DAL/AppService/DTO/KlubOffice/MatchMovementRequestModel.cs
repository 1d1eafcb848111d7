/*
 * Holds one match movement request for the club office: the match and its teams with logos, its
 * row and pool, the proposed time and stadium next to the original ones, and who asked and when.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A request to move a match: the new time and stadium beside the original ones.
    /// </summary>
    public class MatchMovementRequestModel
    {
        public int Id { get; set; }
        public int MatchId { get; set; }
        public int PoolId { get; set; }
        public string HomeTeamName { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        public string AwayTeamName { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public string RowName { get; set; }
        public string PoolName { get; set; }
        public DateTime MatchDateTime { get; set; }
        /// <summary>
        /// The Org prefix marks the original value, so MatchDateTime and StadiumName are the
        /// proposed ones.
        /// </summary>
        public DateTime OrgMatchDateTime { get; set; }
        public string StadiumName { get; set; }
        public string OrgStadiumName { get; set; }
        public string MatchChangeAmountName { get; set; }
        /// <summary>
        /// A full PersonModel, unlike CreatedByPersonName on the permission model, which is text
        /// only.
        /// </summary>
        public PersonModel CreatedBy { get; set; }
        public DateTime Created { get; set; }
    }
}
