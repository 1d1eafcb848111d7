/*
 * Section header adding an array of header item strings and an item size that defaults to 24.
 */
namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class PoolPositionSectionHeaderConfiguration : ListSectionHeaderConfiguration
	{
		public PoolPositionSectionHeaderConfiguration ()
		{
		}

		public string[] HeaderItems { get; set; }

		public float ItemSize { get; set; } = 24;
	}
}
