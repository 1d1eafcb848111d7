/*
 * Builds the become-a-referee page's header tiles once, when its view starts: a floating page
 * header with the centred referee title, followed by a grey content header tile. The constructor
 * only sets the analytics segment and sub-path.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// View model of the become-a-referee page: a page header over the referee-training web page
    /// that the page itself loads.
    /// </summary>
    public class BecomeRefereeViewModel : ViewModelBase
    {
        public BecomeRefereeViewModel()
        {
            AnalyticsTrackingSegment = TrackingAppSegment.DG;
            AnalyticsTrackingSubPath = "BecomeReferee";
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            InitPageHeadersIfNeeded();
        }

        protected override void InitPageHeaderItems()
        {
            // This guard keeps the headers built only once: a later view start reuses the existing
            // list instead of replacing it.
            if (PageHeaderItems != null)
            {
                return;
            }

            var header = new PageHeaderConfiguration
            {
                Title = TXT.Get("referee"),
                SummaryTextAlignment = TextAlignment.Center
            };

            // The list order is the display order, so the floating header comes before the content
            // header.
            PageHeaderItems = new List<TileModel>
            {
                new TileModel { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = header },
                new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo },
            };
        }
    }
}
