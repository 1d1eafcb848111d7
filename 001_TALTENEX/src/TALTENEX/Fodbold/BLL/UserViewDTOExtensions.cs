/*
 * Helpers for user view DTOs: a download cache key tied to the profile image path, a display full
 * name, and a check against the locally stored signed-in user.
 */
using System.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

namespace TALTENEX.Fodbold.BLL
{
    public static class UserViewDTOExtensions
    {
        /// <summary>
        /// Example: ID 7 with path "a/b.jpg" gives "UserView_ProfileImage_7_a_b.jpg", so a new
        /// image path yields a new key. If the path is null, Replace throws and the ID-only key set
        /// first is kept.
        /// </summary>
        public static string ProfileImageDownloadCacheKey(this UserViewDTO dto)
        {
            var ret = $"UserView_ProfileImage_{dto.ID}";
            try
            {
                ret = string.Format("UserView_ProfileImage_{0}_{1}", dto.ID.ToString(), dto.ProfileImagePath.Replace(':', '_').Replace('/', '_'));
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Same joining rule as the UserAccount version: blank parts are skipped, one space goes
        /// between the names, and null is returned on failure.
        /// </summary>
        public static string FullName(this UserViewDTO dto)
        {
            try
            {
                var s = new StringBuilder();
                if (string.IsNullOrWhiteSpace(dto.FirstName) == false)
                {
                    s.Append(dto.FirstName);
                }
                if (string.IsNullOrWhiteSpace(dto.LastName) == false)
                {
                    if (s.Length == 0)
                    {
                        s.Append(dto.LastName);
                    }
                    else
                    {
                        s.AppendFormat(" {0}", dto.LastName);
                    }
                }
                return s.ToString();
            }
            catch
            {
                return null;
            }
        }

        public static bool IsLoggedInLocally(this UserViewDTO u)
        {
            // The stored user id must be positive to match, so a DTO with ID 0 never counts as
            // logged in locally.
            UserAccount.ReadUserAndPerson(out var userId, out var personId);
            return userId > 0 && userId == u.ID;
        }
    }
}
