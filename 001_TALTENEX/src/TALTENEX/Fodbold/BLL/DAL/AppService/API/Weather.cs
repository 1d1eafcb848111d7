/*
 * Fetches a weather report either by zip code and time string or by match and pool, and returns a
 * ServiceResult holding a WeatherDTO or a ServiceResponseException. The zip variant sends a GET
 * with query parameters and lets exceptions escape to its caller. The match variant posts a
 * payload, checks that the reply is XML, and wraps any exception as the inner exception of a
 * ServiceResponseException.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Xml.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class Weather
        {
            /// <summary>
            /// Gets weather by zip and time
            /// </summary>
            /// <param name="zip"></param>
            /// <param name="datetime"></param>
            public static async Task<ServiceResult<WeatherDTO>> GetWeatherByZipAndTime(string zip, string datetime)
            {
                // Goes through ApiMethod and Lib.TaltenexWebApi, unlike GetWeatherByMatchAndPool,
                // which uses the single-argument constructor.
                var service = new ServiceProxy<string>(ServiceAPI.ApiMethod("Weather", "GetWeather"), Lib.TaltenexWebApi);

                // Both inputs are strings passed on unchanged, so the caller decides the format of
                // the zip code and the date and time.
                service.AddQueryStringParameter(@"Zip", zip);
                service.AddQueryStringParameter(@"DateTime", datetime);

                var responseString = await service.Get();
                var response = new ServiceResult<WeatherDTO>(service.ParseResponse<WeatherDTO>(responseString));

                // A reply that does not parse is replaced by a result carrying a fresh
                // ServiceResponseException.
                return response.Parsed ? response : new ServiceResult<WeatherDTO>(new ServiceResponseException());
            }

            /// <summary>
            /// Gets weather by match and pool
            /// </summary>
            /// <param name="matchId"></param>
            /// <param name="poolId"></param>
            public static async Task<ServiceResult<WeatherDTO>> GetWeatherByMatchAndPool(int matchId, int poolId)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>("GetWeather");
                    PostPayload payload = new PostPayload();

                    // Match and Pool travel in the POST body, not in the query string.
                    payload.AddItem(@"Match", matchId);
                    payload.AddItem(@"Pool", poolId);

                    var val = await service.Post(payload);

                    // XDocument.Parse throws on malformed XML, so a non-XML reply lands in the
                    // catch. A null reply skips parsing and gets the error result below.
                    if (val != null && XDocument.Parse(val) != null)
                    {
                        return WeatherDTO.ParseSingle(val);
                    }

                    return new ServiceResult<WeatherDTO>(new ServiceResponseException());
                }
                catch (Exception ex)
                {
                    return new ServiceResult<WeatherDTO>(new ServiceResponseException("Fejl", ex));
                }
            }

        }

    }
}
