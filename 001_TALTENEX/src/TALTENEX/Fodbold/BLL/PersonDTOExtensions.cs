/*
 * Connects PersonDTO objects with the locally stored user account. It copies account fields into a
 * DTO, checks whether a DTO is the signed-in person, validates ids, and derives a numeric id by
 * stripping leading digits.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class PersonDTOExtensions
    {
        public static void FillFromLocalUser(this PersonDTO p, UserAccount user, bool matchPersonId)
        {
            if (!matchPersonId || p.ID == user.PersonId)
            {
                // Fields are copied when matchPersonId is unset, or when the ids agree; otherwise p
                // is left unchanged.
                if (!matchPersonId || p.ID == user.PersonId)
                {
                    p.FirstName = user.FirstName;
                    p.LastName = user.LastName;
                    p.Address = user.Address;
                    // ZipCity is always built as "Zip, City", so blank parts still leave the ", "
                    // separator.
                    p.ZipCity = user.Zip + ", " + user.City;
                    p.Email = user.Email.FromSecure();
                    p.BirthDate = user.Birthday.ToDateTime();
                }
            }
        }

        public static bool IsLoggedInLocally(this PersonDTO p)
        {
            // Only the stored account's person id is used; when it is not positive, no local user
            // counts as logged in and the result is false.
            UserAccount.ReadUserAndPerson(out var userId, out var userPersonId);
            return userPersonId > 0 && userPersonId == p.ID;
        }

        public static bool IsValid(this PersonDTO p)
        {
            try
            {
                // A null p short-circuits to false, and only positive ids count as valid.
                return p != null && p.ID > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Strips leading 9s and then leading 0s from the decimal id and parses what remains.
        /// Example: 9001234 becomes "001234", then "1234", giving 1234. An id of leading 9s
        /// followed only by 0s, such as 9900, leaves nothing and gives 0, as do null persons and
        /// non-positive ids.
        /// </summary>
        public static int TaltenexID(this PersonDTO person)
        {
            if (person == null)
                return 0;
            var res = 0;
            if (person.ID > 0)
            {
                string taltenexId = person.ID.ToString().TrimStart('9').TrimStart('0');
                if (taltenexId.HasVisibleCharacters())
                {
                    res = taltenexId.ToInt();
                }
            }

            return res;
        }
    }
}
