/*
 * Formats DateTime values as Danish display strings from the name arrays below, parses ISO-style
 * timestamps, and works out subscription expiry and free-trial days from the stored user account
 * and core settings. Day names are indexed by (int)DayOfWeek, where Sunday is 0, and month names
 * by Month - 1. GetSubscriptionExpires returns ticks, where -1 means no expiry, 0 means nothing
 * registered and a positive value is the expiry instant. SubscriptionHelper builds its state and
 * popup decisions on these two subscription methods.
 */
using System;
using System.Globalization;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Helper
{
    public static class DateHelper
    {
        #region * * *  Properties  * * *

        /// <summary>
        /// The order starts at Sunday because DayOfWeek casts Sunday to 0; a Wednesday casts to 3
        /// and gives "Onsdag".
        /// </summary>
        public static string[] DanishDayNames = new string[] { "Søndag", "Mandag", "Tirsdag", "Onsdag", "Torsdag", "Fredag", "Lørdag" };
        public static string[] DanishDayNamesShort = new string[] { "Søn", "Man", "Tir", "Ons", "Tor", "Fre", "Lør" };
        /// <summary>
        /// Indexed with Month - 1, so January (month 1) reads index 0.
        /// </summary>
        public static string[] DanishMonthNames = new string[] { "Januar", "Februar", "Marts", "April", "Maj", "Juni", "Juli", "August", "September", "Oktober", "November", "December" };
        public static string[] DanishMonthNamesShort = new string[] { "Jan", "Feb", "Mar", "Apr", "Maj", "Jun", "Jul", "Aug", "Sep", "Okt", "Nov", "Dec" };

        /// <summary>
        /// The format of a plain date shown in lists (day-month-year).
        /// </summary>
        public const string DATE_FORMATTER = "dd-MM-yyyy";

        #endregion


        #region * * *  Methods  * * *

        public static DateTime GetUndefined()
        {
            // Parses to 1 January of year 1 at midnight, whose Ticks is 0; subscription code
            // compares stored tick values against it.
            return DateHelper.ParseISO8601ExtendedDateString("0001-01-01T00:00:00");
        }

        public static DateTime ParseISO8601ExtendedDateString(string str)
        {
            // The format is chosen by whether the text contains "T": date and time are joined by
            // "T" or by a space. Any other shape makes ParseExact throw a FormatException, and the
            // invariant culture keeps parsing independent of device settings.
            if (str.Contains("T"))
            {
                return DateTime.ParseExact(str, "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            }
            else
            {
                return DateTime.ParseExact(str, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        #region * Viusla DateHelpers - Format with DateTime as input or with string contains DateTime \||/

        #region * Matchprogram/TeamCard viký      -----||-----

        public static string GetMatchProgramRoundDateString(DateTime dt)
        {
            // Full day name plus a zero-padded day and month, for example "Lørdag 07.03." followed
            // by the year.
            return string.Format("{0} {1}", DanishDayNames[(int)dt.DayOfWeek], dt.ToString("dd.MM.yyyy"));
        }

        public static string GetMatchProgramWeekDateString(DateTime dt, int weekNumer, string prefix, bool displayYear)
        {
            // dt contributes only its Year; the week number comes from the caller. Prefix "Uge",
            // week 12 and displayYear true give "Uge 12, " followed by the year.
            if (displayYear)
            {
                return string.Format("{0} {1}, {2}", prefix, weekNumer.ToString(), dt.Year.ToString());
            }
            else
            {
                return string.Format("{0} {1}", prefix, weekNumer.ToString());
            }
        }

        public static string GetMatchProgramMonthDateString(DateTime dt)
        {
            // Gives the capitalized month name and the four-digit year; month 10 gives "Oktober"
            // and the year.
            return string.Format("{0} {1}", DanishMonthNames[dt.Month - 1], dt.ToString("yyyy"));
        }

        #endregion

        public static string GetNewsListItemDateString(DateTime dt)
        {
            // The quoted slash is output literally, and d and M have no leading zero, so day 7 of
            // month 3 at 18:30 gives "7/3", the year, then ", 18:30".
            var format = "d'/'M yyyy, HH:mm";
            return dt.ToString(format);
        }

        public static string GetHOActivityListItemDateString(DateTime dt)
        {
            // Produces for example "Onsdag d. 7. marts kl. 18:30": the day name is capitalized,
            // the month lowercased and the day of month unpadded.
            var day = DanishDayNames[(int)dt.DayOfWeek];
            var dayOfMonth = dt.Day;
            var month = DanishMonthNames[dt.Month - 1].ToLower();
            var time = dt.ToString("HH:mm");
            return $"{day} d. {dayOfMonth}. {month} kl. {time}";
        }

        public static string GetMonthNameFullYearDateString(DateTime dt)
        {
            return string.Format("{0} {1}", DanishMonthNames[dt.Month - 1], dt.ToString("yyyy"));
        }

        public static string GetHODialogStatusTime(DateTime dt)
        {
            // Day 7 of month 3 at 18:30 gives "7/3 kl. 18:30", without a year.
            var d = "d'/'M";
            var t = "HH:mm";
            return string.Format("{0} kl. {1}", dt.ToString(d), dt.ToString(t));
        }

        public static string GetTopscorersAndQuaratinesUpdatedDateString(DateTime dt)
        {
            var format = "d'/'M yyyy";
            return dt.ToString(format);
        }

        public static string GetSubscriptionExpireDateString(DateTime dt)
        {
            // "d." is two characters, so .NET reads it as a custom format: day without leading
            // zero plus a dot. The month name stays capitalized here, giving for example "5.
            // Marts" and the year.
            return string.Format("{0} {1} {2}", dt.ToString("d."), DanishMonthNames[dt.Month - 1], dt.ToString("yyyy"));
        }

        public static string GetMatchProgramTeamCellType2DateString(DateTime dt)
        {
            // Unlike the previous method, the month is lowercased here while the day name stays
            // capitalized.
            return string.Format("{0} {1} {2} {3}", DanishDayNames[(int)dt.DayOfWeek], dt.ToString("d."), DanishMonthNames[dt.Month - 1].ToLower(), dt.ToString("yyyy"));
        }

        public static string GetHOActivityInfoDateString(DateTime dt)
        {
            // Uses the short month name, lowercased and followed by a dot, for example "5. mar. "
            // and the year.
            return string.Format("{0} {1}. {2}", dt.ToString("d."), DanishMonthNamesShort[dt.Month - 1].ToLower(), dt.ToString("yyyy"));
        }

        public static string GetMatchTeamCardSelectMatchDateString(DateTime dt)
        {
            // Takes the first three letters of the full day name, lowercased, so "Tirsdag" on day
            // 7 of month 3 gives "tir. 7/3".
            return string.Format("{0}. {1}", DanishDayNames[(int)dt.DayOfWeek].Substring(0, 3).ToLower(), dt.ToString("d'/'M"));
        }

        public static string GetCourseSettlementhDateStringShort(DateTime dt)
        {
            // Gives day and lowercased full month without a year, for example "5. marts".
            return string.Format("{0} {1}", dt.ToString("d."), DanishMonthNames[dt.Month - 1].ToLower());
        }

        public static string GetCourseSettlementhDateString(DateTime dt)
        {
            // The format adds a dot after the month, giving "5. marts. " followed by the year.
            return string.Format("{0} {1}. {2}", dt.ToString("d."), DanishMonthNames[dt.Month - 1].ToLower(), dt.ToString("yyyy"));
        }

        public static string GetMessageCenterReplyTextDateString(DateTime dt)
        {
            // Short day name and short lowercased month, each followed by a dot, for example "Ons.
            // 5. mar. kl. 18:30".
            return string.Format("{0}. {1} {2}. kl. {3}", DanishDayNamesShort[(int)dt.DayOfWeek], dt.ToString("d."), DanishMonthNamesShort[dt.Month - 1].ToLower(), dt.ToString("HH:mm"));
        }

        public static string GetDateMonthYearString(DateTime dt)
        {
            // Gives the short day name, the unpadded day and the lowercased full month, for
            // example "Ons d. 5. marts" followed by the year.
            var c = DanishMonthNames[dt.Month - 1].ToLower();
            var dnl = DanishDayNamesShort[(int)dt.DayOfWeek];
            return string.Format("{0} d. {1}. {2} {3}", dnl, dt.Day, c, dt.Year);
        }

        public static string GetDateMonthYearTimeString(DateTime dt)
        {
            var c = DanishMonthNames[dt.Month - 1].ToLower();
            var dnl = DanishDayNamesShort[(int)dt.DayOfWeek];
            var time = dt.ToString("HH:mm");
            return string.Format("{0} d. {1}. {2} {3} kl. {4}", dnl, dt.Day, c, dt.Year, time);
        }

        /// <summary>
        /// Declared as an extension method, unlike its siblings, and shows seconds in the time.
        /// </summary>
        public static string GetDateMonthYearTimeString2(this DateTime dt)
        {
            var c = DanishMonthNames[dt.Month - 1].ToLower();
            var dnl = DanishDayNamesShort[(int)dt.DayOfWeek];
            var time = dt.ToString("HH:mm:ss");
            return string.Format("{0} d. {1}. {2} {3} kl. {4}", dnl, dt.Day, c, dt.Year, time);
        }

        public static string GetDefaultFriendlyDateString(DateTime dt)
        {
            // Uses the same pattern as DATE_FORMATTER, with day and month zero-padded.
            return dt.ToString("dd-MM-yyyy");
        }

        public static string GetDefaultFriendlyDateTimeString(DateTime dt)
        {
            return dt.ToString("dd-MM-yyyy kl. HH:mm");
        }
        #endregion

        #region " Date Formater Helper  "

        public static class FormatDataString
        {
            public static string ShortDayName_DayOfMonth(DateTime dt)
            {
                // Day of month is zero-padded, for example "Ons. 05.".
                return string.Format("{0}. {1}.", DanishDayNamesShort[(int)dt.DayOfWeek], dt.ToString("dd"));
            }
        }

        public static class FormatTimeSpanString
        {
            public static string HH_MM(TimeSpan ts)
            {
                return HH_MM(ts, ":");
            }

            public static string HH_MM(TimeSpan ts, string delimiter)
            {
                // The placeholders are reordered so that {1} is hours, {0} the delimiter and {2}
                // minutes. Only the Hours and Minutes components are used, so 1 day 2 hours 5
                // minutes gives "02:05".
                return string.Format("{1}{0}{2}", delimiter, ts.Hours.ToString("00"), ts.Minutes.ToString("00"));
            }
        }
        #endregion

        #region * * *  SUBSCRIPTION  * * *

        public class NoRegistrationException : Exception
        {
            public NoRegistrationException() { }
        }

        #endregion

        #region * * *  ******  * * *

        /// <summary>
        /// Gets the (Expired) Subscription time in ticks, or -1 (ex.: if App is free), or 0 (possibly no subscription registered, but FreeTrial)
        /// </summary>
        /// <returns>long time in ticks</returns>
        public static long GetSubscriptionExpires()
        {
            // Stays 0 unless a usable expiry is found; early returns give -1 for no expiry.
            var result = (long)0;
            try
            {
                // The first stored user account decides, and it counts as logged in only when
                // LoggedIn equals 1.
                var tmpUser = UserAccount.GetFirst();
                var undef = GetUndefined();
                var undefTicks = undef.Ticks;
                if (tmpUser != null && tmpUser.LoggedIn == 1)
                {
                    //If User is logged in...
                    //:::::::::::::::::::::::::::::::::::::::::::::::
                    if (AuthorizationUtils.CheckUserType(BLL.DAL.SQLite.Entities.UserType.TypeName.Committee_FreeFootballApp))
                    {
                        // A free-app committee user never expires, which is signalled by -1 before
                        // any date is read.
                        return -1;
                    }

                    // A stored value of 0 or the undefined ticks leaves result at 0, meaning no
                    // subscription is registered.
                    if (tmpUser.SubscriptionDateTo > 0 && tmpUser.SubscriptionDateTo != undefTicks)
                    {
                        result = tmpUser.SubscriptionDateTo;
                    }
                }
                else
                {
                    //If there is no User logged in...
                    //:::::::::::::::::::::::::::::::::::::::::::::::
                    var cs = CoreSettings.GetSingle(1);
                    try
                    {
                        if (cs.NoExpire == 1)
                        {
                            return -1;
                        }

                        if (cs.SubscriptionDateTo > 0 && cs.SubscriptionDateTo != undefTicks)
                        {
                            result = cs.SubscriptionDateTo;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the message is logged and the method still returns the current
                        // result. The outer empty catch likewise turns any other exception into
                        // the value reached so far.
                        Console.WriteLine("Exception in GetSubscriptionExpires ValvaVex.Helper.DateHelper > {0}", ex.Message);
                    }
                }
            }
            catch { }
            return result;
        }

        /// <returns>days left of the free trial period</returns>
        /// <exception cref="Exception">NoRegistration</exception>
        public static int GetFreeTrialNumberOfDaysLeft()
        {
            // The trial is counted from the DeviceRegistered ticks in core settings.
            var cs = CoreSettings.Get();
            var result = 0;
            var startDateTicks = cs.DeviceRegistered;
            if (startDateTicks > 0)
            {
                var startDate = new DateTime(startDateTicks);
                var left = DateTime.Now - startDate;
                // TotalDays is truncated, so with a 30-day trial and 10.6 days elapsed the result
                // is 30 - 10 = 20. The result goes negative once the trial is over.
                result = GlobalApp.Instance.FreeTrialNumberOfDays - (int)left.TotalDays;
            }
            else
            {
                // A plain Exception with message "NoRegistration" is thrown when no positive
                // registration ticks are stored; SubscriptionState catches it.
                throw new Exception("NoRegistration");
            }

            return result;
        }
        #endregion

        #endregion
    }
}
