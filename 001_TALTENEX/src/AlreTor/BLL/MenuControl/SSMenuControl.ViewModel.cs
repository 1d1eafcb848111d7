/*
 * View model for a menu control, covering tab bar, segmented, floating and grid styles, with its
 * items and appearance. Any change to the item collection renumbers every item's IndexPath by
 * position. It then pulses ItemModelsChanged to true and back to null, so observers see a fresh
 * change each time. LockUpdates holds that pulse back until UnlockUpdates, which fires it once if
 * anything changed in between. The constructor reads the tab bar selection marker from app
 * resources to choose the indicator's shape and size.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.ViewModels;
using ReactiveUI;

namespace AlreTor.BLL.MenuControl
{
    public class SSMenuControlViewModel : ReactiveViewModelBase
    {
        private ObservableCollection<SSMenuControlItemModel> itemModels = new ObservableCollection<SSMenuControlItemModel>();
        public ObservableCollection<SSMenuControlItemModel> ItemModels
        {
            get => itemModels;
            set
            {
                // Unhooks the old collection before swapping and hooks the new one, so only the
                // current collection reports changes; the swap itself neither renumbers nor
                // pulses.
                if (itemModels != null) itemModels.CollectionChanged -= ItemModels_CollectionChanged;
                this.RaiseAndSetIfChanged(ref itemModels, value);
                if (itemModels != null) itemModels.CollectionChanged += ItemModels_CollectionChanged;
            }
        }

        /// <summary>
        /// True signals a change and null is the resting value, so each change produces a true that
        /// differs from the stored value and raises a notification.
        /// </summary>
        private bool? itemModelsChanged;
        public bool? ItemModelsChanged
        {
            get => itemModelsChanged;
            set => this.RaiseAndSetIfChanged(ref itemModelsChanged, value);
        }

        private int selectedIndex;
        public int SelectedIndex
        {
            get => selectedIndex;
            set => this.RaiseAndSetIfChanged(ref selectedIndex, value);
        }

        /// <summary>
        /// Throws when SelectedIndex is outside the collection, for example index 0 on an empty
        /// list.
        /// </summary>
        public SSMenuControlItemModel SelectedItem => itemModels[selectedIndex];

        private bool _isTabBar;
        public bool IsTabBar
        {
            get => _isTabBar;
            set
            {
                _isTabBar = value;
                // Turning the tab bar on forces top alignment; turning it off leaves the alignment
                // as it is.
                if (_isTabBar)
                {
                    ItemVerticalAlignment = Alignment.Top;
                }
            }
        }

        public bool IsSegmentedControl { get; set; }
        public bool IsFloatingMenu { get; set; }
        public bool IsGridMenu { get; set; }

        public SSMenuControlItemsDistributionMode ItemsDistributionMode { get; set; }

        public SSMenuControlTouchReactMode TouchReactMode { get; set; }
        public Drawing.ColorInfo BarBackgroundColor { get; set; }
        public Drawing.ColorInfo BarBorderColor { get; set; }
        public float BarBorderWidth { get; set; }
        public Drawing.ColorInfo ItemBackgroundColor { get; set; } = Drawing.ColorInfo.White;
        public Drawing.ColorInfo ItemSelectedBackgroundColor { get; set; }
        public Shape2D ItemShape { get; set; } = Shape2D.Rect;
        public Alignment ItemVerticalAlignment { get; set; } = Alignment.VCenter;
        public Drawing.ColorInfo SelectionIndicatorColor { get; set; } = Drawing.ColorInfo.White;
        public float SelectionIndicatorAlpha { get; set; } = 1;
        public Shape2D SelectionIndicatorShape { get; set; } = Shape2D.Circle;
        public Drawing.ColorInfo SelectedSegmentTitleTextColor { get; set; } = Drawing.ColorInfo.White;
        public Drawing.ColorInfo SelectedSegmentColor { get; set; }
        public float SegmentedControlPadding { get; set; } = 4;
        public int MaxRowItems { get; set; } = -1;
        public float SelectionIndicatorDisabledAlpha { get; set; } = 0.5f;
        public int SelectionIndicatorSize { get; set; } = 5.Px();
        public bool SelectionIndicatorRounded { get; set; }



        public SSMenuControlViewModel()
        {
            // The handler is attached to the collection built here; the ItemModels setter moves it
            // to any collection assigned later.
            itemModels.CollectionChanged += ItemModels_CollectionChanged;
            // A Stroke marker gives a rectangular indicator sized to the configured stroke
            // thickness; any other marker gives a circle of the default size.
            SelectionIndicatorShape = SSLib.AppResources.GetSSMenuControlTabBarItemSelectionMarker() == SSMenuControlTabBarItemSelectionMarker.Stroke ? Shape2D.Rect : Shape2D.Circle;
            if (SelectionIndicatorShape == Shape2D.Rect)
            {
                SelectionIndicatorSize = SSLib.AppResources.GetSSMenuControlTabBarItemSelectionStrokeThickness();
            }
        }


        private void ItemModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var index = 0;
            itemModels.ForEach(x =>
            {
                // Items keep their section but get rows 0, 1, 2 and so on in collection order, and
                // an item without a path gets a row-only one; inserting one item in front of three
                // gives it row 0 and shifts the others to rows 1 to 3.
                x.IndexPath = x.IndexPath == null ? DataSet.IndexPath.FromRow(index++) : DataSet.IndexPath.FromRowSection(index++, x.IndexPath.Section);
            });
            if (!_updatesLocked)
            {
                // Setting true and then null fires two notifications; observers act on the true
                // value, and returning to null lets the next change fire again.
                ItemModelsChanged = true;
                ItemModelsChanged = null;
                _updatesLockedPending = false;
            }
            else
            {
                // Renumbering still happens while locked; only the notification waits.
                _updatesLockedPending = true;
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();

            // Detaches from the collection currently watched.
            itemModels.CollectionChanged -= ItemModels_CollectionChanged;
        }

        private bool _updatesLocked;
        private bool _updatesLockedPending;

        public void LockUpdates()
        {
            _updatesLocked = true;
            // Locking clears any earlier pending mark, so only changes made during this lock
            // count.
            _updatesLockedPending = false;
        }

        public void UnlockUpdates()
        {
            _updatesLocked = false;

            // However many changes arrived while locked, the observers get a single pulse here.
            if (_updatesLockedPending)
            {
                ItemModelsChanged = true;
                ItemModelsChanged = null;
            }

            _updatesLockedPending = false;
        }
    }
}
