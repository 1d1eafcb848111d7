/*
 * Holds bindable state for a single accordion entry: index path, title, subtitle, child items and
 * its backing model, each raising change notifications through RaiseAndSetIfChanged. The color,
 * radius, spacing and padding properties are plain auto-properties, so changing them after binding
 * notifies no one.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class AccordionItemViewModel : ViewModelBase
    {
        public AlreTor.BLL.DataSet.IndexPath IndexPath
        {
            get
            {
                return this.indexPath;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this.indexPath, value);
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this.title, value);
            }
        }

        public string Subtitle
        {
            get
            {
                return this.subtitle;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this.subtitle, value);
            }
        }
        public AlreTor.BLL.DataSet.DataItem[] ChildItems
        {
            get
            {
                return this.childItems;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this.childItems, value);
            }
        }
        public DataItem Model
        {
            get
            {
                return model;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this.model, value);
            }
        }

        /// <summary>
        /// The defaults come from the shared StyleManager palette. The expanded text color, cell
        /// color and expanded cell color stay null unless a caller sets them.
        /// </summary>
        public ColorInfo CellTextColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;
        public ColorInfo CellExpandedTextColor { get; set; }
        public ColorInfo ListBackgroundColor { get; set; } = StyleManager.AppColor.BackgroundGray.ColorInfo;
        public ColorInfo CellColor { get; set; }
        public ColorInfo CellExpandedColor { get; set; }
        public float CellCornerRadius { get; set; }
        public float CellSpacing { get; set; }
        /// <summary>
        /// Starts as MarginsF.Empty rather than the struct default.
        /// </summary>
        public MarginsF CellPadding { get; set; } = MarginsF.Empty;



        #region Data
        private AlreTor.BLL.DataSet.IndexPath indexPath;
        private string title;
        private string subtitle;
        private AlreTor.BLL.DataSet.DataItem[] childItems;
        /// <summary>
        /// Starts as a fresh DataItem, so Model is not null before it is assigned.
        /// </summary>
        private DataItem model = new DataItem();

        #endregion Data
    }
}
