/*
 * Maps XML service responses onto TeamActivityTemplateTextDTO records with an id, name, subject,
 * text and a standard flag. ParseSingle and ParseList parse the string and strip namespaces from
 * the root before GetSingle or GetList read it, and either outcome is wrapped in a ServiceResult.
 * An exception while parsing the XML yields a result built with false and the exception.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class TeamActivityTemplateTextDTO
    {
        public int Id { get; set; }
   
        public string Name { get; set; }
   
        public string Text { get; set; }
   
        public string Subject { get; set; }
   
        public bool IsStandard { get; set; }
        public static ServiceResult<TeamActivityTemplateTextDTO> ParseSingle(string xml)
        {
            try
            {
                var xDoc = XDocument.Parse(xml);
                var cleanXml = xDoc.Root.StripNameSpaces();
                return new ServiceResult<TeamActivityTemplateTextDTO>(GetSingle(cleanXml));
            }
            catch (Exception e)
            {
                return new ServiceResult<TeamActivityTemplateTextDTO>(false, e);
            }
        }
        /// <summary>
        /// Expects a document whose root contains TeamActivityTemplateText elements somewhere below
        /// it.
        /// </summary>
        public static ServiceResult<TeamActivityTemplateTextDTO> ParseList(string xml)
        {
            try
            {
                var xDoc = XDocument.Parse(xml);
                var cleanXml = xDoc.Root.StripNameSpaces();
                return new ServiceResult<TeamActivityTemplateTextDTO>(GetList(cleanXml));
            }
            catch (Exception e)
            {
                return new ServiceResult<TeamActivityTemplateTextDTO>(false, e);
            }
        }

        /// <summary>
        /// All five fields come from direct children of xc; if reading any of them throws, the
        /// partly built object is dropped and null is returned.
        /// </summary>
        public static TeamActivityTemplateTextDTO GetSingle(XContainer xc)
        {
            try
            {
                var teamActivityTemplateTextDTO = new TeamActivityTemplateTextDTO
                {
                    Id = xc.Element("Id").GetInt(),
                    Name = xc.Element("Name").GetString(),
                    Text = xc.Element("Text").GetString(),
                    Subject = xc.Element("Subject").GetString(),
                    IsStandard = xc.Element("IsStandard").GetBoolean()

                };
                return teamActivityTemplateTextDTO;
            }
            catch
            {
                return null;
            }
        }

        public static List<TeamActivityTemplateTextDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<TeamActivityTemplateTextDTO>();
                // Every TeamActivityTemplateText element at any depth becomes one entry, in
                // document order; entries that GetSingle could not read stay in the list as null,
                // so callers must allow for null items.
                var xeTeamActivityTemplateText = xe.Descendants("TeamActivityTemplateText");
                foreach (var x in xeTeamActivityTemplateText)
                {

                    list.Add(GetSingle(x));
                }

                return list;
            }
            catch
            {
                return null;
            }
        }
    }
}
