/*
 * Exercises the national team view models against a local test server that replays queued status
 * and body pairs. The tests cover a match list that recovers after a bad first load, player and
 * match requests that get a 404, and a match that loads. The constructor points the backend
 * setting and ServiceInfo globals at the server, and Dispose restores them and stops the server.
 * The Backend collection runs these tests one at a time with the other backend tests. Each wait is
 * capped at 10 seconds, so a stalled command fails instead of hanging.
 */
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using TALTENEX.Fodbold.BLL.ViewModels.NTeam;
using TALTENEX.Tests.AlreTor;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    [Collection("Backend")]
    public class NTeamMatchListTests : IDisposable
    {
        readonly ServiceProxyTests.TestServer server = new ServiceProxyTests.TestServer();
        readonly string savedBackend = Environment.GetEnvironmentVariable(ServiceProxy.BackendSettingName);
        readonly ServiceInfo savedService = ServiceInfo.DefaultService;
        readonly bool savedIsTest = ServiceInfo.IsTest;

        public NTeamMatchListTests()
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
        public async Task After_a_failed_load_the_national_team_match_list_loads_again()
        {
            // The first load gets an empty reply, which the match search cannot read.
            server.Replies.Enqueue((200, ""));
            // The second reply, used by the reload, is a result holding one match with Id 9001.
            server.Replies.Enqueue((200, "<Result><m_Item1><Match><Id>9001</Id><MatchDate>2027-03-25T00:00:00</MatchDate><MatchTime>20:45</MatchTime><HomeTeam>Danmark</HomeTeam><AwayTeam>Skotland</AwayTeam><PlacementId>1</PlacementId><lReferees/><lPlayers/><lEvents/></Match></m_Item1></Result>"));

            // The constructor starts the first load itself, with no Execute call.
            var vm = new NTeamMatchListViewModel(Gender.Male, new NTeamTeamTypeDTO { Id = 330, Name = "A-landsholdet" }, 2027, 2028);
            // Polls up to 500 times at 20 ms, about 10 seconds, for that first request to reach
            // the server.
            for (var i = 0; i < 500 && server.Requests.Count == 0; i++) await Task.Delay(20);
            // Waiting until the failed load stops executing makes the call below a separate run of
            // the command.
            await vm.GetMatches.IsExecuting.Where(x => !x).FirstAsync().ToTask().WaitAsync(TimeSpan.FromSeconds(10));

            // Execute yields the command's result, the loaded matches, which must be the single
            // match from the second reply.
            var again = await vm.GetMatches.Execute().ToTask().WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Equal(9001, Assert.Single(again).Id);
        }

        [Fact]
        public async Task A_player_request_with_no_answer_leaves_the_player_page_not_busy()
        {
            // A 404 with an empty body is the only reply queued.
            server.Replies.Enqueue((404, ""));
            var vm = new NTeamPlayerViewModel(new NTeamPlayerDTO { Id = 577 }, Gender.Male, new NTeamTeamTypeDTO { Id = 330, Name = "A-landsholdet" });

            await vm.GetPlayer.Execute().ToTask().WaitAsync(TimeSpan.FromSeconds(10));

            // The failed request must still end with the busy flag cleared and no player set.
            Assert.False(vm.IsBusy);
            Assert.Null(vm.Player);
        }

        [Fact]
        public async Task A_national_match_request_with_no_answer_leaves_the_match_page_not_busy()
        {
            server.Replies.Enqueue((404, ""));
            var vm = new MatchViewModel(9001, Gender.Male, new NTeamTeamTypeDTO { Id = 330, Name = "A-landsholdet" });

            await vm.GetNationalMatch.Execute().ToTask().WaitAsync(TimeSpan.FromSeconds(10));

            // As with the player page, the 404 must leave the match page not busy and without a
            // match.
            Assert.False(vm.IsBusy);
            Assert.Null(vm.Match);
        }

        [Fact]
        public async Task A_loaded_national_match_is_what_the_match_request_gives()
        {
            // A single national team match with Id 900 is queued as the reply.
            server.Replies.Enqueue((200, "<NationalTeamMatch><Id>900</Id><MatchName>Landskamp</MatchName><MatchDate>2026-12-20T00:00:00</MatchDate><MatchTime>18:00</MatchTime><HomeTeam>Danmark</HomeTeam><AwayTeam>Sverige</AwayTeam><PlacementId>1</PlacementId><lReferees/><lPlayers/><lEvents/></NationalTeamMatch>"));
            var vm = new MatchViewModel(900, Gender.Male, new NTeamTeamTypeDTO { Id = 330, Name = "A-landsholdet" });
            // The loaded match builds the page header, whose tab bar asks the app for its font.
            var saved = TALTENEX.Fodbold.BLL.Lib.AppResources;
            // Restored in the finally below, so later tests see the previous app resources.
            TALTENEX.Fodbold.BLL.Lib.AppResources = new TALTENEX.Fodbold.BLL.FodboldAppResourceDelegate();
            try
            {
                var match = await vm.GetNationalMatch.Execute().ToTask().WaitAsync(TimeSpan.FromSeconds(10));

                Assert.NotNull(vm.Match);
                // The command's result and the stored Match must be the same object, not two
                // separately parsed copies.
                Assert.Same(vm.Match, match);
            }
            finally { TALTENEX.Fodbold.BLL.Lib.AppResources = saved; }
        }
    }
}
