/*
 * Wraps remote service operations for match team cards: looking up a card result for a person,
 * match and pool, fetching a card or its players, persons and warnings, searching people, and
 * inserting, deleting, copying, transferring and updating card data. Each method creates its own
 * ServiceProxy named after the remote operation and fills a PostPayload with named items (the GET
 * for players uses a request parameter instead). It then awaits the response text and parses it
 * into a DTO or result wrapper. No state is kept between calls, so the methods can be called in
 * any order. Every method catches exceptions and returns them as a value, in a shape that differs
 * per method: DBReturnDTO.FromException, an ErrorInfo, a failed ServiceResult, or null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.ErrorHandling;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static partial class MatchTeamCard
    {
        /// <summary>
        /// Sends person, match and pool ids and parses the reply into DBReturnDTO&lt;int&gt;. When
        /// the reply can't be parsed, the same object is returned with IsSuccess forced to false,
        /// so an unreadable reply never looks like success.
        /// </summary>
        public static async Task<DBReturnDTO<int>> GetMatchTeamCardWithPersonMatchPool(long personId, int matchId, int poolId)
        {
            try
            {
                var service = new ServiceProxy<string>("GetMatchTeamCardWithPersonMatchPool");
                var payLoad = new PostPayload();
                payLoad.AddItem("Person", personId);
                payLoad.AddItem("Match", matchId);
                payLoad.AddItem("Pool", poolId);

                var content = await service.Post(payLoad);
                Console.WriteLine(content);
                var result = DBReturnDTO<int>.FromResponse(content);
                // A parsed reply is returned untouched, so IsSuccess and Message here are whatever
                // the service reported.
                if (result.Parsed)
                    return result;

                result.IsSuccess = false;
                return result;
            }
            catch (Exception e)
            {
                // Transport failures and exceptions thrown while parsing both end here and come
                // back as a DBReturnDTO<int> rather than being rethrown.
                return DBReturnDTO<int>.FromException(e);
            }
        }
        /// <summary>
        /// Returns a tuple where Model is filled only when the reply parses; otherwise Error is
        /// set. An unparsed reply gives an ErrorInfo with no exception, while a thrown exception
        /// gives ErrorInfo(e), which lets callers tell the two apart.
        /// </summary>
        public static async Task<(MatchTeamCardDTO? Model, ErrorInfo? Error)> GetMatchTeamCard(int matchId, int poolId, string teamId, int userId, Guid clubGuid, int? round, string stadiumId, int hoActivityId)
        {
            try
            {
                var service = new ServiceProxy<string>("GetMatchTeamCard");
                var payLoad = new PostPayload();
                payLoad.AddItem("Match", matchId);
                payLoad.AddItem("Pool", poolId);
                payLoad.AddItem("Team", teamId);
                payLoad.AddItem("User", userId);
                payLoad.AddItem("ClubGuid", clubGuid);
                payLoad.AddItem("Round", round);
                payLoad.AddItem("Stadium", stadiumId);
                // TeamActivity is sent only for positive ids; zero or negative leaves the key out
                // of the payload entirely.
                if (hoActivityId > 0)
                    payLoad.AddItem("TeamActivity", hoActivityId);

                var content = await service.Post(payLoad);
                Console.WriteLine(content);

                var r = MatchTeamCardDTO.ParseSingle(content);
                if (r.Parsed)
                    return (r.Single, null);

                // An empty ErrorInfo marks a reply that came back but couldn't be parsed, as
                // opposed to the exception path below.
                return (null, new());
            }
            catch (Exception e)
            {
                // The exception is written to the console before being wrapped, unlike the other
                // methods here, which only log the raw response.
                e.WriteToConsole();
                return (null, new ErrorInfo(e));
            }
        }

        /// <summary>
        /// Looks up a card's players, persons and warnings by team card id. The overload below does
        /// the same by match, pool and team, and both parse the reply with identical steps, so a
        /// change to the reply format must be made in both.
        /// </summary>
        public static async Task<ServiceResult<(MatchTeamCardDTO TeamCard, List<MatchTeamCardPlayerDTO>? Players, List<MatchTeamCardPersonDTO>? Persons, List<MatchTeamCardWarningDTO>? Warnings)?>> GetMatchTeamCardPlayerPerson(int teamCardId, bool withOfficial, int? teamCardTypeId)
        {
            try
            {
                var service = new ServiceProxy<string>("GetMatchTeamCardPlayerPerson");
                var payLoad = new PostPayload();
                payLoad.AddItem("MatchTeamCard", teamCardId);
                payLoad.AddItem("WithOfficial", withOfficial);

                // MatchTeamCardType is only sent when a value is given; null leaves the key absent
                // rather than sending an empty item.
                if (teamCardTypeId != null)
                    payLoad.AddItem("MatchTeamCardType", teamCardTypeId.Value);

                var content = await service.Post(payLoad);
                Console.WriteLine(content);

                // A null reply skips parsing and is reported as ServiceNullResponseException
                // further down.
                if (content != null)
                {
                    try
                    {
                        // The Element lookups below use unqualified names, which in LINQ to XML
                        // only match elements that have no namespace.
                        var root = XDocument.Parse(content).Root.StripNameSpaces();

                        var success = root.Element("IsSuccess").GetBoolean();
                        var message = root.Element("Message").GetString();

                        // The card is read from the m_Item3 child, while the three list parsers
                        // are handed the whole root and locate their own elements.
                        var teamCard = MatchTeamCardDTO.GetSingle(root.Element("m_Item3"));

                        var player = MatchTeamCardPlayerDTO.GetList(root);
                        var person = MatchTeamCardPersonDTO.GetList(root);
                        var warning = MatchTeamCardWarningDTO.GetList(root);

                        // The service's own IsSuccess and Message are passed through alongside the
                        // data, so a reply can carry parsed data and still report failure.
                        return new((teamCard, player, person, warning), new DBReturnDTO() { IsSuccess = success, Message = message });
                    }
                    catch (Exception ex)
                    {
                        // Malformed XML or missing elements are wrapped in
                        // ServiceResponseParseException with the original as inner exception,
                        // keeping parse errors distinct from transport errors caught at the outer
                        // level.
                        return new(DBReturnDTO.FromException(new ServiceResponseParseException(null, ex)));
                    }
                }
                return new(DBReturnDTO.FromException(new ServiceNullResponseException()));
            }

            catch (Exception e)
            {
                return new(DBReturnDTO.FromException(e));
            }
        }
        /// <summary>
        /// Same request and parsing as the overload above, but the card is identified by match,
        /// pool and team; teamCardTypeId defaults to null, which omits MatchTeamCardType.
        /// </summary>
        public static async Task<ServiceResult<(MatchTeamCardDTO TeamCard, List<MatchTeamCardPlayerDTO>? Players, List<MatchTeamCardPersonDTO>? Persons, List<MatchTeamCardWarningDTO>? Warnings)?>> GetMatchTeamCardPlayerPerson(int matchId, int poolId, int teamId, bool withOfficial, int? teamCardTypeId = null)
        {
            try
            {
                var service = new ServiceProxy<string>("GetMatchTeamCardPlayerPerson");
                var payLoad = new PostPayload();
                payLoad.AddItem("Match", matchId);
                payLoad.AddItem("Pool", poolId);
                payLoad.AddItem("Team", teamId);
                payLoad.AddItem("WithOfficial", withOfficial);

                if (teamCardTypeId != null)
                    payLoad.AddItem("MatchTeamCardType", teamCardTypeId.Value);

                var content = await service.Post(payLoad);

                Console.WriteLine(content);

                if (content != null)
                {
                    try
                    {
                        var root = XDocument.Parse(content).Root.StripNameSpaces();
                        var success = root.Element("IsSuccess").GetBoolean();
                        var message = root.Element("Message").GetString();

                        var teamCard = MatchTeamCardDTO.GetSingle(root.Element("m_Item3"));

                        var player = MatchTeamCardPlayerDTO.GetList(root);
                        var person = MatchTeamCardPersonDTO.GetList(root);
                        var warning = MatchTeamCardWarningDTO.GetList(root);

                        return new((teamCard, player, person, warning), new DBReturnDTO() { IsSuccess = success, Message = message });
                    }
                    catch (Exception ex)
                    {
                        return new(DBReturnDTO.FromException(new ServiceResponseParseException(null, ex)));
           
                    }
                }

                return new(DBReturnDTO.FromException(new ServiceNullResponseException()));

            }

            catch (Exception e)
            {
                return new(DBReturnDTO.FromException(e));
            }

        }

        /// <summary>
        /// Adds a player to a team card, sending the player number, the substitute and dispensation
        /// flags, and the match, pool, club, team and user context. An unparsed reply is returned
        /// with IsSuccess forced to false.
        /// </summary>
        public static async Task<DBReturnDTO> InsertMatchTeamCardPlayer2(int teamCard, long person, int playerNumber, bool isSubstitute, bool isSubstituteKeeper, bool hasDispensation, bool hasDispensationToPlaySameDay, bool hasMatchesSameDay, int match, int pool, int club, int team, int user)
        {
            try
            {
                var service = new ServiceProxy<string>("InsertMatchTeamCardPlayer2");
                var payLoad = new PostPayload();
                payLoad.AddItem("MatchTeamCard", teamCard);
                payLoad.AddItem("Person", person);
                payLoad.AddItem("Number", playerNumber);
                payLoad.AddItem("IsSubstitute", isSubstitute);
                payLoad.AddItem("IsSubstituteKeeper", isSubstituteKeeper);
                payLoad.AddItem("HasDispensation", hasDispensation);
                payLoad.AddItem("HasDispensationToPlaySameDay", hasDispensationToPlaySameDay);
                payLoad.AddItem("HasMatchesSameDay", hasMatchesSameDay);
                payLoad.AddItem("Match", match);
                payLoad.AddItem("Pool", pool);
                payLoad.AddItem("Club", club);
                payLoad.AddItem("Team", team);
                payLoad.AddItem("User", user);
                // Each item is added under a fixed key name; the key strings, not the parameter
                // order, are what the service receives.
                var content = await service.Post(payLoad);
                Console.WriteLine(content);

                var result = DBReturnDTO.FromResponse(content);
                if (result.Parsed)
                    return result;

                result.IsSuccess = false;
                return result;
            }

            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }
        }

        /// <summary>
        /// Searches persons for a team card. Zero department, team and year values go through
        /// EmptyIfZero, and a null name through EmptyIfNull, before sending. Club, MatchTeamCard
        /// and Person are sent unchanged even when zero.
        /// </summary>
        public static async Task<ServiceResult<PersonTeamCardDTO>> GetPersonTeamCard(int teamCardId, int clubId, int teamId, int departmentId,
                     bool abList, string name, int yearFrom, int yearTo, long personId)
        {
            try
            {
                var service = new ServiceProxy<string>("GetPersonTeamCard");
                var payLoad = new PostPayload();
                payLoad.AddItem("ABList", abList);
                payLoad.AddItem("Club", clubId);
                payLoad.AddItem("MatchTeamCard", teamCardId);
                payLoad.AddItem("Name", name.EmptyIfNull());
                payLoad.AddItem("Department", departmentId.EmptyIfZero());
                payLoad.AddItem("Team", teamId.EmptyIfZero());
                payLoad.AddItem("YearFrom", yearFrom.EmptyIfZero());
                payLoad.AddItem("YearTo", yearTo.EmptyIfZero());
                payLoad.AddItem("Person", personId);

                var content = await service.Post(payLoad);
                // The parsed list result is returned as is; a failing call or parse ends in the
                // catch and becomes a failed ServiceResult holding the exception.
                return PersonTeamCardDTO.ParseList(content);
            }
            catch (Exception e)
            {
                return new ServiceResult<PersonTeamCardDTO>(false, new ErrorInfo { Exception = e });
            }

        }
        /// <summary>
        /// Fetches a card's players with a GET, passing the card id as a request parameter instead
        /// of a payload.
        /// </summary>
        public static async Task<ServiceResult<MatchTeamCardPlayerDTO>> GetTeamCardPlayers(int teamCard)
        {

            try
            {
                var s = new ServiceProxy<string>("GetMatchTeamCardPlayers");
                s.AddRequestParameter(teamCard);

                var content = await s.Get();
                // XDocument.Parse throws on null or malformed text, so an empty or bad reply lands
                // in the catch and becomes a failed ServiceResult.
                var root = XDocument.Parse(content).Root.StripNameSpaces();
                var players = MatchTeamCardPlayerDTO.GetList(root);
                return new ServiceResult<MatchTeamCardPlayerDTO>(players);
            }
            catch (Exception e)
            {
                return new ServiceResult<MatchTeamCardPlayerDTO>(false, new ErrorInfo { Exception = e });
            }


        }
        /// <summary>
        /// Removes a player entry by id for the given user, sending HasMatchesSameDay along with
        /// it. An unparsed reply is returned with IsSuccess forced to false.
        /// </summary>
        public static async Task<DBReturnDTO> DeleteMatchTeamCardPlayer2(int playerID, int userId, bool hasMatchesSameDay)
        {
            try
            {
                var service = new ServiceProxy<string>("DeleteMatchTeamCardPlayer2");
                var payLoad = new PostPayload();
                payLoad.AddItem("Id", playerID);
                payLoad.AddItem("User", userId);
                payLoad.AddItem("HasMatchesSameDay", hasMatchesSameDay);
                var content = await service.Post(payLoad);
                Console.WriteLine(content);

                var result = DBReturnDTO.FromResponse(content);
                if (result.Parsed)
                    return result;

                result.IsSuccess = false;
                return result;
            }

            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }
        }

        /// <summary>
        /// Asks the service to copy a card from a previous one for the given match, pool and team.
        /// The result is handled like the insert and delete calls.
        /// </summary>
        public static async Task<DBReturnDTO> CopyMatchTeamCardFromPrevious(int matchTeamCardId, int matchId, int poolId, int teamId, int userId, bool hasMatchesSameDay)
        {
            try
            {
                var service = new ServiceProxy<string>("CopyMatchTeamCardFromPrevious");
                var payLoad = new PostPayload();
                payLoad.AddItem("MatchTeamCard", matchTeamCardId);
                payLoad.AddItem("Match", matchId);
                payLoad.AddItem("Pool", poolId);
                payLoad.AddItem("Team", teamId);
                payLoad.AddItem("User", userId);
                payLoad.AddItem("HasMatchesSameDay", hasMatchesSameDay);

                var content = await service.Post(payLoad);
                Console.WriteLine(content);

                var result = DBReturnDTO.FromResponse(content);
                if (result.Parsed)
                    return result;

                result.IsSuccess = false;
                return result;
            }
            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }
        }
        /// <summary>
        /// Sends the card and match context to the TransferMatchTeamCardPlayers operation. Round
        /// and Stadium are always added, even when Round is null.
        /// </summary>
        public static async Task<DBReturnDTO> TransferMatchTeamCardPlayers(int matchTeamCardId, int matchId, int poolId, int teamId, Guid clubGuid, int userId, bool hasMatchesSameDay, int? round, string stadiumId, bool isUpdate = false)
        {
            try
            {
                var service = new ServiceProxy<string>("TransferMatchTeamCardPlayers");
                var payLoad = new PostPayload();

                payLoad.AddItem("MatchTeamCard", matchTeamCardId);
                payLoad.AddItem("Match", matchId);
                payLoad.AddItem("Pool", poolId);
                payLoad.AddItem("Team", teamId);
                payLoad.AddItem("ClubGuid", clubGuid);
                payLoad.AddItem("User", userId);
                payLoad.AddItem("HasMatchesSameDay", hasMatchesSameDay);
                payLoad.AddItem("Round", round);
                payLoad.AddItem("Stadium", stadiumId);
                // IsUpdate is only sent when true. With the default false, the key is absent
                // rather than sent as false.
                if (isUpdate)
                    payLoad.AddItem("IsUpdate", isUpdate);

                var content = await service.Post(payLoad);
                Console.WriteLine(content);

                var result = DBReturnDTO.FromResponse(content);
                if (result.Parsed)
                    return result;

                result.IsSuccess = false;
                return result;

            }
            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }
        }
        /// <summary>
        /// Returns the parsed list, or null when the reply can't be parsed or anything throws. A
        /// parsed reply with no rows still returns a list, so null only signals failure.
        /// </summary>
        public static async Task<List<PersonTeamAssignmentDTO>?> GetSearchPersonTeamAssignment(string personName, int clubId, int teamId, int rowId, int matchTeamCardId, int type)
        {
            try
            {
                var service = new ServiceProxy<string>("GetSearchPersonTeamAssignment");
                var payLoad = new PostPayload();

                // The name filter is sent only when it has visible characters, so a blank or
                // whitespace-only name adds no PersonName item.
                if (personName.HasVisibleCharacters())
                    payLoad.AddItem("PersonName", personName);

                payLoad.AddItem("Club", clubId);
                payLoad.AddItem("Team", teamId);
                payLoad.AddItem("Row", rowId);
                payLoad.AddItem("MatchTeamCard", matchTeamCardId);
                payLoad.AddItem("Type", type);

                var content = await service.Post(payLoad);
                Console.WriteLine(content);

                var result = PersonTeamAssignmentDTO.ParseList(content);
                return result.Parsed ? result.List : null;
            }
            catch
            {
                // The bare catch discards the exception, so callers get null with no error detail.
                return null;
            }

        }
        /// <summary>
        /// Sets HasNoneRegisteredPerson on a card. Unlike the other flags in this class, which are
        /// sent as bool, this one is converted with ToInt before sending.
        /// </summary>
        public static async Task<DBReturnDTO> UpdateMatchTeamCard(int matchTeamCardId, bool hasNoneRegisteredPerson, int userId)
        {
            try
            {
                var service = new ServiceProxy<string>("UpdateMatchTeamCard");
                var payLoad = new PostPayload();
                payLoad.AddItem("Id", matchTeamCardId);
                payLoad.AddItem("HasNoneRegisteredPerson", hasNoneRegisteredPerson.ToInt());
                payLoad.AddItem("User", userId);

                var content = await service.Post(payLoad);
                Console.WriteLine(content);

                // A parsed reply is returned as the service reported it; an unparsed one is
                // returned with IsSuccess forced to false.
                var result = DBReturnDTO.FromResponse(content);
                if (result.Parsed)
                    return result;

                result.IsSuccess = false;
                return result;
            }

            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }
        }
    }

}
