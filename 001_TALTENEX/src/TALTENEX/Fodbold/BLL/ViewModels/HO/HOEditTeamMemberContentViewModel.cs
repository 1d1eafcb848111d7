/*
 * Backs a dialog for editing one team member: changing the shirt number or removing the member
 * from the team. Both actions run as reactive commands that call the team-member service with the
 * team's id, the club GUID and the member identifiers, toggle IsBusy around the call, and show an
 * error alert on failure. On success they call Close, which tells listeners the member list is
 * dirty and signals the view to close.
 */
using System;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using static AlreTor.BLL.RxUI.RxInteraction.Command;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using AlreTor.BLL.RxUI;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
	public class HOEditTeamMemberContentViewModel: HOViewModelBase
	{
		[Reactive] public HOTeamDTO HOTeam { get; private set; }
		[Reactive] public TeamMemberModel TeamMember { get; private set; }
		
		[Reactive] public bool? CloseDialogRequest { get; private set; }


		/// <summary>
		/// Executed with the new number, which is handed to the service unchanged, including null;
		/// it yields the service status, or null if the call threw.
		/// </summary>
		public ReactiveCommand<int?, DBReturnStatus> UpdateTeamMemberShirtNumber => ReactiveCommand.CreateFromTask<int?, DBReturnStatus>(UpdateTeamMemberShirtNumberImpl);
		/// <summary>
		/// The bool says whether the member is also removed from activities; HandleDelete supplies
		/// it from the confirmation dialog's choice.
		/// </summary>
		public ReactiveCommand<bool, DBReturnStatus> DeleteTeamMember => ReactiveCommand.CreateFromTask<bool, DBReturnStatus>(DeleteTeamMemberImpl);
		
		
		public HOEditTeamMemberContentViewModel(HOTeamDTO hoTeam, TeamMemberModel teamMember)
		{
			this.HOTeam = hoTeam;
			this.TeamMember = teamMember;

			this.AnalyticsTrackingSegment = TrackingAppSegment.KK;
		}

		async Task<DBReturnStatus> UpdateTeamMemberShirtNumberImpl(int? number)
		{
			try
			{
				this.IsBusy = true;
				
				var r = await ServiceAPI.TeamMember.UpdateTeamMemberShirtNumber(this.HOTeam.Id, this.HOTeam.ClubGUID, this.TeamMember.Person.Id, number);
					
				// Busy is cleared on every path: here after the await, and in the catch if the
				// call throws.
				this.IsBusy = false;

				// A null reply gets the generic error text and becomes a status via
				// FromNullResponse, unlike a thrown exception, which makes the command yield null.
				if (r == null)
				{
					this.ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
					return DBReturnStatus.FromNullResponse();
				}
				if (!r.IsSuccess)
				{
					this.ShowAlertDialog(r.MessageText, TXT.Error, TXT.Close);
				}
				else
				{
					// Only a successful update closes the dialog; a failure keeps it open and
					// shows the server's own message.
					this.Close();
				}

				return r;
			}
			catch
			{
				this.IsBusy = false;
				this.ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
				return null;
			}
		}

		async Task<DBReturnStatus> DeleteTeamMemberImpl(bool removeFromActivities)
		{
			try
			{
				this.IsBusy = true;
				
				var r = await ServiceAPI.TeamMember.DeleteTeamMember(this.HOTeam.Id, this.HOTeam.ClubGUID, this.TeamMember.MemberId, this.TeamMember.Person.Id, removeFromActivities);
					
				this.IsBusy = false;

				// Same result handling as the shirt-number update: a null reply, a failure
				// message, or close on success.
				if (r == null)
				{
					this.ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
					return DBReturnStatus.FromNullResponse();
				}
				if (!r.IsSuccess)
				{
					this.ShowAlertDialog(r.MessageText, TXT.Error, TXT.Close);
				}
				else
				{
					this.Close();
				}

				return r;
			}
			catch
			{
				this.IsBusy = false;
				this.ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
				return null;
			}
		}

		/// <summary>
		/// Broadcasts true under the list-dirty key so the member list can reload, then pulses
		/// CloseDialogRequest.
		/// </summary>
		public void Close()
		{
			this.RxMessageBus.SendMessage(true, "HOEditTeamMemberListIsDirty");
			
			this.CloseDialogRequest = true;
			// Resetting to null right after true lets the next Close change the property again, so
			// each close raises a fresh change notification.
			this.CloseDialogRequest = null;
		}

		/// <summary>
		/// The method is async void, so the view fires it and does not wait. The first custom
		/// option deletes with false (team only), the second with true (team and activities).
		/// Cancel or any other result does nothing.
		/// </summary>
		public async void HandleDelete()
		{
			var result = await AwaitConfirmationDialog("Hvis du ønsker at fjerne spilleren fra holdet og alle fremtidige aktiviteter og opgaver, så skal du vælge muligheden \"Fjern fra hold og aktiviteter\".",
				"Fjern spilleren fra holdet", Custom1Option("Fjern fra holdet"), Custom2Option("Fjern fra hold og aktiviteter"), CancelOption());
			
			if (result == RecoveryOption.Custom1)
			{
				await this.DeleteTeamMember.Execute(false);
			}
			else if (result == RecoveryOption.Custom2)
			{
				await this.DeleteTeamMember.Execute(true);
			}
		}
	}
}
