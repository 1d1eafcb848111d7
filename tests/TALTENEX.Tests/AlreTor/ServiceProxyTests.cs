/*
 * Runs the service proxy and request classes against a loopback HTTP server to check what goes
 * over the wire: method, path, query string, headers and body, and how replies and error statuses
 * come back. Each test queues the reply it wants, makes one call, then reads what the server
 * recorded through Last. The backend setting is an environment variable, so the constructor clears
 * it and Dispose restores it. Tests in the Backend collection do not run in parallel with each
 * other.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Xunit;

namespace TALTENEX.Tests.AlreTor
{
    [Collection("Backend")]
    public class ServiceProxyTests : IDisposable
    {
        /// <summary>
        /// A tiny HTTP server on 127.0.0.1: answers every request with the next queued reply
        /// (200 "ok" when none) and keeps what it got.
        /// </summary>
        internal sealed class TestServer : IDisposable
        {
            /// <summary>
            /// One recorded request; the body is read in full as UTF-8 text.
            /// </summary>
            public record Received(string Method, string RawUrl, System.Collections.Specialized.NameValueCollection Headers, string Body);

            readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Replies are handed out first in, first out, one per incoming request.
            /// </summary>
            public readonly ConcurrentQueue<(int status, string body)> Replies = new();
            public readonly List<Received> Requests = new();
            public string Url { get; }

            public TestServer()
            {
                // A TcpListener bound to port 0 gets a free port from the operating system. It is
                // stopped at once so HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = $"http://127.0.0.1:{port}";
                listener.Prefixes.Add(Url + "/");
                listener.Start();
                // Serve runs in the background for the whole life of the server. The constructor
                // does not wait for it.
                _ = Task.Run(Serve);
            }

            async Task Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContextAsync throws once the listener is closed, so a failing wait ends
                    // the loop; this is how Dispose stops the server.
                    try { context = await listener.GetContextAsync(); } catch { return; }
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        // The list is locked because tests read it through Last on another thread
                        // while Serve adds to it.
                        lock (Requests) Requests.Add(new Received(context.Request.HttpMethod, context.Request.RawUrl, context.Request.Headers, reader.ReadToEnd()));
                    }
                    // With nothing queued every request gets 200 with body "ok", so tests that
                    // only inspect the request need not queue a reply.
                    var (status, body) = Replies.TryDequeue(out var reply) ? reply : (200, "ok");
                    context.Response.StatusCode = status;
                    var bytes = Encoding.UTF8.GetBytes(body);
                    await context.Response.OutputStream.WriteAsync(bytes);
                    // Closing the response sends it to the client before the loop waits for the
                    // next request.
                    context.Response.Close();
                }
            }

            /// <summary>
            /// Enumerable.Last throws when no request has arrived yet.
            /// </summary>
            public Received Last { get { lock (Requests) return Requests.Last(); } }

            public void Dispose() => listener.Close();
        }

        /// <summary>
        /// The tests read Parsed to see whether the reply was parsed. Value and Message are filled
        /// from the JSON fields of the same names.
        /// </summary>
        public class TestReturn : IDBReturnDTO
        {
            public bool Parsed { get; set; }
            public int Value { get; set; }
            public string Message { get; set; }
        }

        readonly TestServer server = new TestServer();
        /// <summary>
        /// The setting is read before the constructor clears it, so Dispose can put the outside
        /// value back.
        /// </summary>
        readonly string savedBackend = Environment.GetEnvironmentVariable(ServiceProxy.BackendSettingName);

        public ServiceProxyTests()
        {
            Environment.SetEnvironmentVariable(ServiceProxy.BackendSettingName, null);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(ServiceProxy.BackendSettingName, savedBackend);
            server.Dispose();
        }

        /// <summary>
        /// Every call goes to the test server with the path appended; Service("/api") gives the
        /// server URL followed by /api. The Accept header has no name here, yet the first test
        /// shows it arrives as Accept.
        /// </summary>
        ServiceInfo Service(string path = "") => new ServiceInfo(server.Url + path)
        {
            AuthorizationHeader = new RequestHttpHeader("Authorization", "Basic abc"),
            AcceptHeader = new RequestHttpHeader(null, RequestHttpHeader.AcceptApplicationJson)
        };

        [Fact]
        public async Task A_get_sends_the_method_path_parameters_query_and_service_headers_and_returns_the_reply()
        {
            server.Replies.Enqueue((200, "hello"));
            var proxy = new ServiceProxy<string>("Club/GetClubInfo", Service("/api"));
            proxy.AddRequestParameter(42);
            proxy.AddRequestParameter("a b");
            proxy.AddQueryStringParameter("deviceId", 7m);
            proxy.AddQueryStringParameter("id", 1);
            proxy.AddQueryStringParameter("id", 2);
            // An optional parameter with a null value is left out of the query string entirely, as
            // the expected URL shows.
            proxy.AddQueryStringParameter("teamId", null, optional: true);

            var reply = await proxy.Get();

            Assert.Equal("hello", reply);
            Assert.True(proxy.ResponseOK);
            var request = server.Last;
            Assert.Equal("GET", request.Method);
            // Request parameters become path segments in the order added, with the space escaped
            // as %20. The decimal 7m is written as 7, and a repeated key appears once per value.
            Assert.Equal("/api/Club/GetClubInfo/42/a%20b?deviceId=7&id=1&id=2", request.RawUrl);
            Assert.Equal("Basic abc", request.Headers["Authorization"]);
            Assert.Equal("application/json", request.Headers["Accept"]);
        }

        [Fact]
        public async Task A_payload_post_sends_its_items_as_xml_with_nested_items_as_elements()
        {
            var nested = new PostPayload();
            nested.AddItem("Number", 9);
            var payload = new PostPayload();
            payload.AddItem("Person", 12L);
            payload.AddItem("HasAssignment", true);
            payload.AddItem("Comment", "a < b");
            payload.AddItem("Formation", nested.ToNestedXml(true));
            // For an array item, each value is written as a child element with the given name,
            // here Id.
            payload.AddItem("Categories", new[] { 1, 2 }, "Id");

            await new ServiceProxy<string>("SaveThing", Service()).Post(payload);

            Assert.Equal("POST", server.Last.Method);
            // Items appear in the order added under a Payload root, and text is XML-escaped. Bool
            // values are written as lowercase true. The nested payload's XML goes in as elements
            // rather than escaped text.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><Payload><Person>12</Person><HasAssignment>true</HasAssignment>"
                + "<Comment>a &lt; b</Comment><Formation><Number>9</Number></Formation><Categories><Id>1</Id><Id>2</Id></Categories></Payload>", server.Last.Body);
        }

        [Fact]
        public async Task A_json_post_sends_the_items_as_an_object_and_the_reply_is_parsed()
        {
            server.Replies.Enqueue((200, "[{\"Value\":3,\"Message\":\"saved\"}]"));
            var proxy = new ServiceProxy<string>("User/GetUserByCredentials", Service());
            var payload = new PostPayload();
            payload.AddItem("UserName", "jens");
            payload.AddItem("Remember", true);

            // The server answers with a one-element JSON array, and ParseResponse still fills a
            // single TestReturn from it.
            var result = proxy.ParseResponse<TestReturn>(await proxy.PostJson(payload));

            Assert.Equal("{\"UserName\":\"jens\",\"Remember\":true}", server.Last.Body);
            Assert.Equal("application/json; charset=utf-8", server.Last.Headers["Content-Type"]);
            Assert.True(result.Parsed);
            Assert.Equal((3, "saved"), (result.Value, result.Message));
        }

        [Fact]
        public async Task An_error_status_is_returned_with_its_reply_and_marks_the_response_failed()
        {
            server.Replies.Enqueue((400, "{\"Message\":\"bad id\"}"));
            var proxy = new ServiceProxy<string>("Card/DeleteCompanySharePerson", Service());
            proxy.AddQueryStringParameter("id", 5);

            // An error status does not throw. The body comes back as the reply, and the failure
            // shows only through ResponseOK, ResponseMessage and ResponseInfo.
            var reply = await proxy.Delete();

            Assert.Equal("DELETE", server.Last.Method);
            Assert.False(proxy.ResponseOK);
            Assert.Equal(HttpStatusCode.BadRequest, proxy.ResponseMessage.StatusCode);
            Assert.True(proxy.ResponseInfo.IsBadRequest);
            Assert.Equal("bad id", proxy.ParseResponse<TestReturn>(reply).Message);
        }

        [Fact]
        public async Task A_dto_request_with_an_error_status_reports_a_failure()
        {
            server.Replies.Enqueue((500, "down"));
            // An empty parameter name with value "3" becomes the path segment /3 after the method
            // name.
            var request = new Request(Service(), "GetClubTeam", Request.ServiceOutputFormat.Xml, Request.RequestOutputType.Int,
                new List<RequestParameter> { new RequestParameter(string.Empty, "3") }, null);
            var failed = new TaskCompletionSource<RequestEventArgs>();
            // OnComplete faults the task, so a reply wrongly taken as success fails the test at
            // once instead of timing out.
            request.OnComplete += (s, e) => failed.TrySetException(new Exception("completed"));
            request.OnFailure += (s, e) => failed.TrySetResult(e);

            request.Run();
            var args = await failed.Task.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Equal("/GetClubTeam/3", server.Last.RawUrl);
            // The error description begins with the numeric status code.
            Assert.StartsWith("500", args.ErrorDescription);
        }

        [Fact]
        public void A_reply_that_is_no_json_throws_a_parse_exception()
        {
            var proxy = new ServiceProxy<string>("X", Service());

            // For a body that is not JSON, ParseResponse throws its own exception type.
            Assert.Throws<ServiceResponseParseException>(() => proxy.ParseResponse<TestReturn>("<html>error</html>"));
        }

        [Fact]
        public async Task With_the_backend_setting_a_host_is_requested_as_the_first_path_segment_of_the_backend()
        {
            Environment.SetEnvironmentVariable(ServiceProxy.BackendSettingName, server.Url + "/");
            var proxy = new ServiceProxy<string>("Club/GetListActive", new ServiceInfo("https://webapi.club.example:8443/api"));
            proxy.AddQueryStringParameter("deviceId", 1);

            await proxy.Get();

            // With the setting present the request goes to the backend URL. The original host
            // name, without scheme or port, becomes the first path segment, followed by the
            // original path and query.
            Assert.Equal("/webapi.club.example/api/Club/GetListActive?deviceId=1", server.Last.RawUrl);
        }
    }
}
