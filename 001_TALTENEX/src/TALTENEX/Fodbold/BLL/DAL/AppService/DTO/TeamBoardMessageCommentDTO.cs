/*
 * Parses team board messages and the comments on them from XML service responses. Both classes
 * follow the same path: ParseList parses the text, strips namespaces from the root, hands that
 * root's Document back through an out parameter and feeds the root to GetList, which runs
 * GetSingle on every matching descendant. GetSingle builds nested PersonDTO and UserDTO objects
 * from child elements and returns null if any field fails. A parse exception becomes a failed
 * ServiceResult, with cleanedXml set to null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Newtonsoft.Json;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class TeamBoardMessageCommentDTO
    {
        public int Id { get; set; }

        public PersonDTO Person { get; set; }

        public string RoleName { get; set; }

        public string Comment { get; set; }

        public DateTime Created { get; set; }

        public UserDTO CreatedBy { get; set; }

        public HOTeamDTO.TeamRole Role { get; set; }

        public string TeamAssignment { get; set; }
        /// <summary>
        /// Not filled by parsing; it stays false unless a caller sets it.
        /// </summary>
        public bool IsLastComment;

        //Height in content for table cell display and record keeping
        public float RowHeight { get; set; }

        /// <summary>
        /// Returns the namespace-stripped document through cleanedXml so a caller can reuse it
        /// without parsing again; both paths assign it, as an out parameter requires.
        /// </summary>
        public static ServiceResult<TeamBoardMessageCommentDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var xDoc = XDocument.Parse(xml);
                var clenedXDoc = xDoc.Root.StripNameSpaces();
                cleanedXml = clenedXDoc.Document;
                return new ServiceResult<TeamBoardMessageCommentDTO>(GetList(clenedXDoc));
            }
            catch (Exception ex)
            {
                cleanedXml = null;
                return new ServiceResult<TeamBoardMessageCommentDTO>(false, ex);
            }
        }

        public static TeamBoardMessageCommentDTO GetSingle(XContainer xe)
        {
            try
            {
                // Role arrives as text and is converted with ToEnum; if that conversion or any
                // other read throws, the whole comment is discarded and null is returned.
                var TeamBoardMessageComment = new TeamBoardMessageCommentDTO
                {
                    Id = xe.Element("Id").GetInt(),
                    Person = new PersonDTO(xe.Element("Person")),
                    Comment = xe.Element("Comment").GetString(),
                    RoleName = xe.Element("RoleName").GetString(),
                    Created = xe.Element("Created").GetDateTime(),
                    CreatedBy = new UserDTO(xe.Element("CreatedBy")),
                    TeamAssignment = xe.Element("TeamAssignment").GetString(),
                    Role = xe.Element("Role").GetString().ToEnum<HOTeamDTO.TeamRole>()
                };
                return TeamBoardMessageComment;
            }
            catch
            {
                return null;
            }
        }
        public static List<TeamBoardMessageCommentDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<TeamBoardMessageCommentDTO>();

                // Descendants matches at any depth, so comments are gathered in document order
                // wherever they sit; a comment that GetSingle could not read is added as null.
                var xeTeams = xe.Descendants("TeamBoardMessageComment");
                foreach (var x in xeTeams)
                {
                    var TeamBoardMessageComment = GetSingle(x);
                    list.Add(TeamBoardMessageComment);
                }
                return list;
            }
            catch
            {
                return null;
            }
        }
    }

    public class TeamBoardMessageDTO
    {
        public int Id { get; set; }

        public PersonDTO Person { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public DateTime Created { get; set; }

        public UserDTO CreatedBy { get; set; }

        public string RoleName { get; set; }

        public string TeamAssignment { get; set; }

        public int CommentsCount { get; set; }

        public bool IsNew { get; set; }

        public string FileUrl { get; set; }

        public Guid ClubGUID { get; set; }

        public int TeamId { get; set; }

        /// <summary>
        /// GetSingle does not read this field, so it keeps its default unless it is set after
        /// parsing.
        /// </summary>
        public HOTeamDTO.TeamRole role;

        //Height of message in content for table cell display and record keeping
        public float MessageHeight { get; set; }

        /// <summary>
        /// Same flow as the comment class's ParseList, but collecting TeamBoardMessage elements.
        /// </summary>
        public static ServiceResult<TeamBoardMessageDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var xDoc = XDocument.Parse(xml);
                var clenedXDoc = xDoc.Root.StripNameSpaces();
                cleanedXml = clenedXDoc.Document;
                return new ServiceResult<TeamBoardMessageDTO>(GetList(clenedXDoc));
            }
            catch (Exception ex)
            {
                cleanedXml = null;
                return new ServiceResult<TeamBoardMessageDTO>(false, ex);
            }
        }

        /// <summary>
        /// Unlike ParseList, this passes the stripped root itself to GetSingle, so the message
        /// fields must be direct children of the root element rather than of a nested
        /// TeamBoardMessage.
        /// </summary>
        public static ServiceResult<TeamBoardMessageDTO> ParseSingle(string xml)
        {
            try
            {
                var xDoc = XDocument.Parse(xml);
                var clenedXDoc = xDoc.Root.StripNameSpaces();
                return new ServiceResult<TeamBoardMessageDTO>(GetSingle(clenedXDoc));
            }
            catch (Exception ex)
            {
                return new ServiceResult<TeamBoardMessageDTO>(false, ex);
            }
        }

        public static TeamBoardMessageDTO GetSingle(XContainer xe)
        {
            try
            {
                // Besides the fields shared with comments, this also reads CommentsCount, IsNew,
                // FileUrl, ClubGUID and TeamId; a failure on any single element discards the whole
                // message.
                var TeamBoardMessage = new TeamBoardMessageDTO
                {
                    Id = xe.Element("Id").GetInt(),
                    Person = new PersonDTO(xe.Element("Person")),
                    Title = xe.Element("Title").GetString(),
                    Description = xe.Element("Description").GetString(),
                    RoleName = xe.Element("RoleName").GetString(),
                    Created = xe.Element("Created").GetDateTime(),
                    CreatedBy = new UserDTO(xe.Element("CreatedBy")),
                    TeamAssignment = xe.Element("TeamAssignment").GetString(),
                    CommentsCount = xe.Element("CommentsCount").GetInt(),
                    IsNew = xe.Element("IsNew").GetBoolean(),
                    FileUrl = xe.Element("FileUrl").GetString(),
                    ClubGUID = xe.Element("ClubGUID").GetGuid(),
                    TeamId = xe.Element("TeamId").GetInt(),
                };
                return TeamBoardMessage;
            }
            catch
            {
                return null;
            }
        }
        public static List<TeamBoardMessageDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<TeamBoardMessageDTO>();

                // Collects each TeamBoardMessage at any depth, in document order; messages that
                // could not be read are kept as null entries.
                var xeTeams = xe.Descendants("TeamBoardMessage");
                foreach (var x in xeTeams)
                {
                    var TeamBoardMessage = GetSingle(x);
                    list.Add(TeamBoardMessage);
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
