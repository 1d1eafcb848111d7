/*
 * Flat data holder for a club activity: club identity and logo, start and optional end date,
 * description and location, whether the person has signed up, a contact person with image, and
 * optional signup opening and deadline dates.
 */
using AlreTor.BLL;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity
{
	public class ClubActivity
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public Guid ClubId { get; set; }
		public string ClubName { get; set; }
		public string ClubLogoUrl { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime? EndDate { get; set; }
		public string Description { get; set; }
		public string Location { get; set; }
		public bool HasSignedUp { get; set; }
		public decimal? PersonContactId { get; set; }
		public string PersonContactName { get; set; }
		public string PersonContactProfileImageUrl { get; set; }
		public DateTime? OpenForSignupDate { get; set; }
		public DateTime? SubscriptionDeadline { get; set; }
	}
}
