/*
 * Wraps remote web API endpoints for exercises, trainings, favorites, a match share and feed lists
 * as static async methods on nested classes of the partial ServiceAPI class. Each method builds a
 * ServiceProxy for one endpoint, mostly resolved through ApiMethod against Lib.TaltenexWebApi. It
 * fills in query-string or payload values, awaits a GET or POST and parses the returned string.
 * Retrieve methods wrap the parsed DTO or list in a ServiceResult, and any response not marked
 * Parsed is replaced with a result carrying a ServiceResponseException; their network calls sit
 * outside any try block. Write methods catch any exception and return it as a DBReturnStatus or
 * DBReturnDTO instead of throwing. Feed calls read the signed-in person or user id and the device
 * id from shared static state rather than taking them as arguments.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using FeedTask = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed.Task;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        #region Exercise
            public static partial class Exercise
            {
                #region Retrieve
                    /// <summary>
                    /// Fetches one exercise by GET, sending the exercise, user and device ids as
                    /// the query keys id, userId and deviceId. The wrapper is returned as-is only
                    /// when its Parsed flag is set; otherwise a fresh result holding a
                    /// ServiceResponseException is returned, so callers see one failure shape. An
                    /// exception thrown by Get is not caught here and reaches the caller.
                    /// </summary>
                    public static async Task<ServiceResult<ExerciseDTO>> GetExercise(int exerciseId, int userId, int deviceId)
                    {
                        var service = new ServiceProxy<string>(ApiMethod("Exercise", "GetExercise"), Lib.TaltenexWebApi);
                        service.AddQueryStringParameter("id", exerciseId);
                        service.AddQueryStringParameter("userId", userId);
                        service.AddQueryStringParameter("deviceId", deviceId);
                        var stringResult = await service.Get();

                        var result = new ServiceResult<ExerciseDTO>(service.ParseResponse<ExerciseDTO>(stringResult));
                        return result.Parsed ? result : new ServiceResult<ExerciseDTO>(new ServiceResponseException());
                    }

                    /// <summary>
                    /// Same flow as GetExercise, sent to the GetTraining endpoint, with one extra
                    /// check: a parse that yields null is also turned into the error result, even
                    /// if the wrapper reports Parsed.
                    /// </summary>
                    public static async Task<ServiceResult<ExerciseTrainingDTO>> GetExerciseTraining(int exerciseTrainingId, int userId, int deviceId)
                    {
                        var service = new ServiceProxy<string>(ApiMethod("Exercise", "GetTraining"), Lib.TaltenexWebApi);
                        service.AddQueryStringParameter("id", exerciseTrainingId);
                        service.AddQueryStringParameter("userId", userId);
                        service.AddQueryStringParameter("deviceId", deviceId);
                        var stringResult = await service.Get();

                        // Kept in a local so the condition below can test the parsed value itself,
                        // not only the wrapper's Parsed flag.
                        var parsedData = service.ParseResponse<ExerciseTrainingDTO>(stringResult);
                        var result = new ServiceResult<ExerciseTrainingDTO>(parsedData);
                        return result.Parsed && parsedData != null ? result : new ServiceResult<ExerciseTrainingDTO>(new ServiceResponseException());
                    }
                #endregion

                #region Insert/Update/Delete
                    /// <summary>
                    /// Creates a training. Every value, including the name, travels in the query
                    /// string, and the posted payload stays empty. The response text is echoed to
                    /// the console and parsed as a DBReturnStatus. Any exception, whether from
                    /// building the proxy, the POST or the parse, is caught and returned through
                    /// DBReturnStatus.FromException, so callers get a status object rather than a
                    /// throw.
                    /// </summary>
                    public static async Task<DBReturnStatus> InsertTraining(string name, int divisionId, int themeId, int underThemeId, int userId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "InsertTraining"), Lib.TaltenexWebApi);
                            // No items are ever added, so the POST body carries nothing and all
                            // inputs go through the query string set up below.
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("name", name);
                            service.AddQueryStringParameter("themeId", themeId);
                            service.AddQueryStringParameter("underThemeId", underThemeId);
                            service.AddQueryStringParameter("userId", userId);
                            service.AddQueryStringParameter("deviceId", deviceId);
                            // The divisionId argument goes out under the key exerciseDivisionId,
                            // so the query key differs from the parameter name.
                            service.AddQueryStringParameter("exerciseDivisionId", divisionId);

                            var stringResult = await service.Post(payload);

                            // Writes the raw response to the console before it is parsed, as every
                            // write method in the Exercise class does.
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Marks a training as a favorite for the given user, using the same
                    /// empty-payload POST and exception-to-status handling as InsertTraining.
                    /// </summary>
                    public static async Task<DBReturnStatus> InsertFavoriteTraining(int trainingId, int userId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "InsertFavoriteTraining"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("trainingId", trainingId);
                            service.AddQueryStringParameter("userId", userId);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Counterpart of InsertFavoriteTraining: it sends the same three query keys,
                    /// trainingId, userId and deviceId, to the DeleteFavoriteTraining endpoint.
                    /// </summary>
                    public static async Task<DBReturnStatus> DeleteFavoriteTraining(int trainingId, int userId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "DeleteFavoriteTraining"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("trainingId", trainingId);
                            service.AddQueryStringParameter("userId", userId);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Adds an exercise to a training at the given priority. Unlike most writes
                    /// here, no user id is sent; only the device id accompanies the trainingId,
                    /// exerciseId and priority values.
                    /// </summary>
                    public static async Task<DBReturnStatus> InsertTrainingExercise(int trainingId, int exerciseId, int priority, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "InsertTrainingExercise"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("trainingId", trainingId);
                            service.AddQueryStringParameter("exerciseId", exerciseId);
                            service.AddQueryStringParameter("priority", priority);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Removes an exercise from the user's favorites, mirroring
                    /// InsertFavoriteExercise with the same exerciseId, userId and deviceId keys.
                    /// </summary>
                    public static async Task<DBReturnStatus> DeleteFavoriteExercise(int exerciseId, int userId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "DeleteFavoriteExercise"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("exerciseId", exerciseId);
                            service.AddQueryStringParameter("userId", userId);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Adds an exercise to the user's favorites through the shared POST pattern; a
                    /// failure comes back as a DBReturnStatus built from the caught exception.
                    /// </summary>
                    public static async Task<DBReturnStatus> InsertFavoriteExercise(int exerciseId, int userId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "InsertFavoriteExercise"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("exerciseId", exerciseId);
                            service.AddQueryStringParameter("userId", userId);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Updates the training named by id, sending the same fields as InsertTraining
                    /// plus the id key. Here too divisionId goes out as exerciseDivisionId. The
                    /// argument order differs from InsertTraining, because name comes before id.
                    /// </summary>
                    public static async Task<DBReturnStatus> UpdateTraining(string name, int id, int divisionId, int themeId, int underThemeId, int userId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "UpdateTraining"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("id", id);
                            service.AddQueryStringParameter("name", name);
                            service.AddQueryStringParameter("themeId", themeId);
                            service.AddQueryStringParameter("underThemeId", underThemeId);
                            service.AddQueryStringParameter("userId", userId);
                            service.AddQueryStringParameter("deviceId", deviceId);
                            service.AddQueryStringParameter("exerciseDivisionId", divisionId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Removes one exercise from one training, identifying the link by the pair of
                    /// trainingId and exerciseId query values.
                    /// </summary>
                    public static async Task<DBReturnStatus> DeleteTrainingExercise(int trainingId, int exerciseId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "DeleteTrainingExercise"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("trainingId", trainingId);
                            service.AddQueryStringParameter("exerciseId", exerciseId);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Overload that posts to the same DeleteTrainingExercise endpoint but sends
                    /// the training id under the key id, with no trainingId or exerciseId key. C#
                    /// overload resolution picks this version whenever exactly two int arguments
                    /// are passed.
                    /// </summary>
                    public static async Task<DBReturnStatus> DeleteTrainingExercise(int trainingId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "DeleteTrainingExercise"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("id", trainingId);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Deletes the training with the given id for the given user. Its result and
                    /// failure handling match the other write methods.
                    /// </summary>
                    public static async Task<DBReturnStatus> DeleteTraining(int id, int userId, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "DeleteTraining"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("id", id);
                            service.AddQueryStringParameter("userId", userId);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }

                    /// <summary>
                    /// Changes a priority value and sends only id, priority and deviceId, with no
                    /// trainingId, exerciseId or userId key.
                    /// </summary>
                    public static async Task<DBReturnStatus> UpdateTrainingExercisePriority(int id, int priority, int deviceId)
                    {
                        try {
                            var service = new ServiceProxy<string>(ApiMethod("Exercise", "UpdateTrainingExercisePriority"), Lib.TaltenexWebApi);
                            PostPayload payload = new PostPayload();
                            service.AddQueryStringParameter("id", id);
                            service.AddQueryStringParameter("priority", priority);
                            service.AddQueryStringParameter("deviceId", deviceId);

                            var stringResult = await service.Post(payload);
                            Console.WriteLine(stringResult);
                            return service.ParseResponse<DBReturnStatus>(stringResult);
                        } catch(Exception e) {
                            return DBReturnStatus.FromException(e);
                        }
                    }
                #endregion
            }
        #endregion
        #region Facebook
            /// <summary>
            /// Holds the single call that posts a match and a pool to the ShareFacebook endpoint.
            /// It returns a DBReturnDTO rather than a DBReturnStatus.
            /// </summary>
            public static class FacebookShare
            {
                #region Insert/Update/Delete
                    /// <summary>
                    /// Sends the match and pool ids in the payload body, unlike the Exercise
                    /// writes, which use the query string. The device id comes from
                    /// CoreSettings.GetDeviceID rather than from Lib.AppResources as in the Feed
                    /// calls. The raw response string goes straight to the DBReturnDTO constructor,
                    /// and any exception becomes DBReturnDTO.FromException.
                    /// </summary>
                    public static async Task<DBReturnDTO> ShareMatch(int match, int pool)
                    {
                        try {
                            // This proxy is built from the bare method name with the
                            // single-argument constructor, not from ApiMethod and
                            // Lib.TaltenexWebApi. Its endpoint is therefore whatever that
                            // constructor resolves to, which is not the Taltenex web API used
                            // elsewhere in this file.
                            var service = new ServiceProxy<string>("ShareFacebook");
                            PostPayload payload = new PostPayload();
                            // The request body is made of the items added under the keys Match,
                            // Pool and Device.
                            payload.AddItem("Match", match);
                            payload.AddItem("Pool", pool);
                            payload.AddItem("Device", CoreSettings.GetDeviceID());

                            // The start and finish console lines bracket the POST. If the POST or
                            // the DBReturnDTO construction throws, only the start line is printed.
                            Console.WriteLine("FACEBOOK SCRAPING START");
                            var stringResult = await service.Post(payload);
                            var result = new DBReturnDTO(stringResult);
                            Console.WriteLine("FACEBOOK SCRAPING FINISH");
                            return result;
                        } catch(Exception e) {
                            return DBReturnDTO.FromException(e);
                        }
                    }
                #endregion
            }
        #endregion
        #region Feed
            public static partial class Feed
            {
                #region Retrieve
                    /// <summary>
                    /// Loads the pre-task list for the signed-in person. A person id of zero or
                    /// below returns the error result without any network call. The response is
                    /// parsed as a List&lt;FeedTask&gt;, so the ServiceResult carries a list, and
                    /// no emptiness check is made, unlike GetListFavoriteMatches and GetListTask.
                    /// </summary>
                    public static async Task<ServiceResult<FeedTask>> GetListPreTask()
                    {
                        // The person id is read once, before the await, so the request uses
                        // whoever was signed in when the call started.
                        var personId = AuthorizationUtils.LocalPerson.ID;
                        if (personId <= 0) {
                            return new ServiceResult<FeedTask>(new ServiceResponseException());
                        }

                        var service = new ServiceProxy<string>(ApiMethod("Feed", "GetListPreTask"), Lib.TaltenexWebApi);
                        // The device id is read from shared app resources at call time rather than
                        // passed in, and GetDevice() is dereferenced directly.
                        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                        service.AddQueryStringParameter("personId", personId);

                        var stringResult = await service.Get();

                        var result = new ServiceResult<FeedTask>(service.ParseResponse<List<FeedTask>>(stringResult));
                        return result.Parsed ? result : new ServiceResult<FeedTask>(new ServiceResponseException());
                    }

                    /// <summary>
                    /// Same as GetListPreTask but sent to the GetListPostTask endpoint; the guard,
                    /// query keys and result handling are identical.
                    /// </summary>
                    public static async Task<ServiceResult<FeedTask>> GetListPostTask()
                    {
                        var personId = AuthorizationUtils.LocalPerson.ID;
                        if (personId <= 0) {
                            return new ServiceResult<FeedTask>(new ServiceResponseException());
                        }

                        var service = new ServiceProxy<string>(ApiMethod("Feed", "GetListPostTask"), Lib.TaltenexWebApi);
                        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                        service.AddQueryStringParameter("personId", personId);

                        var stringResult = await service.Get();

                        var result = new ServiceResult<FeedTask>(service.ParseResponse<List<FeedTask>>(stringResult));
                        return result.Parsed ? result : new ServiceResult<FeedTask>(new ServiceResponseException());
                    }

                    /// <summary>
                    /// Loads the person's favorite matches. Besides Parsed, the list must be
                    /// non-null and hold at least one entry. An empty list therefore produces the
                    /// same ServiceResponseException result as a failed call, so a caller cannot
                    /// tell no favorites from an error.
                    /// </summary>
                    public static async Task<ServiceResult<FavoriteMatch>> GetListFavoriteMatches()
                    {
                        var personId = AuthorizationUtils.LocalPerson.ID;
                        if (personId <= 0) {
                            return new ServiceResult<FavoriteMatch>(new ServiceResponseException());
                        }

                        var service = new ServiceProxy<string>(ApiMethod("Feed", "GetListFavoriteMatches"), Lib.TaltenexWebApi);
                        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                        service.AddQueryStringParameter("personId", personId);

                        var stringResult = await service.Get();

                        var result = new ServiceResult<FavoriteMatch>(service.ParseResponse<List<FavoriteMatch>>(stringResult));
                        return result.Parsed && result.List.NotNullAndAny() ? result : new ServiceResult<FavoriteMatch>(new ServiceResponseException());
                    }

                    /// <summary>
                    /// Loads image tiles for tasks. Its guard uses LocalUser.UserID rather than
                    /// LocalPerson.ID, and the request sends userId instead of personId. As with
                    /// favorite matches, a null or empty list is turned into the error result.
                    /// </summary>
                    public static async Task<ServiceResult<ImageTile>> GetListTask()
                    {
                        var userId = AuthorizationUtils.LocalUser.UserID;
                        if (userId <= 0) {
                            return new ServiceResult<ImageTile>(new ServiceResponseException());
                        }

                        var service = new ServiceProxy<string>(ApiMethod("Feed", "GetListTask"), Lib.TaltenexWebApi);
                        service.AddQueryStringParameter("userId", userId);
                        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                        var stringResult = await service.Get();

                        var result = new ServiceResult<ImageTile>(service.ParseResponse<List<ImageTile>>(stringResult));
                        return result.Parsed && result.List.NotNullAndAny() ? result : new ServiceResult<ImageTile>(new ServiceResponseException());
                    }

                    /// <summary>
                    /// Loads delighters without the id guard the other Feed calls have.
                    /// LocalPerson.ID is sent as personId whatever its value, including zero or
                    /// below, and the request is made regardless.
                    /// </summary>
                    public static async Task<ServiceResult<Delighter>> GetListDelighters()
                    {
                        var service = new ServiceProxy<string>(ApiMethod("Feed", "GetListDelighters"), Lib.TaltenexWebApi);
                        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                        service.AddQueryStringParameter("personId", AuthorizationUtils.LocalPerson.ID);

                        var stringResult = await service.Get();

                        var result = new ServiceResult<Delighter>(service.ParseResponse<List<Delighter>>(stringResult));
                        return result.Parsed ? result : new ServiceResult<Delighter>(new ServiceResponseException());
                    }

                    /// <summary>
                    /// Loads system messages for the signed-in person. Besides the person and
                    /// device ids, it also sends the app version, as the string from
                    /// Global.AppVersion.ToString(), and a numeric platform code.
                    /// </summary>
                    public static async Task<ServiceResult<SystemMessageDTO>> GetListSystemMessage(Platform appPlatform)
                    {
                        var personId = AuthorizationUtils.LocalPerson.ID;
                        if (personId <= 0) {
                            return new ServiceResult<SystemMessageDTO>(new ServiceResponseException());
                        }

                        var service = new ServiceProxy<string>(ApiMethod("Feed", "GetListSystemMessage"), Lib.TaltenexWebApi);
                        service.AddQueryStringParameter("personId", personId);
                        service.AddQueryStringParameter("deviceVersion", Global.AppVersion.ToString());
                        // The platform is reduced to a number: Platform.iOS sends 1, and any other
                        // Platform value sends 2.
                        service.AddQueryStringParameter("platform", appPlatform == Platform.iOS ? 1 : 2);
                        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                        var stringResult = await service.Get();

                        var result = new ServiceResult<SystemMessageDTO>(service.ParseResponse<List<SystemMessageDTO>>(stringResult));
                        return result.Parsed ? result : new ServiceResult<SystemMessageDTO>(new ServiceResponseException());
                    }

                    /// <summary>
                    /// Loads birthdays for the signed-in person with the same person-id guard and
                    /// Parsed check as GetListPreTask. No emptiness check is applied, so a parsed
                    /// empty list is returned as a normal result.
                    /// </summary>
                    public static async Task<ServiceResult<BirthDay>> GetListBirthdays()
                    {
                        var personId = AuthorizationUtils.LocalPerson.ID;
                        if (personId <= 0) {
                            return new ServiceResult<BirthDay>(new ServiceResponseException());
                        }

                        var service = new ServiceProxy<string>(ApiMethod("Feed", "GetListBirthdays"), Lib.TaltenexWebApi);
                        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                        service.AddQueryStringParameter("personId", personId);

                        var stringResult = await service.Get();
                        
                        var result = new ServiceResult<BirthDay>(service.ParseResponse<List<BirthDay>>(stringResult));
                        return result.Parsed ? result : new ServiceResult<BirthDay>(new ServiceResponseException());
                    }
                #endregion
            }
        #endregion
    }
}
