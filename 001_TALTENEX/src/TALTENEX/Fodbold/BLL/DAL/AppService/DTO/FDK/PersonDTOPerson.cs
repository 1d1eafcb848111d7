/*
 * Data holder for one person record; PersonModel.FromPerson turns it into a PersonModel.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class PersonDTOPerson
    {
        /// <summary>
        /// FromPerson casts this to long, dropping any fraction and throwing OverflowException
        /// outside the long range.
        /// </summary>
        public decimal Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string NickName { get; set; }

        public int Gender { get; set; }

        public DateTime DOB { get; set; }

        public string ImageUrl { get; set; }

        public string Email { get; set; }

        public string Mobile { get; set; }

        public string Address { get; set; }

        public string ZipCity { get; set; }

        /// <summary>
        /// Null is read as false by FromPerson.
        /// </summary>
        public bool? ReceiveEmailAndSMSFromClub { get; set; }
    }
}
