/*
 * Sends a request to the web API that records conflict handling for one team activity, and returns
 * the outcome as a DBReturnStatus. The activity id and the current local user's id are always sent
 * in the query string. The reset and stadiumAndRound values are added only when the caller
 * supplies them; otherwise they are left out of the request entirely.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

/// <summary>
/// <inheritdoc cref="ServiceAPI"/>
/// </summary>
public static partial class ServiceAPI
{
  #region --------------------------------- HOTeamActivity ---------------------------------
  public static partial class HOTeamActivity
  {
    #region Public methods


    /// <summary>
    /// Insert a conflict handling for a team activity
    /// </summary>
    /// <param name="activityId"></param>
    /// <param name="reset"></param>
    /// <param name="stadiumAndRound"></param>
    /// <returns>fail hvis fejl, succeeded hvis ok</returns>
    public static async Task<DBReturnStatus> InsertConflictHandling(int activityId, bool? reset = null, string stadiumAndRound = null)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("TeamActivity", "InsertConflictHandling"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("teamActivityId", activityId);
        // The user id is read from AuthorizationUtils.LocalUser at call time. If reading it
        // throws, the catch below turns the exception into a failed status.
        service.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
        // The parameter is sent only when reset has a value, so false is sent explicitly while
        // null sends nothing.
        if(reset.HasValue) service.AddQueryStringParameter("reset", reset.Value);
        // Text that fails the HasVisibleCharacters check is left out instead of being sent as a
        // blank parameter.
        if(stadiumAndRound.HasVisibleCharacters()) service.AddQueryStringParameter("stadiumAndRound", stadiumAndRound);
        // All data travels in the query string, so the POST body is the empty payload.
        var jsonResult = await service.Post(PostPayload.Empty);
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        // Network, parsing or user lookup failures come back as a status built from the exception
        // rather than being thrown.
        return DBReturnStatus.FromException(ex);
      }
    }
    #endregion Public methods

  }
  #endregion --------------------------------- HOTeamActivity ---------------------------------
}
