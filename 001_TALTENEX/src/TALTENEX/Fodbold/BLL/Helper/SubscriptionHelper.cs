using System;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Helper
{
    /// <summary>
    /// Works out the user's subscription or trial status and decides when to show the reminder
    /// popup in the "Mine hold" view. SubscriptionState does all its work in its constructor,
    /// reading DateHelper.GetSubscriptionExpires and, on the trial path,
    /// GetFreeTrialNumberOfDaysLeft, then setting the flags and the Danish texts.
    /// ShouldDisplayPopUpInMyTeamsView takes the resulting trial and expired flags, uses reminder
    /// counters kept in core settings row 1 and saves them on every call.
    /// </summary>
    public static class SubscriptionHelper
    {
        #region " SubscriptionState  "
        public class SubscriptionState
        {
            #region * * *  Auto-Properties  * * *
            public bool IsTrial { get; set; }
            public int TrialDaysLeft { get; private set; }
            public bool IsFreeApp { get; private set; }
            public bool IsExpired { get; set; }
            public string ExpirationInfo { get; private set; }
            public string ExpirationInfoShort { get; set; }
            #endregion

            #region * * *  Constructor  * * *
            /// <summary>
            /// Each new instance reads storage again; nothing is cached between instances.
            /// </summary>
            public SubscriptionState()
            {
                ExpirationInfo = "";
                ExpirationInfoShort = "";

                // For a free-app user nothing else is computed, so IsExpired and IsTrial stay
                // false and both texts stay empty.
                IsFreeApp = AuthorizationUtils.CheckUserType(UserType.TypeName.Committee_FreeFootballApp);
                if (!IsFreeApp)
                {
                    var expires = DateHelper.GetSubscriptionExpires();
                    // Only a positive tick value takes the subscription path; 0 and the -1
                    // no-expiry value both fall through to the trial path.
                    if (expires > 0)
                    {
                        var now = DateTime.Now;
                        // Compares from today's midnight, so an expiry stored as midnight of a
                        // given day is still valid on that day and counts as expired from the next
                        // day.
                        now = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
                        if (now.Ticks > expires)
                        {
                            IsExpired = true;
                            ExpirationInfo = string.Format($"Abonnementet (’Mine hold’ samt notifikationer på ’Mine hold’) er udløbet. Klik her for at købe en ny periode.");
                            ExpirationInfoShort = "Abonnementet (’Mine hold’ samt notifikationer på ’Mine hold’) er udløbet.";
                        }
                        else
                        {
                            // The expiry date is shown with GetSubscriptionExpireDateString, for
                            // example "5. Marts" and the year.
                            ExpirationInfo = string.Format("Abonnementet (’Mine hold’ samt notifikationer på ’Mine hold’) gælder indtil {0}. Resten af app’en forbliver gratis herefter!",
                                DateHelper.GetSubscriptionExpireDateString(new DateTime(expires)));
                        }
                    }
                    else
                    {
                        IsTrial = true;
                        // The full trial length is the fallback, and it remains when
                        // GetFreeTrialNumberOfDaysLeft throws because no device registration
                        // exists.
                        TrialDaysLeft = GlobalApp.Instance.FreeTrialNumberOfDays;
                        try
                        {
                            TrialDaysLeft = DateHelper.GetFreeTrialNumberOfDaysLeft();
                        }
                        catch (Exception)
                        {
                            Console.WriteLine("No device registration found in DB. Trial period set to default ({0})", TrialDaysLeft);
                        }

                        // Zero or negative remaining days mark the trial as expired; the day count
                        // itself can go negative.
                        if (TrialDaysLeft <= 0)
                        {
                            IsExpired = true;
                            ExpirationInfo = "Din gratis prøveperiode på abonnement (’Mine hold’ samt notifikationer på ‘Mine hold’) er nu udløbet. Resten af app’en forbliver gratis!";
                            ExpirationInfoShort = "Din gratis prøveperiode på abonnement (’Mine hold’ samt notifikationer på ’Mine hold’) er udløbet.";
                        }
                        else
                        {
                            ExpirationInfo = string.Format("Du har {0} dage tilbage af din gratis prøveperiode på abonnement (’Mine hold’ samt notifikationer på ‘Mine hold’). Resten af app’en forbliver gratis!", TrialDaysLeft);
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region * * * " PUBLIC FUNCTIONS  * * *
        public static bool ShouldDisplayPopUpInMyTeamsView(bool trial, bool expired)
        {
            // Starts as true; only the running-trial and subscription branches can turn it off. An
            // expired trial always shows the popup.
            var display = true;

            var cs = CoreSettings.GetSingle(1);

            //----------------------------------
            // FREE TRIAL
            //----------------------------------
            if (trial && !expired)
            {
                var reminderCount = cs.TrialReminderPopupCount;
                // The counter is checked before it is incremented, so the popup shows on two calls
                // (counts 0 and 1) and is hidden from count 2 onward.
                if (reminderCount > 1)
                {
                    display = false;
                }
                else
                {
                    //Increment counter
                    cs.TrialReminderPopupCount += 1;
                }
            }
            //----------------------------------
            // SUBCRIPTION
            //----------------------------------
            else if (!(trial && expired))
            {
                //------------
                //Calculate how many days left before subscription expire
                //------------
                DateTime expireDate;
                // Uses the first user account whenever one exists, without the LoggedIn check that
                // GetSubscriptionExpires applies.
                var uac = UserAccount.GetFirst();
                if (uac != null)
                {
                    expireDate = new DateTime(uac.SubscriptionDateTo);
                }
                else
                {
                    expireDate = new DateTime(cs.SubscriptionDateTo);
                }

                var now = DateTime.Now;
                now = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);;
                // daysLeft is measured from today's midnight to the stored expiry.
                var daysLeft = now.DaysUntil(expireDate);
                Console.WriteLine("Days between {0} and {1} = {2}", now.ToString(), expireDate.ToString(), daysLeft);

                //------------
                //Only display IF today = 1 day before subscription expire
                //------------
                if (daysLeft == 1)
                {
                    var reminderCount = cs.SubscriptionReminderPopupCount;
                    Console.WriteLine("ReminderCount: {0}", reminderCount);
                    
                    //Only show message 1 time
                    if (reminderCount > 0)
                    {
                        display = false;
                    }
                    else
                    {
                        //Increment counter
                        cs.SubscriptionReminderPopupCount += 1;
                    }
                }
                else if (daysLeft > 1)
                {
                    display = false;
                }
            }

            // Saving on every path persists any counter increment made above on the in-memory
            // settings object.
            cs.Save();
            return display;
        }
        #endregion
    }
}
