/*
 * Adds a pool header, built from its configuration, to the page-header stack and passes
 * header-button updates to that view. HeaderView is set in InitView during OnViewCreated, so
 * UpdateHeaderButtons needs the view to have been created first.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class PoolPageHeaderFragment : PageHeaderFragment
    {
        private PoolPageHeaderConfiguration _configuration;

        public PoolPageHeaderFragment(PoolPageHeaderConfiguration configuration)
        {
            _configuration = configuration;
        }
        public PoolPageHeaderFragment() { }

        protected override void InitView()
        {
            HeaderView = PageHeaderFactory.AddPool(StackView, _configuration);
        }

        public void UpdateHeaderButtons(List<AlreTor.BLL.ControlConfiguration.IControlConfiguration> configurations)
        {
            (HeaderView as PoolPageHeaderView).UpdatePageHeaderButtons(configurations);
        }
    }
}
