/*
 * Extends ClubModel with a club's union name, postal and contact details, and home and away kit
 * colours as FDK.ColorModel values, adding no parsing or logic of its own.
 */
using AlreTor.BLL;
using FDK = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ClubExtendedModel : ClubModel
    {
        public string UnionName { get; set; }
        
        public string Address { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string Phone2 { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        /// <summary>
        /// Six ColorModel slots, one per garment for home and away; all start null because the
        /// constructor sets nothing.
        /// </summary>
        public FDK.ColorModel HomeShirt { get; set; }
        public FDK.ColorModel HomeShorts { get; set; }
        public FDK.ColorModel HomeSocks { get; set; }
        public FDK.ColorModel AwayShirt { get; set; }
        public FDK.ColorModel AwayShorts { get; set; }
        public FDK.ColorModel AwaySocks { get; set; }

        public ClubExtendedModel()
        {
            
        }
    }
}
