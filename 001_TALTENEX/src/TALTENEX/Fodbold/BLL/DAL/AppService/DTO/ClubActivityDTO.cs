/*
 * Holds one club activity, with its place, time span, sign-up state and two people, parsed from
 * service XML, plus read-only properties that format it as Danish display text. ParseSingle and
 * ParseList parse a raw XML string, hand the root to GetSingle or GetList, and wrap the outcome in
 * a ServiceResult, turning any thrown exception into a failed result. Per-element reading lives in
 * ParseItemXElement, which reports success as a bool instead of throwing; GetList uses that bool
 * to drop activities that fail. The display properties are only meaningful after parsing has
 * filled Location and the dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.Helper;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ClubActivityDTO : BaseGroupableDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ClubName { get; set; }
        public string ClubLogo { get; set; }
        public string Location { get; set; }
        public bool ShowMap { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime? SubscriptionDate { get; set; }
        public string Description { get; set; }
        public bool HasSignedUp { get; set; }
        public bool OpenForSignup { get; set; }
        public string OpenForSignupText { get; set; }
        public string SignupUrl { get; set; }
        public PersonDTO ResponsiblePerson { get; set; }
        public PersonDTO ContactPerson { get; set; }
        public string PriceText { get; set; }
        public string FirstDateLine { get; set; }
        public string SecondDateLine { get; set; }

        public string LocationDisplayInfo 
        { 
            get 
            { 
                // Location carries line breaks as the literal tag <br>; this variant turns each
                // into CRLF for multi-line display, so "Hall A<br>Field 3" becomes "Hall
                // A\r\nField 3". Location must be non-null, or the getter throws.
                return Location.Contains("<br>", StringComparison.Ordinal) ? Location.Replace("<br>", "\r\n") : Location; 
            } 
        }

        public string LocationDisplayList
        {
            get
            {
                // Same source as LocationDisplayInfo, flattened for one-line list cells: "Hall
                // A<br>Field 3" becomes "Hall A, Field 3".
                return Location.Contains("<br>", StringComparison.Ordinal) ? Location.Replace("<br>", ", ") : Location;
            }
        }

        /// <summary>
        /// Uses the 24-hour HH:mm pattern and ignores the date parts, so a start at 18:30 and an
        /// end at 20:00 give "Kl. 18:30 - 20:00".
        /// </summary>
        public string TimeDisplayList { get { return "Kl. " + StartDate.ToString("HH:mm") + " - " + EndDate.ToString("HH:mm"); } }

        public string HeaderText { get { return "Arrangør: " + ClubName; }}

        public string SubscriptionDateDisplay
        {
            get
            {
                // Empty when SubscriptionDate is null or has Ticks of 0 or less. Otherwise
                // DayOfWeek indexes DanishDayNamesShort directly (Sunday is 0, so a Wednesday
                // reads index 3) and the month indexes DanishMonthNames at Month - 1 (May reads
                // index 4), giving short day name, "d.", day number with a trailing dot,
                // lowercased month and year.
                return (SubscriptionDate is not {} sd || sd.Ticks <= 0L)
                    ? ""
                    : $"{DateHelper.DanishDayNamesShort[(int)SubscriptionDate.Value.DayOfWeek]} d. {SubscriptionDate.Value.Day}. {DateHelper.DanishMonthNames[SubscriptionDate.Value.Month-1].ToLower()} {SubscriptionDate.Value.Year}";
            }
        }
        
        public string MultiDayEndTimeDisplayList
        {
            get
            {
                // Compares calendar days only, so an activity ending at 01:00 the next day counts
                // as multi-day, while one ending later on the same day yields an empty string.
                if (EndDate.Date > StartDate.Date)
                {
                    string dayName = DateHelper.DanishDayNames[(int)EndDate.DayOfWeek].ToLower();
                    return $"Slutter {dayName} d. {EndDate.Day}. {DateHelper.DanishMonthNames[EndDate.Month - 1].ToLower()} kl. {EndDate.ToString("HH:mm")}";
                }

                return "";
            }
        }

        public ClubActivityDTO()
        {
            // Only the parameterless constructor assigns IsTest; the XElement constructor leaves
            // it at its default.
            this.IsTest = Config.Test.HO;
        }

        public ClubActivityDTO(XElement xe)
        {
            // The bool result is discarded, so GetList calls ParseItemXElement itself when it
            // needs to know whether an item parsed.
            this.ParseItemXElement(xe);
        }

        /// <summary>
        /// Fields are filled in order and the first exception returns false; fields set before the
        /// failure keep their new values, and later ones keep their old ones.
        /// </summary>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                this.Id = xe.Element("Id").GetInt();
                this.Name = xe.Element("Name").GetString("");
                this.ClubName = xe.Element("ClubName").GetString("");
                this.ClubLogo = xe.Element("ClubLogo").GetString("");
                this.Location = xe.Element("Location").GetString("");
                this.ShowMap = xe.Element("ShowMap").GetBoolean(false);
                this.StartDate = xe.Element("StartDate").GetDateTime();
                this.EndDate = xe.Element("EndDate").GetDateTime();

                #region Work around - the webservice is supposed to send null when there is not date and it sends a valid DateTime with a Ticks value of 0
                this.StartDate = xe.Element("StartDate").GetDateTime();
                this.EndDate = xe.Element("EndDate").GetDateTime();
                this.SubscriptionDate = xe.Element("SubscriptionDate").GetDateTime();
                // Turning a zero-tick value into null here is what makes SubscriptionDateDisplay
                // render an empty string for it.
                if (this.SubscriptionDate.Value.Ticks == 0)
                {
                    this.SubscriptionDate = null;
                }
                #endregion
                
                this.Description = xe.Element("Description").GetString("");
                this.HasSignedUp = xe.Element("HasSignedUp").GetBoolean(false);
                this.OpenForSignup = xe.Element("OpenForSignup").GetBoolean(false);
                this.OpenForSignupText = xe.Element("OpenForSignupText").GetString("");
                this.SignupUrl = xe.Element("SignupUrl").GetString("");

                // Each person is built from its own sub-element; an exception from PersonDTO
                // aborts reading of every later field.
                this.ResponsiblePerson = new PersonDTO(xe.Element("ResponsiblePerson"));
                this.ContactPerson = new PersonDTO(xe.Element("ContactPerson"));

                this.PriceText = xe.Element("PriceText").GetString("");
                this.FirstDateLine = xe.Element("FirstDateLine").GetString("");
                this.SecondDateLine = xe.Element("SecondDateLine").GetString("");

                return true;
            }
            catch(Exception e)
            {
                return false;
            }
        }

        #region RecieveData.

        public static ServiceResult<ClubActivityDTO> ParseSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                return new ServiceResult<ClubActivityDTO>(ClubActivityDTO.GetSingle(xroot));
            }
            catch (Exception e)
            {
                return new ServiceResult<ClubActivityDTO>(false, e);
            }
        }

        public static ClubActivityDTO GetSingle(XElement xe)
        {
            try
            {
                return new ClubActivityDTO(xe);
            }
            catch
            {
                return null;
            }
        }

        public static ServiceResult<List<ClubActivityDTO>> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                return new ServiceResult<List<ClubActivityDTO>>(ClubActivityDTO.GetList(xroot));
            }
            catch (Exception e)
            {
                return new ServiceResult<List<ClubActivityDTO>>(false, e);
            }
        }

        public static List<ClubActivityDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubActivityDTO> list = new List<ClubActivityDTO>();

                // Descendants matches ClubActivity elements at any depth under xe, not only direct
                // children; an activity whose parse returns false is skipped.
                foreach (XElement node in xe.Descendants("ClubActivity"))
                {
                    ClubActivityDTO item = new ClubActivityDTO();
                    if (item.ParseItemXElement(node)) list.Add(item);
                }

                return list;
            }
            catch (Exception e)
            {
                // Null here, for example on a null xe, is distinct from an empty list, which means
                // no ClubActivity elements were found.
                return null;
            }
        }

        #endregion

    }
}
