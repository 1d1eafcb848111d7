/*
 * Sign-off scope; NotSet is 0, so the default means no choice made.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum TeamActivityAbsenceSignOffType{
    
        NotSet,
        AllActivities,
        PersonActivities,
        NoActivities  

    }

}
