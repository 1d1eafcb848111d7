/*
 * Reads the device's Wi-Fi MAC address on a background thread and reports the outcome through
 * events. GetMacAddress starts a thread running GetMacAddress_Worker, so every event is raised on
 * that thread rather than the caller's. If Wi-Fi is already on, the address is read once.
 * Otherwise Wi-Fi is switched on, the address is polled for up to 10 seconds, and Wi-Fi is
 * switched off again. The worker ends by storing the elapsed time and raising MacAddressRetrieved
 * or MacAddressUnavailable.
 */
using System;
using System.Threading;
using Android.Content;
using Android.Net.Wifi;

namespace AlreTor.BLL.CurrentPlatform.Helpers
{
    public class WifiHelper
    {
        Context context;

        public string MacAddress { get; private set; }

        /// <summary>
        /// Milliseconds from the start of the worker to the end of retrieval, including any time
        /// spent switching Wi-Fi. It is set before the final event is raised.
        /// </summary>
        public double RetrievalDuration { get; private set; }

        public event EventHandler<EventArgs> WifiEnabled;

        void RaiseWifiEnabled()
        {
            if(WifiEnabled != null)
            {
                WifiEnabled(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> WifiDisabled;

        void RaiseWifiDisabled()
        {
            if (WifiDisabled != null)
            {
                WifiDisabled(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> MacAddressRetrieved;

        void RaiseMacAddressRetrieved()
        {
            if (MacAddressRetrieved != null)
            {
                MacAddressRetrieved(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> MacAddressUnavailable;

        void RaiseMacAddressUnavailable()
        {
            if (MacAddressUnavailable != null)
            {
                MacAddressUnavailable(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> RetrievalTimedOut;

        void RaiseRetrievalTimedOut()
        {
            if (RetrievalTimedOut != null)
            {
                RetrievalTimedOut(this, EventArgs.Empty);
            }
        }

        public WifiHelper(Context context)
        {
            this.context = context;
        }

        ~WifiHelper()
        {
            this.context = null;
        }

        public void GetMacAddress()
        {
            var t = new Thread(GetMacAddress_Worker);

            t.Start();
        }

        /// <summary>
        /// This method is public, so calling it directly runs it on the caller's thread and blocks
        /// for as long as retrieval takes.
        /// </summary>
        public void GetMacAddress_Worker()
        {
            DateTime started = DateTime.Now;
            double timeOutDuration = 10000.0;

            WifiManager wifi = (WifiManager)context.GetSystemService(Context.WifiService);

            if (wifi.IsWifiEnabled)
            {
                WifiInfo info = wifi.ConnectionInfo;
                this.MacAddress = info.MacAddress; // this is the mac address of the device
            }
            else
            {
                wifi.SetWifiEnabled(true);
                RaiseWifiEnabled();

                // Keep trying for 10 sec
            
                do
                {
                    try
                    {
                        WifiInfo info = wifi.ConnectionInfo;
                        this.MacAddress = info.MacAddress;
                    }
                    catch(Exception)
                    {
                    }

                    var now = DateTime.Now;

                    // Once more than 10,000 ms have passed, for example 10,001 ms with no address,
                    // RetrievalTimedOut is raised and the loop ends. MacAddressUnavailable then
                    // follows as well.
                    if ((now -started).TotalMilliseconds > timeOutDuration)
                    {
                        RaiseRetrievalTimedOut();
                        break;
                    }
                }
                while (!MacAddress.HasVisibleCharacters());


                // Wi-Fi is switched back off only on this path, restoring the state found at the
                // start.
                wifi.SetWifiEnabled(false);
                RaiseWifiDisabled();
            }

            var d = DateTime.Now;

            RetrievalDuration = (d - started).TotalMilliseconds;

            if (MacAddress.HasVisibleCharacters())
            {
                RaiseMacAddressRetrieved();
            }
            else
            {
                RaiseMacAddressUnavailable();
            }
        }
    }
}
