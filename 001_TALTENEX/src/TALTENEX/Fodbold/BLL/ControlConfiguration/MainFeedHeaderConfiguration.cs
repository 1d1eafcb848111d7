/*
 * Adds nothing to PageHeaderConfiguration; it only provides a distinct header type.
 */
namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MainFeedHeaderConfiguration : PageHeaderConfiguration
	{
		public MainFeedHeaderConfiguration ()
		{
		}
	}
}
