using AlreTor.BLL;
using System;

namespace System
{
    public static class DarkLaunch
    {
        private static bool CheckDate(int year, int month, int day, bool allowSameDay = false)
        {
            // Must NOT be same day unless allowSameDay is true
            if (!allowSameDay)
            {
                // Strictly after the given date; the feature turns on at the first midnight after
                // it.
                return DateTime.Now.Date > new DateTime(year, month, day).Date;
            }

            // Must be same day or later
            return DateTime.Now >= new DateTime(year, month, day);
        }

        private static bool CheckMoment(int year, int month, int day, int hour)
        {
            return CheckMoment(year, month, day, hour, 0);
        }

        private static bool CheckMoment(int year, int month, int day, int hour, int minute)
        {
            // Strict comparison, so the feature is off at exactly the given minute. Local time is
            // used.
            return DateTime.Now > new DateTime(year, month, day, hour, minute, 0);
        }
        /// <summary>
        /// Provides a checks if a dark-launched feature should be visible
        /// </summary>
        public static class FeatureCheck
        {
            public static bool RefereeMatchEvents
            {
                get
                {
                    // True from the day after the given date, and always true in dev builds.
                    return CheckDate(2023, 12, 04)
                        || AlreTor.BLL.Global.IsDev;
                }
            }
        }
    }
}
