/*
 * Provides helpers for a PersonModel: a display name, conversion to PersonDTO, whether it is the
 * locally signed-in person, and which phone numbers can be dialled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class PersonModelExtensions
    {
        public static string FullName(this PersonModel person)
        {
            try
            {
                var sb = new StringBuilder();
                // Blank parts are skipped, and the space is added only when both parts are
                // present. Any exception, such as one from a null person, returns null.
                if (person.FirstName.HasVisibleCharacters())
                {
                    sb.Append(person.FirstName);
                }

                if (person.LastName.HasVisibleCharacters())
                {
                    if (sb.Length == 0)
                        sb.Append(person.LastName);
                    else
                        sb.AppendFormat(" {0}", person.LastName);
                }

                return sb.ToString();
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Maps the id, names, gender, birth date and image URL. A missing DOB becomes
        /// DateTime.MinValue, and a null person is caught and returns null instead of a DTO.
        /// </summary>
        public static PersonDTO ToPersonDTO(this PersonModel person)
        {
            try
            {
                return new PersonDTO()
                {
                    ID = person.Id,
                    FirstName = person.FirstName,
                    LastName = person.LastName,
                    Gender = person.Gender,
                    BirthDate = person.DOB.GetValueOrDefault(),
                    ImageUrl = person.ImageUrl
                };
            }
            catch
            {
                return null;
            }
        }

        public static bool IsLoggedInLocally(this PersonModel p)
        {
            // Compares the stored account's person id with the model's Id; the result is false
            // when no positive id is stored.
            UserAccount.ReadUserAndPerson(out var userId, out var userPersonId);
            return userPersonId > 0 && userPersonId == p.Id;
        }

        /// <summary>
        /// Only Mobile is used, so the array has zero or one entry.
        /// </summary>
        public static string[] DialablePhoneNumbers(this PersonModel p)
        {
            List<string> res = new List<string>();
            if (p.Mobile.HasVisibleCharacters())
            {
                res.Add(p.Mobile);
            }

            return res.ToArray();
        }
    }
}
