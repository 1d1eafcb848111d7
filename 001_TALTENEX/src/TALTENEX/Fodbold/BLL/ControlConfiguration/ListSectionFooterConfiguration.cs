/*
 * Footer settings; Default returns a new instance on each read, with Height zero.
 */
namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class ListSectionFooterConfiguration
	{
		public float Height { get; set; }

		public static ListSectionFooterConfiguration Default => new ListSectionFooterConfiguration ();
	}
}
