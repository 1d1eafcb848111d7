/*
 * Holds process-wide mutable settings. TrackingInfo reads the path and trace settings while it is
 * being constructed, so changing them affects only objects built afterwards.
 */
using System.Runtime.CompilerServices;

namespace AlreTor.Analytics.Core
{
    public class TrackingConfig
    {
        public static string ScreenEventName = "ss_screen";

        /// <summary>
        /// Empty prefixes are dropped when the path is joined, so the defaults add nothing.
        /// </summary>
        public static string PathPrefix1 = "";
        public static string PathPrefix2 = "";
        public static char PathSeparator = '_';

        public static bool Trace = false;
        public static char TraceParameterSeparator = '>';
    }
}
