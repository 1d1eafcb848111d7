/*
 * Turns an incoming Firebase Cloud Messaging message into a local notification request. Handle
 * reads the title and body from the message's notification part, or from the data map if there is
 * none, then picks a notification key from the data keys. CreateNotification stores the context in
 * FootballNotificationCenterDelegate.ContextRef as a weak reference and passes everything to the
 * current SSNotificationCenter delegate. Message-center messages are forwarded only when the local
 * user is stored as logged in. CreateLocalTestNotification follows the same path with a context
 * supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Firebase.Messaging;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;

namespace TALTENEX.Fodbold.Droid.AppLogic.UserNotification
{
	public static class FCMMessageHandler
	{
		/// <summary>
		/// Set on every Handle call and read later by CreateNotification, so it always holds the
		/// context of the most recent message.
		/// </summary>
		public static Context CurrentContext;

		public static void Handle(Context context, RemoteMessage message)
		{
			CurrentContext = context;

			Console.WriteLine("FCM Message");

			RemoteMessage.Notification notification = null;
			string body = null;
			string title = null;

			try
			{
				// Only GetNotification and the log line are guarded here, so a failure leaves
				// notification null and the data-map fallback below is used.
				notification = message.GetNotification();
				Console.WriteLine("FCM -> RemoteMessage -> {0}", message);
			}
			catch (Exception ex)
			{
				Console.WriteLine("FCM -> Exception in FCMMessageHandler.Handle() while trying to write message to output -> " + ex.Message);
			}

			//Get native notification body and title
			if (notification != null)
			{
				title = notification.Title;
				body = notification.Body;
			}
			else
			{
				//Fallback to data body and title
				title = message.Data.ContainsKey("Title") ? message.Data["Title"] : "Fodbold";
				// Missing data keys fall back to the title "Fodbold" and an empty body.
				body = message.Data.ContainsKey("Message") ? message.Data["Message"] : "";
			}

			// A MessageCenter key takes precedence over every other key, and these messages are
			// dropped when the user is not logged in.
			if (message.Data.ContainsKey("MessageCenter"))
			{
				try
				{
					Console.WriteLine("FCM Message (MessageCenter) -> Checking login");

					//Is user logged in?
					if (AppLogic.Utils.StorageUtils.SharedPreferences.ReadLocalUserLoggedIn())
					{
						Console.WriteLine("FCM Message (MessageCenter) -> User was logged in!");
						// All data pairs are passed on as arguments, so the delegate can copy them
						// into intent extras.
						CreateNotification("messageCenter", body, title, message.Data?.ToArray());
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine("FCM Message -> Exception in Message() trying to check login: " + ex.Message);
				}
			}
			else
			{
				// The checks below run in order and each one overwrites the last. Data containing
				// both "News" and "Match" gives "match", and either link key beats everything
				// else.
				string notificationKey = "default";

				if (message.Data.ContainsKey("News"))
				{
					notificationKey = "news";
				}
				if (message.Data.ContainsKey("Match"))
				{
					notificationKey = "match";
				}
				if (message.Data.ContainsKey("MatchTeamCard"))
				{
					notificationKey = "matchTeamCard";
				}
				if (message.Data.ContainsKey("DeepLinkUrl") || message.Data.ContainsKey("ExternalLinkUrl"))
				{
					notificationKey = "deepLinkUrl";
				}
				CreateNotification(notificationKey, body, title, message.Data?.ToArray());
			}
		}

		private static void CreateNotification(string notificationKey, string message, string title, params KeyValuePair<string, string>[] args)
		{
			try
			{
				// The delegate returns without posting anything if this weak reference no longer
				// holds a context, so it has to be set before the call.
				FootballNotificationCenterDelegate.ContextRef = new WeakReference(CurrentContext);
				AlreTor.BLL.Notification.SSNotificationCenter.Current.Delegate.HandleNotification(notificationKey, message, title, args);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Uses the same delegate path as a received message, but the context comes from the caller
		/// instead of CurrentContext.
		/// </summary>
		public static void CreateLocalTestNotification(Context context, string notificationKey, string message, string title, params KeyValuePair<string, string>[] args)
		{
			try
			{
				FootballNotificationCenterDelegate.ContextRef = new WeakReference(context);
				AlreTor.BLL.Notification.SSNotificationCenter.Current.Delegate.HandleNotification(notificationKey, message, title, args);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
	}
}
