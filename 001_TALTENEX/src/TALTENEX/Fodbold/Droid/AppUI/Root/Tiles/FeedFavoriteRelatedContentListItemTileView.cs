/*
 * Shows one feed tile for related content: a stretched background image, a coloured overlay at 0.7
 * alpha on top of it, and an inset content area holding a three-line centred description with an
 * optional tinted icon below it. InitTile builds this stack once. UpdateTile takes the
 * RelatedContentListItemModel payload, sets the background and icon, switches a bottom constraint
 * on the description depending on whether an icon is present, and rebuilds the description text
 * from an optional upper-cased title and the content description.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Text;
using System;
using static TALTENEX.Fodbold.Droid.AppLogic.Utils.ResourceExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
    //*******************************************************************************************
    public class FeedFavoriteRelatedContentListItemTileView : ListItemTileView
    {
        ImageView _backgroundImage;
        ImageView _icon;
        FDKLabel _contentDescription;
        /// <summary>
        /// Initial background reference. The same name is also passed as the third argument of
        /// every ImageReference built in UpdateTile.
        /// </summary>
        string _backgroundImageRef = "StadiumView_TileBackground_BW";
        string _iconBundleRef;
        ListItemModel _model;

        //---------------------------------------------------------------------------------------
        public FeedFavoriteRelatedContentListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            // Reassigns Configuration from the constructor argument before its colours and flags
            // are read below.
            Configuration = configuration;
            // With this set to true, UpdateTile always takes the upper-cased model title.
            UpperCasedTitle = true;

            // The tile colour is copied from the cell colour. InitTile reads it back as the
            // overlay colour, so the overlay tints the image in that colour.
            Configuration.TileBackgroundColor = configuration.CellBackgroundColor;
            UnderlyingCellBackgroundColor = StyleManager.AppColor.Transparent.Color;
            CellPadding = new AlreTor.BLL.Geometry.Margins(StyleManager.Dimension.TileFeedMargin);

            // The tile only reacts to touches when the configuration asks for a visual click
            // effect.
            this.Clickable = Configuration.ShowVisualClickEffect;
        }
        //---------------------------------------------------------------------------------------
        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();

            ContentView.SetRelativeLayoutParameters(
                width: LP.MatchParent,
                height: 125f.Px());
        }
        //---------------------------------------------------------------------------------------
        protected override void InitTile()
        {
            base.InitTile();

            _backgroundImage = new ImageView(Context);
            // FitXy stretches the image to the full tile without keeping its aspect ratio.
            _backgroundImage.SetScaleType(ImageView.ScaleType.FitXy);
            ContentView.AddViewWithId(_backgroundImage);

            // The overlay is added after the image, so it is drawn over it. Its 0.7 alpha lets
            // about 30% of the image show through.
            SSConstraintLayout gradientOverlay = new SSConstraintLayout(Context);
            gradientOverlay.SetBackgroundColor(Configuration.TileBackgroundColor.ToColor());
            ContentView.AddViewWithId(gradientOverlay);

            // This transparent container sits above the overlay, inset by the compact margin at
            // top and bottom and by the outer padding at the sides.
            SSConstraintLayout contentRoot = new SSConstraintLayout(Context);
            contentRoot.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            ContentView.AddViewWithId(contentRoot);

            _contentDescription = new FDKLabel(Context, true);
            // Exactly three lines are reserved, and with hyphenation off, long words wrap whole.
            _contentDescription.SetLines(3);
            _contentDescription.Gravity = Android.Views.GravityFlags.Center;
            _contentDescription.HyphenationFrequency = Android.Text.HyphenationFrequency.None;
            contentRoot.AddViewWithId(_contentDescription);

            _icon = new ImageView(Context);
            _icon.SetScaleType(ImageView.ScaleType.FitCenter);

            // The icon is tinted with the configuration's left-side square colour, whatever
            // colours the drawable has.
            _icon.Tint(Configuration.LeftSideSquareColor.ToColor());
            contentRoot.AddViewWithId(_icon);

            // The icon hangs below the description and is pinned to the container's bottom. Its
            // height is fixed and its width may grow, and FitCenter keeps the drawable's aspect
            // ratio inside that box.
            ANLayoutConstraints.Activate(
                //--------------------
                _backgroundImage.ConstrainFillHeight(),
                _backgroundImage.ConstrainFillWidth(),
                //--------------------
                gradientOverlay.ConstrainFillHeight(),
                gradientOverlay.ConstrainFillWidth(),
                gradientOverlay.ConstrainAlpha(0.7f),
                //--------------------
                contentRoot.ConstrainTop(StyleManager.Dimension.TileCompactMargin),
                contentRoot.ConstrainBottom(StyleManager.Dimension.TileCompactMargin),
                contentRoot.ConstrainLeft(StyleManager.Dimension.TileOuterPadding),
                contentRoot.ConstrainRight(StyleManager.Dimension.TileOuterPadding),
                //--------------------
                _contentDescription.ConstrainLeft(),
                _contentDescription.ConstrainRight(),
                _contentDescription.ConstrainTop(StyleManager.Dimension.TileOuterPadding),
                _contentDescription.ConstrainHeightGreaterThanOrEqualTo(0),
                //--------------------
                _icon.ConstrainHeight(StyleManager.Dimension.Images.ButtonIconSizeLarge),
                _icon.ConstrainWidthGreaterThanOrEqualTo(0),
                _icon.ConstrainTopToBottom(_contentDescription),
                _icon.ConstrainBottom()
                );
        }
        //---------------------------------------------------------------------------------------
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            _model = (ListItemModel)data;

            var model = _model.Payload as RelatedContentListItemModel;
            if (model != null)
            {
                // Both references are overwritten on each update. A null icon reference sends the
                // code to the else branch below.
                _backgroundImageRef = model.BackgroundImageRef;
                _iconBundleRef = model.IconBundleRef;
                _backgroundImage.SetImageReference(new AlreTor.BLL.Media.ImageReference(_backgroundImageRef, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, "StadiumView_TileBackground_BW"));

                // The icon drawable is replaced when a reference is given; otherwise the
                // drawable is cleared.
                if (_iconBundleRef.NotNullAndAny())
                {
                    _icon.SetImageDrawable(_iconBundleRef.GetImageDrawable());
                    // A reused tile may still have the bottom pin of an update without an icon.
                    _contentDescription.Deactivate(ConstraintAnchor.Bottom);
                }
                else
                {
                    _icon.SetImageDrawable(null);
                    // Without an icon the description is also pinned to the bottom; an update
                    // with an icon removes the pin again.
                    ANLayoutConstraints.Activate(
                        _contentDescription.ConstrainBottom(StyleManager.Dimension.TileOuterPadding)
                    );
                }

                _contentDescription.ResetAll();

                // A title with no visible characters is left out entirely, so the description then
                // starts with the content text alone.
                if (_model.Title.HasVisibleCharacters())
                {
                    _contentDescription.AddAttributedText(
                        text: UpperCasedTitle ? _model.Title.ToUpper() : Title,
                        font: Configuration.TitleFontWeight.GetFont(),
                        size: Configuration.TitleFontSize,
                        color: Configuration.TitleTextColor.ToColor());

                    // The new line is added only when both a title and a content description are
                    // present. A title alone therefore gives a single line with no blank line
                    // after it.
                    if(model.ContentDescription.NotNullAndAny())
                    {
                        _contentDescription.AddAttributedNewLine();
                    }
                }
                
                // The content description always comes after the optional title, in the same
                // three-line label.
                _contentDescription.RenderAttributedText(model.ContentDescription);
            }
        }
    }
}
