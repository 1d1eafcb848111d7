/*
 * Background choices numbered by position; Turf is 0, the default.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum BackgroundImage {
	    Turf, 		    Atom, 		            AtomDimmed, 	TALTENEXWatermark, 	Splash, 	AtomA, AtomB, 		 
    }

}
