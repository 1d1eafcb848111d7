/*
 * Gathers person data from several sources into one flat model that views can bind to. The static
 * factory methods each copy fields from a different source: the stored login account, person DTOs,
 * the person model, or team contacts. Fields a source does not supply keep their defaults. The
 * computed properties derive display values from the stored fields and return empty strings rather
 * than null when the data is missing, so callers can show them without extra checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using Newtonsoft.Json;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Model
{
    public class UnifiedPerson
    {
        #region Props
        public long ID { get; set; }
        
        public string FirstName { get; set; }
        
        public string LastName { get; set; }
        
        /// <summary>
        /// Returns PlayerInfo.NickName only when PlayerInfo exists and the nickname has a visible
        /// character; otherwise it returns an empty string, never null.
        /// </summary>
        public string NickName
        {
            get
            {
                if(this.PlayerInfo != null && StringExtensions.HasVisibleCharacters(this.PlayerInfo.NickName))
                {
                    return this.PlayerInfo.NickName;
                }
                
                return "";
            }
        }

        public bool IsOnTeamCard { get; set; }

        public DateTime BirthDate { get; set; }
        
        public string Email { get; set; }

        public string Mobile { get; set; }
        
        public bool RecieveEmailAndSMS { get; set; }

        public bool IsBlocked { get; set; }

        public string BlockedReason { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public string ZipCity { get; set; }

        public UserDTO User { get; set; }

        public bool IsPublic { get; set; }

        public int Gender { get; set; }

        public PlayerInfoDTO PlayerInfo { get; set; }

        public bool HasAcceptedCondititions { get; set; }

        public string SecondaryEmail { get; set; }

        public string ClubMemberNumber { get; set; }

        public string ImageUrl { get; set; }

        public string AssignmentName { get; set; }
        #endregion

        #region Calc Properties
        /// <summary>
        /// Joins the parts with one space only when both have visible characters. For example,
        /// FirstName "Anna" with LastName "  " gives "Anna", and LastName "Berg" alone gives
        /// "Berg".
        /// </summary>
        public string FullName
        {
            get
            {
                var fullName = new StringBuilder();
                if(StringExtensions.HasVisibleCharacters(this.FirstName))
                {
                    fullName.Append(this.FirstName);
                }

                if(StringExtensions.HasVisibleCharacters(this.LastName))
                {
                    if(fullName.Length == 0)
                    {
                        fullName.Append(this.LastName);
                    }
                    else
                    {
                        fullName.Append($" {LastName}");
                    }
                }

                var result = fullName.ToString();
                // A fixed placeholder replaces an empty name only when Global.IsDevDebug is set;
                // otherwise an empty string is returned.
                if(result.IsNullEmptyOrWhiteSpace() && Global.IsDevDebug)
                {
                    return "Navn Mangler";
                }

                return result;
            }
        }

        /// <summary>
        /// Zip and City each recompute ZipCitySplit, so they always stay consistent with the
        /// current ZipCity.
        /// </summary>
        public string Zip
        {
            get
            {
                if(ZipCity.HasVisibleCharacters())
                {
                    return this.ZipCitySplit.Item1;
                }
                else
                {
                    return "";
                }
            }
        }

        public string City
        {
            get
            {
                if(ZipCity.HasVisibleCharacters())
                {
                    return this.ZipCitySplit.Item2;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Splits ZipCity on single spaces and keeps the first two pieces. "1234 Town" gives
        /// ("1234", "Town"). "1234 New Town" gives ("1234", "New"), dropping the rest. A lone
        /// "1234" has no second piece, so the index error is caught and ("", "") is returned.
        /// </summary>
        private (String,String) ZipCitySplit
        {
            get
            {
                if(ZipCity.HasVisibleCharacters())
                {
                    var valTuple = String.Empty;
                    var valTuple2 = String.Empty;
                    try
                    {
                        var split = this.ZipCity.Split(" ");
                        valTuple = split[0];
                        valTuple2 = split[1];
                    }
                    catch(Exception)
                    {
                        return ("","");
                    }

                    return (valTuple, valTuple2);
                }
                else
                {
                    return ("","");
                }
            }
        }

        /// <summary>
        /// Mobile comes first, then Phone. A field is skipped when it has no visible characters. If
        /// neither has one, the result is an empty array, and equal numbers are not merged.
        /// </summary>
        public string[] DialablePhoneNumbers
        {
            get
            {
                var numbers = new List<string>();
                if(Mobile.HasVisibleCharacters())
                {
                    numbers.Add(this.Mobile);
                }
                if(Phone.HasVisibleCharacters())
                {
                    numbers.Add(this.Phone);
                }

                return numbers.ToArray();
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Reads the first stored account and builds a person only when that account exists and
        /// LoggedIn converts to true; otherwise it returns null.
        /// </summary>
        public static UnifiedPerson FromUserAccount()
        {
            var login = UserAccount.GetFirst();
            if(login != null && login.LoggedIn.ToBoolean())
            {
                return FromUserAccount(login);
            }

            return null;
        }

        public static UnifiedPerson FromUserAccount(UserAccount x)
        {
            return new UnifiedPerson()
            {
                ID = x.PersonId,
                FirstName = x.FirstName,
                LastName = x.LastName,
                BirthDate = new DateTime(x.Birthday),
                Email = x.Email,
                Mobile = x.Mobile,
                Gender = x.Gender.ToInt(),
                ImageUrl = x.ProfileImage
            };
        }

        /// <summary>
        /// AssignmentName is not copied here, so it stays null.
        /// </summary>
        public static UnifiedPerson FromPersonDTO(PersonDTO x)
        {
            return new UnifiedPerson()
            {
                ID = x.ID,
                FirstName = x.FirstName,
                LastName = x.LastName,
                IsOnTeamCard = x.IsOnTeamCard,
                BirthDate = x.BirthDate,
                Email = x.Email,
                Mobile = x.Mobile,
                RecieveEmailAndSMS = x.RecieveEmailAndSMS,
                IsBlocked = x.IsBlocked,
                BlockedReason = x.BlockedReason,
                Phone = x.Phone,
                Address = x.Address,
                ZipCity = x.ZipCity,
                User = x.User,
                IsPublic = x.IsPublic,
                Gender = x.Gender,
                PlayerInfo = x.PlayerInfo,
                HasAcceptedCondititions = x.HasAcceptedCondititions,
                SecondaryEmail = x.SecondaryEmail,
                ClubMemberNumber = x.ClubMemberNumber,
                ImageUrl = x.ImageUrl
            };
        }

        public static UnifiedPerson FromPersonModel(DAL.AppService.DTO.Person.PersonModel x)
        {
            UnifiedPerson person = new UnifiedPerson();
            person.ID = x.Id;
            person.FirstName = x.FirstName;
            person.LastName = x.LastName;
            // NickName is wrapped in a new PlayerInfoDTO because the NickName property reads only
            // from PlayerInfo.
            person.PlayerInfo = new PlayerInfoDTO()
            {
                NickName = x.NickName
            };
            // A missing DOB becomes DateTime.MinValue, and below, a missing email/SMS consent
            // becomes false.
            person.BirthDate = x.DOB ?? DateTime.MinValue;

            person.Email = x.Email;
            person.Mobile = x.Mobile;
            person.RecieveEmailAndSMS = x.ReceiveEmailAndSMSFromClub.GetValueOrDefault();
            person.Address = x.Address;
            person.ZipCity = x.ZipCity;
            person.Gender = x.Gender;
            person.ImageUrl = x.ImageUrl;

            return person;
        }

        /// <summary>
        /// No ID is supplied by the contact, so ID stays 0 and BirthDate keeps its default. Code
        /// that looks people up by ID cannot tell these persons apart.
        /// </summary>
        public static UnifiedPerson FromTeamContactDTO(TeamContactDTO x)
        {            
            return new UnifiedPerson()
            {
                FirstName = x.PersonName,
                LastName = x.PersonLastName,
                Phone = x.PersonTelephone1,
                Mobile = x.PersonMobile,
                Email = x.PersonEmail,
                ZipCity = x.PersonZipCity,
                ImageUrl = x.UserProfileImage,
                AssignmentName = x.AssignmentName
            };
        }
        #endregion
    }

    public class UserAccountModel
    {
        public UserAccountModel() {}
    }
}
