/*
 * Covers MatchViewModel loading and header behaviour. One test makes a club match request fail by
 * pointing the backend at a closed local port. The other builds a referee match view model offline
 * and clicks its tabs. Both swap the shared Lib.AppResources and restore it in a finally block,
 * and the Backend collection keeps these global changes from overlapping other backend tests.
 */
using System.Net;
using System.Net.Sockets;
using System.Reactive.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    [Collection("Backend")]
    public class MatchViewModelTests
    {
        [Fact]
        public async Task A_club_match_request_that_gets_no_connection_leaves_the_match_page_not_busy()
        {
            // Binding to port 0 lets the OS pick a free port, and stopping the listener at once
            // leaves a port that nothing listens on, so the request fails to connect instead of
            // getting a reply.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var savedBackend = Environment.GetEnvironmentVariable(ServiceProxy.BackendSettingName);
            var savedIsTest = ServiceInfo.IsTest;
            var saved = Lib.AppResources;
            // These settings are restored in the finally below, even when an assertion fails.
            Environment.SetEnvironmentVariable(ServiceProxy.BackendSettingName, $"http://127.0.0.1:{closedPort}");
            ServiceInfo.IsTest = false;
            Lib.AppResources = new DeviceSeven();
            try
            {
                var vm = new MatchViewModel(800, 301);

                // WaitAsync caps the wait at 10 seconds, so a request that never completes fails
                // the test instead of hanging the run.
                await vm.GetMatch.Execute().ToTask().WaitAsync(TimeSpan.FromSeconds(10));

                // The failed connection must still clear the busy flag and leave no match loaded.
                Assert.False(vm.IsBusy);
                Assert.Null(vm.Match);
            }
            finally
            {
                Environment.SetEnvironmentVariable(ServiceProxy.BackendSettingName, savedBackend);
                ServiceInfo.IsTest = savedIsTest;
                Lib.AppResources = saved;
            }
        }

        class DeviceSeven : FodboldAppResourceDelegate
        {
            public override TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Device GetDevice() => new() { ID = 7 };
        }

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
                // The tab bar gets its own do-nothing handler before its items are clicked.
                tabBar.ItemClicked = _ => { };

                // After switching to tab 3 and back to tab 0, the header's child controls must
                // still hold one button group, not one for each visit.
                tabBar.ItemModels[3].ItemClicked(tabBar.ItemModels[3]);
                tabBar.ItemModels[0].ItemClicked(tabBar.ItemModels[0]);

                Assert.Single(header.ChildControlConfigurations.OfType<ButtonGroupConfiguration>());
            }
            finally { Lib.AppResources = saved; }
        }
    }
}
