/*
 * Pairs a gender id and name with a localised description chosen by Id.
 */
using System.ComponentModel;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class PersonGender
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Description
		{
			get
			{
				// 0, 1 and 2 map to the male, female and other texts; any other Id, such as 3 or
				// -1, gives TXT.NotChosen, and Name is never consulted.
				switch (Id)
				{
					case 0:
						return TXT.Get("user_gender_male");
					case 1:
						return TXT.Get("user_gender_female");
					case 2:
						return TXT.Get("user_gender_other");
					default:
						return TXT.NotChosen;
				}
			}
		}
	}
}
