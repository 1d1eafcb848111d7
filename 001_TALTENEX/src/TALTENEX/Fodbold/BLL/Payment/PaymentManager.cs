/*
 * Tracks payment sessions in one shared PaymentManager. RegisterPayment opens a Session for a
 * PaymentRequestInfo, or hands back the one already open for the same PaymentUrl. Callers then
 * find the session by its Identifier, mark it complete or cancelled, and remove it. A session
 * leaves the list only through RemoveSession. Completing or cancelling only stamps a time and
 * stops its timer.
 */
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.Payment
{
    public class PaymentManager
    {
        /// <summary>
        /// The single store of sessions. Outside code sees only the copies handed out by
        /// ActiveSessions.
        /// </summary>
        private readonly List<Session> _activeSessions = new List<Session>();
        private static PaymentManager instance; 
        /// <summary>
        /// Creates the shared instance on first use and returns that same object on every later
        /// call.
        /// </summary>
        private static PaymentManager GetInstance()
        {
            if (instance == null)
            {
                instance = new PaymentManager();
            }
            return instance;
        }

        public static PaymentManager Instance
        {
            get => GetInstance();
        }

        /// <summary>
        /// ToArray returns a new array, so adding to or removing from it leaves the tracked
        /// sessions untouched.
        /// </summary>
        public Session[] ActiveSessions
        {
            get => _activeSessions.ToArray();
        }

        /// <summary>
        /// Returns true and a new session when no tracked session has this PaymentUrl. Otherwise it
        /// returns false and puts the existing session in activeSession.
        /// </summary>
        public bool RegisterPayment(PaymentRequestInfo paymentRequest, out Session activeSession)
        {
            // The match ignores session state. A session already completed or cancelled still
            // blocks a new one for the same URL until RemoveSession drops it.
            activeSession = _activeSessions.FirstOrDefault(x => x.Request.PaymentUrl == paymentRequest.PaymentUrl);
            if(activeSession!=null)
            {
                return false;
            }
            activeSession = new Session(paymentRequest);
            _activeSessions.Add(activeSession);
            return true;
        }

        /// <summary>
        /// With requirePending true, a completed or cancelled session is not returned, and the
        /// result is null. Pass false to find a session whatever its state.
        /// </summary>
        public Session GetSession(string sessionIdentifier, bool requirePending = true)
        {
            if (!requirePending)
            {
                return _activeSessions.FirstOrDefault(x => x.Identifier == sessionIdentifier);
            }
            return _activeSessions.FirstOrDefault(x => x.Identifier == sessionIdentifier && x.IsPending);
        }

        /// <summary>
        /// Returns true only when a session with this identifier was found and removed. It returns
        /// false when the list is empty or has no match.
        /// </summary>
        public bool RemoveSession(string sessionIdentifier)
        {
            if (_activeSessions.NullOrEmpty())
            {
                return false;
            }
            var existingSession = _activeSessions.FirstOrDefault(x => x.Identifier == sessionIdentifier);
            if (existingSession != null)
            {
                _activeSessions?.Remove(existingSession);
                return true;
            }
            return false;
        }


        /// <summary>
        /// One payment attempt. Its state follows from three timestamps: Created, Completed and
        /// Cancelled.
        /// </summary>
        public class Session
        {
            private System.Timers.Timer _timer;
            
            public string Identifier { get; set; }
            public PaymentRequestInfo Request { get; set; }
            public DateTime? Created { get; set; }
            public DateTime? Completed { get; set; }
            public DateTime? Cancelled { get; set; }
            public bool IsPending
            {
                // True from construction until Complete or Cancel is called. A session whose
                // Created was cleared through its setter also counts as not pending.
                get => Created != null && Completed == null && Cancelled == null;
            }
            public bool IsComplete
            {
                get => Completed != null;
            }
            public bool IsCancelled
            {
                get => Cancelled != null;
            }

            /// <summary>
            /// Builds the session from a payment request. It gives the session a fresh Identifier,
            /// separate from the request's own Identifier, and stamps Created with local time.
            /// </summary>
            public Session(PaymentRequestInfo paymentRequest)
            {
                this.Identifier = Guid.NewGuid().ToStringWithTicks();
                this.Request = paymentRequest;
                this.Created = DateTime.Now;
                // The timer fires Elapsed every 2000 ms, repeatedly, until Complete or Cancel
                // stops it and detaches the handler.
                _timer = new System.Timers.Timer(2000);
                _timer.AutoReset = true;
                _timer.Enabled = true;
                _timer.Elapsed += OnTimerElapsed;
            }
            /// <summary>
            /// Stamps Completed with local time. If Cancel has already run, both timestamps are
            /// then set, and IsComplete and IsCancelled are both true.
            /// </summary>
            public void Complete()
            {
                _timer.Stop();
                _timer.Elapsed -= OnTimerElapsed;
                this.Completed = DateTime.Now;
            }
            /// <summary>
            /// Stamps Cancelled. As with Complete, this does not remove the session from
            /// PaymentManager.
            /// </summary>
            public void Cancel()
            {
                _timer.Stop();
                _timer.Elapsed -= OnTimerElapsed;
                this.Cancelled = DateTime.Now;
            }
            private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
            }
        }
    }
}
