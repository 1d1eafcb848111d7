/*
 * Reports whether a coach license's person has an image URL and builds the local cache path for
 * that photo. The path is named after the person's ID inside the documents folder.
 */
using System;
using System.IO;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class CoachLicenseDTOExtensions
    {
        #region Methods

        public static bool HasPhoto(this CoachLicenseDTO o)
        {
            return o.Person != null && !o.Person.ImageUrl.IsNullEmptyOrWhiteSpace();
        }

        public static string GetPhotoLocalFilePath(this CoachLicenseDTO o)
        {
            return GetPhotoLocalFilePath(o, false);
        }

        public static string GetPhotoLocalFilePath(this CoachLicenseDTO o, bool skipIfFileAbsent)
        {
            if (o.Person == null || o.Person.ImageUrl.IsNullEmptyOrWhiteSpace())
            {
                return null;
            }
            else
            {
                var filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), $"CachedCoachLicensesPhoto{o.Person.ID}");
                // With skipIfFileAbsent true, the path is returned only if the file already
                // exists. The one-argument overload passes false, so it returns the path even
                // before anything is cached.
                return skipIfFileAbsent && !File.Exists(filepath) ? null : filepath;
            }
        }

        #endregion
    }
}
