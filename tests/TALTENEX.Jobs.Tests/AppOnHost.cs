// Test helper: the app started once, as the host example (stubs/AndroidHost) starts it, on a main
// thread of its own, with the backend stand-in (stubs/Backend) in this process answering from a
// data folder that the tests write. Each job test writes the answers of its routes, then drives the
// app with the host example's steps (tap, type, back, link) and reads the printed screen.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Stubs.Backend;
using Xunit;

// The app and the backend setting are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TALTENEX.Jobs.Tests
{
    public sealed class AppOnHost
    {
        static readonly Lazy<AppOnHost> shared = new(() => new AppOnHost());

        /// <summary>The one started app; the first use starts it.</summary>
        public static AppOnHost Shared => shared.Value;

        readonly BlockingCollection<Action> work = new();
        readonly string url;
        Android.App.Application app;

        public BackendServer Backend { get; } = new();

        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "taltenex-host-" + Guid.NewGuid().ToString("N"));

        /// <summary>The front page's news, as the start test's data gives them.</summary>
        public static readonly string[] FeedHeadlines = { "Pokalfinalen er klar", "Ny træner i U19" };

        AppOnHost()
        {
            // The app's local database goes to $HOME/Documents: a home of its own.
            Environment.SetEnvironmentVariable("HOME", Path.Combine(DataFolder, "home"));
            Directory.CreateDirectory(Path.Combine(DataFolder, "home", "Documents"));
            WriteStartData();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Backend.Start(DataFolder, port);
            url = $"http://127.0.0.1:{port}";

            var started = new TaskCompletionSource();
            var main = new Thread(() =>
            {
                try
                {
                    UseBackend();
                    app = AndroidHost.Host.Start();
                    started.SetResult();
                }
                catch (Exception e)
                {
                    started.SetException(e);
                    return;
                }
                while (true)
                {
                    if (work.TryTake(out var next, 20))
                        next();
                    else
                        Android.OS.Looper.MainLooper.RunQueued();
                }
            }) { IsBackground = true, Name = "main" };
            main.Start();
            started.Task.GetAwaiter().GetResult();
        }

        // Another test may have pointed the service proxy elsewhere meanwhile.
        void UseBackend() => Environment.SetEnvironmentVariable(global::AlreTor.BLL.DAL.Remote.Service.ServiceProxy.BackendSettingName, url);

        /// <summary>Writes the answer of a route: `host/path[@query].json|xml` under the data folder.</summary>
        public void Answer(string route, string body)
        {
            var file = Path.Combine(DataFolder, route);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, body);
        }

        /// <summary>Runs on the app's main thread and waits for it.</summary>
        public T Run<T>(Func<Android.App.Application, T> action)
        {
            var done = new TaskCompletionSource<T>();
            work.Add(() =>
            {
                UseBackend();
                try { done.SetResult(action(app)); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public string Screen() => Run(_ => AndroidHost.Host.Screen());

        /// <summary>Closes what is open above the main feed (a job test's first step); the screen then.</summary>
        public string ToMainFeed() => Run(_ =>
        {
            while (Android.App.ActivityStack.Top is { } top && top is not TALTENEX.Fodbold.Droid.AppUI.Root.MainFeedFragmentHostActivity)
            {
                top.Finish();
                AndroidHost.Host.Settle();
            }
            return AndroidHost.Host.Screen();
        });

        /// <summary>One host step; the screen after it, or null when the step found no view.</summary>
        public string Do(string step) => Run(a => AndroidHost.Host.Do(a, step) ? AndroidHost.Host.Screen() : null);

        /// <summary>The drawer header's first label: LOG IND, or the logged-in user's name.</summary>
        public static string HeaderName(string screen)
        {
            var lines = screen.Split('\n');
            var header = Array.FindIndex(lines, l => l.Contains("MainMenuHeaderView"));
            var label = lines.Skip(header).First(l => l.Contains("FDKLabel \""));
            return label[(label.IndexOf('"') + 1)..label.LastIndexOf('"')];
        }

        /// <summary>Opens a main-menu item from the drawer: its category first, when the item is not shown yet.</summary>
        public string FromMenu(string category, string item)
        {
            if (!Screen().Contains($"TextView \"{item}\""))
                Assert.NotNull(Do("tap:" + category));
            var screen = Do("tap:" + item);
            Assert.NotNull(screen);
            return screen;
        }

        /// <summary>The request bodies posted to a route (its path ends so) since the start.</summary>
        public List<string> Posted(string pathEnd) => Backend.Requests.Where(r => r.Path.Split('?')[0].EndsWith(pathEnd)).Select(r => r.Body).ToList();

        void WriteStartData()
        {
            Answer("appservice.football-app.example/UpdateDeviceData.xml",
                "<Device><ID>7</ID><inserted>2026-12-01T10:00:00</inserted><NoExpire>0</NoExpire><SubscriptionDateTo>2026-06-01T00:00:00</SubscriptionDateTo><ForceVersionUpdate>false</ForceVersionUpdate><ClubSearchThrottle>650</ClubSearchThrottle><MaxImageUploadSizePx>1600</MaxImageUploadSizePx><MaxImageUploadCompression>80</MaxImageUploadCompression><AcceptNotification>true</AcceptNotification></Device>");
            Answer("webapi.club.example/api/Device/GetDidomiCmpEnabled.json", "false");
            Answer("appservice.football-app.example/GetSponsorBanners.xml", "<SponsorBanners><SponsorBanner><ID>41</ID><ReferenceNumber>FEED-41</ReferenceNumber><ImageUrl>https://sponsor.football-app.example/banners/feed.png</ImageUrl><Url>https://sponsor.example/kampagne</Url><Duration>10</Duration></SponsorBanner></SponsorBanners>");
            Directory.CreateDirectory(Path.Combine(DataFolder, "sponsor.football-app.example/banners"));
            File.WriteAllBytes(Path.Combine(DataFolder, "sponsor.football-app.example/banners/feed.png"), Convert.FromHexString("89504e470d0a1a0a0000000d49484452000000040000000208060000007fa87d630000001249444154789c633821a0f71f1933a00b00000fcd1029dbbf367f0000000049454e44ae426082"));
            Answer("webapi.club.example/api/Device/GetGemiusEnabled.json", "false");
            Answer("webapi.club.example/api/News/GetFeedList.json",
                "[" + string.Join(",", FeedHeadlines.Select((h, i) => $"{{\"Id\":{101 + i},\"Headline\":\"{h}\",\"PublishDate\":\"2026-12-1{2 - i}T18:00:00\",\"UnionId\":1,\"UnionName\":\"Fodboldforbundet\"}}")) + "]");
            foreach (var route in new[] { "Feed/GetListNationalTeamMatches", "Feed/GetListDelighters", "Page/GetListPageAds", "Menu/GetMenuList", "Match/GetMatchProgramLiveScoreUser", "PersonActivity/GetList" })
                Answer($"webapi.club.example/api/{route}.json", "[]");
        }
    }
}
