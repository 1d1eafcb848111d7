/*
 * Builds a fold-out list tile: a title with a chevron, then an HTML web view. While collapsed, the
 * web view is held at 60.Px() under a white gradient overlay; when expanded, it is sized to the
 * content height the web view reports. InitTile creates and constrains the views, hooks the height
 * event and loads the HTML. UpdateTile sets the title and calls HandleCollapse, which changes the
 * chevron, the web view height and the overlay together. A reported height is only stored, and it
 * takes effect on the next Expand. When the configuration forbids expanding, the chevron gets no
 * image, the overlay is hidden and HandleCollapse returns at once.
 */
namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.Tiles
{
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Widget;
    using AlreTor.BLL;
    using TALTENEX.Fodbold.BLL;
    using TALTENEX.Fodbold.BLL.ControlConfiguration;
    using static TALTENEX.Fodbold.BLL.Lib;
    using TALTENEX.Fodbold.BLL.Styling;
    using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
    using AlreTor.BLL.CurrentPlatform;
    using AlreTor.BLL.CurrentPlatform.Factories;
    using AlreTor.BLL.CurrentPlatform.Views;
    using static AlreTor.BLL.ExpandableState;
    using View = Android.Views.View;

    public class ExerciseFoldOutTileView : CommonTiles.ListItemTileView
    {
        // ── Constructor

        public ExerciseFoldOutTileView(Context context, ListItemFoldOutTextConfiguration config) : base(context, config)
        {
            Configuration = config;
            // The tile starts as Expanded even though the initial layout is the collapsed one
            // (60.Px() height, overlay shown), so the first HandleCollapse(true) from UpdateTile
            // toggles it into Collapsed.
            _expandableState = Expanded;
            // Cached once here; InitTile reads it to choose the initial fade and chevron, and
            // HandleCollapse reads it to skip all work.
            canExpand = config.CanExpand;
        }

        // ── Properties

        ImageView _chevronImageView;
        FDKLabel _titleLbl;
        SSWebView _webView;
        SSConstraintLayout _overlayView;
        /// <summary>
        /// Holds the last content height from HtmlDimensionsChanged; it stays 0 until that event
        /// fires, so an Expand before then constrains the web view to height 0.
        /// </summary>
        int _expandedHeight;
        ExpandableState _expandableState;
        bool canExpand;

        // ── Init

        protected override void InitTile()
        {
            // Throws InvalidCastException if the configuration is another type; the cast gives
            // access to WebContent.Html, which is loaded at the end of this method.
            ListItemFoldOutTextConfiguration config = (ListItemFoldOutTextConfiguration)Configuration;

            base.InitTile();

            // ── Title

            _titleLbl = new FDKLabel(Context);
            _titleLbl.Typeface = StyleManager.AppFont.ListItemTitle.Font;
            _titleLbl.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
            _titleLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_titleLbl);

            // ── Chevron

            _chevronImageView = new ImageView(Context);
            _chevronImageView.Tint(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_chevronImageView);

            // ── Web view

            _webView = new SSWebView(Context);
            _webView.ScrollEnabled = false;
            _webView.UseCustomFontIfAvailable = true;
            _webView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            _webView.Clickable = true;
            _webView.OpenLinksExternally = true;
            ContentView.Add(_webView);

            // ── Overlay

            GradientDrawable gradient = new GradientDrawable(GradientDrawable.Orientation.BottomTop, new[]
            {
                (int)StyleManager.AppColor.Transparent.Color,
                (int)StyleManager.AppColor.White.Color,
            });
            gradient.SetGradientCenter(0f, 1f);
            gradient.SetGradientType(GradientType.LinearGradient);
            // This orientation replaces the BottomTop one passed to the constructor, so the
            // gradient runs from transparent at the top to white at the bottom and fades out the
            // lower edge of the clipped text.
            gradient.SetOrientation(GradientDrawable.Orientation.TopBottom);
            LayerDrawable overlay = new LayerDrawable(new Drawable[] { gradient });
            overlay.SetLayerInset(0, 0, 60, 0, 0);

            // Apply gradient as a container background
            _overlayView = new SSConstraintLayout(Context);
            // The overlay uses the same top anchor, width and 60.Px() height as the collapsed web
            // view, so it covers exactly the visible text.
            _overlayView.Background = gradient;
            ContentView.Add(_overlayView);

            // ── Invisible bottom spacer

            SSConstraintLayout bottomSpacer = new SSConstraintLayout(Context);
            // Keeps a fixed 10.Px() gap below the web view, so the tile's bottom follows the web
            // view height as it changes.
            ContentView.Add(bottomSpacer);

            // ── Initial fade state

            if (canExpand)
            {
                // ApplyFade touches _overlayView, so it must run after the overlay is created
                // above.
                ApplyFade(show: true);
                _chevronImageView.LoadImageResource(Context, Resource.Drawable.ic_arrow_down);
            }
            else
            {
                ApplyFade(show: false);
            }

            // ── Layout

            // Title, chevron, overlay positioned relative to WebView.
            ANLayoutConstraints.Activate(
                _titleLbl.ConstrainRight(35.Px()),
                _titleLbl.ConstrainFillWidth(),
                _titleLbl.ConstrainHeightGreaterThanOrEqualTo(0),
                _titleLbl.ConstrainLeft(20.Px()),
                _titleLbl.ConstrainTop(10.Px()),
                _chevronImageView.ConstrainSize(30.Px()),
                _chevronImageView.ConstrainRight(10.Px()),
                _chevronImageView.ConstrainCenterY(_titleLbl),
                _webView.ConstrainTopToBottom(_titleLbl, 20),
                _webView.ConstrainFillWidth(10.Px()),
                _webView.ConstrainHeightGreaterThanOrEqualTo(0),
                _webView.ConstrainHeight(60.Px()),
                _overlayView.ConstrainTopToBottom(_titleLbl, 20),
                _overlayView.ConstrainFillWidth(10.Px()),
                _overlayView.ConstrainHeightGreaterThanOrEqualTo(0),
                _overlayView.ConstrainHeight(60.Px()),

                // Constrain bottomSpacer below WebView and give it a fixed height.
                bottomSpacer.ConstrainTopToBottom(_webView),
                bottomSpacer.ConstrainFillWidth(10.Px()),
                bottomSpacer.ConstrainHeightGreaterThanOrEqualTo(0),
                bottomSpacer.ConstrainHeight(10.Px())
            );

            // ── Dynamic height: WebView triggers this event when JS reports content height.
            _webView.HtmlDimensionsChanged += (s, e) =>
            {
                int targetHeight = e.TotalHeight;
                // The height is only remembered here; the web view constraint changes only when
                // Expand runs.
                _expandedHeight = targetHeight;

                // Reveal WebView once height is committed.
                if (_webView.Alpha < 1)
                    _webView.FadeAlphaTo(1);
            };

            // ── Load HTML

            if (_webView.UseCustomFontIfAvailable)
                _webView.LoadHtml(config.WebContent.Html, "file:///android_asset/");
            else
                _webView.LoadHtml(config.WebContent.Html);

            // ── Label adjustments

            Label.SetFont(MontserratFontWeight.Bold, 14);
        }

        // ── Overlay fade

        void ApplyFade(bool show)
        {
            // Showing makes the view visible before setting its alpha, while hiding zeroes the
            // alpha first and then hides it.
            if (show)
            {
                _overlayView.Show();

                ANLayoutConstraints.Activate(_overlayView.ConstrainAlpha(100));
            }
            else
            {
                ANLayoutConstraints.Activate(_overlayView.ConstrainAlpha(0));
                _overlayView.Hide();
            }
        }

        // ── Update

        public override void UpdateTile(object data)
        {
            // Any non-null argument toggles the state. Because the tile starts Expanded, the first
            // update collapses it, and each later update flips it again.
            HandleCollapse(true);
            _titleLbl.Text = TXT.Get("description");

            base.UpdateTile(data);
        }

        // ── Collapse/expand

        void HandleCollapse(bool? collapse = null)
        {
            // Expand and Collapse each set the state, chevron, web view height and overlay as one
            // step, so these four never disagree.
            void Expand()
            {
                _expandableState = Expanded;
                _chevronImageView.LoadImageResource(Context, Resource.Drawable.ic_arrow_up);

                // Change constant as string html has been loaded in Webview
                ANLayoutConstraints.Activate(_webView.ConstrainHeight(_expandedHeight));

                ApplyFade(false);
            }

            void Collapse()
            {
                _expandableState = Collapsed;

                _chevronImageView.LoadImageResource(Context, Resource.Drawable.ic_arrow_down);

                // Change constant as string html has been loaded in Webview
                ANLayoutConstraints.Activate(_webView.ConstrainHeight(60.Px()));

                ApplyFade(true);
            }

            if (!canExpand) return;

            // A null argument always collapses. Any non-null value, true or false alike, toggles
            // between Collapsed and Expanded.
            if (collapse == null)
            {
                Collapse();
            }
            else
            {
                if (_expandableState == Collapsed)
                {
                    Expand();
                }
                else if (_expandableState == Expanded)
                {
                    Collapse();
                }
            }
        }
    }
}
