/*
 * Checks that ServiceAPI calls reach the backend in the expected shape, using a local test server
 * that records each request and answers from a queue of canned status and body pairs. Each test
 * instance points the backend setting at that server and replaces the global ServiceInfo settings
 * in its constructor. Dispose puts the saved values back and stops the server, so every test runs
 * in the order save, redirect, run, restore.
 */
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Tests.AlreTor;
using Xunit;

namespace TALTENEX.Tests.DAL
{
    /// <summary>
    /// xUnit runs tests in the same Backend collection one at a time, so these process-wide
    /// environment and ServiceInfo changes cannot overlap other backend tests.
    /// </summary>
    [Collection("Backend")]
    public class ServiceAPITests : IDisposable
    {
        readonly ServiceProxyTests.TestServer server = new ServiceProxyTests.TestServer();
        /// <summary>
        /// Field initializers run before the constructor body, so these fields hold the settings as
        /// they were before the redirect below.
        /// </summary>
        readonly string savedBackend = Environment.GetEnvironmentVariable(ServiceProxy.BackendSettingName);
        readonly ServiceInfo savedService = ServiceInfo.DefaultService;
        readonly bool savedIsTest = ServiceInfo.IsTest;

        public ServiceAPITests()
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
        public async Task Updating_a_team_absence_sends_the_callers_remove_from_activities_choice()
        {
            server.Replies.Enqueue((200, "{\"IsSuccess\":true}"));
            var saved = TALTENEX.Fodbold.BLL.Lib.AppResources;
            TALTENEX.Fodbold.BLL.Lib.AppResources = new DeviceSeven();
            // The finally puts the original app resources back even if the call throws, because
            // Lib.AppResources is shared by every later test.
            try { await ServiceAPI.HOTeamActivity.UpdateHOTeamAbsence(5, 77, Guid.Empty, 9001, 0, 0, "Syg", true); }
            finally { TALTENEX.Fodbold.BLL.Lib.AppResources = saved; }

            // A C# bool formats as True, so passing true as the last argument must appear in the
            // query string exactly as removeFromActivities=True.
            Assert.Contains("removeFromActivities=True", server.Last.RawUrl);
        }

        /// <summary>
        /// While this delegate is installed, any device lookup gets a device with ID 7.
        /// </summary>
        class DeviceSeven : TALTENEX.Fodbold.BLL.FodboldAppResourceDelegate
        {
            public override TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Device GetDevice() => new() { ID = 7 };
        }

        [Fact]
        public async Task The_team_card_access_check_posts_its_ids_to_the_app_service_and_returns_its_answer()
        {
            server.Replies.Enqueue((200, "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>ok</Message><Data /></DBReturn>"));

            var result = await ServiceAPI.MatchTeamCard.GetHasAccessToMatchTeamCard(11, 22, 33, 44L);

            Assert.Equal("POST", server.Last.Method);
            Assert.Equal("/appservice.football-app.example/GetHasAccessToMatchTeamCard", server.Last.RawUrl);
            // The four ids go out in argument order as Match, Pool, Team and Person inside one
            // Payload element, and the long 44L is written as plain 44.
            Assert.Contains("<Payload><Match>11</Match><Pool>22</Pool><Team>33</Team><Person>44</Person></Payload>", server.Last.Body);
            // Parsed says the XML reply could be read at all, which is separate from the IsSuccess
            // flag the reply carried.
            Assert.True(result.Parsed);
            Assert.True(result.IsSuccess);
            Assert.Equal(1, result.Value);
            Assert.Equal("ok", result.Message);
        }
    }
}
