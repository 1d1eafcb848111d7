/*
 * Hands out HttpClient instances set up for a service and optional credentials, from one lazily
 * created pool. When ServiceInfo.ManageHttpClients is true, GetClient looks in its list for an
 * idle client of the matching secure kind, or builds one with service headers and timeout.
 * Otherwise it builds a fresh client whose handler carries the credentials. Returned clients are
 * marked busy, and ReleaseClient disposes a client and drops it from the list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using AlreTor.BLL.DAL.Remote.Service;
using System.Net.Http.Headers;

namespace AlreTor.BLL.Net
{
    /// <summary>
    /// HttpClient with pool bookkeeping: whether it is idle, whether it was requested with
    /// credentials, and an id string callers can use to refer to it.
    /// </summary>
    public class ManagedHttpClient : HttpClient
    {

        #region " Fields "

        private readonly HttpClientHandler handler;

        #endregion

        #region " Properties "

        public bool IsIdle { get; set; }
        public bool IsSecure { get; set; }

        public string ClientId { get; set; }

        #endregion

        #region " Initialisation "

        /// <summary>
        /// Passing true means disposing the client also disposes this handler, so ReleaseClient's
        /// Dispose call frees it.
        /// </summary>
        public ManagedHttpClient(HttpClientHandler handler) : base(handler, true)
        {
            this.handler = handler;
            // GetClient replaces this ten-second default only when it ends up with a positive
            // timeout.
            this.Timeout = TimeSpan.FromSeconds(10);
        }

        public ManagedHttpClient()
        {
            handler = handler;
            this.Timeout = TimeSpan.FromSeconds(10);
        }

        #endregion
        
    }

    public class HttpClientPool
    {

        #region " Fields "

        private List<ManagedHttpClient> clients;

        #endregion

        #region " Initialisation "

        public HttpClientPool()
        {
            clients = new List<ManagedHttpClient>();
        }

        #endregion

        #region " Static Methods "

        private static HttpClientPool instance;

        /// <summary>
        /// Created on first use; later calls return the same pool.
        /// </summary>
        public static HttpClientPool GetInstance()
        {
            if (instance == null)
            {
                instance = new HttpClientPool();
            }
            return instance;
        }

        public static HttpClientPool Instance
        {
            get { return GetInstance(); }
        }

        #endregion


        #region " Public Methods "

        public HttpClient GetClient()
        {
            // With zero timeout and zero resourceTimeout, the timeout stays zero and is skipped,
            // so the client keeps its ten-second default.
            return GetClient(null, null, TimeSpan.Zero, 0);
        }

        public HttpClient GetClient(NetworkCredential credentials, ServiceInfo service, TimeSpan timeout, double resourceTimeout)
        {

            // Secure means only that credentials were given; it decides which idle clients can
            // match and whether the unmanaged handler gets credentials.
            bool secure = (credentials != null);

            ManagedHttpClient client = null;
            if (ServiceInfo.ManageHttpClients)
            {
                // Only idle state and secure kind are compared; service, headers and timeout are
                // not.
                client = clients.FirstOrDefault(x => x.IsIdle && x.IsSecure == secure);

                if (client == null)
                {
                    // A differing resourceTimeout in milliseconds replaces the timeout: 30 s with
                    // 5000 becomes 5 s, and 30 s with 0 becomes zero, which is then skipped.
                    if (resourceTimeout != timeout.TotalMilliseconds)
                    {
                        timeout = TimeSpan.FromMilliseconds(resourceTimeout);
                    }

                    // A service that asks to accept any HTTPS cert still gets the default certificate check
                    if (service?.AcceptAnyServerCertificate == true)
                    {
                        var clientHandler = new HttpClientHandler();
                        client = new ManagedHttpClient(clientHandler) { ClientId = Guid.NewGuid().ToString(), IsIdle = true, IsSecure = secure };
                    }
                    else
                    {
                        client = new ManagedHttpClient() { ClientId = Guid.NewGuid().ToString(), IsIdle = true, IsSecure = secure };
                    }

                    // Auth header
                    if (service?.AuthorizationHeader != null)
                    {
                        var authHeader = service.AuthorizationHeader;
                        client.DefaultRequestHeaders.Add(authHeader.Name, authHeader.Value);
                    }
                    else if (credentials != null)
                    {
                        client.DefaultRequestHeaders.Add(credentials.UserName, credentials.Password);
                    }

                    // Sends Connection: close, so the connection is not kept open after each
                    // response.
                    client.DefaultRequestHeaders.ConnectionClose = true;

                    if (timeout > TimeSpan.Zero)
                    {
                        client.Timeout = timeout;
                    }

                    Console.WriteLine("[ServiceProxy][HttpClientPool] ## Client created");
                }
                else
                {
                    if (resourceTimeout != timeout.TotalMilliseconds)
                    {
                        timeout = TimeSpan.FromMilliseconds(resourceTimeout);
                    }
                    Console.WriteLine("[ServiceProxy][HttpClientPool] ## Client reused");
                }

                // Accept is reset on every managed call, so a reused client does not keep another
                // service's Accept value.
                client.DefaultRequestHeaders.Accept.Clear();
                if (service?.AcceptHeader != null)
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(service.AcceptHeader.Value));
                }
                
            }
            else
            {
                // In this branch credentials go to the handler, and no service headers or timeout
                // are applied.
                HttpClientHandler clientHandler = null;

                if (!secure)
                {
                    clientHandler = new HttpClientHandler();
                }
                else
                {
                    clientHandler = new HttpClientHandler();
                    clientHandler.Credentials = credentials;
                }

                client = new ManagedHttpClient(clientHandler) { ClientId = Guid.NewGuid().ToString(), IsIdle = true, IsSecure = secure };

            }


            // Marked busy before return so the idle search skips it.
            client.IsIdle = false;

            return client;
        }

        public HttpClient GetClient(out String clientId)
        {
            // The cast cannot give null, because every GetClient path returns a ManagedHttpClient.
            var tempClient = GetClient() as ManagedHttpClient;
            clientId = tempClient.ClientId;
            return tempClient;
        }


        public void ReleaseClient(HttpClient client)
        {
            // Clients of any other HttpClient type are left undisposed and untouched.
            ManagedHttpClient tmpClient = client as ManagedHttpClient;
            if (tmpClient != null)
            {
                tmpClient.Dispose();
                clients.Remove(tmpClient);
            }
        }

        public void CountClients(out int insecure, out int secure)
        {
            insecure = 0;
            secure = 0;
            try
            {
                // Both counts stay zero on a null or empty list; an exception is logged and leaves
                // whatever counts were already set.
                if (clients == null || clients.Count == 0) { return; }
                insecure = clients.Where(x => !x.IsSecure).Count();
                secure = clients.Where(x => x.IsSecure).Count();
            }
            catch (Exception ex)
            {
                Console.WriteLine("HttpClientPool -> Unable to count clients -> " + ex.Message);
            }
        }

        #endregion

    }
}
