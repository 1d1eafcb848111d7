namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Approves a new member request with the member data as the club office has edited it;
    /// BirthDate is sent as DateTime ticks.
    /// </summary>
    public class KONewMemberModel
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public long BirthDate { get; set; }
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
        public int TeamId { get; set; }
        public bool GetPlayerCertificate { get; set; }
    }
}
