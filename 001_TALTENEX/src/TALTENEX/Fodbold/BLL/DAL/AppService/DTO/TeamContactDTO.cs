/*
 * Represents one contact person attached to a team, and also drives the service call that fetches
 * a team's contacts. The instance method GetList names the remote method, adds the team and pool
 * ids and runs a GET request whose response goes to ParseListXml. ParseListXml stores the parsed
 * contacts in Result and signals completion or failure through the base class. The static
 * ParseList and GetList turn XML into contacts without a request, and the computed properties
 * derive phone numbers and a display name from the parsed fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;


using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class TeamContactDTO : BaseDTO
    {
        public string AssignmentId { get; set; }

        public string AssignmentName { get; set; }

        public string PersonEmail { get; set; }

        public string PersonFax { get; set; }

        public string PersonLastName { get; set; }

        public string PersonMobile { get; set; }

        public string PersonName { get; set; }

        public string PersonTelephone1 { get; set; }

        public string PersonTelephone2 { get; set; }

        public string PersonZipCity { get; set; }

        public string UserProfileImage { get; set; }

        public ServiceResult<TeamContactDTO> Result { get; set; }

        public bool HasPhoneNumber
        {
            get
            {
                return PersonMobile.HasVisibleCharacters() || PersonTelephone1.HasVisibleCharacters() || PersonTelephone2.HasVisibleCharacters();
            }
        }

        /// <summary>
        /// Lists the numbers that have visible characters, in the fixed order mobile, telephone 1,
        /// telephone 2; for example, a blank mobile with "1" and "2" in the other two gives
        /// {"1","2"}. Returns an empty array when none has visible characters.
        /// </summary>
        public string[] PhoneNumbers
        {
            get
            {
                List<string> tels = new List<string>();
                if (PersonMobile.HasVisibleCharacters())
                {
                    tels.Add(PersonMobile);
                }
                if (PersonTelephone1.HasVisibleCharacters())
                {
                    tels.Add(PersonTelephone1);
                }
                if (PersonTelephone2.HasVisibleCharacters())
                {
                    tels.Add(PersonTelephone2);
                }

                return tels.ToArray();
            }
        }
        /// <summary>
        /// Uses the same order as PhoneNumbers and returns the first visible number, so the example
        /// above gives "1"; returns an empty string when none is visible.
        /// </summary>
        public string PreferredPhoneNumber
        {
            get
            {
                if (PersonMobile.HasVisibleCharacters())
                {
                    return PersonMobile;
                }
                if (PersonTelephone1.HasVisibleCharacters())
                {
                    return PersonTelephone1;
                }
                if (PersonTelephone2.HasVisibleCharacters())
                {
                    return PersonTelephone2;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Joins first and last name with one space only when both are present: "A" and "B" give "A
        /// B", only "B" gives "B", and neither gives an empty string.
        /// </summary>
        public string FullName
        {
            get
            {
                var sb = new StringBuilder();
                if (PersonName.HasVisibleCharacters())
                {
                    sb.Append(PersonName);
                }
                if (PersonLastName.HasVisibleCharacters())
                {
                    if (sb.Length == 0)
                    {
                        sb.Append(PersonLastName);
                    }
                    else
                    {
                        sb.AppendFormat(" {0}", PersonLastName);
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Only this constructor sets IsTest from Config.Test.Team; the XElement constructor does
        /// not.
        /// </summary>
        public TeamContactDTO()
        {
            IsTest = Config.Test.Team;
        }

        public TeamContactDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        /// <summary>
        /// serviceMethod is set first, then teamId and poolId are added in that order; the response
        /// is parsed by ParseListXml and request errors go to RaiseOnFailure.
        /// </summary>
        public void GetList(int teamId, int poolId)
        {
            serviceMethod = "GetTeamContacts";
            AddRequestParameter(teamId);
            AddRequestParameter(poolId);
            RunGetRequest(serviceResponse => ParseListXml(serviceResponse), (ex, des) => RaiseOnFailure(ex, des));
        }

        bool ParseListXml(string xml)
        {
            // base.ParseXml runs on the raw text outside the try, before this class parses the
            // same text again into xdoc.
            base.ParseXml(xml);
            try
            {
                this.xdoc = XDocument.Parse(xml);
                Result = new ServiceResult<TeamContactDTO>(GetList(this.xdoc.Root.StripNameSpaces()));
                // A null list means the static GetList caught an exception, and that case is
                // reported as a parsing error; the method still returns true then, and returns
                // false only when an exception reaches the catch, without raising a failure.
                if (Result.List != null)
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
        /// Copies the contact fields from direct children of xe; the last name comes from
        /// PersonLastname and the image path from ProfileImagePath. Returns false if any read
        /// throws, leaving the fields read before it set.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.AssignmentId = xe.Element("AssignmentId").GetString();
                this.AssignmentName = xe.Element("AssignmentName").GetString();

                this.PersonEmail = xe.Element("PersonEmail").GetString();
                this.PersonFax = xe.Element("PersonFax").GetString();
                this.PersonLastName = xe.Element("PersonLastname").GetString();
                this.PersonMobile = xe.Element("PersonMobile").GetString();
                this.PersonName = xe.Element("PersonName").GetString();
                this.PersonTelephone1 = xe.Element("PersonTelephone1").GetString();
                this.PersonTelephone2 = xe.Element("PersonTelephone2").GetString();
                this.PersonZipCity = xe.Element("PersonZipCity").GetString();

                this.UserProfileImage = xe.Element("ProfileImagePath").GetString();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Handles a response that carries a DBReturnDTO instead of a contact list and passes
        /// Result.DBReturn to RaiseOnComplete; any exception is raised as a failure along with the
        /// exception.
        /// </summary>
        private bool ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                this.xdoc = XDocument.Parse(serviceResponse);
                var root = this.xdoc.Root.StripNameSpaces();
                Result = new ServiceResult<TeamContactDTO>(new DBReturnDTO(root));
                RaiseOnComplete(Result.DBReturn);
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        /// <summary>
        /// Returns null on malformed XML, rather than a failed ServiceResult.
        /// </summary>
        public static List<TeamContactDTO> ParseList(string xml)
        {
            try
            {
                return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch
            {
                return null;
            }
        }

        public static List<TeamContactDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<TeamContactDTO>();
                // Each TeamContacts element at any depth is parsed into a new contact; contacts
                // whose ParseXElement returns false are left out rather than added as null.
                var xeParents = xe.Descendants("TeamContacts");
                foreach (var xeParent in xeParents)
                {
                    TeamContactDTO dto = new TeamContactDTO();
                    if (dto.ParseXElement(xeParent))
                    {
                        list.Add(dto);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Builds a PersonDTO from the contact: only PersonTelephone1 becomes Phone, and PlayerInfo
        /// is created with the assignment name as NickName only when that name has visible
        /// characters.
        /// </summary>
        public static PersonDTO ToPerson(TeamContactDTO tc)
        {
            var contact = new PersonDTO();

            // Som minimum fornav, telefon og mail. 
            contact.FirstName = tc.PersonName;
            contact.LastName = tc.PersonLastName;
            contact.Phone = tc.PersonTelephone1;
            contact.Mobile = tc.PersonMobile;
            contact.Email = tc.PersonEmail;
            contact.ZipCity = tc.PersonZipCity;

            if (tc.AssignmentName.HasVisibleCharacters())
            {
                contact.PlayerInfo = new PlayerInfoDTO();
                contact.PlayerInfo.NickName = tc.AssignmentName;
            }

            contact.User = new UserDTO();
            contact.User.ProfileImagePath = tc.UserProfileImage;

            return contact;
        }
    }
}
