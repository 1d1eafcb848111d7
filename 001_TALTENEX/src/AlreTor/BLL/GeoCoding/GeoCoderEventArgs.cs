using System;
using System.Collections.Generic;

namespace AlreTor.BLL.GeoCoding
{
    /// <summary>
    /// The outcome of a geocoder lookup: the name of the event raised ("OnComplete" or
    /// "OnFailure"), the points found (best match first) and, on failure, the reason.
    /// </summary>
    public class GeoCoderEventArgs : EventArgs
    {
        public GeoCoderEventArgs(string eventName, List<GeoPoint> result, string error = null)
        {
            EventName = eventName;
            Result = result;
            Error = error;
        }

        public string EventName { get; }

        public List<GeoPoint> Result { get; }

        public string Error { get; }
    }
}
