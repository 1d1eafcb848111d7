/*
 * Fetches the user types that match a text and parses the XML reply into ID and Name pairs.
 * GetList adds the trimmed text as its parameter and calls Fetch; the reply is handled by the
 * ParseXml override, which fills ListOutput through the static GetList and then raises completion
 * or failure. ParseList parses XML text directly and returns null on any error.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO {

    public class UserTypeDTO : BaseDTO {

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public List<UserTypeDTO> ListOutput { get; private set; }
        #endregion Properties

        #region Object

        public UserTypeDTO() {
            IsTest = Config.Test.UserType;
        }

        #endregion Object

        #region Service

        /// <summary>
        /// Trim runs before the request, so null text throws here and never reaches the service.
        /// </summary>
        public void GetList(string text) {
            serviceMethod = "GetUserTypeList";
            AddRequestParameter(text.Trim());
            Fetch();
        }

        #endregion Service

        #region Caller

        /// <summary>
        /// A null list from GetList or any exception while parsing raises failure. If the text
        /// itself fails to parse, ListOutput keeps its earlier value.
        /// </summary>
        protected override void ParseXml(string serviceResponse) {
            try {
                xdoc = XDocument.Parse(serviceResponse);
                ListOutput = GetList(xdoc.Root.StripNameSpaces());
                if (ListOutput != null) {
                    RaiseOnComplete();
                }
                else {
                    RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception) {
                RaiseOnFailure("Parsing error");
            }
        }

        #endregion Caller

        #region XML Parsing

        public bool ParseXElement(XElement xe) {
            #region Parse

            try {
                ID = xe.Element("ID").GetInt();
                Name = xe.Element("Name").GetString();
                return true;
            }
            catch (Exception) {
                return false;
            }

            #endregion Parse
        }

        /// <summary>
        /// Collects UserType elements at any depth. Entries whose ID or Name read throws are
        /// skipped, and null is returned only when the scan itself throws.
        /// </summary>
        public static List<UserTypeDTO> GetList(XElement xe) {
            #region Parse

            try {
                var userTeams = new List<UserTypeDTO>();
                foreach (var userTeamXml in xe.Descendants(XName.Get("UserType"))) {
                    var userTeam = new UserTypeDTO();
                    if (userTeam.ParseXElement(userTeamXml)) { userTeams.Add(userTeam); }
                }
                return userTeams;
            }
            catch (Exception) {
                return null;
            }

            #endregion Parse
        }

        public static List<UserTypeDTO> ParseList(string xml) {
            try {
                return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch {
                return null;
            }
        }

        #endregion XML Parsing
    }
}
