/*
 * Sends create, change and delete requests for one match event to the remote service as UTF-8 XML
 * posts, and turns the service's reply into a DBReturnDTO. Insert, Update and Delete each set the
 * service method name, build a PostPayload, write the XML to the console and pass it to
 * RunPostRequest with a success callback and a failure callback. Each success callback goes
 * through ParseDBReturnResponse, which stores the result in DBReturn and then raises completion.
 * Request failures and parsing failures both end in RaiseOnFailure. A caller should read DBReturn
 * only after completion has been raised.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchFactDTO : BaseDTO
    {
        /// <summary>
        /// Only ParseDBReturnResponse writes this property. It stays null until a reply has been
        /// parsed, and each later reply on the same instance replaces it.
        /// </summary>
        public DBReturnDTO DBReturn { get; private set; }

        public MatchFactDTO()
        {
            // Sets IsTest from Config.Test.LiveMatch when the instance is created.
            IsTest = Config.Test.LiveMatch;
        }

        public void Insert(int matchId, int poolId, int? minute, int eventType, long person,
                            long person2, int teamId, int userId, int deviceId, bool isFirstItem,
                            string guid, bool isReferee, int bookingMisconductId, bool isOfficial, bool unknownPerson2)
        {
            // The method name is kept in an instance field, so each call overwrites the name set
            // by the previous call on the same object.
            serviceMethod = "InsertMatchFact";

            PostPayload payload = new PostPayload();
            // Insert sends the match, pool and team the event belongs to. Update and Delete
            // instead address an existing row by its ID.
            payload.AddItem("Match", matchId);
            payload.AddItem("Pool", poolId);
            // A missing minute is still sent, as an empty value rather than an absent element. For
            // example, 45 is sent as "45" and null is sent as an empty string.
            payload.AddItem("Minute", minute.HasValue ? minute.Value.ToString() : "");
            payload.AddItem("Event", eventType);
            payload.AddItem("Person", person);
            payload.AddItem("Person2", person2);
            payload.AddItem("Team", teamId);
            payload.AddItem("User", userId);
            payload.AddItem("Device", deviceId);
            payload.AddItem("IsFirstItem", isFirstItem);
            payload.AddItem("GUID", guid);
            payload.AddItem("IsReferee", isReferee);
            payload.AddItem("BookingMisconduct", bookingMisconductId);
            payload.AddItem("UnknownPerson2", unknownPerson2);
            // IsOfficial is added only when it is true. For a non-official event the element is
            // absent from the payload rather than carrying false.
            if (isOfficial)
            {
                payload.AddItem("IsOfficial", isOfficial);
            }
            string xml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);

            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, xml);

            // The success lambda hands the raw response text to ParseDBReturnResponse. The failure
            // lambda forwards the exception and description unchanged.
            RunPostRequest(xml, serviceResponse =>
            {
                ParseDBReturnResponse(serviceResponse);
            },
            (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }

        public void Update(int Id, int? minute, int eventType, long person,
                            long person2, int userId, int deviceId, bool isReferee, int bookingMisconductId, bool unknownPerson2)
        {
            serviceMethod = "UpdateMatchFact";

            PostPayload payload = new PostPayload();
            // Update carries no match, pool or team. The row to change is chosen by Id alone.
            payload.AddItem("ID", Id);
            payload.AddItem("Minute", minute.HasValue ? minute.Value.ToString() : "");
            payload.AddItem("Event", eventType);
            payload.AddItem("Person", person);
            payload.AddItem("Person2", person2);
            payload.AddItem("User", userId);
            payload.AddItem("Device", deviceId);
            payload.AddItem("IsReferee", isReferee);
            payload.AddItem("BookingMisconduct", bookingMisconductId);
            payload.AddItem("UnknownPerson2", unknownPerson2);
            string xml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);

            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, xml);

            RunPostRequest(xml, serviceResponse =>
            {
                ParseDBReturnResponse(serviceResponse);
            },
            (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }

        public void Delete(int Id, int matchId, int poolId, int userId, bool isLastItem)
        {
            serviceMethod = "DeleteMatchFact";

            PostPayload payload = new PostPayload();
            // Delete sends the match and pool along with the row Id, plus the caller's IsLastItem
            // flag.
            payload.AddItem("ID", Id);
            payload.AddItem("Match", matchId);
            payload.AddItem("Pool", poolId);
            payload.AddItem("User", userId);
            payload.AddItem("IsLastItem", isLastItem);
            string xml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);

            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, xml);

            RunPostRequest(xml, serviceResponse =>
            {
                ParseDBReturnResponse(serviceResponse);
            },
            (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }

        private void ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                // The base ParseXml runs first. The same text is then parsed again here into the
                // shared xdoc field, which is used to read the result.
                ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);

                // Namespaces are stripped from the root before DBReturnDTO is built from that root
                // element.
                XElement xe = xdoc.Root.StripNameSpaces();
                DBReturn = new DBReturnDTO(xe);

                // Completion is raised inside the try. An exception thrown by a completion handler
                // is therefore also caught and reported as a parsing error.
                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }
    }
}
