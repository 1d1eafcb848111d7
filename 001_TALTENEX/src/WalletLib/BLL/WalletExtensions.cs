using System;

namespace WalletLib.BLL
{
    /// <summary>
    /// Represents the extension methods related to wallet and cards.
    /// </summary>
    public static class WalletExtensions
    {
        /// <summary>
        /// Gets a value indicating whether the specified coaching license is assigned.
        /// </summary>
        /// <param name="dto">The coaching license.</param>
        /// <returns>Returns true if the specified coaching license is assigned, otherwise false</returns>
        public static bool IsAssigned(this TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CoachLicenseDTO dto)
        {
            // A license counts as assigned only when it has a person with a positive ID and a
            // ValidFrom set, that is, not default(DateTime).
            return
                dto.Person != null &&
                dto.Person.ID > 0 &&
                dto.ValidFrom.Ticks > 0;
        }

        /// <summary>
        /// Gets a value indicating whether the specified coaching license is expired.
        /// </summary>
        /// <param name="dto">The coaching license.</param>
        /// <returns>Returns true if the coaching license expiration date and time has passed, otherwise false.</returns>
        public static bool IsExpired(this TALTENEX.Fodbold.BLL.DAL.AppService.DTO.CoachLicenseDTO dto)
        {
            // A ValidTo of zero ticks, the default DateTime, means no end date and is never
            // expired. Local time is compared.
            return
                dto.ValidTo.Ticks > 0 &&
                dto.ValidTo.Ticks < DateTime.Now.Ticks;
        }

    }
}
