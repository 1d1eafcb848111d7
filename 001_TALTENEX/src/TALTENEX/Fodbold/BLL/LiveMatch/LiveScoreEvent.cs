using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Localization;
using AlreTor.BLL;
using System;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.LiveMatch
{
	/// <summary>
	/// LiveScoreEvent kaldes også internt for hændelser i kampen.
	/// </summary>
	public class LiveScoreEvent : BaseMatchEvent
    {
        #region Domain Model Exposables og Aggregerede properties

        public int? Minute { get; set; } //Kun synligt for livescore rettigheder. For andre redigerbare hendelser som kort og bytninger, anvendes attribut 'Created'
        public int? ExtraMinute { get; set; } //Tillægsminuttet (Kun synligt for livescore rettigheder.)
        public PersonDTO Person { get; set; }
        public PersonDTO Person2 { get; set; }

        /// <summary>
        /// Indikerer at hændelsen vedrører eget hold.
        /// </summary>
        public int TeamId { get; set; }
        /// <summary>
        /// Giver muligheden for at vise et holdledernavn i roden af hændelsens titel. (Dette kan eventuelt være unødvendigt, 
        /// men det er i hvert fald tilgængeligt).
        /// </summary>
        public string TeamName { get; set; }
        /// <summary>
        /// Indikerer at hændelsen følges op af en anden sammenhørende hændelse tilhørende modstanderen.
        /// </summary>
        public int Team2Id { get; set; }
        /// <summary>
        /// Gør det muligt, at angive hvad det modsatrettede hold vedkommende hændelse.
        /// </summary>
        public string Team2Name { get; set; }
        /// <summary>
        /// Indikerer at der skal vises et holdledernavn efter 'at V.K. fik en kasse af [holdledernavn]'. (Dette kan eventuelt være unødvendigt, 
        /// men det er i hvert fald tilgængeligt).
        /// </summary>
        public bool ShowSecondTeamAndPerson { get; set; }
        /// <summary>
        /// Angiver om bruger selv har mulighed for, at redigere eller slette.
        /// </summary>
        public bool IsEditable { get; set; }
        /// <summary>
        /// Angiver om brugeren har lov til at rette børnelivescore.
        /// </summary>
        public bool IsLiveScore { get; set; }
        /// <summary>
        /// Angiver id på brætspillet (tid/kort). Dækker over attribut Id i fremmednøgletabellen 'BookingMisconduct'
        /// </summary>
        public int BookingMisconductId { get; set; }
        public bool IsOfficial { get; set; }
        public bool UnknownPerson2 { get; set; }
        public bool IsHomeTeamPlayer { get; set; }
	    public bool IsAwayTeamPlayer { get; set; }
        
        /// <summary>
        /// Angiver spiller nr.
        /// </summary>
        public int PersonPlayerNumber { get; set; }
        /// <summary>
        /// Angiver spiller nr.
        /// </summary>
        public int Person2PlayerNumber { get; set; }
        public int YellowCardCount { get; set; }
        public int RedCardCount { get; set; }

        public PersonDTO Reporter { get; set; }

        public bool HasVideo { get; set; }
        #endregion

        #region Aggregerede properties for View-visning
        /// <summary>
        /// Any exception, such as a null Person, gives an empty string instead.
        /// </summary>
        public string LiveScoreViewPersonName
        {
            get
            {
                try
                {
                    var unknownPlayer = "Ukendt spiller";
                    // A player counts as unknown when the first name is the placeholder text or
                    // the ID is 0.
                    return this.Person.FirstName == unknownPlayer || this.Person.ID == 0 ? unknownPlayer : this.Person.FullName;
                }
                catch (Exception Ex)
                {
                    return "";
                }
            }
        }
        public string LiveScoreViewPerson2Name
        {
            get
            {
                try
                {
                    var unknownPlayer = "Ukendt spiller";
                    return this.Person2.FirstName == unknownPlayer || this.Person2.ID == 0 ? unknownPlayer : this.Person2.FullName;
                }
                catch (Exception Ex)
                {
                    return "";
                }
            }
        }
        public string LiveScoreViewPersonTeamLineupName
        {
            get
            {
                if (this.Person == null) return "";
                var unknownPlayer = "Ukendt spiller";
                // Short form uses the first initial, for example "J. Hansen"; without a first name
                // only the last name is used.
                if (String.IsNullOrEmpty(this.Person.FirstName) && this.Person.ID != 0) return this.Person.LastName ?? "";
                return this.Person.FirstName == unknownPlayer || this.Person.ID == 0 ? unknownPlayer : $"{this.Person.FirstName.Substring(0, 1)}. {this.Person.LastName}";
            }
        }
        public string LiveScoreViewPerson2TeamLineupName
        {
            get
            {
                if (this.Person2 == null) return "";
                var unknownPlayer = "Ukendt spiller";
                // Unlike the short Person form, this one uses the full first name.
                return this.Person2.FirstName == unknownPlayer || this.Person2.ID == 0 ? unknownPlayer : $"{this.Person2.FirstName} {this.Person2.LastName}";
            }
        }
        
        public string LiveScoreViewPersonNameWithNumber
        {
            get
            {
                // Player number 0 means no number, so the plain name is used.
                if (this.PersonPlayerNumber == 0) return this.LiveScoreViewPersonName;
                try
                {
                    var unknownPlayer = "Ukendt spiller";
                    return this.Person.FirstName == unknownPlayer || this.Person.ID == 0 ? unknownPlayer : $"{this.PersonPlayerNumber} - {Person.FullName}";
                }
                catch (Exception ex)
                {
                    return "";
                }
            }
        }
        public string LiveScoreViewPerson2NameWithNumber
        {
            get
            {
                if (this.Person2PlayerNumber == 0) return this.LiveScoreViewPerson2Name;
                try
                {
                    var unknownPlayer = "Ukendt spiller";
                    return this.Person2.FirstName == unknownPlayer || this.Person2.ID == 0 ? unknownPlayer : $"{this.Person2PlayerNumber} - {Person2.FullName}";
                }
                catch (Exception ex)
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// A goal shows its assist only when Person2 has a positive ID.
        /// </summary>
        public string LiveScoreViewPersonNameWithNumberWithAssist
        {
            get
            {
                string p = "";
                if (this.PersonPlayerNumber == 0)
                {
                    p = this.LiveScoreViewPersonName;
                    if (Type == MatchEventType.LiveScore_Goal && Person2 != null && Person2.ID > 0)
                    {
                        // This branch appends without a leading space, for example "Name(Assist:
                        // X)", while the numbered branch writes " (Assist: X)".
                        p += $"(Assist: {LiveScoreViewPerson2Name})";
                    }
                    return p;
                }
                try
                {
                    var unknownPlayer = "Ukendt spiller";
                    if (Person.FirstName == unknownPlayer || Person.ID == 0)
                    {
                        p = unknownPlayer;
                    }
                    else
                    {
                        p = $"{PersonPlayerNumber} - {Person.FullName}";
                    }
                    if (Type == MatchEventType.LiveScore_Goal && Person2 != null && Person2.ID > 0)
                    {
                        p += string.Format(" (Assist: {0})", this.LiveScoreViewPerson2Name);
                    }
                    return p;
                }
                catch (Exception ex)
                {
                    return "";
                }
            }
        }
        public string LiveScoreViewAssistDisplay
        {
            get
            {
                try
                {
                    if (Type == MatchEventType.LiveScore_Goal)
                    {
                        // UnknownPerson2 wins over Person2, so an assist marked unknown never
                        // shows a name.
                        if (this.UnknownPerson2)
                        {
                            return "Assist: " + TXT.Unknown;
                        }

                        return Person2 != null && Person2.ID > 0 ? $"Assist: {LiveScoreViewPerson2Name}" : "";
                    }
                    return ""; 
                }
                catch (Exception ex)
                {
                    return "";
                }
            }
        }
        #endregion

        public LiveScoreEvent(){}
        
		/// <summary>
		/// Rebuilds an event from the local store; Created there is stored as ticks.
		/// </summary>
		public LiveScoreEvent(LiveScoreLocalStore record) 
		{
            MatchID = record.MatchId;
			GUID = record.GUID;
			Type = (MatchEventType)record.EventType;
			EventName = record.EventName;
			Minute = record.Minute;
			ExtraMinute = record.ExtraMinute;
			// Both persons are always created, even when the stored IDs are 0, so the view names
			// never meet a null here.
			Person = new PersonDTO() { ID = record.PersonId, FirstName = record.PersonFirstName, LastName = record.PersonLastName };
			Person2 = new PersonDTO() { ID = record.Person2Id, FirstName = record.Person2FirstName, LastName = record.Person2LastName };
			PersonPlayerNumber = record.PersonPlayerNumber;
			Person2PlayerNumber = record.Person2PlayerNumber;
			TeamId = record.TeamId;
			Created = new DateTime(record.Created);
			UnknownPerson2 = record.UnknownPerson2;
        }

        /// <summary>
        ///  Parser hændelsen fra XML-elementet
        /// </summary>
        /// <param name="xe"></param>
        public LiveScoreEvent(XElement xe)
        {
            // Name fields are read as given; Type is taken from EventID cast to the enum, and
            // unknown numbers are kept without a check.
            Category = MatchEventCategory.LiveScore;
            Created = xe.Element("Created").GetDateTime();
            EventName = xe.Element("EventName").GetString();
            GUID = xe.Element("GUID").GetString();
            Minute = xe.Element("Minute").GetNullableInt();
			ExtraMinute = xe.Element("ExtraMinute").GetNullableInt();
            Person = new PersonDTO(xe.Element("Person"));
			Person2 = new PersonDTO(xe.Element("Person2"));
            TeamId = xe.Element("TeamID").GetInt();
            TeamName = xe.Element("TeamName").GetString();
            Team2Id = xe.Element("Team2ID").GetInt();
            Team2Name = xe.Element("Team2Name").GetString();
            // Reads the flag as a boolean with false as the default.
            ShowSecondTeamAndPerson = xe.Element("ShowSecondTeamAndPerson").GetBoolean(false);
			Type = (MatchEventType)xe.Element("EventID").GetInt();
			ID = xe.Element("ID").GetInt();
            User = new UserViewDTO(xe.Element("User"));
            IsEditable = xe.Element("IsEditable").GetBoolean();
            IsLiveScore = xe.Element("IsLiveScore").GetBoolean();
            BookingMisconductId = xe.Element("BookingMisconductId").GetInt();
			UnknownPerson2 = xe.Element("UnknownPerson2").GetBoolean();
		}
	}
}
