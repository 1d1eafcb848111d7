/*
 * Fetches a single news item by guid from the News service, wrapping the guid in braces first and
 * returning null when there is no response or it was not parsed.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using AlreTor.BLL;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class NewsUtils
    {
        public static async Task<DAL.AppService.DTO.NewsItem> GetNewsItem(string newsGuid)
        {
            var result = await ServiceAPI.News.Get(AlreTor.BLL.StringExtensions.EnsurePostfix(newsGuid.EnsurePrefix("{"), "}"));
            // A null result short-circuits to false through the null-conditional and the ??
            // default.
            if (result?.Parsed ?? false)
            {
                return result.SingleOrDefault;
            }

            return null;
        }


    }
}
