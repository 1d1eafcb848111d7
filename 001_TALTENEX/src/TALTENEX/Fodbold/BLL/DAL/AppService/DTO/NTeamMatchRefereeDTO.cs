/*
 * Models one referee of a match with name, country and referee type, read from the service's XML.
 * NTeamMatchDTO fills its Referees list through GetList over MatchReferee elements. ParseXml and
 * ParseListXml turn direct responses into completion or failure events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class NTeamMatchRefereeDTO : BaseDTO
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CountryName { get; set; }
        public string RefereeTypeName { get; set; }
        public ServiceResult<NTeamMatchRefereeDTO> Result { get; set; }

        public NTeamMatchRefereeDTO()
            : base()
        {
            IsTest = Config.Test.NTeam;
        }

        public NTeamMatchRefereeDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        /// <summary>
        /// Malformed XML reaches RaiseOnFailure with the exception, while a false from
        /// ParseXElement raises failure with only the text. Result is not assigned here, even on
        /// success.
        /// </summary>
        protected override void ParseXml(string serviceResponse)
        {
            base.ParseXml(serviceResponse);
            try
            {
                xdoc = XDocument.Parse(serviceResponse);
                XElement root = xdoc.Root.StripNameSpaces();
                if (ParseXElement(root))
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
        /// Exceptions return false without raising any event; only a null list from GetList
        /// triggers RaiseOnFailure.
        /// </summary>
        private bool ParseListXml(string xml)
        {
            base.ParseXml(xml);
            try
            {
                xdoc = XDocument.Parse(xml);
                XElement root = xdoc.Root.StripNameSpaces();
                this.Result = new ServiceResult<NTeamMatchRefereeDTO>(GetList(root));
                if (this.Result.List != null)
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

        /// <summary>
        /// All four fields are strings, so false comes only from an exception while reading them,
        /// for example when xe is null.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.FirstName = xe.Element("FirstName").GetString();
                this.LastName = xe.Element("LastName").GetString();
                this.CountryName = xe.Element("CountryName").GetString();
                this.RefereeTypeName = xe.Element("RefereeTypeName").GetString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Every MatchReferee element below xe, at any depth, becomes an entry if it parses. A null
        /// xe makes Descendants throw, and the method then returns null instead of an empty list.
        /// </summary>
        public static List<NTeamMatchRefereeDTO> GetList(XElement xe)
        {
            try
            {
                List<NTeamMatchRefereeDTO> list = new List<NTeamMatchRefereeDTO>();
                foreach (XElement element in xe.Descendants("MatchReferee"))
                {
                    NTeamMatchRefereeDTO instance = new NTeamMatchRefereeDTO();
                    if (instance.ParseXElement(element))
                    {
                        list.Add(instance);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
