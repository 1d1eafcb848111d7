/*
 * Adds grouping state to BaseDTO so list items can be shown in collapsible sections. GroupBy walks
 * a list once and splits it into runs of items that share a string property. As it goes, it writes
 * each item's group index, first and last flags and IndexPath. ToggleGroupVisibleState flips one
 * item's section state.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using AlreTor.BLL.DataSet;

namespace AlreTor.BLL.DAL.Remote.Service.DTO
{
    public class BaseGroupableDTO : BaseDTO
    {
        public bool IsFirstInGroup { get; set; }
        public bool IsLastInGroup { get; set; }
        public int GroupIndex { get; set; }
        public DateTime? GroupDateTime { get; set; }
        public string GroupName { get; set; }
        public ListSectionCollapsibleState GroupVisibleState { get; set; }
        public IndexPath IndexPath { get; set; }

        /// <summary>
        /// Any state other than Collapsed becomes Collapsed.
        /// </summary>
        public void ToggleGroupVisibleState()
        {
            GroupVisibleState = GroupVisibleState == ListSectionCollapsibleState.Collapsed ? ListSectionCollapsibleState.Expanded : ListSectionCollapsibleState.Collapsed;
        }

        /// <summary>
        /// Groups consecutive runs only: values A, A, B, A give three groups, [A, A], [B] and [A],
        /// so a list must be sorted by the property first to get one group per value. Items whose
        /// value is null, empty or white space are skipped and keep their old group fields. Any
        /// exception returns null, but items already visited keep the fields written so far.
        /// </summary>
        public static List<List<TGroupable>> GroupBy<TGroupable>(IList<TGroupable> rawList, string propertyName) where TGroupable : BaseGroupableDTO
        {
            try
            {
                List<List<TGroupable>> result = new List<List<TGroupable>>();
                List<string> names = new List<string>();
                string currentGroup = "";
                TGroupable previous = null;

                // Example with values A, blank, A, B: item 0 opens group 0 at IndexPath(0, 0) and
                // item 1 is skipped. Item 2 joins group 0 at IndexPath(1, 0). Item 3 opens group 1
                // at IndexPath(0, 1) and marks item 2 as last. After the loop, item 3 is marked
                // last.
                for (int i = 0; i < rawList.Count; i++)
                {
                    TGroupable item = rawList[i];
                    string groupName = item.GetPropertyValue<string>(propertyName);

                    if (groupName.IsNullEmptyOrWhiteSpace()) continue;

                    groupName = groupName + "-liste";

                    if (groupName != currentGroup)
                    {
                        result.Add(new List<TGroupable>());
                        currentGroup = groupName;
                        names.Add(currentGroup);
                    }

                    int groupIndex = result.Count - 1;
                    var eventGroup = result[groupIndex];

                    // A new, still empty group means the previous grouped item closed its group. The
                    // last item overall closes the final group after the loop.
                    if (previous != null && eventGroup.Count == 0)
                    {
                        previous.IsLastInGroup = true;
                    }

                    eventGroup.Add(item);

                    item.GroupIndex = groupIndex;
                    item.IsFirstInGroup = eventGroup.Count == 1;
                    // IndexPath section is the group index, row is the position in the group.
                    item.IndexPath = new IndexPath(eventGroup.Count - 1, groupIndex);
                    previous = item;
                }
                if (previous != null) previous.IsLastInGroup = true;

                return result;
            }
            catch
            {
                return null;
            }
        }
    }
}
