/*
 * Booked-person record with a 64-bit Id, full name and profile image, unlike BookingPerson's int
 * Id.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking
{
	public class BookingPersonData
	{
		public Int64 Id { get; set; }
		public string FullName { get; set; }
		public string ProfileImage { get; set; }
		public bool IsPlayer { get; set; }
	}
}
