/*
 * Checks that the message center composer fetches recipients again after a failed fetch, against a
 * local test server that answers from a queue. The constructor redirects the backend setting and
 * the ServiceInfo globals to that server, and Dispose restores the saved values. The Backend
 * collection keeps other backend tests from running at the same time.
 */
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Tests.AlreTor;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    [Collection("Backend")]
    public class MessageCenterComposerTests : IDisposable
    {
        readonly ServiceProxyTests.TestServer server = new ServiceProxyTests.TestServer();
        readonly string savedBackend = Environment.GetEnvironmentVariable(ServiceProxy.BackendSettingName);
        readonly ServiceInfo savedService = ServiceInfo.DefaultService;
        readonly bool savedIsTest = ServiceInfo.IsTest;

        public MessageCenterComposerTests()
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
        public async Task After_a_failed_recipient_fetch_the_next_search_text_fetches_again()
        {
            // Replies are used in order: the first fetch gets a 404 and the second gets one
            // recipient with the Coach role.
            server.Replies.Enqueue((404, ""));
            server.Replies.Enqueue((200, "<MessageReceivers><MessageReceiver><Person><ID>9002</ID><FirstName>Mette</FirstName><LastName>Holm</LastName></Person><ShowText/><RelationPersonId/><Role>Coach</Role><lNotificationSettingType/></MessageReceiver></MessageReceivers>"));
            var vm = new MessageCenterComposerViewModel(new MessageCenterComposerConfigurationHO(MessageCenterComposerMode.HOTeam, 77, Guid.NewGuid(), TeamRole.Coach));

            // Setting the search text starts the fetch by itself, so the test polls up to 250
            // times at 20 ms, about 5 seconds, until the server has seen a request.
            vm.SearchString = "me";
            for (var i = 0; i < 250 && server.Requests.Count == 0; i++) await Task.Delay(20);
            // Waiting for IsExecuting to turn false makes sure the failed fetch has finished
            // before the search text changes again.
            await vm.GetMessageReceiverList.IsExecuting.Where(x => !x).FirstAsync().ToTask().WaitAsync(TimeSpan.FromSeconds(10));
            vm.SearchString = "met";
            // SearchedRecipients stays null until a fetch succeeds, so it is polled the same way.
            for (var i = 0; i < 250 && vm.SearchedRecipients == null; i++) await Task.Delay(20);

            // FullName joins the first and last name with a space, as the expected text shows.
            Assert.Equal("Mette Holm", Assert.Single(vm.SearchedRecipients).Person.FullName);
        }
    }
}
