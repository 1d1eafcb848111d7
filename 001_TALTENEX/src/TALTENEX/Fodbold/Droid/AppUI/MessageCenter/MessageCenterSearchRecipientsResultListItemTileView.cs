/*
 * Draws one row of the recipient search results: a profile image, a title, details, accessories
 * and a thin bottom separator. InitTile adds the separator and pins it before the base tile setup
 * runs. UpdateTile unpacks a ListItemModel whose Payload is a MessageReceiverListModel, adjusts
 * the separator and image layout for that row, and hands the text and image to the base
 * UpdateTile.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using AContext = Android.Content.Context;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{
    public class MessageCenterSearchRecipientsResultListItemTileView : ListItemTileView
    {
        FDKDelimiterLine _delimiter;

        public MessageCenterSearchRecipientsResultListItemTileView(AContext context, ListItemTileConfiguration configuration) : base(context, configuration) { }

        protected override void InitTile()
        {
            // A one-pixel light gray line stretched across the full width at the bottom of the
            // row.
            _delimiter = FDKDelimiterLine.Get(Context, StyleManager.AppColor.LightGray.Color);
            ContentView.Add(_delimiter);

            ContentView.DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainFillWidth(_delimiter);
                cs.ConstrainBottom(_delimiter);
                cs.ConstrainHeight(_delimiter, 1.Px());
            });

            base.InitTile();
        }

        public override void UpdateTile(object data)
        {
            var configuration = Configuration;

            // Both casts throw InvalidCastException if data is not a ListItemModel or its Payload
            // is not a MessageReceiverListModel.
            var item = (ListItemModel)data;
            var dataItem = (MessageReceiverListModel)item.Payload;

            ContentView.DefaultConstraintSet.With(cs =>
            {
                // The separator shows at alpha 0.85 only for Top and Middle cells of a group, so
                // Bottom and any other group style get no line under them.
                cs.SetAlpha(_delimiter, configuration.CellGroupStyle == CellGroupStyle.Top || configuration.CellGroupStyle == CellGroupStyle.Middle ? 0.85f : 0);
                // Related receivers are indented, with the image at left 40 and size 30, both
                // converted by Px(). Other receivers use the configured margin and size.
                cs.ConstrainLeft(LeftSideImageView, dataItem.IsRelated ? 40.Px() : configuration.LeftSideImageLeftMargin.Px());
                cs.ConstrainSize(LeftSideImageView, dataItem.IsRelated ? 30.Px() : configuration.LeftSideImageSize);
                cs.SetDirtyIfPossible();
            });

            TitleFontSize = configuration.TitleFontSize;
            TitleTextColor = configuration.TitleTextColor.NativeColor();

            base.UpdateTile(
                item.Title,
                item.TextDetails,
                ImageReference.RemoteProfileImage(dataItem.Receiver.Person?.ImageUrl),
                false,
                null,
                item.RightAccessories);
        }
    }
}
