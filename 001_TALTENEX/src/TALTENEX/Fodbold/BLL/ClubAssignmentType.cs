/*
 * Explicit codes 129 and 140; no member holds zero, the default.
 */
namespace TALTENEX.Fodbold.BLL{
    
    public enum ClubAssignmentType {

		Livescore				= 129,
		PracticeMatch			= 140,

    }

}
