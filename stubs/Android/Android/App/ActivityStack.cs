// Plain Android stand-in (stubs/): the device's stack of activities. StartActivity queues the start
// of the intent's activity on the main looper (as Android does); its lifecycle then runs, the one
// below is paused; Finish takes an activity off, hands its result down and resumes the one below.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.App
{
    public static partial class ActivityStack
    {
        static readonly List<(Activity Activity, int RequestCode)> stack = new List<(Activity, int)>();

        /// <summary>The activities from the bottom to the top.</summary>
        public static IReadOnlyList<Activity> Activities => stack.Select(x => x.Activity).ToList();

        public static Activity Top => stack.Count == 0 ? null : stack[^1].Activity;

        /// <summary>Intents that name no activity of the app (a browser, a share sheet, ...), newest last.</summary>
        public static List<Android.Content.Intent> OtherApps { get; } = new List<Android.Content.Intent>();

        internal static void Start(Android.Content.Intent intent, int requestCode)
        {
            var type = Find(intent.Component?.ClassName);
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                OtherApps.Add(intent);
                return;
            }
            Android.OS.Looper.MainLooper.Enqueue(() =>
            {
                // An activity already in the stack that is single-task, or named with clear-top: the ones
                // above it finish; a single-task/single-top one gets the intent, otherwise it is made anew.
                var mode = ((ActivityAttribute)Attribute.GetCustomAttribute(type, typeof(ActivityAttribute)))?.LaunchMode ?? Android.Content.PM.LaunchMode.Multiple;
                var index = stack.FindLastIndex(x => x.Activity.GetType() == type);
                var clearTop = (intent.Flags & Android.Content.ActivityFlags.ClearTop) != 0;
                if (index >= 0 && (clearTop || mode == Android.Content.PM.LaunchMode.SingleTask || mode == Android.Content.PM.LaunchMode.SingleInstance))
                {
                    var existing = stack[index].Activity;
                    var above = stack.Skip(index + 1).Select(x => x.Activity).Reverse().ToList();
                    stack.RemoveRange(index + 1, stack.Count - index - 1);
                    var keep = mode != Android.Content.PM.LaunchMode.Multiple || (intent.Flags & Android.Content.ActivityFlags.SingleTop) != 0;
                    foreach (var a in above)
                    {
                        a.IsFinishing = true;
                        a.PerformPause();
                        a.PerformStop();
                        a.PerformDestroy();
                    }
                    if (keep)
                    {
                        existing.PerformNewIntent(intent);
                        if (above.Count > 0)
                            existing.PerformRestart();
                        return;
                    }
                    stack.RemoveAt(index);
                    existing.IsFinishing = true;
                    existing.PerformPause();
                    existing.PerformStop();
                    existing.PerformDestroy();
                }
                var activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = intent;
                var below = Top;
                stack.Add((activity, requestCode));
                below?.PerformPause();
                activity.PerformCreate();
                below?.PerformStop();
            }, 0);
        }

        internal static void Finished(Activity activity)
        {
            var index = stack.FindIndex(x => x.Activity == activity);
            if (index < 0)
                return;
            var requestCode = stack[index].RequestCode;
            stack.RemoveAt(index);
            Android.OS.Looper.MainLooper.Enqueue(() =>
            {
                var wasTop = index == stack.Count;
                activity.PerformPause();
                if (wasTop && Top != null)
                {
                    if (requestCode >= 0)
                        Top.PerformResult(requestCode, activity.ResultCode, activity.ResultData);
                    Top.PerformRestart();
                }
                activity.PerformStop();
                activity.PerformDestroy();
            }, 0);
        }

        static Type Find(string className)
        {
            if (string.IsNullOrEmpty(className))
                return null;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(className, false))
                .FirstOrDefault(t => t != null);
        }
    }

    public partial class Activity
    {
        internal Android.Content.Intent ResultData { get; private set; }

        /// <summary>Runs after <see cref="OnResume"/> has returned, as on Android.</summary>
        protected virtual void OnPostResume() { }

        internal void PerformCreate()
        {
            OnCreate(null);
            OnStart();
            OnResume();
            OnPostResume();
        }

        internal void PerformNewIntent(Android.Content.Intent intent) => OnNewIntent(intent);

        internal void PerformPause() => OnPause();

        internal void PerformStop() => OnStop();

        internal void PerformRestart()
        {
            OnStart();
            OnResume();
            OnPostResume();
        }

        internal void PerformDestroy() => OnDestroy();

        internal void PerformResult(int requestCode, Result resultCode, Android.Content.Intent data)
            => OnActivityResult(requestCode, resultCode, data);
    }
}
