/*
 * Sandbox view model that fills a flat list with 300 identical dummy list items and offers a
 * filter panel whose controls only pop up alert dialogs. The list is built when the view starts,
 * after the base start handling has run.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels.Sandbox.ContentTopFormListItemTest
{
    // TEST ********************************************************************

    public class CtafTestFlexibleContentViewModel : ViewModelBase
    {
        #region Declarations

        #endregion


        #region Initializations

        public CtafTestFlexibleContentViewModel()
        {
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            InitListItems();
        }
        #endregion


        #region List items

        private void InitListItems()
        {
            // One tile identifier feeds both the cell identifier string and the tile
            // configuration, so the two always agree.
            TileIdentifier tileIdentifier = TileIdentifier.ListItem;
            List<ListItemModel> items = new List<ListItemModel>();

            // Local factory capturing tileIdentifier; only the title, index path and click action
            // vary per item.
            ListItemModel item( string title, IndexPath indexPath, System.Action clickAction ) => new ListItemModel()
            {
                Title = title,
                Subtitle = "123456",
                ClickAction = clickAction,
                CellIdentifier = tileIdentifier.ToString(),
                TileConfiguration = new ListItemTileConfiguration( tileIdentifier )
                {
                    LeftSideImage = new ImageReference( "ProfileImageDummy", ImageReference.ReferenceType.EmbeddedResource ),
                    ShowVisualClickEffect = true,
                    RenderLeftSideDateView = false,
                    SubtitleFontSize = 14
                },
                ShowChevron = true,
                IndexPath = indexPath
            };

            // Builds rows 0 to 299 titled "Item 1" to "Item 300"; each click action does nothing.
            for ( int i = 0; i < 300; i++ )
            {
                items.Add(item("Item " + (i + 1), IndexPath.FromRow(i), delegate {  }));
            }

            FlatListItems = items;
        }

        private void PublishNoData()
        {
            // Replaces the list with the factory's placeholder entry instead of real items.
            FlatListItems = ListItemModelFactory.NoDataDescription.DevelopingList();
        }

        #endregion


        #region Filtering view

        public FormListItemTileConfiguration GetListFilterControlConfiguration()
        {
            // A dropdown plus a reset/apply button group; each callback just shows an alert with a
            // fixed text.
            var controls = new List<IControlConfiguration>()
            {
                CreateDropdownButtonConfiguration( "requestStatus", TXT.Get( "status" ), TXT.NotChosen, () => { ShowAlertDialog("Pick"); } ),
                CreateButtonGroup( () => ShowAlertDialog("Reset"), () => ShowAlertDialog("Submit"), "Nulstil", "Anvend" )
            };

            return CreateListFilterControlConfiguration( controls.ToArray() );
        }

        #endregion
    }
}
