/*
 * Fetches sponsor data from the GetSponsor service and maps it into instances that can hold a
 * nested list of further sponsors. Get sends a GET request whose reply goes to ParseXml. ParseXml
 * maps the root element through ParseXElement and raises completion or failure. ParseXElement
 * calls the static GetList on a Sponsors child, and GetList calls ParseXElement for each Sponsor
 * it finds, so the two methods recurse through nested sponsor elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class SponsorDTO : BaseDTO
    {
        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public string ReferenceNumber { get; set; }
        public string SplashImageUrl { get; set; }
        public string PageButtonText { get; set; }
        public string PageButtonImageUrl { get; set; }
        public string PageImageUrl { get; set; }
        public string PageUrl { get; set; }
        public List<SponsorDTO> Sponsors { get; set; }

        #endregion

        #region Constructors

        public SponsorDTO()
        {
            IsTest = false;
        }

        /// <summary>
        /// Parses without setting IsTest and ignores the bool result, so a failed parse leaves the
        /// fields partly filled.
        /// </summary>
        public SponsorDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The reply is treated as a single sponsor, not a list, so the results land on this
        /// object's own properties.
        /// </summary>
        public void Get()
        {
            serviceMethod = "GetSponsor";

            this.RunGetRequest(
                serviceResponse =>
                {
                    this.ParseXml(serviceResponse);
                },
                (ex, description) =>
                {
                    this.RaiseOnFailure(ex, description);
                });
        }

        protected override void ParseXml(string serviceResponse)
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
        /// Scalar fields come from direct children of xe. An exception returns false but keeps the
        /// fields assigned before it.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("ID").GetInt(0);
                Name = xe.Element("Name").GetString("");
                ReferenceNumber = xe.Element("ReferenceNumber").GetString("");
                SplashImageUrl = xe.Element("SplashImageUrl").GetString("");
                PageButtonText = xe.Element("PageButtonText").GetString("");
                PageButtonImageUrl = xe.Element("PageButtonImageUrl").GetString("");
                PageImageUrl = xe.Element("PageImageUrl").GetString("");
                PageUrl = xe.Element("PageUrl").GetString("");

                // A missing Sponsors element is skipped and leaves Sponsors null; when
                // it is present but empty, Sponsors stays null.
                if (xe.Element("Sponsors") != null && xe.Element("Sponsors").Value.HasCharacters())
                {
                    // The nested list is built from Sponsor descendants at any depth, so deeper
                    // levels are flattened into it as well. For example, Sponsors > A > Sponsors >
                    // B gives this sponsor the list [A, B], while A's own Sponsors list holds only
                    // [B].
                    Sponsors = SponsorDTO.GetList(xe.Element("Sponsors"));
                }

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static List<SponsorDTO> GetList(XElement xe)
        {
            try
            {
                var sponsorsList = new List<SponsorDTO>();

                // XElement.Value joins all text inside xe. An element whose children carry no text
                // at all, such as <Sponsors><Sponsor><ID/></Sponsor></Sponsors>, therefore yields
                // an empty list and no parsed items. A null xe throws here and the method returns
                // null.
                if (string.IsNullOrEmpty(xe.Value))
                {
                    return sponsorsList;
                }
                   
                foreach (XElement e in xe.Descendants("Sponsor"))
                {
                    SponsorDTO item = new SponsorDTO();
                    if (item.ParseXElement(e))
                        sponsorsList.Add(item);
                }
                return sponsorsList;
            }
            catch (Exception)
            {
            }
            return null;
        }

        #endregion

    }
}
