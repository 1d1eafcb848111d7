/*
 * Fetches a referee's statistics from Statistic/GetRefereeStatistic, tagging the GET request with
 * the current device ID and the person ID.
 */
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public class Statistic
    {
        /// <summary>
        /// Season is sent only when supplied, and null leaves it out. A parse failure and any
        /// exception both return null, so a null result does not tell the caller which one
        /// happened.
        /// </summary>
        public static async Task<RefereeStatistic?> GetRefereeStatistic(decimal personId, int? season = null)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("Statistic", "GetRefereeStatistic"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("personId", personId);

                if (season != null)
                    service.AddQueryStringParameter("season", season.Value);

                var data = await service.Get();
                var result = new ServiceResult<RefereeStatistic>(service.ParseResponse<RefereeStatistic>(data));
                if (result.Parsed)
                    return result.SingleOrDefault;

                return null;
            }
            catch
            {
                return null;
            }
        }
    }
}
