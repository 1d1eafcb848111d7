/*
 * Extension methods on PersonDTOPerson build a display name, copy fields into a PersonDTO, compare
 * against the locally stored login and collect dialable numbers. FullName and ToPersonDTO catch
 * any exception and return default (null for the name string) instead of throwing.
 * IsLoggedInLocally and DialablePhoneNumbers have no such guard.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;
using System.Text;

namespace TALTENEX.Fodbold.BLL
{
    #region FDK Extensions

    public static class PersonDTOPersonExtensions
    {
        public static string FullName (this PersonDTOPerson person)
        {
            try
            {
                var sb = new StringBuilder ();
                if (person.FirstName.HasVisibleCharacters ())
                    sb.Append (person.FirstName);
                if (person.LastName.HasVisibleCharacters ())
                {
                    // A space is added only when a first name was already appended. For example,
                    // first name null and last name "B" gives "B", while "A" and "B" give "A B".
                    if (sb.Length == 0)
                        sb.Append (person.LastName);
                    else
                        sb.AppendFormat (" {0}", person.LastName);
                }
                return sb.ToString ();
            }
            catch
            {
                return default;
            }
        }

        public static PersonDTO ToPersonDTO (this PersonDTOPerson person)
        {
            try
            {
                // The whole mapping sits inside the try, so a null person or a failing cast of Id
                // ends in the catch and returns default.
                var dto = new PersonDTO
                {
                    ID = (long) person.Id,
                    FirstName = person.FirstName,
                    LastName = person.LastName,
                    Gender = person.Gender,
                    BirthDate = person.DOB,
                    ImageUrl = person.ImageUrl
                };
                return dto;
            }
            catch
            {
                return default;
            }
        }

        /// <summary>
        /// Returnerer true hvis dette er den person der er logget ind lokalt
        /// </summary>
        public static bool IsLoggedInLocally (this PersonDTOPerson p)
        {
            // A stored personID of zero or below never matches, even when p.Id is also zero.
            UserAccount.ReadUserAndPerson (out int userLocalID, out long personID);
            return personID > 0 && personID == p.Id;
        }

        /// <summary>
        /// Returnerer mobilnummer
        /// </summary>
        public static string[] DialablePhoneNumbers (this PersonDTOPerson p)
        {
            // Only Mobile is collected. When it has no visible characters the result is an empty
            // array.
            var list = new List<string> ();
            if (p.Mobile.HasVisibleCharacters ())
                list.Add (p.Mobile);
            return list.ToArray ();
        }
    }

    #endregion FDK Extensions
}
