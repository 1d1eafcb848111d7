/*
 * Icon choices; None is explicitly 0 and the rest follow in declared order, so inserting a member
 * shifts every later numeric value.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum IconType { 
		
		None=0, 
		
		Checkmark, 
		WhiteCross, 
		WhiteDash, 
		WhitePlus, 
		ChevronRight, 
		Settings, 
		Notifications_Outline, 
		Add, 
		Calendar, 
		CalendarAdd, 
		Help_Outline, 
		Share, 
		Pencil, 
		Message, 
		Envelope, 
		UserAccount, 
		Archive, 
		Unarchive, 
		Delete, 
		Sort, 
        Reply, 
		Team, 
		MagnifierGlass, 
        Football, 
        Instructor
	}

}
