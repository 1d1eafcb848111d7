/*
 * Gender choice; Male is 0, so an unset field reads Male.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum FodaGender {
		Male,
		Female,
		Other,
	}

}
