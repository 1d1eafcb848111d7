/*
 * Client-side calls to a remote service for match failure reports, the players and persons on a
 * match team card, and the practice match flow of requests, responses and comments. Each method
 * creates a ServiceProxy for one named remote operation, attaches its arguments, awaits the raw
 * string reply and turns it into DTOs. Arguments go either positionally through
 * AddRequestParameter with a GET, or as named items in a PostPayload sent by POST. Failures are
 * returned rather than thrown, as a ServiceResult, a tuple with a success flag and message, a
 * DBReturnDTO, or null. The methods share no state of their own; only UpdateMatchFailure reads the
 * logged-in user and device identifiers.
 */
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using System.Xml.Linq;
using System.Xml.Serialization;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static AlreTor.BLL.DateTimeExtensions;
using AlreTor.BLL;
using System.Collections.Concurrent;
using TALTENEX.Fodbold.BLL.Auth;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI 
    {
  

        public static partial class Match
        {           
       

            /// <summary>
            /// Sends a failure status for a match and returns the parsed database reply. Every
            /// input failure, whether in the proxy, in parsing or in reading the local user, ends
            /// up as a ServiceResult and never as a thrown exception.
            /// </summary>
            public static async Task<ServiceResult<DBReturnDTO>> UpdateMatchFailure(int matchId, int failureStatus)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("UpdateMatchFailureApp");
                    // The parameters carry no names, so their order is the only thing that tells
                    // them apart: match, status, phone id, a constant 0, device id, user id.
                    // Reordering these lines silently changes which value lands in which slot.
                    proxy.AddRequestParameter(matchId);
                    proxy.AddRequestParameter(failureStatus);
                    // Colons in the phone id are replaced by hyphens before sending, so a value
                    // shaped like "x:y:z" goes out as "x-y-z".
                    proxy.AddRequestParameter(Lib.AppResources.GetPhoneID().Replace(":", "-"));
                    proxy.AddRequestParameter(0);
                    proxy.AddRequestParameter(Lib.AppResources.GetDeviceID());
                    // If LocalUser is null this line throws, and the catch below turns that into a
                    // failed result before any request is made.
                    proxy.AddRequestParameter(AuthorizationUtils.LocalUser.UserID); 


                    string result = await proxy.Get();

                    Console.WriteLine(result);

                    // The reply string is wrapped in a DBReturnDTO and the Parsed flag decides the
                    // outcome. An unparsed reply is discarded and replaced with a fresh
                    // parse-exception result, so callers see one uniform failure shape.
                    ServiceResult<DBReturnDTO> parsedResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(result));
                    if (parsedResult.Parsed)
                    {
                        return parsedResult;
                    }
                    else
                    {
                        return new ServiceResult<DBReturnDTO>(DBReturnDTO.FromParseException());
                    }


                }
                catch (Exception ex) { 
                    // Network, parsing and null-reference errors all arrive here and are packed
                    // into the result instead of propagating to the caller.
                    return new ServiceResult<DBReturnDTO>(DBReturnDTO.FromException(ex)); }
            }


            


            /// <summary>
            /// Fetches both the player list and the person list for one team card in a single POST
            /// and returns them together as a tuple. If a section does not parse, its list comes
            /// back empty.
            /// </summary>
            public static async Task<ServiceResult<(List<MatchTeamCardPlayerDTO>, List<MatchTeamCardPersonDTO>)>> GetMatchTeamCardPlayerPerson(int matchId, int poolId, int teamId, int matchTeamCardType, long personId)
            {
                try
                {



                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetMatchTeamCardPlayerPerson");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Match", matchId);
                    payload.AddItem("Pool", poolId);
                    payload.AddItem("Team", teamId);
                    // RefPerson and MatchTeamCardType are only added when positive. A value of 0
                    // or below leaves the key out of the payload entirely rather than sending 0.
                    if (personId > 0)
                        payload.AddItem("RefPerson", personId);
                    if (matchTeamCardType > 0)
                        payload.AddItem("MatchTeamCardType", matchTeamCardType);

                    string result = await proxy.Post(payload);
                    // XDocument.Parse throws on malformed XML, so a broken reply goes straight to
                    // the catch before either DTO parser runs.
                    XDocument document = XDocument.Parse(result);
                    document.Root.StripNameSpaces();
                    Console.WriteLine(result);


                    // Both DTO parsers receive the same raw reply string and are checked
                    // independently below.
                    var cards = MatchTeamCardPlayerDTO.ParseList(result);
                    var persons = MatchTeamCardPersonDTO.ParseList(result);

                    // Starting from empty lists means a section whose parse fails yields an empty
                    // list rather than null. One failed section does not discard the other; for
                    // example, parsed cards and unparsed persons return the card list together
                    // with an empty person list.
                    List<MatchTeamCardPlayerDTO> cardList = new List<MatchTeamCardPlayerDTO>();
                    List<MatchTeamCardPersonDTO> trainerList = new List<MatchTeamCardPersonDTO>();

                    if (cards.Parsed)
                    {
                        cardList = cards.List;

                    }

                    if (persons.Parsed)
                    {
                        trainerList = persons.List;
                    }




                    return new ServiceResult<(List<MatchTeamCardPlayerDTO>, List<MatchTeamCardPersonDTO>)>((cardList, trainerList));
                }
                catch (Exception ex) { return new ServiceResult<(List<MatchTeamCardPlayerDTO>, List<MatchTeamCardPersonDTO>)>(new ServiceResponseException("Fejl", ex)); }
            }



        }

        public static partial class MatchPractice
        {
            /// <summary>
            /// Lists practice match requests for a user. Unlike its sibling methods, it never
            /// checks Parsed, so any reply that raises no exception returns success true together
            /// with whatever the parser left in List.
            /// </summary>
            public static async Task<(bool success, List<MatchRequestDTO> requests, string exceptionMessage)> GetPracticeMatchRequestList(int userId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetPracticeMatchRequestList");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("User", userId);


                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    var list = MatchRequestDTO.ParseList(result);

                    return (true, list.List, null);
                }
                catch (Exception ex)
                {
                    // On any exception the caller gets false, a null list and the raw exception
                    // message. This tuple shape is shared by the other list methods below.
                    return (false, null, ex.Message);
                }
            }

            /// <summary>
            /// Returns the practice match responses belonging to the given user. On a parse failure
            /// it gives false plus a localized message looked up through TXT.
            /// </summary>
            public static async Task<(bool success, List<MatchRequestDTO> requests, string exceptionMessage)> GetPracticeMatchMyResponseList(int userId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetPracticeMatchMyResponseList");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("User", userId);


                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    ServiceResult<MatchRequestDTO> list = MatchRequestDTO.ParseList(result);
                    if(list.Parsed)
                    {
                        return (true, list.List, null);
                    }
                    else
                    {
                        // The list is still handed back when parsing failed, so callers must check
                        // the success flag before trusting its contents.
                        return (false, list.List, TXT.Get("response_parse_error"));
                    }

                    
                }
                catch (Exception ex)
                {
                    return (false, null, ex.Message);
                }
            }

            /// <summary>
            /// Returns all responses made to one practice match request, identified by the request
            /// id.
            /// </summary>
            public static async Task<(bool isSuccess, List<MatchResponseDTO> responses, string exceptionMessage)> GetPracticeMatchResponseList(int matchRequestId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetPracticeMatchResponseList");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Request", matchRequestId);


                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    ServiceResult<MatchResponseDTO> list = MatchResponseDTO.ParseList(result);
                    if (list.Parsed)
                    {
                        return (true, list.List, null);
                    }
                    else
                    {
                        return (false, list.List, TXT.Get("response_parse_error"));
                    }
                }
                catch (Exception ex)
                {
                    return (false, null, ex.Message);
                }
            }


            /// <summary>
            /// Lists the practice matches for a person; the person id is a long, unlike the int
            /// user ids used elsewhere in this class.
            /// </summary>
            public static async Task<(bool isSuccess, List<MatchPracticeDTO> obj, string exceptionMessage)> GetPracticeMatchList(long personId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetPracticeMatchList");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Person", personId);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    ServiceResult<MatchPracticeDTO> list = MatchPracticeDTO.ParseList(result);
                    if (list.Parsed)
                    {
                        return (true, list.List, null);
                    }
                    else
                    {
                        return (false, list.List, TXT.Get("response_parse_error"));
                    }
                }
                catch (Exception ex)
                {
                    return (false, null, ex.Message);
                }
            }


            /// <summary>
            /// Fetches clubs and teams in one reply. Errors come back in the DBReturnDTO member of
            /// the tuple rather than as a bool and message.
            /// </summary>
            public static async Task<(List<ClubDTO> Club, List<HOTeamDTO> Team, DBReturnDTO ReturnValue)> GetPracticeMatchClubTeamTournamentList(long personId)
            {
                // Both lists are declared outside the try blocks so partial results survive an
                // error. If the clubs parse and the teams throw, the caller still receives the
                // clubs, a null team list and an exception DBReturnDTO.
                List<ClubDTO> clubs = null;
                List<HOTeamDTO> teams = null;

                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetPracticeMatchClubTeamTournamentList");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Person", personId);

                    string result = await proxy.Post(payload);

                    try
                    {
                        // The stripped root is expected to hold the club list under the element
                        // m_Item1 and the team list under m_Item2. The inner catch covers the
                        // parsing of these two elements, while the outer one covers the request
                        // itself.
                        XDocument document = XDocument.Parse(result);
                        var root = document.Root.StripNameSpaces();

                        clubs = ClubDTO.GetList(root.Element("m_Item1"));
                        teams = HOTeamDTO.GetList(root.Element("m_Item2"));


                        // Success is reported as a DBReturnDTO built with true, 1 and no message.
                        return (clubs, teams, new DBReturnDTO(true, 1, null));

                    }
                    catch (Exception ex) { return (clubs, teams, DBReturnDTO.FromException(ex)); }
                }
                catch (Exception ex)
                {
                    // Reached when the proxy call itself fails, so both lists are still null at
                    // this point.
                    return (clubs, teams, DBReturnDTO.FromException(ex));
                }

            }

            /// <summary>
            /// Lists tournament rows for practice matches within one union, using the shared
            /// success, list and message tuple.
            /// </summary>
            public static async Task<(bool Success, List<PracticeMatchRowTournamentDTO> PracticeMatchRowTournamentList, string exceptionMessage)> GetPracticeMatchRowTournamentList(int unionId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetPracticeMatchRowTournamentList");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Union", unionId);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    ServiceResult<PracticeMatchRowTournamentDTO> list = PracticeMatchRowTournamentDTO.ParseList(result);

                    if (list.Parsed)
                    {
                        return (true, list.List, null);
                    }
                    else
                    {
                        return (false, list.List, TXT.Get("response_parse_error"));
                    }
                }
                catch (Exception ex)
                {
                    return (false, null, ex.Message);
                }
            }

            /// <summary>
            /// Fetches practice match time entries for a team. The club is identified by its Guid,
            /// which is added to the payload as is.
            /// </summary>
            public static async Task<(bool isSuccess, List<TeamPracticeMatchTimeDTO> obj, string exceptionMessage)> GetTeamPracticeMatchTime(int teamId, Guid clubGuid)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetTeamPracticeMatchTime");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Team", teamId);
                    payload.AddItem("ClubGuid", clubGuid);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    ServiceResult<TeamPracticeMatchTimeDTO> list = TeamPracticeMatchTimeDTO.ParseList(result);

                    if (list.Parsed)
                    {
                        return (true, list.List, null);
                    }
                    else
                    {
                        return (false, list.List, TXT.Get("response_parse_error"));
                    }
                }
                catch (Exception ex)
                {
                    return (false, null, ex.Message);
                }
            }

            /// <summary>
            /// Creates or updates a practice match request from the DTO and returns the service's
            /// DBReturnDTO. A thrown exception becomes false with code -200 and the exception
            /// message.
            /// </summary>
            public static async Task<DBReturnDTO> SaveTeamPracticeMatchRequest(MatchRequestDTO request, int userId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("SaveTeamPracticeMatchRequest");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Title", request.Title);
                    // The null-conditional accessors send null for any lookup the user left unset,
                    // such as Club, Team, Level, Division, Stadium, FieldType or SettlementType,
                    // instead of throwing.
                    payload.AddItem("Club", request.Club?.ID);
                    payload.AddItem("Team", request.Team?.Id);
                    payload.AddItem("Level", request.Level?.Id);
                    payload.AddItem("Division", request.Division?.Id);
                    // Gender is sent as its underlying integer value.
                    payload.AddItem("Gender", (int)request.Gender);
                    payload.AddItem("Stadium", request.Stadium?.Id);
                    // Date and Time are sent as their Ticks counts, so the receiver has to rebuild
                    // them from tick numbers rather than from formatted text.
                    payload.AddItem("Date", request.Date.Ticks);
                    payload.AddItem("Time", request.Time.Ticks);
                    payload.AddItem("IsLocalRef", request.IsLocalRef);
                    payload.AddItem("IsRefereeTrio", request.IsRefereeTrio);
                    payload.AddItem("Comments", request.Comments);
                    payload.AddItem("User", userId);
                    payload.AddItem("FieldType", request.FieldType?.Id);
                    payload.AddItem("SettlementType", request.SettlementType?.Id);
                    payload.AddItem("TeamPoolRowTournament", request.TeamPoolRowTournamentId);

                    // A request with Id 0 is sent with no Id key at all, while an existing one,
                    // say Id 42, carries Id=42. That key is the only difference this method makes
                    // between the two cases.
                    if (request.Id > 0)
                        payload.AddItem("Id", request.Id);





                    Console.WriteLine(payload);
                    string result = await proxy.Post(payload);


                    Console.WriteLine(result);

                    // The raw reply is handed to the DBReturnDTO string constructor, which decides
                    // success and code from it.
                    return new DBReturnDTO(result);
                }
                catch (Exception ex)
                {
                    // Code -200 is what every DBReturnDTO-returning catch in this class uses for a
                    // client-side exception.
                    return new DBReturnDTO(false, -200, ex.Message);
                }

            }

            /// <summary>
            /// Loads the comments on a practice match request.
            /// </summary>
            public static async Task<(bool isSuccess, List<MatchRequestCommentDTO> comments, string exceptionMessage)> GetTeamPracticeComments(int matchRequestId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetTeamPracticeComment");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Request", matchRequestId);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    ServiceResult<MatchRequestCommentDTO> list = MatchRequestCommentDTO.ParseList(result);

                    if (list.Parsed)
                    {
                        // Reverse works in place on the parsed list, so a reply ordered A, B, C is
                        // returned as C, B, A. This only happens in the parsed branch.
                        list.List.Reverse();

                        return (true, list.List, null);
                    }
                    else
                    {
                        return (false, list.List, TXT.Get("response_parse_error"));
                    }
                }
                catch (Exception ex)
                {
                    return (false, null, ex.Message);
                }
            }

            /// <summary>
            /// Posts a new comment on a request on behalf of the given user and returns the
            /// service's reply as a DBReturnDTO.
            /// </summary>
            public static async Task<DBReturnDTO> SaveTeamPracticeMatchRequestComment(int requestId, int userId, string comment)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("SaveTeamPracticeMatchRequestComment");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Request", requestId);
                    payload.AddItem("User", userId);
                    payload.AddItem("Comment", comment);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    return new DBReturnDTO(result);
                }
                catch (Exception ex)
                {
                    return new DBReturnDTO(false, -200, ex.Message);
                }
            }

            /// <summary>
            /// Deletes a comment by its id and sends the acting user id along with it.
            /// </summary>
            public static async Task<DBReturnDTO> DeleteTeamPracticeMatchRequestComment(int commentId, int userId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("DeleteTeamPracticeMatchRequestComment");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Id", commentId);
                    payload.AddItem("User", userId);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    return new DBReturnDTO(result);
                }
                catch (Exception ex)
                {
                    return new DBReturnDTO(false, -200, ex.Message);
                }
            }

            /// <summary>
            /// Fetches one request through ParseSingle. Both a parse failure and an exception
            /// return null without any message, so callers cannot tell the two apart.
            /// </summary>
            public static async Task<MatchRequestDTO> GetTeamPracticeMatchInfo(int requestId, int userId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetTeamPracticeMatchInfo");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Request", requestId);
                    payload.AddItem("User", userId);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    ServiceResult<MatchRequestDTO> list = MatchRequestDTO.ParseSingle(result);

                    if (list.Parsed)
                    {
                        return list.Single;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    return null;
                }
            }


            /// <summary>
            /// Posts a team's response to a practice match request. The nullable club, team, level
            /// and division ids are added as given, so an unset value is sent as null.
            /// </summary>
            public static async Task<DBReturnDTO> SaveTeamPracticeMatchResponse(int requestId, int? clubId, int? teamId, int? levelId, int? divisionId, FodaGender gender, int userId, int teamPoolRowTournamentId)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("SaveTeamPracticeMatchResponse");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Request", requestId);
                    payload.AddItem("Club", clubId);
                    payload.AddItem("Team", teamId);
                    payload.AddItem("Level", levelId);
                    payload.AddItem("Division", divisionId);
                    payload.AddItem("Gender", (int)gender);
                    payload.AddItem("User", userId);
                    payload.AddItem("TeamPoolRowTournament", teamPoolRowTournamentId);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    return new DBReturnDTO(result);
                }
                catch (Exception ex)
                {
                    return new DBReturnDTO(false, -200, ex.Message);
                }
            }

            /// <summary>
            /// Approves or rejects a response depending on the Approved flag. The acting user id is
            /// sent with the request.
            /// </summary>
            public static async Task<DBReturnDTO> ChangeTeamPracticeMatchResponseStatus(int responseId, int userId, bool approved)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("ChangeTeamPracticeMatchResponseStatus");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Response", responseId);
                    payload.AddItem("User", userId);
                    payload.AddItem("Approved", approved);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    return new DBReturnDTO(result);
                }
                catch (Exception ex)
                {
                    return new DBReturnDTO(false, -200, ex.Message);
                }
            }

            /// <summary>
            /// Deletes a response by id alone; unlike the comment delete, no user id is sent.
            /// </summary>
            public static async Task<DBReturnDTO> DeleteTeamPracticeMatchResponse(int id)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("DeleteTeamPracticeMatchResponse");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Id", id);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    return new DBReturnDTO(result);
                }
                catch (Exception ex)
                {
                    return new DBReturnDTO(false, -200, ex.Message);
                }
            }


            /// <summary>
            /// Deletes a practice match request by id alone, with the same -200 exception handling
            /// as the other DBReturnDTO methods.
            /// </summary>
            public static async Task<DBReturnDTO> DeleteTeamPracticeMatchRequest(int id)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("DeleteTeamPracticeMatchRequest");
                    PostPayload payload = new PostPayload();
                    payload.AddItem("Id", id);

                    string result = await proxy.Post(payload);

                    Console.WriteLine(result);

                    return new DBReturnDTO(result);
                }
                catch (Exception ex)
                {
                    return new DBReturnDTO(false, -200, ex.Message);
                }
            }

                


        }


    }
}
