namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.User
{
    /// <summary>
    /// A user as sent to create or update the account; BirthDate is DateTime ticks.
    /// ContactPersonId is the signed-in person who creates an account for someone else.
    /// </summary>
    public class UserModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int GenderId { get; set; }
        public long BirthDate { get; set; }
        public string Address { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public int CountryId { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string AppleId { get; set; }
        public long FacebookId { get; set; }
        public bool NotifyRefAddressChanges { get; set; }
        public long? ContactPersonId { get; set; }
    }
}
