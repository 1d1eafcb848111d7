/*
 * Draws a company card in a wallet, building one of two layer sets. Build gives the stacked
 * layout: a rounded background, the front and back images, a header with logo and holder name, and
 * the front info view. BuildDisplayed gives the single-card layout: it drops the header and adds a
 * flip button and a red vertical banner whose text slides back and forth. The Show/Hide*Content
 * overrides pick which layers are visible and reorder them with BringToFront. CardModel is shared:
 * a "CompanyCardShareUpdated" message with the same Id replaces it, and CardFrontView reads it
 * whenever it renders.
 */
using System;
using System.Reactive.Linq;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using WalletLib.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.CompanyCard {
    /// <summary>
    /// A wallet card built on CardViewBase that fills its layers from a CompanyCardDTO and switches
    /// them between the collapsed, expanded and displayed states.
    /// </summary>
    public class CompanyCardView : CardViewBase
    {
        private SSConstraintLayout _collapsedCardHeaderView;
        private CardFrontView _cardFrontView;
        private ImageView _collapsedHeaderLogoImageView;
        private ImageView _cardBackBackgroundImage;
        private ImageView _cardFrontBackgroundImage;

        private FDKLabel _headerLabel;

        private GenuinenessView _genuinenessView;

        private CardFlipView _cardFlipView;
        /// <summary>
        /// The model replaced from the share-update message, and read by CardFrontView each time it
        /// renders.
        /// </summary>
        public CompanyCardDTO CardModel { get; set; }
        /// <summary>
        /// Read when each label is built, so it must be set before Build or BuildDisplayed for the
        /// labels to use it.
        /// </summary>
        public Android.Graphics.Color CardPrimaryTextColor { get; set; } = ColorInfo.White.NativeColor();

        /// <summary>
        /// Computed once from CardWidth in the constructor and used by both build paths for the
        /// background shape.
        /// </summary>
        private float _cardCornerRadius;
        public CompanyCardView(Context context, CompanyCardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
            _cardCornerRadius = WalletLib.BLL.WalletUtils.GetCardCornerRadius(CardWidth);

            // The subscription goes into ValueObservables. ObserveOn captures the
            // SynchronizationContext of the constructing thread, so the handler runs there.
            // Messages for other card Ids are ignored. Only the sharing overlay is toggled; the
            // front view is not re-rendered.
            ValueObservables.Add(MessageBus.Current.Listen<CompanyCardDTO>("CompanyCardShareUpdated")
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe((cardDto) =>
                {
                    // Update if needed
                    if (CardModel.Id == cardDto.Id)
                    {
                        CardModel = cardDto;

                        // Check if needs card sharing view updating
                        if (CardModel.IsShared())
                        {
                            ShowCardSharingOverlayView(CardModel.IsOwnerOfSharedCard(), false);
                        }
                        else
                        {
                            HideCardSharingOverlayView();
                        }
                    }
                }));
        }
        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
        }

        /// <summary>
        /// Each Init call adds its view after the ones before it, so the order sets the starting
        /// stack: front image, then back image, then collapsed header, with the front view on top.
        /// The front image starts hidden, so the back image shows.
        /// </summary>
        public override void Build()
        {
            base.Build();

            // Build
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.FootballBlack.Color, new Android.Graphics.Color(255, 255, 255, 40), CardWidth.Percent(0.3f), _cardCornerRadius);
            InitCardFrontBackgroundImage();
            InitCardBackBackgroundImage();
            InitCollapsedCardHeader();
            InitCardFrontView();

            // Only the stacked build sets an elevation; BuildDisplayed leaves it unchanged.
            Elevation = 5.Px();
            this.ClipToBackground();
        }

        /// <summary>
        /// Unlike Build, this path creates no collapsed header and does add the flip view and the
        /// banner. That is why the header is used with ?. in ShowCollapsedContent. The front view
        /// ends hidden, and ShowDisplayedContent brings it in with animation.
        /// </summary>
        public override void BuildDisplayed()
        {
            base.BuildDisplayed();

            // Build
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.FootballBlack.Color, new Android.Graphics.Color(255, 255, 255, 40), CardWidth.Percent(0.1f), _cardCornerRadius);
            InitCardFrontBackgroundImage();
            InitCardBackBackgroundImage();
            InitCardFrontView();
            InitFlipView();
            InitGeniunessView();

            this.ClipToBackground();

            // Hide card front
            HideCardFrontView(false);
        }

        /// <summary>
        /// Render runs inside the CardFrontView constructor, so the parent's ViewMode at this
        /// moment chooses between the compact and full front layout.
        /// </summary>
        private void InitCardFrontView()
        {
            _cardFrontView = new CardFrontView(Context, this);
            _cardFrontView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            _cardFrontView.ClipToBackground();

            AddViewWithId(_cardFrontView);
        }

        /// <summary>
        /// The banner is BannerHeight wide and as tall as the card. Child clipping is off so the
        /// rotated, sliding text container can extend past its bounds.
        /// </summary>
        private void InitGeniunessView()
        {
            _genuinenessView = new GenuinenessView(Context, this);
            _genuinenessView.LayoutParameters = new RelativeLayout.LayoutParams(_genuinenessView.BannerHeight, LP.MatchParent);
            _genuinenessView.SetClipChildren(false);
            _genuinenessView.SetClipToPadding(false);

            AddViewWithId(_genuinenessView);
        }

        /// <summary>
        /// Sized to the full card and loaded with CenterCrop. It is hidden at creation and only
        /// made visible by ShowCardFront or ShowFullscreen.
        /// </summary>
        private void InitCardFrontBackgroundImage()
        {
            _cardFrontBackgroundImage = new ImageView(Context);
            _cardFrontBackgroundImage.LayoutParameters = new ViewGroup.LayoutParams(CardWidth, CardHeight);
            _cardFrontBackgroundImage.LoadFromUriCached(Context, CardModel.FrontImgUrl.ToUri(), true, ImageView.ScaleType.CenterCrop);
            _cardFrontBackgroundImage.ClipToBackground();
            HideSubview(_cardFrontBackgroundImage, false);

            AddViewWithId(_cardFrontBackgroundImage);
        }

        /// <summary>
        /// Left visible, so it is the face shown while the card is stacked or collapsed.
        /// </summary>
        private void InitCardBackBackgroundImage()
        {
            _cardBackBackgroundImage = new ImageView(Context);
            _cardBackBackgroundImage.LayoutParameters = new ViewGroup.LayoutParams(CardWidth, CardHeight);
            _cardBackBackgroundImage.LoadFromUriCached(Context, CardModel.BackImgUrl.ToUri(), true, ImageView.ScaleType.CenterCrop);
            _cardBackBackgroundImage.ClipToBackground();

            AddViewWithId(_cardBackBackgroundImage);
        }

        /// <summary>
        /// The flip button is 22% of the card width wide and pinned to the bottom-right corner. Its
        /// right inset is 10 px less than the outer padding.
        /// </summary>
        private void InitFlipView()
        {
            _cardFlipView = new CardFlipView(Context, StyleManager.AppColor.White.ColorInfo, StyleManager.AppColor.White.Color, CardWidth.Percent(22), CardHeight);
            _cardFlipView.ClipToBackground();

            AddViewWithId(_cardFlipView);

            // The tap is only forwarded; with no handler on OnFlipButtonTapped, the ?. makes it a
            // no-op.
            _cardFlipView.Click += (s, e) =>
            {
                OnFlipButtonTapped?.Invoke();
            };

            ANLayoutConstraints.Activate(
                _cardFlipView.ConstrainRight(StyleManager.Dimension.WalletCardOuterPadding - 10.Px()),
                _cardFlipView.ConstrainBottom(StyleManager.Dimension.WalletCardOuterPadding),
                _cardFlipView.ConstrainHeight(_cardFlipView.ActualHeight),
                _cardFlipView.ConstrainWidth(CardWidth.Percent(22))
            );
        }

        /// <summary>
        /// The header is a 50 px strip across the top. A 26 px logo sits 7 px from the left, and a
        /// label to its right is vertically centred on the logo.
        /// </summary>
        private void InitCollapsedCardHeader()
        {
            _collapsedCardHeaderView = new SSConstraintLayout(Context, true);

            AddViewWithId(_collapsedCardHeaderView);

            ANLayoutConstraints.Activate(
                _collapsedCardHeaderView.ConstrainWidth(CardWidth),
                _collapsedCardHeaderView.ConstrainHeight(50.Px()),
                _collapsedCardHeaderView.ConstrainTop(),
                _collapsedCardHeaderView.ConstrainFillWidth()
            );

            _collapsedHeaderLogoImageView = new ImageView(Context);
            _collapsedHeaderLogoImageView.SetImageResource(Resource.Drawable.taltenex_yellow_circle_logo);
            _collapsedCardHeaderView.AddViewWithId(_collapsedHeaderLogoImageView);

            ANLayoutConstraints.Activate(
                _collapsedHeaderLogoImageView.ConstrainLeft(7.Px()),
                _collapsedHeaderLogoImageView.ConstrainCenterY(),
                _collapsedHeaderLogoImageView.ConstrainSize(26.Px())
            );

            _headerLabel = new FDKLabel(Context, true);
            _headerLabel.AddAttributedText("TALTENEX CLUB 100", AppResources.GetFont(MontserratFontWeight.SemiBold), 13, CardPrimaryTextColor);
            // The second line with the holder's name is added only when FullName has visible
            // characters. Otherwise the label shows the club title alone.
            if (CardModel.Person.FullName.HasVisibleCharacters())
            {
                _headerLabel.AddAttributedNewLine();
                _headerLabel.AddAttributedText(CardModel.Person.FullName, AppResources.GetFont(MontserratFontWeight.Regular), 11, CardPrimaryTextColor);
            }
            _headerLabel.RenderAttributedText();
            _collapsedCardHeaderView.AddViewWithId(_headerLabel);

            ANLayoutConstraints.Activate(
                _headerLabel.ConstrainCenterY(_collapsedHeaderLogoImageView),
                _headerLabel.ConstrainLeftToRight(_collapsedHeaderLogoImageView, StyleManager.Dimension.TileInnerSpacing),
                _headerLabel.ConstrainWrap()
            );
        }

        private void ShowCardFrontBackground(bool animated)
        {
            ShowSubview(_cardFrontBackgroundImage, animated);
        }

        private void ShowCardFlipView(bool animated)
        {
            ShowSubview(_cardFlipView, animated);
        }

        private void ShowCardFrontView(bool animated)
        {
            ShowSubview(_cardFrontView, animated);
        }

        private void HideCardFrontView(bool animated)
        {
            HideSubview(_cardFrontView, animated);
        }

        /// <summary>
        /// This reorders without changing visibility: the back image goes above the front image,
        /// the front view above that, and the header on top.
        /// </summary>
        private void ShowCardBack()
        {
            _cardBackBackgroundImage.BringToFront();
            _cardFrontView.BringToFront();
            _collapsedCardHeaderView.BringToFront();
        }

        /// <summary>
        /// The front image is made visible and raised. InitFullScreenInfoToastView runs first so
        /// the toast can be raised above the front view; the ?. covers a toast that was not
        /// created.
        /// </summary>
        private void ShowCardFront()
        {
            ShowCardFrontBackground(false);
            InitFullScreenInfoToastView();
            _cardFrontBackgroundImage.BringToFront();
            _cardFrontView.BringToFront();
            FullScreenInfoToastView?.BringToFront();

            if (CardModel.IsShared())
            {
                ShowCardSharingOverlayView(CardModel.IsOwnerOfSharedCard(), false);
            }
        }

        /// <summary>
        /// This sets the display-mode stack, from bottom to top: front image, front view, flip
        /// button, genuineness banner. The flip view is ?.-guarded because the stacked build never
        /// creates it.
        /// </summary>
        private void ShowFullscreen()
        {
            ShowCardFrontBackground(false);
            _cardFrontBackgroundImage.BringToFront();
            _cardFrontView.BringToFront();
            _cardFlipView?.BringToFront();
            _genuinenessView.BringToFront();

            if (CardModel.IsShared())
            {
                ShowCardSharingOverlayView(CardModel.IsOwnerOfSharedCard(), false);
            }
        }

        /// <summary>
        /// Hiding the front view leaves the header and back image visible. The header fades to full
        /// alpha over 300.
        /// </summary>
        public override void ShowCollapsedContent()
        {
            HideCardFrontView(false);

            _collapsedCardHeaderView?.FadeAlphaTo(1, 300);
        }

        /// <summary>
        /// This mirrors ShowCollapsedContent: the header fades out and the front view returns
        /// without animation.
        /// </summary>
        public override void HideCollapsedContent()
        {
            _collapsedCardHeaderView?.FadeAlphaTo(0, 300);
            ShowCardFrontView(false);
        }

        /// <summary>
        /// ShowCardFront supplies the front image, the toast and the z-order, while the toast
        /// itself is shown here with animation.
        /// </summary>
        public override void ShowExpandedContent()
        {
            ShowFullScreenInfoToastView(true);
            ShowCardFrontView(false);
            ShowCardFront();

            if(CardModel.IsShared())
            {
                ShowCardSharingOverlayView(CardModel.IsOwnerOfSharedCard(), false);
            }
        }

        /// <summary>
        /// This returns to the back face: the back image is raised, the front image and toast are
        /// hidden, and any sharing overlay is removed.
        /// </summary>
        public override void HideExpandedContent()
        {
            ShowCardBack();
            HideSubview(_cardFrontBackgroundImage, false);
            HideFullScreenInfoToastView(false);
            HideCardSharingOverlayView();
        }

        /// <summary>
        /// The only step here that animates the front view and the flip button in, after
        /// ShowFullscreen has set their stacking.
        /// </summary>
        public override void ShowDisplayedContent()
        {
            ShowFullscreen();
            ShowCardFrontView(true);
            ShowCardFlipView(true);
        }

        public override void HideDisplayedContent()
        {
        }

        /// <summary>
        /// The front face: club logo, a "company card" caption, a hidden cardholder block and a
        /// top-right logo. Sizes and paddings depend on whether the parent is stacked when Render
        /// runs.
        /// </summary>
        public class CardFrontView : SSConstraintLayout
        {
            private CompanyCardView _parentView;

            private ImageView _companyClubLogoImageView;
            private ImageView _taltenexLogoImageView;

            private FDKLabel _companyClubLabel;
            public FDKLabel CardholderInfoLabel { get; private set; }

            /// <summary>
            /// _parentView must be assigned before Render, because Render reads its ViewMode,
            /// CardWidth, CardModel and text colour.
            /// </summary>
            public CardFrontView(Context context, CompanyCardView parentView) : base(context)
            {
                _parentView = parentView;
                Render();

                // Observe for changes
                ValueObservables.Add(MessageBus.Current.Listen<object>("WalletcardsUpdated")
                    .ObserveOn(System.Threading.SynchronizationContext.Current)
                    .Subscribe((dbReturn) =>
                    {
                        // If all cards needs update
                        if (parentView.ViewMode == CardViewMode.Stacked || parentView.ViewMode == CardViewMode.Display)
                        {
                            // Cards in any mode other than Stacked or Display ignore the message
                            // and keep their current content.
                            UpdateCard();
                        }
                    }));
            }

            private void Render()
            {
                // In Stacked mode the content uses tile padding, smaller fonts and no left indent.
                // Otherwise every left edge moves in by imagePadding, which is 2 ×
                // TileOuterPadding, the same as GenuinenessView's BannerHeight.
                bool iscollapsedCakeCard = _parentView.ViewMode == CardViewMode.Stacked;
                var outerPadding = iscollapsedCakeCard ? StyleManager.Dimension.TileOuterPadding : StyleManager.Dimension.WalletCardOuterPadding;
                var imagePadding = 2 * StyleManager.Dimension.TileOuterPadding;
                _companyClubLogoImageView = new ImageView(Context);
                _companyClubLogoImageView.SetImageResource(Resource.Drawable.taltenex_club_100_icon_red);
                AddViewWithId(_companyClubLogoImageView);

                ANLayoutConstraints.Activate(
                    _companyClubLogoImageView.ConstrainLeft(iscollapsedCakeCard ? outerPadding : outerPadding + imagePadding),
                    _companyClubLogoImageView.ConstrainTop(outerPadding),
                    _companyClubLogoImageView.ConstrainHeight(_parentView.CardWidth.Percent(16)),
                    _companyClubLogoImageView.ConstrainWidth(_parentView.CardWidth.Percent(25))
                );

                _companyClubLabel = new FDKLabel(Context);
                _companyClubLabel.SetMultiline(false);
                _companyClubLabel.AddAttributedText(TXT.Get("company_card").ToUpper(), AppResources.GetFont(MontserratFontWeight.SemiBold), iscollapsedCakeCard ? 8f : StyleManager.AppFont.BodySmall.Size, _parentView.CardPrimaryTextColor);
                _companyClubLabel.RenderAttributedText();
                AddViewWithId(_companyClubLabel);

                ANLayoutConstraints.Activate(
                    _companyClubLabel.ConstrainLeft(iscollapsedCakeCard ? outerPadding : outerPadding + imagePadding),
                    _companyClubLabel.ConstrainTopToBottom(_companyClubLogoImageView, iscollapsedCakeCard ? 3.Px() : StyleManager.Dimension.FormControlInnerSpacing),
                    _companyClubLabel.ConstrainWidth(_parentView.CardWidth.Percent(70)),
                    _companyClubLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                );

                CardholderInfoLabel = new FDKLabel(Context);
                // This holds three lines: company name, holder name and ID. With a null Person the
                // name text is null and the ID line's interpolation gives an empty value after
                // "TALTENEX ID: ".
                CardholderInfoLabel.AddAttributedText(_parentView.CardModel.CompanyName.ToUpper(), StyleManager.AppFont.SemiBold(), iscollapsedCakeCard ? StyleManager.AppFont.BodyLarge.Size : StyleManager.AppFont.H2.Size, _parentView.CardPrimaryTextColor);
                CardholderInfoLabel.AddAttributedNewLine();
                CardholderInfoLabel.AddAttributedText(_parentView.CardModel.Person?.FullName.ToUpper(), StyleManager.AppFont.Regular(), iscollapsedCakeCard ? StyleManager.AppFont.BodyLarge.Size : StyleManager.AppFont.H2.Size, _parentView.CardPrimaryTextColor);
                CardholderInfoLabel.AddAttributedNewLine();
                CardholderInfoLabel.AddAttributedText($"TALTENEX ID: {_parentView.CardModel.Person?.TaltenexID()}", StyleManager.AppFont.SemiBold(), iscollapsedCakeCard ? StyleManager.AppFont.Body.Size : StyleManager.AppFont.H5.Size, _parentView.CardPrimaryTextColor);
                CardholderInfoLabel.RenderAttributedText();
                AddViewWithId(CardholderInfoLabel);
                // The block is added and constrained but left hidden. Its vertical centre sits at
                // 55% of the height.
                CardholderInfoLabel.Hide();

                ANLayoutConstraints.Activate(
                    CardholderInfoLabel.ConstrainLeft(iscollapsedCakeCard ? outerPadding : outerPadding + imagePadding),
                    CardholderInfoLabel.ConstrainCenterYAtPercent(55),
                    CardholderInfoLabel.ConstrainWidth(_parentView.CardWidth.Percent(70)),
                    CardholderInfoLabel.ConstrainHeightGreaterThanOrEqualTo(35)
                );

                _taltenexLogoImageView = new ImageView(Context);
                _taltenexLogoImageView.SetImageResource(Resource.Drawable.taltenex_yellow_circle_logo);
                AddViewWithId(_taltenexLogoImageView);

                ANLayoutConstraints.Activate(
                    _taltenexLogoImageView.ConstrainRight(outerPadding),
                    _taltenexLogoImageView.ConstrainTop(outerPadding),
                    _taltenexLogoImageView.ConstrainSize(_parentView.CardWidth.Percent(14))
                );
            }

            /// <summary>
            /// All children are removed first so Render does not stack a second copy. The fields
            /// then point to new views built from the current CardModel and ViewMode.
            /// </summary>
            public void UpdateCard()
            {
                // Remove all views
                RemoveAllViews();
                // Re-render
                Render();
            }
        }

        /// <summary>
        /// A red strip with the "valid" text in a container rotated -90°. The container slides
        /// vertically without stopping: in to the middle, out past the top, and back in from below.
        /// </summary>
        class GenuinenessView : SSConstraintLayout
        {
            public int BannerHeight { get; private set; }
            private RelativeLayout _textContainer;
            private FDKLabel _genuinenessText;
            private CompanyCardView _parent;
            /// <summary>
            /// This is the length of each leg in milliseconds, so one in-and-out cycle takes 3500
            /// ms.
            /// </summary>
            private long _genuinenessAnimationdDuration = 1750;
            /// <summary>
            /// Set on detach so attaching again restarts the loop. It starts false because the
            /// constructor already starts the first leg.
            /// </summary>
            private bool _animationStopped;
            public GenuinenessView(Context context, CompanyCardView parent) : base(context)
            {
                _parent = parent;
                BannerHeight = 2 * StyleManager.Dimension.TileOuterPadding;

                InitGenuineness();

                this.SetBackgroundColor(StyleManager.AppColor.TaltenexRed.Color);
            }

            protected override void OnAttachedToWindow()
            {
                base.OnAttachedToWindow();
                // Restarting only when stopped keeps two loops from running on the same container.
                if (_animationStopped)
                {
                    _animationStopped = false;
                    GenuinenessAnimateIn();
                }
            }

            protected override void OnDetachedFromWindow()
            {
                _animationStopped = true;
                // The listener is removed before Cancel so the end-of-leg callback cannot start
                // another leg once the view is off the window.
                _textContainer.Animate().SetListener(null).Cancel();
                base.OnDetachedFromWindow();
            }

            private void InitGenuineness()
            {
                _textContainer = new RelativeLayout(Context);
                _textContainer.Id = NextControlId();
                this.Add(_textContainer);

                _genuinenessText = new FDKLabel(Context);
                _genuinenessText.Id = NextControlId();
                _genuinenessText.AddAttributedText(TXT.Get("valid").ToUpper(), AppResources.GetFont(MontserratFontWeight.SemiBold), StyleManager.AppFont.H3.Size, _parent.CardPrimaryTextColor);
                _genuinenessText.SetSingleLine();
                _genuinenessText.RenderAttributedText();
                _genuinenessText.Gravity = GravityFlags.Center;
                _genuinenessText.TextAlignment = Android.Views.TextAlignment.Gravity;

                _genuinenessText.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent, new LayoutRuleInfo(LayoutRules.CenterInParent));
                _textContainer.AddView(_genuinenessText);
                // The container is as wide as the screen and BannerHeight tall, centred, and
                // rotated -90°, so its text reads vertically along the narrow banner.
                ANLayoutConstraints.Activate(
                    _textContainer.ConstrainWidth(Screen.Width),
                    _textContainer.ConstrainHeight(BannerHeight),
                    _textContainer.ConstrainCenter(),
                    _textContainer.ConstrainRotation(-90f)
                );
                GenuinenessAnimateIn();
            }

            private void GenuinenessAnimateIn()
            {
                // Example: with a 1080 screen width, a BannerHeight of 48 and a container layout
                // height of 48, the start Y is 1128 and the target is 540 − 24 = 516.
                var screenWidth = Screen.Width;

                var endpos = screenWidth + BannerHeight;
                var midpos = (screenWidth / 2) - (_textContainer.LayoutParameters.Height / 2);

                // Resetting Y to below the visible area on each call makes every in-leg start from
                // the same place, whether it follows an out-leg or a reattach.
                _textContainer.SetY(endpos);
                // Slide in with deceleration, then the listener starts the slide out; in and out
                // call each other, so the banner keeps moving for as long as this view is attached.
                _textContainer.Animate().Y(midpos).SetDuration(_genuinenessAnimationdDuration).SetInterpolator(new DecelerateInterpolator()).SetListener(new AnimatorListener((animator) =>
                {
                    GenuinenessAnimateOut();
                }));
            }

            private void GenuinenessAnimateOut()
            {
                // The current Y is read and written back so the out-leg starts exactly where the
                // in-leg stopped.
                var currentHeight = _textContainer.GetY();
                // With the example numbers the target is −(48 + 48) = −96, fully above the top,
                // before the next in-leg jumps it back below.
                var newHeight = -(_textContainer.LayoutParameters.Height + BannerHeight);

                _textContainer.SetY(currentHeight);
                _textContainer.Animate().Y(newHeight).SetDuration(_genuinenessAnimationdDuration).SetInterpolator(new AccelerateInterpolator()).SetListener(new AnimatorListener((animator) =>
                {
                    GenuinenessAnimateIn();
                }));
            }
        }
    }
}
