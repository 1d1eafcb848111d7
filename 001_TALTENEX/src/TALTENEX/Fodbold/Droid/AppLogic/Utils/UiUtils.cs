/*
 * Gathers Android UI helpers. Two bindings show and dismiss the shared progress spinner as a view
 * model's IsBusy flag changes. A fixed throttle duration is exposed for scroll events. The nested
 * DeepLink class turns link or notification targets into pushed fragments or dialogs. Most
 * deep-link methods follow one sequence on SSApplication.CurrentActivity: show the spinner, await
 * a service or view-model lookup, dismiss the spinner, then push a fragment or show an alert
 * depending on the result. Many of them are async void, so callers get no task to await and cannot
 * tell when navigation has finished.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidX.AppCompat.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.HO;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using TALTENEX.Fodbold.Droid.AppUI.MatchSelect;
using TALTENEX.Fodbold.Droid.AppUI.MessageCenter;
using TALTENEX.Fodbold.Droid.AppUI.News;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.Timing;

using ReactiveUI;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using Android.Views;


namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class UiUtils
    {
        // When a scrolled event occur the event will be throttled globally. This makes sure other events will not be called within the duration of GlobalScrollStartedEventThrottle  
		static DateTime s_globalLastScrolledEvent;

        /// <summary>
        /// Creates a disposable that can be used to allow an activity to automatically show the ProgressHUD while busy is true
        /// Can be disposed in OnPause
        /// </summary>
        /// <returns>The view model is busy</returns>
        /// <param name="activity">Activity that it is used on</param>
        /// <param name="targetView">The View on that activity</param>
        public static IDisposable DefaultViewModelIsBusyDisposable <T>(ActivityBase<T> activity, View targetView) where T : View
        {
            // SkipWhile drops the leading false values, so Dismiss is not called before the view
            // model has been busy at least once; after the first true, every later value passes
            // through. ObserveOn captures SynchronizationContext.Current when this method runs, so
            // it must be called on the UI thread for the HUD calls to run there. Disposing the
            // returned subscription stops all further show and dismiss calls.
            return activity.BaseViewModel.WhenAnyValue (vm => vm.IsBusy)
                      .SkipWhile (x => !x)
                      .ObserveOn (SynchronizationContext.Current)
                      .Subscribe (x =>
                      {
                          if (x) {
                              AlreTor.BLL.Drawing.ColorInfo primeSpinnerColor = activity.BusyActivitySpinnerColor;
                              AlreTor.BLL.Drawing.ColorInfo primeSpinnerBackgroundColor = activity.BusyActivitySpinnerBackgroundColor;

                              // Theme overrides instance
                              if (primeSpinnerColor == null) {
                                  primeSpinnerColor = StyleManager.AppColor.White.ColorInfo; // Primespinner
                                  primeSpinnerBackgroundColor = StyleManager.AppColor.FootballBlack.ColorInfo; // Same as DialogAlert
                              }

                              DialogUtils.Hud.ShowSpinner (activity);
                          } else {
                              DialogUtils.Hud.Dismiss (activity);
                          }
                      });
        }

        /// <summary>
        /// Creates a disposable that can be used to allow a fragment to automatically show the ProgressHUD while busy is true
        /// Can be disposed in OnPause
        /// </summary>
        /// <returns>The view model is busy</returns>
        /// <param name="fragment">Fragment that it is used on</param>
        /// <param name="targetView">The View on that fragment</param>
        public static IDisposable DefaultViewModelIsBusyDisposable(FragmentBase fragment, View targetView)
        {
            // Same pipeline as the activity overload. The HUD is shown on, and dismissed from,
            // fragment.Activity as read when each value arrives, so the fragment must still be
            // attached at that moment.
            return fragment.BaseViewModel.WhenAnyValue(vm => vm.IsBusy)
                           .SkipWhile(x => !x)
                           .ObserveOn(SynchronizationContext.Current)
                           .Subscribe(x =>
                           {
                               if (x)
                               {
                                   AlreTor.BLL.Drawing.ColorInfo primeSpinnerColor = fragment.BusyActivitySpinnerColor;
                                   AlreTor.BLL.Drawing.ColorInfo primeSpinnerBackgroundColor = fragment.BusyActivitySpinnerBackgroundColor;

                                   // Theme overrides instance
                                   if (primeSpinnerColor == null)
                                   {
                                       primeSpinnerColor = StyleManager.AppColor.White.ColorInfo; // Primespinner
                                       primeSpinnerBackgroundColor = StyleManager.AppColor.FootballBlack.ColorInfo; // Same as DialogAlert
                                   }

                                   DialogUtils.Hud.ShowSpinner(fragment.Activity);
                               }
                               else {
                                   DialogUtils.Hud.Dismiss(fragment.Activity);
                               }
                           });
        }

        /// <summary>
        /// Get the in code defined throttle duration in milliseconds
        /// </summary>
        /// <value>The global start scroll throttle.</value>
        public static int GlobalScrollStartedEventThrottle {
            get {
                return 1000; // 1 second
            }
        }

        /// <summary>
        /// Provides functionality to handle deeplinks into the app based on different in app links
        /// </summary>
        public static class DeepLink
        {
            /// <summary>
            /// The outcome is decided by the access check. An allowed user gets the HO activity
            /// fragment pushed with the team returned by the check. A denied user sees the reason
            /// as an alert only when it has visible characters; otherwise nothing visible happens
            /// after the spinner closes.
            /// </summary>
            public static async void OpenHOActivity (int hoActivityId)
            {
                DialogUtils.Hud.ShowSpinner (SSApplication.CurrentActivity, TXT.HOAccessCheck);
                // The Throttle started before the access request is awaited through Finalize
                // before the spinner is dismissed. Any minimum pacing it applies therefore
                // lengthens the spinner's display, even when the check returns quickly.
                Throttle t = Throttle.Initialize ();
                (bool allow, TeamRole teamRole, HOTeamDTO team, string reason, Exception) activityAccess = await AccessUtils.HO.GetTeamActivityAccess (hoActivityId);
                await t.Finalize ();
                DialogUtils.Hud.Dismiss (SSApplication.CurrentActivity);

                if (activityAccess.allow) {
                    await Task.Delay (50); // Fix for tablets, where our DeepLinks dont work without

                    new HOActivityFragment (hoActivityId, activityAccess.team).Push ();
                } else {
                    if (activityAccess.reason.HasVisibleCharacters ()) {
                        await Task.Delay (200); // Fix for tablets, where our DeepLinks dont work without

                        DialogUtils.ShowAlert (SSApplication.CurrentActivity, activityAccess.reason, TXT.Info);
                    }
                }
            }

            /// <summary>
            /// Runs the same access check, spinner handling and navigation as the overload above.
            /// </summary>
            public static async void OpenHOActivity (int hoActivityId, long personId)
            {
                DialogUtils.Hud.ShowSpinner (SSApplication.CurrentActivity, TXT.HOAccessCheck);
                Throttle t = Throttle.Initialize ();
                (bool allow, TeamRole teamRole, HOTeamDTO team, string reason, Exception) activityAccess = await AccessUtils.HO.GetTeamActivityAccess (hoActivityId);
                await t.Finalize ();
                DialogUtils.Hud.Dismiss (SSApplication.CurrentActivity);

                if (activityAccess.allow) {
                    await Task.Delay (50); // Fix for tablets, where our DeepLinks dont work without

                    new HOActivityFragment (hoActivityId, activityAccess.team).Push ();
                } else {
                    if (activityAccess.reason.HasVisibleCharacters ()) {
                        await Task.Delay (200); // Fix for tablets, where our DeepLinks dont work without

                        DialogUtils.ShowAlert (SSApplication.CurrentActivity, activityAccess.reason, TXT.Info);
                    }
                }
            }

            /// <summary>
            /// Pushes right away, with no spinner or access check, opening match selection in its
            /// MatchTeamCard search context for the given match.
            /// </summary>
            public static void OpenMatchTeamCard (int matchId)
            {
                new MatchSelectFragment (MatchSelectViewModel.SearchContext.MatchTeamCard, matchId).Push ();
            }

            /// <summary>
            /// matchId is converted with ToInt and requested with pool id 0. The fragment is pushed
            /// only when the result is non-null and Parsed, so a failed lookup just closes the
            /// spinner without any message.
            /// </summary>
            public static async void OpenMatch (string matchId, bool animated = true)
            {
                DialogUtils.Hud.ShowSpinner (SSApplication.CurrentActivity);
                ServiceResult<Match> match = await ServiceAPI.Match.GetMatch (matchId.ToInt (), 0);
                DialogUtils.Hud.Dismiss (SSApplication.CurrentActivity);

                if (match != null && match.Parsed) {
                    // MatchId and PoolId come from the fetched match through UnifiedMatch, not
                    // from the arguments, so the pushed fragment uses the ids the service
                    // returned.
                    new MatchFragment (UnifiedMatch.From (match.Single).MatchId, UnifiedMatch.From (match.Single).PoolId).Push ();
                }
            }

            public static async void OpenMatch (string matchId, string poolId, LiveScoreStatus liveStatus, bool animated = true)
            {
                DialogUtils.Hud.ShowSpinner (SSApplication.CurrentActivity);
                // Unlike the overload above, poolId is also converted with ToInt and passed to the
                // lookup.
                ServiceResult<Match> match = await ServiceAPI.Match.GetMatch (matchId.ToInt (), poolId.ToInt ());
                DialogUtils.Hud.Dismiss (SSApplication.CurrentActivity);

                if (match != null && match.Parsed) {
                    new MatchFragment (UnifiedMatch.From (match.Single).MatchId, UnifiedMatch.From (match.Single).PoolId).Push ();
                }
            }

            public static void OpenNewsList ()
            {
                var newsListFragment = new NewsListFragment ();
                newsListFragment.Push ();
            }

            /// <summary>
            /// Unlike the other deep links, no spinner is shown while the item loads. Long-read
            /// items open in the alternative layout and others in the standard one.
            /// </summary>
            public static async void OpenNews (string newsGuid)
            {
                var newsItem = await NewsUtils.GetNewsItem (newsGuid);
                if (newsItem != null) {
                        if (newsItem.IsLongRead) { new NewsItemAlternativeFragment (newsItem).Push (); } else { new NewsItemFragment (newsItem).Push (); };
                } else {
                    // When the lookup returns null, the alternative fragment is built from the
                    // guid alone.
                    new NewsItemAlternativeFragment(newsGuid).Push(); // Last resort
                }
            }

            /// <summary>
            /// Open the messagecenter and presents the message with id if possible
            /// </summary>
            /// <param name="dialogCaption">Dialog caption.</param>
            /// <param name="dialogMessage">Dialog message.</param>
            /// <param name="messageId">Message identifier.</param>
            public static void OpenMessageCenter (string dialogCaption, string dialogMessage, int messageId)
            {
                // Fallback
                if (dialogMessage.IsNullEmptyOrWhiteSpace ()) {
                    // With no dialog text to show, navigation happens directly through the silent
                    // variant and no confirmation dialog appears.
                    OpenMessageCenterSilent (messageId);
                    return;
                }

                // An id of -1 targets no specific message. If the inbox is already on screen, OK
                // reloads its list and there is no second action. Otherwise the dialog offers to
                // open the message center. Any other id adds a button that fetches and opens that
                // message.
                if (messageId == -1) {
                    var frag = App.CurrentPageFragment;

                    if (frag is MessageCenterInboxFragment inbox) {
                        // ReactiveUI's Execute returns a cold observable, so Subscribe is what
                        // actually runs the inbox reload.
                        DialogUtils.ShowConfirmation (SSApplication.CurrentActivity, dialogCaption, dialogMessage, new SSAction (TXT.Get ("ok"), action => { inbox.ViewModel.GetMessageInboxList.Execute ().Subscribe (); }), SSAction.Empty);
                    } else {
                        DialogUtils.ShowConfirmation (SSApplication.CurrentActivity, dialogCaption, dialogMessage, new SSAction (TXT.Get ("ok")), new SSAction (TXT.Get ("goto_the_messagecenter"), action => { new MessageCenterFragment ().Push (); }));
                    }
                } else {
                    DialogUtils.ShowConfirmation (SSApplication.CurrentActivity, dialogCaption, dialogMessage, new SSAction (TXT.Get ("ok")),
                                                  new SSAction (TXT.Get ("goto_the_message"), async action =>
                    {
                        // This lambda runs only when the button is tapped, so the spinner and
                        // lookup use whichever activity is current at that time, with the captured
                        // messageId.
                        DialogUtils.Hud.ShowSpinner (SSApplication.CurrentActivity);
                        MessageCenterMessageViewModel messageViewModel = new MessageCenterMessageViewModel ();
                        MessageModel message = await messageViewModel.GetMessageByIdImpl (messageId);
                        DialogUtils.Hud.Dismiss (SSApplication.CurrentActivity);

                        // Requiring Id > 0 treats a returned model without a positive id the same
                        // as a missing one, leading to the not-found dialog.
                        if (message != null && message.Id > 0) {
                            new MessageCenterMessageFragment(message, TALTENEX.Fodbold.BLL.MessageCenterBox.FromNotification).Push();
                        } else {
                            DialogUtils.ShowConfirmation (SSApplication.CurrentActivity, TXT.Get ("whoops!"), TXT.Get ("the_message_was_not_found"), TXT.Get ("ok"), TXT.Get ("goto_the_messagecenter"), new Action<AlertDialog>(dialog => {
                                // No specific action here. User selected Ok.
                            }), new Action<AlertDialog>(dialog => {
                                new MessageCenterFragment().Push();
                                }));
                        }
                    }));
                }
            }

            /// <summary>
            /// Opens the messagecenter and presents the message with messageId. Will present the messagecenter if message cannot be shown.
            /// </summary>
            /// <param name="messageId">Message identifier.</param>
            async static void OpenMessageCenterSilent(int messageId)
            {
                // For -1, an inbox already on screen is reloaded in place; awaiting Execute
                // subscribes to the command, which runs it. Any other screen gets the message
                // center pushed instead.
                if (messageId == -1)
                {
                    if (App.CurrentPageFragment is MessageCenterInboxFragment inbox) {
                        await inbox.ViewModel.GetMessageInboxList.Execute();
                    } else {
                        new MessageCenterFragment ().Push ();
                    }
                    return;
                } else {
                    // For a concrete id, the message is fetched behind the spinner. A missing
                    // message falls back to opening the message center, with no error dialog in
                    // this silent path.
                    DialogUtils.Hud.ShowSpinner(SSApplication.CurrentActivity);
                    var messageViewModel = new MessageCenterMessageViewModel();
                    MessageModel message = await messageViewModel.GetMessageByIdImpl(messageId);
                    DialogUtils.Hud.Dismiss(SSApplication.CurrentActivity);

                    if (message != null && message.Id > 0)
                    {
                        new MessageCenterMessageFragment(message, TALTENEX.Fodbold.BLL.MessageCenterBox.FromNotification).Push();
                    }
                    else
                    {
                        new MessageCenterFragment().Push();
                    }
                }
            }
        }
    }
}
