/*
 * Android helpers for an Activity: running work on the main thread or on a new background thread,
 * and reading typed values from the Activity's intent extras.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

namespace AlreTor.BLL.CurrentPlatform
{
	public static class ActivityExtensions
	{
		public static void RunOnMainThread(this Activity activity, Action a)
		{
			// If the caller is already on the main looper, the action runs at once and finishes
			// before this method returns; otherwise it is posted through RunOnUiThread.
			if (Looper.MyLooper() == Looper.MainLooper)
				a();
			else
				activity.RunOnUiThread(a);
		}

		/// <summary>
		/// Each call starts its own new thread rather than using the thread pool; IsBackground
		/// keeps that thread from holding the process open.
		/// </summary>
		public static void RunOnBackgroundThread(this object o, Action a) => new System.Threading.Thread(() =>
		{
			System.Threading.Thread.CurrentThread.IsBackground = true;
			a();
		}).Start();

		public static T GetExtra<T>(this Activity a, string key, T defaultValue = default)
		{
			if (a.Intent.Extras != null && a.Intent.Extras.ContainsKey(key))
			{
				// Only string, int, long, float, double and bool are read. Any other T returns
				// defaultValue even when the key exists; for example, GetExtra<int>("id", 5) with
				// no extras returns 5.
				if (typeof(T) == typeof(string))
					return (T)(object)a.Intent.Extras.GetString(key);

				if (typeof(T) == typeof(int))
					return (T)(object)a.Intent.Extras.GetInt(key);

				if (typeof(T) == typeof(long))
					return (T)(object)a.Intent.Extras.GetLong(key);

				if (typeof(T) == typeof(float))
					return (T)(object)a.Intent.Extras.GetFloat(key);

				if (typeof(T) == typeof(double))
					return (T)(object)a.Intent.Extras.GetDouble(key);

				if (typeof(T) == typeof(bool))
					return (T)(object)a.Intent.Extras.GetBoolean(key);
			}

			return defaultValue;
		}
	}
}
