/*
 * Page header configuration that carries a club in three forms, as ClubDTO, ClubModel and
 * ClubInfoDTO; the constructor sets none of them.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ClubPageHeaderConfiguration : PageHeaderConfiguration
    {
        #region ctor
        public ClubPageHeaderConfiguration()
        {
        }
        #endregion

        public ClubDTO Club { get; set; }

        public ClubModel ClubBasic { get; set; }

        public ClubInfoDTO ClubInfo { get; set; }
    }
}
