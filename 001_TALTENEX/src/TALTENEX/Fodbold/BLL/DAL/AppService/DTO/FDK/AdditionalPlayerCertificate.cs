/*
 * Pairs a club with a row name, as plain data.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class AdditionalPlayerCertificate
    {
        public ClubModel Club { get; set; }
        public string RowName { get; set; }
    }
}
