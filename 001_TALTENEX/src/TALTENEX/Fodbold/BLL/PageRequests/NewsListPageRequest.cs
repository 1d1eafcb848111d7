/*
 * Requests the news list page and carries no parameters besides the base name.
 */
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class NewsListPageRequest : PageRequest
    {
        public NewsListPageRequest() : base("NewsListPage")
        {
        }
    }
}
