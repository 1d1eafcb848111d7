/*
 * Derives display strings and ids from a stored user account. FullAddress builds on ZipCity. All
 * the methods except TaltenexID catch exceptions, such as from a null account, and return null or
 * false instead of throwing.
 */
using AlreTor.BLL;
using System.Text;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

namespace TALTENEX.Fodbold.BLL;

public static class UserAccountExtensions
{
    /// <summary>
    /// Blank parts are skipped and the two names are joined by one space, so two blank names give
    /// an empty string.
    /// </summary>
    public static string FullName(this UserAccount userAccount)
    {
        try
        {
            var s = new StringBuilder();
            if (string.IsNullOrWhiteSpace(userAccount.FirstName) == false)
            {
                s.Append(userAccount.FirstName);
            }
            if (string.IsNullOrWhiteSpace(userAccount.LastName) == false)
            {
                if (s.Length == 0)
                {
                    s.Append(userAccount.LastName);
                }
                else
                {
                    s.AppendFormat(" {0}", userAccount.LastName);
                }
            }
            return s.ToString();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Example: Zip "2605" and City "Brøndby" give "2605 Brøndby". The final Trim removes the
    /// leading space when only the city is present.
    /// </summary>
    public static string ZipCity(this UserAccount userAccount)
    {
        try
        {
            var s = new StringBuilder();
            if (string.IsNullOrWhiteSpace(userAccount.Zip) == false)
            {
                s.Append(userAccount.Zip);
            }
            if (string.IsNullOrWhiteSpace(userAccount.City) == false)
            {
                s.AppendFormat(" {0}", userAccount.City);
            }
            return s.ToString().Trim();
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Example: "Vej 1" with zip-city "2605 Brøndby" gives "Vej 1, 2605 Brøndby". Without an
    /// address, only the zip-city part remains, with no leading comma.
    /// </summary>
    public static string FullAddress(this UserAccount userAccount)
    {
        try
        {
            var s = new StringBuilder();
            if (string.IsNullOrWhiteSpace(userAccount.Address) == false)
            {
                s.Append($"{userAccount.Address}");
            }
            var zipCity = userAccount.ZipCity();
            if (string.IsNullOrWhiteSpace(zipCity) == false)
            {
                if (s.Length == 0)
                {
                    s.Append($"{zipCity}");
                }
                else
                {
                    s.AppendFormat(", {0}", zipCity);
                }
            }
            return s.ToString();
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Strips leading 9s and then leading 0s from the decimal PersonId and parses what remains.
    /// Example: 990012345 becomes "0012345", then "12345", giving 12345. 9909 gives 9. An id made
    /// only of 9s leaves nothing, so the result is 0, as it is for a null user or a PersonId of 0
    /// or below.
    /// </summary>
    public static int TaltenexID(this UserAccount? user)
    {
        if (user is null)
        {
            return 0;
        }

        var userId = 0;

        if (user.PersonId > 0)
        {
            var s = user.PersonId.ToString().TrimStart('9');
            s = s.TrimStart('0');
            if (s.HasVisibleCharacters())
            {
                userId = s.ToInt();
            }
        }

        return userId;
    }

    /// <summary>
    /// Any failure while converting the stored flag is treated as not logged in.
    /// </summary>
    public static bool LoggedIn(this UserAccount userAccount)
    {
        try
        {
            return userAccount.LoggedIn.ToBoolean();
        }
        catch
        {
        }
        return false;
    }
}
