/*
 * Represents one entry in a referee's match program: a match, a round, both, or neither, plus role
 * and display fields, or a reload marker carrying a message. GetList walks every MatchProgram
 * descendant and keeps each entry that ParseXElement accepts. ParseListXml wraps GetList for a
 * whole response, stores the list in ListOutput and raises completion or failure itself. The
 * obsolete GetRefMatchProgram posts a person id and a date range and sends the response through
 * ParseListXml. IsMatch, IsRound and IsAny report which parts are present.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	public class RefMatchProgramDTO : BaseDTO
	{
		[JsonProperty]
		public RefRoundDTO RefereeRound { get; set; }
		[JsonProperty]
		public RefMatchDTO RefereeMatch { get; set; }
		[JsonProperty]
		public string RefereeRoleIcon { get; set; }
		[JsonProperty]
		public string RefereeRoleName { get; set; }

		public List<RefMatchProgramDTO> ListOutput { get; set; }

		public bool IsAny
		{
			get
			{
				return IsMatch || IsRound;
			}
		}

		public bool IsMatch
		{
			get
			{
				return RefereeMatch != null;
			}
		}

		public bool IsRound
		{
			get
			{
				return RefereeRound != null;
			}
		}

		[JsonProperty]
		public string DisplayDayNumber { get; set; }
		[JsonProperty]
		public string DisplayDayName { get; set; }
		[JsonProperty]
		public string DisplayText1 { get; set; }
		[JsonProperty]
		public string DisplayText2 { get; set; }
		[JsonProperty]
		public string DisplayText3 { get; set; }
		[JsonProperty]
		public string DisplayText4 { get; set; }
		[JsonProperty]
		public string DisplayText5 { get; set; }
		[JsonProperty]
		public string DisplayText6 { get; set; }
		[JsonProperty]
		public bool IsFirstInGroup { get; set; }
		[JsonProperty]
		public bool IsLastInGroup { get; set; }
		[JsonProperty]
		public int GroupIndex { get; set; }

		[JsonProperty]
		public bool IsReload { get; set; }
		[JsonProperty]
		public string ReloadMessage { get; set; }

		public RefMatchProgramDTO()
		{
			IsTest = Config.Test.Referee;
		}

		public RefMatchProgramDTO(XElement xe)
		{
			ParseXElement(xe);
		}

        /// <summary>
        /// Builds a placeholder entry with no round or match, so IsAny is false and IsReload is
        /// true; IsTest is not set here.
        /// </summary>
        public RefMatchProgramDTO(string reloadMessage)
        {
            this.ReloadMessage = reloadMessage;
            IsReload = true;
        }

        [Obsolete("Use ServiceAPI.GetRefMatchProgram instead")]
		public void GetRefMatchProgram(long personId, DateTime dateFrom, DateTime dateTo)
		{
			serviceMethod = "GetRefMatchProgram";
			PostPayload postPayload = new PostPayload();
			postPayload.AddItem("Person", personId);
			// Both dates are sent as DateTime tick counts, not as formatted text.
			postPayload.AddItem("DateFrom", dateFrom.Ticks);
			postPayload.AddItem("DateTo", dateTo.Ticks);
			string postXml = postPayload.ToXml();

			Console.WriteLine($"POST PAYLOAD: {Environment.NewLine}{postXml}");


			RunPostRequest(postXml, (serviceResponse) =>
			{
				if(!ParseListXml(serviceResponse))
				{
					RaiseOnFailure("Parsing error");
				}
			},
			(ex, des) => {
				RaiseOnFailure(ex, des);
			});
		}

		/// <summary>
		/// Handles a response that holds a single entry, while ParseListXml handles a list; the
		/// exception goes along with the failure.
		/// </summary>
		override protected void ParseXml(string serviceResponse)
		{
			try
			{
				base.ParseXml(serviceResponse);
				xdoc = XDocument.Parse(serviceResponse);
                if (ParseXElement(xdoc.Root.StripNameSpaces()))
				{
					RaiseOnComplete();
				}
				else
				{
					RaiseOnFailure("Parsing error");
				}
			}
			catch (Exception ex)
			{
				RaiseOnFailure(ex, "Parsing error");
			}
		}


		/// <summary>
		/// Raises completion or failure itself; the request callback raises failure only on a
		/// returned false.
		/// </summary>
		public bool ParseListXml(string xml)
		{
			// Called outside the try, so an exception from the base parse leaves this method
			// instead of returning false.
			base.ParseXml(xml);
			try
			{
				xdoc = XDocument.Parse(xml);
				ListOutput = GetList(xdoc.Root.StripNameSpaces());
                // GetList returns null only when its own walk throws; an empty list still counts
                // as success.
                if (ListOutput != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool ParseXElement(XElement xe)
		{
			try
			{
				// A missing RefereeRound or RefereeMatch element makes Element return null, and
				// reading IsEmpty on it throws, so the parse returns false. Both elements must be
				// present; an empty one, such as <RefereeMatch/>, simply leaves its property null.
				if(!xe.Element("RefereeRound").IsEmpty)
				{
					RefereeRound = new RefRoundDTO(xe.Element("RefereeRound"));
				}
				if (!xe.Element("RefereeMatch").IsEmpty)
				{
					RefereeMatch = new RefMatchDTO(xe.Element("RefereeMatch"));
				}
				RefereeRoleIcon = xe.Element("RefereeRoleIcon").GetString();
				RefereeRoleName = xe.Element("RefereeRoleName").GetString();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static List<RefMatchProgramDTO> GetList(XElement xe)
		{
			try
			{
				List<RefMatchProgramDTO> temp = new List<RefMatchProgramDTO>();
				// Descendants matches MatchProgram at any depth, in document order.
				foreach (XElement xe1 in xe.Descendants("MatchProgram"))
				{
					RefMatchProgramDTO match = new RefMatchProgramDTO();
					// Entries that fail to parse are dropped without notice; for example, five
					// elements with one bad entry give a list of four.
					if (match.ParseXElement(xe1))
					{
						temp.Add(match);

					}
				}
				return temp;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
