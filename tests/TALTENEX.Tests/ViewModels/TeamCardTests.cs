/*
 * Checks that loading team card players turns each player in the service reply into a flat list
 * item whose text is the player's full name. The constructor redirects the backend setting and
 * ServiceInfo globals to a local test server that answers from a queue, and Dispose restores them
 * and stops the server. The Backend collection keeps these process-wide changes from overlapping
 * other backend tests.
 */
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Tests.AlreTor;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    [Collection("Backend")]
    public class TeamCardTests : IDisposable
    {
        readonly ServiceProxyTests.TestServer server = new ServiceProxyTests.TestServer();
        readonly string savedBackend = Environment.GetEnvironmentVariable(ServiceProxy.BackendSettingName);
        readonly ServiceInfo savedService = ServiceInfo.DefaultService;
        readonly bool savedIsTest = ServiceInfo.IsTest;

        public TeamCardTests()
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
        public async Task The_loaded_team_card_players_become_list_items_with_their_names()
        {
            // One player is queued, so exactly one list item should come out.
            server.Replies.Enqueue((200, "<ArrayOfMatchTeamCardPlayer><MatchTeamCardPlayer><ID>1</ID><PersonId>9101</PersonId><PersonFirstName>Mikkel</PersonFirstName><PersonLastName>Uhre</PersonLastName><Number>9</Number></MatchTeamCardPlayer></ArrayOfMatchTeamCardPlayer>"));
            // The view model gets an empty match and an empty team card, and the player load is
            // run by hand below.
            var vm = new TeamCardViewModel(new UnifiedMatch()) { TeamCard = new MatchTeamCardDTO() };

            await vm.GetTeamCardPlayers.Execute().ToTask().WaitAsync(TimeSpan.FromSeconds(10));

            // The nested Single calls require exactly one list item carrying exactly one text
            // detail, built from the first and last name with a space between.
            Assert.Equal("Mikkel Uhre", Assert.Single(Assert.Single(vm.FlatListItems).TextDetails).Text);
        }
    }
}
