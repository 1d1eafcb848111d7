/*
 * Pairs a banner position DTO with its banner ID.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.DFP
{
    public class DfpItem
    {
        public DFPBannerPositionDTO BannerPosition { get; set; }
        public string BannerID { get; set; }

        /// <summary>
        /// BannerID is copied from dto.Key; a null dto throws when Key is read.
        /// </summary>
        public static DfpItem FromDTO(DFPBannerPositionDTO dto)
        {
            DfpHelper itemHelper = new DfpHelper();
            var item = new DfpItem()
            {
                BannerPosition = dto,
                BannerID = dto.Key,
            };
            return item;
        }
    }
}
