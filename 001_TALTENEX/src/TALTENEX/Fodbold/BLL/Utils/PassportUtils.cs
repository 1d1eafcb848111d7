/*
 * Loads the current user's conditions and passport status from the FDK APIs, each keyed by the
 * locally stored user ID, and reduces each response to a tuple with a fallback when nothing usable
 * comes back.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using System;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class PassportUtils
    {
        public static async Task<(Condition Condition, string Html)> GetConditions()
        {
            var result = await ConditionAPI.GetCurrentCondition(Auth.AuthorizationUtils.LocalUser.UserID);
            if (result.Parsed && !result.NullResponse)
            {
                return (result.Data,result.Data.Text);
            }
            else
            {
                // Condition is null here, so callers must check it; the Html slot carries a Danish
                // notice for display.
                return (null,"Ingen privatlivspolitik tilgængelig i øjeblikket!");
            }
        }

        /// <summary>
        /// Unlike GetConditions, any exception from the call is caught and reported as (null,
        /// false).
        /// </summary>
        public static async Task<(Passport Passport, bool IsActive)> GetPassportIsActive()
        {
            try
            {
                var result = await PersonAPI.GetPassport(Auth.AuthorizationUtils.LocalUser.UserID);
                if (result.Parsed && !result.NullResponse)
                {
                    // A response whose Person is null would throw here, and the catch below turns
                    // that into (null, false).
                    return (result.Data, result.Data.Person.IsPassPortActive);
                }
                else
                {
                    return (null, false);
                }
            }
            catch
            {
                return (null, false);
            }
        }
    }
}
