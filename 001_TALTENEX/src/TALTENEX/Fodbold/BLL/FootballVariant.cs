/*
 * Normal is 0 and so the default; Futsal is 1.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum FootballVariant{

	    Normal,
	    Futsal

    }

}
