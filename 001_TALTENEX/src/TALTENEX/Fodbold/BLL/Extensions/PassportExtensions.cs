/*
 * Reads a passport's active state without throwing when the passport or its Person is null; a null
 * at either level counts as inactive. The status text uses localized keys, and only the inactive
 * text is uppercased.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class PassportExtensions
    {
        public static bool IsActive(this Passport passport)
        {
            return passport != null && passport.Person != null && passport.Person.IsPassPortActive;
        }

        public static string StatusDisplayText(this Passport passport)
        {
            return passport.IsActive() ? TXT.Get("active2") : TXT.Get("inactive2").ToUpper();
        }
    }
}
