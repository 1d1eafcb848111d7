/*
 * Calls the live score services for a match: reading its live state, reading it together with
 * events and comments, and posting the lengths of the match periods. The two reads send unnamed
 * request parameters, print the raw reply to the console and build a LiveMatchInfo from it. Both
 * reads return null on any exception. The write posts a named payload and returns a DBReturnDTO
 * whether it succeeds, fails to parse or throws.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.LiveMatch;
using Newtonsoft.Json;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static class LiveScore
    {
        /// <summary>
        /// The request parameters carry no names, so only their order tells matchId, poolId, userId
        /// and personId apart; keep that order in step with the service.
        /// </summary>
        public static async Task<LiveMatchInfo?> GetLiveScoreInfo(
            int matchId,
            int poolId,
            int userId,
            long personId)
        {
            try
            {
                var service = new ServiceProxy<string>("GetLiveScoreInfo");
                service.AddRequestParameter(matchId);
                service.AddRequestParameter(poolId);
                service.AddRequestParameter(userId);
                service.AddRequestParameter(personId);

                var res = await service.Get();
                Console.WriteLine(res);

                return LiveMatchInfo.FromServiceResponse(res!);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The values go out positionally: match, pool and user, then the category,
        /// lastLocalEventId, commentId and personId, in that order.
        /// </summary>
        public static async Task<LiveMatchInfo?> GetLiveScoreAndComment(
            int matchId,
            int poolId,
            int userId,
            MatchEventCategory eventCategory,
            int lastLocalEventId,
            int commentId,
            long personId,
            bool includeMatch = false)
        {
            try
            {
                var service = new ServiceProxy<string>("GetLiveScoreAndComment");
                service.AddRequestParameter(matchId);
                service.AddRequestParameter(poolId);
                service.AddRequestParameter(userId);
                // While the feature check RefereeMatchEvents is off, the Referee category is sent as "4"
                // rather than as its own enum value. Once the check is on, the enum's integer goes
                // unchanged.
                service.AddRequestParameter(eventCategory == MatchEventCategory.Referee &&
                                            !System.DarkLaunch.FeatureCheck.RefereeMatchEvents
                    ? "4"
                    : ((int)eventCategory).ToString());
                service.AddRequestParameter(lastLocalEventId);
                service.AddRequestParameter(commentId);
                service.AddRequestParameter(personId);

                var res = await service.Get();
                Console.WriteLine(res);
                return LiveMatchInfo.FromServiceResponse(res!);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Every length is converted to a string before it is added to the payload. Note the
        /// renames: ordinaryTotalLength goes as OrdinaryLength, halfLength as HalfTimeLength and
        /// extraTimeTotalLength as ExtraTimeLength.
        /// </summary>
        public static async Task<DBReturnDTO> InsertMatchLiveScoreMatchLength(
            int matchId,
            int poolId,
            int ordinaryTotalLength,
            int halfLength,
            int extraTimeTotalLength,
            int userId)
        {
            try
            {
                var method = new ServiceProxy<string>("InsertMatchLiveScoreMatchLength");
                var payload = new PostPayload();

                payload.AddItem("Match", matchId.ToString());
                payload.AddItem("Pool", poolId.ToString());
                payload.AddItem("OrdinaryLength", ordinaryTotalLength.ToString());
                payload.AddItem("HalfTimeLength", halfLength.ToString());
                payload.AddItem("ExtraTimeLength", extraTimeTotalLength.ToString());
                payload.AddItem("User", userId.ToString());

                var res = await method.Post(payload);
                Console.WriteLine(res);

                var parsedRes = DBReturnDTO.FromResponse(res!);
                // A reply that FromResponse could not parse is replaced by the result of
                // FromParseException, so callers see a parse failure status instead of the
                // unparsed object.
                return parsedRes.Parsed ? parsedRes : DBReturnDTO.FromParseException();
            }
            catch (Exception e)
            {
                // Any exception becomes a DBReturnDTO, so callers check the returned status rather
                // than catch.
                return DBReturnDTO.FromException(e);
            }
        }
    } // End class
} // End partial class
