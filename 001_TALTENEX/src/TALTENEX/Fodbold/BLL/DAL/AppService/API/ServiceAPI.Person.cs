/*
 * Sends a user-information request through the named SendUserInformation operation and maps the
 * raw reply into a DBReturnDTO. Parse failures and exceptions both come back as DBReturnDTO values
 * rather than being thrown.
 */
using System;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static partial class Person
        {
            public static async Task<DBReturnDTO> SendUserInformation(long recipientId, Guid clubGuid, long senderPersonId)
            {
                try
                {
                    var service = new ServiceProxy<string>("SendUserInformation");
                    // The positional parameters go in the order club GUID, sender, recipient,
                    // which differs from the method's own parameter order. Reordering these lines
                    // changes what the service receives.
                    service.AddRequestParameter(clubGuid.ToString());
                    service.AddRequestParameter(senderPersonId);
                    service.AddRequestParameter(recipientId);
                    var result = await service.Get();
                    Console.WriteLine(result);
                    var parseResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(result));
                    if(parseResult.Parsed)
                    {
                        return parseResult.DBReturn;
                    }
                    else
                    {
                        return DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                    }
                }
                catch(Exception e)
                {
                    // Any exception, from the request or from building the DTO, becomes a
                    // DBReturnDTO through FromException.
                    return DBReturnDTO.FromException(e);
                }
            }
        }
    }
}
