/*
 * Reads the running Android SDK level and compares it with named API levels.
 */
using AlreTor.BLL.CurrentPlatform.Utilities;

using VersionAndroid = Android.OS.Build.VERSION;

namespace AlreTor.BLL.CurrentPlatform.Utilities
{
   public static class VersionUtils
   {
      public static class AndroidSdk
      {
         public static int Level
         {
            get
            {
               return (int)VersionAndroid.SdkInt;
            }
         }

         /// <summary>
         /// True when the device runs the given API level or newer.
         /// </summary>
         public static bool Check(int level)
         {
            return Level >= level;
         }
      }

      /// <summary>SDK levels by release name.</summary>
      public static class Api
      {
         public const int PIE = 28;
         public const int S = 31;
      }
   }
}
