/*
 * Sends mail through the SendMail service. Its two Send overloads differ only in payload: one
 * names a pool and a team, the other a calendar URL, a platform and a user. Both post a
 * PostPayload and build a DBReturnDTO from the reply text. Both map a null reply or any exception
 * to the localized send_email_error text.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static class Mail
    {
        public static async Task<DBReturnDTO> Send(string email, string firstName, string lastName, int pool, int team)
        {
            try
            {
                var method = new ServiceProxy<string>("SendMail");

                var payload = new PostPayload();
                payload.AddItem("Email", email);
                payload.AddItem("FirstName", firstName);
                payload.AddItem("LastName", lastName);
                payload.AddItem("Pool", pool);
                payload.AddItem("Team", team);

                var res = await method.Post(payload);

                // A null reply counts as a failed send and is not passed to the DBReturnDTO
                // constructor.
                if (res == null)
                    return DBReturnDTO.FromText(TXT.Get("send_email_error"));

                return new DBReturnDTO(res);
            }
            catch (Exception e)
            {
                // The exception is returned together with the same localized text, so both failure
                // paths show callers one message.
                return DBReturnDTO.FromException(e, TXT.Get("send_email_error"));
            }
        }


        public static async Task<DBReturnDTO> Send(string email, string calenderUrl, int platform, string firstName,
            string lastName, int user)
        {
            try
            {
                var method = new ServiceProxy<string>("SendMail");

                var payload = new PostPayload();
                payload.AddItem("Email", email);
                // The calendar URL is the only value passed through ToUrlEncoded before it enters
                // the payload; the other values go in as given.
                payload.AddItem("CalenderUrl", calenderUrl.ToUrlEncoded());
                payload.AddItem("Platform", platform);
                payload.AddItem("FirstName", firstName);
                payload.AddItem("LastName", lastName);
                payload.AddItem("User", user);

                var res = await method.Post(payload);

                if (res == null)
                    return DBReturnDTO.FromText(TXT.Get("send_email_error"));

                return new DBReturnDTO(res);
            }
            catch (Exception e)
            {
                return DBReturnDTO.FromException(e, TXT.Get("send_email_error"));
            }
        }
    } // End class
} // End partial class
