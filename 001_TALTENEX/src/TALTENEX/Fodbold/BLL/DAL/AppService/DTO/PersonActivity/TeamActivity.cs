/*
 * Data holder for one team activity: club and team, activity type, start, end and optional meeting
 * time and place, an optional nested Match or StadiumRound, signup status and open flag, a contact
 * person, subscription and task counts, and a role.
 */
using AlreTor.BLL;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity
{
	public class TeamActivity
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public Guid ClubId { get; set; }
		public string ClubName { get; set; }
		public string ClubLogoUrl { get; set; }
		public int TeamId { get; set; }
		public string TeamName { get; set; }
		public int TypeId { get; set; }
		public string TypeName { get; set; }
		public bool HideSelection { get; set; }
		public bool ConfirmSelection { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
		public DateTime? MeetingTime { get; set; }
		public string MeetingPlace { get; set; }
		public string StadiumText { get; set; }
		public MatchActivity Match { get; set; }
		public StadiumRoundActivity StadiumRound { get; set; }
		public int? SignupStatusId { get; set; }
		public string SignupStatusName { get; set; }
		public bool? IsConfirmed { get; set; }
		public bool IsOpenForSignUp { get; set; }
		public string PersonImageUrl { get; set; }
		public decimal? PersonContactId { get; set; }
		public string PersonContactName { get; set; }
		public int Subscribed { get; set; }
		public string SubscribedText { get; set; }
		public int Tasks { get; set; }
		public int RoleId { get; set; }
		/// <summary>
		/// Role is not stored but computed from RoleId on each read: a RoleId of zero or below
		/// gives NotSet without calling ToEnum, so RoleId 0 yields NotSet, while RoleId 3 is handed
		/// to ToEnum.
		/// </summary>
		public HOTeamDTO.TeamRole Role
		{
			get
			{
				HOTeamDTO.TeamRole role = HOTeamDTO.TeamRole.NotSet;
				if(RoleId > 0)
				{
					role = RoleId.ToEnum<HOTeamDTO.TeamRole>();
				}
				return role;
			}
		}

		public string TeamAssignmentName { get; set; }
	}
}
