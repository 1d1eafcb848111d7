using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A club the user has club office access to. ClubId is the club system's id, FodaClubId the
    /// football association's; IsSelected marks the club the user works in now.
    /// </summary>
    public class ClubAccessModel
    {
        public int SystemAccountId { get; set; }
        public Guid ClubId { get; set; }
        public int FodaClubId { get; set; }
        public string ClubName { get; set; }
        public string ClubLogoUrl { get; set; }
        public bool IsSelected { get; set; }
    }
}
