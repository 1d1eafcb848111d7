/*
 * Downloads the bytes at one URL in two separate ways. Start runs an event-driven WebClient
 * download whose completion handler stores the data, records the HTTP status of a failure, retries
 * up to RetryMax times, and only then raises OnFailed and OnFinished. DownloadData instead awaits
 * a client from HttpClientPool and reports failure by returning null. Both ways share the Error,
 * Failed and Progress state, but only the WebClient way sets Data and Finished or raises events.
 * Subclasses react to a successful WebClient download through DataDownloaded, which runs before
 * OnFinished.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Net.Http;

namespace AlreTor.BLL.Net
{
    public class DataDownloader
    {

        /// <summary>
        /// Snapshot of WebClient progress, overwritten by each progress event and marked not
        /// downloading when the download completes; the HttpClient way fills only BytesReceived.
        /// </summary>
        public class DownloadProgress
        {

            public bool IsDownloading { get; set; }

            public long TotalBytesToReceive { get; set; }

            public long BytesReceived { get; set; }

            public int Percentage { get; set; }

        }



        #region " Properties "

        /// <summary>
        /// Stays null when the object is built by a constructor that takes no id.
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// Filled only when a WebClient attempt fails with an HTTP protocol error; a later
        /// successful retry leaves the last failure's values in place.
        /// </summary>
        public int HttpStatusCode { get; private set; }
        public string HttpStatusDescription { get; private set; }

        protected string rawUrl;
        public string Source
        {
            get { return rawUrl; }
        }

        protected WebClient webClient;

        protected bool finished;
        public bool Finished
        {
            get { return finished; }
        }
        protected bool failed;
        public bool Failed
        {
            get { return failed; }
        }
        protected bool aborted;
        public bool Aborted
        {
            get { return aborted; }
        }

        protected Exception error;
        public Exception Error
        {
            get { return error; }
        }

        protected byte[] data;
        public byte[] Data
        {
            get { return data; }
        }

        protected DownloadProgress progress;
        public DownloadProgress Progress
        {
            get { return progress; }
        }

        public event EventHandler<EventArgs> OnFinished;
        protected void RaiseOnFinished()
        {
            Console.WriteLine("DataDownloader.RaiseOnFinished()");
            if (OnFinished != null)
            {
                OnFinished(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> OnFailed;
        protected void RaiseOnFailed()
        {
            Console.WriteLine("DataDownloader.RaiseOnFailed()");
            if (OnFailed != null)
            {
                OnFailed(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> OnProgress;
        protected void RaiseOnProgress()
        {
            Console.WriteLine("DataDownloader.RaiseOnProgress()");
            if (OnProgress != null)
            {
                OnProgress(this, EventArgs.Empty);
            }
        }



        /// <summary>
        /// Counts retries started by Retry over the object's lifetime; Start does not reset it, so
        /// RetryMax bounds the retries in total, not per Start call.
        /// </summary>
        protected int retryCount;
        public int RetryCount
        {
            get { return retryCount; }
        }

        protected int retryMax;
        /// <summary>
        /// Zero, the value left by the constructors without retryMax, disables retries entirely.
        /// </summary>
        public int RetryMax
        {
            get { return retryMax; }
            set { retryMax = value; }
        }

        private HttpClient httpClient;

        #endregion


        #region " Initialisation "

        public DataDownloader(string url)
        {
            this.rawUrl = url;
            this.finished = false;
            this.failed = false;
            progress = new DownloadProgress();
        }

        public DataDownloader(string url, string id)
        {
            ID = id;
            this.rawUrl = url;
            this.finished = false;
            this.failed = false;
            progress = new DownloadProgress();
        }

        public DataDownloader(string url, int retryMax)
        {
            this.rawUrl = url;
            this.finished = false;
            this.failed = false;
            this.retryMax = retryMax;
            progress = new DownloadProgress();
        }

        public DataDownloader(string url, string id, int retryMax)
        {
            ID = id;
            this.rawUrl = url;
            this.finished = false;
            this.failed = false;
            this.retryMax = retryMax;
            progress = new DownloadProgress();
        }

        #endregion


        #region " Actions "

        /// <summary>
        /// Returns at once, and the outcome arrives later in WebClient_DownloadDataCompleted. A URL
        /// that new Uri rejects, or any other synchronous error from DownloadDataAsync, is reported
        /// immediately through OnFailed then OnFinished. An exception from InitWebClient is only
        /// logged and raises no event.
        /// </summary>
        public void Start()
        {
            try
            {
                InitWebClient();
                try
                {
                    webClient.DownloadDataAsync(new Uri(rawUrl));
                }
                catch (Exception ex)
                {
                    error = ex;
                    failed = true;
                    RaiseOnFailed();
                    RaiseOnFinished();
                }
                Console.WriteLine("DataDownloader began downloading data from url: {0}", rawUrl);
            }
            catch (Exception)
            {
                Console.WriteLine("DataDownloader failed to begin downloading data from url: {0}", rawUrl);
            }
        }

        /// <summary>
        /// With RetryMax 2, the first and second failures each call Start again and the third
        /// returns false. Start reuses the same WebClient, so the restart goes through the reuse
        /// branch of InitWebClient.
        /// </summary>
        public bool Retry()
        {
            if ((retryMax > 0) && (retryCount < retryMax))
            {
                retryCount += 1;
                this.Start();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The completion handler then sees Cancelled and sets Aborted. Any exception is swallowed,
        /// including the one thrown when Start has never created a client.
        /// </summary>
        public void Abort()
        {
            try
            {
                webClient.CancelAsync();
            }
            catch (Exception)
            {
            }
        }

        #endregion


        #region " WebClient "

        /// <summary>
        /// On later calls the handlers are detached before being wired again, so each completion is
        /// handled once. Finished, failed and progress are reset for the new attempt, while
        /// Aborted, Error, Data and the HTTP status fields keep their earlier values.
        /// </summary>
        private void InitWebClient()
        {
            if (webClient == null)
            {
                webClient = new WebClient();
            }
            else  // reused instance
            {
                UnwireWebClient();
                finished = false;
                failed = false;
                progress = new DownloadProgress();
            }
            WireWebClient();
        }

        private void WebClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            // Detaching first lets a retry's Start wire the handlers again without doubling them.
            UnwireWebClient();
            progress.IsDownloading = false;
            if (e.Cancelled)
            {
                // A cancelled download sets Aborted and falls through to OnFinished without
                // raising OnFailed.
                aborted = true;
            }
            else if (e.Error == null)
            {
                data = e.Result;
                finished = true;
                // The subclass hook runs before OnFinished, so listeners already see its effects.
                DataDownloaded();
            }
            else
            {
                // Get HTTP error response code etc.

                try
                {
                    //NOTE:We only store the last HTTP status code info

                    if (e.Error is WebException)
                    {
                        if ((e.Error as WebException).Status == WebExceptionStatus.ProtocolError)
                        {
                            HttpWebResponse resp = (HttpWebResponse)((WebException)e.Error).Response;
                            HttpStatusCode = (int)resp.StatusCode;
                            HttpStatusDescription = resp.StatusDescription;
                        }
                    }

                }
                catch {
                    Console.WriteLine("DataDownloader failed to determine HttpStatusCode and HttpStatusDescription");
                }

                // When Retry starts another attempt, the handler returns without raising any
                // event, so listeners hear only the final outcome. OnFailed followed by OnFinished
                // fires only when no retry remains.
                if (!Retry())
                {
                    error = e.Error;
                    failed = true;
                    RaiseOnFailed();
                }
                else
                {
                    return;
                }
            }

            RaiseOnFinished();
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progress.IsDownloading = true;
            progress.TotalBytesToReceive = e.TotalBytesToReceive;
            progress.BytesReceived = e.BytesReceived;
            progress.Percentage = e.ProgressPercentage;
        }

        private void WireWebClient()
        {
            webClient.DownloadDataCompleted += WebClient_DownloadDataCompleted;
            webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
        }

        private void UnwireWebClient()
        {
            webClient.DownloadDataCompleted -= WebClient_DownloadDataCompleted;
            webClient.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
        }

        #endregion


        #region " Methods "

        /// <summary>
        /// Empty hooks for subclasses; DataDownloaded runs only after a successful WebClient
        /// download, with Data already set.
        /// </summary>
        public virtual void CleanUp() { }

        protected virtual void DataDownloaded() { }

        /// <summary>
        /// Creates the HttpClient on the first call and returns that same instance afterwards.
        /// </summary>
        private HttpClient GetHttpClient()
        {
            if (httpClient == null)
            {
                httpClient = new HttpClient();
            }
            return httpClient;
        }

        /// <summary>
        /// Leaves Data, Finished and the events untouched. The caller gets the bytes or null, and
        /// on null Error and Failed hold the reason.
        /// </summary>
        public async Task<byte[]> DownloadData()
        {
            try
            {
                var client = HttpClientPool.Instance.GetClient(out string clientId);
                Console.WriteLine("Downloading data using client " + clientId);

                byte[] resp;
                try
                {
                    resp = await client.GetByteArrayAsync(rawUrl);
                }
                finally
                {
                    // Released in finally so the client goes back even when the request throws;
                    // ReleaseClient disposes it, so it is not used again after this call.
                    HttpClientPool.Instance.ReleaseClient(client);
                }

                if (resp != null)
                {
                    if (progress != null)
                    {
                        // Only the byte count is recorded; total and percentage stay unset on this
                        // path.
                        progress.BytesReceived = resp.Length;
                    }
                }

                return resp;
            }
            catch (Exception downError)
            {
                error = downError;
                failed = true;
                return null;
            }
        }

        #endregion

    }
}
