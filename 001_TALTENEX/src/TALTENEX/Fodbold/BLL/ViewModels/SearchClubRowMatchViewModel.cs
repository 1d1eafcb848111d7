/*
 * Drives a search page whose header offers five segments, club, row, live, match and stadium, and
 * tracks which segment is selected. The constructor fills _segmentFlags and then builds the header
 * tiles. Each menu item carries its SegmentFlag in Data. When an item is chosen, HandleSegment
 * stores that flag and its position in _segmentFlags. The view can bind to both SelectedSegment
 * and SelectedSegmentIndex.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.MenuControl;
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.Model;
using Enums = TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SearchClubRowMatchViewModel : ViewModelBase
    {
        #region Panel variables
        private List<SegmentFlag> _segmentFlags;
        private SegmentFlag _selectedSegment;
        private int _selectedSegmentIndex;

        /// <summary>
        /// Declared order gives Club 0 through Stadium 4. Until a segment is chosen,
        /// SelectedSegment is Club and SelectedSegmentIndex is 0, the field defaults.
        /// </summary>
        public enum SegmentFlag
        {
            Club,
            Row,
            Livematch,
            Match,
            Stadium
        }
        #endregion

        #region Panel properties
        public List<SegmentFlag> SegmentFlags
        {
            get { return _segmentFlags; }
            set { this.RaiseAndSetIfChanged(ref _segmentFlags, value); }
        }

        public SegmentFlag SelectedSegment
        {
            get { return _selectedSegment; }
            set { this.RaiseAndSetIfChanged(ref _selectedSegment, value); }
        }

        public int SelectedSegmentIndex
        {
            get { return _selectedSegmentIndex; }
            set { this.RaiseAndSetIfChanged(ref _selectedSegmentIndex, value); }
        }
        #endregion

        #region Constructor
        public SearchClubRowMatchViewModel() : base()
        {
            // Must be filled before InitPageHeaderItems runs, because that method iterates this
            // list to build the menu items. The list order sets both the button order and the
            // indexes HandleSegment reports.
            _segmentFlags = new List<SegmentFlag>()
            {
                SegmentFlag.Club,
                SegmentFlag.Row,
                SegmentFlag.Livematch,
                SegmentFlag.Match,
                SegmentFlag.Stadium
            };

            InitPageHeaderItems();
        }
        #endregion

        #region Setup methods
        protected override void InitPageHeaderItems()
        {
            // Once headers exist, later calls keep the first set and do not rebuild them.
            if (PageHeaderItems != null) { return; }
            List<TileModel> headerItems = new List<TileModel>();

            SlimPageHeaderConfiguration pageHeader = new SlimPageHeaderConfiguration() { Title = "Søg" };
            headerItems.Add(new TileModel() { CellIdentifier = Enums.TileIdentifier.SlimPageHeader.ToString(), Extras = pageHeader });

            List<SSMenuControlItemModel> itemModels = new List<SSMenuControlItemModel>();
            // Builds one item per flag, in list order, each with a Danish label. The flag is
            // stored in Data, and the callback casts Data back to SegmentFlag, so the label text
            // never decides which segment is chosen.
            _segmentFlags.ForEach(flag =>
            {
                switch (flag)
                {
                    case SegmentFlag.Club:
                        itemModels.Add(new SSMenuControlItemModel("Klub", (itemModel) => HandleSegment((SegmentFlag)itemModel.Data)) { Data = flag });
                        break;
                    case SegmentFlag.Row:
                        itemModels.Add(new SSMenuControlItemModel("Række", (itemModel) => HandleSegment((SegmentFlag)itemModel.Data)) { Data = flag });
                        break;
                    case SegmentFlag.Livematch:
                        itemModels.Add(new SSMenuControlItemModel("Live", (itemModel) => HandleSegment((SegmentFlag)itemModel.Data)) { Data = flag });
                        break;
                    case SegmentFlag.Match:
                        itemModels.Add(new SSMenuControlItemModel("Kampe", (itemModel) => HandleSegment((SegmentFlag)itemModel.Data)) { Data = flag });
                        break;
                    case SegmentFlag.Stadium:
                        itemModels.Add(new SSMenuControlItemModel("Spillested", (itemModel) => HandleSegment((SegmentFlag)itemModel.Data)) { Data = flag });
                        break;
                }
            });
            // The segmented control is nested inside the slim page header, not added as its own
            // tile. The header list ends up with two tiles: the titled page header, then a gray
            // content header.
            pageHeader.ChildControlConfigurations.Add(new SegmentedControlConfiguration(SegmentedControlStyle.Black, itemModels.ToArray()) { SideMargin = 0 });

            headerItems.Add(new TileModel() { CellIdentifier = Enums.TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
            PageHeaderItems = headerItems;
        }
        #endregion

        #region Helper methods
        private void HandleSegment(SegmentFlag segment)
        {
            this.SelectedSegment = segment;
            // Index comes from the list, not the enum value. With the default list, Match gives 3;
            // a flag missing from the list would give -1.
            this.SelectedSegmentIndex = _segmentFlags.IndexOf(segment);
        }
        #endregion
    }
}
