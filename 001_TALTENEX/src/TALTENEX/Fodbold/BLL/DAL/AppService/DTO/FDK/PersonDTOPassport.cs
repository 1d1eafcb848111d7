/*
 * Holds a person's passport data and exposes display strings derived from it; the display members
 * pass through or format the stored fields.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class PersonDTOPassport
    {
        public string DBUID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int GenderID { get; set; }
        public DateTime DOB { get; set; }
        public string Email { get; set; }
        public string CellPhone { get; set; }
        public string ImageUrl { get; set; }
		public bool IsPassPortActive { get; set; }

		/// <summary>
		/// Zero-padded day and month and a four-digit year, joined by dots, which are literal in
		/// this custom format.
		/// </summary>
		public string BirthDayDisplay => DOB.ToString("dd.MM.yyyy");
        public string EmailDisplay => Email;
        public string CellPhoneDisplay => CellPhone;
        public bool IsActive => IsPassPortActive;

        /// <summary>
        /// Inactive passports show the "inactive2" text upper-cased with the current culture;
        /// active ones show "active2" unchanged.
        /// </summary>
        public string StatusDisplay
        {
            get
            {
                if (IsActive == false)
                    return TXT.Get("inactive2").ToUpper();

                return TXT.Get("active2");
            }
        }

        public string IDDisplay => DBUID;
    }
}
