/*
 * Client calls to the ImageAccept controller for reading and saving a person's club image
 * acceptances. Each public method routes through ApiMethod and sends the device ID and person ID
 * in the query string. It then either GETs and parses a list or a bool, or POSTs an empty body and
 * parses a DBReturnStatus. Every public method catches exceptions and returns a Response holding
 * the exception, a DBReturnStatus or null, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using Newtonsoft.Json;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
   /// <summary>
   /// Only static members are declared, so callers use the class without creating an instance.
   /// </summary>
   public class ImageAcceptAPI
    {
        private static string controllerName = "ImageAccept";  // Skal matche navnet på controlleren
        /// <summary>
        /// Builds "ImageAccept/&lt;action&gt;", e.g. "GetPersonClubImages" becomes
        /// "ImageAccept/GetPersonClubImages".
        /// </summary>
        private static string ApiMethod(string methodName)
        {
            return controllerName + "/" + methodName;
        }

        public static async Task<Response<List<ClubImage>>> GetPersonClubImages(decimal personId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPersonClubImages"), TALTENEX.Fodbold.BLL.Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PersonID", personId);
                string result = await service.Get();
                // The reply text is parsed into a list of ClubImage before being wrapped in the
                // Response.
                return new Response<List<ClubImage>>(service.ParseResponse<List<ClubImage>>(result));
            }
            catch (Exception ex)
            {
                // Any failure, including one from ParseResponse, comes back inside the Response
                // rather than as a thrown exception.
                return new Response<List<ClubImage>>(ex);
            }
        }

        public static async Task<Response<bool>> GetDisplayPersonClubImageAcceptClubType(decimal personId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetDisplayPersonClubImageAcceptClubType"), TALTENEX.Fodbold.BLL.Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PersonID", personId);
                // The raw reply text goes through bool.Parse, so it must read "True" or "False" in
                // any letter case. Any other text, or null, throws into the catch below.
                return new Response<bool>(bool.Parse(await service.Get()));
            }
            catch (Exception)
            {
                // Every failure here returns null instead of a Response, so callers must check the
                // awaited result for null before reading it.
                return null;
            }
        }

        public static async Task<Response<List<ClubImageAccept>>> GetPersonClubImageAccept(decimal personId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPersonClubImageAccept"), TALTENEX.Fodbold.BLL.Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PersonID", personId);
                string result = await service.Get();
                return new Response<List<ClubImageAccept>>(service.ParseResponse<List<ClubImageAccept>>(result));
            }
            catch (Exception ex)
            {
                return new Response<List<ClubImageAccept>>(ex);
            }
        }

        /// <summary>
        /// systemID comes from the caller here, not from AppResources as in
        /// ConditionAPI.SaveUserConditionRead.
        /// </summary>
        public static async Task<DBReturnStatus> SavePersonClubImageAccept(decimal personId, bool hasAccepted, int typeID, int systemID)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("SavePersonClubImageAccept"), TALTENEX.Fodbold.BLL.Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PersonID", personId);
                service.AddQueryStringParameter("HasAccepted", hasAccepted);
                service.AddQueryStringParameter("TypeID", typeID);
                service.AddQueryStringParameter("SystemID", systemID);
                // As with the other save calls, all values go in the query string and the POST
                // body is empty.
                string result = await service.Post(AlreTor.BLL.DAL.Remote.Service.PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch (Exception ex)
            {
                // Failures become a DBReturnStatus, so the caller receives a status value rather
                // than an exception.
                return DBReturnStatus.FromException(ex);
            }
        }

    }
}
