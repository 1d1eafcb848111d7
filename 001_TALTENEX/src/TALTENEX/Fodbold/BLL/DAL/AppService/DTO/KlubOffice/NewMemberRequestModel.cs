using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A request to become a member of the club. The person fields carry the same names as on
    /// KONewMemberModel, which the approval form is filled from property by property.
    /// </summary>
    public class NewMemberRequestModel
    {
        public int MemberNewId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? BirthDate { get; set; }
        public int GenderId { get; set; }
        public string Address { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public int? CountryId { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Telephone { get; set; }
        public bool ReceiveEmailAndSMSFromClub { get; set; }
        public string ContactPersonEmails { get; set; }
        public string Remark { get; set; }
        public string SportName { get; set; }
        public string DepartmentName { get; set; }
        public KOClubTeam[] KOClubTeamList { get; set; }
        public bool ShowPreviousClub { get; set; }
        public int? PreviousClubId { get; set; }
        public string ForeingPlayerMessage { get; set; }
        public bool ShowGetPlayerCertificate { get; set; }
        public bool SetGetPlayerCertificate { get; set; }
        public bool HasOrder { get; set; }
        public bool IsProcessed { get; set; }
        public bool IsWaitingTALTENEX { get; set; }
        public DateTime Created { get; set; }
    }
}
