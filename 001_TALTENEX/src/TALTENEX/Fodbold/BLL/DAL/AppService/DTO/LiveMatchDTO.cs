/*
 * Sends live-score reports for a match to the remote app service and parses the service's replies.
 * Each public method sets serviceMethod, then builds either positional request parameters for a
 * GET or an XML PostPayload for a POST, and runs the request. The request gets a success callback
 * that parses the reply and a failure callback that forwards to RaiseOnFailure. Every parse method
 * stores its value in Output before calling RaiseOnComplete, and turns any exception into
 * RaiseOnFailure with "Parsing error". Output keeps an untyped value that is cast to TResult on
 * read, so TResult has to match what the chosen call stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.LiveMatch;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// TResult is the type the caller reads from Output.Value: DBReturnDTO&lt;XDocument&gt; after
    /// Insert, DBReturnDTO after the other POSTs and DeleteLiveScorePerson, int after the two
    /// DeleteLiveScore calls, and LiveMatchInfo after an events parse.
    /// </summary>
    public class LiveMatchDTO<TResult> : BaseDTO
    {      
        public LiveMatchDTO()
        {
            IsTest = Config.Test.LiveMatch;
        }

        public DBReturnDTO DBReturn { get; private set; }

        public List<MatchDTO> Matches { get; private set; }

        public LiveMatchDTO<TResult>.Result<TResult> Output { get; private set; }

        public List<PersonTeamAssignmentDTO> MyTeamAssignments { get; private set; }

        public List<PersonTeamAssignmentDTO> HOTeamAssignments { get; private set; }

        public List<UserTeamDTO> UserTeams { get; private set; }

        /// <summary>
        /// Posts all events in one request, one nested LiveScoreEvent element per event in list
        /// order, and parses the reply through the generic ParseDBReturnResponse with XDocument. An
        /// empty list still posts a payload that has no event elements. Each event's Person,
        /// Person2 and User must be non-null, because their IDs are read while the payload is
        /// built.
        /// </summary>
        public void Insert(List<LiveScoreEvent> liveScoreEvents)
        {
            this.serviceMethod = "InsertMatchLiveScore";
            // Marks the expected output type as an int for this call.
            this.outputType = Request.RequestOutputType.Int;

            var payload = new PostPayload();

            // The event count is logged only in dev-debug builds, while the per-event line below
            // is logged in every build.
            if (Global.IsDevDebug)
            {
                SSLogger.Log($"P#16783 ## LiveMatchDTO.Insert (api InsertMatchLiveScore) ## Number of events: {liveScoreEvents.Count}");
            }

            foreach (var le in liveScoreEvents)
            {
                // A null minute is logged as an empty string.
                string minuteInfo = le.Minute != null ? le.Minute.Value.ToString()
                                                      : "";
                SSLogger.Log($"P#16783 ## LiveMatchDTO.Insert (api InsertMatchLiveScore) ## Submitted minute: {minuteInfo} ## Guid: {le.GUID}");

                var msg = new PostPayload();      
                msg.AddItem("Match", le.MatchID);
                msg.AddItem("Pool", le.PoolID);
                msg.AddItem("GUID", le.GUID);
                // Minute and ExtraMinute are nullable. A null value is sent as an empty string
                // rather than left out, so the element is present for every event.
                msg.AddItem("Minute", le.Minute != null ? le.Minute.Value.ToString()
                                                        : "");
                msg.AddItem("ExtraMinute", le.ExtraMinute != null ? le.ExtraMinute.Value.ToString()
                                                                  : "");
                // The event type is sent as the enum's integer value. ParseMatchLiveScoreElement
                // casts EventID back to MatchEventType in the same way.
                msg.AddItem("Event", (int)le.Type);
                msg.AddItem("Person", le.Person.ID.ToString()); 
                msg.AddItem("Person2", le.Person2.ID.ToString());
                msg.AddItem("Team", le.TeamId);
                msg.AddItem("User", le.User.ID);
                msg.AddItem("Device", le.DeviceID);
                // The round-trip "O" format keeps fractional seconds and the offset or kind
                // information, so the timestamp can be parsed back without loss.
                msg.AddItem("Created", le.Created.ToString("O"));
                msg.AddItem("UnknownPerson2", le.UnknownPerson2);
                                      
                // Each event is serialised into its own nested XML fragment and added under the
                // same LiveScoreEvent key.
                payload.AddItem("LiveScoreEvent", msg.ToNestedXml(preserveFormatting: true));        
            }
            
            string payloadXml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            Console.WriteLine("POST PAYLOAD: {0}{1}", System.Environment.NewLine, payloadXml);
            this.RunPostRequest(payloadXml, serviceResponse =>
            {
                // Choosing the generic overload makes Output hold a DBReturnDTO<XDocument> instead
                // of the plain DBReturnDTO the other POSTs produce.
                ParseDBReturnResponse<XDocument>(serviceResponse);
            }, (ex, description) =>
            {          
                RaiseOnFailure(ex, description);
            });
        }
        
        /// <summary>
        /// Both delete-by-report methods call DeleteLiveScore with three positional values (guid,
        /// match, pool) and put "0" in the slots they do not use. A single delete sends (guid, "0",
        /// "0"), and the delete-all call sends ("0", matchId, poolId).
        /// </summary>
        public void DeleteSingleLiveScoreReport(string eventGuid)
        {
            this.serviceMethod = "DeleteLiveScore";
            this.AddRequestParameter(eventGuid);
            this.AddRequestParameter("0");
            this.AddRequestParameter("0");
            // The reply is parsed as a single integer, so after this call TResult must be int for
            // Output.Value to succeed.
            this.RunGetRequest(serviceResponse => ParseIntResultResponse(serviceResponse),
                (ex, description) => { RaiseOnFailure(ex, description); });
        }

        /// <summary>
        /// Deletes every report of one match in one pool by leaving the guid slot as "0" and
        /// filling the match and pool slots.
        /// </summary>
        public void DeleteAllLiveScoreReports(string matchId, string poolId)
        {
            this.serviceMethod = "DeleteLiveScore";
            this.AddRequestParameter("0");
            this.AddRequestParameter(matchId);
            this.AddRequestParameter(poolId);
            this.RunGetRequest(serviceResponse => ParseIntResultResponse(serviceResponse),
                (ex, description) => { RaiseOnFailure(ex, description); });
        }

        public void DeleteMatchLiveScore(string eventGuid)
        {
            // Wraps the single guid in a list so that single and batch deletes share one payload
            // format.
            DeleteMatchLiveScore(new List<string>() { eventGuid });
        }

        /// <summary>
        /// Posts one LiveScoreEvent element per guid, each holding only a GUID item. An empty list
        /// posts a payload with no elements. This uses the POST-based DeleteMatchLiveScore service
        /// method rather than the positional GET used by the methods above.
        /// </summary>
        public void DeleteMatchLiveScore(List<string> eventGuids)
        {
            this.serviceMethod = "DeleteMatchLiveScore";

            var payload = new PostPayload();

            foreach (var eventGuid in eventGuids) 
            {
                var lse = new PostPayload();
                lse.AddItem("GUID", eventGuid);
            
                payload.AddItem("LiveScoreEvent", lse.ToNestedXml(preserveFormatting: true));
            }

            string payloadXml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            Console.WriteLine("POST PAYLOAD: {0}{1}", System.Environment.NewLine, payloadXml);
            this.RunPostRequest(payloadXml, serviceResponse =>
            {
                // The non-generic overload stores a plain DBReturnDTO.
                ParseDBReturnResponse(serviceResponse);
            }, (ex, description) =>
            {          
                RaiseOnFailure(ex, description);
            });
        }

        /// <summary>
        /// Posts the match, pool and person ids as strings. A reply that cannot be parsed is
        /// reported as "Parsing error".
        /// </summary>
        public void InsertLiveScorePerson(int matchId, int poolId, long personId)
        {
            this.serviceMethod = "InsertLiveScorePerson";

            var payload = new PostPayload();
            payload.AddItem("Match", matchId.ToString());
            payload.AddItem("Pool", poolId.ToString());
            payload.AddItem("Person", personId.ToString());
            string payloadXml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            Console.WriteLine("POST PAYLOAD: {0}{1}", System.Environment.NewLine, payloadXml);
            this.RunPostRequest(payloadXml, serviceResponse =>
            {
                ParseDBReturnResponse(serviceResponse);
            }, (ex, description) =>
            {
                // Transport failures are written to the console with message and stack trace
                // before being forwarded.
                Console.WriteLine("Exception in ValvaVex.DAL.WebService.AppService.DTO.LiveMatchDTO.InsertLiveScorePerson:");
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                RaiseOnFailure(ex, description);
            });
        }

        /// <summary>
        /// Sends only the match and pool ids as positional GET parameters. No person id is part of
        /// this request.
        /// </summary>
        public void DeleteLiveScorePerson(int matchId, int poolId)
        {
            this.serviceMethod = "DeleteLiveScorePerson";
            this.AddRequestParameter(matchId.ToString());
            this.AddRequestParameter(poolId.ToString());
            this.RunGetRequest(serviceResponse =>
            {
                ParseDBReturnResponse(serviceResponse);
            }, (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }

        /// <summary>
        /// Posts the three length values and the user id under the item names OrdinaryLength,
        /// HalfTimeLength, ExtraTimeLength and User. The values are passed through as given, with
        /// no range check.
        /// </summary>
        public void InsertMatchLiveScoreMatchLength(int matchId, int poolId, int ordinaryTotalLength, int halfLength, int extraTimeTotalLength, int userId)
        {
            this.serviceMethod = "InsertMatchLiveScoreMatchLength";

            var payload = new PostPayload();
            payload.AddItem("Match", matchId.ToString());
            payload.AddItem("Pool", poolId.ToString());
            payload.AddItem("OrdinaryLength", ordinaryTotalLength.ToString());
            payload.AddItem("HalfTimeLength", halfLength.ToString());
            payload.AddItem("ExtraTimeLength", extraTimeTotalLength.ToString());
            payload.AddItem("User", userId.ToString());

            // Unlike the other POST methods, this one does not echo its payload to the console.
            string payloadXml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            this.RunPostRequest(payloadXml, serviceResponse =>
            {
                ParseDBReturnResponse(serviceResponse);
            }, (ex, description) =>
            {
                Console.WriteLine("Exception in ValvaVex.DAL.WebService.AppService.DTO.LiveMatchDTO.InsertMatchLiveScoreMatchLength:");
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                RaiseOnFailure(ex, description);
            });
        }

        /// <summary>
        /// ParseXml runs first, then the reply is parsed again into xdoc. The namespace-stripped
        /// root is handed to DBReturnDTO. Because RaiseOnComplete is inside the try, any exception
        /// that escapes it is also reported as "Parsing error".
        /// </summary>
        private void ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                this.ParseXml(serviceResponse);
                this.xdoc = XDocument.Parse(serviceResponse);
                var root = xdoc.Root.StripNameSpaces();
            
                Output = new Result<TResult>(new DBReturnDTO(root));
                
                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        /// <summary>
        /// Works like the plain overload but wraps the root in DBReturnDTO&lt;TData&gt;. Insert is
        /// the only caller, and it passes XDocument.
        /// </summary>
        private void ParseDBReturnResponse<TData>(string serviceResponse)
        {
            try
            {
                this.ParseXml(serviceResponse);
                this.xdoc = XDocument.Parse(serviceResponse);
                var root = xdoc.Root.StripNameSpaces();
            
                Output = new Result<TResult>(new DBReturnDTO<TData>(root));
                
                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        private void ParseIntResultResponse(string serviceResponse)
        {
            try
            {
                this.ParseXml(serviceResponse);
                this.xdoc = XDocument.Parse(serviceResponse);
                var root = xdoc.Root.StripNameSpaces();
            
                // root.Value joins all text under the root, so a reply whose only text is "3"
                // yields 3. An empty or non-numeric reply throws FormatException, which is
                // reported as "Parsing error". The int is stored boxed and unboxed by
                // Output.Value.
                Output = new Result<TResult>(int.Parse(root.Value));
                
                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        /// <summary>
        /// Builds a LiveMatchInfo from one reply. The parts are score events, social comments, the
        /// optional match, the event catalogue, man-of-the-match entries and scalar totals. Only
        /// includeMatch controls whether the Match element is read.
        /// </summary>
        private void ParseLiveMatchEventsResponse(string serviceResponse, bool includeMatch)
        {
            try
            {
                this.ParseXml(serviceResponse);

                this.xdoc = XDocument.Parse(serviceResponse);
                var scoreEvents = new List<LiveScoreEvent>();
                // Descendants finds MatchLiveScore elements at any depth. Elements whose parse
                // returns null are dropped, so one bad event does not fail the whole reply.
                var matchLiveScoreEvents = xdoc.Root.StripNameSpaces().Descendants("MatchLiveScore").Select(o => o);
                if (matchLiveScoreEvents != null)
                {
                    foreach (var e in matchLiveScoreEvents)
                    {
                        var scoreEvent = ParseMatchLiveScoreElement(e);
                        if (scoreEvent != null)
                        {
                            scoreEvents.Add(scoreEvent);
                        }
                    }
                }
                
                var socialEvents = new List<SocialEvent>();
                // Comment elements are collected the same way, again skipping entries that fail to
                // parse.
                var matchLiveScoreSocialEvents = xdoc.Root.StripNameSpaces().Descendants("MatchLiveScoreComment").Select(o => o);
                foreach (var e in matchLiveScoreSocialEvents)
                {
                    var socialEvent = ParseMatchSocialEventElement(e);
                    if (socialEvent != null)
                    {
                        socialEvents.Add(socialEvent);
                    }
                }
                
                MatchDTO m = null;
                // A Match element that fails to parse is ignored and m stays null. That also turns
                // off the man-of-the-match handling below.
                try
                {
                    if (includeMatch)
                    {
                        m = new MatchDTO(xdoc.Root.Element("Match"));
                    }
                }
                catch (Exception)
                {
                }
                
                List<LiveMatchInfo.Event> events = null;
                // EventList must exist under the root. If it is missing, Element returns null, the
                // call throws, and the whole reply is reported as "Parsing error".
                var le = xdoc.Root.Element("EventList").Descendants("MatchLiveScoreEvent");
                // When no catalogue entries are present, events stays null instead of becoming an
                // empty list.
                if (le.Any())
                {
                    events = new List<LiveMatchInfo.Event>();
                    foreach (var e in le)
                    {
                        events.Add(new LiveMatchInfo.Event(e.Element("ID").GetInt(0), e.Element("Name").GetString(""), e.Element("IsTeamEvent").GetBoolean()));
                    }
                }

                // HomeTeamMOM and AwayTeamMOM are outside the main match scope and may come as empty
                MatchLiveScoreMOMDTO awayMOM = null;
                MatchLiveScoreMOMDTO homeMOM = null;
                // Man-of-the-match entries are read only when a match was parsed, because their
                // person details are taken from that match's player lists.
                if (m != null)
                {
                    // IsEmpty is true for an element with no content, for example an empty
                    // AwayTeamMOM, which gives null. Both elements must still be present, or the
                    // read throws.
                    awayMOM = xdoc.Root.Element("AwayTeamMOM").IsEmpty ? null : new MatchLiveScoreMOMDTO(xdoc.Root.Element("AwayTeamMOM"));
                    homeMOM = xdoc.Root.Element("HomeTeamMOM").IsEmpty ? null : new MatchLiveScoreMOMDTO(xdoc.Root.Element("HomeTeamMOM"));

                    // An entry is kept only if it has a non-zero Id and a Person; otherwise it is
                    // set to null.
                    if (awayMOM != null && awayMOM.Id != 0 && awayMOM.Person != null)
                    {
                        // SingleOrDefault throws if the same PersonID appears twice in the squad,
                        // which fails the whole parse. If the person is found, the element's
                        // Person is replaced with name and profile image from the squad entry. If
                        // not found, the parsed Person is kept.
                        var awayPerson = m.AwayTeamPlayers.SingleOrDefault(x => x.PersonID == awayMOM.Person.ID);
                        if (awayPerson != null)
                        {
                            awayMOM.Person = new PersonDTO()
                            {
                                ID = awayPerson.PersonID,
                                FirstName = awayPerson.PersonFirstName,
                                LastName = awayPerson.PersonLastName,
                                User = new UserDTO(0) { ProfileImagePath = awayPerson.ProfileImage }
                            };
                        }
                    }
                    else
                    {
                        awayMOM = null;
                    }

                    // Home-team entry follows the same rules as the away entry above.
                    if (homeMOM != null && homeMOM.Id != 0 && homeMOM.Person != null)
                    {
                        var homePerson = m.HomeTeamPlayers.SingleOrDefault(x => x.PersonID == homeMOM.Person.ID);
                        if (homePerson != null)
                        {
                            homeMOM.Person = new PersonDTO()
                            {
                                ID = homePerson.PersonID,
                                FirstName = homePerson.PersonFirstName,
                                LastName = homePerson.PersonLastName,
                                User = new UserDTO(0) { ProfileImagePath = homePerson.ProfileImage }
                            };
                        }
                    }
                    else
                    {
                        homeMOM = null;
                    }
                }

                // Scalar totals fall back to the defaults passed to GetInt and GetString, which
                // are 0 and the empty string.
                var liveMatchInfo = new LiveMatchInfo
                {
                    LiveScoreEvents = scoreEvents,
                    SocialEvents = socialEvents,
                    MatchMinutes = xdoc.Root.Element("MatchMinutes").GetInt(0),
                    MatchExtraMinutes = xdoc.Root.Element("ExtraMinutes").GetInt(0),
                    HomeResult = xdoc.Root.Element("HomeResult").GetInt(0),
                    AwayResult = xdoc.Root.Element("AwayResult").GetInt(0),
                    MatchLiveScoreMessage = xdoc.Root.Element("MatchLiveScoreMessage").GetString(""),
                    Match = m,
                    Events = events,
                    HomeTeamMOM = homeMOM,
                    AwayTeamMOM = awayMOM
                };

                // After this call TResult must be LiveMatchInfo or a type it can be cast to.
                Output = new Result<TResult>(liveMatchInfo);
                
                RaiseOnComplete();                      
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        /// <summary>
        /// Maps one MatchLiveScore element onto a LiveScoreEvent with Category fixed to LiveScore.
        /// Any exception, for example from the PersonDTO or UserViewDTO constructors, returns null
        /// and the caller skips the element.
        /// </summary>
        private LiveScoreEvent ParseMatchLiveScoreElement(XElement xe)
        {
            try
            {
                LiveScoreEvent scoreEvent = new LiveScoreEvent()
                {
                    Category = MatchEventCategory.LiveScore,
                    Created = xe.Element("Created").GetDateTime(),
                    EventName = xe.Element("EventName").GetString(""),
                    GUID = xe.Element("GUID").GetString(""),
                    Minute = xe.Element("Minute").GetNullableInt(null),
                    ExtraMinute = xe.Element("ExtraMinute").GetNullableInt(null),
                    Person = new PersonDTO(xe.Element("Person")),
                    Person2 = new PersonDTO(xe.Element("Person2")),
                    TeamId = xe.Element("TeamID").GetInt(0),
                    TeamName = xe.Element("TeamName").GetString(""),
                    Team2Id = xe.Element("Team2ID").GetInt(0),
                    Team2Name = xe.Element("Team2Name").GetString(""),
                    ShowSecondTeamAndPerson = xe.Element("ShowSecondTeamAndPerson").GetBoolean(),
                    Type = (MatchEventType)xe.Element("EventID").GetInt(0),
                    ID = xe.Element("ID").GetInt(0),
                    User = new UserViewDTO(xe.Element("User")),
                    IsEditable = xe.Element("IsEditable").GetBoolean(),
                    IsLiveScore = xe.Element("IsLiveScore").GetBoolean(),
                    BookingMisconductId = xe.Element("BookingMisconductId").GetInt(0),
                    IsOfficial = xe.Element("IsOfficial").GetBoolean(),
                    UnknownPerson2 = xe.Element("UnknownPerson2").GetBoolean()
                };

                return scoreEvent;
            }
            catch (Exception)
            {
                
            }

            return null;
        }

        /// <summary>
        /// Maps one MatchLiveScoreComment element onto a SocialEvent with Category fixed to Social.
        /// Any exception returns null, and the caller drops that comment.
        /// </summary>
        private SocialEvent ParseMatchSocialEventElement(XElement xe)
        {
            try
            {
                SocialEvent socialEvent = new SocialEvent()
                {
                    Category = MatchEventCategory.Social,
                    Comment = xe.Element("Comment").GetString(""),
                    DeviceID = xe.Element("Device").GetInt(0),
                    ImagePath = xe.Element("ImagePath").GetString(""),
                    ImageThumbNail = xe.Element("ImageThumbNail").GetString(""),
                    ImageCommentThumbNail = xe.Element("ImageCommentThumbNail").GetString(""),
                    HasUserLike = xe.Element("HasUserLike").GetBoolean(),
                    HasReport = xe.Element("HasReport").GetBoolean(),
                    Likes = xe.Element("Likes").GetInt(0),
                    ID = xe.Element("ID").GetInt(0),
                    User = new UserViewDTO(xe.Element("User")),               
                    Created = xe.Element("Created").GetDateTime(),
                };
                
                return socialEvent;
            }
            catch (Exception)
            {
                
            }

            return null;
        }

        /// <summary>
        /// Holds the parsed value as an object and casts it to T on every read, so a type mismatch
        /// shows up only when Value is read. For example, after DeleteSingleLiveScoreReport,
        /// LiveMatchDTO&lt;int&gt; reads the int, but LiveMatchDTO&lt;string&gt; throws
        /// InvalidCastException.
        /// </summary>
        public class Result<T>
        {
            private object value;

            public Result(object value)
            {
                this.value = value;
            }

            /// <summary>
            /// A null value reads as null for a reference T and throws NullReferenceException for a
            /// value-type T.
            /// </summary>
            public T Value { get { return (T)value; } }
        }
    }
}
