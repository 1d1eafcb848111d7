/*
 * Holds a title and URL set by the caller and builds the header for a web detail page: a floating
 * page header with the upper-cased title above a gray content header.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Media;
using ReactiveUI;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class FlexibleWebPageViewModel : ViewModelBase
    {
        public string Title;
        public string ReferenceUrl;

        #region Flexible page content initializer - fixed content - slimheader for detail pages
        protected override void InitPageHeaderItems()
        {
            // Title must be set before this runs, since ToUpper is called on it; the header is
            // built only once.
            if (PageHeaderItems != null) return;

            var pageHeaderItems = new List<TileModel>();

            var pageHeaderConfiguration = new PageHeaderConfiguration
            {
                Title = Title.ToUpper()
            };

            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageHeaderConfiguration });
            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });

            PageHeaderItems = pageHeaderItems;
        }
        #endregion
    }
}
