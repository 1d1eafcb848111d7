/*
 * Defines a match request and the response attached to it, both built from XML returned by a
 * remote service. ParseSingle and ParseList parse an XML string, pass the root through
 * StripNameSpaces and hand it to GetSingle or GetList, then wrap the outcome in a ServiceResult.
 * GetSingle reads the child elements by name and leaves nested objects to their own GetSingle
 * methods or XElement constructors. Request properties also carry Reactive, for change
 * notification, and fixed JSON names, which Copy relies on when it round-trips an instance through
 * JSON.
 */
using AlreTor.BLL;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

/// <summary>
/// Every property below pairs Reactive, so setting it raises a change notification, with a
/// JsonProperty name equal to the property name, so JSON keys stay the same even if a property is
/// renamed.
/// </summary>
[Serializable]
[JsonObject]
public class MatchRequestDTO: BaseGroupableDTO
{
    [Reactive]
    [JsonProperty("Id")]
    public int Id { get;  set; }

    [Reactive]
    [JsonProperty("Title")]
    public string Title { get; set; }

    [Reactive]
    [JsonProperty("Date")]
    public DateTime Date { get;  set; }

    [Reactive]
    [JsonProperty("Time")]
    public TimeSpan Time { get;  set; }

    [Reactive]
    [JsonProperty("Club")]
    public ClubDTO Club { get; set; }

    [Reactive]
    [JsonProperty("Team")]
    public HOTeamDTO Team { get;  set; }

    [Reactive]
    [JsonProperty("Level")]
    public PracticeLevelDTO Level { get;  set; }

    [Reactive]
    [JsonProperty("SettlementType")]
    public PracticeSettlementTypeDTO SettlementType { get;  set; }

    [Reactive]
    [JsonProperty("Stadium")]
    public Stadium Stadium { get;  set; }

    [Reactive]
    [JsonProperty("Division")]
    public DivisionDTO Division { get;  set; }

    /// <summary>
    /// Filled by casting the "Gender" integer to FodaGender, and a C# enum cast accepts any
    /// integer, including ones with no named member.
    /// </summary>
    [Reactive]
    [JsonProperty("Gender")]
    public FodaGender Gender { get;  set; }

    [Reactive]
    [JsonProperty("FieldType")]
    public StadiumFieldTypeDTO FieldType { get;  set; }

    /// <summary>
    /// The nested response is read from the "Response" child through MatchResponseDTO.GetSingle, so
    /// it is null whenever that parse fails.
    /// </summary>
    [Reactive]
    [JsonProperty("Response")]
    public MatchResponseDTO Response { get;  set; }

    [Reactive]
    [JsonProperty("TeamPoolRowTournamentId")]
    public int TeamPoolRowTournamentId { get;  set; }

    [Reactive]
    [JsonProperty("IsLocalRef")]
    public bool IsLocalRef { get;  set; }

    [Reactive]
    [JsonProperty("IsRefereeTrio")]
    public bool IsRefereeTrio { get;  set; }

    [Reactive]
    [JsonProperty("Comments")]
    public string Comments { get;  set; }

    [Reactive]
    [JsonProperty("ResponseCount")]
    public int ResponseCount { get;  set; }

    [Reactive]
    [JsonProperty("CommentsCount")]
    public int CommentsCount { get;  set; }

    [Reactive]
    [JsonProperty("IsApproved")]
    public bool IsApproved { get;  set; }

    [Reactive]
    [JsonProperty("CreatedBy")]
    public UserViewDTO CreatedBy { get;  set; }

    [Reactive]
    [JsonProperty("ResponseStatusType")]
    public int ResponseStatusType { get; set; }


    /// <summary>
    /// XDocument.Parse throws on malformed text, and that exception becomes a failed ServiceResult.
    /// GetSingle never throws because it catches its own errors and returns null, so a well-formed
    /// document with bad content still yields a result object that wraps null.
    /// </summary>
    public static AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestDTO> ParseSingle(string xml)
    {
        try
        {
            var xdoc = XDocument.Parse(xml);
            var xe = xdoc.Root;
            xe = xe.StripNameSpaces();
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestDTO>(GetSingle(xe));
        }
        catch (Exception ex)
        {
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestDTO>(false, ex);
        }
    }

    /// <summary>
    /// Follows the same steps as ParseSingle, but the wrapped value is the list from GetList, or
    /// null if building that list failed.
    /// </summary>
    public static AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestDTO> ParseList(string xml)
    {
        try
        {
            var xdoc = XDocument.Parse(xml);
            var xe = xdoc.Root;
            xe = xe.StripNameSpaces();
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestDTO>(GetList(xe));
        }
        catch (Exception ex)
        {
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchRequestDTO>(false, ex);
        }
    }

    /// <summary>
    /// Takes an XContainer, so it accepts either the document root or one MatchRequest element
    /// found by GetList. Any exception while reading a child or building a nested object discards
    /// the whole request and returns null, never a partly filled object.
    /// </summary>
    public static MatchRequestDTO GetSingle(XContainer xc)
    {
        try
        {
            return new MatchRequestDTO
            {
                Id = xc.Element("Id").GetInt(),
                Title = xc.Element("Title").GetString(),
                Date = xc.Element("Date").GetDateTime(),
                Time = xc.Element("Time").GetTimeSpan(),
                Club = ClubDTO.GetSingle(xc.Element("Club")),
                Team = new HOTeamDTO(xc.Element("Team")),
                Level = PracticeLevelDTO.GetSingle(xc.Element("Level")),
                SettlementType = PracticeSettlementTypeDTO.GetSingle(xc.Element("SettlementType")),
                Stadium = Stadium.GetSingle(xc.Element("Stadium")),
                Division = DivisionDTO.GetSingle(xc.Element("Division")),
                Gender = (FodaGender)xc.Element("Gender").GetInt(),
                FieldType = StadiumFieldTypeDTO.GetSingle(xc.Element("FieldType")),
                Response = MatchResponseDTO.GetSingle(xc.Element("Response")),
                TeamPoolRowTournamentId = xc.Element("TeamPoolRowTournamentId").GetInt(),
                IsLocalRef = xc.Element("IsLocalRef").GetBoolean(),
                IsRefereeTrio = xc.Element("IsRefereeTrio").GetBoolean(),
                Comments = xc.Element("Comments").GetString(),
                ResponseCount = xc.Element("ResponseCount").GetInt(),
                CommentsCount = xc.Element("CommentsCount").GetInt(),
                IsApproved = xc.Element("IsApproved").GetBoolean(),
                CreatedBy = new UserViewDTO(xc.Element("CreatedBy")),
                ResponseStatusType = xc.Element("ResponseStatusType").GetInt(),
            };
        }
        catch
        {
            // Null marks a request that could not be built, and callers such as GetList pass it on
            // unchanged.
            return null;
        }
    }

    /// <summary>
    /// Descendants searches every depth below xe, but not xe itself, so a root that is itself a
    /// MatchRequest gives an empty list. A request that fails to parse is added as null rather than
    /// skipped. For example, three MatchRequest elements with a malformed second one give [request,
    /// null, request].
    /// </summary>
    public static List<MatchRequestDTO> GetList(XElement xe)
    {
        try
        {
            var items = new List<MatchRequestDTO>();
            foreach (var x in xe.Descendants("MatchRequest"))
            {
                items.Add(GetSingle(x));
            }
            return items;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// A separate copy to edit, made through the JSON form so no change notification is shared.
    /// </summary>
    public MatchRequestDTO Copy() => JsonConvert.DeserializeObject<MatchRequestDTO>(JsonConvert.SerializeObject(this));
}

/// <summary>
/// The response side of a request, with plain properties that have no Reactive or JsonProperty
/// attributes. It is parsed the same way as MatchRequestDTO, and its list form gathers
/// "MatchResponse" elements.
/// </summary>
public class MatchResponseDTO
{
    public int Id { get; set; }

    public ClubDTO Club { get; set; }

    public HOTeamDTO Team { get; set; }

    public DivisionDTO Division { get; set; }

    public FodaGender Gender { get; set; }

    public PracticeLevelDTO Level { get; set; }

    public PracticeResponseStatusDTO Status { get; set; }

    public DateTime Created { get; set; }

    public UserViewDTO CreatedBy { get; set; }

    public UserViewDTO UpdatedBy { get; set; }

    public int TeamPoolRowTournamentId { get; set; }



    /// <summary>
    /// Only malformed XML or a failure while stripping namespaces reaches the catch, because
    /// GetSingle returns null instead of throwing.
    /// </summary>
    public static AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchResponseDTO> ParseSingle(string xml)
    {
        try
        {
            var xdoc = XDocument.Parse(xml);
            var xe = xdoc.Root;
            xe = xe.StripNameSpaces();
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchResponseDTO>(GetSingle(xe));
        }
        catch (Exception ex)
        {
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchResponseDTO>(false, ex);
        }
    }

    public static AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchResponseDTO> ParseList(string xml)
    {
        try
        {
            var xdoc = XDocument.Parse(xml);
            var xe = xdoc.Root;
            xe = xe.StripNameSpaces();
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchResponseDTO>(GetList(xe));
        }
        catch (Exception ex)
        {
            return new AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchResponseDTO>(false, ex);
        }
    }

    /// <summary>
    /// Reads eleven children, building Club, Division, Level and Status with their own GetSingle
    /// methods and Team, CreatedBy and UpdatedBy with constructors. Any exception returns null for
    /// the whole response.
    /// </summary>
    public static MatchResponseDTO GetSingle(XContainer xc)
    {
        try
        {
            return new MatchResponseDTO
            {
                Id = xc.Element("Id").GetInt(),
                Club = ClubDTO.GetSingle(xc.Element("Club")),
                Team = new HOTeamDTO(xc.Element("Team")),
                Division = DivisionDTO.GetSingle(xc.Element("Division")),
                Gender = (FodaGender)xc.Element("Gender").GetInt(),
                Level = PracticeLevelDTO.GetSingle(xc.Element("Level")),
                Status = PracticeResponseStatusDTO.GetSingle(xc.Element("Status")),
                Created = xc.Element("Created").GetDateTime(),
                CreatedBy = new UserViewDTO(xc.Element("CreatedBy")),
                UpdatedBy = new UserViewDTO(xc.Element("UpdatedBy")),
                TeamPoolRowTournamentId = xc.Element("TeamPoolRowTournamentId").GetInt()
            };
        }
        catch
        {
            return null;
        }
    }

    public static List<MatchResponseDTO> GetList(XElement xe)
    {
        try
        {
            var items = new List<MatchResponseDTO>();
            // Collects MatchResponse elements at any depth below xe, in document order, and a
            // failed parse adds a null entry, so the count always equals the number of matching
            // elements.
            foreach (var x in xe.Descendants("MatchResponse"))
            {
                items.Add(GetSingle(x));
            }
            return items;
        }
        catch
        {
            return null;
        }
    }


}
