/*
 * Answers sharing questions about a company card and builds label/value rows for a card lent to
 * another person. Sharing means a non-null ShareCardPerson, and ownership is judged against the
 * logged-in person's ID.
 */
using System;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

using AlreTor.BLL;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL
{
    public static class CompanyCardDTOExtensions
    {
        #region Methods

        public static bool IsOwnerOfSharedCard(this CompanyCardDTO companyCard)
        {
            var loggedinUserId = UserAccount.GetPersonId();
            // An unshared card counts as owned. A shared card is owned unless the logged-in person
            // is the one it is shared with.
            return companyCard.IsShared() ? (companyCard.ShareCardPerson.ID == loggedinUserId ? false : true) : true;
        }

        public static bool IsShared(this CompanyCardDTO companyCard)
        {
            return companyCard.ShareCardPerson != null;
        }

        public static Tuple<string, string>[] GetSharedCardInfoTextColumns(this CompanyCardDTO companyCardDTO)
        {
            var ret = new List<Tuple<string, string>>();
            // Rows already added survive a failure. For example, if Person is null, the catch
            // returns only the borrower row and the delimiter row.
            try
            {
                ret.Add(Tuple.Create("Låner", companyCardDTO.ShareCardPerson.FullName));
                ret.Add(Tuple.Create("__DELIMITER__", ""));
                ret.Add(Tuple.Create("Indehaver", companyCardDTO.Person.FullName));
                ret.Add(Tuple.Create("Medlem af", companyCardDTO.CompanyName));
                return ret.ToArray();
            }
            catch
            {
                return ret.ToArray();
            }
        }

        #endregion
    }
}
