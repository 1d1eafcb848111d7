/*
 * Calls the web API's Booking controller: one POST inserts a booking, and the GET calls read
 * lookup lists and player bookings filtered by club, pool or gender. Each method builds a
 * ServiceProxy for the route "Booking/<method>", adds query parameters, sends the request and
 * parses the reply into a DTO. No exception escapes. InsertBooking folds failures into a
 * DBReturnStatus, and the readers fold them into an error Response. The three PlayerBooking
 * readers also turn an unparsed reply into a ServiceResponseException, while the lookup readers
 * return whatever the parse produced.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    public class BookingAPI
    {
        /// <summary>
        /// Every route in this class is built from this value through ApiMethod. It is not
        /// readonly, so assigning it would redirect all of them.
        /// </summary>
        private static string controllerName = "Booking";

        private static string ApiMethod(string methodName)
        {
            // For example, "InsertBooking" becomes "Booking/InsertBooking".
            return $"{controllerName}/{methodName}";
        }

        /// <summary>
        /// Sends the booking as the POST body and tags it with the current device's ID in the query
        /// string. Returns the parsed DBReturnStatus, or one built from the exception if building,
        /// sending or parsing throws.
        /// </summary>
        public static async Task<DBReturnStatus> InsertBooking(DTO.FDK.Booking.Booking booking)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"InsertBooking"), Lib.TaltenexWebApi);
                // The device ID is read before anything is sent. If reading it throws, no booking
                // is posted and the catch returns the failure status.
                service.AddQueryStringParameter(@"DeviceID", Lib.AppResources.GetDevice().ID);
                var responseString = await service.Post(booking);
                // The parsed status is handed straight back, with no further check on it here.
                return service.ParseResponse<DBReturnStatus>(responseString);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// GetListBookingPerson
        /// </summary>
        /// <returns>List of BookingPerson</returns>
        public static async Task<Response<List<BookingPerson>>> GetListBookingPerson()
        {
            try
            {
                // The lookup-list readers send no device ID and no other parameters, only the bare
                // GET on their route.
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetListBookingPerson"), Lib.TaltenexWebApi);
                string responseString = await service.Get();
                // The parse result is wrapped as it comes. Unlike GetClubPlayerBooking, an
                // unparsed reply is not turned into a ServiceResponseException here.
                return new Response<List<BookingPerson>>(service.ParseResponse<List<BookingPerson>>(responseString));
            }
            catch (Exception ex)
            {
                // Any failure, including in Get or ParseResponse, reaches the caller only as this
                // error Response.
                return new Response<List<BookingPerson>>(ex);
            }
        }

        /// <summary>
        /// GetListBookingTypeCategory
        /// </summary>
        /// <returns>List of BookingTypeCategory</returns>
        public static async Task<Response<List<BookingTypeCategory>>> GetListBookingTypeCategory()
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetListBookingTypeCategory"), Lib.TaltenexWebApi);
                string responseString = await service.Get();
                // Same pattern as GetListBookingPerson: the result is wrapped without a Parsed
                // check.
                return new Response<List<BookingTypeCategory>>(service.ParseResponse<List<BookingTypeCategory>>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<List<BookingTypeCategory>>(ex);
            }
        }

        /// <summary>
        /// GetListBookingType
        /// </summary>
        /// <returns>List of BookingType</returns>
        public static async Task<Response<List<BookingType>>> GetListBookingType()
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetListBookingType"), Lib.TaltenexWebApi);
                string responseString = await service.Get();
                // Same pattern as GetListBookingPerson: the result is wrapped without a Parsed
                // check.
                return new Response<List<BookingType>>(service.ParseResponse<List<BookingType>>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<List<BookingType>>(ex);
            }
        }

        /// <summary>
        /// GetListBookingSpecification
        /// </summary>
        /// <returns>List of BookingSpecification</returns>
        public static async Task<Response<List<BookingSpecification>>> GetListBookingSpecification()
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetListBookingSpecification"), Lib.TaltenexWebApi);
                string responseString = await service.Get();
                // Same pattern as GetListBookingPerson: the result is wrapped without a Parsed
                // check.
                return new Response<List<BookingSpecification>>(service.ParseResponse<List<BookingSpecification>>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<List<BookingSpecification>>(ex);
            }
        }

        /// <summary>
        /// GetListBookingVictim
        /// </summary>
        /// <returns>List of BookingVictim</returns>
        public static async Task<Response<List<BookingVictim>>> GetListBookingVictim()
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetListBookingVictim"), Lib.TaltenexWebApi);
                string responseString = await service.Get();
                // Same pattern as GetListBookingPerson: the result is wrapped without a Parsed
                // check.
                return new Response<List<BookingVictim>>(service.ParseResponse<List<BookingVictim>>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<List<BookingVictim>>(ex);
            }
        }

        /// <summary>
        /// GetClubPlayerBooking
        /// </summary>
        /// <returns>List of PlayerBooking</returns>
        public static async Task<Response<List<PlayerBooking>>> GetClubPlayerBooking(int clubId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetClubPlayerBooking"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter(@"DeviceID", Lib.AppResources.GetDevice().ID);
                // The club filter goes in the query string next to DeviceID. Both belong to this
                // one GET.
                service.AddQueryStringParameter(@"ClubId", clubId);
                string responseString = await service.Get();
                Response<List<PlayerBooking>> response = new Response<List<PlayerBooking>>(service.ParseResponse<List<PlayerBooking>>(responseString));

                // Only a parsed reply is returned as it is. Any other outcome is handed back as an
                // error Response, so callers can treat not-parsed the same way as a thrown
                // failure.
                if (response.Parsed)
                {
                    return response;
                }
                // The new exception has no message or inner exception, so nothing from the raw
                // reply is kept for the caller.
                return new Response<List<PlayerBooking>>(new ServiceResponseException());
            }
            catch (Exception ex)
            {
                return new Response<List<PlayerBooking>>(ex);
            }
        }

        /// <summary>
        /// GetPoolPlayerBooking
        /// </summary>
        /// <returns>List of PlayerBooking</returns>
        public static async Task<Response<List<PlayerBooking>>> GetPoolPlayerBooking(int poolId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetPoolPlayerBooking"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter(@"DeviceID", Lib.AppResources.GetDevice().ID);
                // PoolId takes the place of ClubId from GetClubPlayerBooking. The route differs,
                // and the rest of the flow is the same.
                service.AddQueryStringParameter(@"PoolId", poolId);
                string responseString = await service.Get();
                Response<List<PlayerBooking>> response = new Response<List<PlayerBooking>>(service.ParseResponse<List<PlayerBooking>>(responseString));

                // Same Parsed rule as GetClubPlayerBooking: a reply that did not parse becomes a
                // ServiceResponseException Response.
                if (response.Parsed)
                {
                    return response;
                }
                return new Response<List<PlayerBooking>>(new ServiceResponseException());
            }
            catch (Exception ex)
            {
                return new Response<List<PlayerBooking>>(ex);
            }
        }

        /// <summary>
        /// GetListPlayerBookingMisconduct
        /// </summary>
        /// <returns>List of PlayerBookingMisconduct</returns>
        public static async Task<Response<List<PlayerBookingMisconduct>>> GetListPlayerBookingMisconduct(bool isPlayer)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetListPlayerBookingMisconduct"), Lib.TaltenexWebApi);
                // The only input is the IsPlayer flag. Unlike the player-booking readers, this
                // call sends no device ID and makes no Parsed check.
                service.AddQueryStringParameter(@"IsPlayer", isPlayer);
                string responseString = await service.Get();
                return new Response<List<PlayerBookingMisconduct>>(service.ParseResponse<List<PlayerBookingMisconduct>>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<List<PlayerBookingMisconduct>>(ex);
            }
        }

        /// <summary>
        /// GetTransferredPlayerBooking
        /// </summary>
        /// <param name="genderId"></param>
        /// <returns>List of PlayerBooking</returns>
        public static async Task<Response<List<PlayerBooking>>> GetTransferredPlayerBooking(int genderId)
        {
            // Like its siblings, exceptions are returned as an error Response.
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetTransferredPlayerBooking"), Lib.TaltenexWebApi);
                // The key is spelled "DeviceId" here and "DeviceID" in the other calls of this
                // class, and each is sent exactly as written.
                service.AddQueryStringParameter(@"DeviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter(@"GenderId", genderId);
                string responseString = await service.Get();
                Response<List<PlayerBooking>> response = new Response<List<PlayerBooking>>(service.ParseResponse<List<PlayerBooking>>(responseString));

                // Same Parsed rule as the club and pool readers: a reply that did not parse
                // becomes a ServiceResponseException Response.
                if (response.Parsed)
                {
                    return response;
                }
                return new Response<List<PlayerBooking>>(new ServiceResponseException());
            }
            catch (Exception ex)
            {
                return new Response<List<PlayerBooking>>(ex);
            }
        }
    }
}
