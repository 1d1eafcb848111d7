/*
 * Exposes the accordion's item array together with the currently selected and long-pressed items
 * as change-notifying properties. It also carries plain style colors, two of which have palette
 * defaults.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class AccordionViewModel : ViewModelBase
    {
        private AlreTor.BLL.DataSet.DataItem[] _items;
        private AlreTor.BLL.DataSet.DataItem _selectedItem;
        public AlreTor.BLL.DataSet.DataItem[] Items
        {
            get
            {
                return this._items;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this._items, value);
            }
        }

        public AlreTor.BLL.DataSet.DataItem SelectedItem
        {
            get
            {
                return this._selectedItem;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this._selectedItem, value);
            }
        }

        /// <summary>
        /// Tracked separately from SelectedItem, so a long press and a selection can refer to
        /// different items.
        /// </summary>
        private DataItem _longPressedItem;
        public DataItem LongPressedItem
        {
            get
            {
                return this._longPressedItem;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this._longPressedItem, value);
            }
        }

        public ColorInfo CellTextColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;
        public ColorInfo CellExpandedTextColor { get; set; }
        /// <summary>
        /// The expanded colors have no default and remain null until they are set.
        /// </summary>
        public ColorInfo CellColor { get; set; } = StyleManager.AppColor.DeepRed.ColorInfo;
        public ColorInfo CellExpandedColor { get; set; }
    }
}
