/*
 * Represents a sign-up status of a team activity as an Id, a Name and a StatusKind derived from
 * that Id. Instances come from XML through ParseXElement, either singly or through the static
 * GetList, which collects every TeamActivitySignUpStatus element. They can also be built directly
 * from an Id through the int constructor. The private parse helpers wrap the base XML handling and
 * report through RaiseOnComplete or RaiseOnFailure.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class HOTeamActivitySignUpStatusDTO : BaseDTO
    {
        /// <summary>
        /// Members without explicit values count up from Undefined, so Unsubscribed is 1 through
        /// Selected at 4. Signed is an alias of SignedUp, so a Kind of 5 compares equal to either
        /// name.
        /// </summary>
        [Obsolete("Consider switching to SignUpStatusKind located in namespace `TALTENEX.Fodbold.BLL`")]
        public enum StatusKind
        {
            Undefined = 0,
            Unsubscribed,
            Subscribed, 
            Available, 
            Selected, 
            /// <summary>
            /// A club activity's sign-up: signed up (also named Signed) or not.
            /// </summary>
            SignedUp = 5,
            NotSignedUp = 6,
            Signed = SignedUp,
            RegisteredCoaches = 7
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public StatusKind Kind { get; set; }

        public List<HOTeamActivitySignUpStatusDTO> ListOutput { get; private set; }

        #region Constructors
        public HOTeamActivitySignUpStatusDTO() 
        {
            this.IsTest = Config.Test.HO;
        }
        public HOTeamActivitySignUpStatusDTO(XElement xe)
        {
            this.ParseXElement(xe);
        }

        public HOTeamActivitySignUpStatusDTO(int id)
        {
            Id = id;
            // The cast accepts any int: Id 6 gives NotSignedUp, while Id 9 gives a Kind with no
            // named member that still holds 9.
            Kind = (StatusKind)Id;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Unlike the list helper, this one runs the base parse inside the try, so exceptions from
        /// it are reported through RaiseOnFailure.
        /// </summary>
        void ParseSingleXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                this.xdoc = XDocument.Parse(serviceResponse);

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
        /// Method informing public ParseListXml(xml) of the intended model type in the list: "TeamActivitySignUpStatus"
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private bool ParseListXml(string xml)
        {
            base.ParseXml(xml);

            try
            {
                xdoc = XDocument.Parse(xml);
                ListOutput = GetList(xdoc.Root.StripNameSpaces());

                if (ListOutput != null)
                    RaiseOnComplete();
                else
                    RaiseOnFailure("Parsing error");

                return true;
            }
            catch (Exception)
            {
                // An exception here returns false without raising any event.
                return false;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// When parsing needs to occur multiple times
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                // Reads the element named ID in capitals, while the sibling DTOs here read Id.
                Id = xe.Element("ID").GetInt();
                Name = xe.Element("Name").GetString();
                // Kind is recomputed from the parsed Id, matching what the int constructor does.
                Kind = (StatusKind)Id;

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion

        #region Static list
        public static List<HOTeamActivitySignUpStatusDTO> GetList(XElement xe)
        {
            try
            {
                List<HOTeamActivitySignUpStatusDTO> types = new List<HOTeamActivitySignUpStatusDTO>();
                // Descendants searches every depth, and an element that fails ParseXElement is
                // left out rather than ending the loop.
                var descendants = xe.Descendants("TeamActivitySignUpStatus");

                foreach (XElement x in descendants)
                {
                    var t = new HOTeamActivitySignUpStatusDTO();

                    if (t.ParseXElement(x))
                        types.Add(t);
                }

                return types;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
