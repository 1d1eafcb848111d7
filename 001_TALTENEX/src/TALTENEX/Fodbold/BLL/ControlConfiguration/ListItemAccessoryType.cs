/*
 * Accessory kinds for list items; SSIconButtonView is 0, the default.
 */
namespace TALTENEX.Fodbold.BLL.ControlConfiguration{

	public enum ListItemAccessoryType { 
		
		SSIconButtonView, 
		Text, 
		Image, 
		CircularImage, 
		StatusTag,
		RawButton
		
	}

}
