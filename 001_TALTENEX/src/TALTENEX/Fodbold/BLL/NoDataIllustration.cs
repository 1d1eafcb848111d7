/*
 * Illustration choice; None is 0 and differs from Default, which is 1.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum NoDataIllustration { 
		
		None, 
		Default, 
		ProgrammerWorking, 
		EmptyTransparent, 
		Exception 
	}

}
