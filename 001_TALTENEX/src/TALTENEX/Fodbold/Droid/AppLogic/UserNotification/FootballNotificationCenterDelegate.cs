/*
 * Shows the app's push notifications on Android and reacts when the user opens one.
 * HandleNotification reads the context from the static ContextRef and builds an intent for
 * RootActivity that carries the key, message, title and every data pair as extras. It then adds
 * action buttons for a known category, an optional picture from "MediaAttachment", the default
 * sound and the high-importance channel before posting. When a notification is opened,
 * HandleNotificationResponseAction reads the response payload. Link keys become deep links; other
 * keys fill in the notification's Type and Data, which then select a dialog or a direct navigation
 * on the main thread. A single response can be queued and replayed later.
 * NotificationActionReceiver turns a tap on an action button into a RootActivity launch carrying
 * the button's extras.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using AndroidX.Core.App;
using Microsoft.Maui.ApplicationModel;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Notification;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using AlreTor.BLL;
using AlreTor.BLL.Application;
using AlreTor.BLL.Media;
using AlreTor.BLL.Notification;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Navigation;

namespace TALTENEX.Fodbold.Droid.AppLogic.UserNotification
{
	public class FootballNotificationCenterDelegate : SSNotificationCenterDelegate
	{
		/// <summary>
		/// Written by FCMMessageHandler before each delegate call and only weakly held, so a
		/// collected context makes Context return null.
		/// </summary>
		public static WeakReference ContextRef;
		/// <summary>
		/// ContextRef and PendingNotificationIntent are static, so they are shared by every
		/// instance of this delegate.
		/// </summary>
		public static Intent PendingNotificationIntent;

		static Context Context
		{
			get
			{
				if (ContextRef.IsAlive)
				{
					return (Context)ContextRef.Target;
				}
				return null;
			}
		}

		/// <summary>
		/// Holds at most one response, and a newer queued response replaces an older one that was
		/// never dequeued.
		/// </summary>
		SSNotificationResponse _queuedNotificationResponseAction { get; set; }

		public override void InvokeDeepLinkDelegated(SSDeepLink deepLink)
		{
			base.InvokeDeepLinkDelegated(deepLink);
		}

		#region SSNotificationCenterDelegate

		//from FCMMessageHandler
		// KeyValuePair<string, string> -> FCM Message
		public override void HandleNotification(string notificationKey, string message, string title, params KeyValuePair<string, string>[] args)
		{
			SSLogger.Log("NotificationCenterDelegate.HandleNotification");

			Context context = Context;
			if (context == null)
			{
				SSLogger.Log($"NotificationCenterDelegate.HandleNotification was aborted because of null {nameof(Context)}.");
				return;
			}

			// Use current time
			int messageId = (int)DateTime.Now.CurrentTimeMillis();

			var notificationIntent = new Intent(context, typeof(RootActivity));
			// A unique action makes each intent differ by Intent equality. Without it, every
			// content PendingIntent with request code 0 would match the first one and keep its old
			// extras.
			notificationIntent.SetAction($"Notification_{messageId}");
			notificationIntent.PutExtra("Notification", notificationKey);
			notificationIntent.PutExtra("Message", message);
			notificationIntent.PutExtra("Title", title);
			notificationIntent.PutExtra("FromLocalService", true);

			// The data pairs become extras next to the fixed ones, and a pair using the key
			// "Message" or "Title" overwrites the value set just above.
			if (args is not null)
				args.ForEach(x => notificationIntent.PutExtra(x.Key, x.Value));

			// NewTask is needed because the activity can be started from outside an existing
			// activity task.
			notificationIntent.SetFlags(GetNotificationMainIntentFlags());

			var pendingIntent = PendingIntent.GetActivity(context, 0, notificationIntent, PendingIntentFlags.Immutable);

			var builder = new NotificationCompat.Builder(context, "TALTENEX_Fodbold")
				.SetAutoCancel(true)
				.SetContentIntent(pendingIntent)
				.SetContentTitle(title)
				.SetSmallIcon(Resource.Drawable.notification_small_icon)
				.SetContentText(message);

			//Add Notification Action Buttons if category exists in notification htm5 payload
			string category = args.FirstOrDefault(x => x.Key.ToLower() == "category").Value;
			if (category is not null)
			{
				var customActionCategory = SSNotificationCenter.Current.GetCategory(category);
				customActionCategory.Actions.ForEach(x =>
				{
					Intent notificationActionIntent = new Intent(context, typeof(NotificationActionReceiver))
						.PutExtra("action_identifier", x.Identifier);

					// The action is what routes the broadcast to NotificationActionReceiver, whose
					// OnReceive forwards the action_identifier extra to RootActivity.
					notificationActionIntent.SetAction(NotificationActionReceiver.NotificationActionIntentFilter);

					// Each action button gets a request code from its identifier, so buttons with
					// different identifiers keep their own PendingIntent and extras.
					var actionPendingIntent = PendingIntent.GetBroadcast(context, x.Identifier?.GetHashCode() ?? 0, notificationActionIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Mutable);

					NotificationCompat.Action action = new NotificationCompat.Action.Builder(0, x.Title, actionPendingIntent).Build();

					builder.AddAction(action);
				});
			}

			//Image support
			if (notificationIntent.HasExtra("MediaAttachment"))
			{
				var mediaAttachment = new SSNotificationMediaAttachment(notificationIntent.GetStringExtra("MediaAttachment"));
				if (mediaAttachment is not null && mediaAttachment.Url.HasVisibleCharacters())
				{
					Bitmap attachmentBitmap = ServiceAPI.Image.GetImage(mediaAttachment.Url);

					if (notificationIntent.HasExtra("MediaAttachmentThumbnail"))
					{
						var thumbnailAttachment = new SSNotificationMediaAttachment(notificationIntent.GetStringExtra("MediaAttachmentThumbnail"));
						if (thumbnailAttachment is not null && thumbnailAttachment.Url.HasVisibleCharacters())
						{
							Bitmap thumbnailBitmap = ServiceAPI.Image.GetImage(thumbnailAttachment.Url);
							// Large icon is replaced with the thumbnail, used in collapsed state
							// Big picture style is used in expanded state
							builder.SetLargeIcon(thumbnailBitmap);
							// With a thumbnail, the collapsed view shows the thumbnail and the
							// expanded view shows the full image with the thumbnail as its large
							// icon.
							builder.SetStyle(new NotificationCompat.BigPictureStyle().BigPicture(attachmentBitmap).BigLargeIcon(thumbnailBitmap));
						}
						else
						{
							// Large icon in collapsed state
							// Big picture style ih expanded state
							builder.SetLargeIcon(attachmentBitmap);
							// Without a usable thumbnail, the expanded view clears its large icon
							// so that the full image is not shown twice.
							builder.SetStyle(new NotificationCompat.BigPictureStyle().BigPicture(attachmentBitmap).BigLargeIcon((Bitmap)null));
						}
					}
					else
					{
						// Large icon in collapsed state
						// Big picture style ih expanded state
						builder.SetLargeIcon(attachmentBitmap);
						builder.SetStyle(new NotificationCompat.BigPictureStyle().BigPicture(attachmentBitmap).BigLargeIcon((Bitmap)null));
					}
				}
			}

			builder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));

			var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);

			// Notification channels exist from API level 26, and posting to a channel there
			// requires it to be registered. Registering an existing channel id again does not
			// create a second channel.
			if ((int)Build.VERSION.SdkInt >= 26) // Android 8 and above
			{
				var channelName = "TALTENEX_Fodbold";
				var channel = new NotificationChannel(channelName, "TALTENEX Fodbold", NotificationImportance.High);
				notificationManager.CreateNotificationChannel(channel);
				builder.SetChannelId(channelName);
			}

			// The same messageId is used here so that the posted notification matches its intent
			// action.
			notificationManager.Notify(messageId, builder.Build());
		}

		static ActivityFlags GetNotificationMainIntentFlags() =>
			ActivityFlags.NewTask;

		static PendingIntentFlags GetNotificationPendingIntentFlags() =>
			PendingIntentFlags.UpdateCurrent;

		public override void QueueNotificationResponseAction(SSNotificationResponse response)
		{
			_queuedNotificationResponseAction = response;
		}

		/// <summary>
		/// Replays the stored response at most once and then clears it. If nothing is queued, it
		/// does nothing.
		/// </summary>
		public override void DequeueNotificationResponseActionIfNeeded()
		{
			if (_queuedNotificationResponseAction != null)
			{
				HandleNotificationResponseAction(_queuedNotificationResponseAction);
				_queuedNotificationResponseAction = null;
			}
		}

		public override void HandleNotificationResponseForwardUrlAction(string url)
		{
			// The check runs on the main thread when the action is handled, and the browser is
			// launched one second later. A blank URL or a collected context skips the launch.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				if (url.HasVisibleCharacters() && Context is not null)
				{
					new Handler(Looper.MainLooper).PostDelayed(delegate
					{
						BrowserUtils.LaunchExternalBrowser(url);
					}, 1000);
				}
			});
		}

		public override void HandleNotificationResponseAction(SSNotificationResponse response)
		{
			// A null response notification is replaced with an empty one, so the Type and Data
			// assignments below always have a target.
			Dictionary<string, Object> payload = response.Payload;
			FootballNotificationInfo notification = (FootballNotificationInfo)response.Notification ?? new FootballNotificationInfo();

			string errMsg = "Der opstod en fejl under behandling af notifikation";

			MainThread.BeginInvokeOnMainThread(async () =>
			{
				#region DeepLink

				// Both link branches end with return, so a payload with a link key never reaches
				// the other formats or the dialogs. "deepLinkUrl" is checked before
				// "ExternalLinkUrl".
				if (payload.ContainsKey("deepLinkUrl", true))
				{
					try
					{
						string deepLinkUrl = payload.GetValue("deepLinkUrl", true).ToString();
						// URLs without "/fodboldapp" are ignored without any message.
						if (deepLinkUrl.Contains("/fodboldapp", StringComparison.OrdinalIgnoreCase))
						{
							SSNotificationCenter.Current.AddDeepLink(deepLinkUrl, AppFocusManager.Instance.IsAppInForeground);
						}
					}
					catch (Exception ex)
					{
						SSLogger.Log("Error reading 'DeepLinkUrl' object: {0}", ex.Message);
						DialogUtils.ShowAlert(Context, errMsg, "Fejl");
					}
					return;
				}
				else if (payload.ContainsKey("ExternalLinkUrl", true))
				{
					try
					{
						string externalLinkUrl = payload.GetValue("ExternalLinkUrl", true).ToString();

						if (externalLinkUrl.Contains("web.taltenex.example/fodboldapp", StringComparison.OrdinalIgnoreCase) || externalLinkUrl.Contains("webtest.taltenex.example/fodboldapp", StringComparison.OrdinalIgnoreCase))
						{
							SSNotificationCenter.Current.AddDeepLink(externalLinkUrl, AppFocusManager.Instance.IsAppInForeground);
						}
						else
						{
							// form partner deepLinkUrl
							string deepLinkUrl = $"https://web.taltenex.example/fodboldapp?forwardUrlExt={Uri.EscapeDataString(externalLinkUrl)}";
							SSNotificationCenter.Current.AddDeepLink(deepLinkUrl, AppFocusManager.Instance.IsAppInForeground);
						}
					}
					catch (Exception ex)
					{
						SSLogger.Log("Error reading 'ExternalLinkUrl' object: {0}", ex.Message);
						DialogUtils.ShowAlert(Context, errMsg, "Fejl");
					}
					return;
				}
				else
				{
					#region Other formats

					// Match
					if (payload.ContainsKey("Match"))
					{
						try
						{
							string matchId = payload["Match"].ToString();
							// "Pool" and "Type" must be present with "Match". If either is
							// missing, the indexer throws and the catch shows the error alert.
							string pooId = payload["Pool"].ToString();
							string matchType = payload["Type"].ToString();
							SSLogger.Log("Incoming match id: {0}", matchId);
							SSLogger.Log("Incoming pool id: {0}", pooId);
							SSLogger.Log("Incoming match type: {0}", matchType);

							LiveScoreStatus liveScoreStatus;
							// Only the exact value "Live" selects live status, and any other value
							// maps to Undefined.
							if (matchType == "Live")
							{
								liveScoreStatus = LiveScoreStatus.Live;
							}
							else
							{
								liveScoreStatus = LiveScoreStatus.Undefined;
							}

							//Opens different view depending on if user is in the Match view or not
							notification.Type = PushNotificationType.Match;
							notification.Data = new MatchDTO { Id = matchId, PoolId = pooId, LiveScoreStatus = liveScoreStatus };
						}
						catch (Exception ex)
						{
							SSLogger.Log("Error reading 'Match' object: {0}", ex.Message);
							DialogUtils.ShowAlert(Context, errMsg, "Fejl");
						}
					}

					// News
					if (payload.ContainsKey("News"))
					{
						try
						{
							string newsId = payload["News"].ToString();
							SSLogger.Log("Incoming news id: {0}", newsId);
							notification.Type = PushNotificationType.News;
							notification.Data = new NewsInfo { Id = newsId };
						}
						catch (Exception ex)
						{
							SSLogger.Log("Exception in ProcessNotifications. Error parsing 'News' object: {0}", ex.Message);
							DialogUtils.ShowAlert(Context, errMsg, "Fejl");
						}
					}

					// MessageCenter
					if (payload.ContainsKey("MessageCenter"))
					{
						try
						{
							// This return leaves the whole main-thread lambda, so a logged-out
							// user gets no dialog or navigation, even if another key was parsed
							// earlier.
							if (!UserAccount.IsLoggedIn())
								return;

							string messageId = payload["MessageCenter"].ToString();
							SSLogger.Log("Incoming message id: {0}", messageId);
							notification.Type = PushNotificationType.MessageCenter;
							notification.Data = messageId;
						}
						catch (Exception ex)
						{
							SSLogger.Log("Error reading 'MessageCenter' object: {0}", ex.Message);
							DialogUtils.ShowAlert(Context, errMsg, "Fejl");
						}
					}

					// MatchTeamCard
					if (payload.ContainsKey("MatchTeamCard"))
					{
						try
						{
							string teamCardId = payload["MatchTeamCard"].ToString();
							SSLogger.Log("Incoming teamcard id: {0}", teamCardId);
							notification.Type = PushNotificationType.MatchTeamCard;
							// The id is stored as an int, and the confirmation action later
							// converts it back through ToString and ToInt.
							notification.Data = teamCardId.ToInt();
						}
						catch (Exception ex)
						{
							SSLogger.Log("Exception in ProcessNotifications. Error parsing 'News' object: {0}", ex.Message);
							DialogUtils.ShowAlert(Context, errMsg, "Fejl");
						}
					}

					// HO_Activity
					if (payload.ContainsKey("HO_Activity"))
					{
						try
						{
							string activityId = payload["HO_Activity"].ToString();
							SSLogger.Log("Incoming ho activity id: {0}", activityId);
							notification.Type = PushNotificationType.HO_Activity;
							notification.Data = activityId.ToInt();
						}
						catch (Exception ex)
						{
							SSLogger.Log("Exception in ProcessNotifications. Error parsing 'News' object: {0}", ex.Message);
							DialogUtils.ShowAlert(Context, errMsg, "Fejl");
						}
					}

					// Commercial
					if (payload.ContainsKey("Commercial_Dialog")) // Check if the key exists
					{
						try
						{
							// All six Commercial_Dialog_* keys must be present, or the block fails
							// as a whole and no dialog data is set.
							string title = payload["Commercial_Dialog_Title"].ToString();
							string message = payload["Commercial_Dialog_Message"].ToString();
							string image = payload["Commercial_Dialog_ImageUrl"].ToString();
							string buttonText = payload["Commercial_Dialog_ButtonText"].ToString();
							string buttonUrl = payload["Commercial_Dialog_ButtonUrl"].ToString();
							string messageTextAlignment = payload["Commercial_Dialog_MessageTekstAlignment"].ToString();
							FootballDialogConfiguration dialog = new FootballDialogConfiguration
							{
								Title = title,
								Message = message,
								ImageRef = new ImageReference(image, ImageReference.ReferenceType.RemoteUrl),
								ButtonText = buttonText,
								WebUrl = buttonUrl,
							};
							// Only the exact value "center" changes the alignment and weight, and
							// other values keep the configuration defaults.
							if (messageTextAlignment == "center")
							{
								dialog.MessageTextAlignment = AlreTor.BLL.TextAlignment.Center;
								dialog.MessageFontWeight = MontserratFontWeight.Bold;
							}
							notification.Type = PushNotificationType.CommercialDialog;
							notification.Data = dialog;
						}
						catch (Exception ex)
						{
							SSLogger.Log("Exception in ProcessNotifications. Error parsing 'News' object: {0}", ex.Message);
							DialogUtils.ShowAlert(Context, errMsg, "Fejl");
						}
					}
					#endregion
				}

				#endregion

				// Nothing is shown unless the notification already carries a non-blank message.
				if (notification.Message.HasVisibleCharacters())
				{
					string btnText = "";
					string caption = "";

					if (notification.Title.HasVisibleCharacters())
					{
						caption = notification.Title;
					}
					else
					{
						var regarding = FootballNotificationUtils.GetNotificationRegarding(notification.Type);
						// If GetNotificationRegarding returns a blank value, the caption is
						// "Fodbold". Otherwise the word "notifikation" is appended directly to
						// that text with no separator.
						caption = $"{regarding}{(regarding.IsNullEmptyOrWhiteSpace() ? "Fodbold" : "notifikation")}";
					}

					if (notification != null)
					{
						if (notification.Type == PushNotificationType.Match)
						{
							var match = (MatchDTO)notification.Data;

							btnText = match.LiveScoreStatus == LiveScoreStatus.Live ? "Vis livescore" : "Vis kampinfo";

							DialogUtils.ShowConfirmation(SSApplication.CurrentActivity, caption, notification.Message,
														 new SSAction(TXT.Get("ok")),
														 new SSAction(btnText, (action)=>
														 {
															 // When the match page is already open, it is popped
															 // first and the match is reopened with Undefined
															 // status and false as the last argument.
															 if (App.CurrentPageFragment is MatchFragment)
															 {
																 NavigationUtils.Pop();
																 UiUtils.DeepLink.OpenMatch(match.Id, match.PoolId, LiveScoreStatus.Undefined, false);
															 }
															 else
															 {
																 UiUtils.DeepLink.OpenMatch(match.Id, match.PoolId, match.LiveScoreStatus, true);
															 }
														 }));
						}
						else if (notification.Type == PushNotificationType.News)
						{
							var news = (NewsInfo)notification.Data;
							// The id "-1" means the news list instead of a single item, and the
							// button's tap action makes the same check.
							btnText = notification.Data is NewsInfo && ((NewsInfo)notification.Data).Id == "-1" ? "Vis nyheder" : "Vis nyhed";

							DialogUtils.ShowConfirmation(SSApplication.CurrentActivity, caption, notification.Message,
														 new SSAction(TXT.Get("ok")),
														 new SSAction(btnText, (action)=>
														 {
															 if (news.Id == "-1")
															 {
																 UiUtils.DeepLink.OpenNewsList();
															 }
															 else
															 {
																 UiUtils.DeepLink.OpenNews(news.Id);
															 }
														 }));
						}
						else if (notification.Type == PushNotificationType.MessageCenter)
						{
							if (notification.Data != null)
							{
								// Message-center notifications open straight away, without a
								// confirmation dialog.
								UiUtils.DeepLink.OpenMessageCenter(caption, notification.Message, notification.Data.ToString().ToInt());
							}
						}
						else if (notification.Type == PushNotificationType.MatchTeamCard)
						{
							btnText = "Gå til holdkort";

							DialogUtils.ShowConfirmation(SSApplication.CurrentActivity, caption, notification.Message,
														 new SSAction(TXT.Get("ok")),
														 new SSAction(btnText, (action)=>
														 {
															 int matchId = notification.Data.ToString().ToInt();
															 SSLogger.Log("MatchTeamCard match ID: {0}", matchId);
															 UiUtils.DeepLink.OpenMatchTeamCard(matchId);
														 }));
						}
						else if (notification.Type == PushNotificationType.HO_Activity)
						{
							// The response's ActionIdentifier comes from the tapped action button.
							// "show_item" and "sponsor_link" act at once, while any other value,
							// including none, shows the confirmation dialog.
							if (response.ActionIdentifier == "show_item")
							{
								int activityId = notification.Data.ToString().ToInt();
								SSLogger.Log("HO activity ID: {0}", activityId);
								UiUtils.DeepLink.OpenHOActivity(activityId);
							}
							else if (response.ActionIdentifier == "sponsor_link")
							{
								// "SponsorLink" must be in the payload for this button, and the
								// URL is opened through the delayed browser launch.
								string url = payload["SponsorLink"].ToString();
								HandleNotificationResponseForwardUrlAction(url);
							}
							else
							{
								btnText = "Gå til aktiviteten";

								DialogUtils.ShowConfirmation(SSApplication.CurrentActivity, caption, notification.Message,
														 new SSAction(TXT.Get("ok")),
														 new SSAction(btnText, (action)=>
														 {
															 int activityId = notification.Data.ToString().ToInt();
															 SSLogger.Log("HO activity ID: {0}", activityId);
															 UiUtils.DeepLink.OpenHOActivity(activityId);
														 }));
							}
						}
						else if (notification.Type == PushNotificationType.CommercialDialog)
						{
							//Small delay to make sure a transition is not going on
							await Task.Delay(1000);
							FootballDialog.ShowAlert(SSApplication.CurrentActivity, (FootballDialogConfiguration)notification.Data);
						}
						else if (notification.Type == PushNotificationType.AlertMessage)
						{
							//Generic message
							//Small delay to make sure a transition is not going on
							await Task.Delay(1000);
							DialogUtils.ShowAlert(SSApplication.CurrentActivity, notification.Message, caption);
						}
					}
				}
			});
		}

		#endregion
	}

	[BroadcastReceiver(Enabled = true, Exported = false)]
	public class NotificationActionReceiver : BroadcastReceiver
	{
		/// <summary>
		/// The system can create the receiver through the parameterless constructor, in which case
		/// this field stays unset.
		/// </summary>
		WeakReference activity;

		/// <summary>
		/// The same action string is set on the intent of every notification action button.
		/// </summary>
		public static string NotificationActionIntentFilter = $"dk.taltenex.Fodbold.NotificationAction";

		public NotificationActionReceiver()
		{
			SSLogger.Log($"{nameof(NotificationActionReceiver)}.ctor");
		}

		public NotificationActionReceiver(WeakReference activity)
		{
			SSLogger.Log($"{nameof(NotificationActionReceiver)}.ctor");
			this.activity = activity;
		}

		public override void OnReceive(Context context, Intent intent)
		{
			SSLogger.Log($"{nameof(NotificationActionReceiver)}.OnReceive");

			//we always replace activity instance when the user launch the app from the system tray notifications or from other app component
			Intent launchIntent = new Intent(context.ApplicationContext, typeof(RootActivity));
			// The action intent's extras, including action_identifier, are copied to the launch
			// intent, and NotificationAction is added as a flag for RootActivity.
			launchIntent.ReplaceExtras(intent);
			launchIntent.PutExtra("NotificationAction", 1);
			// NewTask is required because a receiver context has no activity task of its own.
			launchIntent.SetFlags(ActivityFlags.NewTask);

			// Start activity
			context.StartActivity(launchIntent);
		}
	}
}
