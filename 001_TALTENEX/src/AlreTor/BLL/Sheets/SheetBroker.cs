using System;
using System.Linq;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL.Model;

namespace AlreTor.BLL.Sheets
{
    /// <summary>
    /// What a picker sheet shows and what has been picked in it: the rows, the caption, the row
    /// focused first and the picked items, reported through SheetDismissed when the sheet closes.
    /// </summary>
    public class SheetBroker
    {
        public RecyclerViewHolderModel[] SourceItems { get; set; } = new RecyclerViewHolderModel[0];

        public PickerSheetListItemModel[] SelectedItems { get; set; } = new PickerSheetListItemModel[0];

        public SheetCaptionInfo CaptionInfo { get; set; }

        public int InitiallyFocusedIndex { get; set; } = -1;

        public bool AllowsMultipleSelection { get; set; }

        public Action<PickerSheetListItemModel[]> SheetDismissed { get; set; }

        /// <summary>
        /// Set by the sheet once shown; closes it.
        /// </summary>
        public Action DismissSheet { get; set; }

        /// <summary>
        /// A picked item: with multiple selection it toggles in or out of the selection, else it
        /// becomes the only selected item.
        /// </summary>
        public void UpdateSelection(PickerSheetListItemModel item)
        {
            if (item == null) return;
            var selected = (SelectedItems ?? new PickerSheetListItemModel[0]).ToList();
            if (AllowsMultipleSelection)
            {
                item.ShowSelected = !item.ShowSelected;
                selected.Remove(item);
                if (item.ShowSelected) selected.Add(item);
            }
            else
            {
                selected.ForEach(x => x.ShowSelected = false);
                selected.Clear();
                item.ShowSelected = true;
                selected.Add(item);
            }
            SelectedItems = selected.ToArray();
        }
    }
}
