/*
 * Maps XML for one person's assignment to a team activity task into a DTO, including the activity,
 * person, task, audit fields and car seating. ParseXElement does the field mapping. The static
 * GetList overloads and GetSingle build fresh instances through it. The private helpers parse a
 * raw service response and report through RaiseOnComplete or RaiseOnFailure. ParseDBReturnResponse
 * serves insert, update and delete responses, storing a DBReturnDTO instead of a task person.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class HOTeamActivityTaskPersonDTO : BaseDTO
    {
        #region Properties
        public int Id { get; private set; }
        public HOTeamActivityDTO Activity { get; private set; }
        public string Comment { get; private set; }
        /// <summary>
        /// Read with GetNullableInt, so it can hold no value as well as zero.
        /// </summary>
        public int? CarSeats { get; private set; }
        public PersonDTO Person { get; private set; }
        public HOTeamPersonDTO TeamPerson { get; private set; }
        public bool IsSubscribed { get; private set; }
        public bool IsSelected { get; private set; }
        public DateTime Created { get; private set; }
        public UserViewDTO CreatedBy { get; private set; }
        public DateTime Updated { get; private set; }
        public UserViewDTO UpdatedBy { get; private set; }
        public HOTeamTaskDTO Task { get; private set; }

        public List<PersonDTO> CarPassengerList { get; private set; }
        public List<HOTeamActivityTaskPersonDTO> ListOutput { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Only this constructor copies Config.Test.HO into IsTest; instances built from an
        /// XElement do not get it.
        /// </summary>
        public HOTeamActivityTaskPersonDTO() 
        {
            this.IsTest = Config.Test.HO;
        }
        #endregion

        /// <summary>
        /// The ParseXElement result is discarded, so a failed parse still yields an instance with
        /// the properties assigned before the failure.
        /// </summary>
        public HOTeamActivityTaskPersonDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        #region Methods
        /// <summary>
        /// Method informing public ParseSingleXml(xml) of the intended model type in the response: "TeamActivityTaskPerson"
        /// </summary>
        /// <param name="xml"></param>
        void ParseSingleXml(string serviceResponse)
        {
            try
            {
                //base class has check for top node of exception in response already
                base.ParseXml(serviceResponse);

                this.xdoc = XDocument.Parse(serviceResponse);

                // The root itself is treated as the task person element, so a single response must
                // carry its fields directly under the root.
                if (this.ParseXElement(this.xdoc.Root.StripNameSpaces()))
                    this.RaiseOnComplete();
                else
                    this.RaiseOnFailure("Parsing error");
            }
            catch (Exception ex)
            {
                this.RaiseOnFailure(ex, "Parsing error");
            }
        }

        /// <summary>
        /// Method informing public ParseListXml(xml) of the intended model type in the list: "TeamActivityTaskPerson"
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private bool ParseListXml(string xml)
        {
            //base class has check for top node of exception in response already
            base.ParseXml(xml);

            try
            {
                xdoc = XDocument.Parse(xml);
                // The root is an XElement, so the XElement overload of GetList is used and the
                // text is parsed only once.
                ListOutput = GetList(xdoc.Root.StripNameSpaces());

                if (ListOutput != null)
                    RaiseOnComplete();
                else
                    RaiseOnFailure("Parsing error");

                // Returns true even when GetList gave null. It returns false only when an
                // exception was thrown here, and that case raises no event.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Method informing public ParseDBReturnResponse(xml) of the intended DBReturn type for insert update and delete operations
        /// </summary>
        /// <param name="xml"></param>
        void ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                //base class has check for top node of exception in response already
                base.ParseXml(serviceResponse);
                
                xdoc = XDocument.Parse(serviceResponse);
                var n = xdoc.Root.StripNameSpaces();
                // The root is handed to DBReturnDTO whole, and OnComplete is raised whenever
                // construction does not throw, without looking at the returned content.
                DBReturnOutput = new DBReturnDTO(n);

                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                this.RaiseOnFailure(ex, "Parsing error");
            }
        }


        public DBReturnDTO DBReturnOutput { get; private set; }

        /// <summary>
        /// When parsing needs to occur multiple times
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
			try
			{
				// Assignment runs in this order, so an exception midway leaves earlier properties
				// set while the method returns false.
				Id = xe.Element("Id").GetInt();
				Activity = new HOTeamActivityDTO(xe.Element("Activity"));
				Person = new PersonDTO(xe.Element("Person"));
				TeamPerson = new HOTeamPersonDTO(xe.Element("TeamPerson"));
				Comment = xe.Element("Comment").GetString();
				// The XML is read by the element name IsSubScribed, with a capital S.
				IsSubscribed = xe.Element("IsSubScribed").GetBoolean();
				IsSelected = xe.Element("IsSelected").GetBoolean();
				Created = xe.Element("Created").GetDateTime();
				CreatedBy = new UserViewDTO(xe.Element("CreatedBy"));
				Updated = xe.Element("Updated").GetDateTime();
				UpdatedBy = new UserViewDTO(xe.Element("UpdatedBy"));
				Task = new HOTeamTaskDTO(xe.Element("Task"));
				CarSeats = xe.Element("CarSeats").GetNullableInt();
				// Passengers come from the CarPassengerList element through PersonDTO's own list
				// parser.
				CarPassengerList = PersonDTO.GetList(xe.Element("CarPassengerList"));

				return true;
			}
			catch (Exception ex)
			{
				return false;
			}
		}
		#endregion

		#region Static list
		public static List<HOTeamActivityTaskPersonDTO> GetList(string xml)
		{
			try
			{
				// Parses the text, then proceeds exactly like the XElement overload, without
				// events or ListOutput.
				XElement xc = XDocument.Parse(xml).Root.StripNameSpaces();

				List<HOTeamActivityTaskPersonDTO> members = new List<HOTeamActivityTaskPersonDTO>();
				// Descendants matches at any depth, so a TeamActivityTaskPerson element nested
				// inside another is also returned as its own entry.
				var descendants = xc.Descendants("TeamActivityTaskPerson");

				foreach (XElement xe in descendants)
				{
					var m = new HOTeamActivityTaskPersonDTO();

					if (m.ParseXElement(xe))
						members.Add(m);
				}

				return members;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null both when ParseXElement reports failure and when anything throws, so
		/// callers need only one null check.
		/// </summary>
		public static HOTeamActivityTaskPersonDTO GetSingle(XElement xc)
		{
			try
			{
				HOTeamActivityTaskPersonDTO m = new HOTeamActivityTaskPersonDTO();
				return m.ParseXElement(xc) ? m : null;
			}
			catch
			{
				return null;
			}
		}

		public static List<HOTeamActivityTaskPersonDTO> GetList(XElement xe)
		{
			try
			{
				List<HOTeamActivityTaskPersonDTO> members = new List<HOTeamActivityTaskPersonDTO>();
				// Entries that fail to parse are skipped; null comes back only if the enumeration
				// itself throws.
				var descendants = xe.Descendants("TeamActivityTaskPerson");

				foreach (XElement x in descendants)
				{
					var m = new HOTeamActivityTaskPersonDTO();

					if (m.ParseXElement(x))
						members.Add(m);
				}

				return members;
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion
	}
}
