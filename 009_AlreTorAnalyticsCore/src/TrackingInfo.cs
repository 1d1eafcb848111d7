/*
 * Builds the tracking data for one screen view when the object is constructed. Each constructor
 * with arguments goes through BuildOutputParameters. That method joins the configured prefixes, an
 * optional segment and the screen name into PrefixedScreenName. It then stores exactly two
 * parameters, "Path" and "AbsolutePath"; the second one appends the input parameters as a query
 * string. When TrackingConfig.Trace is on, it also records a readable TraceString.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.Analytics.Core
{
    public class TrackingInfo
    {
        /// <summary>
        /// Deprecated. Use ScreenName
        /// </summary>
        [Obsolete]
        public string MainPath { get; set; }

        /// <summary>
        /// Deprecated. Use ScreenName
        /// </summary>
        [Obsolete]
        public string SubPath { get; set; }

        /// <summary>
        /// Deprecated. Use ScreenName and Parameters
        /// </summary>
        [Obsolete]
        public string AbsolutePath { get; set; }

        public AnalyticsTrackingParameter[] Parameters { get; set; }

        public string ScreenName { get; set; }
        /// <summary>
        /// ScreenName with Prefixes, readonly
        /// </summary>
        public string PrefixedScreenName { get; private set; }
        public string ClassName { get; set; }
        public string EventName { get; set; }

        public string TraceString { get; set; }

        public bool Tracked { get; set; }

        #region Constructor

        /// <summary>
        /// Leaves Parameters, PrefixedScreenName and TraceString null, so callers must set
        /// properties themselves.
        /// </summary>
        public TrackingInfo() { }

        public TrackingInfo(string screenName)
        {
            BuildOutputParameters(screenName, null);
        }

        public TrackingInfo(string segment, string screenName)
        {
            BuildOutputParameters(segment, screenName, null);
        }

        /// <summary>
        /// Uses the enum value's ToString text as the segment; a null enum throws here.
        /// </summary>
        public TrackingInfo(Enum segment, string screenName)
        {
            BuildOutputParameters(segment.ToString(), screenName, null);
        }

        public TrackingInfo(string screenName, AnalyticsTrackingParameter[] inputParameters)
        {
            BuildOutputParameters(screenName, inputParameters);
        }

        public TrackingInfo(string segment, string screenName, AnalyticsTrackingParameter[] inputParameters)
        {
            BuildOutputParameters(segment, screenName, inputParameters);
        }

        public TrackingInfo(Enum segment, string screenName, AnalyticsTrackingParameter[] inputParameters)
        {
            BuildOutputParameters(segment.ToString(), screenName, inputParameters);
        }

        #endregion

        private void BuildOutputParameters(string screenName, AnalyticsTrackingParameter[] inputParameters)
        {
            // The join filters out a null segment, so this gives the same result as the
            // three-argument form without a segment.
            BuildOutputParameters(null, screenName, inputParameters);
        }

        private void BuildOutputParameters(string segment, string screenName, AnalyticsTrackingParameter[] inputParameters)
        {
            var outputParameters = new List<AnalyticsTrackingParameter>();

            // Null or empty pieces are skipped, so separators never double up. With the default
            // '_', prefixes "app" and "", segment "Shop" and screen "Cart" give "app_Shop_Cart".
            // If every piece is empty, the path is "".
            var prefixedScreenName = string.Join(
                TrackingConfig.PathSeparator,
                new[] { TrackingConfig.PathPrefix1, TrackingConfig.PathPrefix2, segment, screenName }
                    .Where(x => !string.IsNullOrEmpty(x))
            );
            outputParameters.Add(new AnalyticsTrackingParameter("Path", prefixedScreenName));

            PrefixedScreenName = prefixedScreenName;

            var absolutePath = prefixedScreenName;
            // Appends parameters in array order with no URL encoding. A null array or an empty one
            // adds nothing, not even "?".
            if (inputParameters != null)
            {
                var i = 0;
                Array.ForEach(inputParameters, p => {
                    // The counter puts "?" before the first pair and "&" after every pair except
                    // the last. For example, a=1 and b=2 on "app_Cart" give "app_Cart?a=1&b=2". A
                    // null element throws.
                    i++;
                    if (i == 1)
                    {
                        absolutePath += "?";
                    }
                    absolutePath += $"{p.Name}={p.Value}";
                    if (i < inputParameters.Length)
                    {
                        absolutePath += "&";
                    }
                });
            }

            outputParameters.Add(new AnalyticsTrackingParameter("AbsolutePath", absolutePath));

            // Parameters holds only the two built entries; the caller's input parameters survive
            // only as text inside AbsolutePath.
            Parameters = outputParameters.ToArray();
            // With tracing off, TraceString stays null on a newly built object.
            if (TrackingConfig.Trace)
            {
                // For example, this gives "Path: app_Cart > AbsolutePath: app_Cart?a=1".
                var traceString = $"Path: {prefixedScreenName} {TrackingConfig.TraceParameterSeparator} AbsolutePath: {absolutePath}"; 
                TraceString = traceString;
            }
        }
    }
}
