using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    public class MatchViewModelTests
    {
        [Fact]
        public void A_referee_match_that_allows_removal_keeps_one_remove_button_as_its_tabs_are_clicked()
        {
            var match = UnifiedMatch.From(new RefMatchProgramDTO { RefereeMatch = new RefMatchDTO { ID = 7101, PoolId = 51, ShowRemoveButton = true } });
            // The page header's tab bar asks the app for its font.
            var saved = Lib.AppResources;
            Lib.AppResources = new FodboldAppResourceDelegate();
            try
            {
                var vm = new MatchViewModel(match);
                var header = (MatchPageHeaderConfiguration)vm.PageHeaderItems[0].Extras;
                var tabBar = (TabBarConfiguration)vm.PageHeaderItems[1].Extras;
                tabBar.ItemClicked = _ => { };

                tabBar.ItemModels[3].ItemClicked(tabBar.ItemModels[3]);
                tabBar.ItemModels[0].ItemClicked(tabBar.ItemModels[0]);

                Assert.Single(header.ChildControlConfigurations.OfType<ButtonGroupConfiguration>());
            }
            finally { Lib.AppResources = saved; }
        }
    }
}
