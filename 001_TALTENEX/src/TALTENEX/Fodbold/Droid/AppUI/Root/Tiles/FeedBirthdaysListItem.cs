/*
 * Renders a birthday entry in the feed as a fixed-height red tile. The constructor sets the
 * colours and horizontal padding, and AddedToSuperview fixes the content height. InitTile builds a
 * faded full-size background picture, a circular profile picture with a small clock badge, and a
 * centred white title. UpdateTile then fills these views from a BirthDay object. UpdateTile writes
 * to fields that InitTile creates, so InitTile must have run first.
 */
using Android.Widget;
using System;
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
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Text;
using static AlreTor.BLL.CurrentPlatform.ANLayoutConstraints;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
    public class FeedBirthdaysListItem : ListItemTileView
    {
        /// <summary>
        /// Background picture stretched over the whole content area and drawn faintly behind the
        /// other views.
        /// </summary>
        Android.Widget.ImageView image;
        TALTENEX.Fodbold.Droid.AppUI.Controls.FDK.FDKLabel title;

        /// <summary>
        /// Circular profile picture that starts with the signed-in person's name and image;
        /// UpdateTile replaces both for each birthday.
        /// </summary>
        TALTENEX.Fodbold.Droid.AppUI.Controls.FDK.FDKCircularImageView profileImage;

        public FeedBirthdaysListItem (Android.Content.Context context, ListItemTileConfiguration configuration) : base (context, configuration)
        {
            this.Configuration.TileBackgroundColor = StyleManager.AppColor.TaltenexRed.ColorInfo;
            this.UnderlyingCellBackgroundColor = StyleManager.AppColor.Transparent.Color;
            this.CellPadding = new AlreTor.BLL.Geometry.Margins(StyleManager.Dimension.TileFeedMargin, 0, StyleManager.Dimension.TileFeedMargin, 0);
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            // Fixes the content height at 160 px while the width follows the parent; the vertical
            // offsets used in InitTile (profile at 15 px, title at 50 px) are laid out within this
            // height.
            this.ContentView.SetRelativeLayoutParameters(LP.MatchParent, 160.Px());
        }

        protected override void InitTile()
        {
            base.InitTile();

            image = new Android.Widget.ImageView(this.Context);
            // ImageAlpha ranges from 0 to 255, so 50 draws the background at roughly a fifth of
            // full opacity and keeps the white text on top readable.
            image.ImageAlpha = 50;
            // FitXy stretches the picture to the view's bounds without keeping its aspect ratio.
            image.SetScaleType(ImageView.ScaleType.FitXy);
            this.ContentView.Add(image);
            image.ConstrainFilled();

            profileImage = new FDKCircularImageView(this.Context, StyleManager.Dimension.Images.ProfilesList, true, true, AuthorizationUtils.LocalPerson.FullName);
            profileImage.SetImage(AuthorizationUtils.LocalPerson.ImageUrl.ToUri());
            this.ContentView.Add(profileImage);

            // White circular badge holding the clock icon; it is positioned relative to the
            // profile picture rather than to the tile.
            var clock = new SSConstraintLayout(Context);
            clock.SetBackgroundResource(Resource.Drawable.circle_whitebg);
            ContentView.Add(clock);

            var clocker = new ImageView(Context);
            clocker.SetImageResource(Resource.Drawable.clockwhite);
            clock.Add(clocker);

            title = new FDKLabel(Context, MontserratFontWeight.SemiBold, 14);
            title.SetTextColor(StyleManager.AppColor.White.Color);
            title.Gravity = Android.Views.GravityFlags.Center;
            ContentView.Add(title);

            // Places the 25 px clock badge 35 px down and 35 px right from the profile picture's
            // top-left corner and centres the 20 by 15 px icon inside it. The title starts 50 px
            // from the top, inset 20 px on each side, and grows to fit its text.
            Activate(
                profileImage.ConstrainTop(15.Px()),
                profileImage.ConstrainLeft(25.Px()),
                profileImage.ConstrainWidth(StyleManager.Dimension.Images.ProfilesList),
                profileImage.ConstrainHeight(StyleManager.Dimension.Images.ProfilesList),

                clock.Constrain(ConstraintAnchor.Top, profileImage, ConstraintAnchor.Top, 35.Px()),
                clock.Constrain(ConstraintAnchor.Left, profileImage, ConstraintAnchor.Left, 35.Px()),
                clock.ConstrainWidth(25.Px()),
                clock.ConstrainHeight(25.Px()),
                clocker.ConstrainCenterX(),
                clocker.ConstrainCenterY(),
                clocker.ConstrainWidth(20.Px()),
                clocker.ConstrainHeight(15.Px()),

                title.ConstrainTop(50.Px()),
                title.ConstrainLeft(20.Px()),
                title.ConstrainRight(20.Px()),
                title.ConstrainWrapHeight()
            );
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // The cast throws InvalidCastException if data is not a BirthDay.
            BirthDay birthday = (BirthDay)data;

            image.SetImage(birthday.ImageUrl.ToUri());
            profileImage.InspectionTitle = birthday.Name;
            profileImage.SetImageReference(new ImageReference(birthday.ProfileImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"));

            
            // Clears the previous text runs so that each update builds the title from scratch
            // instead of appending to earlier text.
            title.ResetAll();
            
            // The signed-in user's own birthday gets a two-line congratulation in the larger body
            // size, and anyone else's birthday gets a three-line announcement in the regular body
            // size.
            if (birthday.MyBirthday)
            {
                title.AddAttributedText("Tillykke", StyleManager.AppFont.Bold(), StyleManager.AppFont.BodyLarge.Size, StyleManager.AppColor.White.Color);
                title.AddAttributedNewLine(5.Px());
                title.AddAttributedText($"med de {birthday.Age} år i dag, {birthday.Name}", StyleManager.AppFont.Regular(), StyleManager.AppFont.BodyLarge.Size, StyleManager.AppColor.White.Color);
            }
            else
            {
                title.AddAttributedText("I dag er det", StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
                title.AddAttributedNewLine(3.Px());
                // Danish possessive: a name ending in a lowercase "s" takes only an apostrophe
                // ("Jens" becomes "Jens'"), and any other name takes an "s" ("Anna" becomes
                // "Annas").
                if (birthday.Name.EndsWith("s"))
                {
                    title.AddAttributedText(birthday.Name + "'", StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
                }
                else
                {
                    title.AddAttributedText(birthday.Name + "s", StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
                }
                title.AddAttributedText(" fødselsdag", StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
                // The gap before the age line is 1 px, tighter than the 3 px gap after the first
                // line.
                title.AddAttributedNewLine(1.Px());
                title.AddAttributedText($"{birthday.Age} år", StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
            }

            // None of the runs added above appear until this call renders them.
            title.RenderAttributedText();
        }
    }
}
