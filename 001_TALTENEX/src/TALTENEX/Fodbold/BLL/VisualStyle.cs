/*
 * Default is 0, so unset values select Default, not MaterialDesign.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum VisualStyle{
		
		Default,
		MaterialDesign

	}

}
