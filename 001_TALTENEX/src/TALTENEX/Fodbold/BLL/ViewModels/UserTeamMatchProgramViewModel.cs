/*
 * Loads a user's team match program for a date window and exposes it both as a flat list and as
 * date-grouped sections with display text filled in. All three commands funnel into
 * FetchMatchProgram, which picks one of three stored date spans by index and can push that span's
 * end further out. Each fetch creates a fresh MatchProgram DTO and subscribes to its merged
 * OnComplete and OnFailure events before starting the request, so a result raised during the call
 * is still handled. Message bus listeners replace the team pool string and the InValid flag
 * between fetches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using ReactiveUI;
using System.Reactive;
using System.Threading;
using TALTENEX.Fodbold.BLL.Helper;

using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class UserTeamMatchProgramViewModel : ViewModelBase
	{
		#region PRIVATE FIELDS

		private List<MatchProgram> matches;
		private List<List<MatchProgram>> matchProgram;
		private string teamPoolCSV;

		private List<string> dateSectionsText;
		private int dateSpanDays;

		private bool loginRequired;
		private string loginRequiredMessage;

		/// <summary>
		/// Three separate spans, one per type index; fetches mutate them in place, so an extended
		/// end date is kept for later fetches of the same type.
		/// </summary>
		private List<DateTimeSpan> dateSpans;
		/// <summary>
		/// Points at whichever span was fetched last (index 0 at first); the tick properties below
		/// read and write that object.
		/// </summary>
		private DateTimeSpan currentDateSpan;

		#endregion

		#region EVENTS/LISTENERS

		public ReactiveCommand<bool, Unit> FetchMatchProgramCommand { get; private set; }
		
		public ReactiveCommand<int, Unit> FetchMatchProgramCommandByType { get; private set; }
		public ReactiveCommand<int, Unit> FetchMatchProgramCommandByTypeExtend { get; private set; }

		#endregion

		#region PROPERTIES (INPUT/OUTPUT)

		public List<List<MatchProgram>> MatchProgram
		{
			get { return matchProgram; }
			set { this.RaiseAndSetIfChanged(ref matchProgram, value); }
		}

		public List<MatchProgram> Matches
		{
			get { return matches; }
			set { this.RaiseAndSetIfChanged(ref matches, value); }
		}

		public List<string> DateSectionsText
		{
			get { return dateSectionsText; }
			set { this.RaiseAndSetIfChanged(ref dateSectionsText, value); }
		}

		/// <summary>
		/// Built as IndexPath(row, section), with row first.
		/// </summary>
		public IndexPath NextUnplayedMatchIndexPath { get; private set; }
		public int MatchProgramVersion { get; private set; }


		public long StartDateTicks
		{
			get { return currentDateSpan.From.Ticks; }
			set
			{
				if (currentDateSpan != null)
					currentDateSpan.From = new DateTime(value);
			}
		}

		public long EndDateTicks
		{
			get { return currentDateSpan.To.Ticks; }
			set
			{
				if (currentDateSpan != null)
					currentDateSpan.To = new DateTime(value);
			}
        }

		public string TeamPoolCSV { get { return teamPoolCSV; } set { teamPoolCSV = value; } }


		/// <summary>
		/// Starts true and becomes false after any completed fetch, including an empty one; a
		/// failure leaves it unchanged.
		/// </summary>
		public bool InValid { get; private set; } = true;

		#endregion

		public UserTeamMatchProgramViewModel(string teamPool)
		{
			teamPoolCSV = teamPool;

			// Each span gets its own DateTime values from now to now plus 14 days, so extending
			// one span leaves the other two unchanged.
			dateSpanDays = 14;
			DateTime now = DateTime.Now;
			var futureDate = now.AddDays(dateSpanDays);
			dateSpans = new List<DateTimeSpan>();
			dateSpans.Add(new DateTimeSpan(new DateTime(now.Ticks), new DateTime(futureDate.Ticks)));
			dateSpans.Add(new DateTimeSpan(new DateTime(now.Ticks), new DateTime(futureDate.Ticks)));
			dateSpans.Add(new DateTimeSpan(new DateTime(now.Ticks), new DateTime(futureDate.Ticks)));
			currentDateSpan = dateSpans[0];

			// Use commands/pipes
			FetchMatchProgramCommand = ReactiveCommand.Create<bool, Unit>((x) => FetchMatchProgram(x, 0));
			
			// The int argument indexes dateSpans, so it must be 0, 1 or 2.
			FetchMatchProgramCommandByType = ReactiveCommand.Create<int, Unit>((x) => FetchMatchProgram(false, x));
			FetchMatchProgramCommandByTypeExtend = ReactiveCommand.Create<int, Unit>((x) => FetchMatchProgram(true, x));

			RxMessageBus.Listen<Dictionary<string, string>>().Where(x => x.ContainsKey("UserTeam_TeamPoolCSV")).Subscribe(x => teamPoolCSV = x["UserTeam_TeamPoolCSV"]);

			RxMessageBus.Listen<Dictionary<string, bool>>().Where(x => x.ContainsKey("UserTeam_MatchProgramInvalid")).Subscribe(x => InValid = x["UserTeam_MatchProgramInvalid"]);

			this.AnalyticsTrackingSegment = TrackingAppSegment.MH;
		}

		public void SetLoginRequired(bool required, string message = "Du skal være logget ind for at se kampprogrammet")
		{
			this.loginRequired = required;
			this.loginRequiredMessage = message;
		}
		
		private Unit FetchMatchProgram()
		{
			return FetchMatchProgram(false, 0);
		}

		/// <summary>
		/// Resets the extension step to 14 days on every call; when login is required and missing,
		/// it only offers a login prompt and fetches nothing.
		/// </summary>
		private Unit FetchMatchProgram(bool extendDateSpan, int type)
		{
			dateSpanDays = 14;

			if (loginRequired && !UserAccount.IsLoggedIn())
			{
				if (UserMessageConfig.InlineEnabled)
				{
					// After login the retry calls the parameterless overload, which fetches type 0
					// without extension, whatever type was asked for.
					RxInteraction.Command.ShowInlineView(loginRequiredMessage, new Command { CommandName = "Log ind", CommandAction = new SSAction((x) => RxMessageBus.SendMessage<Tuple<TargetView, Action>>(new Tuple<TargetView, Action>(TargetView.Action, () => FetchMatchProgram()), "UserTeam_RequestLogin")) });
				}

				return Unit.Default;
			}

			IsBusy = true;
			
			currentDateSpan = dateSpans[type];

			// Extending adds to the stored span: a span from D to D+14 becomes D to D+28, and a
			// second extension gives D+42.
			if (extendDateSpan)
				currentDateSpan.To = currentDateSpan.To.AddDays(dateSpanDays);

			Console.WriteLine($"FetchMatchProgram from {currentDateSpan.From} to {currentDateSpan.To}");

			Console.WriteLine($"Span: {currentDateSpan.TimeSpan.TotalDays}");
			
			Console.WriteLine("TeamPoolCSV: " + teamPoolCSV);
			MatchProgram dto = new MatchProgram { DateSectionsResolution = DateSectionResolution.Days };

			IDisposable subscription = null;

			// The handlers run on the SynchronizationContext current at call time, normally the
			// caller's UI context, so the property setters raise notifications there.
			subscription = Observable.Merge(Observable.FromEventPattern<DtoEventArgs>(dto, "OnComplete"), Observable.FromEventPattern<DtoEventArgs>(dto, "OnFailure")).ObserveOn(SynchronizationContext.Current).Subscribe(result =>
			{
				IsBusy = false;

				switch (result.EventArgs.EventName)
				{
					case "OnComplete":
						{
							// An empty result clears the properties and raises change
							// notifications, so any list already shown is removed.
							if (dto.ListOutput.NullOrEmpty())
							{
								Matches = null;
								MatchProgram = null;

								if (UserMessageConfig.InlineEnabled)
								{
									// The offered button re-runs the same type with extension,
									// moving this span's end 14 days further.
									RxInteraction.Command.ShowInlineView(string.Format(TXT.Get("matchprogram_empty_until_date"), DateHelper.GetDateMonthYearString(currentDateSpan.To).ToLower()), new RxInteraction.Command { CommandName = string.Format(TXT.Get("fetch_n_days_further_ahead"), dateSpanDays), CommandAction = new SSAction((x) => FetchMatchProgram(true, type)) });
								}
							}
							else
							{
								// Incremented only when data arrives, so a view can detect a new
								// list even when references compare equal.
								MatchProgramVersion++;
								Matches = dto.ListOutput;
								DateSectionsText = dto.DateSectionsText;
								dto.GetNextUnplayedMatchIndexPath(out int section, out int row);
								NextUnplayedMatchIndexPath = new IndexPath(row, section);

								// Fills the display fields on every match; the time falls back to
								// "--:--" and the score prefers the short match state over the
								// result, then "-".
								foreach (var m in Matches)
                                {
									m.DisplayText1 = string.Format("{0} - {1}", m.SelectHomeTeamName(), m.SelectAwayTeamName());
									m.DisplayText2 = m.MatchTime.IsNullEmptyOrWhiteSpace() ? "--:--" : m.MatchTime;

									if (m.MatchStateShort.HasVisibleCharacters())
                                    {
										m.DisplayScoreText = m.MatchStateShort;
                                    }
									else
                                    {
										m.DisplayScoreText = m.MatchResult.IsNullEmptyOrWhiteSpace() ? "-" : m.MatchResult;
									}
								}

								if (dto.DateSections != null)
								{
									List<List<MatchProgram>> mp = new List<List<MatchProgram>>();

									// The outer list is new, so MatchProgram gets a new reference,
									// but the inner section lists are the DTO's own objects and
									// also receive the reload item.
									dto.DateSections.ForEach(m => mp.Add(m));

									// Indsæt til sidst i sidste sektion en reload-knap
									mp.Last().Add(new MatchProgram { IsReloadItem = true });

									MatchProgram = mp;
								}
							}

							// Set only on completion, so a failed fetch keeps the view model
							// marked invalid.
							InValid = false;

							break;
						}
					case "OnFailure":
						{
							if (UserMessageConfig.InlineEnabled)
							{
								RxInteraction.Command.ShowInlineView(TXT.Get("data_transfer_error_message"), MessageType.Error);
							}

							break;
						}
				}

				// Disposing after the first event keeps each subscription to a single outcome;
				// every call creates its own DTO and subscription.
				subscription.Dispose();
			});

			// The request starts only after the subscription above exists, using the current
			// span's bounds and the type index.
			dto.FetchMatchesMyTeamsByUser(UserAccount.GetFirst().UserID.ToString(), currentDateSpan.From, currentDateSpan.To, type);
			return Unit.Default;
		}
	}
}
