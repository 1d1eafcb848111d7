using TALTENEX.Fodbold.BLL.Utils;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public partial class MenuUser
    {
        /// <summary>
        /// The app's navigation target of the entry's page, as MenuUtils maps page names; null
        /// for a page the app does not know.
        /// </summary>
        public string NavigationIdentifier => MenuUtils.GetNavigationIdentifier(Id, PageName);
    }
}
