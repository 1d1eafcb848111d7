/*
 * Builds links to the ImageCard controller instead of fetching data. Each method sets up a
 * ServiceProxy for "ImageCard/<action>" against Lib.TaltenexWebApi and adds the device ID plus its
 * own match, team, pool or person IDs as query-string parameters. It returns the absolute URI as
 * the Data of a Response marked Parsed. None of these methods calls Get or Post, so whoever
 * receives the string performs the request. An exception while building the URI is returned inside
 * the Response.
 */
using System;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using Java.Util;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    public static class ImageCardAPI
    {
        /// <summary>
        /// Prefix for every route built in this class.
        /// </summary>
        private static string controllerName = "ImageCard";  // Skal matche navnet på controlleren
        /// <summary>
        /// Example: ApiMethod("GetTeamForm") returns "ImageCard/GetTeamForm", which ServiceProxy
        /// pairs with Lib.TaltenexWebApi to form the link.
        /// </summary>
        private static string ApiMethod(string methodName)
        {
            return controllerName + "/" + methodName;
        }

        /// <summary>
        /// Returns the link for one person's matches; the int argument is sent under the key
        /// PersonId.
        /// </summary>
        public static async Task<Response<string>> GetPlayerMatches(int person)
        {
            // Task.Delay(0) returns an already completed task, so this await does not yield. The
            // method runs to its end on the calling thread and hands back a completed Task. The
            // same line opens every method in this class.
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPlayerMatches"), Lib.TaltenexWebApi);
                // DeviceID is added first in every method here and becomes part of the returned
                // link, so the server receives it when the link is opened.
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PersonId", person);

                // Data is the full absolute URI including the query string. Parsed is set to true
                // directly because there is no server reply to parse.
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };


            }
            catch (Exception ex)
            {
                // Errors from reading the device or building the URI are wrapped in the Response,
                // not thrown.
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Three IDs become PoolId, TeamId and MatchId, e.g. (5, 12, 340) yields a link carrying
        /// PoolId=5, TeamId=12 and MatchId=340 alongside DeviceID.
        /// </summary>
        public static async Task<Response<string>> GetTeamFormation(int pool, int team, int match )
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetTeamFormation"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PoolId", pool);
                service.AddQueryStringParameter("TeamId", team);
                service.AddQueryStringParameter("MatchId", match);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                // Same failure handling as every method in this class.
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Two teams in one pool: team1 and team2 are sent as TeamId1 and TeamId2, so swapping the
        /// arguments swaps them in the link.
        /// </summary>
        public static async Task<Response<string>> GetTeamPhysics(int pool, int team1, int team2)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetTeamPhysics"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PoolId", pool);
                service.AddQueryStringParameter("TeamId1", team1);
                service.AddQueryStringParameter("TeamId2", team2);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Only the pool is needed, sent under the key PoolID, spelled with a capital D unlike the
        /// PoolId used by the two methods above.
        /// </summary>
        public static async Task<Response<string>> GetPoolPosition(int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPoolPosition"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PoolID", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Keys here are userId and isOnboard, both starting in lowercase. The bool is written into
        /// the query string by AddQueryStringParameter.
        /// </summary>
        public static async Task<Response<string>> GetProfile(int user, bool onboard)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetProfile"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("userId", user);
                service.AddQueryStringParameter("isOnboard", onboard );
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Takes a decimal person ID, unlike the int in GetPlayerMatches, and sends it as personId.
        /// </summary>
        public static async Task<Response<string>> GetPlayerCertificate(decimal person)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPlayerCertificate"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("personId", person);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Same pattern as GetPlayerCertificate with the GetPlayerClubs action and the same
        /// personId key.
        /// </summary>
        public static async Task<Response<string>> GetPlayerClubs(decimal person)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPlayerClubs"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("personId", person);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// The argument order is team then pool, sent as TeamID and PoolID.
        /// </summary>
        public static async Task<Response<string>> GetPlayerProfiles(int team, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPlayerProfiles"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("TeamID", team);
                service.AddQueryStringParameter("PoolID", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Person-level match overview link, keyed by personId with a decimal value.
        /// </summary>
        public static async Task<Response<string>> GetPlayerMatchOverview(decimal person)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPlayerMatchOverview"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("personId", person);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// The two teams come first and the pool last, unlike GetTeamPhysics where the pool comes
        /// first. The keys are teamId1, teamId2 and PoolID, e.g. (4, 9, 2) sends teamId1=4,
        /// teamId2=9 and PoolID=2.
        /// </summary>
        public static async Task<Response<string>> GetTeamForm(int team1, int team2, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetTeamForm"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("teamId1", team1);
                service.AddQueryStringParameter("teamId2", team2);
                service.AddQueryStringParameter("PoolID", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Badge link for one person, sent under PersonId with a capital P, unlike the personId
        /// used by the other decimal person methods.
        /// </summary>
        public static async Task<Response<string>> GetPlayerPerformanceBadges(decimal person)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPlayerPerformanceBadges"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PersonId", person);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Takes team, match and pool in that order and sends TeamId, MatchId and PoolId.
        /// GetTeamFormation takes the same three IDs in the order pool, team, match, so positional
        /// arguments are not interchangeable between the two.
        /// </summary>
        public static async Task<Response<string>> GetRandomPlayerListWithPos(int team, int match, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetRandomPlayerListWithPos"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("TeamId", team);
                service.AddQueryStringParameter("MatchId", match);
                service.AddQueryStringParameter("PoolId", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Team overview within a pool, sent as TeamID and PoolID, like GetPlayerProfiles but with
        /// a different action.
        /// </summary>
        public static async Task<Response<string>> GetTeamMatchOverview(int team, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetTeamMatchOverview"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("TeamID", team);
                service.AddQueryStringParameter("PoolID", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Activity-level link for one person, keyed by personId.
        /// </summary>
        public static async Task<Response<string>> GetPlayerActivityLevel(decimal person)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetPlayerActivityLevel"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("personId", person);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                };
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// This method and the four after it share one shape: match then pool, sent as lowercase
        /// matchId and poolId. Only the action name differs.
        /// </summary>
        public static async Task<Response<string>> GetMatchTeamPositions(int match, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetMatchTeamPositions"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("matchId", match);
                service.AddQueryStringParameter("poolId", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                }; 
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Same parameters as GetMatchTeamPositions, routed to the GetMatchStart action.
        /// </summary>
        public static async Task<Response<string>> GetMatchStart(int match, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetMatchStart"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("matchId", match);
                service.AddQueryStringParameter("poolId", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                }; 
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Same parameters again, routed to GetMatchNumbers.
        /// </summary>
        public static async Task<Response<string>> GetMatchNumbers(int match, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetMatchNumbers"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("matchId", match);
                service.AddQueryStringParameter("poolId", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                }; 
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Same parameters again, routed to GetMatchFact.
        /// </summary>
        public static async Task<Response<string>> GetMatchFact(int match, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetMatchFact"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("matchId", match);
                service.AddQueryStringParameter("poolId", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                }; 
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Also keyed by matchId and poolId, although the action name speaks of a week.
        /// </summary>
        public static async Task<Response<string>> GetWeekHighlight(int match, int pool)
        {
            await Task.Delay(0);
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetWeekHighlight"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("matchId", match);
                service.AddQueryStringParameter("poolId", pool);
                return new Response<string>()
                {
                    Data = service.GetUri().AbsoluteUri,
                    Parsed = true
                }; 
            }
            catch (Exception ex)
            {
                // As elsewhere in this class, a failure comes back inside the Response instead of
                // being thrown.
                return new Response<string>(ex);
            }
        }
    }
}
