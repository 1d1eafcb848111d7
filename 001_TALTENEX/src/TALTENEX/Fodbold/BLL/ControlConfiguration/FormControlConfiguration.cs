/*
 * Nullable outer side margins for form controls that inherit them; null means no value was set.
 */
namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	// MARK: Abstract
	public class FormControlConfiguration
	{
		public float? LeftOuterMargin { get; set; }

		public float? RightOuterMargin { get; set; }
	}
}
