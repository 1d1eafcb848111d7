using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A person as the service returns it inside a Person element (contacts, card holders, team
    /// members). Read with ParseItemXElement; a missing child element leaves its default.
    /// </summary>
    [JsonObject]
    public class PersonDTO : BaseDTO
    {
        public PersonDTO() { }

        /// <summary>
        /// The parse result is ignored, so a missing or malformed element gives an empty person
        /// (ID 0), which callers test with IsValid.
        /// </summary>
        public PersonDTO(XElement xe)
        {
            ParseItemXElement(xe);
        }

        public long ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Gender { get; set; }
        public DateTime BirthDate { get; set; }
        public string Address { get; set; }
        public string ZipCity { get; set; }
        public string Email { get; set; }
        public string SecondaryEmail { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public string ImageUrl { get; set; }
        public string ClubMemberNumber { get; set; }
        public bool IsPublic { get; set; }
        public bool RecieveEmailAndSMS { get; set; }
        public bool HasAcceptedCondititions { get; set; }
        public bool IsBlocked { get; set; }
        public string BlockedReason { get; set; }
        public bool IsOnTeamCard { get; set; }
        public PlayerInfoDTO PlayerInfo { get; set; }
        public UserDTO User { get; set; }

        /// <summary>
        /// First and last name with one space between; either part may be missing.
        /// </summary>
        [JsonIgnore]
        public string FullName => $"{FirstName} {LastName}".Trim();

        /// <summary>
        /// The numbers a call or SMS can go to: only the mobile number counts, so the array is
        /// empty (never null) when it is blank.
        /// </summary>
        [JsonIgnore]
        public string[] DialablePhoneNumbers => Mobile.HasVisibleCharacters() ? new[] { Mobile } : new string[0];

        /// <summary>
        /// Returns false on the first read that throws (a null element does); values read before
        /// it stay set.
        /// </summary>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("ID").GetLong(0);
                FirstName = xe.Element("FirstName").GetString("");
                LastName = xe.Element("LastName").GetString("");
                Gender = xe.Element("Gender").GetInt(0);
                BirthDate = xe.Element("BirthDate").GetDateTime();
                Address = xe.Element("Address").GetString("");
                ZipCity = xe.Element("ZipCity").GetString("");
                Email = xe.Element("Email").GetString("");
                SecondaryEmail = xe.Element("SecondaryEmail").GetString("");
                Mobile = xe.Element("Mobile").GetString("");
                Phone = xe.Element("Phone").GetString("");
                ImageUrl = xe.Element("ImageUrl").GetString("");
                ClubMemberNumber = xe.Element("ClubMemberNumber").GetString("");
                IsPublic = xe.Element("IsPublic").GetBoolean();
                RecieveEmailAndSMS = xe.Element("RecieveEmailAndSMS").GetBoolean();
                HasAcceptedCondititions = xe.Element("HasAcceptedCondititions").GetBoolean();
                IsBlocked = xe.Element("IsBlocked").GetBoolean();
                BlockedReason = xe.Element("BlockedReason").GetString("");
                IsOnTeamCard = xe.Element("IsOnTeamCard").GetBoolean();
                // Player info and user are only read when the reply carries them.
                if (xe.Element("PlayerInfo") is XElement playerInfo)
                    PlayerInfo = new PlayerInfoDTO(playerInfo);
                if (xe.Element("User") is XElement user)
                    User = new UserDTO(user);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Null when the element does not parse.
        /// </summary>
        public static PersonDTO GetSingle(XElement xe)
        {
            var p = new PersonDTO();
            return p.ParseItemXElement(xe) ? p : null;
        }

        /// <summary>
        /// The Person elements directly below xe (a list wrapper or the reply root); persons
        /// that fail to parse are left out. A null xe gives an empty list.
        /// </summary>
        public static List<PersonDTO> GetList(XElement xe)
        {
            var list = new List<PersonDTO>();
            if (xe == null)
                return list;
            foreach (var x in xe.Elements("Person"))
            {
                var p = GetSingle(x);
                if (p != null)
                    list.Add(p);
            }
            return list;
        }
    }
}
