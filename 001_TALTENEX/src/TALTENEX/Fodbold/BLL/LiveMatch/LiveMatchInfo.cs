/*
 * Builds an in-memory picture of one live match from a service XML response. FromServiceResponse
 * reads the scores, minutes, messages, the match and person data, the selectable event types, the
 * live-score and social event lists, and each team's man-of-the-match entry, which it fills in
 * from the match lineup. Any exception while parsing gives a null result instead of a partial
 * object. AddEvent lets callers append more events later and sorts each one into one of the two
 * lists by its exact type.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Localization;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.LiveMatch
{
    /// <summary>
    /// LiveScoreEvents and SocialEvents start as empty lists. Events, Match and both MOM entries
    /// stay null until something sets them.
    /// </summary>
    public class LiveMatchInfo
	{
		/// <summary>
		/// One event type a user can pick when reporting. Highlight is never set by the parsing in
		/// this class.
		/// </summary>
		public class Event
		{
			public int ID { get; set; }
			public string Name { get; set; }
			public bool IsTeamEvent { get; set; }
            public bool Highlight { get; set; }

            /// <summary>
            /// Only team events allow a match fact to be created, so this simply follows
            /// IsTeamEvent.
            /// </summary>
            public bool CanCreateMatchFact {
				get {
					return this.IsTeamEvent;
				}
			}

			public Event()
			{

			}

			/// <summary>
			/// IsTeamEvent stays false with this overload.
			/// </summary>
			public Event(int id, string name)
			{
				this.ID = id;
				this.Name = name;
			}

			public Event(int id, string name, bool isTeamEvent)
			{
				this.ID = id;
				this.Name = name;
				this.IsTeamEvent = isTeamEvent;
			}
		}

		public MatchDTO Match { get; set; }
		public int AwayResult { get; set; }
		public int HomeResult { get; set; }
		public int MatchMinutes { get; set; }
		public int MatchExtraMinutes { get; set; }
		public string PublicUrl { get; set; }
		public string PublicUrlDescription { get; set; }
		public string NoLiveScoreMessage { get; set; }
		public DateTime ServerTime { get; set; }
		public List<LiveScoreEvent> LiveScoreEvents { get; set; }
		public List<SocialEvent> SocialEvents { get; set; }
		public List<Event> Events { get; set; }
        public PersonDTO Person { get; set; }
        public bool IsLivescore { get; set; } // bool that indicates if user can write to the match livescore
        public string MatchLengthInputText { get; set; }
        public MatchLiveScoreMOMDTO AwayTeamMOM { get; set; }
        public MatchLiveScoreMOMDTO HomeTeamMOM { get; set; }
        public string MatchLiveScoreMessage { get; set; }

        public LiveMatchInfo()
		{
			this.LiveScoreEvents = new List<LiveScoreEvent>();
			this.SocialEvents = new List<SocialEvent>();
		}

		/// <summary>
		/// The runtime type is compared exactly. A subclass of LiveScoreEvent or SocialEvent, or
		/// any other BaseMatchEvent, is quietly left out.
		/// </summary>
		public void AddEvent(BaseMatchEvent evt)
		{
			if (evt.GetType() == typeof(LiveScoreEvent))
			{
				LiveScoreEvent lse = (LiveScoreEvent)evt;
				this.LiveScoreEvents.Add(lse);
                // This OR is sticky: once any added event grants live-score rights, IsLivescore
                // stays true. A later event without those rights never clears it.
                this.IsLivescore |= lse.IsLiveScore;
            }
			else if (evt.GetType() == typeof(SocialEvent))
			{
				this.SocialEvents.Add((SocialEvent)evt);
			}
        }

		/// <summary>
		/// Parser og returnerer liveMatchInfo objektet
		/// </summary>
		/// <param name="serviceResponse"></param>
		/// <returns></returns>
		public static LiveMatchInfo FromServiceResponse(string serviceResponse)
		{
            try
			{
                // XDocument.Parse throws on malformed input, and the catch below turns that into a
                // null result.
                var assembly = XDocument.Parse(serviceResponse);
                var xe = assembly.Root.StripNameSpaces();

                // Each value is looked up by element name under the stripped root. A missing Match
                // or Person element passes null to its DTO constructor.
                var obj = new LiveMatchInfo()
				{
					Match = new MatchDTO(xe.Element("Match")), 
					HomeResult = xe.Element("HomeResult").GetInt(), 
					AwayResult = xe.Element("AwayResult").GetInt(), 
					MatchMinutes = xe.Element("MatchMinutes").GetInt(), 
					MatchExtraMinutes = xe.Element("ExtraMinutes").GetInt(), 
					MatchLiveScoreMessage = xe.Element("MatchLiveScoreMessage").GetString(), 
                    NoLiveScoreMessage = xe.Element("NoLiveScoreMessage").GetString(), 
					PublicUrl = xe.Element("PublicUrl").GetString(), 
					PublicUrlDescription = xe.Element("PublicUrlDescription").GetString(), 
					ServerTime = xe.Element("ServerTime").GetDateTime(), 
					Person = new PersonDTO(xe.Element("Person")),
                    MatchLengthInputText = xe.Element("MatchLengthInputText").GetString()
				};

				// Events is created only when at least one MatchLiveScoreEvent exists somewhere
				// under EventList; otherwise it stays null. IsTeamEvent is read with false passed
				// as its fallback.
				if (xe.Element("EventList").Descendants("MatchLiveScoreEvent").Any())
				{
					obj.Events = new List<Event>();
					foreach (XElement item in xe.Element("EventList").Descendants("MatchLiveScoreEvent"))
					{
						obj.Events.Add(new Event(item.Element("ID").GetInt(), item.Element("Name").GetString(), item.Element("IsTeamEvent").GetBoolean(false)));
					}
				}

				#region For at kunne arbejde med alle events, som om de var samme list, laves der to separate lister (LiveScore og Social), som merges igen...

				// This replaces the list built by the constructor, so the result holds only events
				// from this response.
				obj.LiveScoreEvents = new List<LiveScoreEvent>();

				// Descendants matches this exact name at any depth. MatchLiveScoreEvent and
				// MatchLiveScoreComment elements are therefore not picked up here.
				var matchLiveScores = from o in xe.Descendants("MatchLiveScore")
									  select o;

                if (matchLiveScores != null)
                {
                    foreach (XElement item in matchLiveScores)
                    {
                        var mse = new LiveScoreEvent(item);
                        if (mse != null)
                        {
                            obj.LiveScoreEvents.Add(mse);
                        }
                    }
                }


                obj.SocialEvents = new List<SocialEvent>();
				// Comments go into SocialEvents separately, again searched at any depth.
				foreach (XElement item in from o in xe.Descendants("MatchLiveScoreComment") select o)
				{
					var mse = new SocialEvent(item);
					if (mse != null)
					{
						obj.SocialEvents.Add(mse);
					}
				}

                #endregion

                #region HomeTeamMOM, AwayTeamMOM
                // Set HomeTeamMOM, AwayTeamMOM 
                TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchLiveScoreMOMDTO awayTeamMOM = assembly.Root.Element("AwayTeamMOM").IsEmpty? null : new MatchLiveScoreMOMDTO(assembly.Root.Element("AwayTeamMOM"));
                // As with the away entry just above, an empty element gives null. Both MOM entries
                // are read from the unstripped assembly.Root rather than xe, and a missing element
                // throws, so the whole parse returns null.
                TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchLiveScoreMOMDTO homeTeamMOM = assembly.Root.Element("HomeTeamMOM").IsEmpty ? null : new MatchLiveScoreMOMDTO(assembly.Root.Element("HomeTeamMOM"));

                // Brug playerdata fra holdopstillingen
                if (awayTeamMOM != null && awayTeamMOM.Id != 0 && awayTeamMOM.Person != null)
                {
                    // SingleOrDefault throws if two lineup entries share the PersonID, which makes
                    // the whole parse return null. If no entry matches, the Person sent by the
                    // service is kept.
                    var awayMOMperson = obj.Match.AwayTeamPlayers.SingleOrDefault(x => x.PersonID == awayTeamMOM.Person.ID);
                    if (awayMOMperson != null)
                    {
                        // The lineup data replaces the service's person. For example, a MOM whose
                        // Person.ID is 42, matched to a lineup entry with PersonID 42, gets ID 42
                        // with that entry's first and last name and ProfileImage, wrapped in a
                        // UserDTO created with 0.
                        awayTeamMOM.Person = new PersonDTO
                        {
                            ID = awayMOMperson.PersonID,
                            FirstName = awayMOMperson.PersonFirstName,
                            LastName = awayMOMperson.PersonLastName,
                            User = new UserDTO(0)
                            {
                                ProfileImagePath = awayMOMperson.ProfileImage
                            }
                        };
                    }
                }
                else
                {
                    // A MOM entry with Id 0 or without a Person counts as absent.
                    awayTeamMOM = null;
                }

                // Brug playerdata fra holdopstillingen
                if (homeTeamMOM != null && homeTeamMOM.Id != 0 && homeTeamMOM.Person != null)
                {
                    var homeMOMperson = obj.Match.HomeTeamPlayers.SingleOrDefault(x => x.PersonID == homeTeamMOM.Person.ID);
                    if (homeMOMperson != null)
                    {
                        homeTeamMOM.Person = new PersonDTO
                        {
                            ID = homeMOMperson.PersonID,
                            FirstName = homeMOMperson.PersonFirstName,
                            LastName = homeMOMperson.PersonLastName,
                            User = new UserDTO(0)
                            {
                                ProfileImagePath = homeMOMperson.ProfileImage
                            }
                        };
                    }
                }
                else
                {
                    homeTeamMOM = null;
                }

                // These are assigned only after both entries are settled, so a failure above
                // leaves nothing partly set.
                obj.AwayTeamMOM = awayTeamMOM;
                obj.HomeTeamMOM = homeTeamMOM;
                #endregion

                return obj;
            }
			catch
			{
				// Any failure, such as bad XML or a missing EventList or AwayTeamMOM element,
				// gives null instead of a partly filled object.
				return null;
			}
		}
	}
}
