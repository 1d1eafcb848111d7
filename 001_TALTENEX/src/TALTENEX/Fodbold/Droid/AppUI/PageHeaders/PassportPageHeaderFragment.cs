/*
 * Adds a passport header, built from the given configuration, to the page-header stack and passes
 * title and image refreshes on to that view. The parameterless constructor leaves the
 * configuration null.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class PassportPageHeaderFragment : PageHeaderFragment
    {
        private PassportHeaderConfiguration _configuration;
        public PassportPageHeaderFragment(PassportHeaderConfiguration configuration)
        {
            _configuration = configuration;
        }
        public PassportPageHeaderFragment() { }

        /// <summary>
        /// HeaderView is set here during OnViewCreated, so both update methods need the view to
        /// have been created.
        /// </summary>
        protected override void InitView()
        {
            HeaderView = PageHeaderFactory.AddPassport(StackView, _configuration);
        }

        public void UpdateTitle(string status)
        {
            (HeaderView as PassportPageHeaderView).UpdateTitle();
        }

        public void UpdateImage()
        {
            (HeaderView as PassportPageHeaderView).UpdateImage();
        }
    }
}
