/*
 * Backs an editor for weekly and monthly recurrence rules built on the PDI Recurrence type.
 * LoadRecurrence parses a rule string into the bindable weekly and monthly settings, choosing
 * which fields to fill by MonthlyMode and EndingMode. The settings constructor restores those two
 * modes from the JSON that ModeSettings produces. In the other direction, SetFrequencyWeekly and
 * SetFrequencyMonthly set Frequency and call UpdateRecurrency, which rebuilds the shared
 * recurrence object from the current settings and publishes it as three strings. Property setters
 * raise ReactiveUI change notifications so bound views refresh.
 */
using EWSoftware.PDI;
using Newtonsoft.Json.Linq;
using ReactiveUI;
using AlreTor.BLL;
using System;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class RecurrenceEditorViewModel : ViewModelBase
	{
		
		public RecurFrequency Frequency { get => frequency; set => this.RaiseAndSetIfChanged(ref frequency, value); }
		/// <summary>
		/// Setting RecurUntil refreshes RecurUntilDisplay first, so the date text stays in step
		/// with the value. A default DateTime (zero ticks) shows the not_specified text.
		/// </summary>
		public DateTime RecurUntil { get => recurUntil; set
			{
				FormatDateTimeDisplay(value, out string d, out string t);
				RecurUntilDisplay = d;

				this.RaiseAndSetIfChanged(ref recurUntil, value); }
		}
		public string RecurUntilDisplay { get => recurUntilDisplay; set => this.RaiseAndSetIfChanged(ref recurUntilDisplay, value); }
		public int MaximumOccurrences { get => maximumOccurrences; set => this.RaiseAndSetIfChanged(ref maximumOccurrences, value); }


		public string RecurrenceString { get => recurrenceString; set => this.RaiseAndSetIfChanged(ref recurrenceString, value); }
		public string RecurrenceStringWithStartDateTime { get => recurrenceStringWithStartDateTime; set => this.RaiseAndSetIfChanged(ref recurrenceStringWithStartDateTime, value); }
		public string RecurrenceStringVCalendar { get => recurrenceStringVCalendar; set => this.RaiseAndSetIfChanged(ref recurrenceStringVCalendar, value); }
		public bool RecurrenceRuleLoaded { get => recurrenceRuleLoaded; set => this.RaiseAndSetIfChanged(ref recurrenceRuleLoaded, value); }


		/// <summary>
		/// LoadRecurrence sets this to 1 when it loads a monthly rule; nothing here sets it for
		/// weekly rules.
		/// </summary>
		public int SegmentIndexRequested { get => segmentIndexRequested; set => this.RaiseAndSetIfChanged(ref segmentIndexRequested, value); }
		public enum MonthlyModes { Simple, Advanced }
		/// <summary>
		/// MonthlyMode and EndingMode decide which settings LoadRecurrence fills and
		/// UpdateRecurrency reads, so they must be set before either runs. Both default to their
		/// first enum member.
		/// </summary>
		public MonthlyModes MonthlyMode { get; set; }
		public enum EndingModes { Occurences, Date }
		public EndingModes EndingMode { get; set; }
		/// <summary>
		/// Serialises the two modes as JSON under the keys MonthlyMode and EndingMode, with the
		/// enum names as text values; the string constructor reads these same keys back.
		/// </summary>
		public string ModeSettings => new JObject()
			{
					{ "MonthlyMode",  $"{MonthlyMode}" },
					{ "EndingMode",  $"{EndingMode}" }
			}.ToString();

		public class WeeklySettings : ReactiveObject
		{
			public class DaysOfWeekSettings : ReactiveObject
			{
				bool monday;
				bool tuesday;
				bool wednesday;
				bool thursday;
				bool friday;
				bool saturday;
				bool sunday;
				/// <summary>
				/// EveryDay, Weekdays and Weekends are kept apart from the seven day flags; neither
				/// ParseDays nor UpdateRecurrency reads or writes them.
				/// </summary>
				bool everyDay;
				bool weekdays;
				bool weekends;

				public bool Monday { get => monday; set => this.RaiseAndSetIfChanged(ref monday, value); }
				public bool Tuesday { get => tuesday; set => this.RaiseAndSetIfChanged(ref tuesday, value); }
				public bool Wednesday { get => wednesday; set => this.RaiseAndSetIfChanged(ref wednesday, value); }
				public bool Thursday { get => thursday; set => this.RaiseAndSetIfChanged(ref thursday, value); }
				public bool Friday { get => friday; set => this.RaiseAndSetIfChanged(ref friday, value); }
				public bool Saturday { get => saturday; set => this.RaiseAndSetIfChanged(ref saturday, value); }
				public bool Sunday { get => sunday; set => this.RaiseAndSetIfChanged(ref sunday, value); }
				public bool EveryDay { get => everyDay; set => this.RaiseAndSetIfChanged(ref everyDay, value); }
				public bool Weekdays { get => weekdays; set => this.RaiseAndSetIfChanged(ref weekdays, value); }
				public bool Weekends { get => weekends; set => this.RaiseAndSetIfChanged(ref weekends, value); }

				/// <summary>
				/// Clears all seven day flags first, so days absent from the collection end up
				/// false; a null collection leaves every day false. Only each entry's DayOfWeek
				/// counts; its Instance is ignored.
				/// </summary>
				public void ParseDays(DayInstanceCollection days)
				{
					Monday = Tuesday = Wednesday = Thursday = Friday = Saturday = Sunday = false;
					if (days != null)
					{
						days.ForEach(x =>
						{
							if (x.DayOfWeek == DayOfWeek.Monday)
								Monday = true;

							if (x.DayOfWeek == DayOfWeek.Tuesday)
								Tuesday = true;

							if (x.DayOfWeek == DayOfWeek.Wednesday)
								Wednesday = true;

							if (x.DayOfWeek == DayOfWeek.Thursday)
								Thursday = true;

							if (x.DayOfWeek == DayOfWeek.Friday)
								Friday = true;

							if (x.DayOfWeek == DayOfWeek.Saturday)
								Saturday = true;

							if (x.DayOfWeek == DayOfWeek.Sunday)
								Sunday = true;
						});
					}
				}
			}
			public DaysOfWeekSettings DaysOfWeek { get; private set; } = new DaysOfWeekSettings();
			int interval = 1;
			public int Interval { get => interval; set => this.RaiseAndSetIfChanged(ref interval, value); }
		}
		public WeeklySettings Weekly { get; private set; } = new WeeklySettings();

		public class MonthlySettingsSimple : ReactiveObject
		{
			int day = 1;
			public int Day { get => day; set => this.RaiseAndSetIfChanged(ref day, value); }

			int interval = 1;
			public int Interval { get => interval; set => this.RaiseAndSetIfChanged(ref interval, value); }
		}
		public MonthlySettingsSimple MonthlySimple { get; private set; } = new MonthlySettingsSimple();

		public class MonthlySettingsAdvanced : ReactiveObject
		{
			DayOccurrence dayOccurrence = DayOccurrence.First;
			public DayOccurrence DayOccurrence { get => dayOccurrence; set => this.RaiseAndSetIfChanged(ref dayOccurrence, value); }
			/// <summary>
			/// Index 0 to 4 maps to First, Second, Third, Fourth and Last; any other index throws
			/// from the array lookup. The index is also stored for the view's selection.
			/// </summary>
			public void SetDayOccurrence(int index)
			{
				DayOccurrenceIndex = index;
				DayOccurrence = new DayOccurrence[] { EWSoftware.PDI.DayOccurrence.First, EWSoftware.PDI.DayOccurrence.Second, EWSoftware.PDI.DayOccurrence.Third, EWSoftware.PDI.DayOccurrence.Fourth, EWSoftware.PDI.DayOccurrence.Last }[index];
			}
			public int DayOccurrenceIndex { get; set; }
			
			DaysOfWeek daysOfWeek = DaysOfWeek.Monday;
			public DaysOfWeek DaysOfWeek { get => daysOfWeek; set => this.RaiseAndSetIfChanged(ref daysOfWeek, value); }
			/// <summary>
			/// Index 0 is every day, 1 is Monday to Friday, 2 is Saturday and Sunday, and 3 to 9
			/// are single days from Monday through Sunday. LoadRecurrence computes its indexes
			/// against this same order, and an index outside 0 to 9 throws.
			/// </summary>
			public void SetDaysOfWeek(int index)
			{
				DaysOfWeekIndex = index;
				DaysOfWeek = new DaysOfWeek[] { 
					(DaysOfWeek.Monday | DaysOfWeek.Tuesday | DaysOfWeek.Wednesday | DaysOfWeek.Thursday | DaysOfWeek.Friday | DaysOfWeek.Saturday | DaysOfWeek.Sunday),
					(DaysOfWeek.Monday | DaysOfWeek.Tuesday | DaysOfWeek.Wednesday | DaysOfWeek.Thursday | DaysOfWeek.Friday),
					(DaysOfWeek.Saturday | DaysOfWeek.Sunday),

					DaysOfWeek.Monday, 
					DaysOfWeek.Tuesday, 
					DaysOfWeek.Wednesday, 
					DaysOfWeek.Thursday, 
					DaysOfWeek.Friday, 
					DaysOfWeek.Saturday, 
					DaysOfWeek.Sunday }[index];

				}
			public int DaysOfWeekIndex { get; set; }

			int interval = 1;
			public int Interval { get => interval; set => this.RaiseAndSetIfChanged(ref interval, value); }
		}
		public MonthlySettingsAdvanced MonthlyAdvanced { get; private set; } = new MonthlySettingsAdvanced();

		RecurFrequency frequency;
		/// <summary>
		/// The single Recurrence instance shared by LoadRecurrence and UpdateRecurrency. Both
		/// constructors create it with StartDateTime set to the current time.
		/// </summary>
		Recurrence recurrence;
		
		DateTime recurUntil;
		string recurUntilDisplay = TXT.Get("not_specified");
		int maximumOccurrences = 10;

		string recurrenceString;
		string recurrenceStringWithStartDateTime;
		string recurrenceStringVCalendar;
		bool recurrenceRuleLoaded;

		int segmentIndexRequested;
		public RecurrenceEditorViewModel()
		{
			recurrence = new Recurrence();
			recurrence.StartDateTime = DateTime.Now;
		}

		public RecurrenceEditorViewModel(string recurrenceEditorSettings)
		{
			recurrence = new Recurrence();
			recurrence.StartDateTime = DateTime.Now;

			// An absent key leaves that mode at its default, and text that isn't JSON makes
			// JObject.Parse throw out of the constructor.
			var settings = JObject.Parse(recurrenceEditorSettings);

			if (settings.ContainsKey("MonthlyMode"))
				MonthlyMode = $"{settings["MonthlyMode"]}".ToEnum<MonthlyModes>();

			if (settings.ContainsKey("EndingMode"))
				EndingMode = $"{settings["EndingMode"]}".ToEnum<EndingModes>();
		}

		/// <summary>
		/// Fills only the editor fields from the rule; it does not set Frequency or the output
		/// strings. Any exception, whether from Parse or from First() on an empty list, is written
		/// to the console and RecurrenceRuleLoaded stays false. Fields assigned before the failure
		/// keep their new values.
		/// </summary>
		public void LoadRecurrence(string loaded)
		{
			try
			{
				recurrence.Parse(loaded);

				switch (recurrence.Frequency)
				{
					case RecurFrequency.Monthly:
						{ 
							SegmentIndexRequested = 1;

							switch (MonthlyMode)
							{
								case MonthlyModes.Simple:
									{
										MonthlySimple.Interval = recurrence.Interval;
										// Only the first month day is taken, so a rule listing
										// several days keeps just that one.
										MonthlySimple.Day = recurrence.ByMonthDay.First();
										break;
									}
								case MonthlyModes.Advanced:
									{
										MonthlyAdvanced.Interval = recurrence.Interval;
										int dayOccurrenceIndex = 0;
										int daysOfWeekIndex = 0;


										if (recurrence.ByDay.Count == 1)
										{
											var singleday = recurrence.ByDay.First();

											// Instance -1 means last and maps to index 4;
											// otherwise the instance is one-based, so Instance 2
											// (second) becomes index 1.
											dayOccurrenceIndex = singleday.Instance == -1 ? 4 : singleday.Instance - 1;
											MonthlyAdvanced.SetDayOccurrence(dayOccurrenceIndex);

											// These indexes match positions 3 to 9 of the
											// SetDaysOfWeek table.
											switch (singleday.DayOfWeek)
											{
												case DayOfWeek.Monday: daysOfWeekIndex = 3; break;
												case DayOfWeek.Tuesday: daysOfWeekIndex = 4; break;
												case DayOfWeek.Wednesday: daysOfWeekIndex = 5; break;
												case DayOfWeek.Thursday: daysOfWeekIndex = 6; break;
												case DayOfWeek.Friday: daysOfWeekIndex = 7; break;
												case DayOfWeek.Saturday: daysOfWeekIndex = 8; break;
												case DayOfWeek.Sunday: daysOfWeekIndex = 9; break;
												default: daysOfWeekIndex = 0; break;
											}

											MonthlyAdvanced.SetDaysOfWeek(daysOfWeekIndex);
										}
										else if (recurrence.ByDay.Count > 1)
										{
											// With several days, the occurrence comes from the
											// first BySetPos value rather than the day instances,
											// using the same -1 to index 4 mapping.
											var pos = recurrence.BySetPos.First();
											dayOccurrenceIndex = pos == -1 ? 4 : pos - 1;
											MonthlyAdvanced.SetDayOccurrence(dayOccurrenceIndex);

											// The day group is judged by count alone: five days
											// become index 1 (Monday to Friday), two become index
											// 2 (weekend), and any other count falls back to every
											// day.
											daysOfWeekIndex = 0;
											if (recurrence.ByDay.Count == 5)
											{
												daysOfWeekIndex = 1;
											}
											if (recurrence.ByDay.Count == 2)
											{
												daysOfWeekIndex = 2;
											}
											MonthlyAdvanced.SetDaysOfWeek(daysOfWeekIndex);
										}

										break;
									}
							}

							break;
						}
					case RecurFrequency.Weekly:
						{
							Weekly.Interval = recurrence.Interval;
							if (recurrence.ByDay.NotNullAndAny()) Weekly.DaysOfWeek.ParseDays(recurrence.ByDay);
							break;
						}


				}

				// Only the field that belongs to the current ending mode is copied from the parsed
				// rule.
				switch (EndingMode)
				{
					case EndingModes.Occurences: MaximumOccurrences = recurrence.MaximumOccurrences; break;
					case EndingModes.Date: RecurUntil = recurrence.RecurUntil; break;
				}

				RecurrenceRuleLoaded = true;
			}
			catch (Exception exc)
			{
				exc.WriteToConsole();
			}
		}



		public void SetFrequencyWeekly()
		{
			Frequency = RecurFrequency.Weekly;
			UpdateRecurrency();
		}

		public void SetFrequencyMonthly()
		{
			Frequency = RecurFrequency.Monthly;
			UpdateRecurrency();
		}


		public bool IsFrequencyWeekly()
		{
			return Frequency == RecurFrequency.Weekly;
		}

		public bool IsFrequencyMonthly()
		{
			return Frequency == RecurFrequency.Monthly;
		}


		/// <summary>
		/// Rebuilds the recurrence from the current editor state and republishes the three rule
		/// strings. A Frequency other than weekly or monthly leaves the pattern as it was, but the
		/// ending is still applied and the strings are still refreshed.
		/// </summary>
		private void UpdateRecurrency()
		{
			switch (Frequency)
			{
				case RecurFrequency.Monthly:
					{
						switch (MonthlyMode)
						{
							case MonthlyModes.Simple: recurrence.RecurMonthly(MonthlySimple.Day, MonthlySimple.Interval); break;
							case MonthlyModes.Advanced: recurrence.RecurMonthly(MonthlyAdvanced.DayOccurrence, MonthlyAdvanced.DaysOfWeek, MonthlyAdvanced.Interval); break;
						}
						break;
					}
				case RecurFrequency.Weekly:
					{
						// Collects the checked days as a flag set; for example, Monday and Friday
						// checked gives Monday | Friday.
						DaysOfWeek days = EWSoftware.PDI.DaysOfWeek.None;
						if (Weekly.DaysOfWeek.Monday) days |= EWSoftware.PDI.DaysOfWeek.Monday;
						if (Weekly.DaysOfWeek.Tuesday) days |= EWSoftware.PDI.DaysOfWeek.Tuesday;
						if (Weekly.DaysOfWeek.Wednesday) days |= EWSoftware.PDI.DaysOfWeek.Wednesday;
						if (Weekly.DaysOfWeek.Thursday) days |= EWSoftware.PDI.DaysOfWeek.Thursday;
						if (Weekly.DaysOfWeek.Friday) days |= EWSoftware.PDI.DaysOfWeek.Friday;
						if (Weekly.DaysOfWeek.Saturday) days |= EWSoftware.PDI.DaysOfWeek.Saturday;
						if (Weekly.DaysOfWeek.Sunday) days |= EWSoftware.PDI.DaysOfWeek.Sunday;

						recurrence.RecurWeekly(Weekly.Interval, days);
						break;
					}

			}


			// MaximumOccurrences is copied in every mode. RecurUntil is applied only in Date mode,
			// and only once a date has been set, since a default DateTime has zero ticks.
			recurrence.MaximumOccurrences = MaximumOccurrences;

			if (RecurUntil.Ticks > 0 && EndingMode == EndingModes.Date)
			{
				recurrence.RecurUntil = RecurUntil;
			}

			RecurrenceString = recurrence.ToString();
			RecurrenceStringWithStartDateTime = recurrence.ToStringWithStartDateTime();
			RecurrenceStringVCalendar = recurrence.ToVCalendarString();
		}

		/// <summary>
		/// Formats the date as two-digit day, month and four-digit year joined by dashes, and the
		/// time as 24-hour hours and minutes. A zero-ticks value yields the not_specified text for
		/// both.
		/// </summary>
		void FormatDateTimeDisplay(DateTime dt, out string date, out string time)
		{
			date = dt.Ticks > 0 ? dt.ToString("dd-MM-yyyy") : TXT.Get("not_specified");
			time = dt.Ticks > 0 ? dt.ToString("HH:mm") : TXT.Get("not_specified");
		}
	}
}
