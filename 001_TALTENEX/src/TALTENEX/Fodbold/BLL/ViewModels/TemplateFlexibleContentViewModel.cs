/*
 * Shows the no-data placeholder list when its view starts. A second path builds a 300-row demo
 * list of clickable profile tiles.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    
    public class TemplateFlexibleContentViewModel : ViewModelBase
    {
        public TemplateFlexibleContentViewModel() // ctor
        {
            
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();   
            // The base start logic runs first, then the placeholder replaces whatever
            // FlatListItems held.
            PublishNoData();
        }
        #region Data publishing

        void PublishData()
        {
            var tileIdentifier = TileIdentifier.ListItem;
            
            // A local factory that gives every row the same tile setup. Only the title, position
            // and click handler differ from row to row.
            ListItemModel Item(string title, IndexPath indexPath,Action clickAction)
            {
                 
                var item = new ListItemModel
                {
                    Title = title,
                    Subtitle = "123456",
                    ClickAction = clickAction,
                    CellIdentifier = tileIdentifier.ToString(),
                    TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
                    {
                         LeftSideImage = new ImageReference("ProfileImageDummy", ImageReference.ReferenceType.EmbeddedResource),
                         ShowVisualClickEffect = true,
                         RenderLeftSideDateView = false,
                         SubtitleFontSize = 14,
                    },
                    ShowChevron = true,
                    IndexPath = indexPath
                };

                return item;
            }
            var items = new List<ListItemModel>();
            // The rows are zero-based, but the titles start at one: i = 0 gives "Item 1" at row 0,
            // and i = 299 gives "Item 300".
            for (var i = 0; i < 300; i++)
            {
                items.Add(Item($"Item {i+1}",IndexPath.FromRow(i),() =>
                {
                    // Action
                }));
            }
            // The whole list is assigned in one step, so FlatListItems is replaced rather than
            // appended to.
            FlatListItems = items;
        }
        #endregion
        
        void PublishNoData()
        {
            // This is the same placeholder list that TemplateFlexibleBottomViewModel publishes.
            FlatListItems =  ListItemModelFactory.NoDataDescription.DevelopingList();
        }
    }
}
