/*
 * Builds the displayed face of a club access card: a rounded background in the card's primary
 * color, an optional cropped background image, a top block with the back-page title and text, a
 * club logo on the right, and a bottom strip in the secondary color. BuildDisplayed runs
 * construction in a fixed order, and each part is added at alpha 0 and then faded in. The three
 * nested layouts build their children only in AddedToSuperview, reading colors, sizes and view
 * mode from the parent through a cast of Parent. The Show and Hide overrides fade groups of parts
 * in and out.
 */
using Android.Content;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using System;
using WalletLib.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubAccessCard
{
    /// <summary>
    /// Each part is placed through the inherited DefaultConstraintSet, which is edited with With
    /// and then applied to this layout.
    /// </summary>
    public class ClubAccessCardInfoView : CardInfoViewBase
    {
        /// <summary>
        /// Read by BuildDisplayed and by the nested views through ParentView, with no null checks,
        /// so it must be set before BuildDisplayed runs.
        /// </summary>
        public ClubAccessCardDTO CardModel { get; set; } = null;

        /// <summary>
        /// Fade-out time passed to FadeAlphaTo by every Hide method; the Show methods use
        /// FadeAlphaTo's default duration.
        /// </summary>
        readonly long _hideAnimationDuration = 150;

        #region Graphics

        private ImageView _watermarkImage;

        private TopView _topView;
        private RightSideView _rightSideView;
        private BottomView _bottomView;
        private FrameLayout _bottomBackgroundView;

        /// <summary>
        /// Taken from the background color's PreferredTextColor and read by TopView's labels and
        /// BottomView's flip view when they attach, so it has to be set before those views are
        /// added.
        /// </summary>
        Color _preferredTextColor;
        ColorInfo _backgroundColorInfo;
        float cardCornerRadius = 0;

        #endregion

        public ClubAccessCardInfoView(Context context, ClubAccessCardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
        }

        /// <summary>
        /// Colors and the corner radius are computed before any child view is added, because the
        /// nested views read _preferredTextColor as soon as AddViewWithId attaches them. The
        /// watermark is added first so that every later view draws above it.
        /// </summary>
        public override void BuildDisplayed()
        {
            base.BuildDisplayed();

            cardCornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);

            _backgroundColorInfo = ColorInfo.FromColorString(CardModel.PrimaryColor);
            Background = ShapeFactory.RoundedRect.CreateDrawable(_backgroundColorInfo.ToColor(), cardCornerRadius);

            _preferredTextColor = _backgroundColorInfo.PreferredTextColor.ToColor();

            AddWatermarkImageIfNeeded();
            InitTopView();
            ShowTopView();

            InitRightSideView();
            ShowRightSideView();

            // The bottom background is created before InitBottomView runs, so the null check there
            // finds it and sets its constraints; it is added first and so draws below the bottom
            // view.
            InitBottomBackgroundView(new ColorInfo(CardModel.SecondaryColor).ToColor());
            InitBottomView();
            ShowBottomView();

            // This final apply also commits the constraints queued by InitRightSideView, which
            // does not apply them itself.
            DefaultConstraintSet.ApplyTo(this);
            this.ClipToBackground();
        }

        void AddWatermarkImageIfNeeded()
        {
            // The image is only added when the URL has visible characters; otherwise
            // _watermarkImage stays null and nothing is added.
            if (CardModel.BackgroundImageUrl.HasVisibleCharacters())
            {
                _watermarkImage = new ImageView(Context);

                _watermarkImage.SetImage(CardModel.BackgroundImageUrl.ToUri());
                _watermarkImage.SetScaleType(ImageView.ScaleType.CenterCrop);

                AddViewWithId(_watermarkImage);

                DefaultConstraintSet.With(x =>
                {
                    // A square with the card width as its side, tied to all four parent edges, so
                    // ConstraintLayout centers it on the card while CenterCrop fills it.
                    x.ConstrainWidth(_watermarkImage, CardWidth);
                    x.ConstrainHeight(_watermarkImage, CardWidth);
                    x.Connect(_watermarkImage.Id, ConstraintSet.Top, 0, ConstraintSet.Top);
                    x.Connect(_watermarkImage.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                    x.Connect(_watermarkImage.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                    x.Connect(_watermarkImage.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                });
                DefaultConstraintSet.ApplyTo(this);
            }
        }

        void InitTopView()
        {
            _topView = new TopView(Context, CardModel.BackpageTitle, CardModel.BackpageText);
            _topView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            // Starts invisible; ShowTopView fades it in.
            _topView.Alpha = 0;

            AddViewWithId(_topView);

            DefaultConstraintSet.With(x =>
            {
                x.Connect(_topView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                x.Connect(_topView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                // In Display mode the block starts 10% down and is 61% tall; otherwise it starts
                // at the top and is 71% tall, so in both cases it ends at 71% of the height. For
                // example, with CardHeight 400 in Display mode it starts at 40 and is 244 tall,
                // ending at 284, where the 116-high bottom strip (29%) begins.
                x.Connect(_topView.Id, ConstraintSet.Top, 0, ConstraintSet.Top, ViewMode == CardViewMode.Display ? CardHeight.Percent(10) : 0);
                x.ConstrainHeight(_topView.Id, ViewMode == CardViewMode.Display ? CardHeight.Percent(61) : CardHeight.Percent(71));
                // A width of 0 means match constraints, so the block stretches between its left
                // and right connections.
                x.ConstrainWidth(_topView.Id, 0);
            });
            DefaultConstraintSet.ApplyTo(this);
        }

        void ShowTopView()
        {
            // Null-conditional, so a call made before InitTopView does nothing.
            _topView?.FadeAlphaTo(1);
        }

        void HideTopView()
        {
            _topView?.FadeAlphaTo(0, _hideAnimationDuration);
        }

        void InitRightSideView()
        {
            _rightSideView = new RightSideView(Context, CardModel.ClubLogo);

            _rightSideView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            _rightSideView.Alpha = 0;

            AddViewWithId(_rightSideView);

            DefaultConstraintSet.With(x =>
            {
                x.Connect(_rightSideView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                x.Connect(_rightSideView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                x.Connect(_rightSideView.Id, ConstraintSet.Top, 0, ConstraintSet.Top);
                // Covers the whole card area; RightSideView places the logo inside itself.
                x.ConstrainHeight(_rightSideView.Id, CardHeight);
                x.ConstrainWidth(_rightSideView.Id, 0);
            });
        }

        void ShowRightSideView()
        {
            _rightSideView?.FadeAlphaTo(1);
        }

        void HideRightSideView()
        {
            _rightSideView?.FadeAlphaTo(0, _hideAnimationDuration);
        }

        /// <summary>
        /// Only the color and starting alpha are set here; size and position come from the
        /// null-checked block in InitBottomView.
        /// </summary>
        void InitBottomBackgroundView(Color color)
        {
            _bottomBackgroundView = new FrameLayout(Context);
            _bottomBackgroundView.SetBackgroundColor(color);
            _bottomBackgroundView.Alpha = 0;

            AddViewWithId(_bottomBackgroundView);
        }

        void InitBottomView()
        {
            _bottomView = new BottomView(Context, CardModel.ClubName, CardModel.Name);
            _bottomView.Alpha = 0;

            AddViewWithId(_bottomView);

            DefaultConstraintSet.With(x =>
            {
                x.Connect(_bottomView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                x.Connect(_bottomView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                x.Connect(_bottomView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                x.ConstrainWidth(_bottomView.Id, 0);
                x.ConstrainHeight(_bottomView.Id, CardHeight.Percent(29));

                // Gives the background strip the same 29% height and bottom anchoring as the
                // bottom view, but with the full card width.
                if (_bottomBackgroundView != null)
                {
                    x.ConstrainWidth(_bottomBackgroundView, CardWidth);
                    x.ConstrainHeight(_bottomBackgroundView, CardHeight.Percent(29));
                    x.Connect(_bottomBackgroundView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                    x.Connect(_bottomBackgroundView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                    x.Connect(_bottomBackgroundView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);

                }
            });
            DefaultConstraintSet.ApplyTo(this);
        }

        void ShowBottomView()
        {
            _bottomView?.FadeAlphaTo(1);
            // The strip and its background fade together, so the background never shows without
            // the text.
            _bottomBackgroundView?.FadeAlphaTo(1);
        }

        void HideBottomView()
        {
            _bottomView?.FadeAlphaTo(0, _hideAnimationDuration);
            _bottomBackgroundView?.FadeAlphaTo(0, _hideAnimationDuration);
        }

        /// <summary>
        /// Fades the whole card view, not its individual parts, to full opacity over 300 ms.
        /// </summary>
        public override void ShowExpandedContent()
        {
            this.FadeAlphaTo(1, 300);
        }

        /// <summary>
        /// Hides only the bottom strip and its background; the top block and the logo keep their
        /// current alpha.
        /// </summary>
        public override void HideExpandedContent()
        {
            HideBottomView();
        }

        public override void ShowDisplayedContent()
        {
            ShowTopView();
            ShowRightSideView();
            ShowBottomView();
        }

        /// <summary>
        /// Fades out all three parts, including the bottom background, over _hideAnimationDuration.
        /// </summary>
        public override void HideDisplayedContent()
        {
            HideTopView();
            HideRightSideView();
            HideBottomView();
        }

        /// TOP VIEW

        class TopView : SSConstraintLayout
        {
            readonly string _headline;
            readonly string _description;
            TextView _headlineLabel;
            FDKLabel _descriptionLabel;

            /// <summary>
            /// Valid only while this view is attached to a ClubAccessCardInfoView; any other parent
            /// makes the cast throw.
            /// </summary>
            ClubAccessCardInfoView ParentView => (ClubAccessCardInfoView)Parent;

            public TopView(Context context, string headline, string description) : base(context, useRandomDebugBackgroundColor: true)
            {
                _headline = headline;
                _description = description;
            }

            /// <summary>
            /// Children are built on attach rather than in the constructor, because they need
            /// ParentView's colors, sizes and view mode.
            /// </summary>
            protected override void AddedToSuperview()
            {
                base.AddedToSuperview();

                InitView();
            }

            void InitView()
            {
                _headlineLabel = new TextView(Context);
                _headlineLabel.SetTextSize(Android.Util.ComplexUnitType.Sp, StyleManager.AppFont.H1.Size);
                _headlineLabel.SetSingleLine(false);
                _headlineLabel.SetLineSpacingMultiplier(1.2f);
                _headlineLabel.Gravity = GravityFlags.Center;
                
                // The headline is shown in upper case, with a semibold font and the parent's
                // preferred text color applied as spans; ToUpper requires a non-null headline.
                _headlineLabel.TextFormatted = new SpannableTextBuilder()
                .Append(_headline.ToUpper(), new Java.Lang.Object
                [] {
                    TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)),
                    new ForegroundColorSpan(ParentView._preferredTextColor),
                })
                .Build();


                AddViewWithId(_headlineLabel);
                _headlineLabel.SetRandomDebugBackgroundColor();


                // The description is turned into HTML text by WalletUtils. TextSize is set after
                // SetFont, so the H5 size is the last size given, and RenderAttributedText runs
                // after all styling.
                _descriptionLabel = LabelFactory.Create(Context, GravityFlags.Center, multiline: false);
                _descriptionLabel.SetFont(MontserratFontWeight.Regular, 18);
                _descriptionLabel.HtmlText = WalletUtils.GetDescriptionHtmlText(_description);

                _descriptionLabel.TextSize = StyleManager.AppFont.H5.Size;
                _descriptionLabel.SetLineSpacingMultiplier(1);
                _descriptionLabel.SetTextColor(ParentView._preferredTextColor);
                _descriptionLabel.RenderAttributedText();


                AddViewWithId(_descriptionLabel);

                DefaultConstraintSet.With(x => acsi(x));
                DefaultConstraintSet.ApplyTo(this);
            }

            /// <summary>
            /// Places the headline at the top, spanning the width, and the description below it,
            /// inset on both sides by TileOuterPadding.
            /// </summary>
            void acsi(SSConstraintSet x)
            {
                x.ConstrainWidth(_headlineLabel, 0);
                x.ConstrainHeight(_headlineLabel, ConstraintSet.WrapContent);
                // The offset is measured against the card height, not this block's height; for
                // example, a CardHeight of 400 gives 24 in Display mode and 60 otherwise.
                x.Connect(_headlineLabel.Id, ConstraintSet.Top, 0, ConstraintSet.Top, ParentView.ViewMode == CardViewMode.Display ? ParentView.CardHeight.Percent(6) : ParentView.CardHeight.Percent(15));
                x.Connect(_headlineLabel.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                x.Connect(_headlineLabel.Id, ConstraintSet.Right, 0, ConstraintSet.Right);

                x.ConstrainWidth(_descriptionLabel, 0);
                x.ConstrainHeight(_descriptionLabel, ConstraintSet.WrapContent);
                // The description starts 6% of the card height below the headline's bottom edge.
                x.Connect(_descriptionLabel.Id, ConstraintSet.Top, _headlineLabel.Id, ConstraintSet.Bottom, ParentView.CardHeight.Percent(6));
                x.Connect(_descriptionLabel.Id, ConstraintSet.Left, 0, ConstraintSet.Left, StyleManager.Dimension.TileOuterPadding);
                x.Connect(_descriptionLabel.Id, ConstraintSet.Right, 0, ConstraintSet.Right, StyleManager.Dimension.TileOuterPadding);
            }
        }

        class RightSideView : SSConstraintLayout
        {
            readonly string _clubLogoUrl;

            public ImageView _clubLogoImageView;

            ClubAccessCardInfoView ParentView => (ClubAccessCardInfoView)Parent;

            public RightSideView(Context context, string clubLogoUrl) : base(context, useRandomDebugBackgroundColor: true)
            {
                _clubLogoUrl = clubLogoUrl;
            }

            protected override void AddedToSuperview()
            {
                base.AddedToSuperview();

                InitView();
            }

            /// <summary>
            /// A percentage of 18% of the card width; for example, with CardWidth 1000 that is 180,
            /// and 55% of 180 gives about 99.
            /// </summary>
            int InternalPercent(int percent)
            {
                return ParentView.CardWidth.Percent(18).Percent(percent);
            }

            void InitView()
            {
                int percent = 55;
                var imageSize = InternalPercent(percent);

                _clubLogoImageView = new ImageView(Context);
                // The club logo dummy drawable is passed along with the logo URL.
                _clubLogoImageView.SetImage(_clubLogoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());
                AddViewWithId(_clubLogoImageView);

                DefaultConstraintSet.With(x =>
                {
                    x.ConstrainWidth(_clubLogoImageView, imageSize);
                    x.ConstrainHeight(_clubLogoImageView, imageSize);
                    x.Connect(_clubLogoImageView.Id, ConstraintSet.Right, 0, ConstraintSet.Right, StyleManager.Dimension.WalletCardOuterPadding);
                    // The logo is inset from the right by WalletCardOuterPadding and sits 48.Px()
                    // below the top.
                    x.Connect(_clubLogoImageView.Id, ConstraintSet.Top, 0, ConstraintSet.Top, 48.Px());
                });
                DefaultConstraintSet.ApplyTo(this);
            }
        }

        class BottomView : SSConstraintLayout
        {
            readonly string _headline;
            readonly string _detail;

            public CardFlipView FlipView { get; set; }

            ClubAccessCardInfoView ParentView => (ClubAccessCardInfoView)Parent;

            public BottomView(Context context, string headline, string detail) : base(context, useRandomDebugBackgroundColor: true)
            {
                _headline = headline;
                _detail = detail;
            }

            protected override void AddedToSuperview()
            {
                base.AddedToSuperview();

                InitView();
            }

            /// <summary>
            /// Width of the flip control, given as a percent of the card width.
            /// </summary>
            readonly int flipViewPercentWidth = 22;

            void InitView()
            {
                // A flip control is created only in Display mode; in other modes this view adds no
                // children.
                if (ParentView.ViewMode == CardViewMode.Display)
                {
                    var tertiaryColor = new ColorInfo(ParentView.CardModel.TertiaryColor);

                    // The flip control gets the tertiary color, the preferred text color, 22% of
                    // the card width and the full card height.
                    FlipView = new CardFlipView(Context, tertiaryColor, ParentView._preferredTextColor, ParentView.CardWidth.Percent(flipViewPercentWidth), ParentView.CardHeight);
                    AddViewWithId(FlipView);

                    // The constrained width adds a gutter on each side; for example, with
                    // CardWidth 1000 it is 220 plus twice LTRGutter.
                    int w = ParentView.CardWidth.Percent(flipViewPercentWidth) + FlipView.LTRGutter * 2;
                    // The height comes from the flip view itself, not from a percentage.
                    int h = FlipView.ActualHeight;

                    DefaultConstraintSet.With(x =>
                    {
                        x.ConstrainWidth(FlipView, w);
                        x.ConstrainHeight(FlipView, h);

                        // Inset 3.5% of the card width from both the right and bottom edges, which
                        // is 35 for a width of 1000.
                        x.Connect(FlipView.Id, ConstraintSet.Right, 0, ConstraintSet.Right, ParentView.CardWidth.Percent(3.5f));
                        x.Connect(FlipView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom, ParentView.CardWidth.Percent(3.5f));
                    });
                    DefaultConstraintSet.ApplyTo(this);


                    // A tap is forwarded to the parent's OnFlipButtonTapped, if a handler is set.
                    FlipView.Click += (s, e) =>
                    {
                        ParentView.OnFlipButtonTapped?.Invoke();
                    };
                }
            }
        }
    }
}
