/*
 * Page-header fragment for team statistics whose InitView has the factory add the statistics
 * header to its stack. UpdateTitle forwards a new club, person type and team logo to that header
 * view.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class TeamStatisticsHeaderFragment : PageHeaderFragment
    {
        private TeamStatisticsHeaderConfiguration _configuration;

        public TeamStatisticsHeaderFragment()
        {
        }

        public TeamStatisticsHeaderFragment(TeamStatisticsHeaderConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void InitView()
        {
            HeaderView = PageHeaderFactory.AddStatistik(StackView, _configuration);
        }

        /// <summary>
        /// HeaderView is assigned only by InitView, so this works only after InitView and only
        /// while HeaderView is a TeamStatisticsHeaderView.
        /// </summary>
        public void UpdateTitle(string club, string personType, string teamLogoUrl)
        {
            (HeaderView as TeamStatisticsHeaderView).UpdateTitle(club, personType, teamLogoUrl);
        }
    }
}
