/*
 * Sends a contact-person invitation through the app service and turns each outcome into one
 * DBReturnDTO. An OK HTTP status gives the parsed reply, any other status gives the HTTP response
 * message, and a thrown exception gives the exception, so callers check a single result instead of
 * catching.
 */
using System;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static partial class HO
        {
            /// <summary>
            /// Mails the addresses in emails (separated by ';') an invitation to become contact
            /// person of the person, sent on behalf of createdByPersonId.
            /// </summary>
            public static async Task<DBReturnDTO> SendContactPersonMail(long personId, string emails, long createdByPersonId)
            {
                try
                {
                    const string SP = "SendContactPersonMail";

                    var service = new ServiceProxy<string>(SP);
                    var payload = new PostPayload();
                    payload.AddItem("Person", personId);
                    // The emails string is passed on as given, ';' separators included; nothing
                    // here splits or checks the addresses.
                    payload.AddItem("Emails", emails);
                    payload.AddItem("CreatedByPerson", createdByPersonId);

                    var response = await service.Post(payload);
                    // The reply body is parsed only when the proxy reports an OK status.
                    return service.ResponseOK
                        ? DBReturnDTO.FromResponse(response)
                        : DBReturnDTO.FromHttpResponseMessage(service.ResponseMessage);
                }
                catch (Exception e)
                {
                    return DBReturnDTO.FromException(e);
                }
            }
        }
    }
}
