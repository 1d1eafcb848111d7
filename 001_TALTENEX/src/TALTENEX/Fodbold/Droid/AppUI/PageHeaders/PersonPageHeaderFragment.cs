/*
 * Adds a person header, built from the configuration, to the page-header stack and forwards image
 * and header-button updates to that view. UpdateHeaderButtons is skipped while HeaderView is still
 * null.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class PersonPageHeaderFragment : PageHeaderFragment
    {
        private PersonPageHeaderConfiguration _configuration;

        public PersonPageHeaderFragment(PersonPageHeaderConfiguration configuration)
        {
            _configuration = configuration;
        }
        public PersonPageHeaderFragment() { }

        protected override void InitView()
        {
            HeaderView = PageHeaderFactory.AddPerson(StackView, _configuration);
        }

        /// <summary>
        /// The URL goes straight to the view and is not stored there. A later full redraw of the
        /// view picks its picture from its own sources again.
        /// </summary>
        public void UpdateImage(string imageUrl)
        {
            (HeaderView as PersonPageHeaderView).UpdateImage(imageUrl);
                }

        public void UpdateHeaderButtons(List<AlreTor.BLL.ControlConfiguration.IControlConfiguration> configurations)
        {
            if(HeaderView != null)
            {
                (HeaderView as PersonPageHeaderView).UpdatePageHeaderControlsAcces(configurations);
            }
        }
    }
}
