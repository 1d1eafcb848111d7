using System;
using API = Android.Content;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class IntentExtensions
    {
        /// <summary>
        /// Removes the extra stored under "key" from the intent
        /// </summary>
        /// <param name="i">Intent</param>
        public static void Clear(this API.Intent i)
        {
            // Any exception from the intent is written to the console and swallowed, so this never
            // throws.
            try
            {
                if(i != null)
                {
                    // Only the extra under the fixed name "key" is removed; other extras stay on
                    // the intent.
                    i.RemoveExtra("key");
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Removes the extra in the speified key if the intent contains it
        /// </summary>
        /// <param name="i">Intent</param>
        /// <param name="key">String key corresponding to the name of the extra</param>
        public static void RemoveExtraIfHas(this API.Intent i, string key)
        {
            try
            {
                if (i != null)
                {
                    // The extra is removed only when present; a null intent leaves this as a
                    // no-op.
                    if(i.HasExtra(key))
                    {
                        i.RemoveExtra(key);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers get no signal that removal failed.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
