/*
 * Turns one team activity from the service's XML into a read-only model, and can also ask the
 * service whether a person is coach of an activity. ParseXElement reads every field from one
 * activity element and builds nested person, match, file and sign-up count objects through their
 * own parsers. GetIsActivityCoach sends a GET request whose success callback passes the reply to
 * ParseDBReturnResponse, which fills DBReturnOutput before signalling completion. Computed
 * properties such as IsFull, IsDeadlineExceeded and RowPoolAlias work only on values already
 * parsed, so they mean little before ParseXElement has run.
 */
using System;
using System.Web;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL;
using System.Xml.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	[JsonObject()]
	public class HOTeamActivityDTO : BaseGroupableDTO
	{		
		/// <summary>
		/// The numbers matter because ParseXElement casts the raw TypeId integer into this enum;
		/// for example TypeId 2 becomes Match, and a number not listed here gives an unnamed enum
		/// value rather than Undefined.
		/// </summary>
		public enum TeamActivityType
		{
			Undefined = 0,
			Training = 1,
			Match = 2,
			Other = 3,
			Competition = 4,
			TrainingMatch = 5,
			Meeting = 6,
			TALTENEXCompetition = 7,
		}

		/// <summary>
		/// SignUpType is cast straight from the integer in the SignUpType element, so these numeric
		/// values must stay in line with what the service sends.
		/// </summary>
		public enum SignUp
		{
			Undefined = 0,
			Auto = 1,
			Manual = 2,
			Available = 3,
			Selected = 4
		}

		public int Id { get; private set; }
		public string Name { get; private set; }
		public string Description { get; set; }
		public DateTime StartTime { get;  private set; }
		public DateTime EndTime { get; private set; }
		public DateTime MeetingTime { get; private set; }
		public string MeetingPlace { get; private set; }
		public int TeamId { get; private set; }
		public Guid ClubGUID { get; private set; }
		public bool IsOpenForSignUp { get; private set; }
		public string IsOpenSignUpMessage { get; private set; }
		public bool IsPublic { get; private set; }
		public bool HideSelection { get; set; }
		public string HideSelectionMessage { get; private set; }
		public SignUp SignUpType { get; private set; }
		public MatchDTO Match { get; private set; }
		public int TypeId { get; private set; }
		public string TypeName { get; private set; }
		public string ImageName { get; private set; }
		public string ImagePath { get; private set; }
		public bool HasTasks { get; private set; }

		public HOTeamActivityPersonDTO TeamActivityPerson { get; private set; }

		public DateTime SubscriptionDeadline { get; private set; }
        public int Subscribed { get; private set; }
        public int MaxParticipants { get; private set; }

        public string TeamAlias { get; private set; }
		public HOTeamDTO.TeamRole Role { get; set; }

		public PersonDTO Person { get; private set; }
		public bool ConfirmSelection { get; private set; }

		public List<HOTeamActivityFileDTO> ActivityFiles { get; private set; }
		public bool IsOpenForSignUpTask { get; set; }
		public string IsOpenSignUpTaskMessage { get; private set; }

		public List<HOTeamActivityPersonSignUpCountDTO> PersonSignUpCount { get; set; }
		public int OpponentTeamId { get; private set; }
		public bool UseReminderSettingsFromActivityType { get; private set; }
		public bool HasLimitedAccess { get; set; }
		public int? RecurrenceParentId { get; private set; }
		public string UseReminderSettingText { get; private set; }
		public string RecurrenceText { get; private set; }
		public int FodaTeamId { get; private set; }
		public HOCompetitionDTO Competition { get; private set; }
		public string StadiumText { get; private set; }
		public int? MinCarSeats { get; set; }
		public int NumberOfSelectedTask { get; set; }
        public HOTeamActivityConflict Conflict { get; set; }
        public bool IsOpenForSignOff { get; set; }
        public int MaxParticipantsConfirmed { get; private set; }
        public bool IsReasonForSignOffRequired { get; set; }

        public bool IsDeadlineExceeded
        {
            get
            {
                // An unset DateTime has zero ticks, so a missing deadline counts as never
                // exceeded.
                if (SubscriptionDeadline.Ticks <= 0)
                    return false;

                // Compares against local DateTime.Now, so the parsed deadline is read as local
                // time; a deadline one tick in the past already returns true.
                return DateTime.Now.Ticks > SubscriptionDeadline.Ticks;
            }
        }

        public bool OpenForCarSelection { get; set; }
		public bool VisibleToAll { get; set; }
		public bool IsVisibleOnly { get; set; }
		public string IsVisibleOnlyText { get; set; }


		/// <summary>
		/// Stays Undefined until ParseXElement derives it from TypeId.
		/// </summary>
		TeamActivityType _Type = TeamActivityType.Undefined;
		public TeamActivityType Type
		{
			get
			{
				return _Type;
			}
			private set
			{
				_Type = value;
			}
		}

		/// <summary>
		/// Not assigned anywhere in this class.
		/// </summary>
		public List<HOTeamActivityDTO> ListOutput { get; private set; }
		/// <summary>
		/// Filled only by ParseDBReturnResponse, after a GetIsActivityCoach call succeeds.
		/// </summary>
		public DBReturnDTO DBReturnOutput { get; private set; }

		public bool IsFirstInSection { get; set; }
		public bool IsLastInSection { get; set; }
		public int SectionIndex { get; set; }

		public bool IsFromList { get; set; }
		public bool IsFromDeepLink { get; set; }

		/// <summary>
		/// Lazy cache behind CachedPersonSignUpCountSortedItems; null means it has not been built
		/// yet.
		/// </summary>
		List<Tuple<HOTeamActivityPersonSignUpCountDTO, HOTeamActivityPersonSignUpCountDTO>> cachedPersonSignUpCountSortedItems;

		public HOTeamActivityDTO()
		{
			// Only this constructor sets IsTest; the XElement constructor leaves it at its
			// default.
			IsTest = Config.Test.HO;

		}
		public HOTeamActivityDTO(XElement xe)
		{
			// The bool result is discarded, so a parse that fails partway leaves an instance with
			// only the fields read before the failure.
			ParseXElement(xe);
		}


		public void GetIsActivityCoach(int activityId, long personId)
		{
			// The method name and the two parameters are set on this instance before
			// RunGetRequest, and the parameters are added in the order activityId, then personId.
			this.serviceMethod = "GetIsActivityCoach";

			AddRequestParameter(activityId.ToString());
			AddRequestParameter(personId.ToString());
			RunGetRequest((serviceResponse) =>
						  {
							  // On success the reply is parsed into DBReturnOutput, and completion
							  // or failure is raised from there.
							  ParseDBReturnResponse(serviceResponse);
						  }, (ex, description) =>
						  {
							  RaiseOnFailure(ex, description);
						  });
		}

		/// <summary>
		/// Full only when a limit exists and Subscribed has reached it: with MaxParticipants 10,
		/// Subscribed 10 is full and 9 is not; with MaxParticipants 0 it is never full.
		/// </summary>
		public bool IsFull => HasDefinedMaxParticipants && !(Subscribed < MaxParticipants);
		public bool HasDefinedMaxParticipants => MaxParticipants > 0;

		public string RowPoolAlias
		{
			get
			{
				// Competition row and pool text wins over the match whenever both ids are
				// positive.
				if (Competition != null && Competition.RowId > 0 && Competition.PoolId > 0)
				{
					return Competition.RowPoolText();
				}

				if (this.Match == null)
					return "";

				// With RowPool "A" and TeamAlias "B" this gives "A (B)"; a blank alias leaves only
				// RowPool, and the final Trim removes any surrounding spaces.
				var alias = StringExtensions.IsNullEmptyOrWhiteSpace(TeamAlias) ? this.Match.RowPool : string.Format("{0} ({1})", this.Match.RowPool, TeamAlias);
				return alias.Trim();
			}
		}

		public List<Tuple<HOTeamActivityPersonSignUpCountDTO, HOTeamActivityPersonSignUpCountDTO>> CachedPersonSignUpCountSortedItems
		{
			get
			{
				// Built on first access and then reused for the life of the instance, so later
				// changes to PersonSignUpCount do not rebuild it.
				if (cachedPersonSignUpCountSortedItems == null)
				{
					cachedPersonSignUpCountSortedItems = this.GetPersonSignUpCountSortedItems();
				}

				return cachedPersonSignUpCountSortedItems;
			}
		}

		#region parse

		private void ParseDBReturnResponse(string serviceResponse)
		{
			try
			{
				// The base class gets the raw reply before this method parses it again for its own
				// output.
				ParseXml(serviceResponse);

				xdoc = XDocument.Parse(serviceResponse);

				XElement root = xdoc.Root.StripNameSpaces();

				DBReturnOutput = new DBReturnDTO(root);

				// Completion is raised inside the try, so an exception thrown by a completion
				// handler is also reported as a parsing error.
				RaiseOnComplete();
			}
			catch(Exception ex)
			{
				RaiseOnFailure(ex, "Parsing error");
			}
		}

		public bool ParseXElement(XElement xe)
		{
			try
			{
				// Any exception stops parsing and returns false; properties assigned before the
				// failing element keep their new values and later ones keep their old values.
				Id = xe.Element("Id").GetInt();
				Name = xe.Element("Name").GetString();
				Description = xe.Element("Description").GetString();
				StartTime = xe.Element("StartTime").GetDateTime();
				EndTime = xe.Element("EndTime").GetDateTime();
				MeetingTime = xe.Element("MeetingTime").GetDateTime();
				MeetingPlace = xe.Element("MeetingPlace").GetString();
				TeamId = xe.Element("TeamId").GetInt();
				ClubGUID = xe.Element("ClubGUID").GetGuid();
				IsOpenForSignUp = xe.Element("IsOpenForSignUp").GetBoolean();
				IsPublic = xe.Element("IsPublic").GetBoolean();
				HideSelection = xe.Element("HideSelection").GetBoolean();
				HideSelectionMessage = xe.Element("HideSelectionMessage").GetString();
				SignUpType = (SignUp)xe.Element("SignUpType").GetInt();
				Match = new MatchDTO(xe.Element("Match"));
				TypeId = xe.Element("TypeId").GetInt();
				TypeName = xe.Element("TypeName").GetString();
				ImageName = xe.Element("ImageName").GetString();
				ImagePath = xe.Element("ImagePath").GetString();
				HasTasks = xe.Element("HasTasks").GetBoolean();
				TeamActivityPerson = new HOTeamActivityPersonDTO(xe.Element("TeamActivityPerson"));
				// Must follow the TypeId assignment, since Type is derived from it and not from an
				// element of its own.
				Type = (TeamActivityType)TypeId;
				SubscriptionDeadline = xe.Element("SubscriptionDeadline").GetDateTime();
				IsOpenSignUpMessage = xe.Element("IsOpenSignUpMessage").GetString();
				Subscribed = xe.Element("Subscribed").GetInt();
                MaxParticipants = xe.Element("MaxParticipants").GetInt();
                TeamAlias = xe.Element("TeamAlias").GetString();
				// Role is matched by name from the element's text, unlike the integer casts used
				// for Type and SignUpType.
				Role = xe.Element("Role").GetString().ToEnum<HOTeamDTO.TeamRole>();
				Person = new PersonDTO(xe.Element("Person"));
				ConfirmSelection = xe.Element("ConfirmSelection").GetBoolean();
				ActivityFiles = HOTeamActivityFileDTO.GetList(xe.Element("ActivityFiles"));
                PersonSignUpCount = HOTeamActivityPersonSignUpCountDTO.GetList(xe.Element("PersonSignUpCount"));
                OpponentTeamId = xe.Element("OpponentTeamId").GetInt();
				UseReminderSettingsFromActivityType = xe.Element("UseReminderSettingsFromActivityType").GetBoolean();
				HasLimitedAccess = xe.Element("HasLimitedAccess").GetBoolean();
				RecurrenceParentId = xe.Element("RecurrenceParentId").GetNullableInt();
				UseReminderSettingText = xe.Element("UseReminderSettingText").GetString();
				RecurrenceText = xe.Element("RecurrenceText").GetString();
				IsOpenForSignUpTask = xe.Element("IsOpenForSignUpTask").GetBoolean();
				IsOpenSignUpTaskMessage = xe.Element("IsOpenSignUpTaskMessage").GetString();
				StadiumText = xe.Element("StadiumText").GetString();
				FodaTeamId= xe.Element("FodaTeamId").GetInt();
				// Competition, Conflict and the file list use static factories that may return
				// null, so RowPoolAlias and other readers must check for null.
				Competition = HOCompetitionDTO.GetSingle(xe.Element("Competition"));
				MinCarSeats = xe.Element("MinCarSeats").GetNullableInt();
				NumberOfSelectedTask = xe.Element("NumberOfSelectedTask").GetInt();
				Conflict = HOTeamActivityConflict.GetSingle(xe.Element("Conflict"));
				IsOpenForSignOff = xe.Element("IsOpenForSignOff").GetBoolean();
				MaxParticipantsConfirmed = xe.Element("MaxParticipantsConfirmed").GetInt();
				IsReasonForSignOffRequired = xe.Element("IsReasonForSignOffRequired").GetBoolean();

				OpenForCarSelection = xe.Element("OpenForCarSelection").GetBoolean();
				VisibleToAll = xe.Element("VisibleToAll").GetBoolean();
				IsVisibleOnly = xe.Element("IsVisibleOnly").GetBoolean();
				IsVisibleOnlyText = xe.Element("IsVisibleOnlyText").GetString();

				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		#endregion
	}
}
