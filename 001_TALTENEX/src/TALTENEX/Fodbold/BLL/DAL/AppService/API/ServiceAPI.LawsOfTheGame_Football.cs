/*
 * Fetches the football laws of the game that match a search word from the LawsOfTheGame/GetList
 * endpoint of Lib.TaltenexWebApi, and keeps four fixed sample items for dev builds. GetFoldboldLaw
 * sends isFutsal as the text false and deserializes the JSON reply with Newtonsoft. When a dev
 * build gets no reply, the sample list from FoldboldLawTestData is filtered by headline instead.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static class LawsOfTheGame_Football
    {
        /// <summary>
        /// Method for getting football laws
        /// </summary>
        public static async Task<List<LawsOfTheGameItemDTO>?> GetFoldboldLaw(string searchString)
        {
            try
            {
                var service =
                    new ServiceProxy<string>("LawsOfTheGame/GetList", Lib.TaltenexWebApi);
                service.AddQueryStringParameter("isFutsal", "false");
                service.AddQueryStringParameter("SearchWord", searchString);
                var foldboldItems = await service.Get();

                // The sample filter lowercases both the headline and the search word, so searching
                // "headline2" keeps only HeadLine2, and an empty word keeps all four items. A null
                // search word throws inside the filter and ends in the catch.
                if (foldboldItems == null && AlreTor.BLL.Global.IsDev)
                    return FoldboldLawTestData().Where(x => x.HeadLine.ToLower().Contains(searchString.ToLower()))
                        .ToList();
                // Outside dev builds a null reply reaches JsonConvert, which throws on null input,
                // so the catch returns null.
                return JsonConvert.DeserializeObject<List<LawsOfTheGameItemDTO>>(foldboldItems!);
            }
            catch (Exception e)
            {
                // In dev builds any exception gives the full, unfiltered sample list, whatever the
                // search word; elsewhere no list is returned.
                return AlreTor.BLL.Global.IsDev ? FoldboldLawTestData() : null;
            }
        }

        /// <summary>
        /// Builds a new list on each call, so callers may change it freely. The items differ only
        /// in Id, HeadLine and IsFile.
        /// </summary>
        public static List<LawsOfTheGameItemDTO> FoldboldLawTestData()
        {
            return
            [
                new LawsOfTheGameItemDTO()
                {
                    Id = 0,
                    HeadLine = "HeadLine1",
                    Url = "someUrl",
                    IsFile = false
                },
                new LawsOfTheGameItemDTO()
                {
                    Id = 1,
                    HeadLine = "HeadLine2",
                    Url = "someUrl",
                    IsFile = true
                },
                new LawsOfTheGameItemDTO()
                {
                    Id = 2,
                    HeadLine = "HeadLine3",
                    Url = "someUrl",
                    IsFile = false
                },
                new LawsOfTheGameItemDTO()
                {
                    Id = 3,
                    HeadLine = "HeadLine4",
                    Url = "someUrl",
                    IsFile = true
                }
            ];
        }
    } // End class
} // End partial class
