/*
 * Android tile that draws a stadium list row from a StadiumListItemTileConfiguration, with the
 * configured action buttons anchored below the label. Each UpdateTile stores the new stadium on
 * the configuration and resets the phone button's enabled state for that stadium. It then
 * refreshes the buttons with the row's index path before the base tile updates the text and
 * images.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.ViewModels;
using System.Reactive.Linq;
using AlreTor.BLL.Maps;

namespace TALTENEX.Fodbold.Droid.AppUI.Stadium
{
    public class StadiumListItemTileView : ListItemTileView
    {

        public StadiumListItemTileView(Context context,
            StadiumListItemTileConfiguration configuration) : 
            base(context, configuration)
        {
        }

        #region Methods

        protected override void InitTile()
        {
            base.InitTile();

            // Action buttons
            var conf = (StadiumListItemTileConfiguration)Configuration;
            // No button row is created when the configuration has no group.
            if (conf.ActionButtonGroup != null)
            {
                InitBottomAnchoredButtonGroup(conf.ActionButtonGroup, Label);
            }
        }

        public override void UpdateTile(string title, TextRow[] detailTextRows, ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] accessories, IndexPath indexPath)
        {
            var config = (StadiumListItemTileConfiguration)Configuration;
            // data must be a Stadium, or this cast throws.
            var stadium = (TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Stadium)data;

            config.StadiumModel = stadium;

            // Only the button with identifier "phone" changes. It is enabled exactly when the
            // stadium now shown has a phone number, replacing the state set when the configuration
            // was created.
            config.ActionButtonGroup?.ButtonConfigurations?
                .ForEach(x =>
                         {
                             if (x.Identifier == "phone") 
                             {
                                 x.SetEnabled(stadium.HasPhoneNumber());
                             }

                         });

            // Update action buttons
            BottomAnchoredButtonGroup?.Update(indexPath);

            base.UpdateTile(title, detailTextRows, leftSideImage, rightSideChevron, data, accessories, indexPath);
        }


        #endregion

    }
}
