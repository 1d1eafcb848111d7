/*
 * Wraps the message-center endpoints: reading inbox, sent and archived lists, single messages and
 * the unread count; marking message lists read, archived or deleted; looking up receivers and
 * receiver filters; and inserting new messages and replies. Two calling styles are used. One
 * targets Message actions on the web API through ApiMethod and Lib.TaltenexWebApi, with
 * query-string parameters. The other calls named services with a PostPayload of items. Read
 * methods return null when the call throws or the reply does not parse. Update and insert methods
 * turn an exception into a DBReturnStatus or DBReturnDTO. GetUnReadMessageCount is the only method
 * without a try block and lets exceptions reach its caller.
 */
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class MessageCenter
        {
            /// <summary>
            /// Returns the person's inbox between two dates, optionally narrowed to notification
            /// settings. Null means the call failed or the reply did not parse as a list of
            /// MessageModel.
            /// </summary>
            public static async Task<List<MessageModel>> GetMessageInboxList(long personId, List<int> notificationSettingIds, DateTime dateFrom, DateTime dateTo)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("Message", "GetMessageInboxList"), Lib.TaltenexWebApi);
                    proxy.AddQueryStringParameter("personId", personId);
                    // Dates go out as raw tick counts, where one second is 10,000,000 ticks. The
                    // DateTime Kind is not part of Ticks, so local and UTC values with the same
                    // clock reading send the same number.
                    proxy.AddQueryStringParameter("dateFrom", dateFrom.Ticks);
                    proxy.AddQueryStringParameter("dateTo", dateTo.Ticks);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    // A null list adds nothing. Otherwise AddQueryStringParameter is called once
                    // per id under the same name, so [3, 5] adds notificationSettingId twice, as
                    // "3" and "5".
                    notificationSettingIds?.ForEach(x => proxy.AddQueryStringParameter("notificationSettingId", x.ToString()));

                    var json = await proxy.Get();
                    // The parsed list is wrapped in a ServiceResult so Parsed can decide between
                    // returning ListOrDefault and falling through to null.
                    var serviceResult = new ServiceResult<MessageModel>(proxy.ParseResponse<List<MessageModel>>(json));
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.ListOrDefault;
                    }
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// Sent messages for a person, with numberOfMessages passed straight to the server. The
            /// reply is parsed as a list of MessageSentModel rather than MessageModel.
            /// </summary>
            public static async Task<List<MessageSentModel>> GetMessageSentList(long personid, int numberOfMessages)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("Message", "GetMessageSentList"), Lib.TaltenexWebApi);

                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("personId", personid);
                    proxy.AddQueryStringParameter("numberOfMessages", numberOfMessages);

                    var json = await proxy.Get();
                    var serviceResult = new ServiceResult<MessageSentModel>(proxy.ParseResponse<List<MessageSentModel>>(json));
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.ListOrDefault;
                    }
                }
                catch
                {
                }

                return null;
            }

            public static async Task<List<MessageModel>> GetMessageArchiveList(long personid, int numberOfMessages)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("Message", "GetMessageList"), Lib.TaltenexWebApi);

                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("personId", personid);
                    proxy.AddQueryStringParameter("numberOfMessages", numberOfMessages);
                    // The archive is the same GetMessageList action as the debug call below, told
                    // apart only by isArchived=true and the numberOfMessages limit.
                    proxy.AddQueryStringParameter("isArchived", true);

                    var json = await proxy.Get();
                    var serviceResult = new ServiceResult<MessageModel>(proxy.ParseResponse<List<MessageModel>>(json));
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.ListOrDefault;
                    }
                }
                catch
                {
                }

                return null;
            }

            public static async Task<List<MessageModel>> GetMessageList_Debug()
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("Message", "GetMessageList"), Lib.TaltenexWebApi);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    // Uses the signed-in person from AuthorizationUtils.LocalPerson instead of a
                    // parameter, and sends no count or archive flag.
                    proxy.AddQueryStringParameter("personId", AuthorizationUtils.LocalPerson.ID);

                    var json = await proxy.Get();
                    var serviceResult = new ServiceResult<MessageModel>(proxy.ParseResponse<List<MessageModel>>(json));
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.ListOrDefault;
                    }
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// The three UpdateMessageList methods share one action. The body is the list of
            /// message ids, and the single query flag (isread, archived or delete) picks the change
            /// the server applies.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateMessageListIsRead(List<int> messageIds, bool isRead)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("Message", "UpdateMessageList"), Lib.TaltenexWebApi);
                    proxy.AddQueryStringParameter("isread", isRead);
                    var json = await proxy.Post(messageIds);
                    return proxy.ParseResponse<DBReturnStatus>(json);
                }
                catch (Exception ex)
                {
                    return DBReturnStatus.FromException(ex);
                }
            }

            /// <summary>
            /// Same call as UpdateMessageListIsRead with the archived flag in place of isread.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateMessageListArchived(List<int> messageIds, bool archived)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("Message", "UpdateMessageList"), Lib.TaltenexWebApi);
                    proxy.AddQueryStringParameter("archived", archived);
                    var json = await proxy.Post(messageIds);
                    return proxy.ParseResponse<DBReturnStatus>(json);
                }
                catch (Exception ex)
                {
                    return DBReturnStatus.FromException(ex);
                }
            }

            /// <summary>
            /// Same call again, with the delete flag. Passing false sends delete=false rather than
            /// skipping the request.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateMessageListDelete(List<int> messageIds, bool delete)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("Message", "UpdateMessageList"), Lib.TaltenexWebApi);
                    proxy.AddQueryStringParameter("delete", delete);
                    var json = await proxy.Post(messageIds);
                    return proxy.ParseResponse<DBReturnStatus>(json);
                }
                catch (Exception ex)
                {
                    return DBReturnStatus.FromException(ex);
                }
            }

            public static async Task<MessageModel> GetMessage(int id)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("Message", "GetMessage"), Lib.TaltenexWebApi);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("id", id);

                    var json = await proxy.Get();
                    var serviceResult = new ServiceResult<MessageModel>(proxy.ParseResponse<MessageModel>(json));
                    if (serviceResult.Parsed)
                    {
                        // The reply is parsed as one MessageModel, and Single is returned only
                        // when Parsed is true.
                        return serviceResult.Single;
                    }
                }
                catch
                {
                }

                return null;
            }

            public static async Task<ServiceResult<int>> GetUnReadMessageCount(decimal personId)
            {
                // There is no try block, so a failure in GetDevice, the request or ParseResponse
                // propagates to the caller.
                var proxy = new ServiceProxy<string>(ApiMethod("Message", "GetUnReadMessageCount"), Lib.TaltenexWebApi);
                proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                proxy.AddQueryStringParameter("personId", personId);

                var json = await proxy.Get();
                var serviceResult = new ServiceResult<int>(proxy.ParseResponse<int>(json));
                if (serviceResult.Parsed)
                {
                    return serviceResult;
                }

                // An unparsed reply becomes a ServiceResult carrying a ServiceResponseException
                // instead of a count, so callers must check the result rather than read a zero.
                return new ServiceResult<int>(new ServiceResponseException());
            }

            public static async Task<List<MessageSentRecieverDTO>> GetMessageSentRecieverList(int id)
            {
                try
                {
                    var proxy = new ServiceProxy<string>("GetMessageSentRecieverList");
                    var payload = new PostPayload();
                    payload.AddItem("Id", id);

                    var json = await proxy.Post(payload);
                    // This named service's reply is parsed by MessageSentRecieverDTO.ParseList
                    // itself, which supplies both the Parsed flag and the List.
                    var serviceResult = MessageSentRecieverDTO.ParseList(json);
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.List;
                    }
                }
                catch
                {
                }

                return null;
            }
            
            /// <summary>
            /// Looks up receivers by name alone. The name is always sent, even when empty or null.
            /// </summary>
            public static async Task<List<MessageReceiverDTO>> GetMessageReceiverList(string name)
            {
                try
                {
                    var proxy = new ServiceProxy<string>("GetMessageReceiverList");
                    var payload = new PostPayload();
                    payload.AddItem("Name", name);

                    var json = await proxy.Post(payload);
                    Console.WriteLine(json);
                    var serviceResult = MessageReceiverDTO.ParseList(json);
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.List;
                    }
                }
                catch
                {

                }

                return null;
            }

            /// <summary>
            /// Builds a receiver search in which most filters are optional and left out of the
            /// payload when unset. The three role flags are the exception and are always included.
            /// </summary>
            public static async Task<List<MessageReceiverDTO>> GetMessageReceiverListHO(string name, int teamId, Guid clubGuid,
                bool player, bool contact, bool teamPerson, int activityId, int teamGroupId, int signUpStatusId)
            {
                try
                {
                    var proxy = new ServiceProxy<string>("GetMessageReceiverList");
                    var payload = new PostPayload();

                    // The name filter is added only when HasVisibleCharacters returns true for it.
                    if (name.HasVisibleCharacters())
                    {
                        payload.AddItem("Name", name);
                    }
                    
                    // Ids of 0 or below mean "no team filter". The same convention applies to
                    // activityId and teamGroupId below.
                    if (teamId > 0)
                    {
                        payload.AddItem("Team", teamId);
                    }
                    
                    // Guid.Empty means "no club filter", so the ClubGuid item is omitted.
                    if (clubGuid != Guid.Empty)
                    {
                        payload.AddItem("ClubGuid", clubGuid);
                    }

                    // These flags are always sent, so false is an explicit value to the server,
                    // not an absent filter.
                    payload.AddItem("Player", player);
                    payload.AddItem("Contact", contact);
                    payload.AddItem("TeamPerson", teamPerson);
                    
                    if (activityId > 0)
                    {
                        payload.AddItem("Activity", activityId);
                    }

                    if (teamGroupId > 0)
                    {
                        payload.AddItem("TeamGroup", teamGroupId);
                    }

                    // A sign-up status is only meaningful with an activity. Status 0 with activity
                    // 5 is sent, status 0 with activity 0 is dropped, and -1 is never sent.
                    if (signUpStatusId > -1 && activityId > 0)
                    {
                        payload.AddItem("SignUpStatus", signUpStatusId);
                    }

                    var json = await proxy.Post(payload);
                    Console.WriteLine(json);
                    var serviceResult = MessageReceiverDTO.ParseList(json);
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.List;
                    }
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// Unlike GetMessageReceiverListHO, every value is sent as given, including 0 ids and
            /// Guid.Empty. The reply is parsed as a single MessageReceiverFilterDTO.
            /// </summary>
            public static async Task<MessageReceiverFilterDTO> GetMessageReceiverFilter(int teamId, Guid clubGuid, int activityId, bool isCoach)
            {
                try
                {
                    var proxy = new ServiceProxy<string>("GetMessageReceiverFilter");
                    var payload = new PostPayload();
                    payload.AddItem("Team", teamId);
                    payload.AddItem("ClubGuid", clubGuid);
                    payload.AddItem("Activity", activityId);
                    payload.AddItem("IsCoach", isCoach);

                    var json = await proxy.Post(payload);
                    Console.WriteLine(json);
                    var serviceResult = MessageReceiverFilterDTO.ParseSingle(json);
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.Single;
                    }
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// Sends a new message to a list of receivers through the InsertMessage service.
            /// Subject and text are sent unchanged, so a null subject or text is passed to AddItem
            /// as null.
            /// </summary>
            public static async Task<DBReturnDTO> InsertMessage(List<MessageReceiverSendModel> receivers, string subject, string messageText, int createdByUserID, long createdByPersonID)
            {
                try
                {
                    // An empty receiver list is rejected before anything is sent.
                    if (receivers.NullOrEmpty())
                    {
                        return DBReturnDTO.LocalErrorMessage(TXT.Get("server_client_error_message"));
                    }

                    var proxy = new ServiceProxy<string>("InsertMessage");

                    var payload = new PostPayload();
                    // The message type is the fixed value 9 in all three insert methods in this
                    // class.
                    payload.AddItem("MessageType", 9);
                    payload.AddItem("Subject", subject);
                    payload.AddItem("MessageText", messageText);
                    payload.AddItem("CreatedByUser", createdByUserID);
                    payload.AddItem("CreatedByPerson", createdByPersonID);

                    //Add receiver
                    receivers.ForEach(x =>
                    {
                        // Each receiver becomes an XML fragment string. Person 12 with Player 7
                        // gives "<Person>12</Person><Player>7</Player>", and a Player of 0 or less
                        // gives only "<Person>12</Person>".
                        string reciever = $"<Person>{x.Person}</Person>";
                        if (x.Player > 0)
                        {
                            reciever += $"<Player>{x.Player}</Player>";
                        }

                        // AddItem is called with the key "Recievers" once per receiver, in list
                        // order.
                        payload.AddItem("Recievers", reciever);
                    });

                    var json = await proxy.Post(payload);
                    Console.WriteLine(json);
                    // The reply is read into a DBReturnDTO. If the wrapping ServiceResult reports
                    // it unparsed, a local error with the response_parse_error text is returned
                    // instead.
                    var serviceResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(json));
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.DBReturn;
                    }

                    return DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                }
                catch (Exception ex)
                {
                    // Any exception, including one from the service call, is returned as a
                    // DBReturnDTO rather than thrown.
                    return DBReturnDTO.FromException(ex);
                }
            }

            /// <summary>
            /// A variant of InsertMessage that cleans and CDATA-wraps the text, sends an empty
            /// string for a missing subject or text, and adds an Activity item. It also uses a
            /// different text key when no receivers are given.
            /// </summary>
            public static async Task<DBReturnDTO> InsertMessageHO(List<MessageReceiverSendModel> receivers, string subject, string messageText, int createdByUserID, long createdByPersonID, int hoActivity)
            {
                try
                {
                    // The text is trimmed and every whitespace run collapses to one space, so "
                    // Hi\n\n  team " becomes "Hi team". This runs before the receiver check, so a
                    // null messageText throws here and is returned through FromException.
                    messageText = Regex.Replace(messageText.Trim(), @"\s+", " ");

                    // Cleaned text is wrapped as "<![CDATA[Hi team]]>". Text with no visible
                    // characters becomes null, which is sent as an empty string below.
                    var messageString = messageText.HasVisibleCharacters() ? "<![CDATA[" + messageText + "]]>" : null;
                    if (receivers.NullOrEmpty())
                    {
                        return DBReturnDTO.LocalErrorMessage(TXT.Get("receivers_none_added_for_message"));
                    }

                    var proxy = new ServiceProxy<string>("InsertMessage");

                    var payload = new PostPayload();
                    payload.AddItem("MessageType", 9);
                    payload.AddItem("Subject", subject ?? string.Empty);
                    payload.AddItem("MessageText", messageString ?? string.Empty);
                    payload.AddItem("CreatedByUser", createdByUserID);
                    payload.AddItem("CreatedByPerson", createdByPersonID);
                    // Activity is always present: 42 is sent as "42", and 0 or a negative value as
                    // "".
                    payload.AddItem("Activity", hoActivity > 0 ? hoActivity.ToString() : "");

                    //Add receiver
                    receivers.ForEach(x =>
                    {
                        string reciever = $"<Person>{x.Person}</Person>";
                        if (x.Player > 0)
                        {
                            reciever += $"<Player>{x.Player}</Player>";
                        }

                        payload.AddItem("Recievers", reciever);
                    });

                    payload.ToXml();
                    var json = await proxy.Post(payload);
                    Console.WriteLine(json);
                    var serviceResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(json));
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.DBReturn;
                    }

                    return DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                }
                catch (Exception ex)
                {
                    return DBReturnDTO.FromException(ex);
                }
            }

            /// <summary>
            /// Sends a reply to one receiver and links it to the original through ReplyMessage.
            /// Unlike InsertMessageHO, the text is not whitespace-collapsed, a blank text or null
            /// subject is passed to AddItem as null, only receiver.Person is sent (never Player),
            /// and a null receiver throws inside the try and comes back through FromException.
            /// </summary>
            public static async Task<DBReturnDTO> InsertMessageReply(MessageReceiverSendModel receiver, string subject, string messageText,
                int originMessageId, int createdByUserID, long createdByPersonID, int hoActivity)
            {
                try
                {
                    // Text with visible characters is wrapped in CDATA unchanged, so "Hi\n team"
                    // keeps its line break.
                    var messageString = messageText.HasVisibleCharacters() ? "<![CDATA[" + messageText + "]]>" : null;

                    var proxy = new ServiceProxy<string>("InsertMessage");

                    var payload = new PostPayload();
                    payload.AddItem("MessageType", 9);
                    payload.AddItem("Subject", subject);
                    payload.AddItem("MessageText", messageString);
                    payload.AddItem("ReplyMessage", originMessageId);
                    payload.AddItem("CreatedByUser", createdByUserID);
                    payload.AddItem("CreatedByPerson", createdByPersonID);
                    // The same Activity rule as InsertMessageHO: a positive id as its number
                    // string, anything else as "".
                    payload.AddItem("Activity", hoActivity > 0 ? hoActivity.ToString() : "");

                    //Add receiver
                    payload.AddItem("Recievers", $"<Person>{receiver.Person}</Person>");

                    var json = await proxy.Post(payload);
                    Console.WriteLine(json);
                    var serviceResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(json));
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.DBReturn;
                    }

                    return DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                }
                catch (Exception ex)
                {
                    return DBReturnDTO.FromException(ex);
                }
            }
        }
    }
}
