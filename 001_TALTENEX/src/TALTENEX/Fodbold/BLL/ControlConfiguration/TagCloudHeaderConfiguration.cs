/*
 * Page header configuration that adds only an array of tag strings.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class TagCloudHeaderConfiguration : PageHeaderConfiguration
	{
        public string[] Tags { get; set; }
    }
}
