/*
 * Builds the info view for one team activity as seen by a coach, player or contact person: it
 * holds the activity-person record and the team, fetches extra data from the service API, and
 * turns it into a sectioned list of tiles. The full load chain is HasTeamCardAccess, which sets
 * TeamCardAccess and then runs GetOpponentTeamContacts, which ends in InitTiles; InitTiles first
 * awaits GetPageNotification, so every rebuild also refreshes the notification. Tapping a sign-up
 * status button runs a chain of spinner callbacks that reloads the record and then opens a comment
 * dialog, approves a selection or starts a payment session; afterwards the record is fetched again
 * and the tiles are rebuilt. Most state lives in fields shared by these async-void callbacks, and
 * HOTeamActivityPerson is replaced as a whole whenever fresh data arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageNotification;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using TALTENEX.Fodbold.BLL.HO;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Payment;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.Maps;
using AlreTor.BLL.Media;
using AlreTor.BLL.Text;
using System.Reactive.Linq;
using Orientation = AlreTor.BLL.Orientation;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	/// <summary>
	/// The constructor registers the instance in ViewModelProvider under RuntimeID. Several tiles
	/// carry that same RuntimeID as UnderlyingViewModelProviderId, which is how those tile views
	/// can reach back to this instance.
	/// </summary>
	public class HOActivityInfoViewModel : HOViewModelBase
	{
		/// <summary>
		/// Kinds of navigation shortcut tile. GetShortcutTiles and GetCompShortcutTile each choose
		/// a subset and an order of their own. HandleMatchTeamCardShortcut compares the value with
		/// TeamCardContacts and TeamCardFormation to decide which part of the team card to open.
		/// </summary>
		public enum ShortcutType
		{
			TeamCard,
			TeamCardContacts,
			TeamCardFormation,
			Position,
			Match,
			MatchProgram
		}

		/// <summary>
		/// Replaced as a whole by every successful reload (GetHOTeamActivityImpl,
		/// RetryGetHOTeamActivity and the status-button reloads). The tile builders read it and the
		/// activity behind it, so a rebuild must follow a swap before the view shows the new data.
		/// </summary>
		public TeamActivityPersonModel HOTeamActivityPerson { get; private set; }
		/// <summary>
		/// Read through HOTeamActivityPerson on every access, so it always belongs to whichever
		/// record was swapped in last.
		/// </summary>
		public TeamActivityDetailModel HOTeamActivity => HOTeamActivityPerson.TeamActivity;
		/// <summary>
		/// Supplies the role that decides which fetches run: contacts only for Coach, notifications
		/// for anyone but Coach, and the formation tile for Player or ContactPerson. It also
		/// supplies the ClubGUID and ContactPerson used in service calls.
		/// </summary>
		public HOTeamDTO HOTeam { get; private set; }

		private List<TeamContactDTO> _opponentTeamContacts;
		/// <summary>
		/// Filled only for coaches by GetOpponentTeamContactsImpl. InitTiles adds contact tiles
		/// only when this list has items.
		/// </summary>
		public List<TeamContactDTO> OpponentTeamContacts
		{
			get => _opponentTeamContacts;
			set => this.RaiseAndSetIfChanged(ref _opponentTeamContacts, value);
		}

		private DBReturnDTO teamCardAccess;

		/// <summary>
		/// Result of the team-card access check. A Value of 1 or more unlocks the three team-card
		/// shortcuts, and a Value of -1 makes HandleMatchTeamCardShortcut show the no-permission
		/// message. It stays null when no check applied or the service replied null.
		/// </summary>
		public DBReturnDTO TeamCardAccess
		{
			get { return teamCardAccess; }
			set { this.RaiseAndSetIfChanged(ref teamCardAccess, value); }
		}

		/// <summary>
		/// Rebuilt whenever the sign-up form gets status buttons. Identifiers btn_0, btn_1 and so
		/// on are looked up through GetButtonConfiguration. The list starts empty so
		/// OnAssociatedViewFinish can walk it even before any build.
		/// </summary>
		private List<ButtonConfiguration> _statusButtonConfigurations = new List<ButtonConfiguration>();

		/// <summary>
		/// Left/right column split of 40% and 60%, shared by every detail row and by the status
		/// label so their columns line up.
		/// </summary>
		private (float, float) _infoTextRowColumnWeights = (0.4f, 0.6f);

		/// <summary>
		/// Handle to the open status dialog. The submit button's spinner-finished callback uses it
		/// to close the dialog.
		/// </summary>
		private FootballDialogFormControlsViewInteraction _dialogViewInteraction;
		private ButtonConfiguration _dialogSubmitButtonConfiguration;
		/// <summary>
		/// Copy of the last StatusChange, kept because NotifyStatusChange resets StatusChange to
		/// null right after raising it. The dialog reads Item1 to decide whether to reload the
		/// activity.
		/// </summary>
		private (bool, string, string)? _lastStatusChange;
		/// <summary>
		/// Written by both GetPaymentInfoTileFormConfig and GetInfoAndSignUpTileFormConfig.
		/// InitTiles calls the sign-up builder last, so afterwards it holds the info-and-sign-up
		/// form.
		/// </summary>
		private FormListItemTileConfiguration _signUpTileFormConfig;
		/// <summary>
		/// The status button whose tap is being processed. Its button action sets it, the
		/// spinner-showing callback and OnActivityReloaded read it, and it is cleared when that
		/// button's spinner finishes.
		/// </summary>
		private ButtonConfiguration _processingStatusButtonConfiguration;
		/// <summary>
		/// Polling attempts made by RetryGetHOTeamActivity after a completed payment.
		/// GetHOTeamActivityImpl resets it to 0 before polling starts.
		/// </summary>
		private int _retryGetHOTeamActivityCount;
		
		private (bool, string, string)? _statusChange = null;
		/// <summary>
		/// Raised as a short pulse. NotifyStatusChange sets a (success, message, title) tuple and
		/// then sets null again, so observers see each change once.
		/// </summary>
		public (bool, string, string)? StatusChange
		{
			get => _statusChange;
			set => this.RaiseAndSetIfChanged(ref _statusChange, value);
		}

		private PageNotificationModel _pageNotification;

		/// <summary>
		/// Shown as the first-section banner when not null. A fetch that returns null leaves the
		/// previous value in place.
		/// </summary>
		public PageNotificationModel PageNotification
		{
			get => _pageNotification;
			set => this.RaiseAndSetIfChanged(ref _pageNotification, value);
		}

		/// <summary>
		/// Every read of these command properties builds a new ReactiveCommand around the Impl
		/// method, so no command instance or state is shared between reads. All four commands
		/// return null; their real output is the property changes and tile rebuilds they cause.
		/// </summary>
		public ReactiveCommand<Unit, HOTeamActivityDTO> GetOpponentTeamContacts
		{
			get
			{
				return ReactiveCommand.CreateFromTask(async _ => await GetOpponentTeamContactsImpl());
			}
		}

		/// <summary>
		/// Starting here runs the whole chain: access check, then opponent contacts, then
		/// InitTiles.
		/// </summary>
		public ReactiveCommand<Unit, DBReturnDTO> HasTeamCardAccess
		{
			get { return ReactiveCommand.CreateFromTask(async _ => await HasTeamCardAccessImpl()); }
		}

		public ReactiveCommand<Unit, HOTeamActivityDTO> GetHOTeamActivity
		{
			get { return ReactiveCommand.CreateFromTask(async _ => await GetHOTeamActivityImpl()); }
		}

		public ReactiveCommand<Unit, PageNotificationModel> GetPageNotification
		{
			get { return ReactiveCommand.CreateFromTask(async _ => await GetPageNotificationImpl()); }
		}

		public HOActivityInfoViewModel(TeamActivityPersonModel hoTeamActivity, HOTeamDTO hoTeam)
		{
			// Registration comes first so tiles that carry RuntimeID can resolve this instance as
			// soon as they exist.
			ViewModelProvider.Instance.Set(RuntimeID, this);

			HOTeamActivityPerson = hoTeamActivity;
			HOTeam = hoTeam;

			// Other views mark this one dirty through the message bus. The subscription is kept in
			// valueObservables together with the base class's other subscriptions.
			valueObservables.Add(RxMessageBus.Listen<bool>("HOActivityInfoIsDirty")
				.Subscribe(x => IsDirty = x));

			AnalyticsTrackingSegment = TrackingAppSegment.KK;
		}

		/// <summary>
		/// Only coaches fetch opponent contacts; other roles leave OpponentTeamContacts unchanged.
		/// The legacy view model is pointed at the current activity person just before the call.
		/// IsBusy is cleared before InitTiles, and InitTiles clears it again when it finishes.
		/// </summary>
		private async Task<HOTeamActivityDTO> GetOpponentTeamContactsImpl()
		{
			IsBusy = true;

			if (HOTeam.Role == HOTeamDTO.TeamRole.Coach)
			{
				LegacyHOViewModel.ActivityPerson = HOTeamActivityPerson;
				var opponentTeamContacts = await LegacyHOViewModel.GetOpponentTeamContacts();
				OpponentTeamContacts = opponentTeamContacts;
			}

			IsBusy = false;

			InitTiles();

			return null;
		}

		private async Task<DBReturnDTO> HasTeamCardAccessImpl()
		{
			IsBusy = true;

			// For a match activity with a positive match id, access is checked against that match,
			// the team's FodaTeamId (0 when missing) and the logged-in person.
			if (HOTeamActivity.TypeId.ToEnum<TeamActivityType>() == TeamActivityType.Match && HOTeamActivity.Match != null && HOTeamActivity.Match.Id > 0)
			{
				var returnValue = await ServiceAPI.MatchTeamCard.GetHasAccessToMatchTeamCard(HOTeamActivity.Match.Id, HOTeamActivity.Match.PoolId, HOTeamActivity.FodaTeamId.GetValueOrDefault(),
				                                                                             AuthorizationUtils.LocalPerson.ID);

				// A null reply keeps any earlier TeamCardAccess instead of clearing it.
				if (returnValue != null)
				{
					TeamCardAccess = returnValue;
				}
			}

			// A competition activity checks access against the first match in its list. If both
			// this block and the match block run, this later result overwrites the earlier one.
			if (HOTeamActivity.Competition != null && HOTeamActivity.Competition.MatchList.NotNullAndAny())
			{
				var firstMatch = HOTeamActivity.Competition.MatchList.First();
				
				var returnValue = await ServiceAPI.MatchTeamCard.GetHasAccessToMatchTeamCard(firstMatch.MatchId, firstMatch.PoolId, HOTeamActivity.FodaTeamId.GetValueOrDefault(),
				                                                                             AuthorizationUtils.LocalPerson.ID);

				if (returnValue != null)
				{
					TeamCardAccess = returnValue;
				}
			}

			
			IsBusy = false;

			// The command is subscribed but not awaited, so loading the contacts and building the
			// tiles finish after this method has returned.
			GetOpponentTeamContacts.Execute().Subscribe();

			return null;
		}

		/// <summary>
		/// Reloads the activity person and rebuilds the tiles. With fromPaymentResponse it first
		/// shows a waiting HUD for 3 s and compares the reloaded SignUpStatusId with the one held
		/// now. If the status is unchanged, the payment is treated as not applied yet: polling
		/// starts and the old record is kept.
		/// </summary>
		private async Task<HOTeamActivityDTO> GetHOTeamActivityImpl(bool fromPaymentResponse = false)
		{
			IsBusy = true;

			var response = await HoUtils.GetTeamActivityPerson(HOTeamActivity.Id, HOTeam);

			if (response != null)
			{
				if (fromPaymentResponse)
				{
					IsBusy = false;

					await Task.Delay(150);
					ShowHudSpinner("Afventer betaling...");
					// The reply compared below is the one fetched before this wait; no new fetch
					// happens after the 3 s.
					await Task.Delay(3000);

					// Example: the held status is Available and the reply still says Available, so
					// polling starts. If the reply says Subscribed instead, the HUD is dismissed
					// and the new record is swapped in below.
					if (response.SignUpStatusId == HOTeamActivityPerson.SignUpStatusId)
					{
						_retryGetHOTeamActivityCount = 0;
						RetryGetHOTeamActivity();
						return null;
					}

					DismissHud();
				}

				HOTeamActivityPerson = response; // Just swap out with the updated stuff
				InitTiles();
			}

			IsBusy = false;

			return null;
		}

		/// <summary>
		/// async void, so the caller does not wait for it. Each call adds 1 to the counter and
		/// calls itself again until the status changes or the counter passes 2. Trace: the counter
		/// is reset to 0; call 1 waits 3 s and fetches, no change; call 2 waits and fetches, no
		/// change; call 3 sees 3 &gt; 2 and shows the delay alert. That makes at most two extra
		/// fetches about 3 s apart.
		/// </summary>
		private async void RetryGetHOTeamActivity()
		{
			_retryGetHOTeamActivityCount++;

			if (_retryGetHOTeamActivityCount > 2)
			{
				DismissHud();
				await Task.Delay(150);

				ShowAlertDialog("Betalingen tager længere tid end normalt. Vi beklager den forsinkede behandlingstid." + ControlChars.NewLines(2) + "Kontrollér venligst tilmeldingen senere.", TXT.Info, TXT.Ok);
			}
			else
			{
				await Task.Delay(3000);

				// The reply is compared with the record still held, which GetHOTeamActivityImpl
				// left unchanged when polling began.
				var response = await HoUtils.GetTeamActivityPerson(HOTeamActivity.Id, HOTeam);

				if (response != null && response.SignUpStatusId != HOTeamActivityPerson.SignUpStatusId)
				{
					// The sign-up status changed, so the activities list is told to reload.
					RxMessageBus.SendMessage(1, "HOTeamActivitiesListIsDirty");

					HOTeamActivityPerson = response; // Just swap out with the updated stuff
					DismissHud();
					IsBusy = false;
					InitTiles();
				}
				else
				{
					RetryGetHOTeamActivity();
				}
			}
		}

		/// <summary>
		/// Returns null when the service reply or its Single result is null; otherwise it converts
		/// the extended match into a UnifiedMatch.
		/// </summary>
		private async Task<UnifiedMatch> GetMatchImpl(int matchId, int poolId)
		{
			IsBusy = true;

			var response = await ServiceAPI.Match.GetMatchExtended(matchId, poolId);

			IsBusy = false;

			if (response != null && response.Single != null)
			{
				return UnifiedMatch.From(response.Single);
			}

			return null;
		}

		/// <summary>
		/// Coaches get no notification, and the fetch is skipped without touching IsBusy. Other
		/// roles ask with the team's ContactPerson id and a flag that is true only for the
		/// ContactPerson role.
		/// </summary>
		private async Task<PageNotificationModel> GetPageNotificationImpl()
		{
			if (HOTeam.Role == HOTeamDTO.TeamRole.Coach)
			{
				return null;
			}

			IsBusy = true;

			var returnValue = await ServiceAPI.HOTeamActivity.GetTeamActivityPersonPageNotification(HOTeamActivity.Id, HOTeam.ContactPerson.ID, HOTeam.Role == HOTeamDTO.TeamRole.ContactPerson);

			IsBusy = false;

			// A null reply leaves the previous notification in place.
			if (returnValue != null)
			{
				PageNotification = returnValue;
			}

			return null;
		}

		/// <summary>
		/// After the base handling, the tile's own ClickAction runs. Tiles without one, such as the
		/// conflict item, do nothing more.
		/// </summary>
		public override void OnAssociatedListItemSelected(ListItemModel listItem)
		{
			base.OnAssociatedListItemSelected(listItem);

			listItem.ClickAction?.Invoke();
		}

		public override void OnAssociatedViewFinish()
		{
			base.OnAssociatedViewFinish();
			
			// Detaches each status configuration from its button. Each configuration carries an
			// OnActivityReloaded closure over this view model.
			_statusButtonConfigurations?.ForEach(x =>
			{
				x.Attachment = null;
			});
		}

		/// <summary>
		/// async void, so callers never await the rebuild. SectionedListItems is assigned only
		/// after the notification fetch and the team-formation fetch have both completed. It builds
		/// up to four sections in this order: info (conflict, notification, info boxes, payment,
		/// sign-up form, files, venue, weather), starting formation, shortcuts, and opponent
		/// contacts.
		/// </summary>
		public async void InitTiles()
		{
			// Awaited first so the notification tile below uses the freshly fetched
			// PageNotification.
			await GetPageNotification.Execute();

			var sectionedListItems = new List<List<ListItemModel>>();

			var listItems = new List<ListItemModel>();

			// Needs both the conflict flag and a conflict text; a flag with no text adds nothing.
			if (HOTeamActivity.HasConflict && HOTeamActivity.ConflictText != null)
			{
				listItems.Add(new ListItemModel
				{
					CellIdentifier = TileIdentifier.ListItem.ToString(),
					Title = HOTeamActivity.ConflictText.Title,
					Subtitle = HOTeamActivity.ConflictText.Description,
					ShowChevron = true,
					Identifier = "ConflictItem",
					TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
					{
						ShowVisualClickEffect = true,
						TitleTextColor = StyleManager.AppColor.DarkGray.ColorInfo,
						TitleFontSize = StyleManager.AppFont.Body.Size,
						SubtitleFontSize = StyleManager.AppFont.BodySmall.Size,
						SubtitleFontWeight = MontserratFontWeight.Light,
						SubtitleLineSpacing = 2,
						SubtitleTextColor = StyleManager.AppColor.DarkGray.ColorInfo,
						LeftSideImage = new ImageReference("ic_warning_white_48pt", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DangerYellow.ColorInfo),
						LeftSideImageSize = StyleManager.Dimension.Images.InfoBoxIcon,
						LeftSideImageLeftMargin = 20
					}
				});
			}

			if (PageNotification != null)
			{
				listItems.Add(new ListItemModel
				{
					CellIdentifier = TileIdentifier.PageNotificationListItem.ToString(),
					Payload = PageNotification,
					TileConfiguration = new ListItemTileConfiguration(TileIdentifier.PageNotificationListItem)
				});
			}

			// An info box is added only when its flag is set and its text has visible characters;
			// a set flag with blank text shows nothing.
			if (HOTeamActivity.IsVisibleOnly && HOTeamActivity.IsVisibleOnlyText.HasVisibleCharacters())
			{
				listItems.Add(GetInfoBoxModel(HOTeamActivity.IsVisibleOnlyText));
			}

			if (HOTeamActivity.HideSelection && HOTeamActivity.HideSelectionText.HasVisibleCharacters())
			{
				listItems.Add(GetInfoBoxModel(HOTeamActivity.HideSelectionText));
			}

			// The payment form is built before the sign-up form, and both write
			// _signUpTileFormConfig, so the sign-up form is the value that remains.
			if (HOTeamActivity.PaymentActivated)
			{
				listItems.Add(ListItemModelFactory.Create(TileIdentifier.FormListItem, GetPaymentInfoTileFormConfig()));
			}

			var infoAndSignUpListItemModel = ListItemModelFactory.Create(TileIdentifier.FormListItem, GetInfoAndSignUpTileFormConfig());

			listItems.Add(infoAndSignUpListItemModel);
			

			// Each attached file becomes its own tapable tile in the first section.
			if (HOTeamActivity.FileList.NotNullAndAny())
			{
				HOTeamActivity.FileList.ForEach(file => listItems.Add(GetInfoFile(file)));
			}

			// GetStadiumTile returns null when there is no venue information at all, and then no
			// venue tile is added.
			var stadiumTile = GetStadiumTile();

			if (stadiumTile != null)
			{
				listItems.Add(stadiumTile);
			}

			// Weather needs a real match id; competitions and activities without a match get no
			// weather tile.
			if (HOTeamActivity.Match?.Id > 0)
			{
				listItems.Add(GetWeatherTile());
			}

			sectionedListItems.Add(listItems);

			listItems = new List<ListItemModel>();

			var type = HOTeamActivity.TypeId.ToEnum<TeamActivityType>();

			// The formation section is added only when a tile comes back. Without one, the list
			// has three sections: info, shortcuts and contacts.
			if (type == TeamActivityType.Match || type == TeamActivityType.TrainingMatch)
			{
				if (HOTeamActivity.Match?.Id > 0)
				{
					var teamFormationListItem = await GetTeamFormationTile();

					if (teamFormationListItem != null)
					{
						listItems.Add(teamFormationListItem);

						sectionedListItems.Add(listItems);
					}
				}
			}

			// The shortcut section is always added, even when empty. Match shortcuts need a Match
			// or TrainingMatch with a positive match id; competition shortcuts need RowId and
			// PoolId above 0. Both kinds can end up in the same section.
			listItems = new List<ListItemModel>();

			if (type == TeamActivityType.Match || type == TeamActivityType.TrainingMatch)
			{
				if (HOTeamActivity.Match?.Id > 0)
				{
					listItems.AddRange(GetShortcutTiles());
				}
			}

			if (HOTeamActivity.Competition != null && HOTeamActivity.Competition.RowId > 0 && HOTeamActivity.Competition.PoolId > 0)
			{
				listItems.AddRange(GetCompShortcutTile());
			}

			sectionedListItems.Add(listItems);

			// The contacts section is always added too. For non-coaches it stays empty, because
			// OpponentTeamContacts is only filled for coaches.
			listItems = new List<ListItemModel>();

			if (OpponentTeamContacts.NotNullAndAny())
			{
				listItems.AddRange(GetOpponentContactTiles());
			}

			sectionedListItems.Add(listItems);

			SectionedListItems = sectionedListItems;
			
			IsBusy = false;
		}

		/// <summary>
		/// The text travels as the Payload, and the InfoBoxTileView cell renders it.
		/// </summary>
		private ListItemModel GetInfoBoxModel(string text)
		{
			return new ListItemModel
			{
				CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
				Payload = text,
				TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
			};
		}

		/// <summary>
		/// Builds the payment form. It has an optional payment-status box, fixed-id price rows
		/// info_1 to info_3, an optional paid-on line and, for coaches, a button to the payment
		/// requests.
		/// </summary>
		private FormListItemTileConfiguration GetPaymentInfoTileFormConfig()
		{
			var configurations = new List<IControlConfiguration>();

			if (HOTeamActivityPerson.PaymentStatusText.HasVisibleCharacters())
			{
				configurations.Add(CreateInfoBoxTileConfiguration("signUp_infobox", HOTeamActivityPerson.PaymentStatusText, false));
				configurations.Add(CreateFormDividerConfiguration(0, 20.UIDimension()));
			}

			if (HOTeamActivity.Price != null)
			{
				configurations.Add(CreateDetailRowConfig(1, TXT.RegistrationPrice, HOTeamActivity.Price.ToDanishCurrency(), true));
			}

			if (HOTeamActivity.AdministrationFee != null)
			{
				configurations.Add(CreateDetailRowConfig(2, TXT.AdministrationFee, HOTeamActivity.AdministrationFee.ToDanishCurrency(), true));
			}

			if (HOTeamActivity.Price != null || HOTeamActivity.AdministrationFee != null)
			{
				// The sum is null if either part is null, so the ?? chain falls back to whichever
				// part exists. Example: 100 and 5 give 105; 100 and null give 100; null and 5 give
				// 5.
				configurations.Add(CreateDetailRowConfig(3, TXT.TotalPrice, (HOTeamActivity.Price + HOTeamActivity.AdministrationFee ?? HOTeamActivity.Price ?? HOTeamActivity.AdministrationFee).ToDanishCurrency(), true));
			}

			// The paid line needs both an amount and a non-default Created time. On iOS, coaches
			// also get the bottom-anchored button, and they get spacers around the paid line, or a
			// single 50-unit spacer when no paid line is shown.
			if (HOTeamActivityPerson.HasPayment)
			{
				if (HOTeamActivityPerson.PaymentAmount != null && HOTeamActivityPerson.Created.Ticks > 0)
				{
					if (EnumExtensions.IsIOS(Global.AppPlatform) && HOTeam.Role == HOTeamDTO.TeamRole.Coach)
					{
						configurations.Add(CreateFormSpacerConfiguration(1.UIDimension()));
					}

					var paymentString = $"Betalt {HOTeamActivityPerson.PaymentAmount.ToDanishCurrency()} d. {HOTeamActivityPerson.Created.FormatDateDDMMYYYY()} kl. {HOTeamActivityPerson.Created.FormatTimeHHMM(true)}";
					
					var inboxTileConfig = CreateInfoBoxTileConfiguration("signUp_paymentInfo", paymentString, false);

					// The info-box style is stripped down for the paid line: no icon, centred
					// 13-point text and zero insets.
					inboxTileConfig.LeftSideImage = null;
					inboxTileConfig.LabelDefaultTextAlignment = TextAlignment.Center;
					inboxTileConfig.DetailFontSize = 13;
					inboxTileConfig.BoxInsets = new Microsoft.Maui.Graphics.Insets(0, 0, 0, 0);
					
					configurations.Add(inboxTileConfig);

					if (EnumExtensions.IsIOS(Global.AppPlatform) && HOTeam.Role == HOTeamDTO.TeamRole.Coach)
					{
						configurations.Add(CreateFormSpacerConfiguration(20.UIDimension()));
					}
				}
				else if (EnumExtensions.IsIOS(Global.AppPlatform) && HOTeam.Role == HOTeamDTO.TeamRole.Coach)
				{
					configurations.Add(CreateFormSpacerConfiguration(50.UIDimension()));
				}
			}

			_signUpTileFormConfig = CreateFormConfiguration("Betalingsaktivitet", false, configurations.ToArray());

			// Only coaches on a payment activity get this button. It opens the deposit list page
			// with the current person and team.
			if (HOTeamActivityPerson.TeamActivity.PaymentActivated && HOTeam.Role == HOTeamDTO.TeamRole.Coach)
			{
				_signUpTileFormConfig.BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
				                                                                                            Orientation.Horizontal,
				                                                                                            ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
				                                                                                            new ButtonConfiguration().SetIdentifier("coachPaymentRequest")
					                                                                                            .SetText("Gå til betalingsanmodninger")
					                                                                                            .SetIconBundleResource("CreditCardPlus_80")
					                                                                                            .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
					                                                                                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
					                                                                                            .SetButtonAction(ip =>
					                                                                                            {
						                                                                                            RequestPage(new AppPageManager.PageRequest<(TeamActivityPersonModel, HOTeamDTO)>("HOTeamActivityDepositListPage", (HOTeamActivityPerson, HOTeam)));
					                                                                                            }));
			}

			return _signUpTileFormConfig;
		}

		/// <summary>
		/// Builds the main info form: time rows, meeting point, type, competition or match details,
		/// description, deadline, status, status buttons and sign-up counts. Row identifiers come
		/// from a running rowNum (info_1, info_2, …), so each stays unique within the form even
		/// when rows are skipped.
		/// </summary>
		private FormListItemTileConfiguration GetInfoAndSignUpTileFormConfig()
		{
			var configurations = new List<IControlConfiguration>();

			int rowNum = 0;

			if (HOTeamActivity.StartTime.Ticks > 0)
			{
				// An EndTime of 0 ticks means no end was given. Example: a start at 18:00 with no
				// end gives a date row plus 18:00. A same-day end at 19:30 gives one date row plus
				// "Kl. 18:00 - 19:30". An end on another day gives start and end date rows before
				// the same time-range row.
				if (HOTeamActivity.EndTime.Ticks == 0)
				{
					configurations.Add(CreateDetailRowConfig(++rowNum, TXT.Get("date"),
					                                         HOTeamActivity.StartTime.FormatDayMonthYearVerboseShort(), false));

					configurations.Add(CreateDetailRowConfig(++rowNum, TXT.Get("point_in_time"),
					                                         HOTeamActivity.StartTime.ToString("HH:mm"), false));
				}
				else
				{
					if (HOTeamActivity.StartTime.Date == HOTeamActivity.EndTime.Date)
					{
						configurations.Add(CreateDetailRowConfig(++rowNum, TXT.Get("date"),
						                                         HOTeamActivity.StartTime.FormatDayMonthYearVerboseShort(), false));
					}
					else
					{
						configurations.Add(CreateDetailRowConfig(++rowNum, TXT.Get("startdate"),
						                                         HOTeamActivity.StartTime.Date.FormatDayMonthYearVerboseShort(), false));

						configurations.Add(CreateDetailRowConfig(++rowNum, TXT.Get("enddate"),
						                                         HOTeamActivity.EndTime.Date.FormatDayMonthYearVerboseShort(), false));
					}

					configurations.Add(CreateDetailRowConfig(++rowNum, TXT.Get("point_in_time"),
					                                         $"Kl. {HOTeamActivity.StartTime.ToString("HH:mm")} - {HOTeamActivity.EndTime.ToString("HH:mm")}", false));
				}
			}

			var meetAtString = "";

			// Example: a meeting time of 17:30 and place "Hal 2" give "Kl. 17:30 - Hal 2". Only
			// the place gives "Hal 2". Neither gives an empty string, and then no row is added.
			if (HOTeamActivity.MeetingTime.GetValueOrDefault().Ticks > 0)
			{
				meetAtString = $"Kl. {HOTeamActivity.MeetingTime.GetValueOrDefault().ToString("HH:mm")}";
			}

			if (HOTeamActivity.MeetingPlace.HasVisibleCharacters())
			{
				meetAtString += (meetAtString.IsNullEmptyOrWhiteSpace() ? HOTeamActivity.MeetingPlace : " - " + HOTeamActivity.MeetingPlace);
			}

			if (meetAtString.HasVisibleCharacters())
			{
				configurations.Add(CreateDetailRowConfig(++rowNum, "Mødes", meetAtString, false));
			}

			configurations.Add(CreateDetailRowConfig(++rowNum, "Type", HOTeamActivity.TypeName, false));

			// A competition with valid row and pool ids takes precedence. Only a match activity
			// without one gets the row/pool alias from the match.
			if (HOTeamActivity.Competition != null && HOTeamActivity.Competition.RowId > 0 && HOTeamActivity.Competition.PoolId > 0)
			{
				var competition = HOTeamActivity.Competition;

				if (HoExtensions.RowPoolText(competition).HasVisibleCharacters())
				{
					configurations.Add(CreateDetailRowConfig(++rowNum, "Række/Pulje", HoExtensions.RowPoolText(competition), false));
				}

				if (competition.OrganizerName.HasVisibleCharacters())
				{
					configurations.Add(CreateDetailRowConfig(++rowNum, "Arrangør", competition.OrganizerName, false));
				}

				if (competition.MatchList.NotNullAndAny())
				{
					var matches = "";

					// Each match becomes "{id} {time} {home} - {away}", with " (state)" when a
					// short state name exists. A blank line separates matches, and nothing is
					// added after the last one.
					competition.MatchList.ForEach(x =>
					{
						var newLine = (x == competition.MatchList.Last() ? "" : "\n\n");

						matches += $"{x.MatchId} {x.MatchTime} {x.HomeTeamName} - {x.AwayTeamName}{(x.MatchStateShortName.HasVisibleCharacters() ? $" ({x.MatchStateShortName})" : "")}{newLine}";
					});

					configurations.Add(CreateDetailRowConfig(++rowNum, "Holdets kampe", matches, false));
				}

				if (competition.InformationText.HasVisibleCharacters())
				{
					configurations.Add(CreateDetailRowConfig(++rowNum, "Bemærk", competition.InformationText, false));
				}
			}
			else if ((TeamActivityType)HOTeamActivity.TypeId == TeamActivityType.Match && HOTeamActivity.Match != null && HOTeamActivity.Match.Id > 0)
			{
				configurations.Add(CreateDetailRowConfig(++rowNum, "Række/Pulje", HOTeamActivity.RowPoolAlias(), false));
			}

			if (HOTeamActivity.Description.HasVisibleCharacters())
			{
				configurations.Add(CreateDetailRowConfig(++rowNum, "Beskrivelse", HOTeamActivity.Description, false));
			}

			if (HOTeamActivity.SubscriptionDeadline.GetValueOrDefault().Ticks > 0)
			{
				configurations.Add(CreateDetailRowConfig(++rowNum, "Tilmeldingsfrist", $"{DateHelper.GetHOActivityInfoDateString(HOTeamActivity.SubscriptionDeadline.GetValueOrDefault())}, kl. {HOTeamActivity.SubscriptionDeadline.GetValueOrDefault().ToString("HH:mm")}", false));
			}

			// A record without a positive Id counts as status 0, so the label shows that kind
			// instead of reading SignUpStatusId.
			var signUpStatusKind = (SignUpStatusKind)(HOTeamActivityPerson.Id.HasPositiveValue() ? HOTeamActivityPerson.SignUpStatusId.Value : 0);

			var statusLabelConfiguration = CreateStatusLabelConfiguration("activity_status");

			statusLabelConfiguration.UpdateFromHOSignUpStatus(signUpStatusKind);

			statusLabelConfiguration.FormControlNameTextItem = new AttributedTextItem { Text = "Status" };
			statusLabelConfiguration.FormControlWeights = _infoTextRowColumnWeights;

			configurations.Add(statusLabelConfiguration);
			configurations.Add(CreateFormDividerConfiguration(10.UIDimension(), 20.UIDimension()));

			// Status buttons appear only when the selection is not hidden, the activity is not
			// view-only and the record has buttons. Otherwise the form shows only the status and
			// the counts.
			if (HOTeamActivityPerson.TeamActivity.HideSelection == false && HOTeamActivityPerson.TeamActivity.IsVisibleOnly == false && HOTeamActivityPerson.Buttons.NotNullAndAny())
			{
				_statusButtonConfigurations = new List<ButtonConfiguration>();

				int buttonIndex = 0;

				// The same counter feeds the btn_n identifier and the index given to
				// SetButtonAction. The tap handler finds its button through
				// GetButtonConfiguration(indexPath.Row), which matches on that identifier.
				GetButtonConfigurations(HOTeamActivityPerson).ArrangedConfigurations.ForEach(configuration =>
				{
					// Example: a Red configuration, which GetButtonConfigurations assigns to
					// Unsubscribed, becomes the Primary style here. Any unknown style falls back
					// to DarkGray.
					var colorStyle = configuration.Style switch
					{
						StatusButtonConfigurations.ColorStyle.Green => ButtonConfiguration.ColorStyle.Success,
						StatusButtonConfigurations.ColorStyle.Yellow => ButtonConfiguration.ColorStyle.Yellow,
						StatusButtonConfigurations.ColorStyle.Red => ButtonConfiguration.ColorStyle.Primary,
						StatusButtonConfigurations.ColorStyle.Gray => ButtonConfiguration.ColorStyle.DarkGray,
						_ => ButtonConfiguration.ColorStyle.DarkGray
					};

					_statusButtonConfigurations.Add(new ButtonConfiguration().SetIdentifier($"btn_{buttonIndex}").SetText(configuration.TeamActivityPersonButton.ButtonText)
					                                                         .SetEnabled(true).SetSize(SizeCategory.Large).SetStyle(colorStyle)
					                                                         .SetButtonAction(indexPath =>
					                                                          {
						                                                          _processingStatusButtonConfiguration = GetButtonConfiguration(indexPath.Row);
						                                                          _processingStatusButtonConfiguration.SetActivityProgressActive?.Invoke(true);
					                                                          }, buttonIndex)
					                                                         .SetOnActivitySpinnerShowing(() =>
					                                                          {
						                                                          if (_processingStatusButtonConfiguration != null)
						                                                          {
							                                                          HandleStatusButtonClicked((StatusButtonConfigurations.Configuration)_processingStatusButtonConfiguration.Attachment, HOTeamActivityPerson);
						                                                          }
					                                                          })
					                                                         .SetOnActivitySpinnerFinished(() =>
					                                                          {
						                                                          if (_processingStatusButtonConfiguration != null)
						                                                          {
							                                                          _processingStatusButtonConfiguration = null;
						                                                          }
					                                                          }));

					// The configuration rides on the button just added, and the spinner callback
					// reads it back as the status configuration.
					_statusButtonConfigurations[_statusButtonConfigurations.Count - 1].Attachment = configuration;

					// Runs after the reload in NegativeButtonClicked or PositiveButtonClicked. It
					// reads _processingStatusButtonConfiguration rather than this closure's own
					// configuration, so it acts on whichever button was tapped.
					configuration.OnActivityReloaded = () =>
					{
						_processingStatusButtonConfiguration.SetActivityProgressActive?.Invoke(false);
						BeginUpdateStatus((StatusButtonConfigurations.Configuration)_processingStatusButtonConfiguration.Attachment, HOTeamActivityPerson);
					};

					buttonIndex++;
				});

				// A single button gets a fixed width of 40% of the screen. With two buttons, every
				// width is set to 0 instead.
				if (_statusButtonConfigurations.Count == 1)
				{
					_statusButtonConfigurations[0].WidthValue = CurrentPlatform.Screen.Width.Percent(40).UIRawDimension();
				}
				else
				{
					_statusButtonConfigurations.ForEach(x =>
					{
						x.WidthValue = 0;
					});
				}

				var buttonsFormItem = CreateButtonGroup("signUp_buttons", _statusButtonConfigurations.ToArray());

				buttonsFormItem.ForceCenterAlignment = true;

				configurations.Add(buttonsFormItem); //signUp

				// The divider below the buttons gets a 10-unit top margin on Android and none
				// elsewhere.
				configurations.Add(CreateFormDividerConfiguration(EnumExtensions.IsAndroid(Global.AppPlatform) ? 10.UIDimension() : 0, 20.UIDimension()));
			}

			// Sign-up counts are always appended, whatever the role and button state.
			var personSignUpCountSortedItems = HoExtensions.GetPersonSignUpCountSortedItems(HOTeamActivity);

			configurations.Add(new SignUpCountConfiguration
			{
				Models = personSignUpCountSortedItems.ToArray()
			});

			_signUpTileFormConfig = CreateFormConfiguration("Aktivitetsinfo", false, configurations.ToArray());

			return _signUpTileFormConfig;
		}

		/// <summary>
		/// Gives the row the identifier info_{rowNum}, so callers must keep rowNum unique within
		/// one form. It applies the shared 40/60 weights, and the value is bold only when boldValue
		/// is set, as for the payment price rows.
		/// </summary>
		private TwoColumnTextConfiguration CreateDetailRowConfig(int rowNum, string left, string right, bool boldValue = false)
		{
			var detailConfig = CreateTwoColumnTextConfiguration($"info_{rowNum}", false);
			detailConfig.LeftWeight = _infoTextRowColumnWeights.Item1;
			detailConfig.RightWeight = _infoTextRowColumnWeights.Item2;
			detailConfig.RightTextAligment = HorizontalAlignment.Right;
			detailConfig.LeftText = new AttributedTextItem { Text = left };
			detailConfig.RightText = new AttributedTextItem { Text = right, FontWeight = boldValue ? SystemFontWeight.Bold : SystemFontWeight.Regular, TextSize = StyleManager.AppFont.Body.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo, Alignment = AlreTor.BLL.TextAlignment.Left };

			return detailConfig;
		}

		/// <summary>
		/// Returns null when no button has the identifier. SingleOrDefault throws if two buttons
		/// share one.
		/// </summary>
		private ButtonConfiguration GetButtonConfiguration(int index)
		{
			return _statusButtonConfigurations.SingleOrDefault(x => x.Identifier == $"btn_{index}");
		}

		/// <summary>
		/// Example: "report.pdf" gives the icon FileTypeIcon_pdf. The match is case-sensitive, so
		/// "report.PDF" and any unlisted extension fall back to FileIcon. The title is the file
		/// name, and a tap opens the full path in the browser.
		/// </summary>
		private ListItemModel GetInfoFile(FilesModel file)
		{
			var fileIconName = "FileIcon";

			var fileExtension = System.IO.Path.GetExtension(file.FilePath);

			var showExtensionIcon = new[] { ".doc", ".docx", ".pdf", ".xls", ".xlsx" };

			if (fileExtension.IsNullEmptyOrWhiteSpace() == false && showExtensionIcon.Contains(fileExtension))
			{
				fileIconName = $"FileTypeIcon_{fileExtension.TrimStart('.')}";
			}

			return new ListItemModel
			{
				CellIdentifier = TileIdentifier.ListItem.ToString(),
				TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					ShowVisualClickEffect = true,
					LeftSideImage = new ImageReference(fileIconName, ImageReference.ReferenceType.EmbeddedResource),
					LeftSideImageSize = StyleManager.Dimension.Images.SupplementaryIcon,
					TitleFontSize = StyleManager.AppFont.Body.Size,
					LabelLeftSideMargin = 10,
					LeftSideImageLeftMargin = 20
				},
				Title = System.IO.Path.GetFileName(file.FilePath),
				ShowChevron = true,
				ClickAction = () =>
				{
					RequestBrowser(file.FilePath);
				}
			};
		}

		/// <summary>
		/// Picks the venue source in order: a competition with valid row and pool, then a match
		/// stadium with a name, then the activity's StadiumText. It returns null when none applies.
		/// </summary>
		private ListItemModel GetStadiumTile()
		{
			var buttonConfigurations = new List<ButtonConfiguration>();

			var stadiumTexts = new List<TextRow>();

			var teamActivity = HOTeamActivity;
			if (teamActivity.Competition != null && teamActivity.Competition.RowId > 0 && teamActivity.Competition.PoolId > 0)
			{
				stadiumTexts.Add(new TextRow(HoExtensions.StadiumInfoText(teamActivity.Competition)));

				// The "Find vej" button is offered only when CanGeoLocateStadium accepts the
				// competition's stadium.
				if (CanGeoLocateStadium(teamActivity.Competition))
				{
					buttonConfigurations.Add(new ButtonConfiguration().SetText("Find vej").SetIconBundleResource("Maps_80")
					                                                  .SetIconSize(ButtonGroupConfiguration.PreferredIconSize).SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo).SetUnderlyingViewModelProviderId(RuntimeID).SetButtonAction(ip =>
					                                                  {
						                                                  MapButtonAction(teamActivity.Competition);
					                                                  }));
				}
			}
			else if (teamActivity.Match != null)
			{
				var match = teamActivity.Match;

				if (match.Stadium != null && match.Stadium.Name.HasVisibleCharacters())
				{
					if (CanGeoLocateStadium(match))
					{
						buttonConfigurations.Add(new ButtonConfiguration().SetText("Find vej").SetIconBundleResource("Maps_80")
						                                                  .SetIconSize(ButtonGroupConfiguration.PreferredIconSize).SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo).SetUnderlyingViewModelProviderId(RuntimeID).SetButtonAction(ip =>
						                                                  {
							                                                  MapButtonAction();
						                                                  }));
					}

					// The field overview needs at least one stadium image with Id above 0, the
					// same filter FieldOverviewButtonAction applies.
					if (match.Stadium.ImageList.NotNullAndAny() && match.Stadium.ImageList.Where(x => x.Id > 0).NotNullAndAny())
					{
						buttonConfigurations.Add(new ButtonConfiguration().SetText("Baneoversigt").SetIconBundleResource("MO_Stadium_80")
						                                                  .SetIconSize(ButtonGroupConfiguration.PreferredIconSize).SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo).SetUnderlyingViewModelProviderId(RuntimeID).SetButtonAction(ip =>
						                                                  {
							                                                  FieldOverviewButtonAction();
						                                                  }));
					}

					stadiumTexts.Add(new TextRow(match.Stadium.Name) { LineSpacing = 10 });

					if (match.Stadium.Address.HasVisibleCharacters())
					{
						stadiumTexts.Add(new TextRow(match.Stadium.LocalCity.HasVisibleCharacters()
							                             ? match.Stadium.Address + ", " + match.Stadium.LocalCity
							                             : match.Stadium.Address));
					}

					if (match.Stadium.Zip.HasVisibleCharacters() && match.Stadium.City.HasVisibleCharacters())
					{
						stadiumTexts.Add(new TextRow(match.Stadium.Zip + " " + match.Stadium.City));
					}

					// Field and dressing-room details need a real match id; without one only the
					// name and address lines show.
					if (match.Id > 0)
					{
						if (match.FieldName.HasVisibleCharacters())
						{
							stadiumTexts.Add(new TextRow("BANE") { TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15});
							stadiumTexts.Add(new TextRow(match.FieldName));

							if (match.Stadium.IsArtificialTurf)
							{
								stadiumTexts.Add(new TextRow(TXT.Get("art_grass")));
							}
						}

						// The team's own dressing room is chosen by comparing FodaTeamId with
						// HomeTeamId. Any other value, including a missing FodaTeamId, takes the
						// away room.
						if (HOTeamActivity.FodaTeamId == match.HomeTeamId)
						{
							if (match.HomeDressingRoom.HasVisibleCharacters())
							{
								stadiumTexts.Add(new TextRow("OMKLÆDNING"){TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15});
								stadiumTexts.Add(new TextRow(match.HomeDressingRoom));
							}
						}
						else
						{
							if (match.AwayDressingRoom.HasVisibleCharacters())
							{
								stadiumTexts.Add(new TextRow("OMKLÆDNING"){TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15});
								stadiumTexts.Add(new TextRow(match.AwayDressingRoom));
							}
						}
					}
				}
				else if (teamActivity.StadiumText.HasVisibleCharacters())
				{
					stadiumTexts.Add(new TextRow(teamActivity.StadiumText));
				}
				else
				{
					return null;
				}
			}
			else if (teamActivity.StadiumText.HasVisibleCharacters())
			{
				stadiumTexts.Add(new TextRow(teamActivity.StadiumText));
			}
			else
			{
				return null;
			}

			var tileConfig = new LocationListItemTileConfiguration(TileIdentifier.LocationListItem)
			{
				ShowVisualClickEffect = false,
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
				UnderlyingViewModelProviderId = RuntimeID,
				AddExtraTopAndBottomPadding = true
			};

			// The buttons go in one horizontal group with at most two per row.
			if (buttonConfigurations.NotNullAndAny())
			{
				var actionButtonGroup = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, buttonConfigurations.ToArray());
				tileConfig.ActionButtonGroup = actionButtonGroup;
				tileConfig.ActionButtonGroup.MaxColumns = 2;
			}

			return new ListItemModel
			{
				CellIdentifier = TileIdentifier.LocationListItem.ToString(),
				TileConfiguration = tileConfig,
				Title = TXT.Get("venue"),
				TextDetails = stadiumTexts.ToArray()
			};
		}

		/// <summary>
		/// Returns null for a missing match, although InitTiles calls this only when Match.Id is
		/// above 0. The tile carries only the match and pool ids.
		/// </summary>
		private ListItemModel GetWeatherTile()
		{
			if (HOTeamActivity.Match == null)
			{
				return null;
			}

			var tileConfig = new WeatherTileConfiguration(TileIdentifier.WeatherListItem)
			{
				ShowVisualClickEffect = false,
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
				MatchId = HOTeamActivity.Match.Id,
				PoolId = HOTeamActivity.Match.PoolId
			};

			return new ListItemModel
			{
				CellIdentifier = TileIdentifier.WeatherListItem.ToString(),
				TileConfiguration = tileConfig,
				SectionHeaderConfiguration = new ListSectionHeaderConfiguration
				{
					IgnoreTitle = true
				}
			};
		}

		/// <summary>
		/// Builds the shortcut tiles for a match activity. Any exception is logged and the tiles
		/// built so far are returned.
		/// </summary>
		private List<ListItemModel> GetShortcutTiles()
		{
			var list = new List<ListItemModel>();

			try
			{
				List<ShortcutType> shortcutTypes = new List<ShortcutType>();

				// All three team-card shortcuts depend only on TeamCardAccess.Value being 1 or
				// more.
				if (TeamCardAccess != null && TeamCardAccess.Value >= 1)
				{
					shortcutTypes.Add(ShortcutType.TeamCard);
					shortcutTypes.Add(ShortcutType.TeamCardContacts);
					shortcutTypes.Add(ShortcutType.TeamCardFormation);
				}

				if (HOTeamActivity.Match?.Id > 0)
				{
					shortcutTypes.Add(ShortcutType.Match);

					// A training match gets no match-program shortcut.
					if (HOTeamActivity.TypeId.ToEnum<TeamActivityType>() != TeamActivityType.TrainingMatch)
					{
						shortcutTypes.Add(ShortcutType.MatchProgram);
					}

					if (HOTeamActivity.Match.HasPosition)
					{
						shortcutTypes.Add(ShortcutType.Position);
					}
				}


				// Example: with access 1 and a Match activity that has a position, the order is
				// TeamCard, TeamCardContacts, TeamCardFormation, Match, MatchProgram, Position.
				// The First and Last checks below mark TeamCard and Position as the section's
				// ends.
				if (shortcutTypes.Any())
				{
					shortcutTypes.ForEach(type =>
					{
						var image = "";
						var text = "";
						var detail = "";

						Action action = null;

						switch (type)
						{
							case ShortcutType.TeamCard:
							{
								image = "TeamCard_80";
								text = "Holdkort";
								detail = "Gå til holdkortet for kampen";
								action = () =>
								{
									HandleMatchTeamCardShortcut(type);
								};
								break;
							}
							case ShortcutType.TeamCardContacts:
							{
								image = "Telephone_80";
								text = "Holdkort kontaktpersoner";
								detail = "Gå til kontaktpersonerne på holdkortet";
								action = () =>
								{
									HandleMatchTeamCardShortcut(type);
								};
								break;
							}
							case ShortcutType.TeamCardFormation:
							{
								image = "Formation_80";
								text = "Startopstilling";
								detail = "Gå til startopstillingen på holdkortet";
								action = () =>
								{
									HandleMatchTeamCardShortcut(type);
								};
								break;
							}
							case ShortcutType.Position:
							{
								image = "MO_Position_80";
								text = "Stilling";
								detail = "Gå til den aktuelle stilling for puljen";
								action = () =>
								{
									HandlePoolPositionShortcut(HOTeamActivity.Match.RowId, HOTeamActivity.Match.PoolId);
								};
								break;
							}
							case ShortcutType.Match:
							{
								image = "Ball_80";
								text = "Kampinfo";
								detail = "Gå til kampens infoside";
								action = () =>
								{
									HandleMatchShortcut();
								};
								break;
							}
							case ShortcutType.MatchProgram:
							{
								image = "MO_Calendar_80";
								text = "Kampprogram";
								detail = "Gå til kampprogram";
								action = () =>
								{
									HandleMatchProgramShortcut(HOTeamActivity.Match.RowId, HOTeamActivity.Match.PoolId);
								};
								break;
							}
						}

						list.Add(new ListItemModel
						{
							CellIdentifier = TileIdentifier.ListItem.ToString(),
							TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
							{
								ShowVisualClickEffect = true,
								LeftSideImage = new ImageReference(image, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DarkGray.ColorInfo),
								LeftSideImageSize = StyleManager.Dimension.Images.BasicListIcon,
								TitleFontSize = StyleManager.AppFont.Body.Size,
								LeftSideImageLeftMargin = 20
							},
							Title = text,
							Subtitle = detail,
							ShowChevron = true,
							Section = new SectionInfo
							{
								Title = "Gode genveje",
								IsFirstItem = shortcutTypes.First() == type,
								IsLastItem = shortcutTypes.Last() == type
							},
							SectionHeaderConfiguration = new ListSectionHeaderConfiguration
							{
								Title = "Gode genveje",
								IgnoreTitle = false
							},
							ClickAction = action
						});
					});
				}
			}
			catch
			{
				SSLogger.Log("GetShortcutTiles failed");
			}

			return list;
		}

		/// <summary>
		/// Same shape as GetShortcutTiles for a competition. The team-card shortcuts open the
		/// competition's first match, and the program shortcut opens the team's match program in
		/// the pool.
		/// </summary>
		private List<ListItemModel> GetCompShortcutTile()
		{
			var list = new List<ListItemModel>();

			try
			{
				var shortcutTypes = new List<ShortcutType>();

				if (TeamCardAccess != null && TeamCardAccess.Value >= 1)
				{
					shortcutTypes.Add(ShortcutType.TeamCard);
					shortcutTypes.Add(ShortcutType.TeamCardContacts);
					shortcutTypes.Add(ShortcutType.TeamCardFormation);
				}
				
				// The program shortcut needs at least one match in the competition.
				if (HOTeamActivity.Competition.MatchList.NotNullAndAny())
				{
					shortcutTypes.Add(ShortcutType.MatchProgram);
				}

				if (shortcutTypes.Any())
				{
					shortcutTypes.ForEach(type =>
					{
						var image = "";
						var text = "";
						var detail = "";

						Action action = null;

						switch (type)
						{
							case ShortcutType.TeamCard:
							{
								image = "TeamCard_80";
								text = "Holdkort";
								detail = "Gå til holdkortet for første kamp";
								action = () =>
								{
									HandleMatchTeamCardShortcut(type, HOTeamActivity.Competition.MatchList.First());
								};
								break;
							}
							case ShortcutType.TeamCardContacts:
							{
								image = "Telephone_80";
								text = "Holdkort kontaktpersoner";
								detail = "Gå til modstanderholdets kontaktpersoner på holdkortet for første kamp";
								action = () =>
								{
									HandleMatchTeamCardShortcut(type, HOTeamActivity.Competition.MatchList.First());
								};
								break;
							}
							case ShortcutType.TeamCardFormation:
							{
								image = "Formation_80";
								text = "Startopstilling";
								detail = "Gå til startopstillingen på holdkortet for første kamp";
								action = () =>
								{
									HandleMatchTeamCardShortcut(type, HOTeamActivity.Competition.MatchList.First());
								};
								break;
							}
							case ShortcutType.MatchProgram:
							{
								image = "MO_Calendar_80";
								text = "Vis holdets kampe";
								detail = "Se kampprogrammet for holdet";
								action = () =>
								{
									HandlePoolShortcut(HOTeamActivity.Competition.RowId, HOTeamActivity.Competition.PoolId);
								};
								break;
							}
						}

						list.Add(new ListItemModel
						{
							CellIdentifier = TileIdentifier.ListItem.ToString(),
							TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
							{
								ShowVisualClickEffect = true,
								LeftSideImage = new ImageReference(image, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DarkGray.ColorInfo),
								LeftSideImageSize = StyleManager.Dimension.Images.BasicListIcon,
								TitleFontSize = StyleManager.AppFont.Body.Size,
								LeftSideImageLeftMargin = 20
							},
							Title = text,
							Subtitle = detail,
							ShowChevron = true,
							Section = new SectionInfo
							{
								Title = "Gode genveje",
								IsFirstItem = shortcutTypes.First() == type,
								IsLastItem = shortcutTypes.Last() == type
							},
							SectionHeaderConfiguration = new ListSectionHeaderConfiguration
							{
								Title = "Gode genveje",
								IgnoreTitle = false
							},
							ClickAction = action
						});
					});
				}
			}
			catch
			{
				SSLogger.Log("GetShortcutTiles failed");
			}

			return list;
		}

		/// <summary>
		/// Only players and contact persons of an activity with a match get a formation tile. It
		/// fetches the team card, loads it into a view-mode TeamFormationViewModel, and returns a
		/// tile only when that side's formation is marked ShowForHOPlayer and has player
		/// formations.
		/// </summary>
		private async Task<ListItemModel> GetTeamFormationTile()
		{
			if ((HOTeam.Role == HOTeamDTO.TeamRole.Player || HOTeam.Role == HOTeamDTO.TeamRole.ContactPerson) && HOTeamActivity.Match != null)
			{
				// The team is on the home side only when FodaTeamId equals the match's HomeTeamId;
				// otherwise it is treated as the away side.
				TeamSide teamSide = HOTeamActivity.FodaTeamId == HOTeamActivity.Match.HomeTeamId ? TeamSide.Home : TeamSide.Away;

				var unifiedMatch = UnifiedMatch.From(HOTeamActivity.Match);

				var (teamCard, error) = await ServiceAPI.MatchTeamCard.GetMatchTeamCard(HOTeamActivity.Match.Id, HOTeamActivity.Match.PoolId, HOTeamActivity.FodaTeamId.ToString(),
				                                                                        AuthorizationUtils.LocalUser.UserID, HOTeam.ClubGUID, unifiedMatch.Round, unifiedMatch.StadiumId, HOTeamActivity.Id);

				var vm = new TeamFormationViewModel(PageMode.View, teamCard, unifiedMatch, HOTeam.Role);

				// Awaited so Initialized and the formation below reflect the loaded team card.
				await vm.InitializeMatchHO.Execute();

				if (vm.Initialized)
				{
					var tf = vm.GetTeamCardFormation(teamSide);

					if (tf is { ShowForHOPlayer: true } && tf.PlayerFormations.NotNullAndAny())
					{
						// The view model is attached to the tile configuration, so the tile can
						// use the same loaded instance.
						return new ListItemModel
						{
							Payload = tf,
							CellIdentifier = TileIdentifier.TeamFormationListItem.ToString(),
							TileConfiguration = new TeamFormationTileConfiguration(TileIdentifier.TeamFormationListItem)
							{
								ShowVisualClickEffect = false,
								CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
								TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
								UnderlyingViewModelProviderId = RuntimeID,
								Side = teamSide,
								AttachedTeamFormationViewModel = vm
							},
							Section = new SectionInfo
							{
								Title = "Startopstilling",
								IsFirstItem = true,
								IsLastItem = true
							},
							SectionHeaderConfiguration = new ListSectionHeaderConfiguration
							{
								Title = "Startopstilling",
								IgnoreTitle = false
							}
						};
					}
				}

				unifiedMatch = null;
				vm = null;
			}

			return null;
		}

		/// <summary>
		/// Builds one tile per opponent contact, each opening that person's info page. A null or
		/// empty list gives a single placeholder tile, though InitTiles calls this only when
		/// contacts exist.
		/// </summary>
		private List<ListItemModel> GetOpponentContactTiles()
		{
			var list = new List<ListItemModel>();

			try
			{
				if (OpponentTeamContacts.NotNullAndAny())
				{
					OpponentTeamContacts.ForEach(contact =>
					{
						Action action = () =>
						{
							RequestPage(new PersonInfoPageRequest(UnifiedPerson.FromTeamContactDTO(contact), ContactRelationType.None));
						};

						var tileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
						{
							ShowVisualClickEffect = true,
							TitleFontSize = StyleManager.AppFont.Body.Size
						};

						// The profile image is remote, and ProfileImageDummy stands in until it
						// loads. Tapping the image shows it titled with the contact's name.
						tileConfiguration.SetLeftSideImage(new ImageReference(contact.UserProfileImage, ImageReference.ReferenceType.RemoteUrl), StyleManager.Dimension.Images.PersonList, Shape2D.Circle, Alignment.Center);
						tileConfiguration.LeftSideImage.PlaceholderImageResource = "ProfileImageDummy";
						tileConfiguration.LeftSideImageInspectionTitle = contact.FullName;
						tileConfiguration.LeftSideImageInspectionEnabled = true;

						list.Add(new ListItemModel
						{
							CellIdentifier = TileIdentifier.ListItem.ToString(),
							TileConfiguration = tileConfiguration,
							Title = contact.AssignmentName,
							Subtitle = contact.FullName + Environment.NewLine + contact.PersonZipCity,
							ShowChevron = true,
							Section = new SectionInfo
							{
								Title = TXT.Get("contact_persons_opponentteam"),
								IsFirstItem = OpponentTeamContacts.First() == contact,
								IsLastItem = OpponentTeamContacts.Last() == contact
							},
							SectionHeaderConfiguration = new ListSectionHeaderConfiguration
							{
								Title = TXT.Get("contact_persons_opponentteam"),
								IgnoreTitle = false
							},
							ClickAction = action
						});
					});
				}
				else
				{
					list.Add(new ListItemModel
					{
						CellIdentifier = TileIdentifier.ListItem.ToString(),
						TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
						{
							ShowVisualClickEffect = false,
							LeftSideImage = new ImageReference("Info_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DarkGray.ColorInfo),
							LeftSideImageSize = StyleManager.Dimension.Images.BasicListIcon,
							TitleFontSize = StyleManager.AppFont.Body.Size
						},
						Title = TXT.Get("contact_persons_empty_short"),
						ShowChevron = false,
						SectionHeaderConfiguration = new ListSectionHeaderConfiguration
						{
							Title = TXT.Get("contact_persons_opponentteam"),
							IgnoreTitle = false
						}
					});
				}
			}
			catch
			{
				SSLogger.Log("GetOpponentContactTiles failed");
			}

			return list;
		}

		/// <summary>
		/// Sends negative buttons and the others to separate handlers, but both continue in
		/// BeginUpdateStatus through OnActivityReloaded.
		/// </summary>
		public void HandleStatusButtonClicked(StatusButtonConfigurations.Configuration buttonConfiguration, TeamActivityPersonModel activity)
		{
			if (buttonConfiguration.IsNegative)
			{
				NegativeButtonClicked(buttonConfiguration, activity);
			}
			else
			{
				PositiveButtonClicked(buttonConfiguration, activity);
			}
		}

		/// <summary>
		/// Reloads the record and keeps the old one if the reload returns null, then fires
		/// OnActivityReloaded. Invoke without ?. assumes InitTiles set that callback.
		/// </summary>
		private async void NegativeButtonClicked(StatusButtonConfigurations.Configuration buttonConfiguration, TeamActivityPersonModel activity)
		{
			HOTeamActivityPerson = await HoUtils.GetTeamActivityPerson(HOTeamActivity.Id, HOTeam) ?? HOTeamActivityPerson;

			buttonConfiguration.OnActivityReloaded.Invoke();
		}

		/// <summary>
		/// Same reload-then-continue step as NegativeButtonClicked.
		/// </summary>
		public async void PositiveButtonClicked(StatusButtonConfigurations.Configuration buttonConfiguration, TeamActivityPersonModel activity)
		{
			HOTeamActivityPerson = await HoUtils.GetTeamActivityPerson(HOTeamActivity.Id, HOTeam) ?? HOTeamActivityPerson;

			buttonConfiguration.OnActivityReloaded.Invoke();
		}

		/// <summary>
		/// Has three paths. A payment-required button on a payment activity either opens the
		/// comment dialog (for unsubscribe) or starts a payment. A confirm-selection button
		/// approves the selection directly. Any other button opens the comment dialog.
		/// </summary>
		public async void BeginUpdateStatus(StatusButtonConfigurations.Configuration buttonConfiguration, TeamActivityPersonModel activity)
		{
			if (activity.TeamActivity.PaymentActivated && buttonConfiguration.TeamActivityPersonButton.IsPaymentRequired)
			{
				if (buttonConfiguration.TeamActivityPersonButton.SignUpStatus().IsUnsubscribe())
				{
					ShowUpdateStatusUserDialog(buttonConfiguration, activity);
				}
				else
				{
					// The payload names the activity, the target person, the requested status and
					// who created it. Its ActivityId and PersonId are reused later to delete the
					// payment URL.
					var payload = new KOTeamActivityPersonModel
					{
						ActivityId = HOTeamActivity.Id,
						PersonId = HoUtils.GetTeamActivitTargetPerson(HOTeam).ID,
						SignUpStatusId = buttonConfiguration.TeamActivityPersonButton.SignupStatusButtonId.GetValueOrDefault(),
						TeamPersonId = HoUtils.GetTeamPersonId(HOTeam),
						CreatedByTeamPerson = HOTeam.Role == HOTeamDTO.TeamRole.Coach
					};

					SSLogger.Log("PAYMENT ## Payload json");
					SSLogger.Log("PAYMENT ## " + payload.ToJson(true));

					var paymentDbReturn = await ServiceAPI.HOTeamActivity.GetTeamActivityPersonPaymentUrl(HOTeam.ClubGUID, payload);

					if (paymentDbReturn != null)
					{
						// A negative ReturnValue means the server refused, and its message is
						// shown. Otherwise the URL in ExtraReturnObj starts the payment window.
						if (paymentDbReturn.ReturnValue < 0)
						{
							ShowAlertDialog(paymentDbReturn.MessageText, TXT.Info, TXT.Ok);
						}
						else if (paymentDbReturn.ExtraReturnObj != null)
						{
							SSLogger.Log($"PAYMENT ## Url: {paymentDbReturn.ExtraReturnObj}");

							RequestPaymentSession(new PaymentRequestInfo
							{
								PaymentWindowTitle = "Tilmelding",
								PaymentUrl = (string)paymentDbReturn.ExtraReturnObj,
								HandleMobilePay = true,
								OnProcessed = async sessionId =>
								{
									SSLogger.Log("PAYMENT ## Processed");

									var paymentSession = PaymentManager.Instance.GetSession(sessionId);

									if (paymentSession != null)
									{
										// A completed session goes through
										// GetHOTeamActivityImpl(true), which polls until the new
										// status shows up.
										if (paymentSession.IsComplete)
										{
											await Task.Delay(250);

											await GetHOTeamActivityImpl(true);
										}
										else if (paymentSession.IsCancelled)
										{
											await Task.Delay(250);

											ShowAlertDialog("Betaling annulleret!", TXT.Info, TXT.Ok);

											// The delete call is not awaited, so the session is
											// removed without waiting for the server.
											ServiceAPI.HOTeamActivity.DeleteTeamActivityPersonPaymentUrl(payload.ActivityId, payload.PersonId); // No need to wait here
											
											PaymentManager.Instance.RemoveSession(sessionId);
										}
									}
								},
								OnPaymentWindowClosed = async sessionId =>
								{
									var paymentSession = PaymentManager.Instance.GetSession(sessionId);

									if (paymentSession != null)
									{
										// Closing the window while the session is still pending
										// deletes the payment URL. The session is removed whether
										// it was pending or not.
										if (paymentSession.IsPending)
										{
											await ServiceAPI.HOTeamActivity.DeleteTeamActivityPersonPaymentUrl(payload.ActivityId, payload.PersonId);
										}

										PaymentManager.Instance.RemoveSession(paymentSession.Identifier);
									}
								}
							});
						}
					}
				}
			}
			else if (buttonConfiguration.TeamActivityPersonButton.SignUpStatus().IsConfirmSelect())
			{
				// A confirm-selection button calls the approve endpoint with the record id and
				// role, and reloads only when the server reports success.
				SSLogger.Log("HO ## ApproveSelection");
				
				var approveSelectionDbReturn = await ServiceAPI.HOTeamActivity.UpdateTeamActivityPersonApproveSelection(activity.Id.GetValueOrDefault(), (TeamRole)HOTeam.Role);

				if (approveSelectionDbReturn != null)
				{
					SSLogger.Log($"HO ## ApproveSelection success: {approveSelectionDbReturn.IsSuccess}");

					if (approveSelectionDbReturn.IsSuccess)
					{
						await GetHOTeamActivityImpl();
					}
				}
			}
			else
			{
				ShowUpdateStatusUserDialog(buttonConfiguration, activity);
			}
		}

		/// <summary>
		/// Opens a dialog with a comment field, a coach-only checkbox and a submit button. The
		/// submit button runs UpdateStatus, and when its spinner finishes the dialog closes and the
		/// activity is reloaded if the last status change succeeded.
		/// </summary>
		private void ShowUpdateStatusUserDialog(StatusButtonConfigurations.Configuration buttonConfiguration, TeamActivityPersonModel activity)
		{
			var commentOutput = "";
			var onlyCoachOutput = true;

			var configurations = new List<IControlConfiguration>();

			// A custom confirmation text is used only for a payment-required button on a payment
			// activity that has its own ConfirmText.
			var customConfirmAlertText = activity.TeamActivity.PaymentActivated
			                             && buttonConfiguration.TeamActivityPersonButton.IsPaymentRequired
			                             && buttonConfiguration.TeamActivityPersonButton.ConfirmText.HasVisibleCharacters()
				                             ? buttonConfiguration.TeamActivityPersonButton.ConfirmText
				                             : null;

			// The input callbacks write into locals captured by the submit action, so the submit
			// action sees the last typed comment and checkbox state.
			configurations.Add(CreateMultilineTextInputConfiguration("comment", null, "Skriv evt. en kommentar...", false, false, x => { commentOutput = x; }));
			// The checkbox starts checked, matching the initial true of onlyCoachOutput.
			configurations.Add(CreateCheckboxConfiguration("onlyCoach", "Kun synlig for træner-team", true, x => { onlyCoachOutput = x.Item1; }));
			configurations.Add(CreateFormSpacerConfiguration(20.UIDimension()));
			configurations.Add(CreateButtonGroup("buttonGroup", new[]
			{
				_dialogSubmitButtonConfiguration = new ButtonConfiguration().SetIdentifier("submit").SetText(buttonConfiguration.TeamActivityPersonButton.ButtonText).SetEnabled(true)
				                                                            .SetSize(SizeCategory.Large).SetStyle(buttonConfiguration.Style.ToButtonConfigurationColorStyle()).SetButtonAction(async _ =>
				                                                             {
					                                                             // The submit spinner starts here, and the
					                                                             // UpdateStatus callbacks stop it again.
					                                                             _dialogSubmitButtonConfiguration?.SetActivityProgressActive?.Invoke(true);

					                                                             await Task.Delay(250);

					                                                             UpdateStatus(buttonConfiguration.TeamActivityPersonButton, commentOutput, onlyCoachOutput);
				                                                             }).SetOnActivitySpinnerFinished(async () =>
				                                                              {
					                                                              // A success recorded by NotifyStatusChange triggers
					                                                              // the reload; otherwise the dialog only closes.
					                                                              _dialogViewInteraction?.CloseDialogRequest?.Invoke();

					                                                              if (_lastStatusChange.HasValue && _lastStatusChange.Value.Item1)
					                                                              {
						                                                              await Task.Delay(150);
						                                                              await GetHOTeamActivityImpl();
					                                                              }
				                                                              })
			}));
			
			// Android gets one extra small spacer below the buttons.
			if (EnumExtensions.IsAndroid(Global.AppPlatform))
			{
				configurations.Add(CreateFormSpacerConfiguration(1.UIDimension()));
			}

			RequestFormControlsFootballDialog(buttonConfiguration.TeamActivityPersonButton.ButtonText,
			                                  customConfirmAlertText,
			                                  _dialogViewInteraction = new FootballDialogFormControlsViewInteraction(),
			                                  configurations.ToArray());
		}

		/// <summary>
		/// Copies the team, role, activity and person into the legacy view model, then unsubscribes
		/// or subscribes through it. Both callbacks report through NotifyStatusChange before
		/// stopping the submit spinner.
		/// </summary>
		private void UpdateStatus(TeamActivityPersonButtonModel buttonModel, string comment, bool isPrivateComment)
		{
			var signUpStatus = buttonModel.SignUpStatus();

			LegacyHOViewModel.With(hov =>
			{
				hov.Team = HOTeam;
				hov.TeamId = HOTeam.Id;
				hov.TeamRole = (TeamRole)HOTeam.Role;
				hov.ActivityId = HOTeamActivity.Id;
				hov.ActivityPerson = HOTeamActivityPerson;
			});

			if (signUpStatus == SignupStatusButton.Unsubscribe)
			{
				// The refund choice is passed only for payment-required buttons; otherwise null is
				// passed.
				LegacyHOViewModel.UnsubscribeActivityPerson(HOTeamActivityPerson, null, comment, isPrivateComment, buttonModel.IsPaymentRequired ? buttonModel.IsRefundable : null, () =>
				                                            {
					                                            RxMessageBus.SendMessage(1, "HOTeamActivitiesListIsDirty");
					                                            RequestHapticFeedback(HapticFeedbackTypes.Warning);
					                                            NotifyStatusChange(true);

					                                            // NotifyStatusChange(true) has no await, so
					                                            // _lastStatusChange is already set when this spinner
					                                            // stop triggers the dialog's finished callback.
					                                            _dialogSubmitButtonConfiguration?.SetActivityProgressActive?.Invoke(false);
				                                            }, (ex, description) =>
				                                            {
					                                            RequestHapticFeedback(HapticFeedbackTypes.Error);
					                                            NotifyStatusChange(false, description);

					                                            _dialogSubmitButtonConfiguration?.SetActivityProgressActive?.Invoke(false);
				                                            });
			}
			else
			{
				LegacyHOViewModel.SubscribeActivityPerson(signUpStatus, comment, isPrivateComment, () =>
				                                          {
					                                          RxMessageBus.SendMessage(1, "HOTeamActivitiesListIsDirty");
					                                          RequestHapticFeedback(HapticFeedbackTypes.Warning);
					                                          NotifyStatusChange(true);

					                                          _dialogSubmitButtonConfiguration?.SetActivityProgressActive?.Invoke(false);
				                                          }, (ex, description) =>
				                                          {
					                                          RequestHapticFeedback(HapticFeedbackTypes.Error);
					                                          NotifyStatusChange(false, description);

					                                          _dialogSubmitButtonConfiguration?.SetActivityProgressActive?.Invoke(false);
				                                          });
			}
		}

		/// <summary>
		/// Success overload with no message; it goes through the same pulse-and-record path.
		/// </summary>
		private void NotifyStatusChange(bool success)
		{
			NotifyStatusChange(success, null);
		}

		/// <summary>
		/// async void. Success sets (true, null, null). A failure sets the server description with
		/// TXT.Info as title, or a generic message titled "Lokal fejl" when there is no
		/// description, then shows an alert after 250 ms. Afterwards it copies the value to
		/// _lastStatusChange and resets StatusChange to null.
		/// </summary>
		private async void NotifyStatusChange(bool success, string description)
		{
			if (success)
			{
				StatusChange = (true, null, null);
			}
			else
			{
				if (description.NullOrEmpty())
				{
					StatusChange = (false, "Der opstod desværre en fejl. Prøv venligst igen.", "Lokal fejl");
				}
				else
				{
					StatusChange = (false, description, TXT.Info);
				}

				await Task.Delay(250);

				ShowAlertDialog(StatusChange.Value.Item2, TXT.Info, "Luk");
			}

			_lastStatusChange = StatusChange;

			StatusChange = null;
		}

		/// <summary>
		/// A Value of -1 shows the service's message, or a default one when none is given. Any
		/// other value opens the team card, directly on contacts or formation for those shortcut
		/// types. For competition shortcuts the match is first fetched by its id and pool.
		/// </summary>
		private async void HandleMatchTeamCardShortcut(HOActivityInfoViewModel.ShortcutType shortcutType, MatchProgramModel match = null)
		{
			if (TeamCardAccess != null)
			{
				if (TeamCardAccess.Value == -1)
				{
					ShowAlertDialog(TeamCardAccess.Message ?? "Du mangler desværre holdkortindberetterhvervet i din klub. Ret henvendelse til klubben herom", TXT.Get("info"), "Luk");
				}
				else
				{
					var unifiedMatch = UnifiedMatch.From(HOTeamActivity.Match);

					if (match != null)
					{
						unifiedMatch = await GetMatchImpl(match.MatchId, match.PoolId);
					}

					RequestOpenTeamCard(unifiedMatch, shortcutType == ShortcutType.TeamCardContacts, shortcutType == ShortcutType.TeamCardFormation, HOTeamActivity.Id);
				}
			}
			else
			{
				var message = "Der er desværre ikke adgang til holdkortet.";

				// Picks a message per shortcut type; TeamCard and the other types keep the default
				// text.
				switch (shortcutType)
				{
					case ShortcutType.TeamCardContacts:
					{
						message = "Der er desværre ikke adgang til holdkortet og kontaktpersonerne hertil.";
						break;
					}
					case ShortcutType.TeamCardFormation:
					{
						message = "Der er desværre ikke adgang til holdkortet og startopstillingen.";
						break;
					}
				}

				ShowAlertDialog(TeamCardAccess.Message ?? message, TXT.Get("info"), "Luk");
			}
		}

		/// <summary>
		/// Opens the pool page on its position node for this team; the team id falls back to 0 when
		/// missing.
		/// </summary>
		private void HandlePoolPositionShortcut(int rowId, int poolId)
		{
			RequestPage(new PoolViewModel.PoolPageRequest(new RowPoolTeamModel(rowId, poolId, HOTeamActivity.FodaTeamId.GetValueOrDefault()), PoolViewModel.PageNodeFlag.Position));
		}

		private void HandleMatchShortcut()
		{
			if (HOTeamActivity.Match != null)
			{
				RequestPage(new MatchPageRequest(HOTeamActivity.Match.Id, HOTeamActivity.Match.PoolId, HOTeamActivity.FodaTeamId.GetValueOrDefault()));
			}
		}

		/// <summary>
		/// Opens the pool page on the team's match program.
		/// </summary>
		private void HandleMatchProgramShortcut(int rowId, int poolId)
		{
			RequestPage(new PoolViewModel.PoolPageRequest(new RowPoolTeamModel(rowId, poolId, HOTeamActivity.FodaTeamId.GetValueOrDefault()), PoolViewModel.PageNodeFlag.MatchProgramTeam));
		}

		/// <summary>
		/// Leads to the same page and node as HandleMatchProgramShortcut; the competition shortcut
		/// uses this one.
		/// </summary>
		private void HandlePoolShortcut(int rowId, int poolId)
		{
			RequestPage(new PoolViewModel.PoolPageRequest(new RowPoolTeamModel(rowId, poolId, HOTeamActivity.FodaTeamId.GetValueOrDefault()), PoolViewModel.PageNodeFlag.MatchProgramTeam));
		}

		/// <summary>
		/// Sends the match stadium to the map. Missing coordinates become 0, and the name, address,
		/// city and zip are passed so the map can work from the address.
		/// </summary>
		private void MapButtonAction()
		{
			if (HOTeamActivity.Match == null)
			{
				return;
			}

			if (HOTeamActivity.Match.Stadium == null)
			{
				return;
			}

			RequestMap(new MapModel
			{
				LocationName = HOTeamActivity.Match.Stadium.Name,
				Latitude = (double)HOTeamActivity.Match.Stadium.Latitude.GetValueOrDefault(),
				Longitude = (double)HOTeamActivity.Match.Stadium.Longitude.GetValueOrDefault(),
				Address = HOTeamActivity.Match.Stadium.Address,
				City = HOTeamActivity.Match.Stadium.City,
				Zip = HOTeamActivity.Match.Stadium.Zip
			});
		}
		
		/// <summary>
		/// Same as the match version but for a competition's stadium.
		/// </summary>
		private void MapButtonAction(CompetitionModel competition)
		{
			RequestMap(new MapModel
			{
				LocationName = competition.Stadium.Name,
				Latitude = (double)competition.Stadium.Latitude.GetValueOrDefault(),
				Longitude = (double)competition.Stadium.Longitude.GetValueOrDefault(),
				Address = competition.Stadium.Address,
				City = competition.Stadium.City,
				Zip = competition.Stadium.Zip
			});
		}

		/// <summary>
		/// Collects the stadium images with Id above 0 as remote images and opens them full screen
		/// only when at least one exists.
		/// </summary>
		private void FieldOverviewButtonAction()
		{
			var images = new List<ImageReference>();

			foreach (var stadiumImage in HOTeamActivity?.Match?.Stadium?.ImageList?.Where(x => x.Id > 0))
			{
				images.Add(new ImageReference
				{
					Name = stadiumImage.Name,
					Reference = stadiumImage.ImageUrl,
					Type = ImageReference.ReferenceType.RemoteUrl,
				});
			}

			if (images.NotNullAndAny())
			{
				RequestFullscreenImages(images);
			}
		}

		/// <summary>
		/// Returns true at once when Latitude != 0 and Longitude != 0. Otherwise it needs a name,
		/// an address and a city. Example: coordinates of 0 with the name and address filled but no
		/// city give false.
		/// </summary>
		private bool CanGeoLocateStadium(MatchExtended match)
		{
			if (match.Stadium == null)
			{
				return false;
			}

			if (match.Stadium.Latitude != 0 && match.Stadium.Longitude != 0)
			{
				return true;
			}

			if (match.Stadium.Name.IsNullEmptyOrWhiteSpace())
			{
				return false;
			}

			if (match.Stadium.Address.IsNullEmptyOrWhiteSpace())
			{
				return false;
			}

			if (match.Stadium.City.IsNullEmptyOrWhiteSpace())
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same checks as the match overload, applied to the competition's stadium.
		/// </summary>
		private bool CanGeoLocateStadium(CompetitionModel competition)
		{
			var stadium = competition.Stadium;
			
			if (stadium.Latitude != 0 && stadium.Longitude != 0)
			{
				return true;
			}

			if (stadium.Name.IsNullEmptyOrWhiteSpace())
			{
				return false;
			}

			if (stadium.Address.IsNullEmptyOrWhiteSpace())
			{
				return false;
			}

			if (stadium.City.IsNullEmptyOrWhiteSpace())
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Turns the record's buttons into at most two status configurations. Each colour comes
		/// from the button's status: Unsubscribed is red, Available yellow, Subscribed and Selected
		/// green, and anything else gray.
		/// </summary>
		public static StatusButtonConfigurations GetButtonConfigurations(TeamActivityPersonModel activity)
		{
			StatusButtonConfigurations.Configuration ConfigureButton(TeamActivityPersonButtonModel bm)
			{
				return new StatusButtonConfigurations.Configuration
				{
					Hidden = false,
					TeamActivityPersonButton = bm,
					Style = bm.SignupStatusButtonId.GetValueOrDefault().ToEnum<SignUpStatusKind>() switch
					{
						SignUpStatusKind.Unsubscribed => StatusButtonConfigurations.ColorStyle.Red,
						SignUpStatusKind.Available => StatusButtonConfigurations.ColorStyle.Yellow,
						SignUpStatusKind.Subscribed => StatusButtonConfigurations.ColorStyle.Green,
						SignUpStatusKind.Selected => StatusButtonConfigurations.ColorStyle.Green,
						_ => StatusButtonConfigurations.ColorStyle.Gray
					}
				};
			}

			var ret = new StatusButtonConfigurations();

			// The check for 1 comes before the check for 2. Whatever NotNullAndCount reports for a
			// list, the one-button case wins when both would match, and a list matching neither
			// leaves both buttons unset.
			if (activity.Buttons.NotNullAndCount(1))
			{
				ret.Button1 = ConfigureButton(activity.Buttons[0]);
				ret.Button2 = null;
			}
			else if (activity.Buttons.NotNullAndCount(2))
			{
				ret.Button1 = ConfigureButton(activity.Buttons[0]);
				ret.Button2 = ConfigureButton(activity.Buttons[1]);
			}

			return ret;
		}
	}
}
