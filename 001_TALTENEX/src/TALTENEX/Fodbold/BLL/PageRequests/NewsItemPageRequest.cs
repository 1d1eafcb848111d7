/*
 * Requests the news item page in one of two forms: with a news item already loaded plus its
 * unions, or with just a news GUID. Whichever form is not used leaves its properties null.
 */
using static System.AppPageManager;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class NewsItemPageRequest : PageRequest
    {
        public string NewsGuid { get; set; }
        public News News { get; set; }
        public List<NewsUnionDTO> Unions { get; set; }

        public NewsItemPageRequest() : base("NewsItemPage")
        {
        }

        public NewsItemPageRequest(News news, List<NewsUnionDTO> unions) : this()
        {
            News = news;
            Unions = unions;
        }

        public NewsItemPageRequest(string guid) : this()
        {
            NewsGuid = guid;
        }
    }
}
