/*
 * Shows a list of checkable items supplied by a caller and hands every check or uncheck back to
 * that caller through a ViewInteraction object. A tap on an unlocked row turns on the row's
 * checkbox spinner and reports the requested state via OnSelectionChanged. The caller is then
 * expected to call UpdateList, which the constructor wires, to stop the spinner and either replace
 * Items and rebuild the tiles or show the error. Locked rows ignore taps, and screen tracking is
 * manual and fires on every resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.ViewModels.Selectable
{
    /// <summary>
    /// Caller-side description of one row; FillTiles turns it into a list tile and keeps it as the
    /// tile's payload.
    /// </summary>
    public class SelectableItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public List<string> Details { get; set; }
        public ImageReference LeftImage { get; set; }
        public float LeftImageSize { get; set; }
        /// <summary>
        /// Font sizes default to the app's list item title and subtitle styles.
        /// </summary>
        public float TitleFontSize { get; set; } = (float)StyleManager.AppFont.ListItemTitle.Size;
        public float DetailsFontSize { get; set; } = (float)StyleManager.AppFont.ListItemSubtitle.Size;
        public Shape2D LeftSideImageShape { get; set; } = Shape2D.Circle;
        public bool IsChecked { get; set; }
        public bool IsLocked { get; set; }
        public object Payload { get; set; }
    }

    public class SelectableListViewModel : ViewModelBase
    {
        #region Delegate classes

        /// <summary>
        /// Configuration passed in by the caller; the constructor overwrites UpdateList, so any
        /// value set on it beforehand is replaced.
        /// </summary>
        public class ViewInteraction : RxViewInteractionConfiguration
        {
            public List<SelectableItem> InitialItems { get; set; }
            public string NoItemsMessage { get; set; } = "Der er ingen tilgængelige elementer";

            public string AnalyticsTrackingScreenName { get; set; } = "";
            public string AnalyticsTrackingSubPath { get; set; } = "";

            /// <summary>
            /// Receives the requested new checked state (the inverse of the current one) and the
            /// tapped row.
            /// </summary>
            public Action<bool, ListItemModel> OnSelectionChanged { get; set; }
            public Action<DBReturnStatus, List<SelectableItem>, ListItemModel> UpdateList { get; set; }
            public ImageReference RightIcon { get; set; }

            public TrackingAppSegment AnalyticsTrackingAppSegment { get; set; }
        }

        #endregion


        #region Declerations

        private ViewInteraction _viewInteraction;
        public List<SelectableItem> Items { get; set; }

        #endregion


        #region Init

        public SelectableListViewModel(ViewInteraction viewInteraction)
        {
            this.ViewTitle = viewInteraction.ViewTitle;
            this.ViewSummary = viewInteraction.ViewSubtitle;
            Items = viewInteraction.InitialItems;
            _viewInteraction = viewInteraction;
            // The caller invokes this after handling OnSelectionChanged; the spinner goes off in
            // both cases, and on success the supplied list replaces Items wholesale.
            _viewInteraction.UpdateList = (result, list, listItem) =>
            {
                listItem.ActivityIndicator.Off("checkbox");
                if (result.IsSuccess)
                {
                    Items = list;
                    FillTiles();
                }
                else
                {
                    ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok, false);
                }
            };

            InitAnalytics();
        }

        #endregion


        #region Events

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // Tiles are rebuilt on the first resume and when IsDirty is set; otherwise the
            // existing list is kept.
            if (firstResume || IsDirty)
                FillTiles();

            // Tracking mode is manual (see InitAnalytics), so the screen is reported here on each
            // resume.
            TrackAnalyticsScreen();
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);
            // Relies on FillTiles having stored the SelectableItem as the row's payload.
            SelectableItem item = (SelectableItem)listItem.Payload;

            // Locked rows produce no spinner and no callback.
            if (!item.IsLocked)
            {
                // The "checkbox" key matches the right accessory name set in FillTiles.
                listItem.ActivityIndicator.On("checkbox");
                _viewInteraction.OnSelectionChanged?.Invoke(!item.IsChecked, listItem);
            }
        }

        #endregion


        #region Fill tiles

        private void FillTiles()
        {
            List<ListItemModel> items = new List<ListItemModel>();
            // A null Items list yields no rows and so leads to the no-data tile below.
            Items?.ForEach(item =>
            {
                ListItemTileConfiguration listTileConfig = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = !item.IsLocked,
                    TitleFontSize = item.TitleFontSize,
                    DetailFontSize = item.DetailsFontSize,
                    LeftSideImageShape = item.LeftSideImageShape,
                    LeftSideImage = item.LeftImage
                };

                // Size is applied only when positive and is truncated to int, e.g. 40.7 becomes
                // 40; otherwise LeftSideImageSize is left unset.
                if (item.LeftImageSize > 0)
                {
                    listTileConfig.LeftSideImageSize = (int)item.LeftImageSize;
                }

                ListItemModel listItem = new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.ListItem.ToString(),
                    TileConfiguration = listTileConfig,
                    Title = item.Title,
                    TextDetails = item.Details?.Select(x => new TextRow(x)).ToArray(),
                    ShowChevron = false,
                    Payload = item
                };

                // Sætter højre side
                ImageReference imgRef;
                // Right icon priority: a gray lock for locked rows, then the caller's RightIcon,
                // then a checked or unchecked checkbox from IsChecked.
                if (item.IsLocked)
                {
                    imgRef = new ImageReference("Lock_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.Gray.ColorInfo);
                }
                else
                {
                    if (_viewInteraction.RightIcon != null)
                    {
                        imgRef = _viewInteraction.RightIcon;
                    }
                    else
                    {
                        imgRef = item.IsChecked ? new ImageReference(StyleManager.ImageResource.CheckboxChecked, ImageReference.ReferenceType.EmbeddedResource) : new ImageReference(StyleManager.ImageResource.CheckboxUnchecked, ImageReference.ReferenceType.EmbeddedResource);
                    }
                }
                // The accessory name "checkbox" is the key that the spinner On and Off calls use.
                listItem.RightAccessories = new[] {ListItemAccessoryConfiguration.ImageAccessory("checkbox", imgRef).SetPayload(listItem)};
                listItem.ActivityIndicator.IsEnabled = true;
                items.Add(listItem);
            });

            // An empty result is replaced by one no-data entry showing NoItemsMessage.
            if (items.NullOrEmpty())
                items = ListItemModelFactory.NoDataDescription.List(_viewInteraction.NoItemsMessage);

            FlatListItems = items;
        }
        #endregion


        #region Analytics

        public override string AnalyticsTrackingScreenName
        {
            get
            {
                // A caller-supplied name with visible characters wins; otherwise the type name
                // minus a trailing "ViewModel" is used, e.g. SelectableListViewModel gives
                // SelectableList, while a type named just ViewModel keeps its full name.
                if (_viewInteraction.AnalyticsTrackingScreenName.HasVisibleCharacters())
                    return _viewInteraction.AnalyticsTrackingScreenName;

                string typeName = GetType().Name;
                string name = typeName;
                string suffix = "ViewModel";
                if (typeName.EndsWith(suffix, StringComparison.Ordinal) && typeName.Length > suffix.Length)
                {
                    name = typeName.Substring(0, typeName.Length - suffix.Length);
                }
                return name;
            }
        }

        private void InitAnalytics()
        {
            // Segment and sub path come from the caller; manual mode pairs with the explicit
            // TrackAnalyticsScreen call on resume.
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
            AnalyticsTrackingSegment = _viewInteraction.AnalyticsTrackingAppSegment;
            AnalyticsTrackingSubPath = _viewInteraction.AnalyticsTrackingSubPath;
        }

        #endregion

    }
}
