/*
 * Tests ViewModelBase behaviour: a page request that is delivered once and then cleared, an empty
 * sectioned list, a team groups page that stops reloading once its pager ends, and a match report
 * load that fails at the service. ViewModelBaseLoadingTests points the backend at a local test
 * server in its constructor and restores the saved settings in Dispose. Both classes sit in the
 * Backend collection, so their requests run one at a time with the other backend tests.
 */
using System.Reactive.Linq;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.RxUI;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Tests.AlreTor;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    // In the backend collection: the team groups page's own load must not reach another test's server.
    [Collection("Backend")]
    public class ViewModelBaseTests
    {
        [Fact]
        public void A_page_request_reaches_the_screen_once_and_is_kept_as_the_origin()
        {
            var vm = new ViewModelBase();
            var seen = new List<System.AppPageManager.PageRequest>();
            // WhenAnyValue first emits the current value, which is null here, so the null check
            // keeps only real requests.
            vm.WhenAnyValue(x => x.PageRequest).Subscribe(r => { if (r != null) seen.Add(r); });

            vm.RequestPage("NewsPage");

            Assert.Equal("NewsPage", Assert.Single(seen).PageName);
            // After delivery the request is set back to null, while PageRequestOrigin keeps the
            // very instance that was delivered.
            Assert.Null(vm.PageRequest);
            Assert.Same(seen[0], vm.PageRequestOrigin);
        }

        [Fact]
        public void An_empty_sectioned_list_with_forward_refresh_is_shown_empty()
        {
            // ForwardEnabled is turned on in the list refresh state before the list is set.
            var vm = new ViewModelBase { ListRefresh = new TALTENEX.Fodbold.BLL.ListRefresh.ListRefreshState(DateTime.Today, DateTime.Today) { ForwardEnabled = true } };

            vm.SectionedListItems = new List<List<TALTENEX.Fodbold.BLL.Model.ListItemModel>>();

            // With forward refresh enabled, setting an empty list must still leave it empty.
            Assert.Empty(vm.SectionedListItems);
        }

        [Fact]
        public async Task A_team_groups_page_ended_with_its_pager_no_longer_reloads_when_the_groups_change()
        {
            var vm = new TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam.HOEditTeamMemberGroupsViewModel(new TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO());
            // The half-second pause lets the page's own first load run before counting starts.
            await Task.Delay(500);
            var loads = 0;
            // Skip(1) drops the value that WhenAnyValue replays on subscribe, so only later
            // switches to busy count as loads.
            vm.WhenAnyValue(x => x.IsBusy).Skip(1).Where(b => b).Subscribe(_ => loads++);

            vm.OnParentPagerFinish();
            // This dirty message on this contract must not start a load once OnParentPagerFinish
            // has run.
            MessageBus.Current.SendMessage(true, "HOEditTeamMemberGroupListIsDirty");
            await Task.Delay(500);

            Assert.Equal(0, loads);
        }
    }

    [Collection("Backend")]
    public class ViewModelBaseLoadingTests : IDisposable
    {
        readonly ServiceProxyTests.TestServer server = new ServiceProxyTests.TestServer();
        readonly string savedBackend = Environment.GetEnvironmentVariable(ServiceProxy.BackendSettingName);
        readonly ServiceInfo savedService = ServiceInfo.DefaultService;
        readonly bool savedIsTest = ServiceInfo.IsTest;

        public ViewModelBaseLoadingTests()
        {
            Environment.SetEnvironmentVariable(ServiceProxy.BackendSettingName, server.Url);
            ServiceInfo.IsTest = false;
            ServiceInfo.DefaultService = new ServiceInfo("https://appservice.football-app.example");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(ServiceProxy.BackendSettingName, savedBackend);
            ServiceInfo.DefaultService = savedService;
            ServiceInfo.IsTest = savedIsTest;
            server.Dispose();
        }

        [Fact]
        public async Task A_match_report_the_service_cannot_give_is_busy_while_loading_then_tells_the_error_and_opens_nothing()
        {
            // The only queued reply is a 500 with an empty body.
            server.Replies.Enqueue((500, ""));
            var vm = new ViewModelBase();
            var busy = new List<bool>();
            var idle = new TaskCompletionSource();
            // Each busy change after the initial value is recorded, and the first false completes
            // idle.
            vm.WhenAnyValue(x => x.IsBusy).Skip(1).Subscribe(b => { busy.Add(b); if (!b) idle.TrySetResult(); });
            var opened = false;
            vm.WhenAnyValue(x => x.InvokeUIMethodRequest).Subscribe(r => opened |= r != null);
            var told = new TaskCompletionSource<RxInteraction.Command>();
            // The handler captures the alert and sets an output so the interaction completes, and
            // the using disposes the registration when the test ends.
            using var handler = RxInteraction.Interactions.LegacyUserMessages.RegisterHandler(i =>
            {
                told.TrySetResult(i.Input);
                i.SetOutput(default);
            });

            vm.BeginOpenMatchReport(4711);
            // The alert is awaited before the idle signal, and both waits are capped at 10
            // seconds.
            var alert = await told.Task.WaitAsync(TimeSpan.FromSeconds(10));
            await idle.Task.WaitAsync(TimeSpan.FromSeconds(10));

            // The request path starts with the service host and the method name, followed by the
            // report id 4711.
            Assert.StartsWith("/appservice.football-app.example/GetMatchWithPerson/4711/", server.Last.RawUrl);
            Assert.Equal(TXT.DefaultErrorMessage, alert.Message);
            // Busy must turn on exactly once and off exactly once, in that order.
            Assert.Equal(new[] { true, false }, busy);
            Assert.False(opened);
        }
    }
}
