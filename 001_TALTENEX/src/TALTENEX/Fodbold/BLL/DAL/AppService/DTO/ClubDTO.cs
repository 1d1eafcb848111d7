/*
 * Fetches clubs from a remote service and parses the XML replies into ClubDTO objects. Search and
 * GetCoopClubList set serviceMethod and the request parameters on the BaseDTO, then call
 * RunGetRequest. Its success callback hands the reply to ParseListXml, which fills ListOutput and
 * raises the completion or failure event; its failure callback forwards straight to
 * RaiseOnFailure. ParseXElement reads one Club element into the current instance and is shared by
 * the instance parsers and the static GetSingle and GetList helpers. The method name and
 * parameters are set before RunGetRequest, and ListOutput is assigned before completion is raised.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class ClubDTO : BaseDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Guid ClubGUID { get; set; }
        public bool IsPrimary { get; set; }
        public UnionDTO Union { get; set; }
        public bool RequestDenied { get; set; }
        public string RequestDeniedText { get; set; }

        /// <summary>
        /// Set by ParseListXml; null until a list reply has been parsed, and null again when
        /// GetList fails.
        /// </summary>
        public List<ClubDTO> ListOutput { get; private set; }

        public ClubDTO()
        {
            // Every instance, including each one GetList creates, takes its test flag from
            // Config.Test.Club.
            IsTest = Config.Test.Club;
        }

        public void Search(string text)
        {
            serviceMethod = "GetClubSearch";
            // The text is trimmed, so leading and trailing spaces never reach the service; a null
            // text throws here before any request is made.
            AddRequestParameter(text.Trim());

            RunGetRequest(delegate (string serviceResponse)
            {
                ParseListXml(serviceResponse);
            }
            , delegate (Exception ex, string description)
            {
                RaiseOnFailure(ex, description);
            }
            );
        }

        public void GetCoopClubList(int teamId, int poolId)
        {
            serviceMethod = "GetCoopClubTeamList";
            // The parameters are added in the order teamId, then poolId.
            AddRequestParameter(teamId.ToString());
            AddRequestParameter(poolId.ToString());

            RunGetRequest(delegate (string serviceResponse)
            {
                ParseListXml(serviceResponse);
            }
            , delegate (Exception ex, string description)
            {
                RaiseOnFailure(ex, description);
            }
            );
        }

        private void ParseSingleXml(string serviceResponse)
        {
            try
            {
                //Call base
                ParseXml(serviceResponse);

                //Parse
                xdoc = XDocument.Parse(serviceResponse);

                // ParseXElement returns false instead of throwing when a field cannot be read, so
                // that case ends in the else branch rather than the catch.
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
        /// The bool only tells whether an exception was caught: a null ListOutput still raises
        /// failure but returns true.
        /// </summary>
        private bool ParseListXml(string xml)
        {
            //Call base
            base.ParseXml(xml);

            //Parse
            try
            {
                xdoc = XDocument.Parse(xml);

                // GetList returns null on its own errors instead of throwing, and the null check
                // below turns that into a failure event.
                ListOutput = GetList(xdoc.Root.StripNameSpaces());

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
                RaiseOnFailure("Parsing error");
                return false;
            }
        }

        /// <summary>
        /// Fields are assigned in order. If one throws, the earlier ones keep their new values and
        /// the later ones keep their old ones. Element names come from nameof, so renaming a
        /// property changes which element is read.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.ID = xe.Element(nameof(ID)).GetInt();
                this.Name = xe.Element(nameof(Name)).GetString();
                this.ClubGUID = xe.Element(nameof(ClubGUID)).GetGuid();
                this.IsPrimary = xe.Element(nameof(IsPrimary)).GetBoolean();

                this.Union = UnionDTO.GetSingle(xe.Element(nameof(Union)));

                this.RequestDenied = xe.Element(nameof(RequestDenied)).GetBoolean();
                this.RequestDeniedText = xe.Element(nameof(RequestDeniedText)).GetString();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public static ClubDTO GetSingle(XElement xe)
        {
            try
            {
                ClubDTO cdto = new ClubDTO();

                // The bool from ParseXElement is ignored, so a partly read club is returned
                // instead of null.
                cdto.ParseXElement(xe);

                return cdto;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static ClubDTO GetSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);

                return GetSingle(xdoc.Root.StripNameSpaces());
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static List<ClubDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubDTO> cdtos = new List<ClubDTO>();

                // Only Club elements that ParseXElement reads in full are added.
                foreach (XElement xelm in xe.Descendants("Club"))
                {
                    ClubDTO cdto = new ClubDTO();
                    if (cdto.ParseXElement(xelm))
                    {
                        cdtos.Add(cdto);
                    }
                }

                return cdtos;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static List<ClubDTO> GetList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);

                return GetList(xdoc.Root.StripNameSpaces());
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
