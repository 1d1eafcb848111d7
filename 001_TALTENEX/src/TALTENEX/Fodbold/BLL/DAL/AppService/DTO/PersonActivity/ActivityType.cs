/*
 * Person activity codes 1 to 6; zero, the default value, has no member.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity{

    public enum ActivityType{

	    Kamp	    =  1,
	    KampKlar	=  2,
	    Dommerkamp	=  3,
	    Dommerstævne = 4,
	    KlubAktivitet= 5,
	    Info	    =  6

    }

}
