using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.User
{
    /// <summary>
    /// The signed-in user's profile as the web API sends it. ShowValidationPrompt asks the app
    /// to have the user check the profile.
    /// </summary>
    public class UserProfileModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public long PersonId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Gender { get; set; }
        public DateTime? DOB { get; set; }
        public string Address { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public int CountryId { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string ImageUrl { get; set; }
        public bool ShowValidationPrompt { get; set; }
    }
}
