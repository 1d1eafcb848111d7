/*
 * Extension helpers for Android Bundles. A boolean marker key flags a bundle as saved instance
 * state, objects round-trip through JSON strings stored under a caller-chosen key, and a bundle's
 * keys and values can be copied into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using AlreTor.BLL;
using Console = System.Console;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class BundleExtensions
    {
        public static string SavedInstanceStateSavedKey = "belririo_saved_instance_state";

        public static bool IsSavedInstanceState(this Bundle bundle)
        {
            // False for a null bundle or when the marker key is absent; a marker stored as false
            // also counts as not saved.
            return bundle != null && bundle.ContainsKey(SavedInstanceStateSavedKey) && bundle.GetBoolean(SavedInstanceStateSavedKey);
        }

        public static void MarkSavedInstanceState(this Bundle bundle)
        {
            bundle.PutBoolean(SavedInstanceStateSavedKey, true);
        }

        public static bool PutJson<T>(this Bundle b, string key, object obj)
        {
            try
            {
                b.PutString(key, obj.ToJson());
                return true;
            }
            catch (Exception)
            {
                // Any failure while serializing or storing is reported as false instead of being
                // thrown.
                return false;
            }
        }

        public static T GetObjectFromJson<T>(this Bundle b, string key) where T : new()
        {
            try
            {
                // A missing key yields default(T), which is null for reference types; a fresh T is
                // created only to call FromJson on.
                return b.ContainsKey(key) ? new T().FromJson<T>(b.GetString(key)) : default(T);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static Dictionary<string, object> ToDictionary(this Bundle bundle)
        {
            return bundle.KeySet().ToDictionary(key => key, key => bundle.Get(key));
        }
    }

}
