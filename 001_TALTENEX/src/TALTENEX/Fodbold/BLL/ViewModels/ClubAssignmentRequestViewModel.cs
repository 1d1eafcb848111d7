/*
 * View model for a screen where the signed-in person picks a club and asks it for an assignment.
 * The constructor reads the user and person ids and wires three commands. GetClubs loads the clubs
 * for that person, optionally scoped by match and pool, then picks one at random. Setting
 * SelectedClub updates CanRequestAccess and RequestDeniedText. RequestAccess sends a request for
 * the selected club and shows the server's message in an alert, so it needs GetClubs or a manual
 * selection first. RequestPersonClubAssignment is a separate path: it takes a club and assignment
 * pair and uses the locally authorized person.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ReactiveUI;

using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

using AlreTor.BLL;
using AlreTor.BLL.RxUI;

using TypeName = TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserType.TypeName;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class ClubAssignmentRequestViewModel : ViewModelBase
	{
		#region Fields (7) 

	/// <summary>
	/// Filled by UserAccount.ReadUserAndPerson in the constructor; personId is the id sent with
	/// both the club list query and the access request.
	/// </summary>
	protected int userId;
	protected long personId;
	protected bool userLoggedIn;
	/// <summary>
	/// Passed unchanged to GetClubList; the constructors that take no match or pool use 0 for both.
	/// </summary>
	protected int matchId;
	protected int poolId;

	private TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO selectedClub;
	private List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO> clubs;

	#endregion Fields 

	#region Commands 

	public ReactiveCommand<System.Reactive.Unit,
                           List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO>>
			GetClubs { get; private set;}

		public ReactiveCommand<System.Reactive.Unit,
							   AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO>
			RequestAccess { get; private set;}

			public ReactiveCommand<
				 (TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubModel club,
				  TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Assignment assignment
				  ),
				 TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.DBReturnStatus>
			RequestPersonClubAssignment { get; private set; }

			#endregion Commands 

		#region Properties (14) 

		[ReactiveUI.Fody.Helpers.ReactiveAttribute]
		public List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO> Clubs 
		{
			get => clubs;
			set => this.RaiseAndSetIfChanged (ref clubs, value);
		} 

		public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO SelectedClub 
		{ 
			get => selectedClub; 
			// A null value leaves CanRequestAccess and RequestDeniedText at their previous values.
			// A denied club disables the request and shows its denial text; any other club enables
			// it and clears the text.
			set
			{
				this.RaiseAndSetIfChanged (ref selectedClub, value);
				if (selectedClub != null)
				{
					CanRequestAccess = !selectedClub.RequestDenied;
					RequestDeniedText = selectedClub.RequestDenied ? selectedClub.RequestDeniedText : null;
				}
			}
		}

		[ReactiveUI.Fody.Helpers.ReactiveAttribute]
		public bool IsBusyGettingClubs { get; set; }

		[ReactiveUI.Fody.Helpers.ReactiveAttribute]
		public bool CanRequestAccess { 
			get; 
			set; 
		}

		[ReactiveUI.Fody.Helpers.ReactiveAttribute]
		public string RequestDeniedText { 
			get; 
			set; 
		} = null;

		[ReactiveUI.Fody.Helpers.ReactiveAttribute]
		public AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO
			RequestAccessResult {get;set;} 

		public TypeName? AssignmentType { get; set; } 

		public string InfoText { get; } =
			"For at få adgang til at indberette livescore, skal "+
			"din klub give dig hvervet \"livescoreindberetter\" i "+
			"klubbens administrationssystem, KlubOffice."+
			"\r\n\r\nRet henvendelse til din KlubOffice-administrator "+
			"i klubben herom.";

		public string SubmitButtonText { get; } = "Send anmodning";
		public string GettingClubListText {get;} = "Henter klubliste...";
		/// <summary>
		/// Computed on every read and not change-notified. It gives -1 when nothing is selected,
		/// the list is null or empty, or the selection is not in Clubs.
		/// </summary>
		public int SelectedClubIndex 
		{
			get 
			{
				if (SelectedClub != null && Clubs.NotNullAndAny())
				{
					return Clubs.IndexOf(SelectedClub);
				}
				return -1;
			}
		}

		#endregion Properties 

		#region Constructors (2) 

	/// <summary>
	/// Defaults to the ClubOffice_MatchReadyApp type with no match or pool scope.
	/// </summary>
	public ClubAssignmentRequestViewModel() : 
		this(TypeName.ClubOffice_MatchReadyApp, 0, 0)
	{
	}

	public ClubAssignmentRequestViewModel(TypeName assignmentType) : 
		this(assignmentType, 0, 0)
	{
	}

	public ClubAssignmentRequestViewModel(TypeName assignmentType, int matchId,
										  int poolId)
	{
		this.AssignmentType = assignmentType;
		this.matchId = matchId;
		this.poolId = poolId;
		GetClubs = ReactiveCommand
			.CreateFromTask<List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO>>(
										_ => GetClubsImpl());
		RequestAccess = ReactiveCommand
			.CreateFromTask<AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO>(
										 _ => RequestAccessImpl());
		RequestPersonClubAssignment = ReactiveCommand.CreateFromTask<
			(TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubModel club,
		    TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Assignment assignment),
			 TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.DBReturnStatus>(
			 RequestPersonClubAssignmentImpl);

		// Runs after the commands are created but before any can execute, so personId is set when
		// they first use it.
		UserAccount.ReadUserAndPerson(out userId, out personId, 
										out userLoggedIn);
		ViewTitle = "Anmodning";
	}

	#endregion Constructors 

	#region Methods (3) 

		// Private Methods (3) 

		private async Task<
					List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO>>
										   GetClubsImpl()
	{
		try
		{
			IsBusyGettingClubs = true;
			var sw = new AlreTor.BLL.Timing.StopWatch();
			sw.Start();
			(bool success, List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO> clubs, string dbReturnMessage) 
				result = await ServiceAPI.Club.GetClubList(personId, true,
														   matchId, poolId);
			List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO> clubList = result.clubs;
			int elapsed = sw.Stop();
			// Keeps an empty result on screen for at least 1500 ms: a call taking 400 ms leaves
			// remain = 1100, so the method waits 1100 ms. A non-empty list returns at once.
			int remain = 1500 - elapsed;
			if (clubList.NullOrEmpty() && remain > 0)
			{
				/// Give users a better experience..
				await Task.Delay(remain);
			}
			// A failed call or an empty result becomes an empty list, so Clubs is non-null after
			// this line.
			Clubs = result.success && clubList.NotNullAndAny() ? clubList : new List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubDTO>();
			IsBusyGettingClubs = false;
			if (Clubs.NotNullAndAny())
			{
				// Goes through the SelectedClub setter, so CanRequestAccess and RequestDeniedText
				// follow the random pick.
				SelectedClub = Clubs.PickRandom();
			}
			return Clubs;
		}
		catch
		{
			// Any exception yields null rather than an empty list, and IsBusyGettingClubs is
			// cleared.
			IsBusyGettingClubs = false;
			return null;
		}
	}

	private async Task<AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO>
						RequestAccessImpl()
	{
		try
		{
			if (SelectedClub == null)
				return null;
			IsBusy = true;
			// Only LiveScoreApp and MatchPractice map to names. Every other type, including the
			// default ClubOffice_MatchReadyApp, sends an empty string.
			string assignmentType = "";
			if (AssignmentType.HasValue)
			switch(AssignmentType.Value)
			{
				case TypeName.Match_LiveScoreApp:
					assignmentType = "LiveScore";
					break;
				case TypeName.Match_MatchPractice:
					assignmentType = "MatchPractice";
					break;
			}
			AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO result =
			await ServiceAPI.Club.SavePersonClubAssignmentRequest(
									SelectedClub.ID,
								    personId, assignmentType);
			// IsBusy is cleared before the alert is awaited. RequestAccessResult is set only once
			// the user has closed the dialog.
			IsBusy = false;
			await RxInteraction.Command.AwaitAlertDialog(result.Message);
			RequestAccessResult = result;
			return result;
		}
		catch (Exception ex)
		{
			// Errors are returned as a result value rather than thrown, so the command itself does
			// not fault. IsBusy is cleared on any exception.
			IsBusy = false;
			return AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO.FromException(ex);
		}
	}

	private async Task<
				TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.DBReturnStatus>
				RequestPersonClubAssignmentImpl(
			(TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubModel club,
			 TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Assignment assignment) x)
	{
		try
		{
			// Created before the request and awaited after it, so the 750 value brackets the
			// service call.
			AlreTor.BLL.Timing.Throttle throttle = 
				AlreTor.BLL.Timing.Throttle.Initialize(750);
			var result = await 
				 TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK.PersonAPI
						.InsertPersonClubAssignmentRequest(
								AuthorizationUtils.LocalPerson.ID, x.club.Id,
								x.assignment.Id);
			await throttle.Finalize();
			// A null response becomes a failure status, so callers always receive a non-null
			// DBReturnStatus.
			return result ?? 
				TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.DBReturnStatus
						.FromException(new
						AlreTor.BLL.DAL.Remote.Service
						.ServiceNullResponseException());
		}
		catch(Exception ex)
		{
			var error = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.DBReturnStatus
						.FromException(ex);
			// The exception's message is replaced with a fixed Danish text for the user. The
			// throttle is not awaited on this path.
			error.MessageText = "Anmodningen blev desværre ikke indsendt korrekt. Prøv igen senere.";
			return error;
		}
	}

	#endregion Methods 
	}
}
