/*
 * Sandbox page that shows a floating page header above a content-view header and builds 40
 * randomly coloured list rows for either a flat list or a scroll view. The header is built on view
 * start only when the page runs in FlexibleController mode, and a second call leaves an existing
 * header untouched. InitListItems reads ContentControlType at call time, so that property must be
 * set before the rows are built.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using System.Collections.Concurrent;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SandboxTestGlobalScrollViewModel : ViewModelBase
    {
        private readonly string _pageTitle = "Global Gesture Layer";
        public ContentControl ContentControlType { get; set; }

        /// <summary>
        /// The default value of ContentControlType is Scroll, the first member, when nothing is
        /// assigned.
        /// </summary>
        public enum ContentControl { Scroll, List };

        public SandboxTestGlobalScrollViewModel()
        {
            this.ViewTitle = "Global Scroll Test";
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            // Other page modes get no header items from this class.
            if (this.PageMode == PageMode.FlexibleController)
            {
                this.InitPageHeaderItems();
            }
        }

        protected override void InitPageHeaderItems()
        {
            // Keeps the header from being rebuilt when the view starts again.
            if (this.PageHeaderItems != null) return;


            PageHeaderItems =
            [

                new TileModel
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    
                    Extras = new PageHeaderConfiguration
                    {
                        Title = this._pageTitle,
                        SummaryTextAlignment = TextAlignment.Center,
                    }
                },
                new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,                                        
                }
            ];
        }

        public void InitListItems()
        {
            var items = new List<ListItemModel>();

            for (int i = 0; i < 40; i++)
            {
                // Each row gets its own random tile colour, and its title uses that colour's
                // PreferredTextColor.
                var color = ColorInfo.Random();

                items.Add ( new ListItemModel
                {
                    CellIdentifier = TileIdentifier.ListItem.ToString(),
                    Title = $"Item {i + 1}",
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                        TileBackgroundColor = color,
                        TitleTextColor = color.PreferredTextColor
                    }
                });
            }

            // Only the collection matching the chosen control receives the rows; the other stays
            // as it was.
            if (this.ContentControlType == ContentControl.List)
            {
                this.FlatListItems = items;
            }
            else if (this.ContentControlType == ContentControl.Scroll)
            {
                this.ScrollViewListItems = items;
            }
        }
    }
}
