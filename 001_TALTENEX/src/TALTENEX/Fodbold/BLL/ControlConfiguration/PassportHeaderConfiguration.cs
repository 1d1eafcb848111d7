/*
 * Passport header: a page header that adds the person, an image URL and a status string.
 */
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class PassportHeaderConfiguration : PageHeaderConfiguration
	{
		public PassportHeaderConfiguration ()
		{
		}

		public UnifiedPerson Person { get; set; }

		public string ImageUrl { get; set; }

		public string Status { get; set; }
	}
}
