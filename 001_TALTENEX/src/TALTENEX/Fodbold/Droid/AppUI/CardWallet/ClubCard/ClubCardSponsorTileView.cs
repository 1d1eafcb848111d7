/*
 * Builds and fills a list tile for a club card sponsor: an optional top image, a label with name
 * and short description, a partner logo, a diagonal discount ribbon and a centered button.
 * InitTile runs the base setup, then InitView builds the view tree once. UpdateTile casts its data
 * to ClubCardSponsorDTO and hands it to UpdateCell, which refills the same views for each item.
 * UpdateCell clears the image and records the requested URL in _currentImageUrl before loading, so
 * a download that finishes after the tile has moved to another item is ignored.
 */
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using Android.Graphics;
using Square.Picasso;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Graphics.Drawables;
using Android.Text.Style;
using AlreTor.BLL.Charts;
using Orientation = Android.Widget.Orientation;
using PicassoLib = AlreTor.BLL.CurrentPlatform.PicassoLib;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard
{
    public class ClubCardSponsorTileView : ListItemTileView
    {
        RelativeLayout _largeTopImageViewContainer;
        RelativeLayout _linkButtonContainer;
        SSConstraintLayout _discountView;
        ImageView _largeTopImageView;
        ImageView _partnerLogoImageView;
        TextView _descriptionLabel;
        TextView _discountLabel;
        FDKButton _linkButton;
        /// <summary>
        /// URL of the latest image request; the load callback compares against it to drop bitmaps
        /// that belong to an earlier item.
        /// </summary>
        string _currentImageUrl;

        public ClubCardSponsorTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            // Base setup runs before InitView adds this tile's views to ContentView.
            base.InitTile();
            InitView();
        }

        public override void UpdateTile(string title, string subtitle, object data)
        {
            base.UpdateTile(title, subtitle, data);
            // A data object of another type makes this cast throw. Null passes the cast but fails
            // in UpdateCell on the first property access.
            var club = (ClubCardSponsorDTO)data;

            UpdateCell(club);
        }

        protected virtual void InitView()
        {
            var matchParent = LP.MatchParent;
            var wrapContent = LP.WrapContent;
            var spacer = StyleManager.Dimension.TileOuterPadding;

            var contentContainer = new LinearLayout(Context);
            contentContainer.Orientation = Orientation.Vertical;
            ContentView.AddViewWithId(contentContainer);
            contentContainer.SetLinearLayoutParameters(matchParent, wrapContent);

            contentContainer.AddSpacerView(spacer);

            _largeTopImageViewContainer = new RelativeLayout(Context);
            // Fixed 80.Px() height with a white background; it stays hidden until UpdateCell has a
            // bitmap to show.
            _largeTopImageViewContainer.SetLinearLayoutParameters(matchParent, 80.Px());
            _largeTopImageViewContainer.SetBackgroundColor(StyleManager.AppColor.White.Color);
            contentContainer.Add(_largeTopImageViewContainer);

            _largeTopImageView = new ImageView(Context);
            _largeTopImageView.SetRelativeLayoutParameters(wrapContent, wrapContent);
            _largeTopImageViewContainer.AddView(_largeTopImageView);
            _largeTopImageViewContainer.Gone();

            contentContainer.AddSpacerView(StyleManager.Dimension.TileInnerSpacing);

            _descriptionLabel = new TextViewFactory<LinearLayout.LayoutParams>().Create(
                Context,
                CardWalletStyleManager.TextStyle.GetBody(),
                GravityFlags.Left);

            _descriptionLabel.SetLineSpacingMultiplier(1.2f);
            _descriptionLabel.SetTextSize(Android.Util.ComplexUnitType.Sp, StyleManager.AppFont.Body.Size);
            _descriptionLabel.SetLinearLayoutParameters(matchParent, wrapContent, new Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0));
            contentContainer.Add(_descriptionLabel);

            _partnerLogoImageView = new ImageView(Context);
            // Embedded logo resource; UpdateCell shows it only when the sponsor is a partner.
            _partnerLogoImageView.SetImageReference(new ImageReference("taltenex_logo_red_80", ImageReference.ReferenceType.EmbeddedResource));
            _partnerLogoImageView.SetScaleType(ImageView.ScaleType.CenterInside);
            contentContainer.Add(_partnerLogoImageView);
            _partnerLogoImageView.SetLinearLayoutParameters(matchParent, 60.Px(), new Margins(StyleManager.Dimension.TileOuterPadding, StyleManager.Dimension.TileOuterPadding, StyleManager.Dimension.TileOuterPadding, 0));

            // The ribbon goes straight into ContentView rather than the vertical container, so the
            // constraints below can place it over the tile's corner instead of in the stacked
            // flow.
            _discountView = new SSConstraintLayout(Context);
            _discountView.SetBackgroundColor(new Color(255, 227, 40));
            _discountView.Background = ShapeFactory.RoundedRect
               .CreateDrawable(new Color(255, 227, 40), StyleManager.AppColor.Black.Color, 2.Px(), 0);
            ContentView.AddViewWithId(_discountView);

            _discountLabel = new TextViewFactory<LinearLayout.LayoutParams>().Create(Context, CardWalletStyleManager.TextStyle.GetCaption1(), GravityFlags.Center);
            _discountLabel.SetTypeface(AppResources.GetAppFont(SystemFontWeight.Bold), 14);
            _discountLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _discountLabel.Gravity = GravityFlags.Center;
            _discountLabel.SetLinearLayoutParameters(matchParent, matchParent);
            _discountView.Add(_discountLabel);

            contentContainer.AddSpacerView(StyleManager.Dimension.TileOuterPadding);

            _linkButtonContainer = new RelativeLayout(Context);
            contentContainer.Add(_linkButtonContainer);
            _linkButtonContainer.SetLinearLayoutParameters(matchParent, wrapContent);

            // The caption is fixed; only the ribbon, image, logo and text change per item.
            _linkButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, "SE MEDLEMSFORDEL", new Color(122, 122, 122), StyleManager.AppColor.White.Color);
            _linkButton.Label.SetFont(MontserratFontWeight.SemiBold, StyleManager.AppFont.ListItemSubtitle.Size);
            // Width is 55% of the screen width, centered in its container, with the button's own
            // height.
            _linkButton.SetRelativeLayoutParameters(Screen.Width.Percent(55), _linkButton.ActualHeight, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
            _linkButtonContainer.AddView(_linkButton);
            // A non-clickable view does not consume touches, so taps on the button reach the tile
            // beneath it.
            _linkButton.Clickable = false;

            contentContainer.AddSpacerView(spacer);

            // A vertical guide at 100.Px() in from the screen's right edge; the ribbon's left side
            // is pinned to it.
            int rightGuideId = ContentView.AddGuideAtPosition(Axis.X, Screen.Width - 100.Px(), "guide_right");
            
            // The ribbon runs from the guide to the right edge, 25.Px() from the top, sized half
            // the screen width by 25.Px(), then turned 45 degrees so it crosses the corner
            // diagonally.
            ANLayoutConstraints.Activate(
                _discountView.Constrain(ConstraintAnchor.Left, rightGuideId, ConstraintAnchor.Left),
                _discountView.ConstrainRight(),
                _discountView.ConstrainTop(25.Px()),
                _discountView.ConstrainSize(Screen.HalfWidth, 25.Px()),
                _discountView.ConstrainRotation(45));
        }

        public void UpdateCell(ClubCardSponsorDTO item)
        {
            // The detail image is used when it has visible characters; otherwise the logo URL is
            // loaded.
            var targetImageUrl = item.DetailImageUrl.HasVisibleCharacters() ? item.DetailImageUrl : item.LogoImageUrl;
            _currentImageUrl = targetImageUrl;
            // Hiding the container and clearing the bitmap first keeps a reused tile from showing
            // the previous sponsor's image while the new one loads.
            _largeTopImageViewContainer.Gone();
            _largeTopImageView.SetImageBitmap(null);
            PicassoLib.PicassoTarget.Load(Context, targetImageUrl.ToUri(), (bmp, from) =>
            {
                // A bitmap is applied only if it is non-null and its URL is still the latest
                // request for this tile.
                if (bmp != null && targetImageUrl == _currentImageUrl)
                {
                    // Width-to-height ratio of the bitmap. For example, 300×150 gives 2, so the
                    // view width is 70.Px() × 2 rounded, and the height is 100.Px().
                    var bitmapRatio = (float)bmp.Width / (float)bmp.Height;

                    _largeTopImageView.SetRelativeLayoutParameters((70.Px() * bitmapRatio).RoundedInt(), 100.Px(), new Margins(0, 0, 0, 0), new LayoutRuleInfo(LayoutRules.CenterHorizontal));
                    _largeTopImageView.SetImageBitmap(bmp);

                    _largeTopImageViewContainer.Visible();
                }
            }, (drawable, e) =>
            {
                // On failure the message is logged and the container stays hidden, as set before
                // the load.
                SSLogger.Log("");
            });

            // Two spans in black: the name in semibold, a line break, then the short description
            // in light weight.
            _descriptionLabel.TextFormatted = new SpannableTextBuilder()
                    .Append(item.Name, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(StyleManager.AppColor.Black.Color))
                    .AppendNewLine()
                    .Append(item.ShortDescription, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Light)), new ForegroundColorSpan(StyleManager.AppColor.Black.Color))
                    .Build();

            // Gone rather than invisible, so non-partners take no vertical space for the logo.
            _partnerLogoImageView.Visibility = item.IsTALTENEXPartner ? ViewStates.Visible : ViewStates.Gone;

            // The ribbon shows only for a positive Percent. For example, 15 shows "15%". Zero or a
            // negative value hides it and clears the text, so a reused tile shows no old discount.
            if (item.Percent > 0)
            {
                _discountView.Show();
                _discountLabel.Text = $"{item.Percent}%";
            }
            else
            {
                _discountView.Hide();
                _discountLabel.Text = "";
            }
        }
    }
}
