/*
 * Maps the comments on a team activity to DTOs and adds display values derived from them.
 * GetHOCommentList sends a GET request, and its response flows through ParseListXml into the
 * static GetList. GetList fills one instance per TeamComment element via ParseXElement and leaves
 * the result in ListOutput before OnComplete or OnFailure is raised. ParseXElement also derives
 * IsCoach and a SignUpStatus from the parsed ids, and OnBehalfOfText compares the creating user
 * with the user person. ParseList offers the same parse as a returned ServiceResult, without
 * events.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class HOTeamCommentDTO : BaseDTO
    {
        #region Properties
        public int Id { get; private set; }
        public HOTeamActivityDTO TeamActivity { get; private set; }
        public PersonDTO Person { get; private set; }
        public DateTime Created { get; private set; }
        public UserViewDTO CreatedBy { get; private set; }
        /// <summary>
        /// Holds an int read from the TeamPerson element, not an object; IsCoach is derived from it
        /// being positive.
        /// </summary>
        public int TeamPerson { get; private set; }
        public string Comment { get; private set; }
        public bool IsPrivateComment { get; private set; }
        public int CommentType { get; private set; }
        public int SignUpStatusId { get; private set; }
        public UserViewDTO UserPerson { get; private set; }
        public int ParentId { get; private set; }
        public bool IsDeletable { get; private set; }

        public List<HOTeamCommentDTO> ListOutput { get; private set; }

        public DBReturnDTO DBReturnOutput { get; private set; }

        public float CommentTextHeight { get; set; }
        public bool IsCoach { get; set; }

        public HOTeamActivitySignUpStatusDTO SignUpStatus { get; set; }

        public string OnBehalfOfText
        {
            get
            {
                try
                {
                    // Compares the person IDs of CreatedBy and UserPerson. IDs 10 and 10 give an
                    // empty string, while 10 and 11 give the fixed phrase followed by
                    // UserPerson.WebName.
                    return CreatedBy?.Person?.ID != UserPerson?.Person?.ID ? "på vegne af " + UserPerson.WebName : "";
                }
                catch
                {
                    // Reached, for example, when CreatedBy has a person but UserPerson is null:
                    // the IDs differ, the WebName access throws, and an empty string is returned.
                    return "";
                }
            }
        }
        #endregion
        #region Constructors
        public HOTeamCommentDTO() 
        {
            this.IsTest = Config.Test.HO;
        }
        /// <summary>
        /// ParseXElement's result is discarded, and IsTest is not set here, unlike in the
        /// parameterless constructor.
        /// </summary>
        public HOTeamCommentDTO(XElement xe)
        {
            this.ParseXElement(xe);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Request parameters are added in the order activityId, personId, includePrivate.
        /// includePrivate is sent as the text that bool.ToString gives, "True" or "False".
        /// </summary>
        public void GetHOCommentList(int activityId, long personId, bool includePrivate)
        {
            this.serviceMethod = "GetHOCommentList";

            AddRequestParameter(activityId.ToString());
            AddRequestParameter(personId.ToString());
            AddRequestParameter(includePrivate.ToString());

            this.RunGetRequest(serviceResponse =>
            {
                ParseListXml(serviceResponse);
            }, (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }

        /// <summary>
        /// Method informing public ParseSingleXml(xml) of the intended model type in the response "TeamComment"
        /// </summary>
        /// <param name="xml"></param>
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
        /// Method informing public ParseListXml(xml) of the intended model type in the response "TeamComment"
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private bool ParseListXml(string xml)
        {
            //base class has check for top node of exception in response already
            base.ParseXml(xml);

            // The base parse above sits outside this try, so its exceptions reach the caller.
            // Failures inside the try are reported with the exception and return false.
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
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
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
                // The whole root becomes the DBReturnDTO, and OnComplete follows whenever its
                // construction does not throw.
                DBReturnOutput = new DBReturnDTO(n);

                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                this.RaiseOnFailure(ex, "Parsing error");
            }
        }


        /// <summary>
        /// When parsing needs to occur multiple times
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                // Properties are assigned in this order, so an exception leaves earlier ones set
                // and returns false before IsCoach and SignUpStatus below are updated.
                Id = xe.Element("Id").GetInt();
                TeamActivity = new HOTeamActivityDTO(xe.Element("TeamActivity"));
                Person = new PersonDTO(xe.Element("Person"));
                Created = xe.Element("Created").GetDateTime();
                CreatedBy = new UserViewDTO(xe.Element("CreatedBy"));
                TeamPerson = xe.Element("TeamPerson").GetInt();
                Comment = xe.Element("Comment").GetString();
                IsPrivateComment = xe.Element("IsPrivateComment").GetBoolean();
                CommentType = xe.Element("CommentType").GetInt();
                SignUpStatusId = xe.Element("SignUpStatusId").GetInt();
                UserPerson = new UserViewDTO(xe.Element("UserPerson"));
                ParentId = xe.Element("ParentId").GetInt();
                IsDeletable = xe.Element("IsDeletable").GetBoolean();

                // Example: a TeamPerson value of 34 makes IsCoach true, and 0 makes it false.
                IsCoach = TeamPerson > 0;
                // The int constructor sets only Id and Kind, so this status carries no Name; a
                // SignUpStatusId of 5 gives Kind SignedUp.
                SignUpStatus = new HOTeamActivitySignUpStatusDTO(SignUpStatusId);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion
        
        #region Static list
        public static List<HOTeamCommentDTO> GetList(XElement xe)
        {
            try
            {
                List<HOTeamCommentDTO> members = new List<HOTeamCommentDTO>();
                // Descendants matches at any depth, so a TeamComment element nested inside another
                // is returned as a separate entry.
                var descendants = xe.Descendants("TeamComment");

                foreach (XElement x in descendants)
                {
                    var m = new HOTeamCommentDTO();

                    if (m.ParseXElement(x))
                        members.Add(m);
                }

                return members;
            }
            catch (Exception ex)
            {
                // A null result signals an exception; input without TeamComment elements yields an
                // empty list.
                return null;
            }
        }

        /// <summary>
        /// Parses without touching instance state or raising events, and returns the outcome as a
        /// ServiceResult.
        /// </summary>
        public static ServiceResult<HOTeamCommentDTO> ParseList(string xml)
        {
            try
            {
                XElement n = XDocument.Parse(xml).Root.StripNameSpaces();

                // A null list from GetList is passed into the ServiceResult as it is.
                return new ServiceResult<HOTeamCommentDTO>(HOTeamCommentDTO.GetList(n));
            }
            catch (Exception ex)
            {
                // Exceptions from GetList never reach here, since it catches its own and returns
                // null.
                return new ServiceResult<HOTeamCommentDTO>(false, ex);
            }
        }
        #endregion
    }
}
