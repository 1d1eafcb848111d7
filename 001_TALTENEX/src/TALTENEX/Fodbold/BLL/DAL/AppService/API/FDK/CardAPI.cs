/*
 * Reads cards from the web API's Card controller: one page of cards, all cards, or one card's
 * description. Each method builds a "Card/<method>" route, adds query parameters, sends a GET and
 * wraps the parsed reply in a Response. Any exception becomes an error Response instead, and none
 * of the three checks whether the reply parsed.
 */
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    /// <summary>
    /// CardAPI
    /// </summary>
    public static class CardAPI
    {
        /// <summary>
        /// Every route in this class is built from this value. It is not readonly, so changing it
        /// redirects all of them.
        /// </summary>
        private static string controllerName = "Card";

        private static string ApiMethod(string methodName)
        {
            // For example, "GetCards" becomes "Card/GetCards".
            return $"{controllerName}/{methodName}";
        }

        /// <summary>
        /// GetCards
        /// </summary>
        /// <param name="pageId"></param>
        /// <returns>List of Card</returns>
        public static async Task<Response<List<Card>>> GetCards(int pageId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetCards"), Lib.TaltenexWebApi);
                // Both PageID and the device ID go in the query string. If reading the device ID
                // throws, the catch turns it into an error Response and nothing is sent.
                service.AddQueryStringParameter(@"PageID", pageId);
                service.AddQueryStringParameter(@"DeviceID", Lib.AppResources.GetDevice().ID);
                string responseString = await service.Get();
                return new Response<List<Card>>(service.ParseResponse<List<Card>>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<List<Card>>(ex);
            }
        }

        /// <summary>
        /// GetAllCards
        /// </summary>
        /// <returns>List of Card</returns>
        public static async Task<Response<List<Card>>> GetAllCards()
        {
            try
            {
                // Takes no parameters and sends no device ID, unlike GetCards and
                // GetCardDescription.
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetAllCards"), Lib.TaltenexWebApi);
                string responseString = await service.Get();
                return new Response<List<Card>>(service.ParseResponse<List<Card>>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<List<Card>>(ex);
            }
        }

        /// <summary>
        /// GetCardDescription
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns>Description</returns>
        public static async Task<Response<Description>> GetCardDescription(int cardId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetCardDescription"), Lib.TaltenexWebApi);
                // Only this card's ID and the device ID are sent. The reply is parsed as one
                // Description, not as a list.
                service.AddQueryStringParameter(@"CardID", cardId);
                service.AddQueryStringParameter(@"DeviceID", Lib.AppResources.GetDevice().ID);
                string responseString = await service.Get();
                return new Response<Description>(service.ParseResponse<Description>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<Description>(ex);
            }
        }
    }
}
