/*
 * Fetches the futsal laws of the game that match a search word from the same LawsOfTheGame/GetList
 * endpoint as football, with isFutsal sent as the text true. The JSON reply is deserialized with
 * Newtonsoft into LawsOfTheGameItemDTO items. In dev builds a missing reply is answered from the
 * four sample items of FutsalTestData, filtered by headline.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static class LawsOfTheGame_Futsal
    {
        /// <summary>
        /// Method for getting futsal laws
        /// </summary>
        public static async Task<List<LawsOfTheGameItemDTO>?> GetFutsalLaw(string searchString)
        {
            try
            {
                var service =
                    new ServiceProxy<string>("LawsOfTheGame/GetList", Lib.TaltenexWebApi);
                service.AddQueryStringParameter("isFutsal", "true");
                service.AddQueryStringParameter("SearchWord", searchString);
                var futsalItems = await service.Get();

                // Both sides are lowercased before Contains, so a search word of "line3" keeps
                // only HeadLine3. A null search word throws here and falls to the catch, which in
                // a dev build returns the whole list.
                if (futsalItems == null && AlreTor.BLL.Global.IsDev)
                    return FutsalTestData().Where(x => x.HeadLine.ToLower().Contains(searchString.ToLower()))
                        .ToList();

                // Outside dev builds a null reply makes JsonConvert throw, and the catch then
                // returns null.
                return JsonConvert.DeserializeObject<List<LawsOfTheGameItemDTO>>(futsalItems!);
            }
            catch (Exception e)
            {
                // In a dev build any exception returns the full sample list without the search
                // filter. In other builds it returns null.
                if (!AlreTor.BLL.Global.IsDev)
                    return null;
                return FutsalTestData();
            }
        }

        /// <summary>
        /// Returns a freshly built list on every call; it holds the same four items as the football
        /// sample data.
        /// </summary>
        public static List<LawsOfTheGameItemDTO> FutsalTestData()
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
