/*
 * One entry in an activity feed: an untyped Activity object, its time, and a raw integer eType
 * that Type converts through ToEnum on every read.
 */
using AlreTor.BLL;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity
{
	public class ActivityList
	{
		public object Activity { get; set; }
		public System.DateTime ActivityDateTime { get; set; }
		public int eType { get; set; }
		public ActivityType Type => eType.ToEnum<ActivityType>();

		public bool ShowTeamAssignmentName { get; set; }

		public int SortingIndex { get; set; }
	}
}
