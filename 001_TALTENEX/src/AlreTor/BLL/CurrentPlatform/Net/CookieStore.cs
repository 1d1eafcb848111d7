/*
 * Mirrors the Android WebView cookies for one URL as System.Net Cookie objects and polls them to
 * report value changes. RefreshCookies reads the cookie string from CookieManager and parses it
 * into Cookies. HasCookie and GetCookie call it first, so their answers reflect the current
 * WebView state. ObserveCookie adds a name to a watch list and starts a Handler on the main looper
 * that runs UpdateObservedCookies every ObserveCookiesInterval. Each run refreshes, copies changed
 * values into the watch entries, raises ChangedCookie and reposts itself until the watch list is
 * empty. Clear drops both lists and stops the polling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.OS;
using Android.Webkit;
using ReactiveUI;
using AlreTor.BLL.Net;

namespace AlreTor.BLL.CurrentPlatform.Net
{
    public class CookieStore : ReactiveObject, ICookieStore
    {
        string url;
        List<Cookie> cookies = new List<Cookie>();
        /// <summary>
        /// Watch list filled by ObserveCookie; each entry holds the last value seen for its name,
        /// starting from the placeholder set when it was added.
        /// </summary>
        List<Cookie> observedCookies = new List<Cookie>();
        public List<Cookie> Cookies { get { return cookies; } set { this.RaiseAndSetIfChanged(ref cookies, value); } }

        Cookie changedCookie;
        public Cookie ChangedCookie { get { return changedCookie; } set { this.RaiseAndSetIfChanged(ref changedCookie, value); } }
        /// <summary>
        /// Poll period; the default of 0.5 s is posted as 500 ms.
        /// </summary>
        public TimeSpan ObserveCookiesInterval { get; set; } = TimeSpan.FromSeconds(.5f);

        /// <summary>
        /// Non-null only while a poll is scheduled; ObserveCookie uses it to decide whether the
        /// loop needs starting.
        /// </summary>
        Handler cookieObserveTimer;

        public CookieStore(string url)
        {
            this.url = url;
        }

        public void Clear()
        {
            changedCookie = null;

            observedCookies?.Clear();
            observedCookies = null;

            cookies?.Clear();
            cookies = null;

            // Pending callbacks are removed before disposing, so no queued UpdateObservedCookies
            // run happens after clearing.
            if (cookieObserveTimer != null)
            {
                cookieObserveTimer.RemoveCallbacks(UpdateObservedCookies);
                cookieObserveTimer.Dispose();
                cookieObserveTimer = null;
            }
        }

        /// <summary>
        /// Splits on spaces and keeps only pieces containing '='. For example "a=1; b=2" gives
        /// "a=1;" and "b=2", and cutting the trailing ';' yields a=1 and b=2. Every cookie gets
        /// path "/" and the URL's host as domain.
        /// </summary>
        void RefreshCookies()
        {
            var cs = CookieManager.Instance.GetCookie(url);

            var results = new List<Cookie>();

            if (cs.HasVisibleCharacters())
            {
                foreach (var cp in cs.Split(' ').Where(cp => cp.Contains("=")))
                {
                    // Only the first '=' separates name and value, so a value containing '='
                    // is kept whole; for example "t=ab=c" yields "ab=c".
                    var kvp = cp.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);

                    if (kvp.Length >= 2)
                    {
                        // Keeps only the part of the name before the first ':'.
                        kvp[0] = kvp[0].Contains(":") ? kvp[0].Substring(0, kvp[0].IndexOf(":")) : kvp[0];
                        kvp[1] = kvp[1].EndsWith(";") ? kvp[1].Substring(0, kvp[1].Length - 1) : kvp[1];

                        results.Add(new Cookie
                        {
                            Name = kvp[0],
                            Value = kvp[1],
                            Path = "/",
                            Domain = new Uri(url).DnsSafeHost
                        });
                    }
                }
            }

            // A new list is assigned on each refresh, so ReactiveUI, which compares references,
            // raises a change even when the contents are the same.
            Cookies = results;
        }

        public void DumpAllCookiesToLog()
        {
            if (!Cookies.Any())
            {
                Console.WriteLine("NO COOKIES !!");
            }
                
            Cookies.ForEach(c => Console.WriteLine("Cookie dump: {0} = {1}", c.Name, c.Value));
        }

        public void DeleteAllCookiesForSite(string url)
        {
        }

        public bool HasCookie(string name)
        {
            var hit = false;

            RefreshCookies();

            Cookies?.ForEach(x => hit |= x.Name == name);

            return hit;
        }

        public Cookie GetCookie(string name)
        {
            Cookie cook = null;

            RefreshCookies();

            // ForEach keeps overwriting, so with duplicate names the last match is returned; the
            // result is null when nothing matches.
            Cookies?.ForEach(x => { if (x.Name == name) cook = x; });

            return cook;
        }

        /// <summary>
        /// Observing the same name twice adds two entries: only the first is updated on change, and
        /// ForgetCookie must be called twice to remove both.
        /// </summary>
        public void ObserveCookie(string name)
        {
            observedCookies.Add(new Cookie(name, null));

            if (cookieObserveTimer == null)
            {
                cookieObserveTimer = new Handler(Looper.MainLooper);
                cookieObserveTimer.PostDelayed(UpdateObservedCookies, (long)ObserveCookiesInterval.TotalMilliseconds);
            }
        }

        /// <summary>
        /// Removes only the first entry with this name; once the list is empty, the next poll stops
        /// the loop.
        /// </summary>
        public void ForgetCookie(string name)
        {
            if (observedCookies.NotNullAndAny())
            {
                var c = observedCookies.FirstOrDefault(c => c.Name == name);

                if ( c != null)
                {
                    observedCookies.Remove(c);
                }
            }
        }

        private void UpdateObservedCookies()
        {
            // pare observation since end of session
            if (observedCookies.NullOrEmpty() && cookieObserveTimer != null)
            {
                cookieObserveTimer.RemoveCallbacks(UpdateObservedCookies);
                cookieObserveTimer.Dispose();
                cookieObserveTimer = null;

                return;
            }

            RefreshCookies();

            Cookies?.ForEach(stored => {

                var c = observedCookies?.FirstOrDefault(oc => oc.Name == stored.Name);

                // A cookie absent from the WebView never fires, and an unchanged value fires only
                // once, because the watch entry keeps the last value seen.
                if (c != null && c.Value != stored.Value)
                {
                    c.Value = stored.Value;
                    // Setting and then clearing ChangedCookie makes each change raise a
                    // notification. Without the reset, a later change on the same entry would
                    // assign the same reference and raise nothing.
                    ChangedCookie = c;
                    ChangedCookie = null;
                }
            });

            // update observed cookies again
            if (cookieObserveTimer != null)
            {
                cookieObserveTimer.RemoveCallbacks(UpdateObservedCookies);
                cookieObserveTimer.Dispose();
            }

            // A fresh handler posts the next run, keeping a single pending callback per store.
            cookieObserveTimer = new Handler(Looper.MainLooper);
            cookieObserveTimer.PostDelayed(UpdateObservedCookies, (long)ObserveCookiesInterval.TotalMilliseconds);
        }
    }
}
