/*
 * Holds one additional permission request for the club office: the player, the mother club beside
 * this club, the category, the row and current pool, the status and remark, and who created it and
 * when.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A request for a player to play for this club beside the mother club.
    /// </summary>
    public class PlayerCertificateAdditionalPermissionModel
    {
        public int Id { get; set; }
        /// <summary>
        /// The player the permission is for; the creator below is kept only as a name.
        /// </summary>
        public PersonModel Person { get; set; }
        public int SportId { get; set; }
        public string MotherClubName { get; set; }
        public string ClubName { get; set; }
        public string CategoryName { get; set; }
        public string RowName { get; set; }
        public string CurrentRowAndPoolName { get; set; }
        public string StatusName { get; set; }
        public string Remark { get; set; }
        public bool CreateMember { get; set; }
        public string CreateMemberText { get; set; }
        public string CreatedByPersonName { get; set; }
        public DateTime Created { get; set; }
    }
}
