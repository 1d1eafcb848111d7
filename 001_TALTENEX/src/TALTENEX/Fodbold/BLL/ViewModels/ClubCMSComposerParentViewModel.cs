/*
 * Builds the page header for creating or editing a club CMS news item. The isEdit flag picks the
 * title and the analytics screen name, and the news headline becomes the summary. Screen tracking
 * is manual and fires when the header is built.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class ClubCMSComposerParentViewModel : ViewModelBase
    {
        protected bool IsEdit { get; set; }

        /// <summary>
        /// A null club throws here, because its Headline is read right away.
        /// </summary>
        public ClubCMSComposerParentViewModel(ClubCMSNewsModel club, bool isEdit)
        {
            this.ViewTitle = isEdit ? "Rediger nyhed" : "Opret nyhed";
            this.ViewSummary = club.Headline;
            IsEdit = isEdit;
            AnalyticsTrackingSegment = TrackingAppSegment.CMS;
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }


        #region Programmatic Page Header Layout

        protected override void InitPageHeaderItems()
        {
            // This method has no guard on existing header items, so each call rebuilds
            // PageHeaderItems and reports the screen again.
            base.InitPageHeaderItems();

            var headerTileModels = new List<TileModel>();

            var pageHeaderConfiguration = new ControlConfiguration.PageHeaderConfiguration
            {
                Title = this.ViewTitle,
                Summary = this.ViewSummary,
                SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center
            };

            headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageHeaderConfiguration });
            headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });

            PageHeaderItems = headerTileModels;

            // In manual tracking mode, this call is what reports the screen, using the Edit or
            // Create name from AnalyticsTrackingScreenName.
            TrackAnalyticsScreen();
        }

        #endregion


        #region ANALYTICS

        public override string AnalyticsTrackingScreenName
        {
            get
            {
                return IsEdit ? "ClubCMSComposer/Edit" : "ClubCMSComposer/Create";
            }
        }

        #endregion

    }
}
