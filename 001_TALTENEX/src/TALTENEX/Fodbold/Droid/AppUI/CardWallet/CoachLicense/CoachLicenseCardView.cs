/*
 * Builds the Android wallet card for a coach license by stacking several layers: a collapsed
 * background image, a rounded front image, an overlay with the coach's details, a collapsed header
 * and a flip button. Each layer is placed by two constraint sets registered on the base class,
 * "hidden" and "displayed". Each build path creates those sets first, adds subviews whose Init
 * methods write constraints into both sets, and then applies the displayed set. The nested overlay
 * reads the card model from its parent once it is attached. It reports image-load completion
 * through two flags that CardReadyForShare checks before raising OnRendered. The Show and Hide
 * overrides switch states by fading subviews and changing their stacking order.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using WalletLib.BLL;
using WalletLib.BLL.Models;
using ImageViews.Rounded;
using AndroidX.ConstraintLayout.Widget;
using ConstraintLayout = AndroidX.ConstraintLayout.Widget.ConstraintLayout;

using ConstraintSet = AndroidX.ConstraintLayout.Widget.ConstraintSet;
using constraint = AndroidX.ConstraintLayout.Widget.ConstraintSet;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense
{
    public class CoachLicenseCardView : CardViewBase
    {
        public CoachLicenseDTO? CardModel { get; set; }
        /// <summary>
        /// Raised by CardReadyForShare once both the front image and the profile image (or its
        /// absence) have been reported. The share flow can use it to know when every image in the
        /// card has loaded.
        /// </summary>
        public Action? OnRendered { get; set; }

        private SSConstraintLayout? _collapsedHeaderView;
        private TextView? _headerLabel;
        private RoundedImageView? detailedBackgroundImage;
        private ImageView? backgroundImage;
        /// <summary>
        /// Passed to Percent both for the flip view's own width and for its constraint width, so
        /// the two always agree.
        /// </summary>
        private int flipViewPercentWidth = 22;
        private CoachView? _coachView;
        public CardFlipView FlipView;
        /// <summary>
        /// Guideline ids returned by AddXGuideAtPercent at 50 percent, one per constraint set. The
        /// flip view connects both its left and right edges to the same guide, which centres it
        /// horizontally.
        /// </summary>
        private int _centerXGuideDisplayed;
        private int _centerXGuideHidden;
        /// <summary>
        /// Set by the overlay when the profile image has loaded or there is none to load. The
        /// initial false is what keeps OnRendered from firing early.
        /// </summary>
        private bool _profileImageRendered;
        /// <summary>
        /// Set only by the success callback of the front image load.
        /// </summary>
        private bool _BackgroundRendered;

        private long _hideAnimationDuration = 150;

        public CoachLicenseCardView(Context context, CoachLicenseDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
        }

        /// <summary>
        /// Collapsed variant: sky-blue fill, collapsed header, no flip view. InitRootConstraintSets
        /// must run before any Init method, because those methods write into the constraint sets it
        /// creates. ApplyTo must come after every view is added, because the sets refer to the
        /// views' ids.
        /// </summary>
        public override void Build()
        {
            base.Build();
            InitRootConstraintSets();
            float corderRadius = WalletUtils.GetCardCornerRadius(CardWidth);
            // Same rounded drawable as the other build paths, except that the fill is the app's
            // sky blue rather than a fixed RGB colour.
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.SkyBlue.Color, new Android.Graphics.Color(255, 255, 255, 40), CardWidth.Percent(0.3f), corderRadius);
            InitBackgroundImage();
            InitDetailedBackgroundImage();
            InitCoachView();
            InitCollapsedHeader();
            Elevation = 5.Px();

            ContentDisplayedConstraintSet.ApplyTo(this);
            this.ClipToBackground();

            // Hidden without animation so the first frame shows only the background image and the
            // header. The coach view already starts at alpha 0.
            HideDetailedBackground(false);
            HideCoachView(false);
            HideFullScreenInfoToastView(false);
        }

        /// <summary>
        /// Displayed variant: adds the flip button in place of the collapsed header, then hides the
        /// detailed image, the flip button and the overlay until ShowDisplayedContent fades them
        /// in.
        /// </summary>
        public override void BuildDisplayed()
        {
            base.BuildDisplayed();
            InitRootConstraintSets();
            float corderRadius = WalletUtils.GetCardCornerRadius(CardWidth);
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(new Android.Graphics.Color(26, 71, 135), new Android.Graphics.Color(255, 255, 255, 40), CardWidth.Percent(0.3f), corderRadius);
            InitBackgroundImage();
            InitDetailedBackgroundImage();
            InitCoachView();
            // Must follow InitRootConstraintSets, because it reads _centerXGuideDisplayed and
            // _centerXGuideHidden, which that method assigns.
            InitFlipView();


            ContentDisplayedConstraintSet.ApplyTo(this);
            this.ClipToBackground();

            HideDetailedBackground(false);
            HideFlipView(false);
            HideCoachView(false);
        }

        /// <summary>
        /// Image for sharing: uses the base's displayed build but skips the collapsed background
        /// image and the flip button, and makes no Hide calls. The detailed image therefore stays
        /// visible, and the overlay keeps the alpha 0 set in InitCoachView.
        /// </summary>
        public void BuildToShare()
        {
            base.BuildDisplayed();
            InitRootConstraintSets();
            float corderRadius = WalletUtils.GetCardCornerRadius(CardWidth);
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(new Android.Graphics.Color(26, 71, 135), new Android.Graphics.Color(255, 255, 255, 40), CardWidth.Percent(0.3f), corderRadius);
            InitDetailedBackgroundImage();
            InitCoachView();

            ContentDisplayedConstraintSet.ApplyTo(this);
            this.ClipToBackground();
        }

        /// <summary>
        /// Both constraint sets place the header the same way, full card width and 50 px tall,
        /// pinned to the top. Its place does not change between states; only its alpha is faded.
        /// </summary>
        private void InitCollapsedHeader()
        {
            _collapsedHeaderView = new SSConstraintLayout(Context, true);
            AddViewWithId(_collapsedHeaderView);
            // The guide "y50" sits halfway down the header. Pinning a child's top and bottom to
            // that single line centres the child vertically on it.
            _collapsedHeaderView.AddYGuideAtPercent(50, "y50");
            ContentHiddenConstraintSet.With(x =>
            {
                x.ConstrainWidth(_collapsedHeaderView!, CardWidth);
                x.ConstrainHeight(_collapsedHeaderView!, 50.Px());
                x.Connect(_collapsedHeaderView!.GetIdx(), ViewHelper.ViewTop, constraint.ParentId, ViewHelper.ViewTop);
                x.Connect(_collapsedHeaderView!.GetIdx(), ViewHelper.ViewLeft, constraint.ParentId, ViewHelper.ViewLeft);
                x.Connect(_collapsedHeaderView!.GetIdx(), ViewHelper.ViewRight, constraint.ParentId, ViewHelper.ViewRight);
            });

            ContentDisplayedConstraintSet.With(x =>
            {
                x.ConstrainWidth(_collapsedHeaderView!, CardWidth);
                x.ConstrainHeight(_collapsedHeaderView!, 50.Px());
                x.Connect(_collapsedHeaderView!.GetIdx(), ViewHelper.ViewTop, constraint.ParentId, ViewHelper.ViewTop);
                x.Connect(_collapsedHeaderView!.GetIdx(), ViewHelper.ViewLeft, constraint.ParentId, ViewHelper.ViewLeft);
                x.Connect(_collapsedHeaderView!.GetIdx(), ViewHelper.ViewRight, constraint.ParentId, ViewHelper.ViewRight);
            });

            var collapsedHeaderLogoImageView = new ImageView(Context);
            collapsedHeaderLogoImageView.SetImageResource(Resource.Drawable.white_logo_wallet);
            _collapsedHeaderView.AddViewWithId(collapsedHeaderLogoImageView);

            // The label's text is replaced below by a spannable built from the model, so only its
            // style and gravity come from the factory.
            _headerLabel = new TextViewFactory<ConstraintLayout.LayoutParams>().Create(Context, CardWalletStyleManager.TextStyle.RegularWhite(13), GravityFlags.Left);

            var titleText = new SpannableTextBuilder();
            // First line is the license type name in semibold. The second line is the person's
            // full name in the regular weight at 0.85 relative size.
            titleText.Append(CardModel!.TypeName, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(StyleManager.AppColor.White.Color));
            titleText.AppendNewLine();
            titleText.Append(CardModel.Person.FullName, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan(StyleManager.AppColor.White.Color), new RelativeSizeSpan(0.85f));
            _headerLabel.TextFormatted = titleText.Build();
            _collapsedHeaderView.AddViewWithId(_headerLabel);


            // The logo is a 26 px square 7 px from the left edge. The label starts 10 px to the
            // right of the logo.
            _collapsedHeaderView.DefaultConstraintSet.With(x =>
            {
                x.ConstrainWidth(collapsedHeaderLogoImageView, 26.Px());
                x.ConstrainHeight(collapsedHeaderLogoImageView, 26.Px());

                x.Connect(collapsedHeaderLogoImageView.GetIdx(), ViewHelper.ViewTop, _collapsedHeaderView.GetGuidelineId("y50"), ViewHelper.ViewTop);
                x.Connect(collapsedHeaderLogoImageView.GetIdx(), ViewHelper.ViewBottom, _collapsedHeaderView.GetGuidelineId("y50"), ViewHelper.ViewBottom);
                x.Connect(collapsedHeaderLogoImageView.GetIdx(), ViewHelper.ViewLeft, LayoutParams.ParentId, ViewHelper.ViewLeft, 7.Px());

                // A width of 0 means match-constraints in a ConstraintSet, so the label's width
                // comes from its connections rather than its text.
                x.ConstrainWidth(_headerLabel, 0);
                x.ConstrainHeight(_headerLabel, LayoutParams.WrapContent);
                x.Connect(_headerLabel.GetIdx(), ViewHelper.ViewTop, _collapsedHeaderView.GetGuidelineId("y50"), ViewHelper.ViewTop);
                x.Connect(_headerLabel.GetIdx(), ViewHelper.ViewBottom, _collapsedHeaderView.GetGuidelineId("y50"), ViewHelper.ViewBottom);
                x.Connect(_headerLabel.GetIdx(), ViewHelper.ViewLeft, collapsedHeaderLogoImageView.GetIdx(), ViewHelper.ViewRight, 10.Px());


                // Applied inside the With block, after every constraint for the header's children
                // has been set.
                x.ApplyTo(_collapsedHeaderView);
            });

        }

        /// <summary>
        /// Sized to the full card. ScaleType.Center draws the image at its own size, centred,
        /// without scaling.
        /// </summary>
        private void InitBackgroundImage()
        {
            backgroundImage = new ImageView(Context);
            backgroundImage.LayoutParameters = new ViewGroup.LayoutParams(CardWidth, CardHeight);
            backgroundImage.SetImage(CardModel!.WalletCollapseImgUrl.ToUri());
            backgroundImage.SetScaleType(ImageView.ScaleType.Center);
            backgroundImage.ClipToBackground();
            AddViewWithId(backgroundImage);
        }

        /// <summary>
        /// The corners are rounded with the same radius as the card background, so the image
        /// matches the card's outline.
        /// </summary>
        private void InitDetailedBackgroundImage()
        {
            float corderRadius = WalletUtils.GetCardCornerRadius(CardWidth);

            detailedBackgroundImage = new RoundedImageView(Context);
            detailedBackgroundImage.LayoutParameters = new ViewGroup.LayoutParams(CardWidth, CardHeight);
            detailedBackgroundImage.ClipToBackground();
            detailedBackgroundImage.SetScaleType(ImageView.ScaleType.Center);
            detailedBackgroundImage.SetCornerRadius(corderRadius, corderRadius, corderRadius, corderRadius);
            // Added to the layout before loading starts. The success callback then sets the flag
            // and checks readiness, while the error callback does nothing, so a failed load leaves
            // _BackgroundRendered false.
            AddViewWithId(detailedBackgroundImage);
            detailedBackgroundImage.LoadFromUri(CardModel!.FrontCardImgUrl.ToUri(), b =>
            {
                _BackgroundRendered = true;
                CardReadyForShare();
            }, e => { });
        }

        /// <summary>
        /// The button starts at alpha 0 and forwards clicks to OnFlipButtonTapped. In both sets it
        /// is centred on that set's 50 percent guide, sits 2.5 percent of the card width above the
        /// bottom, and takes its height from FlipView.ActualHeight.
        /// </summary>
        private void InitFlipView()
        {
            var flipViewHoverColor = new ColorInfo("#FFC10E");
            FlipView = new CardFlipView(Context, flipViewHoverColor, StyleManager.AppColor.White.Color, CardWidth.Percent(flipViewPercentWidth), CardHeight);

            FlipView.Alpha = 0;
            AddViewWithId(FlipView);

            //Event handlers
            FlipView.Click += (s, e) => OnFlipButtonTapped?.Invoke();

            ContentDisplayedConstraintSet.With(x =>
            {
                x.ConstrainWidth(FlipView, CardWidth.Percent(flipViewPercentWidth));
                x.ConstrainHeight(FlipView, FlipView.ActualHeight);
                x.Connect(FlipView.GetIdx(), ViewHelper.ViewLeft, _centerXGuideDisplayed, ViewHelper.ViewLeft);
                x.Connect(FlipView.GetIdx(), ViewHelper.ViewRight, _centerXGuideDisplayed, ViewHelper.ViewRight);
                x.Connect(FlipView.GetIdx(), ViewHelper.ViewBottom, ConstraintLayout.LayoutParams.ParentId, ViewHelper.ViewBottom, CardWidth.Percent(2.5f));
            });

            ContentHiddenConstraintSet.With(x =>
            {
                x.ConstrainWidth(FlipView, CardWidth.Percent(flipViewPercentWidth));
                x.ConstrainHeight(FlipView, FlipView.ActualHeight);
                x.Connect(FlipView.GetIdx(), ViewHelper.ViewLeft, _centerXGuideHidden, ViewHelper.ViewLeft);
                x.Connect(FlipView.GetIdx(), ViewHelper.ViewRight, _centerXGuideHidden, ViewHelper.ViewRight);
                x.Connect(FlipView.GetIdx(), ViewHelper.ViewBottom, ConstraintLayout.LayoutParams.ParentId, ViewHelper.ViewBottom, CardWidth.Percent(2.5f));
            });
        }


        /// <summary>
        /// Every build path calls this method, and each call creates and registers fresh "hidden"
        /// and "displayed" sets. The Init methods that follow always write into the newest pair.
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
        /// The overlay covers the whole card in both sets and starts at alpha 0. Its content is
        /// built later, in AddedToSuperview, once AddViewWithId attaches it.
        /// </summary>
        private void InitCoachView()
        {
            _coachView = new CoachView(Context);
            _coachView.Alpha = 0;
            AddViewWithId(_coachView);

            ContentDisplayedConstraintSet.With(x =>
            {
                x.Connect(_coachView.GetIdx(), ViewHelper.ViewLeft, constraint.ParentId, ViewHelper.ViewLeft);
                x.Connect(_coachView.GetIdx(), ViewHelper.ViewTop, constraint.ParentId, ViewHelper.ViewTop);
                x.ConstrainWidth(_coachView, CardWidth.Percent(100));
                x.ConstrainHeight(_coachView, CardHeight.Percent(100));
            });

            ContentHiddenConstraintSet.With(x =>
            {
                x.Connect(_coachView.GetIdx(), ViewHelper.ViewLeft, constraint.ParentId, ViewHelper.ViewLeft);
                x.Connect(_coachView.GetIdx(), ViewHelper.ViewTop, constraint.ParentId, ViewHelper.ViewTop);
                x.ConstrainWidth(_coachView, CardWidth.Percent(100));
                x.ConstrainHeight(_coachView, CardHeight.Percent(100));
            });
        }

        public void CardReadyForShare()
        {
            // OnRendered fires only after the front image has loaded and the profile image has loaded or is absent;
            // each load callback calls this, so whichever finishes last triggers it. The load
            // error callbacks do nothing, so a failed load never raises it.
            if (!_BackgroundRendered || !_profileImageRendered)
            {
                return;
            }

            OnRendered?.Invoke();
        }


        /// <summary>
        /// Thin wrappers over the base's ShowSubview and HideSubview. The null-forgiving operators
        /// assume the matching Init method has already run.
        /// </summary>
        private void ShowBackground(bool animated) => ShowSubview(backgroundImage!, animated);

        private void HideBackground(bool animated) => HideSubview(backgroundImage!, animated);

        private void ShowDetailedBackground(bool animated) => ShowSubview(detailedBackgroundImage!, animated);

        private void HideDetailedBackground(bool animated) => HideSubview(detailedBackgroundImage!, animated);

        private void ShowFlipView(bool animated) => ShowSubview(FlipView, animated);

        private void HideFlipView(bool animated) => HideSubview(FlipView, animated);

        private void ShowCoachView(bool animated) => ShowSubview(_coachView!, animated);

        private void HideCoachView(bool animated) => HideSubview(_coachView!, animated);

        /// <summary>
        /// Sets stacking order: each BringToFront puts its view above the previous one. The
        /// collapsed header therefore ends on top, then the overlay, then the background image.
        /// </summary>
        void ShowBasicBackground()
        {
            backgroundImage!.BringToFront();
            _coachView!.BringToFront();
            _collapsedHeaderView!.BringToFront();
        }

        /// <summary>
        /// The detailed image is made visible at once, then the detailed image, the overlay and the
        /// toast are raised in that order, so the toast ends topmost.
        /// </summary>
        void ShowDetailedBackground()
        {
            ShowDetailedBackground(animated: false);
            detailedBackgroundImage!.BringToFront();
            _coachView!.BringToFront();
            FullScreenInfoToastView!.BringToFront();

        }

        /// <summary>
        /// Fades over 300 ms. The null-conditional makes this a no-op on cards built without a
        /// header, such as those from BuildDisplayed or BuildToShare.
        /// </summary>
        public override void ShowCollapsedContent() => _collapsedHeaderView?.FadeAlphaTo(alpha: 1f, duration: 300);

        public override void HideCollapsedContent() => _collapsedHeaderView?.FadeAlphaTo(alpha: 0f, duration: 300);

        /// <summary>
        /// InitFullScreenInfoToastView must run before ShowDetailedBackground, because the latter
        /// dereferences FullScreenInfoToastView to bring it to front. The
        /// DidShowFullScreenInfoToast guard avoids creating it again.
        /// </summary>
        public override void ShowExpandedContent()
        {
            if (!DidShowFullScreenInfoToast)
            {
                InitFullScreenInfoToastView();
            }
            ShowDetailedBackground();
            ShowCoachView(animated: false);
            ShowFullScreenInfoToastView(animated: true);
        }

        /// <summary>
        /// Returns to the basic stacking order and hides the expanded-only views immediately,
        /// without animation.
        /// </summary>
        public override void HideExpandedContent()
        {
            ShowBasicBackground();
            HideFlipView(animated: false);
            HideCoachView(animated: false);
            HideFullScreenInfoToastView(animated: false);
        }

        /// <summary>
        /// Fades in the detailed image, the overlay and the flip button, while the toast is hidden
        /// at once.
        /// </summary>
        public override void ShowDisplayedContent()
        {
            ShowDetailedBackground(animated: true);
            ShowCoachView(animated: true);
            ShowFlipView(animated: true);
            HideFullScreenInfoToastView(animated: false);

        }

        /// <summary>
        /// The image is replaced only when the model is a coach license owned by cardOwnerPersonID
        /// and its URL has visible characters. SetImage is used instead of LoadFromUri, so neither
        /// readiness flag changes and OnRendered is not raised again.
        /// </summary>
        public override void ReloadProfileImageIfNeeded(CardModel cardModel, long cardOwnerPersonID, long loggedInPersonID)
        {
            if (cardModel is CoachLicenseDTO licenseCard && licenseCard.Person.ID == cardOwnerPersonID && licenseCard.Person.ImageUrl.HasVisibleCharacters())
            {
                _coachView?.ProfileImageView?.SetImage(licenseCard.Person.ImageUrl.ToUri());
            }
        }

        /// <summary>
        /// Overlay that fills the card. It builds its content when attached, because it needs the
        /// parent's model and card width.
        /// </summary>
        private class CoachView : SSConstraintLayout
        {
            /// <summary>
            /// The cast assumes the direct parent is a CoachLicenseCardView; any other parent
            /// throws InvalidCastException.
            /// </summary>
            private CoachLicenseCardView ParentView => (CoachLicenseCardView)Parent!;
            public ImageView? ProfileImageView { get; private set; }
            public Action<Tuple<Bitmap, ProfileImageViewImageType, string, long>>? ProfileImagePickedAction { get; set; }
            /// <summary>
            /// Stays 1 until AddedToSuperview sets it. Both render methods run after that
            /// assignment, so their RelativeSizeSpans use the computed value.
            /// </summary>
            public float PreviewScaleFactor { get; protected set; } = 1;

            public CoachView(Context context) : base(context)
            {
            }

            protected override void AddedToSuperview()
            {
                base.AddedToSuperview();
                // Example: CardWidth 900 with an aspect ratio of 1.5 gives 600. On a screen 1200
                // wide, 600 × 100 / 1200 / 100 gives a scale of 0.5. The arithmetic is in float,
                // so a zero screen width yields infinity rather than throwing.
                float creditCardAspectRatio = ParentView.CardWidth / SizeFormat.CreditCard.AspectRatio();
                PreviewScaleFactor = creditCardAspectRatio * 100 / Screen.Width / 100;
                // Only a person with a positive ID gets the info overlay, which reports its own
                // image load. Otherwise the profile flag is set at once, so OnRendered then waits
                // only on the front image.
                if (ParentView.CardModel!.Person != null && ParentView.CardModel.Person.ID > 0)
                {
                    RenderInfoOverlayView();
                }
                else
                {
                    ParentView._profileImageRendered = true;
                    ParentView.CardReadyForShare();
                }

                // Added after the info overlay, so as the later child it draws over the coach
                // details.
                if (!ParentView.CardModel.IsValid)
                {
                    RenderInvalidOverlayView();
                }
            }

            /// <summary>
            /// Vertical weights of 30, 52 and 8 out of a WeightSum of 100. With a card 600 tall,
            /// that gives a 180 px gap, a 312 px band and a 48 px spacer, with the last 60 px left
            /// empty.
            /// </summary>
            private void RenderInvalidOverlayView()
            {
                var contentContainerView = new LinearLayout(Context);
                contentContainerView.Orientation = Orientation.Vertical;
                contentContainerView.WeightSum = 100;
                AddViewWithId(contentContainerView);
                contentContainerView.FillLayout();

                var topSpacerView = new FrameLayout(Context);
                topSpacerView.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, dp.zero, 30);
                contentContainerView.AddView(topSpacerView);

                var invalidView = new FrameLayout(Context);
                invalidView.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, dp.zero, 52);
                // Black at alpha 128, so the band darkens the card at roughly half opacity.
                invalidView.SetBackgroundColor(new Android.Graphics.Color(0, 0, 0, 128));
                contentContainerView.AddView(invalidView);

                var invalidTextView = new TextViewFactory<FrameLayout.LayoutParams>().Create(Context, TXT.Get("expired").ToUpper(), 0, 0, LP.MatchParent, LP.MatchParent, StyleManager.AppColor.White.Color, 40, false, GravityFlags.Center, true);
                invalidTextView.SetTypeface(TypefaceHelper.MontserratLight(Context), TypefaceStyle.Normal);
                invalidView.AddView(invalidTextView);

                var bottomSpacerView = new FrameLayout(Context);
                bottomSpacerView.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, dp.zero, 8);
                contentContainerView.AddView(bottomSpacerView);
            }

            /// <summary>
            /// Three rows with weights of 40, 46 and 14, which sum to 100. With a height of 600,
            /// that is 240, 276 and 84 px. The middle row carries the details and is inset 5
            /// percent of the card width on each side.
            /// </summary>
            void RenderInfoOverlayView()
            {
                var contentContainerView = new LinearLayout(Context);
                contentContainerView.Orientation = Orientation.Vertical;
                contentContainerView.WeightSum = 100;
                AddViewWithId(contentContainerView);
                contentContainerView.FillLayout();

                var topSpacerView = new FrameLayout(Context);
                topSpacerView.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, dp.zero, 40);
                contentContainerView.AddView(topSpacerView);

                var infoContainerView = new LinearLayout(Context);
                infoContainerView.Orientation = Orientation.Horizontal;
                infoContainerView.WeightSum = 100;
                infoContainerView.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, dp.zero, 46);
                (infoContainerView.LayoutParameters as LinearLayout.LayoutParams)!.With(x =>
                {
                    x.LeftMargin = ParentView.CardWidth.Percent(5);
                    x.RightMargin = ParentView.CardWidth.Percent(5);
                });
                contentContainerView.AddView(infoContainerView);

                var bottomSpacerView = new FrameLayout(Context);
                bottomSpacerView.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, dp.zero, 14);
                contentContainerView.AddView(bottomSpacerView);

                // Column weights for titles, values and photo. They sum to 100, so the three
                // columns fill the row's inner width exactly.
                int firstViewPercent = 27;
                int secondViewPercent = 47;
                int thirdViewPercent = 26;

                var infoTitlesContainer = new LinearLayout(Context);
                infoTitlesContainer.Orientation = Orientation.Vertical;
                infoTitlesContainer.WeightSum = 100;
                infoContainerView.AddView(infoTitlesContainer);
                // Set after AddView; assigning LayoutParameters replaces the params the container
                // gave the child and triggers a new layout.
                infoTitlesContainer.LayoutParameters = new LinearLayout.LayoutParams(dp.zero, LP.MatchParent, firstViewPercent);

                var infoValuesContainer = new LinearLayout(Context);
                infoValuesContainer.Orientation = Orientation.Vertical;
                infoValuesContainer.WeightSum = 100;
                infoContainerView.AddView(infoValuesContainer);
                infoValuesContainer.LayoutParameters = new LinearLayout.LayoutParams(dp.zero, LP.MatchParent, secondViewPercent);

                var profilePictureContainerView = new RelativeLayout(Context);
                profilePictureContainerView.SetBackgroundColor(new Android.Graphics.Color(0, 0, 0, 75));
                infoContainerView.AddView(profilePictureContainerView);
                profilePictureContainerView.LayoutParameters = new LinearLayout.LayoutParams(dp.zero, LP.MatchParent, thirdViewPercent);
                profilePictureContainerView.SetPadding(1.Px(), 1.Px(), 1.Px(), 1.Px());

                ProfileImageView = new ImageView(Context);
                ProfileImageView.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent);
                ProfileImageView.SetBackgroundColor(StyleManager.AppColor.FromRGBA(0, 0, 0, .3f).ToColor());
                ProfileImageView.SetScaleType(ImageView.ScaleType.CenterCrop);

                profilePictureContainerView.AddView(ProfileImageView);

                // With a URL, the profile flag is set only when the load succeeds, and the error
                // callback does nothing. Without one, the flag is set at once and the photo box
                // forwards taps to OnProfileImageTapped. That tap handler exists only when no
                // image was loaded.
                if (ParentView.CardModel!.Person?.ImageUrl.HasVisibleCharacters() == true)
                {
                    ProfileImageView!.LoadFromUri(ParentView.CardModel.Person?.ImageUrl.ToUri(), b => { ParentView._profileImageRendered = true; ParentView.CardReadyForShare(); }, b => { });
                }
                else
                {
                    profilePictureContainerView.Click += (sender, e) => ParentView.OnProfileImageTapped?.Invoke();
                    ParentView._profileImageRendered = true;
                    ParentView.CardReadyForShare();
                }

                // Five blocks, each with weight 20 out of 100 in both column containers. The title
                // and value rows therefore line up and fill each column. Only the name is bold.
                AddInfoBlock("Navn", "Name", ParentView.CardModel.Person?.FullName, infoTitlesContainer, infoValuesContainer, boldValue: true);
                AddInfoBlock("Fødselsdato", "Date of Birth", ParentView.CardModel.Person?.BirthDate.ToString("dd.MM.yyyy"), infoTitlesContainer, infoValuesContainer);
                AddInfoBlock("Fødested", "Place of Birth", ParentView.CardModel.BirthPlace, infoTitlesContainer, infoValuesContainer);
                AddInfoBlock("Licens nr.", "License no.", ParentView.CardModel.Number.EmptyIfZero(), infoTitlesContainer, infoValuesContainer);
                AddInfoBlock("Gyldighed", "Validity", ParentView.CardModel.ValidTo.ToString("dd.MM.yyyy"), infoTitlesContainer, infoValuesContainer);
            }

            /// <summary>
            /// Overload that adds a block with a regular-weight value.
            /// </summary>
            void AddInfoBlock(string titleDK, string titleUK, string valueText, LinearLayout infoTitlesContainer, LinearLayout infoValuesContainer)
            {
                AddInfoBlock(titleDK, titleUK, valueText, infoTitlesContainer, infoValuesContainer, boldValue: false);
            }

            /// <summary>
            /// Writes one block: a title label with the Danish title in bold, the English title in
            /// regular and a trailing blank line, and a vertically centred value label. Every span
            /// is scaled by PreviewScaleFactor. Exceptions are written to the console, so the
            /// caller goes on to the next block.
            /// </summary>
            void AddInfoBlock(string titleDK, string titleUK, string valueText, LinearLayout infoTitlesContainer, LinearLayout infoValuesContainer, bool boldValue)
            {
                try
                {
                    int fontSize = 15;

                    var titleText = new SpannableTextBuilder();
                    titleText.Append(titleDK + "\n", new TypefaceSpan(TypefaceHelper.MontserratBold(Context)), new RelativeSizeSpan(PreviewScaleFactor));
                    titleText.Append(titleUK + "\n\n", new TypefaceSpan(TypefaceHelper.MontserratRegular(Context)), new RelativeSizeSpan(PreviewScaleFactor));
                    var titleLabel = new TextViewFactory<RelativeLayout.LayoutParams>().Create(Context, string.Empty, 0, 0, LP.MatchParent, 0, StyleManager.AppColor.White.Color, fontSize, false, GravityFlags.Top | GravityFlags.Left, false);
                    titleLabel.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, dp.zero, 20);
                    infoTitlesContainer.AddView(titleLabel);
                    titleLabel.TextFormatted = titleText.Build();
                    titleLabel.SetShadowLayer(0, 1, 1, new Android.Graphics.Color(0, 0, 0, 127));

                    var valueText2 = new SpannableTextBuilder();
                    valueText2.Append(valueText, boldValue ? new TypefaceSpan(TypefaceHelper.MontserratBold(Context)) : new TypefaceSpan(TypefaceHelper.MontserratRegular(Context)), new RelativeSizeSpan(PreviewScaleFactor));
                    var valueLabel = new TextViewFactory<RelativeLayout.LayoutParams>().Create(Context, string.Empty, 0, 0, LP.MatchParent, 0, StyleManager.AppColor.White.Color, fontSize, false, GravityFlags.CenterVertical | GravityFlags.Left, false);
                    valueLabel.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, dp.zero, 20);
                    infoValuesContainer.AddView(valueLabel);
                    valueLabel.TextFormatted = valueText2.Build();
                    valueLabel.SetShadowLayer(0, 1, 1, new Android.Graphics.Color(0, 0, 0, 127));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }
    }
}
