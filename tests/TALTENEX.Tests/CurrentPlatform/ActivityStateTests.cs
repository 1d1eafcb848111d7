/*
 * Checks what an activity writes into its saved-state bundle: the production URL and the test user
 * name are expected in it, and neither password may appear as any value. Each test sets the static
 * service defaults and AppVersion. The fields capture them beforehand and Dispose restores them.
 * The Backend collection keeps these tests from running alongside the others in that collection.
 */
using System;
using System.Net;
using Android.OS;
using Android.Views;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service;
using Xunit;
using Version = AlreTor.BLL.Sys.Version;

namespace TALTENEX.Tests.CurrentPlatform
{
    [Collection("Backend")]
    public class ActivityStateTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so these fields capture the static values just
        /// before each test for Dispose to put back.
        /// </summary>
        readonly ServiceInfo savedService = ServiceInfo.DefaultService;
        readonly ServiceInfo savedTestService = ServiceInfo.DefaultTestService;
        readonly Version savedVersion = Global.AppVersion;

        public void Dispose()
        {
            ServiceInfo.DefaultService = savedService;
            ServiceInfo.DefaultTestService = savedTestService;
            Global.AppVersion = savedVersion;
        }

        class SavingActivity : ReactiveAppCompatActivityBase<View>
        {
            /// <summary>
            /// Saving is switched on here, and Save exposes the protected OnSaveInstanceState to
            /// the test.
            /// </summary>
            public SavingActivity() { SavedInstanceStateEnabled = true; }

            public void Save(Bundle outState) => OnSaveInstanceState(outState);
        }

        [Fact]
        public void Saved_state_keeps_the_services_and_user_names_but_no_password()
        {
            Global.AppVersion = new Version("1.0");
            ServiceInfo.DefaultService = new ServiceInfo("https://appservice.football-app.example", new NetworkCredential("AppService", "prod-secret"));
            ServiceInfo.DefaultTestService = new ServiceInfo("https://appservicetest.football-app.example", new NetworkCredential("AppService", "test-secret"));
            var state = new Bundle();

            new SavingActivity().Save(state);

            Assert.Equal("https://appservice.football-app.example", state.GetString("alretor_saved_serviceinfo_prod_url"));
            Assert.Equal("AppService", state.GetString("alretor_saved_serviceinfo_test_un"));
            // Every value in the bundle is checked, not just known keys, so no key may carry
            // either password.
            Assert.DoesNotContain(state.KeySet(), key => state.Get(key) is "prod-secret" or "test-secret");
        }
    }
}
