/*
 * Person page header that adds the person, an image URL, a placeholder image resource, a status
 * and a waist-up portrait flag.
 */
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class PersonPageHeaderConfiguration : PageHeaderConfiguration
	{
		public PersonPageHeaderConfiguration ()
		{			
		}

		public UnifiedPerson Person { get; set; }

		public string ImageUrl { get; set; }

		public string PlaceholderImageResource { get; set; }

		public string Status { get; set; }

		public bool WaistUpPortrait { get; set; }
	}
}
