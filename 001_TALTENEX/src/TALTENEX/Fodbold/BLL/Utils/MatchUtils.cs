/*
 * Wraps two match service calls. One is a match check sent with the device id and the local user's
 * id, whose integer answer is mapped to a MatchCheckResult. The other is a fetch of the match's
 * video list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class MatchUtils
    {
        public static async Task<(MatchCheckResult, String)> GetMatchCheck(int matchId)
        {
            var result = await ServiceAPI.Match.GetMatchCheckApp(matchId, CoreSettings.GetDeviceID(), TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.LocalUser.UserID);
            if (result.Parsed)
            {
                // The specific codes 0, -4, -5 and -100 are tested before the general sign checks.
                // -4 and -5 map to MatchValidForFacts and -100 maps to ProceedWithConfirmation.
                // Any other negative value, such as -3, gives MatchNotValidForReport, and any
                // positive value, such as 12, gives Ok.
                if (result.Value == 0)
                {
                    return (MatchCheckResult.MatchNotExisting, result.Message);
                }
                else if (result.Value == -4)
                {
                    return (MatchCheckResult.MatchValidForFacts, result.Message);
                }
                else if (result.Value == -5)
                {
                    return (MatchCheckResult.MatchValidForFacts, result.Message);
                }
                else if (result.Value == -100)
                {
                    return (MatchCheckResult.ProceedWithConfirmation, result.Message);
                }
                else if (result.Value > 0)
                {
                    return (MatchCheckResult.Ok, result.Message);
                }
                else if (result.Value < 0)
                {
                    return (MatchCheckResult.MatchNotValidForReport, result.Message);
                }
            }

            // Reached only when the reply was not parsed, and the service message is replaced with
            // the default error text.
            return (MatchCheckResult.MatchNotExisting, TXT.DefaultErrorMessage);
        }

        public static async Task<List<MatchVideoDTO>> GetMatchVideos(int matchId, int poolId)
        {
            try
            {
                // Any exception becomes null, so callers must treat a null result as a failed
                // fetch.
                return await ServiceAPI.MatchVideo.GetMatchVideoList(matchId, poolId);
            }
            catch
            {
                return null;
            }
        }
    }
}
