/*
 * Capitalization mode; None is 0, the default; Words 1, Sentences 2.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum TextCapitalization{

		None,
    	Words, 
    	Sentences

	}

}
