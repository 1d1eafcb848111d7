/*
 * Holds one match request for the practice-match info screen, either handed in directly or looked
 * up from the service by a request id or a response id. The lookup constructor marks the view busy
 * and then starts a background load through RunLoad. That load searches the user's request list or
 * response list, sets Request when it finds a match, and otherwise shows an inline message.
 * ShowResponses uses fromSearch and the request's creator to decide whether the current person may
 * see responses.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.RxUI;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class MatchPracticeMatchViewModel : ViewModelBase
	{
		private bool fromSearch;
		private int userId;
		private long personId;

		[Reactive] public MatchRequestDTO Request { get; set; }

		public MatchPracticeMatchViewModel(MatchRequestDTO matchRequest, bool fromSearch)
		{
			this.fromSearch = fromSearch;

			ViewTitle = "Træningskampinfo";
			UserAccount.ReadUserAndPerson(out userId, out personId);
			Request = matchRequest;
		}

		/// <summary>
		/// requestId takes precedence over responseId; if neither is positive nothing is loaded, so
		/// IsBusy stays true and Request stays null.
		/// </summary>
		public MatchPracticeMatchViewModel(int requestId, int responseId)
		{
			ViewTitle = "Træningskampinfo";
			UserAccount.ReadUserAndPerson(out userId, out personId);
			IsBusy = true;

			if (requestId > 0)
			{
				async Task LoadAndNotify()
				{
					var r = await ServiceAPI.MatchPractice.GetPracticeMatchRequestList(userId);

					IsBusy = false;

					// A failed call shows the data transfer error, while a successful call with no
					// matching request shows the message that the match no longer exists.
					if (r.success)
					{
						if (r.requests.NotNullAndAny())
						{
							// SingleOrDefault throws if two requests share the Id, and RunLoad's
							// catch then clears IsBusy and shows the transfer error.
							MatchRequestDTO request = r.requests.SingleOrDefault(x => x.Id == requestId);

							if (request != null)
							{
								Request = request;
							}
							else
							{
								RxInteraction.Command.ShowInlineView($"Hovsa!{Environment.NewLine}{Environment.NewLine}Det ser ud til at denne træningskamp ikke længere eksisterer.");
							}
						}
						else
						{
							RxInteraction.Command.ShowInlineView($"Hovsa!{Environment.NewLine}{Environment.NewLine}Det ser ud til at denne træningskamp ikke længere eksisterer.");
						}
					}
					else
					{
						RxInteraction.Command.ShowInlineView($"Hovsa!{Environment.NewLine}{Environment.NewLine}{TXT.Get("data_transfer_error_message")}");
					}
				}

				RunLoad(LoadAndNotify);
			}
			else if (responseId > 0)
			{
				async Task LoadAndNotify()
				{
					var r = await ServiceAPI.MatchPractice.GetPracticeMatchMyResponseList(userId);

					IsBusy = false;

					if (r.success)
					{
						if (r.requests.NotNullAndAny())
						{
							// Requests without a Response are skipped, and the match is made on
							// the user's own response id, not on the request id.
							MatchRequestDTO request = r.requests.SingleOrDefault(x => x.Response != null && x.Response.Id == responseId);

							if (request != null)
							{
								Request = request;
							}
							else
							{
								RxInteraction.Command.ShowInlineView($"Hovsa!{Environment.NewLine}{Environment.NewLine}Det ser ud til at denne træningskamp ikke længere eksisterer.");
							}
						}
						else
						{
							RxInteraction.Command.ShowInlineView($"Hovsa!{Environment.NewLine}{Environment.NewLine}Det ser ud til at denne træningskamp ikke længere eksisterer.");
						}
					}
					else
					{
						RxInteraction.Command.ShowInlineView($"Hovsa!{Environment.NewLine}{Environment.NewLine}{TXT.Get("data_transfer_error_message")}");
					}
				}

				RunLoad(LoadAndNotify);
			}
		}

		/// <summary>
		/// Runs without awaiting so the constructor returns at once; Request is set later from a
		/// background thread, and an exception clears IsBusy and shows an error.
		/// </summary>
		void RunLoad(Func<Task> load)
		{
			Task.Run(async () =>
			{
				try
				{
					await load();
				}
				catch (Exception)
				{
					IsBusy = false;
					RxInteraction.Command.ShowInlineView($"Hovsa!{Environment.NewLine}{Environment.NewLine}{TXT.Get("data_transfer_error_message")}");
				}
			});
		}

		public bool ShowResponses
		{
			get
			{
				// When the view is opened from search, responses are hidden; otherwise they show
				// only when the request creator's person ID equals the current personId.
				if (fromSearch) return false;

				return Request.CreatedBy != null && Request.CreatedBy.Person != null && Request.CreatedBy.Person.ID == personId;
			}
		}
	}
}
