/*
 * Sends match-result and match-failure updates to a remote service and turns the XML reply into a
 * DBReturnDTO. Each public method sets the service method name, rebuilds the parameter list and
 * runs a GET request. On success the reply is parsed; a failed request or a failed parse raises
 * the failure event. DBReturnOutput is assigned just before the complete event is raised, so
 * callers should read it only from that event.
 */
using System;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
  public class UpdateMatchDTO : BaseDTO
  {
    #region Properties
    public DBReturnDTO DBReturnOutput { get; private set; }
    #endregion

    #region Interface
    public UpdateMatchDTO()
    {
      // Test mode follows the match-report config setting and is fixed when the object is
      // constructed.
      IsTest = Config.Test.MatchReport;
    }

    /** Update match result **/
    public void UpdateResult(string matchId, string homeScore, string awayScore, string deviceId, string phoneNumber, string deviceId2, int userId)
    {
      serviceMethod = "UpdateMatchResultApp";
      // Clearing first drops parameters left over from an earlier call on this same instance.
      ClearRequestParameters();
      AddRequestParameter(matchId);
      AddRequestParameter(homeScore);
      AddRequestParameter(awayScore);
      AddRequestParameter(deviceId);
      AddRequestParameter(phoneNumber);
      AddRequestParameter(deviceId2);
      AddRequestParameter(userId);

      RunGetRequest(serviceResponse =>
      {
        ParseDBReturnResponse(serviceResponse);
      },
      (ex, des) =>
      {
        RaiseOnFailure(ex, des);
      });
    }

    public void UpdateFailure(string matchId, string failureStatus, string deviceId, string phoneNumber, string deviceId2, int userId)
    {
      serviceMethod = "UpdateMatchFailureApp";
      ClearRequestParameters();
      AddRequestParameter(matchId);
      AddRequestParameter(failureStatus);
      AddRequestParameter(deviceId);
      AddRequestParameter(phoneNumber);
      AddRequestParameter(deviceId2);
      AddRequestParameter(userId);

      RunGetRequest(serviceResponse =>
      {
        ParseDBReturnResponse(serviceResponse);
      },
      (ex, des) =>
      {
        RaiseOnFailure(ex, des);
      });

    }

    private void ParseDBReturnResponse(string serviceResponse)
    {
      try
      {
        ParseXml(serviceResponse);
        xdoc = XDocument.Parse(serviceResponse);
        var root = xdoc.Root.StripNameSpaces();
        DBReturnOutput = new DBReturnDTO(root);
        RaiseOnComplete();
      }
      catch (Exception ex)
      {
        RaiseOnFailure(ex, "Parsing error");
      }
    }
    #endregion
  }
}
