/*
 * Holds a person's profile for the app layer and builds it from three sources: the stored
 * logged-in user account, a full PersonDTO or the shorter PersonDTOPerson record. Each factory
 * copies only the fields its source provides and leaves the rest at their defaults. FullName joins
 * the visible name parts for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using Java.Util;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.Model
{
    public class PersonModel
    {
        public long ID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// Returns "" for ID 0. Otherwise it joins the visible FirstName and LastName with one
        /// space and skips blank parts: "Anna" with "  " gives "Anna", and a blank first name with
        /// "Holm" gives "Holm".
        /// </summary>
        public string FullName
        {
            get
            {
                if (ID == 0)
                {
                    return "";
                }

                var sb = new StringBuilder();
                
                if (FirstName.HasVisibleCharacters())
                {
                    sb.Append(FirstName);
                }
                if (LastName.HasVisibleCharacters())
                {
                    if (sb.Length == 0)
                    {
                        sb.Append(LastName);
                    }
                    else
                    {
                        sb.AppendFormat(" {0}", LastName);
                    }
                }

                string data = sb.ToString();
                if (!data.IsNullEmptyOrWhiteSpace())
                {
                    return data;
                }

                // Reached only when both names are blank. The placeholder text is returned only
                // when Global.IsDevDebug is true and the ID is positive; otherwise the result is
                // the empty string.
                return Global.IsDevDebug && ID > 0
                    ? "Navn Mangler"
                    : data;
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

        /// <summary>
        /// Reads the first stored UserAccount and returns null when there is none or its LoggedIn
        /// value does not convert to true.
        /// </summary>
        public static PersonModel FromUserAccount()
        {
            var acc = UserAccount.GetFirst();
            if (acc != null && acc.LoggedIn.ToBoolean())
            {
                return PersonModel.FromUserAccount(acc);
            }

            return null;
        }
        
        /// <summary>
        /// BirthDate uses the DateTime(long) constructor, so Birthday is taken as a tick count.
        /// Fields the account lacks, such as Phone and Address, stay at their defaults.
        /// </summary>
        public static PersonModel FromUserAccount(UserAccount x)
        {
            return new PersonModel
            {
                ID = x.PersonId,
                FirstName = x.FirstName,
                LastName = x.LastName,
                BirthDate = new DateTime(x.Birthday),
                Email = x.Email,
                Mobile = x.Mobile,
                Gender = x.Gender.ToInt(),
                ImageUrl = x.ProfileImage,
            };
        }

        /// <summary>
        /// Maps every property one-to-one from the DTO.
        /// </summary>
        public static PersonModel FromPersonDTO(PersonDTO x)
        {
            return new PersonModel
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

        /// <summary>
        /// Phone is filled from Mobile, since the record has no separate phone field. IsOnTeamCard,
        /// IsBlocked and the other fields the record lacks stay at their defaults.
        /// </summary>
        public static PersonModel FromPerson(PersonDTOPerson x)
        {
            return new PersonModel
            {
                ID = (long)x.Id,
                FirstName = x.FirstName,
                LastName = x.LastName,
                BirthDate = x.DOB,
                Email = x.Email,
                Mobile = x.Mobile,
                RecieveEmailAndSMS = x.ReceiveEmailAndSMSFromClub.GetValueOrDefault(),
                Phone = x.Mobile,
                Address = x.Address,
                ZipCity = x.ZipCity,
                Gender = x.Gender,
                ImageUrl = x.ImageUrl,
            };
        }
    }
}
