/*
 * Triggers a test email through Test/SendEmail using a GET request that carries the recipient,
 * subject and content as query-string values.
 */
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public class Test
    {
        /// <summary>
        /// Returns the parsed DBReturnStatus as it is, with no Parsed check. Any exception inside
        /// the try, including one from URL-encoding or parsing, returns null.
        /// </summary>
        public static async Task<DBReturnStatus?> SendEmail(string recipient, string subject, string content)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("Test", "SendEmail"), Lib.TaltenexWebApi);
                // The recipient, subject and content are URL-encoded
                // first.
                service.AddQueryStringParameter("emailTo", recipient.ToUrlEncoded());
                service.AddQueryStringParameter("subject", subject.ToUrlEncoded());
                service.AddQueryStringParameter("content", content.ToUrlEncoded());

                var data = await service.Get();
                var result = service.ParseResponse<DBReturnStatus>(data);

                return result;
            }
            catch
            {
                return null;
            }
        }
    }
}
