// Plain Android stand-in (stubs/): the device part of .NET MAUI Essentials' application model.
// The main thread's work goes to the main looper's queue; nothing opens another app: what would be
// opened (a browser page, an email, an SMS, a dialer) is kept, newest last, so the host can show it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Maui.ApplicationModel
{
    public static partial class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Android.OS.Looper.MainLooper.Enqueue(action, 0);

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            var done = new TaskCompletionSource<bool>();
            BeginInvokeOnMainThread(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }
    }

    public static partial class Platform
    {
        public static Android.App.Activity CurrentActivity { get; private set; }

        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) => CurrentActivity = activity;

        public static void Init(Android.App.Application application) { }

        /// <summary>No permission request is outstanding on the stand-in device: nothing waits for the answer.</summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1,
    }

    public partial interface IBrowser
    {
        Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options);
    }

    public partial class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
    }

    public static partial class Browser
    {
        sealed class DeviceBrowser : IBrowser
        {
            public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
            {
                lock (Opened)
                    Opened.Add(uri);
                return Task.FromResult(true);
            }
        }

        public static IBrowser Default { get; } = new DeviceBrowser();

        /// <summary>The pages asked to open.</summary>
        public static List<Uri> Opened { get; } = new List<Uri>();

        public static Task<bool> OpenAsync(this IBrowser browser, string uri, BrowserLaunchMode launchMode)
            => browser.OpenAsync(new Uri(uri), new BrowserLaunchOptions { LaunchMode = launchMode });

        public static Task<bool> OpenAsync(this IBrowser browser, Uri uri, BrowserLaunchMode launchMode)
            => browser.OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });

        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode) => Default.OpenAsync(uri, launchMode);
    }

    public partial class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }

        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public partial class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException() { }

        public FeatureNotEnabledException(string message) : base(message) { }
    }

    public partial class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }
}
