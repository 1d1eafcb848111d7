/*
 * Renders a feed "delighter" as a fixed-height green tile: a faded background picture, a rich-text
 * message, and below it either a login button row or a row with an emoji badge and a short label.
 * InitTile creates all the views and constraints and starts with the login row hidden. UpdateTile
 * fills the views from a Delighter, turning the <b> markup in its text into alternating bold and
 * regular runs. It also uses the delighter's type to choose which bottom row to show, and it
 * depends on the fields InitTile assigns.
 */
using Android.Widget;
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using Square.Picasso;
using Color = Android.Graphics.Color;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.Analytics.Core;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using Android.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using TALTENEX.Fodbold.BLL.Styling;
using Newtonsoft.Json;
using AlreTor.BLL.Text;
using static AlreTor.BLL.CurrentPlatform.ANLayoutConstraints;

using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
    public class FeedDelighterListItemTileView : ListItemTileView
    {
        Android.Widget.ImageView image;
        /// <summary>
        /// title shows the marked-up message, while botLbl and emojiLbl fill the bottom row.
        /// </summary>
        TALTENEX.Fodbold.Droid.AppUI.Controls.FDK.FDKLabel title, botLbl, emojiLbl;
        /// <summary>
        /// Both rows sit in the same area below the message, and UpdateTile always makes one of
        /// them visible and the other gone.
        /// </summary>
        SSConstraintLayout loginView, botView;
        public FeedDelighterListItemTileView(Android.Content.Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            this.Configuration.TileBackgroundColor = StyleManager.AppColor.GrassGreen.ColorInfo;
            this.UnderlyingCellBackgroundColor = StyleManager.AppColor.Transparent.Color;
            this.CellPadding = new AlreTor.BLL.Geometry.Margins(StyleManager.Dimension.TileFeedMargin, 0, StyleManager.Dimension.TileFeedMargin, 0);
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            // Content height is fixed at 175 px; the 10 px top offset, the 90 px message area, the
            // 16 px gap and the 30 px bottom row take up 146 px of it.
            this.ContentView.SetRelativeLayoutParameters(LP.MatchParent, 175.Px());
        }

        protected override void InitTile()
        {
            base.InitTile();

            image = new Android.Widget.ImageView(this.Context);
            // Alpha 50 out of 255 keeps the background picture faint behind the white text.
            image.ImageAlpha = 50;
            image.SetScaleType(ImageView.ScaleType.FitXy);
            this.ContentView.Add(image);

            // Fixed-height container for the message label, and the anchor that both bottom rows
            // are placed below.
            var lbllbs = new SSConstraintLayout(Context);
            ContentView.Add(lbllbs);

            title = new FDKLabel(Context, MontserratFontWeight.Regular, 15);
            title.Gravity = Android.Views.GravityFlags.CenterVertical;
            title.SetTextColor(StyleManager.AppColor.White.Color);
            lbllbs.Add(title);

            loginView = new SSConstraintLayout(Context);
            // Stays hidden until UpdateTile receives a not-logged-in delighter.
            loginView.Visibility = Android.Views.ViewStates.Gone;
            ContentView.Add(loginView);

            var btn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, "Log ind her", StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);
            loginView.Add(btn);

            botView = new SSConstraintLayout(Context);
            ContentView.Add(botView);

            // White circular badge that holds the emoji label.
            var clock = new SSConstraintLayout(Context);
            clock.SetBackgroundResource(Resource.Drawable.circle_whitebg);
            botView.Add(clock);

            emojiLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 15);
            clock.Add(emojiLbl);

            botLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 12);
            botLbl.SetTextColor(StyleManager.AppColor.White.Color);
            botView.Add(botLbl);

            // botView and loginView get identical top, width and height constraints, so they
            // occupy the same area 16 px below the message container. The clock badge and bottom
            // label are laid out inside botView, and the login button inside loginView.
            Activate(
                title.ConstrainFilled(new Margins(0.Px(), 20.Px(), 0.Px(), 0)),

                botView.ConstrainTopToBottom(lbllbs, 16.Px()),
                botView.ConstrainFillWidth(30.Px()),
                botView.ConstrainHeight(30.Px()),

                clock.ConstrainLeft(),

                clock.ConstrainCenterY(),
                clock.ConstrainWidth(30.Px()),
                clock.ConstrainHeight(30.Px()),
                emojiLbl.ConstrainCenterX(),
                emojiLbl.ConstrainCenterY(),
                emojiLbl.ConstrainWidth(17.Px()),
                emojiLbl.ConstrainHeight(17.Px()),

                botLbl.Constrain(ConstraintAnchor.Left, clock, ConstraintAnchor.Right, 5.Px()),
                botLbl.ConstrainCenterY(),
                botLbl.ConstrainRight(),
                botLbl.ConstrainWrapHeight(),

                image.ConstrainFilled(),

                lbllbs.ConstrainTop(10.Px()),
                lbllbs.ConstrainFillWidth(30.Px()),
                lbllbs.ConstrainHeight(90.Px()),

                loginView.ConstrainTopToBottom(lbllbs, 16.Px()),
                loginView.ConstrainFillWidth(30.Px()),
                loginView.ConstrainHeight(30.Px()),

                btn.ConstrainCenterY(),
                btn.ConstrainCenterX(),
                btn.ConstrainRight(50.Px()),
                btn.ConstrainLeft(50.Px()),
                btn.ConstrainHeight(loginView.Height)
               );

        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            var delighter = (Delighter)data;

            title.ResetAll();
            // Ordered pairs of a text segment and whether it is bold, kept as a list so that
            // repeated segments and their order are preserved.
            var dic = new List<KeyValuePair<string, bool>>();
            // If the text begins with a tag, the first segment is treated as bold; otherwise it is
            // regular.
            bool isBool = delighter.Text.FirstChar() == "<";
            // Splitting on both tags and dropping empty pieces leaves only the text between the
            // tags, so boldness is recovered by alternating from the first segment's weight. For
            // example, "Velkommen <b>Anna</b>!" splits into "Velkommen ", "Anna" and "!", which
            // become regular, bold and regular; "<b>Hej</b> der" becomes a bold "Hej" and a
            // regular " der".
            var texts = delighter.Text.Split(new[] { "<b>", "</b>" }, StringSplitOptions.RemoveEmptyEntries);
            var i = 0;
            bool firstSet = false;
            // The first segment overwrites lastTrue, so this starting value does not affect the
            // result.
            bool lastTrue = (isBool == false);

            texts.ForEach(x =>
            {
                if (isBool && firstSet == false)
                {
                    dic.Add(new KeyValuePair<string, bool>(x, true));
                    lastTrue = true;
                    firstSet = true;
                }
                else if (isBool == false && firstSet == false)
                {
                    dic.Add(new KeyValuePair<string, bool>(x, false));
                    lastTrue = false;
                    firstSet = true;
                }
                else if (firstSet)
                {
                    // After the first segment, each segment takes the opposite weight of the one
                    // before it.
                    if (lastTrue)
                    {
                        dic.Add(new KeyValuePair<string, bool>(x, false));
                        lastTrue = false;
                    }
                    else
                    {
                        dic.Add(new KeyValuePair<string, bool>(x, true));
                        lastTrue = true;
                    }
                }
                i++;
            });

            dic.ForEach(x => {
                // Every run uses white text at size 15, and only the weight differs between runs.
                title.AddAttributedText(x.Key, x.Value ? StyleManager.AppFont.Bold() : StyleManager.AppFont.Regular(), 15, StyleManager.AppColor.White.Color); });
            title.RenderAttributedText();

            // When ImageUrl is empty, SetImage is not called and the image view keeps whatever it
            // showed before.
            if (delighter.ImageUrl.HasCharacters())
                image.SetImage(delighter.ImageUrl.ToString().ToUri());

            // Not-logged-in delighters show the login button row in place of the emoji row.
            if (delighter.Type == DelighterType.NotLoggedIn)
            {
                loginView.Visibility = Android.Views.ViewStates.Visible;
                botView.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                loginView.Visibility = Android.Views.ViewStates.Gone;
                botView.Visibility = Android.Views.ViewStates.Visible;
            }

            emojiLbl.Text = new Emoji(delighter.Emojicode).ToString();
            // A null ButtonText leaves the label empty.
            botLbl.Text = delighter.ButtonText ?? "";
        }

    }
}
