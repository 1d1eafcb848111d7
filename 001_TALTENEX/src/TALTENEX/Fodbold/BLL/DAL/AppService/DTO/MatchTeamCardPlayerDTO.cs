/*
 * Reads match team card players from XML and derives display names and a first-substitute marker
 * from them. Parsing fills an existing instance through ParseItemXElement, which reports success
 * as a bool. The XElement constructor calls it, and GetList creates an instance with the
 * parameterless constructor and then calls it for every MatchTeamCardPlayer element. GetList also
 * walks the players in document order and sets IsFirstSubstitue on the first bench player, so that
 * flag depends on list position and only GetList sets it. ParseList wraps GetList in a
 * ServiceResult and turns parse exceptions into a failed result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchTeamCardPlayerDTO : BaseGroupableDTO
    {
        public int ID { get; set; }

        public long PersonID { get; set; }

        public string PersonFirstName { get; set; }

        public string PersonLastName { get; set; }

        public DateTime PersonBirthDate { get; set; }

        public int Number { get; set; }
        
        public bool IsSubstitue { get; set; }

        public bool HasDispensation { get; set; }

        public bool HasDispensationToPlaySameDay { get; set; }

        public bool IsSubstituteKeeper { get; set; }

        public int BookingId { get; set; }

        public string ProfileImage { get; set; }

        public string ABList { get; set; }

        public PlayerInfoDTO PlayerInfo { get; set; }

        public List<MatchTeamCardPlayerDTO> ListOutput { get; private set; }

        public MatchTeamCardPlayerDTO()
        {
            // Only this constructor sets IsTest from Config; the XElement constructor does not
            // chain to it, so it leaves IsTest as the base class sets it.
            IsTest = Config.Test.TeamCard;
        }

        #region Standard Methods

        public MatchTeamCardPlayerDTO(XElement xe)
        {
            ParseItemXElement(xe);
        }

        /// <summary>
        /// Fields are assigned one by one, so an exception part way leaves the earlier ones filled
        /// and the rest at their defaults, and the method returns false; callers must check the
        /// result. The XML element IsSubstitute maps to the IsSubstitue property.
        /// </summary>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("ID").GetInt();
                PersonID = xe.Element("PersonId").GetLong();
                PersonFirstName = xe.Element("PersonFirstName").GetString();
                PersonLastName = xe.Element("PersonLastName").GetString();
                PersonBirthDate = xe.Element("PersonBirthDate").GetString().ToDateTime();
                Number = xe.Element("Number").GetInt();
                IsSubstitue = xe.Element("IsSubstitute").GetBoolean();
                HasDispensation = xe.Element("HasDispensation").GetBoolean();
                IsSubstituteKeeper = xe.Element("IsSubstituteKeeper").GetBoolean();
                HasDispensationToPlaySameDay = xe.Element("HasDispensationToPlaySameDay").GetBoolean();
                BookingId = xe.Element("BookingId").GetInt();
                ProfileImage = xe.Element("ProfileImage").GetString();
                ABList = xe.Element("ABList").GetString();
                PlayerInfo = new PlayerInfoDTO( xe.Element("PlayerInfo"));

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public static ServiceResult<MatchTeamCardPlayerDTO> ParseList(String xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchTeamCardPlayerDTO>(GetList(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardPlayerDTO>(false, ex);
            }
        }

        public static List<MatchTeamCardPlayerDTO> GetList(XElement xe)
        {
            try
            {
                List<MatchTeamCardPlayerDTO> list = new List<MatchTeamCardPlayerDTO>();

                // Once set, later bench players are never flagged. For example, with a starter, a
                // substitute and a substitute keeper in that order, only the substitute is
                // flagged.
                bool firstSubstituteFound = false;

                foreach (var x in xe.Descendants("MatchTeamCardPlayer"))
                {
                    MatchTeamCardPlayerDTO output = new MatchTeamCardPlayerDTO();

                    // Players that fail to parse are left out of the list and so cannot take the
                    // first-substitute flag.
                    if (output.ParseItemXElement(x))
                    {
                        if (!firstSubstituteFound)
                        {
                            if (output.IsSubstitue || output.IsSubstituteKeeper || output.HasDispensationToPlaySameDay)
                            {
                                output.IsFirstSubstitue = true;
                                firstSubstituteFound = true;
                            }
                        }

                        list.Add(output);
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Puts a single space between first and last name only when both have visible characters.
        /// Anna and Berg give "Anna Berg", a blank first name gives "Berg", and neither gives an
        /// empty string.
        /// </summary>
        public string PersonFullName
        {
            get
            {
                var sb = new StringBuilder();

                if (PersonFirstName.HasVisibleCharacters())
                {
                    sb.Append(PersonFirstName);
                }

                if (PersonLastName.HasVisibleCharacters())
                {
                    if (sb.Length == 0)
                    {
                        sb.Append(PersonLastName);
                    }
                    else
                    {
                        sb.AppendFormat(" {0}", PersonLastName);
                    }
                }

                return sb.ToString();
            }
        }
        public string TeamLineupName
        {
            get
            {
                // Takes the first letter of the first name; without a first name only the last
                // name is used.
                if (String.IsNullOrEmpty(PersonFirstName))
                {
                    return PersonLastName ?? String.Empty;
                }
                // With first name Anna and last name Berg this gives "A. Berg"; a null last name
                // is formatted as empty, giving "A. ".
                return String.Format("{0}. {1}", PersonFirstName.Substring(0, 1), PersonLastName);
            }
        }
        public string TeamLineupNameDisplay { get; set; }
        public bool IsFirstSubstitue { get; set; }
        /// <summary>
        /// True whenever PersonID is 0, which is also the value left if ParseItemXElement fails
        /// before it reaches PersonId.
        /// </summary>
        public bool IsUnknownPerson
        {
            get
            {
                return PersonID == 0;
            }
        }
    }
}
