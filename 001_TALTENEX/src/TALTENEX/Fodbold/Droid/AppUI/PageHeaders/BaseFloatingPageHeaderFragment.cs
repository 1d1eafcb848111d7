/*
 * Hosts a BaseFloatingHeaderView. InitView has PageHeaderFactory add one to the stack view using
 * the stored configuration, and the public methods forward title and header-button changes to that
 * view.
 */
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class BaseFloatingPageHeaderFragment : PageHeaderFragment
    {
        PageHeaderConfiguration _configuration;

        public BaseFloatingPageHeaderFragment() { }
        public BaseFloatingPageHeaderFragment(PageHeaderConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void InitView()
        {
            HeaderView = PageHeaderFactory.AddBaseFloating(StackView, _configuration);
        }

        public void UpdateTitle(string title, string sub)
        {
            (HeaderView as BaseFloatingHeaderView).UpdateTitle(title, sub);
        }

        public void UpdateHeaderButtons(List<IControlConfiguration> configurations)
        {
            // Button updates are ignored until InitView has created the header view.
            if (HeaderView != null)
            {
                (HeaderView as BaseFloatingHeaderView).UpdatePageHeaderControlsAcces(configurations);
            }
        }
        
    }
}
