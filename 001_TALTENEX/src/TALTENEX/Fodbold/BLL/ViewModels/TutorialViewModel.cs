/*
 * Downloads the images for a tutorial's slides, and records in the local SQLite store that the
 * tutorial was watched. The slides come from the constructor or are set later. GetSlides downloads
 * each slide URL in order into SlideImageBytes, which keeps one entry per slide at the same index.
 * It then briefly sets SlidesReady to true. MarkTutorialWatched saves or updates the Tutorial row
 * for the first slide's TutorialId, and it catches and logs its own errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.Net;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class TutorialViewModel : ViewModelBase
	{
		#region Non-Observables

		/// <summary>
		/// Slides must be present before GetSlides runs; if it is null or empty the command returns
		/// false and downloads nothing.
		/// </summary>
		[Reactive] public List<TutorialUrlDTO>? Slides { get; set; } = null;
		[Reactive] public bool? SlidesReady { get; set; } = null;
		/// <summary>
		/// Filled by GetSlidesImpl. An entry stays null when its download returns no data.
		/// </summary>
		public List<byte[]>? SlideImageBytes { get; set; } = null;

		public ReactiveCommand<Unit, bool>       GetSlides            { get; private set; }
		public ReactiveCommand<Unit, Unit>       MarkTutorialWatched  { get; private set; }
		/// <summary>
		/// Copied from the first slide's IsUserRequest each time slides are loaded.
		/// </summary>
		public bool                              IsUserRequestedTutorial  { get; private set; } = false;

		#endregion
		
		#region Computed properties

		public string TuturialButtonText_NextSlide
		{
			get => TXT.Get("click_for_next");
		}
		public string TuturialButtonText_Finish
		{
			// With three slides this returns "finish_tutorial". With one slide, or none, it
			// returns "finish".
			get => Slides.NotNullAndAny() && Slides.Count > 1 ? TXT.Get("finish_tutorial") : TXT.Get("finish");
		}
		public string TuturialButtonText_FinishNoRepeat
		{
			get => TXT.Get("finish_tutorial_no_repeat");
		}
		
		public string TuturialButtonText_FinishRepeat
		{
			get => TXT.Get("finish_tutorial_repeat");
		}

		#endregion
		
		#region Ctor & Dtor

		public TutorialViewModel()
		{
			// Both constructors create the same two commands. They differ only in whether Slides
			// is set up front.
			GetSlides           = ReactiveCommand.CreateFromTask<bool>(async _ => await GetSlidesImpl());
			MarkTutorialWatched = ReactiveCommand.Create(MarkTutorialWatchedImpl);
		}
		
		public TutorialViewModel(List<TutorialUrlDTO> tutorials)
		{
			Slides = tutorials;
			GetSlides        = ReactiveCommand.CreateFromTask<bool>(async _ => await GetSlidesImpl());
			MarkTutorialWatched = ReactiveCommand.Create(MarkTutorialWatchedImpl);
		}

		#endregion
		
		#region Command impl

		async Task<bool> GetSlidesImpl()
		{
			try
			{
				if (Slides.NotNullAndAny())
				{
					// If the user has requested a tutorial himself
					// then we disable the rememberTutorial Checkbox 
					IsUserRequestedTutorial = Slides.NotNullAndAny() && Slides[0].IsUserRequest;
					
					// The spinner is dismissed on both the success path and the exception path.
					ShowHudSpinner();
					
					await Task.Delay(10);

					// Continue loading and finish tasks..
					
					SlideImageBytes = new List<byte[]>();
					// The list is filled with one null per slide first, so the loop can assign by
					// index. For example, three slides give [null, null, null] before any
					// download.
					Slides.ForEach(x =>
					{
						SlideImageBytes.Add(null);
					});

					// Slides are downloaded one at a time. If any download throws, the catch ends
					// the whole load and the result is false.
					for(int i = 0; i < Slides.Count; i++)
					{
						System.Console.WriteLine("Downloading url: " + Slides[i].Url);
						var downloader = new DataDownloader(Slides[i].Url);

						var data = await downloader.DownloadData();
						// Empty or null data leaves that slot null. Bandwidth is recorded only for
						// bytes actually received.
						if (data.NotNullAndAny())
						{
							SlideImageBytes[i] = data;
							BandwidthUsage.SharedInstance.Append(data.Length, "TutorialSlides", "Tutorial");
						}
					}

					// Finish
					DismissHud();

					// Setting true and then null makes observers see true on every load. Because
					// the value goes back to null, the next true counts as a change again.
					SlidesReady = true;
					SlidesReady = null;
					return true;
				}
				// This no-slides path clears IsBusy without showing or dismissing a spinner.
				IsBusy = false;
				return false;
			}
			catch (Exception ex)
			{
				// Any failure, downloads included, yields false and dismisses the spinner.
				DismissHud();
				IsBusy = false;

				return false;
			}
		}

		void MarkTutorialWatchedImpl()
		{
			try
			{
				// If Slides is null or empty, First() throws here; the catch below then logs the
				// failure and nothing is saved.
				var tutId = Slides.First().TutorialId;

				var tuts = DAL.SQLite.Entities.Tutorial.SelectByTutorialId(tutId);

				// No row yet, so a new Tutorial row is inserted with this TutorialId.
				if(tuts.NullOrEmpty())
				{
					// There are no existing records for this tutorial
					// lets insert a new one..
					new DAL.SQLite.Entities.Tutorial
					{
						TutorialId = tutId
					}.Save();
				}
				else
				{
					// Update any existing records.. (there should only be one..)
					tuts.ForEach(x =>
					{
						// Each row that matches is saved again with the same TutorialId.
						x.TutorialId = tutId;
						x.Save();
					});
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("An error occured when trying to update Tutorial in local db");
			}
		}
		#endregion
	}
}
