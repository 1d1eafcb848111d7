/*
 * Button color schemes; None is 0, the default for unset fields.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum HOButtonColorScheme {
		None, 
		Green, 
		Orange, 
		Red, 
		Gray, 
		White,
        LightGray,
        LightGrayRed,
        LightGrayDarkGray
	}

}
