/*
 * Fills a user record from a social sign-in and derives a numeric ID from its PersonId. The merge
 * methods split the full name on spaces: the last word becomes the last name and the rest the
 * first name.
 */
using System;
using System.Linq;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    static public class TaltenexUserDTOExtensions
    {
        #region Methods

        public static void MergeWithFacebookId(this TaltenexUser taltenexUser, string email, string fullName, string facebookId)
        {
            var split = fullName.Split(' ');
            // For example, "A B C" gives first name "A B" and last name "C". A one-word name
            // leaves the first name empty.
            taltenexUser.FirstName = String.Join(" ", split.Take(split.Length - 1));
            taltenexUser.LastName = split.Last();
            taltenexUser.Email = email;
            taltenexUser.FacebookId = facebookId;
        }

        public static void MergeWithAppleId(this TaltenexUser taltenexUser, string email, string fullName, string appleId)
        {
            var split = fullName.Split(' ');
            taltenexUser.FirstName = String.Join(" ", split.Take(split.Length - 1));
            taltenexUser.LastName = split.Last();
            taltenexUser.Email = email;
            taltenexUser.AppleId = appleId;
        }

        public static bool Validate(this TaltenexUser taltenexUser)
        {
            return true;
        }

        static public int TaltenexID(this TaltenexUser user)
        {
            // A null user, or a PersonId of zero or less, returns 0.
            if (user == null)
            {
                return 0;
            }

            var ret = 0;
            if (user.PersonId > 0)
            {
                // Leading 9s and then leading 0s are stripped from the digits, so 9900123 becomes
                // 123. A value made only of those digits, such as 99, yields 0.
                var potentialStr = user.PersonId.ToString().TrimStart('9').TrimStart('0');

                if (potentialStr.HasVisibleCharacters())
                {
                    ret = potentialStr.ToInt();
                }
            }
            return ret;
        }

        #endregion
    }
}
