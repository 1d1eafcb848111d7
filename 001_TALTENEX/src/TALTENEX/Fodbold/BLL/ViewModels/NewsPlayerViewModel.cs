/*
 * A rotating news player view model: it fetches a list of news unions and a filtered news list
 * from a remote service, then cycles through the news items, showing each one for ten seconds
 * along with its matching union. A fetch runs half a second after construction unless the player
 * is suspended by then. It runs again whenever the logged-in flag on the message bus changes, and
 * on each Unsuspend. NextItem advances a shared index and reschedules itself through the
 * DelayedCall held in playCall. AbortPlayCall cancels that pending call before a new one is made,
 * so only one rotation timer is kept, and Suspend blocks rescheduling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL.Utilities;
using System.Xml.Linq;
using System.Xml.Serialization;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL.RxUI;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class NewsPlayerViewModel : ViewModelBase
    {
		public static NewsPlayerViewModel CachedInstance;

		private List<NewsUnionDTO> newsUnionList;
		public List<NewsUnionDTO> NewsUnionList
		{
			get { return newsUnionList; }
			set { this.RaiseAndSetIfChanged(ref newsUnionList, value); }
		}

		private List<NewsDTO> newsList;
		public List<NewsDTO> NewsList
		{
			get { return newsList; }
			set { this.RaiseAndSetIfChanged(ref newsList, value); }
		}

		private NewsUnionDTO currentUnion;
		public NewsUnionDTO CurrentUnion
		{
			get { return currentUnion; }
			set { this.RaiseAndSetIfChanged(ref currentUnion, value); }
		}

		private NewsDTO currentItem;
		public NewsDTO CurrentItem
		{
			get { return currentItem; }
			set { this.RaiseAndSetIfChanged(ref currentItem, value); }
		}

		private bool idle = true;
		public bool Idle
		{
			get { return idle; }
			set { this.RaiseAndSetIfChanged(ref idle, value); }
		}

		/// <summary>
		/// Null until the first fetch that yields items; SkipItem treats null as nothing loaded.
		/// </summary>
		private int? currentIndex;
		private bool suspended;

		/// <summary>
		/// Null while a fetch runs and true after a failure or an empty result; nothing here sets
		/// it to false.
		/// </summary>
		private bool? newsUnavailable;
		public bool? NewsUnavailable
		{
			get { return newsUnavailable; }
			set { this.RaiseAndSetIfChanged(ref newsUnavailable, value); }
		}

		public bool IsUserLoggedIn { get; set; }
		private int userId;
		private int deviceId;

		public ReactiveCommand<Unit, List<NewsDTO>> FetchNewsList { get; private set; }

		private DelayedCall playCall;

		// ------------------------------[Methods]----------------------------------

		public NewsPlayerViewModel()
		{
			FetchNewsList = ReactiveCommand.CreateFromTask(_ => FetchNewsListImpl());

			new DelayedCall(500, () =>
			{
				if (!suspended)
					FetchNewsList.Execute().Subscribe();
			}).Execute();

			RxMessageBus.Listen<bool>("IsUserLoggedIn").Subscribe(x =>
			{
				// Only a change refetches. The field starts false, so a first true message
				// triggers a fetch and a repeated value does not.
				bool shouldUpdateFeed = IsUserLoggedIn != x;
				IsUserLoggedIn = x;

				if (shouldUpdateFeed)
				{
					// Stops the old list's rotation timer from firing during the refetch.
					AbortPlayCall();
					FetchNewsList.Execute().Subscribe();
				}
			});

			deviceId = CoreSettings.GetDeviceID();
		}

		// -------------------------------------------------------------------------

		private async Task<List<NewsDTO>> FetchNewsListImpl()
		{
			Console.WriteLine("NewsPlayerViewModel.FetchNewsListImpl called");

			IsBusy = true;
			NewsUnavailable = null;
			RxMessageBus.SendMessage(true, "NewsPlayer_FetchingNews");

			await Task.Delay(500);

			bool userReadSuccess;
			long personId;
			UserAccount.ReadUserAndPerson(out userId, out personId, out userReadSuccess);

			// A failed read sends user 0 to the service.
			if (!userReadSuccess)
				userId = 0;

			try
			{
				// Get Union list

				var unionListProxy = new ServiceProxy<string>("GetNewsUnionList");
				var unionListPayload = new PostPayload();
				var unionListResponse = await unionListProxy.Post(unionListPayload);

				// The union list is replaced only when the response holds at least one union,
				// otherwise the previous list stays.
				if (unionListResponse != null && unionListResponse.ToXDocument(out XDocument unionListResponseXDoc))
				{
					var unionList = NewsUnionDTO.GetList(unionListResponseXDoc.Root.StripNameSpaces());
					if (unionList.NotNullAndAny())
						NewsUnionList = unionList;
				}

				// Get News list

				var proxy = new ServiceProxy<string>("GetNewsList");
				var payload = new PostPayload();
				payload.AddItem("FrontPage", true);
				payload.AddItem("User", userId);
				payload.AddItem("Device", deviceId);

				try
				{
					if (Global.IsDevDebug == true)
					{
						payload.AddItem("Latitude", "56.4500072133322");
						payload.AddItem("Longitude", "9.40716323443633");
					}
					else
					{
						// Coordinates are sent only when a location exists.
						if (GlobalApp.Instance.LocationManager != null && GlobalApp.Instance.LocationManager.HasLocation)
						{
							// Forces a dot as the decimal separator whatever the culture, so
							// "56,45" becomes "56.45".
							payload.AddItem("Latitude", GlobalApp.Instance.LocationManager.Location.Latitude.ToString().Replace(",", "."));
							payload.AddItem("Longitude", GlobalApp.Instance.LocationManager.Location.Longitude.ToString().Replace(",", "."));
						}
					}
				}
				catch
				{
					Console.WriteLine("Exception when adding coordinates to newslist query");
				}

				if (IsUserLoggedIn)
				{
					// Adds one NewsUnion item per stored subscription, each wrapped in a Union
					// element.
					NewsFeedSubscription.GetAll().ForEachIfNotNull(x => 
					{
						payload.AddItem("NewsUnion", string.Format("<Union>{0}</Union>", x.UnionId));
					});
				}

				var response = await proxy.Post(payload);

				if (response != null && response.ToXDocument(out XDocument responseXDoc))
				{
					var newsList = NewsDTO.GetList(responseXDoc.Root.StripNameSpaces());
					if (newsList != null)
					{
						IsBusy = false;
						// Items without a visible headline or image URL are dropped.
						var newsListFiltered = newsList.Where(x => x.Headline.HasVisibleCharacters() && x.ImageUrl.HasVisibleCharacters()).ToList();
						if (newsListFiltered.NotNullAndAny())
						{
							if (Global.IsDevDebug == true)
								newsListFiltered.ForEach(x => x.IsVideo = new Random().NextBoolean());

							NewsList = newsListFiltered;
							// The index survives refetches. The first load starts at -1 so the
							// increment in NextItem gives 0, and later loads continue from the old
							// position.
							if (currentIndex == null)
							{
								currentIndex = -1;
							}
							NextItem();
						}

						RxMessageBus.SendMessage(false, "NewsPlayer_FetchingNews");
						// An empty filtered list is returned as is, leaving NewsList unchanged and
						// NewsUnavailable null.
						return newsListFiltered;
					}
					else
					{
						RxInteraction.Command.ShowAlertDialog("Parse error");
					}
				}
			}
			catch
			{
				NewsUnavailable = true;
			}

			IsBusy = false;
			RxMessageBus.SendMessage(false, "NewsPlayer_FetchingNews");
			// If an earlier list is still held, it keeps showing and no unavailable state is
			// raised.
			if (NewsList.NullOrEmpty())
				NewsUnavailable = true;

			return null;
		}

		// -------------------------------------------------------------------------

		private void NextItem()
		{
			// Wraps around: with 3 items, index 2 becomes 3 and then resets to 0.
			currentIndex++;
			if (currentIndex >= NewsList.Count)
				currentIndex = 0;

			var current = NewsList[currentIndex.Value];
			if (NewsUnionList.NotNullAndAny())
			{
				// Yields null when no union has the item's code; more than one match throws. With
				// no unions loaded, CurrentUnion keeps its old value.
				CurrentUnion = NewsUnionList.SingleOrDefault(x => x.UrlCode == current.Union);
			}
			CurrentItem = current;

			Console.WriteLine("NewsPlayerViewModel.NextItem called / Index: {0} / Union: {1}, Headline: {2}", currentIndex, CurrentUnion?.ShortName, CurrentItem?.Headline);

			AbortPlayCall();

			// Reschedules itself every 10000 ms while not suspended, which drives the rotation.
			if (!suspended)
			{
				playCall = new DelayedCall(10000, NextItem);
				playCall.Execute();
			}
		}

		public void Suspend()
		{
			Console.WriteLine("NewsPlayerViewModel suspended");
			AbortPlayCall();
			suspended = true;
		}

		public void Unsuspend()
		{
			Console.WriteLine("NewsPlayerViewModel resumed");
			if (suspended)
			{
				suspended = false;
			}
			// Refetches on every call, even when the player was not suspended.
			FetchNewsList.Execute().Subscribe();
		}

		// -------------------------------------------------------------------------

		private void AbortPlayCall()
		{
			if (playCall != null)
			{
				playCall.Abort();
				playCall = null;
			}
		}

		public void SkipItem()
		{
			// Does nothing before the first successful load.
			if (NewsList.NullOrEmpty() || currentIndex == null)
				return;
			AbortPlayCall();
			Console.WriteLine("NewsPlayer skipped item / {0}", currentIndex);
			NextItem();
		}
		// -------------------------------------------------------------------------
    }
}
