using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

/// <summary>
/// <inheritdoc cref="ServiceAPI"/>
/// </summary>
public static partial class ServiceAPI
{
  #region --------------------------------- KlubOffice ---------------------------------
  public static partial class KlubOffice
  {
    #region Support methods

    /// <summary>
    /// Joins controller and method into a relative route, e.g. ("KlubOffice",
    /// "GetClubAssignmentRequest") gives "KlubOffice/GetClubAssignmentRequest".
    /// </summary>
    static string ApiMethod(string controllerName, string methodName)
    {
      return $"{controllerName}/{methodName}";
    }
    #endregion Support methods


    #region Public methods

    /// <summary>
    /// Utvidelse for å hente hele listen av statuser for lagtilknytnings forespørsler.
    /// </summary>
    /// <returns></returns>
    public static async Task<List<RequestStatusModel>> GetListTeamAssignmentRequestStatus()
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListTeamAssignmentRequestStatus"), Lib.TaltenexWebApi);
        // Every KlubOffice call sends the current device id; GetDevice must return a device here,
        // since a null device throws and the method returns null.
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<RequestStatusModel>(service.ParseResponse<List<RequestStatusModel>>(jsonResult));

        // Null signals failure; callers must tell it apart from a parsed list.
        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Hent liste over lagtilknytningsforespørgsler
    /// <para>Mulige status som bruges ved visning af listen:</para>
    /// <para>InProcess = 1, forespørslen er blevet afsendt og afventer handling.</para>
    /// <para>Rejected = 2, forespørslen er blevet afvist.</para>
    /// </summary>
    /// <param name="clubId"></param>
    /// <param name="statusId">0 = Alle forespørgsler, andet tager udgangspunkt i id'et på den givne status som findes i GetListTeamAssignmentRequestStatus</param>
    /// <returns></returns>
    public static async Task<List<TeamAssignmentRequestModel>> GetListTeamAssignmentRequest(Guid clubId, int statusId)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListTeamAssignmentRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("clubId", clubId);
        // statusId 0 is sent as is and asks for requests of every status.
        service.AddQueryStringParameter("statusId", statusId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<TeamAssignmentRequestModel>(service.ParseResponse<List<TeamAssignmentRequestModel>>(jsonResult));

        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Henter lagtilknytning forespørgslen.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="clubId"></param>
    /// <returns></returns>
    public static async Task<TeamAssignmentRequestModel?> GetTeamAssignmentRequest(int id, Guid clubId)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetTeamAssignmentRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("id", id);
        service.AddQueryStringParameter("clubId", clubId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<TeamAssignmentRequestModel>(service.ParseResponse<TeamAssignmentRequestModel>(jsonResult));

        // A single object is parsed here, so the result is taken with SingleOrDefault rather than
        // as a list.
        return result.Parsed ? result.SingleOrDefault : null;
      }
      catch
      {
        return null;
      }
    }


    /// <summary>
    /// Godkend lagtilknytnings forespørsel
    /// </summary>
    /// <param name="id">id på lagtilknytnings forespørsel som skal godkendes</param>
    /// <param name="clubId"></param>
    /// <param name="clubAssignmentId">Klubtilknytnings id</param>
    /// <param name="userId"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> ApproveTeamAssignmentRequest(int id, Guid clubId, int clubAssignmentId, int userId)
    {
      try
      {
        // Approval needs both the request id and the club assignment to attach it to, alongside
        // the club and acting user.
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "ApproveTeamAssignmentRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("id", id);
        service.AddQueryStringParameter("clubId", clubId);
        service.AddQueryStringParameter("clubAssignmentId", clubAssignmentId);
        service.AddQueryStringParameter("userId", userId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        // The request carries no body; all data goes in the query string.
        var jsonResult = await service.PostJson(PostPayload.Empty);
        // Errors reported by the server come back in the parsed status; only thrown exceptions go
        // through FromException.
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        return DBReturnStatus.FromException(ex);
      }
    }

    /// <summary>
    /// Afvis lagtilknytnings forespørsel
    /// </summary>
    /// <param name="id"></param>
    /// <param name="userId"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> RejectTeamAssignmentRequest(int id, int userId)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "RejectTeamAssignmentRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("id", id);
        service.AddQueryStringParameter("userId", userId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.PostJson(PostPayload.Empty);
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        return DBReturnStatus.FromException(ex);
      }
    }

    /// <summary>
    /// Hent liste over klubtilknytninger for klubben
    /// </summary>
    /// <param name="clubId"></param>
    /// <returns></returns>
    public static async Task<List<AssignmentModel>?> GetListClubAssignmentByKOClub(Guid clubId)
    {
      try
      {
        // This call goes to the Club controller, not KlubOffice, even though it belongs to this
        // group.
        var service = new ServiceProxy<string>(ApiMethod("Club", "GetListClubAssignmentByKOClub"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("clubId", clubId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<AssignmentModel>(service.ParseResponse<List<AssignmentModel>>(jsonResult));

        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Utvidelse for å hente hele listen af statuser for ny klubtilknytnings forespørgsel
    /// </summary>
    /// <returns></returns>
    public static async Task<List<RequestStatusModel>?> GetListClubAssignmentRequestStatus()
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListClubAssignmentRequestStatus"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<RequestStatusModel>(service.ParseResponse<List<RequestStatusModel>>(jsonResult));

        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Hent liste over klubtilknytningsforespørgsler
    /// <para>Mulige status som bruges ved visning af listen</para>
    /// <para>InProcess = 1, forespørslen er blevet afsendt og afventer handling</para>
    /// <para>Rejected = 2, forespørslen er blevet afvist</para>
    /// <para>Approved = 3, forespørslen er blevet godkendt og klubtilknytningen er oprettet på klubben</para>
    /// </summary>
    /// <param name="clubId"></param>
    /// <param name="statusId">0 = Alle forespørgsler, andet tager udgangspunkt i id'et på den givne status som findes i GetListClubAssignmentRequestStatus</param>
    /// <returns></returns>
    public static async Task<List<ClubAssignmentRequestModel>?> GetListClubAssignmentRequest(Guid clubId, int statusId)
    {
      try
      {

        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListClubAssignmentRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("clubId", clubId);
        // As with team assignments, statusId 0 asks for all club assignment requests.
        service.AddQueryStringParameter("statusId", statusId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
        var jsonResult = await service.Get();

        var result = new ServiceResult<ClubAssignmentRequestModel>(service.ParseResponse<List<ClubAssignmentRequestModel>>(jsonResult));

        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Hent klubtilknyntningsforespørgsel via id'et af forespørgslen.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static async Task<ClubAssignmentRequestModel?> GetClubAssignmentRequest(int id)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetClubAssignmentRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("id", id);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<ClubAssignmentRequestModel>(service.ParseResponse<ClubAssignmentRequestModel>(jsonResult));

        return result.Parsed ? result.SingleOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Hent liste over klubtilknyntningsgrupper som er forbundet til den givne klubtilknytning
    /// </summary>
    /// <param name="clubId"></param>
    /// <param name="clubAssignmentId"></param>
    /// <returns></returns>
    public static async Task<List<AssignmentModel>?> GetListUnionRelatedClubAssignment(Guid clubId, int clubAssignmentId)
    {
      try
      {
        // Also served by the Club controller; returns the assignments connected to
        // clubAssignmentId within the given club.
        var service = new ServiceProxy<string>(ApiMethod("Club", "GetListUnionRelatedClubAssignment"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("clubId", clubId);
        service.AddQueryStringParameter("clubAssignmentId", clubAssignmentId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<AssignmentModel>(service.ParseResponse<List<AssignmentModel>>(jsonResult));

        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Godkend klubtilknytnings forespørslen.
    /// </summary>
    /// <param name="id">id på klubtilknytnings forespørsel som skal godkendes</param>
    /// <param name="userId"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> ApproveClubAssignmentRequest(int id, int userId, List<int> relatedAssignmentIds)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "ApproveClubAssignmentRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("id", id);
        service.AddQueryStringParameter("userId", userId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        // The related assignment ids go as the request body, not the query string, so an empty
        // list is still posted.
        var jsonResult = await service.Post((relatedAssignmentIds));
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        return DBReturnStatus.FromException(ex);
      }
    }

    /// <summary>
    /// Afvis klubtilknytnings forespørslen.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="userId"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> RejectClubAssignmentRequest(int id, int userId)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "RejectClubAssignmentRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("id", id);
        service.AddQueryStringParameter("userId", userId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.PostJson(PostPayload.Empty);
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        return DBReturnStatus.FromException(ex);
      }
    }

    /// <summary>
    /// Utvidelse for live data visning. Henter statuser for nyt medlems forespørgsler
    /// </summary>
    /// <returns></returns>
    public static async Task<List<RequestStatusModel>> GetListNewMemberRequestStatus()
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListNewMemberRequestStatus"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<RequestStatusModel>(service.ParseResponse<List<RequestStatusModel>>(jsonResult));

        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Hent liste over nyt medlem forespørgsler
    /// <para>Mulige status som bruges ved visning af listen</para>
    /// <para>InProcess = 1, forespørslen er blevet afsendt og afventer handling</para>
    /// <para>Rejected = 2, forespørslen er blevet afvist</para>
    /// <para>Approved = 3, forespørslen er blevet godkendt og nyt medlem er oprettet på klubben</para>
    /// <para>(t) NotAutoApprovable = 4, forespørslen kan ikke godkendes automatisk pga. opmærksomhedspunkter set i relation til attesteringsbemyndigelsen</para>
    /// <para>(t) ModificationOngoing = 5, forespørslen er igang med en indstilling</para>
    /// <para>(t) ModifiedAfterRequest = 6, forespørslen vil ikke kunne godkendes, skal ændres</para>
    /// </summary>
    /// <param name="clubId"></param>
    /// <param name="sportId"></param>
    /// <param name="departmentId"></param>
    /// <param name="statusId">0 = Alle forespørgsler, andet tager udgangspunkt i id'et på den givne status som findes i GetListNewMemberRequestStatus</param>
    /// <returns></returns>
    public static async Task<List<NewMemberRequestModel>> GetListNewMemberRequest(Guid clubId, int sportId, int departmentId, int statusId)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListNewMemberRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("clubId", clubId);
        // Zero ids are turned into empty values by EmptyIfZero, so 0 for sport, department or
        // status means no filter on that field.
        service.AddQueryStringParameter("sportId", sportId.EmptyIfZero());
        service.AddQueryStringParameter("departmentId", departmentId.EmptyIfZero());
        service.AddQueryStringParameter("statusId", statusId.EmptyIfZero());
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<NewMemberRequestModel>(service.ParseResponse<List<NewMemberRequestModel>>(jsonResult));

        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Henter nyt medlem forespørgslen med dets tilhørende data.
    /// </summary>
    /// <param name="requestId"></param>
    /// <returns>NewMemberRequestModel med dens tilhørende brugerdata</returns>
    public static async Task<NewMemberRequestModel> GetNewMemberRequest(int requestId)
    {
      try
      {
        // The request id is part of the route path, e.g. 42 gives
        // "KlubOffice/GetNewMemberRequest/42".
        var service = new ServiceProxy<string>($"{ApiMethod("KlubOffice", $"GetNewMemberRequest/{requestId}")}", Lib.TaltenexWebApi);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<NewMemberRequestModel>(service.ParseResponse<NewMemberRequestModel>(jsonResult));

        // Null covers both a failed call and a response that could not be parsed.
        return result.Parsed ? result.SingleOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Hent mailmodtageren(e) til nyt medlems forespørgslen af typen anmelder.
    /// </summary>
    /// <param name="clubId"></param>
    /// <param name="teamId"></param>
    /// <returns></returns>
    public static async Task<MailRecieversModel?> GetNewMemberMailRecievers(int clubId, int? teamId = null)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetNewMemberMailRecievers"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("clubId", clubId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
        // teamId is sent only when it has a value above zero, so null, 0 or a negative id leaves
        // the team filter out.
        if (teamId.HasPositiveValue()) service.AddQueryStringParameter("teamId", teamId.GetValueOrDefault());

        var jsonResult = await service.Get();
        var result = new ServiceResult<MailRecieversModel>(service.ParseResponse<MailRecieversModel>(jsonResult));

        return result.Parsed ? result.SingleOrDefault : null;
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Godkend nyt medlem forespørgsel
    /// </summary>
    /// <param name="payload"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> ApproveNewMemberRequest(KONewMemberModel payload)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "ApproveNewMemberRequest"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
        // The app version is sent only on approval; the null-conditional keeps a missing version
        // from throwing here.
        service.AddQueryStringParameter("appversion", Lib.AppResources.GetAppVersion()?.ToString());

        // The whole KONewMemberModel is posted as the body, so every field the server needs must
        // be set before calling.
        var jsonResult = await service.Post(payload);
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        return DBReturnStatus.FromException(ex);
      }
    }

    /// <summary>
    /// Afvis nyt medlem forespørgsel
    /// </summary>
    /// <param name="id"></param>
    /// <param name="userId"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> RejectNewMemberRequest(int id, int userId)
    {
      try
      {
        // The request id goes in the route path while the acting user stays in the query string.
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"RejectNewMemberRequest/{id}"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("userId", userId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.PostJson(PostPayload.Empty);
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        return DBReturnStatus.FromException(ex);
      }
    }

    /// <summary>
    /// Send et mail vedr. nyt medlem forespørgsel
    /// </summary>
    /// <param name="mail"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> SendMailNewMemberRequest(KOMailModel mail, int id, int userId)
    {
      try
      {
        // The request id is in the path and the mail content is the posted body.
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"SendMailNewMemberRequest/{id}"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("userId", userId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Post(mail);
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        return DBReturnStatus.FromException(ex);
      }
    }

    /// <summary>
    /// Udregne PlayerCertificateRequest ud fra en medlems fødsesldato.
    /// </summary>
    /// <param name="birthdate"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> GetQuestionnaireClubPlayerCertificateRequest(long birthdate)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetQuestionnaireClubPlayerCertificateRequest"), Lib.TaltenexWebApi);
        // birthdate is passed as a long in the query string; the caller decides its encoding.
        service.AddQueryStringParameter("birthdate", birthdate);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        // A GET result is wrapped as DBReturnStatus, so unlike the posting methods this one
        // returns null on failure instead of a failed status.
        var result = new ServiceResult<DBReturnStatus>(service.ParseResponse<DBReturnStatus>(jsonResult));

        return result.Parsed ? result.SingleOrDefault : null;
      }
      catch
      {
        // Callers must handle null here, as no exception status is built.
        return null;
      }
    }

    /// <summary>
    /// Indsæt spørgeskema svar for et nyt medlem forespørgsel.
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="newMemberId"></param>
    /// <param name="questionnaireAnswers"></param>
    /// <returns></returns>
    public static async Task<DBReturnStatus> InsertNewMemberRequestQuestionnaire(int userId, int newMemberId, DTO.RequestModels.QuestionnaireAnswerModel[] questionnaireAnswers)
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "InsertNewMemberRequestQuestionnaire"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("userId", userId);
        // The query key is "newmemberId" in lower case, unlike the parameter name.
        service.AddQueryStringParameter("newmemberId", newMemberId);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        // The answers array is posted as the body; an empty array is still sent.
        var jsonResult = await service.Post(questionnaireAnswers);
        return service.ParseResponse<DBReturnStatus>(jsonResult);
      }
      catch (Exception ex)
      {
        return DBReturnStatus.FromException(ex);
      }
    }

    /// <summary>
    /// Utvidelse for live data visning. Henter alle statuser for udmeldelse forespørgsler
    /// </summary>
    /// <returns></returns>
    public static async Task<List<RequestStatusModel>> GetListResignMemberRequestStatus()
    {
      try
      {
        var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListResignMemberRequestStatus"), Lib.TaltenexWebApi);
        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

        var jsonResult = await service.Get();
        var result = new ServiceResult<RequestStatusModel>(service.ParseResponse<List<RequestStatusModel>>(jsonResult));

        // Null means failure, as with the other status lists.
        return result.Parsed ? result.ListOrDefault : null;
      }
      catch
      {
        return null;
      }
    }
    #endregion Public methods


  }
  #endregion --------------------------------- KlubOffice ---------------------------------
}
