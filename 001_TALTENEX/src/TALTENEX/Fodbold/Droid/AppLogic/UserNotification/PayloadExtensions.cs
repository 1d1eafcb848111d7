using System;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.Droid.AppLogic.UserNotification
{
    /// <summary>Key look-ups in a notification payload that may ignore the case of the key.</summary>
    public static class PayloadExtensions
    {
        public static bool ContainsKey(this Dictionary<string, object> payload, string key, bool ignoreCase)
        {
            return payload != null && (payload.ContainsKey(key) || ignoreCase && payload.Keys.Any(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>The value of the key, or null when the payload has no such key.</summary>
        public static object GetValue(this Dictionary<string, object> payload, string key, bool ignoreCase)
        {
            if (payload == null) return null;
            if (payload.TryGetValue(key, out var value)) return value;
            return ignoreCase ? payload.FirstOrDefault(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)).Value : null;
        }
    }
}
