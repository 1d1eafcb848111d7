using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person
{
    /// <summary>
    /// Person as the web API sends it inside members, requests and activity rows.
    /// </summary>
    public class PersonModel
    {
        public long Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public int Gender { get; set; }
        public DateTime? DOB { get; set; }
        public string ImageUrl { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Address { get; set; }
        public string ZipCity { get; set; }
        public bool? ReceiveEmailAndSMSFromClub { get; set; }
    }
}
