/*
 * Bundles a user id with that person's passport data and club.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class Passport
    {
        
        public int UserID { get; set; }
        public PersonDTOPassport Person { get; set; }
        public ClubModel Club { get; set; }
    }
}
