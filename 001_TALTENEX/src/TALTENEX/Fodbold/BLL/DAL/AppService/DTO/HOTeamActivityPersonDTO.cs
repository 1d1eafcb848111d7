/*
 * Represents one person's entry on a team activity, with sign-up status, team membership, comment
 * and confirmation, parsed from service XML. ParseXElement reads a single TeamActivityPerson
 * element and derives IsCoach; GetList and ParseList apply it to every such element, and the
 * private ParseSingleXml, ParseListXml and ParseDBReturnResponse parse a raw reply and report the
 * outcome through the base class events. The isCoach flag decides whether warning fields are read,
 * so callers must pass it where those fields are expected.
 */
using System;
using System.Web;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL;
using System.Xml.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivityDTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	[JsonObject()]
	public class HOTeamActivityPersonDTO : BaseDTO
	{
		public int Id { get; private set; }
		public PersonDTO Person { get; set; }
		public HOTeamActivitySignUpStatusDTO SignUpStatus { get; set; }
		public HOTeamPersonDTO TeamPerson { get; private set; }
		public bool AutoSignUp { get; private set; }
		public string Comment { get; private set; }
		public bool IsPrivateComment { get; private set; }
		public UserViewDTO CreatedBy { get; private set; }
		public DateTime Created { get; private set; }
		public bool IsInvited { get; set; }
		public string IsInvitedText { get; set; }
		public HOTeamGroupDTO TeamGroup { get; private set; }
		public bool Confirmed { get; private set; }
		public bool ShowWarning { get; set; }
		public string ShowWarningText { get; set; }
		public bool HasAbsence { get; private set; }
		public bool IsParticipantsExceeded { get; private set; }
		/// <summary>
		/// The default is overwritten by ParseXElement, so it only survives on instances built by
		/// the other constructors.
		/// </summary>
		public string ParticipantsExceedText { get; private set; } = "Max antal bekræftede er nået";

		[JsonIgnore()]
		public List<HOTeamActivityPersonDTO> ListOutput { get; private set; }
		public DBReturnDTO DBReturnOutput { get; private set; }

		public bool IsCoach { get; private set; }

		public bool IsFirstCoachInCollection { get;  set; }
		public bool IsFirstInSection { get;  set; }
		public bool IsLastInSection { get;  set; }
		public int SectionIndex { get;  set; }
		public string SectionTitle { get; set; }

		public HOTeamActivityPersonDTO()
		{
			IsTest = Config.Test.HO;
		}
		public HOTeamActivityPersonDTO(XElement xe)
		{
			ParseXElement(xe);
		}

		/// <summary>
		/// Builds an entry locally without any XML; Id, SignUpStatus, TeamPerson and the other
		/// parsed fields keep their defaults, and IsTest is not set.
		/// </summary>
		public HOTeamActivityPersonDTO(PersonDTO person, UserViewDTO createdBy)
		{
			Person = person;
			CreatedBy = createdBy;
		}

		#region parse

		private void ParseSingleXml(string serviceResponse)
		{
			try
			{
				ParseXml(serviceResponse);

				xdoc = XDocument.Parse(serviceResponse);
				// A false result from ParseXElement, which catches its own exceptions, is reported
				// through the failure path with no exception attached.
				if (ParseXElement(xdoc.Root.StripNameSpaces()))
				{
					RaiseOnComplete();
				}
				else
				{
					RaiseOnFailure("Parsing error");
				}
			}
			catch(Exception ex)
			{
				RaiseOnFailure(ex, "Parsing error");
			}
		}

		private bool ParseListXml(string xml)
		{
			// Sits outside the try, so an exception here reaches the caller instead of producing
			// false.
			ParseXml(xml);

			try
			{
				xdoc = XDocument.Parse(xml);
				ListOutput = GetList(xdoc.Root.StripNameSpaces());
				if (ListOutput != null)
				{
					RaiseOnComplete();
				}
				else
				{
					RaiseOnFailure("Parsing error");
				}

				// Returns true even when ListOutput is null and failure was raised; false only
				// means an exception was caught.
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		private void ParseDBReturnResponse(string serviceResponse)
		{
			try
			{
				ParseXml(serviceResponse);

				xdoc = XDocument.Parse(serviceResponse);

				XElement root = xdoc.Root.StripNameSpaces();

				DBReturnOutput = new DBReturnDTO(root);

				RaiseOnComplete();
			}
			catch(Exception ex)
			{
				RaiseOnFailure(ex, "Parsing error");
			}
		}

		#endregion

		public bool ParseXElement(XElement xe, bool isCoach = false)
		{
			try
			{
				// Any exception stops parsing and returns false, leaving the fields read so far in
				// place.
				Id = xe.Element("Id").GetInt();
				Person = new PersonDTO(xe.Element("Person"));
				SignUpStatus = new HOTeamActivitySignUpStatusDTO(xe.Element("SignUpStatus"));
				TeamPerson = new HOTeamPersonDTO(xe.Element("TeamPerson"));
				AutoSignUp = xe.Element("AutoSignUp").GetBoolean();
				Comment = xe.Element("Comment").GetString();
				IsPrivateComment = xe.Element("IsPrivateComment").GetBoolean();
				CreatedBy = new UserViewDTO(xe.Element("CreatedBy"));
				Created = xe.Element("Created").GetDateTime();
				IsInvited = xe.Element("IsInvited").GetBoolean();
				IsInvitedText = xe.Element("IsInvitedText").GetString();
				TeamGroup = new HOTeamGroupDTO(xe.Element("TeamGroup"));
				Confirmed = xe.Element("Confirmed").GetBoolean();
				HasAbsence = xe.Element("HasAbsence").GetBoolean();
				IsParticipantsExceeded = xe.Element("IsParticipantsExceeded").GetBoolean();
				ParticipantsExceedText = xe.Element("ParticipantsExceedText").GetString();

				// Warning fields are only read for coach views; otherwise they keep whatever
				// values they had before.
				if (isCoach)
				{
					ShowWarningText = xe.Element("ShowWarningText").GetString();
					ShowWarning = xe.Element("ShowWarning").GetBoolean();
				}

				// Must run after TeamPerson is parsed. Example: TeamPerson.Id 5 with an assignment
				// name containing visible characters marks a coach; an Id of 0 or a blank name
				// does not.
				IsCoach = this.TeamPerson.Id > 0 && StringExtensions.HasVisibleCharacters(this.TeamPerson.TeamAssignmentName);

				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		public static ServiceResult<HOTeamActivityPersonDTO> ParseList(string xml, bool isCoach = false)
		{
			try
			{
				XDocument xdoc = XDocument.Parse(xml);

				return new ServiceResult<HOTeamActivityPersonDTO>(GetList(xdoc.Root.StripNameSpaces(), isCoach));
			}
			catch(Exception ex)
			{
				return new ServiceResult<HOTeamActivityPersonDTO>(false, ex);
			}
		}

		public static List<HOTeamActivityPersonDTO> GetList(XElement xe, bool isCoach = false)
		{
			try
			{
				List<HOTeamActivityPersonDTO> listOutput = new List<HOTeamActivityPersonDTO>();

				// Entries that fail to parse are skipped, so the list holds no nulls; a null xe
				// throws here and the catch returns null.
				foreach (var xa in xe.Descendants("TeamActivityPerson"))
				{
					HOTeamActivityPersonDTO ta = new HOTeamActivityPersonDTO();
					if (ta.ParseXElement(xa, isCoach))
					{
						listOutput.Add(ta);
					}
				}

				return listOutput;
			}
			catch(Exception)
			{
				return null;
			}
		}
	}
}
