/*
 * Wraps four remote stadium calls: lookup by club, free-text search, image listing and a comment
 * insert or update. Each call builds its own ServiceProxy<string>. Named endpoints take positional
 * request parameters or a posted payload, while the image call uses a controller/method path on
 * Lib.TaltenexWebApi with query-string values. Each method reports failure differently (a status
 * tuple, a ServiceResult holding a ServiceResponseException, or a DBReturnDTO), so callers must
 * check the shape their method returns.
 */
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{

    public static class Stadium
    {
        /// <summary>
        /// Success gives (true, list, null). A parse failure keeps whatever list the parser
        /// produced and adds the localized response_parse_error text. Any exception from the
        /// request or the parsing gives (false, null, message) instead of throwing.
        /// </summary>
        public static async Task<(bool returnStatus, List<DTO.Stadium>? list, string? error)> GetStadiumsByClub(int clubId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>("GetStadiumsByClub");
                service.AddRequestParameter(clubId);

                string data = await service.Get();

                Console.WriteLine(data);

                var result = DTO.Stadium.ParseList(data);
                if (result.Parsed)
                    return (true, result.List, null);

                return (false, result.List, TXT.Get("response_parse_error"));
            }
            catch (Exception e)
            {
                return (false, null, e.Message);
            }
        }

        /// <summary>
        /// There is no try/catch here, so a failing request or parse throws to the caller. Only an
        /// unparsed response is turned into a ServiceResult holding a ServiceResponseException.
        /// </summary>
        public static async Task<ServiceResult<DTO.Stadium>> GetStadiumSearch(string searchText)
        {
            ServiceProxy<string>  service;

            service = new ServiceProxy<string>("GetStadiumSearch");
            service.AddRequestParameter(searchText);

            string data = await service.Get();

            ServiceResult<DTO.Stadium> result =  DTO.Stadium.ParseList(data);
            if (result.Parsed)
                return result;

            return new ServiceResult<DTO.Stadium>(new ServiceResponseException());
        }

        public static async Task<ServiceResult<List<DTO.StadiumImageModel>>> GetStadiumImages(string stadiumId)
        {
            ServiceProxy<string> service;

            // The stadium id travels as the query-string value named stadium, not as a positional
            // request parameter.
            service = new ServiceProxy<string>(ApiMethod("Stadium", "GetStadiumImages"), Lib.TaltenexWebApi);
            service.AddQueryStringParameter("stadium", stadiumId);

            var data = await service.Get();
            var result = new ServiceResult<List<DTO.StadiumImageModel>>(service.ParseResponse<List<DTO.StadiumImageModel>>(data));
            if (result.Parsed)
                return result;

            return new ServiceResult<List<DTO.StadiumImageModel>>(new ServiceResponseException());
        }

        /// <summary>
        /// Id is posted only when id is above zero, so the default 0 or any negative id sends a
        /// payload without Id. An OK response is read from the body; otherwise the result comes
        /// from the HTTP response message, and an exception inside the try becomes a DBReturnDTO
        /// through FromException.
        /// </summary>
        public static async Task<DBReturnDTO?> SetStadiumComment(string comment, int stadiumId, int userId, int id = 0)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>("InsertUpdateStadiumComment");

                PostPayload pl = new PostPayload();
                if (id > 0)
                    pl.AddItem("Id", id);
                pl.AddItem("Stadium", stadiumId);
                pl.AddItem("Comment", comment);
                pl.AddItem("User", userId);

                string data = await service.Post(pl);

                Console.WriteLine(data);

                if (service.ResponseOK)
                    return DBReturnDTO.FromResponse(data);

                return DBReturnDTO.FromHttpResponseMessage(service.ResponseMessage);
            }
            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }

        }
    }
}
