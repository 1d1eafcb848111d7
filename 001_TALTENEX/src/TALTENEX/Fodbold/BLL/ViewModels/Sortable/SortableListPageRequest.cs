/*
 * Builds the request for the page registered as "SortableListPage", carrying the items to show, a
 * callback that takes a list of items, and analytics tracking fields whose string values default
 * to empty.
 */
using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.ViewModels.Sortable
{
    public class SortableListPageRequest: AppPageManager.PageRequest
	{
		public List<SortableItem> Sortables { get; set; }
		/// <summary>
		/// Not set by the constructor, so it stays null unless the caller assigns it.
		/// </summary>
		public Action<List<SortableItem>> OnClose { get; set; }
		public string AnalyticsTrackingScreenName { get; set; } = "";
		public TrackingAppSegment AnalyticsTrackingAppSegment { get; set; }
		public string AnalyticsTrackingSubPath { get; set; } = "";

        public SortableListPageRequest(List<SortableItem> sortables) : base("SortableListPage")
		{
			Sortables = sortables;
		}
    }
}
