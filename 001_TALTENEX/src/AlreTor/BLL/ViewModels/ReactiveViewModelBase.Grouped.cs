using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Utilities;

namespace AlreTor.BLL.ViewModels
{
    /// <summary>
    /// Subclasses bind to GroupedItems or GroupedSectionedDataItems, and the headers in
    /// GroupHeaders line up with them by group index.
    /// </summary>
    public class ReactiveViewModelBase<TGroupable> : ReactiveViewModelBase where TGroupable : BaseGroupableDTO
    {
        protected List<List<TGroupable>> groupedItems;
        public List<List<TGroupable>> GroupedItems { get => groupedItems; set => this.RaiseAndSetIfChanged(ref groupedItems, value); }

        protected List<List<SectionedDataItem<TGroupable>>> groupedSectionedDataItems;
        public List<List<SectionedDataItem<TGroupable>>> GroupedSectionedDataItems { get => groupedSectionedDataItems; set => this.RaiseAndSetIfChanged(ref groupedSectionedDataItems, value); }

        private List<string> groupHeaders;
        public List<string> GroupHeaders { get => groupHeaders; set => this.RaiseAndSetIfChanged(ref groupHeaders, value); }

        #region GroupItems
        /// <summary>
        /// Using the TGroupable.GroupDateTime property, divide the rawList items into groups by month and year.
        /// </summary>
        /// <param name="rawList">A list of items where TGroupable.GroupDateTime has been set.</param>
        protected bool GroupItems(IList<TGroupable> rawList)
        {
            try
            {
                var listOfLists = new List<List<TGroupable>>();
                // The field is written here, not the GroupHeaders property, so no change notice
                // goes out for the headers. The headers are rebuilt before GroupedItems is set, so
                // anyone reacting to that notice reads headers that already match.
                groupHeaders = new List<string>();
                // "0" can never equal a formatted DateTime, so the first dated item always opens a
                // group.
                var oldDate = "0";
                // Iterate each item
                for (int i = 0; i < rawList.Count; i++)
                {
                    var item = rawList[i];
                    // Items without a date are left out of every group and keep their flags.
                    if (item.GroupDateTime.HasValue)
                    {
                        var currentDate = "";
                        // Every date is cut to the 1st of its month, so 2 Mar 2024 and 28 Mar 2024
                        // get the same key, while Mar 2025 gets a different one.
                        currentDate = new DateTime(item.GroupDateTime.Value.Year, item.GroupDateTime.Value.Month, 1).ToString();
                        if (currentDate != oldDate)
                        {
                            // new month / new group
                            listOfLists.Add(new List<TGroupable>());
                            oldDate = currentDate;
                            groupHeaders.Add(item.GroupDateTime.Value.MonthNameFullYearDateString());
                        }
                        
                        var groupIndex = listOfLists.Count - 1;
                        var groupItems = listOfLists[groupIndex];
                        // special case for last TGroupable in a group
                        if (i > 0 && groupItems.Count == 0)
                        {
                            rawList[i - 1].IsLastInGroup = true;
                        }
                        groupItems.Add(item);
                        item.GroupIndex = groupIndex;
                        // This is true only for the item that opens the group.
                        item.IsFirstInGroup = groupItems.Count == 1;
                    }
                }
                // No next group opens after the final one, so its last item is marked here.
                if (listOfLists.Count > 0) listOfLists[^1][^1].IsLastInGroup = true;
                // The setter raises the change notice once, after every group and flag is in
                // place.
                GroupedItems = listOfLists;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Divide the rawList items into groups using a specific property.
        /// </summary>
        /// <param name="rawList">A list of items to group.</param>
        /// <param name="propertyName">The property name to divide the TGroupable items by</param>
        protected bool GroupItemsBy(IList<TGroupable> rawList, string propertyName)
        {
            try
            {
                var listOfLists = new List<List<TGroupable>>();
                groupHeaders = new List<string>();
                // An empty start value is enough, because blank values are skipped below and can
                // never match it.
                var oldGroupValue = "";

                // Iterate each item
                for (int i = 0; i < rawList.Count; i++)
                {
                    var item = rawList[i];
                    // The named property is read as a string, and its value both starts each group
                    // and becomes that group's header.
                    var currentGroupValue = item.GetPropertyValue<string>(propertyName);

                    // Items whose value is null, empty or only whitespace are left out of every
                    // group.
                    if (!currentGroupValue.IsNullEmptyOrWhiteSpace())
                    {
                        // Grouping is by consecutive equal values, so rawList must already be
                        // sorted by this property.
                        if (currentGroupValue != oldGroupValue)
                        {
                            // new group
                            listOfLists.Add(new List<TGroupable>());
                            oldGroupValue = currentGroupValue;
                            groupHeaders.Add(oldGroupValue);
                        }

                        var groupIndex = listOfLists.Count - 1;
                        var groupItems = listOfLists[groupIndex];
                        // special case for last TGroupable in a group
                        if (i > 0 && groupItems.Count == 0)
                        {
                            rawList[i - 1].IsLastInGroup = true;
                        }
                        groupItems.Add(item);
                        item.GroupIndex = groupIndex;
                        item.IsFirstInGroup = groupItems.Count == 1;
                    }
                }
                // No next group opens after the final one, so its last item is marked here.
                if (listOfLists.Count > 0) listOfLists[^1][^1].IsLastInGroup = true;
                GroupedItems = listOfLists;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Using the TGroupable.GroupDateTime property, divide the rawList items into groups by month and year.
        /// </summary>
        /// <param name="rawList">A list of items where TGroupable.GroupDateTime has been set.</param>
        protected bool GroupSectionedDataItems(IList<TGroupable> rawList)
        {
            try
            {
                var listOfLists = new List<List<SectionedDataItem<TGroupable>>>();
                groupHeaders = new List<string>();
                var oldDate = "0";
                // Iterate each item
                for (int i = 0; i < rawList.Count; i++)
                {
                    var item = rawList[i];
                    if (item.GroupDateTime.HasValue)
                    {
                        var currentDate = "";
                        currentDate = new DateTime(item.GroupDateTime.Value.Year, item.GroupDateTime.Value.Month, 1).ToString();
                        if (currentDate != oldDate)
                        {
                            // new month / new group
                            listOfLists.Add(new List<SectionedDataItem<TGroupable>>());
                            oldDate = currentDate;
                            // Month runs from 1 to 12, so subtracting 1 turns it into an index
                            // from 0 to 11 into DanishMonthNames. The header is that month name, a
                            // space and the four-digit year.
                            groupHeaders.Add($"{DateUtils.DanishMonthNames[item.GroupDateTime.Value.Month - 1]} {item.GroupDateTime.Value.ToString("yyyy")}");
                        }

                        var groupIndex = listOfLists.Count - 1;
                        var groupItems = listOfLists[groupIndex];
                        // special case for last TGroupable in a group
                        if (i > 0 && groupItems.Count == 0)
                        {
                            rawList[i - 1].IsLastInGroup = true;
                        }

                        var sectionedDataItem = new SectionedDataItem<TGroupable>(item);
                        groupItems.Add(sectionedDataItem);
                        var isFirstTGroupableInGroup = groupItems.Count == 1;
                        sectionedDataItem.Section.IsFirstItem = isFirstTGroupableInGroup;
                        // The header was added when this group opened, so Last() always gives this
                        // group's header.
                        sectionedDataItem.Section.Title = groupHeaders.Last();
                        // The wrapper's section and the item itself get the same index and
                        // first-in-group flag.
                        sectionedDataItem.Section.Index = groupIndex;
                        item.GroupIndex = groupIndex;
                        item.IsFirstInGroup = isFirstTGroupableInGroup;
                    }
                }
                // No next group opens after the final one, so its last item is marked here.
                if (listOfLists.Count > 0) listOfLists[^1][^1].Item.IsLastInGroup = true;
                // GroupedItems is not touched here, only the sectioned list is replaced.
                GroupedSectionedDataItems = listOfLists;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Divide the rawList items into groups using a specific property.
        /// </summary>
        /// <param name="rawList">A list of items to group.</param>
        /// <param name="propertyName">The property name to divide the TGroupable items by</param>
        protected bool GroupSectionedDataItemsBy(IList<TGroupable> rawList, string propertyName)
        {
            try
            {
                var listOfLists = new List<List<SectionedDataItem<TGroupable>>>();
                groupHeaders = new List<string>();
                var oldGroupValue = "";

                // Iterate each item
                for (int i = 0; i < rawList.Count; i++)
                {
                    var item = rawList[i];
                    var currentGroupValue = item.GetPropertyValue<string>(propertyName);

                    if (!currentGroupValue.IsNullEmptyOrWhiteSpace())
                    {
                        if (currentGroupValue != oldGroupValue)
                        {
                            // new group
                            listOfLists.Add(new List<SectionedDataItem<TGroupable>>());
                            oldGroupValue = currentGroupValue;
                            groupHeaders.Add(oldGroupValue);
                        }

                        var groupIndex = listOfLists.Count - 1;
                        var groupItems = listOfLists[groupIndex];
                        // special case for last TGroupable in a group
                        if (i > 0 && groupItems.Count == 0)
                        {
                            rawList[i - 1].IsLastInGroup = true;
                        }
                        var sectionedDataItem = new SectionedDataItem<TGroupable>(item);
                        groupItems.Add(sectionedDataItem);
                        var isFirstTGroupableInGroup = groupItems.Count == 1;
                        sectionedDataItem.Section.IsFirstItem = isFirstTGroupableInGroup;
                        // The header of the current group is always the last one added.
                        sectionedDataItem.Section.Title = groupHeaders.Last();
                        sectionedDataItem.Section.Index = groupIndex;
                        item.GroupIndex = groupIndex;
                        item.IsFirstInGroup = isFirstTGroupableInGroup;
                    }
                }
                // No next group opens after the final one, so its last item is marked here.
                if (listOfLists.Count > 0) listOfLists[^1][^1].Item.IsLastInGroup = true;
                GroupedSectionedDataItems = listOfLists;
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// An index out of range returns an empty string instead of throwing, so a list screen can
        /// ask for any section safely.
        /// </summary>
        public string GroupHeaderAt(int index)
        {
            try
            {
                return groupHeaders[index];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
