/*
 * Page-header fragment that holds a tag-cloud configuration and, in InitView, has the factory add
 * the tag-cloud header to its stack.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class TagCloudHeaderFragment : PageHeaderFragment
    {
        private TagCloudHeaderConfiguration _configuration;

        public TagCloudHeaderFragment(TagCloudHeaderConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Leaves the configuration null, and InitView passes it on unchanged.
        /// </summary>
        public TagCloudHeaderFragment()
        {
        }

        protected override void InitView()
        {
            HeaderView = PageHeaderFactory.AddTagCloud(StackView, _configuration);
        }
    }
}
