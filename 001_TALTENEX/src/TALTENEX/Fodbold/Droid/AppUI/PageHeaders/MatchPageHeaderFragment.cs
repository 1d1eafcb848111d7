/*
 * Builds the page header for an ordinary match page. The fragment stores the configuration passed
 * to its constructor. In InitView it has PageHeaderFactory.AddMatch add the header to StackView
 * and keeps the result as HeaderView.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.ViewModels;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class MatchPageHeaderFragment : PageHeaderFragment
    {
        private MatchPageHeaderConfiguration _configuration;
        public MatchPageHeaderFragment(MatchPageHeaderConfiguration configuration) : base()
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Leaves _configuration null, and that null is what InitView hands to the factory.
        /// </summary>
        public MatchPageHeaderFragment() : base()
        {
        }

        protected override void InitView()
        {
            HeaderView = PageHeaderFactory.AddMatch(StackView, _configuration);
        }
    }
}
