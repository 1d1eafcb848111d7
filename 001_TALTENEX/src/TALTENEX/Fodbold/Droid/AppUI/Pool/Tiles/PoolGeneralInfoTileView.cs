/*
 * Tile that shows which union administers a row. It writes a fixed heading, then the union's name
 * and postal lines, into the attributed label and renders it in one step.
 */
using System;
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.Tiles
{
    public class PoolGeneralInfoTileView : ListItemTileView
    {
        FDKLabel _infoLabel = null;
        ImageView _unionLogoImageView = null;
        ButtonGroupView _contactButtons;

        public PoolGeneralInfoTileView(Context context, ListItemTileConfiguration config) : base(context, config)
        {
            // Tapping the tile gives no touch-down visual effect.
            TouchDownVisualEffect = AlreTor.BLL.TouchVisualEffect.None;
        }

        protected override void InitTile()
        {
            base.InitTile();
        }

        public override void UpdateTile(object data)
        {
            // The data must be a Tuple of PoolInfoDTO and UnionModel; anything else throws
            // InvalidCastException on this cast.
            var dataSet = (Tuple<PoolInfoDTO, UnionModel>)data;
            var poolInfo = dataSet.Item1;
            var union = dataSet.Item2;

            // The label is reset before each update, and the text is then built in order: heading,
            // two line breaks, name, address, optional local city, zip and city.
            Label.ResetAll();
            Label.AddAttributedText("Denne række administreres af:", StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, StyleManager.AppColor.FootballBlack.Color);

            Label.AddAttributedNewLines(2);
            Label.AddAttributedText(union.Name, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, StyleManager.AppColor.FootballBlack.Color);

            Label.AddAttributedNewLine();
            Label.AddAttributedText(union.Address, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);

            // The local city line is added only when it has visible characters. Zip and city
            // always share one line, joined by a space.
            if (union.LocalCity.HasVisibleCharacters())
            {
                Label.AddAttributedNewLine();
                Label.AddAttributedText(union.LocalCity, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
            }

            Label.AddAttributedNewLine();
            Label.AddAttributedText(union.Zip + " " + union.City, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);

            // All parts are appended first and then rendered once.
            Label.RenderAttributedText();
        }
    }
}
