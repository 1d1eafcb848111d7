using System.Net;

namespace AlreTor.BLL.DAL.Remote.Service
{
    /// <summary>
    /// A service host: its base URL (service methods are appended as path segments), credentials
    /// and the headers every request to it carries. The app sets DefaultService and
    /// DefaultTestService once; IsTest picks which one a proxy without an explicit service uses.
    /// </summary>
    public class ServiceInfo
    {
        public static ServiceInfo DefaultService { get; set; }
        public static ServiceInfo DefaultTestService { get; set; }
        public static bool IsTest { get; set; }

        /// <summary>
        /// When set, HttpClientPool builds its clients with the service's headers (and the default
        /// certificate check); otherwise it makes plain clients that authenticate with the credentials.
        /// </summary>
        public static bool ManageHttpClients { get; set; } = true;

        public string Url { get; set; }
        public NetworkCredential Credentials { get; set; }
        public bool IsWebApi { get; set; }
        public RequestHttpHeader AuthorizationHeader { get; set; }
        public RequestHttpHeader AcceptHeader { get; set; }
        public bool AcceptAnyServerCertificate { get; set; }

        public ServiceInfo(string url) : this(url, null) { }

        public ServiceInfo(string url, NetworkCredential credentials)
        {
            Url = url;
            Credentials = credentials;
        }
    }
}
