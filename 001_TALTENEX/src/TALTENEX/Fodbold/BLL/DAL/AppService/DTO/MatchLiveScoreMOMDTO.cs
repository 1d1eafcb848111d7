/*
 * Builds MatchLiveScoreMOMDTO objects from XML returned by the service; each holds an Id, a
 * PersonDTO and a team id. ParseSingle and ParseList parse the text and strip namespaces from the
 * root. They wrap either the result or the exception raised while parsing in a ServiceResult.
 * GetSingle reads one element and turns any error into null. GetList collects every
 * MatchLiveScoreMOM element at any depth below the given element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Utilities;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchLiveScoreMOMDTO : BaseDTO
    {
        public int Id { get; set; }
        public PersonDTO Person { get; set; }
        public int TeamId { get; set; }

        public MatchLiveScoreMOMDTO() { }

        /// <summary>
        /// Unlike GetSingle, this constructor has no try/catch. An error while reading Id, Person
        /// or TeamId propagates to the caller.
        /// </summary>
        public MatchLiveScoreMOMDTO(XElement xe)
        {
            this.Id = xe.Element("Id").GetInt(0);
            this.Person = new PersonDTO(xe.Element("Person"));
            this.TeamId = xe.Element("TeamId").GetInt(0);
        }

        public static ServiceResult<MatchLiveScoreMOMDTO> ParseSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xe = xdoc.Root.StripNameSpaces();

                // The root element itself is read as the item, so the response must carry Id,
                // Person and TeamId directly under its root.
                return new ServiceResult<MatchLiveScoreMOMDTO>(GetSingle(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchLiveScoreMOMDTO>(false, ex);
            }
        }

        public static ServiceResult<MatchLiveScoreMOMDTO> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xe = xdoc.Root.StripNameSpaces();

                // A failure inside GetList returns null rather than throwing. It therefore reaches
                // this ServiceResult as a null list instead of reaching the catch below.
                return new ServiceResult<MatchLiveScoreMOMDTO>(GetList(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchLiveScoreMOMDTO>(false, ex);
            }
        }

        /// <summary>
        /// Any exception while reading the element, including one from the PersonDTO constructor,
        /// results in null rather than a partly filled object.
        /// </summary>
        public static MatchLiveScoreMOMDTO GetSingle(XContainer xc)
        {
            try
            {
                return new MatchLiveScoreMOMDTO
                {
                    Id = xc.Element("Id").GetInt(0),
                    Person = new PersonDTO(xc.Element("Person")),
                    TeamId = xc.Element("TeamId").GetInt(0)
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<MatchLiveScoreMOMDTO> GetList(XElement xe)
        {
            try
            {
                List<MatchLiveScoreMOMDTO> al = new List<MatchLiveScoreMOMDTO>();
                // Descendants matches elements at any depth, in document order, so nested
                // MatchLiveScoreMOM elements are collected too.
                foreach (XElement item in xe.Descendants("MatchLiveScoreMOM"))
                {
                    // A child that GetSingle fails to read is added as a null entry. The list
                    // length therefore equals the number of matching elements.
                    al.Add(GetSingle(item));
                }
                return al;
            }
            catch
            {
                return null;
            }
        }

    }
}
