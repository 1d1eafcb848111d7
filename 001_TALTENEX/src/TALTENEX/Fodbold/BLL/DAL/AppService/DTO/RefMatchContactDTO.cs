/*
 * Requests the contacts for one referee match from a remote service and turns the XML reply into a
 * list of RefMatchContactDTO items, each holding a PersonDTO with a role name and icon.
 * GetRefMatchContact posts the match, pool, row, team and stadium ids. ParseListXml then builds
 * ListOutput through GetList and raises completion or failure. The instance that starts the
 * request is the one whose ListOutput is filled, while each list item is a separate instance
 * created by GetList.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class RefMatchContactDTO : BaseDTO
    {
        public PersonDTO Person { get; set; }
        public string RoleName { get; set; }
        public string RoleIcon { get; set; }
        public List<RefMatchContactDTO> ListOutput { get; set; }

        #region Constructors

        public RefMatchContactDTO()
        {
            this.IsTest = Config.Test.Referee;
        }

        public RefMatchContactDTO(XElement xe)
        {
            // Parses one "MatchContact" element; the success result is not kept.
            ParseItemXElement(xe);
        }

        #endregion Constructors

        #region Service Methods
        public void GetRefMatchContact(int matchId, int poolId, int rowId, int homeTeamId, int awayTeamId, int stadiumId)
        {
            // Set on the instance before the payload is built and the request started.
            this.serviceMethod = "GetRefMatchContact";

            var plObj = new PostPayload();
            plObj.AddItem("Match", matchId);
            plObj.AddItem("Pool", poolId);
            plObj.AddItem("Row", rowId);
            plObj.AddItem("HomeTeam", homeTeamId);
            plObj.AddItem("AwayTeam", awayTeamId);
            plObj.AddItem("Stadium", stadiumId);
            // ShowRefContact is always sent as true; callers have no parameter to change it.
            plObj.AddItem("ShowRefContact", true);

            var payLoad = plObj.ToXml(PostPayload.XmlEncoding.UTF_8, true);

            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, payLoad);

            this.RunPostRequest(
                    payLoad,
                    serviceResponse =>
                    {
                        // The parse result is not used here; ParseListXml raises the completion or
                        // failure events itself.
                        this.ParseListXml(serviceResponse);
                    },
                    (ex, des) =>
                    {
                        this.RaiseOnFailure(ex, des);
                    });
        }
        #endregion Service Methods

        #region Parsing
        /// <summary>
        /// Parse the XML returned from service.
        /// Overrides default ParseXml() in BaseDTO.
        /// </summary>
        private bool ParseListXml(string xml)
        {
            // This base call sits outside the try, so an exception thrown by it is not turned into
            // a failure event here.
            base.ParseXml(xml);

            try
            {
                this.xdoc = XDocument.Parse(xml);
                // GetList returns an empty list when the reply has no "MatchContact" elements, and
                // that still counts as success below. Only its null result, caused by an
                // exception, leads to the failure branch.
                this.ListOutput = GetList(this.xdoc.Root.StripNameSpaces());

                if (this.ListOutput != null)
                {
                    this.RaiseOnComplete();
                }
                else
                {
                    this.RaiseOnFailure("Parsing error");
                }

                // The method returns true even after a failure has been raised. Only an exception
                // from XDocument.Parse or StripNameSpaces returns false, and then failure is
                // raised.
                return true;
            }
            catch (Exception ex)
            {
                this.RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }


        /// <summary>
        /// Parse the XElement returned from Xml parsing.
        /// </summary>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                // The nested person is parsed by PersonDTO from the "Person" child; an exception
                // there makes this method return false, and GetList then drops the contact.
                this.Person = new PersonDTO(xe.Element("Person"));
                this.RoleName = xe.Element("RoleName").GetString();
                this.RoleIcon = xe.Element("RoleIcon").GetString();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public static List<RefMatchContactDTO> GetList(XElement xe)
        {
            try
            {

                List<RefMatchContactDTO> li = new List<RefMatchContactDTO>();
                // Contacts are collected from any depth in document order, and any contact that
                // fails ParseItemXElement is left out.
                IEnumerable<XElement> odescendants = xe.Descendants("MatchContact");

                foreach (XElement o in odescendants)
                {
                    var item = new RefMatchContactDTO();

                    if (item.ParseItemXElement(o))
                    {

                        li.Add(item);

                    }
                }

                return li;
            }
            catch (Exception)
            {
                return null;
            }
        }


        #endregion Parsing


    }
}
