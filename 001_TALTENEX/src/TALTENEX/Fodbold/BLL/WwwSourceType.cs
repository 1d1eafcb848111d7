/*
 * Sits in namespace AlreTor.BLL, not TALTENEX.Fodbold.BLL; DirectUrl is 0, the default.
 */
namespace AlreTor.BLL{

	public enum WwwSourceType{

		DirectUrl,
		ServiceProvided,
		HtmlText

	}

}
