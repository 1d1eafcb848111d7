/*
 * Builds the Android view for a referee identity card in the card wallet: a rounded card with a
 * watermark, a logo, a profile block and, in display mode with qualifications, a flip button.
 * Build and BuildDisplayed first create two constraint sets, hidden and displayed. Each Init
 * helper then adds a child view and writes its constraints into those sets, and the displayed set
 * is applied last. The nested PersonView waits until it is attached, then reads sizes and card
 * data through its parent. The Show and Hide overrides fade the collapsed header, person view,
 * flip button and info toast in and out.
 */
using Android.Content;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using ImageViews.Rounded;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using WalletLib.BLL;
using WalletLib.BLL.Models;
using static AndroidX.ConstraintLayout.Widget.ConstraintSet;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.RefereeIDCard
{
    /// <summary>
    /// Card whose children are sized and placed as percentages of the base class's CardWidth and
    /// CardHeight, so the whole layout scales with the card size.
    /// </summary>
    public class RefereeIDCardView : CardViewBase
    {
        /// <summary>
        /// Card data read while building: the collapsed header, person view and bottom view all
        /// dereference its Person and other fields, so it must be set before Build or
        /// BuildDisplayed runs; the constructor sets it.
        /// </summary>
        public RefereeCardDTO CardModel { get; set; }

        private ImageView _watermarkImage;
        private TextView _headerLabel;
        private CardFlipView _flipView;
        private PersonView _personView;
        /// <summary>
        /// Top strip shown while the card is collapsed. Only Build creates it, so after
        /// BuildDisplayed it stays null and the null-conditional calls in the collapsed-content
        /// overrides do nothing.
        /// </summary>
        private SSConstraintLayout _collapsedHeaderView;
        /// <summary>
        /// Logo in the bottom-right corner, created anew on every call to InitBottomView.
        /// </summary>
        public ImageView TALTENEXLogoImageView { get; private set; }
        /// <summary>
        /// Ids returned by AddXGuideAtPercent for the 50 percent vertical guidelines in the
        /// displayed and hidden sets; InitBottomView centers the flip button on them, so
        /// InitRootConstraintSets must run first.
        /// </summary>
        private int _centerXGuideDisplayed;
        private int _centerXGuideHidden;

        /// <summary>
        /// Flip button width as a percent of card width, used both for the CardFlipView size and
        /// for its constraint width so the two agree; on a 300 px wide card this gives 66 px.
        /// </summary>
        private int flipViewPercentWidth = 22;

        public RefereeIDCardView(Context context, RefereeCardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
        }

        /// <summary>
        /// Full build for the wallet card. The constraint sets must exist before the Init helpers
        /// write into them, and ContentDisplayedConstraintSet is applied only after every child has
        /// been added and constrained. The method ends by hiding the person view and info toast
        /// without animation, so that content stays invisible until a Show method runs.
        /// </summary>
        public override void Build()
        {
            base.Build();
            InitRootConstraintSets();
            var cornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);
            // Rounded background: transparent fill, white at alpha 40 of 255, a size of 0.3
            // percent of card width (0.9 on a 300 px card) and the wallet corner radius.
            Background = ShapeFactory.RoundedRect
                .CreateSSDrawable(
                    AppColor.Transparent.Color,
                    new Android.Graphics.Color(255, 255, 255, 40),
                    CardWidth.Percent(0.3f),
                    cornerRadius);

            DelaysTaps = true;

            AddWatermarkImageIfNeeded();
            InitCollapsedHeader();
            InitPersonView();
            InitBottomView();
            this.Elevation = 5.Px();

            ContentDisplayedConstraintSet.ApplyTo(this);
            this.ClipToBackground();
            HidePersonView(false);
            HideFullScreenInfoToastView(false);
        }

        /// <summary>
        /// Lighter build than Build: it skips the collapsed header, DelaysTaps and elevation, so
        /// _collapsedHeaderView stays null on this path. The remaining steps and their order match
        /// Build.
        /// </summary>
        public override void BuildDisplayed()
        {
            base.BuildDisplayed();

            InitRootConstraintSets();

            var cornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);
            Background = ShapeFactory.RoundedRect
                .CreateSSDrawable(
                    AppColor.Transparent.Color,
                    new Android.Graphics.Color(255, 255, 255, 40),
                    CardWidth.Percent(0.3f),
                    cornerRadius);

            AddWatermarkImageIfNeeded();
            InitPersonView();
            InitBottomView();

            ContentDisplayedConstraintSet.ApplyTo(this);
            this.ClipToBackground();
            HidePersonView(false);
            HideFullScreenInfoToastView(false);
        }

        /// <summary>
        /// Creates fresh hidden and displayed constraint sets, registers each under its name and
        /// adds a 50 percent vertical guideline to each, keeping the returned ids for later
        /// connections.
        /// </summary>
        private void InitRootConstraintSets()
        {
            ContentHiddenConstraintSet = new SSConstraintSet();
            AddConstraintSet(ContentHiddenConstraintSet, "hidden");
            _centerXGuideHidden = AddXGuideAtPercent(50, "x50_h", "hidden");

            ContentDisplayedConstraintSet = new SSConstraintSet();
            AddConstraintSet(ContentDisplayedConstraintSet, "displayed");
            _centerXGuideDisplayed = AddXGuideAtPercent(50, "x50_d", "displayed");
        }

        /// <summary>
        /// Adds a full-card image stretched with FitXy to exactly CardWidth by CardHeight; despite
        /// the name it adds one on every call. It is added before the other children, so they draw
        /// over it.
        /// </summary>
        private void AddWatermarkImageIfNeeded()
        {
            _watermarkImage = new ImageView(Context);
            _watermarkImage.SetRelativeLayoutParameters(this.CardWidth, this.CardHeight);
            _watermarkImage.LoadImageResource(Context, Resource.Drawable.vwaterMarkImage);
            _watermarkImage.SetScaleType(ImageView.ScaleType.FitXy);
            _watermarkImage.ClipToBackground();
            AddViewWithId(_watermarkImage);
        }

        /// <summary>
        /// Builds the 50 px top strip holding a small logo and a two-line caption. Its constraints
        /// are identical in the hidden and displayed sets, so switching sets leaves it pinned to
        /// the top edge across the full card width.
        /// </summary>
        private void InitCollapsedHeader()
        {
            _collapsedHeaderView = new SSConstraintLayout(Context);

            AddViewWithId(_collapsedHeaderView);
            _collapsedHeaderView.AddYGuideAtPercent(50, "y50");
            this.ContentHiddenConstraintSet.With(x =>
            {
                x.ConstrainWidth(_collapsedHeaderView, CardWidth);
                x.ConstrainHeight(_collapsedHeaderView, 50.Px());
                x.Connect(_collapsedHeaderView.Id,
                    (int) ConstraintAnchorType.Top,
                    0,
                    (int) ConstraintAnchorType.Top,
                    0);
                x.Connect(_collapsedHeaderView.Id,
                    (int) ConstraintAnchorType.Left,
                    0,
                    (int) ConstraintAnchorType.Left,
                    0);
                x.Connect(_collapsedHeaderView.Id,
                    (int) ConstraintAnchorType.Right,
                    0,
                    (int) ConstraintAnchorType.Right,
                    0);
            });
            
            this.ContentDisplayedConstraintSet.With(x =>
            {
                x.ConstrainWidth(_collapsedHeaderView, CardWidth);
                x.ConstrainHeight(_collapsedHeaderView, 50.Px());
                x.Connect(_collapsedHeaderView.Id,
                    (int) ConstraintAnchorType.Top,
                    0,
                    (int) ConstraintAnchorType.Top,
                    0);
                x.Connect(_collapsedHeaderView.Id,
                    (int) ConstraintAnchorType.Left,
                    0,
                    (int) ConstraintAnchorType.Left,
                    0);
                x.Connect(_collapsedHeaderView.Id,
                    (int) ConstraintAnchorType.Right,
                    0,
                    (int) ConstraintAnchorType.Right,
                    0);
            });

            // The logo and caption are placed by the strip's own DefaultConstraintSet, which is
            // applied at the end of the lambda below.
            var collapsedHeaderLogoImageView = new ImageView(Context);
            collapsedHeaderLogoImageView.SetImageResource(Resource.Drawable.taltenex_logo_high_res);
            _collapsedHeaderView.AddViewWithId(collapsedHeaderLogoImageView);
            _headerLabel = new TextViewFactory<AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams>().Create(
                Context,
                CardWalletStyleManager.TextStyle
                    .RegularWhite(13),
                GravityFlags.Left);
            // Caption: the fixed text in SemiBold on the first line, then the card owner's full
            // name in Regular at 85 percent size on the second.
            var footerSpannableBuilder = new SpannableTextBuilder();
            footerSpannableBuilder.Append("Dommer ID",
                TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)),
                new ForegroundColorSpan(AppColor.White.Color));
            footerSpannableBuilder.AppendNewLine();
            footerSpannableBuilder.Append(CardModel.Person.FullName,
                TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)),
                new ForegroundColorSpan(AppColor.White.Color),
                new RelativeSizeSpan(0.85f));
            _headerLabel.TextFormatted = footerSpannableBuilder.Build();
            _collapsedHeaderView.AddViewWithId(_headerLabel);

            _collapsedHeaderView.DefaultConstraintSet.With(x =>
            {
                x.ConstrainWidth(collapsedHeaderLogoImageView, 26.Px());
                x.ConstrainHeight(collapsedHeaderLogoImageView, 26.Px());
                
                // Tying both top and bottom to the y50 guideline centers the 26 px logo vertically
                // in the 50 px strip, leaving 12 px above and 12 px below.
                x.Connect(collapsedHeaderLogoImageView.Id,
                    (int) ConstraintAnchorType.Top,
                    _collapsedHeaderView.GetGuidelineId("y50"),
                    (int) ConstraintAnchorType.Top);
                x.Connect(collapsedHeaderLogoImageView.Id,
                    (int) ConstraintAnchorType.Bottom,
                    _collapsedHeaderView.GetGuidelineId("y50"),
                    (int) ConstraintAnchorType.Bottom);
                x.Connect(collapsedHeaderLogoImageView.Id,
                    (int) ConstraintAnchorType.Left,
                    0,
                    (int) ConstraintAnchorType.Left,
                    7.Px());
                
                // Width 0 is ConstraintLayout's match-constraint size. The caption is centered on
                // the same guideline and starts 10 px to the right of the logo.
                x.ConstrainWidth(_headerLabel, 0);
                x.ConstrainHeight(_headerLabel, WrapContent);
                x.Connect(_headerLabel.Id,
                    (int) ConstraintAnchorType.Top,
                    _collapsedHeaderView.GetGuidelineId("y50"),
                    (int) ConstraintAnchorType.Top);
                x.Connect(_headerLabel.Id,
                    (int) ConstraintAnchorType.Bottom,
                    _collapsedHeaderView.GetGuidelineId("y50"),
                    (int) ConstraintAnchorType.Bottom);
                x.Connect(_headerLabel.Id,
                    (int) ConstraintAnchorType.Left,
                    collapsedHeaderLogoImageView.Id,
                    (int) ConstraintAnchorType.Right,
                    10.Px());

                x.ApplyTo(_collapsedHeaderView);
            });
        }

        /// <summary>
        /// Adds the person view fully transparent and sizes it to the whole card from the top-left
        /// corner in both sets, so toggling sets never moves it. ShowPersonView and HidePersonView
        /// control whether it is visible.
        /// </summary>
        private void InitPersonView()
        {
            _personView = new PersonView(Context) {Alpha = 0};
            AddViewWithId(_personView);
            ContentDisplayedConstraintSet.With(x =>
            {
                x.Connect(_personView.Id,
                    (int) ConstraintAnchorType.Left,
                    0,
                    (int) ConstraintAnchorType.Left);
                x.Connect(_personView.Id,
                    (int) ConstraintAnchorType.Top,
                    0,
                    (int) ConstraintAnchorType.Top);
                x.ConstrainWidth(_personView, CardWidth.Percent(100));
                x.ConstrainHeight(_personView, CardHeight.Percent(100));
            });

            ContentHiddenConstraintSet.With(x =>
            {
                x.Connect(_personView.Id,
                    (int) ConstraintAnchorType.Left,
                    0,
                    (int) ConstraintAnchorType.Left);
                x.Connect(_personView.Id,
                    (int) ConstraintAnchorType.Top,
                    0,
                    (int) ConstraintAnchorType.Top);
                x.ConstrainWidth(_personView, CardWidth.Percent(100));
                x.ConstrainHeight(_personView, CardHeight.Percent(100));
            });
        }

        /// <summary>
        /// The flip button is added only when the card has at least one qualification and is in
        /// Display mode; otherwise _flipView is not assigned here. The logo below is added in every
        /// case.
        /// </summary>
        private void InitBottomView()
        {
            if (CardModel.RefQualiList.NotNullAndAny() && this.ViewMode == CardViewMode.Display)
            {
                var flagColor = new ColorInfo("#FFC10E");
                _flipView = new CardFlipView(Context, flagColor, AppColor.White.Color, CardWidth.Percent(flipViewPercentWidth),
                    CardHeight);

                _flipView.BringToFront();
                AddViewWithId(_flipView);

                // Tapping the flip button forwards to OnFlipButtonTapped when a handler is set.
                _flipView.Click += (s, e) => { OnFlipButtonTapped?.Invoke(); };
                ContentDisplayedConstraintSet.With(x =>
                {
                    x.ConstrainWidth(_flipView, CardWidth.Percent(flipViewPercentWidth));
                    x.ConstrainHeight(_flipView, _flipView.ActualHeight);
                    // Left and right both connect to the same center guideline, which centers the
                    // button horizontally. The bottom gap is 3.5 percent of card width, about 10.5
                    // px on a 300 px card.
                    x.Connect(_flipView.Id,
                        (int) ConstraintAnchorType.Left,
                        _centerXGuideDisplayed,
                        (int) ConstraintAnchorType.Left);
                    x.Connect(_flipView.Id,
                        (int) ConstraintAnchorType.Right,
                        _centerXGuideDisplayed,
                        (int) ConstraintAnchorType.Right);
                    x.Connect(_flipView.Id,
                        (int) ConstraintAnchorType.Bottom,
                        0,
                        (int) ConstraintAnchorType.Bottom,
                        CardWidth.Percent(3.5f));
                });

                // Same placement in the hidden set, using that set's own guideline id.
                ContentHiddenConstraintSet.With(x =>
                {
                    x.ConstrainWidth(_flipView, CardWidth.Percent(flipViewPercentWidth));
                    x.ConstrainHeight(_flipView, _flipView.ActualHeight);
                    x.Connect(_flipView.Id,
                        (int) ConstraintAnchorType.Left,
                        _centerXGuideHidden,
                        (int) ConstraintAnchorType.Left);
                    x.Connect(_flipView.Id,
                        (int) ConstraintAnchorType.Right,
                        _centerXGuideHidden,
                        (int) ConstraintAnchorType.Right);
                    x.Connect(_flipView.Id,
                        (int) ConstraintAnchorType.Bottom,
                        0,
                        (int) ConstraintAnchorType.Bottom,
                        CardWidth.Percent(3.5f));
                });
            }

            TALTENEXLogoImageView = new ImageView(Context);
            TALTENEXLogoImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            TALTENEXLogoImageView.SetBackgroundColor(AppColor.Transparent.Color);
            AddViewWithId(TALTENEXLogoImageView);
            TALTENEXLogoImageView.SetImageResource(Resource.Drawable.taltenex_logo_high_res);
            // All four values are percentages of CardHeight, so the logo stays square. For a 200
            // px tall card, Display mode gives 10 px right and bottom margins and a 40 px square;
            // other modes give 14 px and 44 px.
            ANLayoutConstraints.Activate(
                TALTENEXLogoImageView.ConstrainRight(CardHeight.Percent(this.ViewMode == CardViewMode.Display ? 5 : 7)),
                TALTENEXLogoImageView.ConstrainBottom(CardHeight.Percent(this.ViewMode == CardViewMode.Display ? 5 : 7)),
                TALTENEXLogoImageView.ConstrainHeight(CardHeight.Percent(this.ViewMode == CardViewMode.Display ? 20 : 22)),
                TALTENEXLogoImageView.ConstrainWidth(CardHeight.Percent(this.ViewMode == CardViewMode.Display ? 20 : 22))
            );
        }

        /// <summary>
        /// Thin wrappers that pass the person view or the flip button, with the animated flag, to
        /// the base class's ShowSubview and HideSubview.
        /// </summary>
        private void ShowPersonView(bool animated)
        {
            ShowSubview(_personView, animated);
        }

        private void HidePersonView(bool animated)
        {
            HideSubview(_personView, animated);
        }

        private void ShowBottomView(bool animated)
        {
            ShowSubview(_flipView, animated);
        }

        private void HideBottomView(bool animated)
        {
            HideSubview(_flipView, animated);
        }

        /// <summary>
        /// Collapsed state hides the person view's title and fades the top strip in over 300.
        /// HideCollapsedContent does the reverse, so the title and the strip alternate. TitleLabel
        /// is only set once the person view has been attached and has run InitView.
        /// </summary>
        public override void ShowCollapsedContent()
        {
            _personView.TitleLabel.Hide();
            _collapsedHeaderView?.FadeAlphaTo(1, 300);
        }

        public override void HideCollapsedContent()
        {
            _collapsedHeaderView?.FadeAlphaTo(0, 300);
            _personView.TitleLabel.Show();
        }

        /// <summary>
        /// Creates the info toast only if DidShowFullScreenInfoToast is false, then animates in the
        /// flip button, person view and toast.
        /// </summary>
        public override void ShowExpandedContent()
        {
            if (!DidShowFullScreenInfoToast)
            {
                InitFullScreenInfoToastView();
            }
            
            ShowBottomView(true);
            ShowPersonView(true);
            ShowFullScreenInfoToastView(true);
        }

        /// <summary>
        /// Only the flip button is hidden with animation; the person view and the toast disappear
        /// at once.
        /// </summary>
        public override void HideExpandedContent()
        {
            SSLogger.Log("RefereeIDCardView.HideExpandedContent");
            HideBottomView(true);
            HidePersonView(false);
            HideFullScreenInfoToastView(false);
        }

        /// <summary>
        /// Shows the same content as the expanded state but without animation, and keeps the info
        /// toast hidden.
        /// </summary>
        public override void ShowDisplayedContent()
        {
            ShowPersonView(false);
            ShowBottomView(false);
            HideFullScreenInfoToastView(false);
        }
        
        /// <summary>
        /// Refreshes the image only when the model is a RefereeCardDTO (the as cast yields null
        /// otherwise), its person ID equals cardOwnerPersonID and its image URL has visible
        /// characters. The null-conditional calls skip the update if the person view or its image
        /// view is not built yet; ProfileImageView is set only in PersonView.InitView.
        /// </summary>
        public override void ReloadProfileImageIfNeeded(CardModel cardModel, long cardOwnerPersonID, long loggedInPersonID)
        {
            var refereeCard = cardModel as RefereeCardDTO;
            if (refereeCard != null)
            {
                if (refereeCard.Person.ID == cardOwnerPersonID)
                {
                    if (refereeCard.Person.ImageUrl.HasVisibleCharacters())
                    {
                        _personView?.ProfileImageView?.SetImage(refereeCard.Person.ImageUrl.ToUri(),
                            AppResources.GetProfileDummyImageDrw());
                    }
                }
            }
        }

        /// <summary>
        /// Full-card overlay with the title, profile image and text blocks. Its layout reads sizes
        /// and data from the RefereeIDCardView that contains it, so it can only be built after it
        /// is attached.
        /// </summary>
        private class PersonView : SSConstraintLayout
        {
            private TextView label;
            public bool HasProfileImage { get; set; }
            public RoundedImageView ProfileImageView { get; private set; }
            public FDKLabel TitleLabel { get; private set; }

            /// <summary>
            /// Explicit cast of Parent: it yields null before the view is attached and throws
            /// InvalidCastException if the parent is any other type.
            /// </summary>
            private RefereeIDCardView ParentView => (RefereeIDCardView) Parent;

            /// <summary>
            /// Content is built on attachment because InitView reads ParentView, which needs Parent
            /// to be set.
            /// </summary>
            protected override void AddedToSuperview()
            {
                base.AddedToSuperview();

                InitView();
            }

            public PersonView(Context context) : base(context, true)
            {
            }

            /// <summary>
            /// Places the title at the top, the profile image on the left beneath it and three text
            /// blocks to its right. DefaultConstraintSet is applied only after every view has been
            /// added and constrained.
            /// </summary>
            private void InitView()
            {
                // Title font height is 5 percent of card height, 10 px for a 200 px tall card.
                var titleFontHeight = ParentView.CardHeight.Percent(5);
                TitleLabel = new FDKLabel(Context)
                {
                    Id = NextControlId()
                };

                // Two uppercased runs from TXT.Get, the first in SemiBold and the second in Thin,
                // both in the parent's primary text color.
                TitleLabel.AddAttributedText(TXT.Get("taltenex_short").ToUpper(), AppResources.GetFont(MontserratFontWeight.SemiBold),
                    titleFontHeight, ParentView.CardPrimaryTextColor);
                TitleLabel.AddAttributedText(TXT.Get("referee").ToUpper(), AppResources.GetFont(MontserratFontWeight.Thin),
                    titleFontHeight, ParentView.CardPrimaryTextColor);

                TitleLabel.RenderAttributedText();
                TitleLabel.Gravity = GravityFlags.CenterHorizontal;
                AddViewWithId(TitleLabel);
                
                // Starts hidden; the card's HideCollapsedContent shows it.
                TitleLabel.Hide();

                ANLayoutConstraints.Activate(
                    TitleLabel.ConstrainTop(ParentView.CardHeight.Percent(5)),
                    TitleLabel.ConstrainCenterX(),
                    TitleLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                );

                ProfileImageView = new RoundedImageView(Context)
                {
                    BorderColor = (int) AppColor.White.Color,
                    CornerRadius = (float) StyleManager.CornerRadius.ListCell,
                    BorderWidth = 3.Px()
                };
                
                ProfileImageView.SetRoundedBackground(
                    AppColor.FromRGB(239, 239, 239).ToColor(),
                    AppColor.White.Color,
                    3.Px(),
                    (float) StyleManager.CornerRadius.ListCell);

                ProfileImageView.SetScaleType(ImageView.ScaleType.Center);
                ProfileImageView.OutlineProvider = ViewOutlineProvider.Background;
                ProfileImageView.ClipToOutline = true;
                AddViewWithId(ProfileImageView);
                // The left inset is 11 percent of card height in Display mode and the tile side
                // margin otherwise. The image is 20 percent of card width wide, 45 percent of card
                // height tall, and sits 4 percent of card width below the title.
                ANLayoutConstraints.Activate(
                    ProfileImageView.ConstrainLeft(ParentView.ViewMode == CardViewMode.Display ? ParentView.CardHeight.Percent(11) : StyleManager.Dimension.TileTitleSideMargin),
                    ProfileImageView.ConstrainTopToBottom(TitleLabel, ParentView.CardWidth.Percent(4)),
                    ProfileImageView.ConstrainWidth(ParentView.CardWidth.Percent(20)),
                    ProfileImageView.ConstrainHeight(ParentView.CardHeight.Percent(45))
                );

                label = new TextView(Context);
                label.SetTextSize(ComplexUnitType.Px, ParentView.CardHeight.Percent(5));
                label.SetLineSpacing(2.Px(), 1);
                label.SetSingleLine(false);
                AddViewWithId(label);

                // Four lines: ExamCityUnion, the uppercased full name in SemiBold, a fixed
                // heading, then RefArea in SemiBold.
                label.TextFormatted = new SpannableTextBuilder()
                    .Append(ParentView.CardModel.ExamCityUnion,
                        TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)),
                        new ForegroundColorSpan(AppColor.White.Color))
                    .AppendNewLine()
                    .Append(ParentView.CardModel.Person.FullName.ToUpper(),
                        TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)),
                        new ForegroundColorSpan(AppColor.White.Color))
                    .AppendNewLine()
                    .Append("Dommerområde",
                        TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)),
                        new ForegroundColorSpan(AppColor.White.Color))
                    .AppendNewLine()
                    .Append(ParentView.CardModel.RefArea,
                        TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)),
                        new ForegroundColorSpan(AppColor.White.Color))
                    .Build();

                // Main text block, 70 percent of card width, starting 4 percent of card width to
                // the right of the image and the same distance below the title.
                DefaultConstraintSet.With(x =>
                {
                    x.ConstrainWidth(label, ParentView.CardWidth.Percent(70));
                    x.ConstrainHeight(label, WrapContent);
                    x.Connect(label.Id,
                        (int) ConstraintAnchorType.Left,
                        ProfileImageView.Id,
                        (int) ConstraintAnchorType.Right,
                        ParentView.CardWidth.Percent(4));
                    x.Connect(label.Id,
                        (int) ConstraintAnchorType.Top,
                        TitleLabel.Id,
                        (int) ConstraintAnchorType.Bottom,
                        ParentView.CardWidth.Percent(4));
                });

                var leftLabel = new TextView(Context);
                // Size unit 0 is Android's pixel unit, the same unit as ComplexUnitType.Px used
                // for the main block.
                leftLabel.SetTextSize(0, ParentView.CardHeight.Percent(5));
                leftLabel.SetLineSpacing(2.Px(), 1);
                leftLabel.SetSingleLine(false);
                AddViewWithId(leftLabel);

                leftLabel.TextFormatted = new SpannableTextBuilder()
                    .Append("Dommer nr.",
                        TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)),
                        new ForegroundColorSpan(AppColor.White.Color))
                    .AppendNewLine()
                    .Append(ParentView.CardModel.Number.ToString(),
                        TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)),
                        new ForegroundColorSpan(AppColor.White.Color))
                    .Build();

                var rightLabel = new TextView(Context);
                rightLabel.SetTextSize(0, ParentView.CardHeight.Percent(5));
                rightLabel.SetLineSpacing(2.Px(), 1);
                rightLabel.SetSingleLine(false);
                AddViewWithId(rightLabel);

                // The exam date is written as a two-digit day, two-digit month and four-digit year
                // separated by dashes.
                rightLabel.TextFormatted = new SpannableTextBuilder()
                    .Append("Eksamensdato", TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)),
                        new ForegroundColorSpan(AppColor.White.Color))
                    .AppendNewLine()
                    .Append(ParentView.CardModel.ExamDate.ToString("dd-MM-yyyy"),
                        TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)),
                        new ForegroundColorSpan(AppColor.White.Color))
                    .Build();

                DefaultConstraintSet.With(x =>
                {
                    // The left block has a fixed width and height of 22 percent of card width and
                    // sits 1 percent of card width below the main text. The right block starts 4
                    // percent of card width to its right, on the same top line.
                    x.ConstrainWidth(leftLabel, ParentView.CardWidth.Percent(22));
                    x.ConstrainHeight(leftLabel, ParentView.CardWidth.Percent(22));
                    x.Connect(leftLabel.Id,
                        (int) ConstraintAnchorType.Left,
                        ProfileImageView.Id,
                        (int) ConstraintAnchorType.Right,
                        ParentView.CardWidth.Percent(4));
                    x.Connect(leftLabel.Id,
                        (int) ConstraintAnchorType.Top,
                        label.Id,
                        (int) ConstraintAnchorType.Bottom,
                        ParentView.CardWidth.Percent(1));
                });

                DefaultConstraintSet.With(x =>
                {
                    x.ConstrainWidth(rightLabel, ParentView.CardWidth.Percent(70));
                    x.ConstrainHeight(rightLabel, WrapContent);
                    x.Connect(rightLabel.Id,
                        (int) ConstraintAnchorType.Left,
                        leftLabel.Id,
                        (int) ConstraintAnchorType.Right,
                        ParentView.CardWidth.Percent(4));
                    x.Connect(rightLabel.Id,
                        (int) ConstraintAnchorType.Top,
                        label.Id,
                        (int) ConstraintAnchorType.Bottom,
                        ParentView.CardWidth.Percent(1));
                });

                // Loads the image or wires its tap before the collected constraints are applied to
                // this layout.
                UpdateProfileImage();
                DefaultConstraintSet.ApplyTo(this);
            }

            /// <summary>
            /// With a URL that has visible characters, the image is loaded with the dummy profile
            /// drawable passed alongside it, and HasProfileImage becomes true. Otherwise the flag
            /// is false and a tap on the image forwards to the card's OnProfileImageTapped, so the
            /// tap is wired only when there is no image.
            /// </summary>
            public void UpdateProfileImage()
            {
                if (ParentView.CardModel.Person.ImageUrl.HasVisibleCharacters())
                {
                    ProfileImageView.SetImage(ParentView.CardModel.Person.ImageUrl.ToUri(),
                        AppResources.GetProfileDummyImageDrw());
                    HasProfileImage = true;
                }
                else
                {
                    HasProfileImage = false;
                    ProfileImageView.Click += (sender, e) => { ParentView.OnProfileImageTapped?.Invoke(); };
                }
            }
        }
    }
}
