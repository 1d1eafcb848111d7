/*
 * Draws an access card in a wallet in two forms: a compact card built by Build and a fullscreen
 * card built by BuildDisplayed. Both builds create fresh "hidden" and "displayed" constraint sets
 * and then stack the background images and a FrontSideView. The compact build adds a collapsed
 * header, and the fullscreen build adds a flip button and a looping "valid" banner. The Show/Hide
 * overrides then switch layers by showing or hiding subviews and calling BringToFront in a set
 * order, because the view called last ends up on top. FrontSideView renders the card data and
 * redraws itself when message-bus events arrive.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using ImageViews.Rounded;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using Square.Picasso;
using System;
using System.Linq;
using System.Threading;
using ReactiveUI;
using System.Reactive.Linq;
using Android.Text.Style;
using Android.Text;
using WalletLib.BLL;
using WalletLib.BLL.Models;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.AccessCard
{
    public class AccessCardView : CardViewBase
    {
        /// <summary>
        /// Created by InitFrontSideView in both builds; the Show/Hide overrides and
        /// ReloadProfileImageIfNeeded dereference it, so they are only usable after a build.
        /// </summary>
        FrontSideView _frontSideView        = null;
        ImageView     _backgroundImage      = null;
        /// <summary>
        /// Only the compact Build creates this header, so it stays null after BuildDisplayed; the
        /// collapsed-content methods reach it through a null-conditional.
        /// </summary>
        SSConstraintLayout _collapsedHeaderView    = null;
        ImageView     _detailedBackgroundImage    = null;
        /// <summary>
        /// Only BuildDisplayed creates the flip view, which is why ShowFullscreen reaches it
        /// through a null-conditional.
        /// </summary>
        CardFlipView  _flipView             = null;
        /// <summary>
        /// Guideline ids returned by AddXGuideAtPercent in InitRootConstraintSets, one per
        /// constraint set; InitFlipView centres the flip view horizontally between them.
        /// </summary>
        int           _centerXGuideDisplayed    = 0;
        int           _centerXGuideHidden   = 0;
        /// <summary>
        /// Only BuildDisplayed creates this view, yet ShowFullscreen calls it without a null check,
        /// so ShowFullscreen assumes the fullscreen build.
        /// </summary>
        GenuinenessView _genuinenessView        = null;

        public ACardDTO CardModel { get; set; }

        /// <summary>
        /// Builds white text settings at the given size by delegating to Regular.
        /// </summary>
        public TextStyleSettings RegularWhite(int size)
        {
            return Regular(size, StyleManager.AppColor.White.Color);
        }

        public TextStyleSettings Regular(int size, Android.Graphics.Color color)
        {
            // RelativeSizeProportion 1 keeps the text at exactly the requested size.
            return new TextStyleSettings() { Color = color, Size = size, RelativeSizeProportion = 1f };
        }

        /// <summary>
        /// Percent of CardWidth, used for both the flip view's own width and its constraint width
        /// so the two agree.
        /// </summary>
        int _flipViewPercentWidth = 22;

        /// <summary>
        /// Stores the model only; no subviews exist until Build or BuildDisplayed is called.
        /// </summary>
        public AccessCardView(Context context, ACardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
        }

        /// <summary>
        /// Builds the compact wallet card; the step order is also the z-order, because each
        /// AddViewWithId places the new view above the earlier ones.
        /// </summary>
        public override void Build()
        {
            base.Build();
            // Must run before InitCollapsedHeader, which writes into the constraint sets created
            // here.
            InitRootConstraintSets();

            float cardCornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);
            // Rounded gray fill with a translucent white stroke (alpha 40 of 255), stroke width
            // 0.3% of card width, corner radius from the card width.
            Background             = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.Gray.Color, new Android.Graphics.Color(255, 255, 255, 40), CardWidth.Percent(0.3f), cardCornerRadius);

            // The detailed image is added first and hidden, so the collapsed image added next
            // covers it until a Show method brings it forward.
            InitDetailedBackgroundImage();
            InitBackgroundImage();

            InitCollapsedHeader();
            InitFrontSideView(false);

            Elevation = 5.Px();

            // Both builds apply the "displayed" set as the starting layout.
            ContentDisplayedConstraintSet.ApplyTo(this);
            this.ClipToBackground();
            // The front side starts hidden; ShowExpandedContent or ShowDisplayedContent reveals
            // it.
            HideFrontSideView(false);
        }

        /// <summary>
        /// Builds the fullscreen card: same background layers as Build, but a fullscreen
        /// FrontSideView plus the flip button and genuineness banner instead of the collapsed
        /// header.
        /// </summary>
        public override void BuildDisplayed()
        {
            base.BuildDisplayed();
            // Recreates the constraint sets, so InitFlipView below receives fresh guide ids.
            InitRootConstraintSets();
            float cardCornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);
            // Same fill as Build but with a thinner 0.1% stroke.
            Background             = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.Gray.Color, new Android.Graphics.Color(255, 255, 255, 40), CardWidth.Percent(0.1f),cardCornerRadius);

            InitDetailedBackgroundImage();
            InitBackgroundImage();
            InitFrontSideView(true);
            // Must follow InitRootConstraintSets because it connects to _centerXGuideDisplayed and
            // _centerXGuideHidden.
            InitFlipView();
            InitGeniunessView();
            ContentDisplayedConstraintSet.ApplyTo(this);
            this.ClipToBackground();
            HideFrontSideView(false);
        }

        /// <summary>
        /// fullscreen is passed to FrontSideView and stored there; Build passes false and
        /// BuildDisplayed passes true.
        /// </summary>
        void InitFrontSideView(bool fullscreen)
        {
            _frontSideView = new FrontSideView(Context, this,fullscreen);
            _frontSideView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            _frontSideView.ClipToBackground();

            // Added after both background images, so the front side sits above them.
            AddViewWithId(_frontSideView);
        }

        /// <summary>
        /// A full-height strip BannerHeight wide that starts its endless slide animation as soon as
        /// it is constructed.
        /// </summary>
        void InitGeniunessView()
        {
            _genuinenessView = new GenuinenessView(Context,this);
            // The width is the banner height because the text container inside is rotated -90
            // degrees and runs vertically.
            _genuinenessView.LayoutParameters = new RelativeLayout.LayoutParams(_genuinenessView.BannerHeight, LP.MatchParent);
            _genuinenessView.SetClipChildren(false);
            _genuinenessView.SetClipToPadding(false);
            AddViewWithId(_genuinenessView);
        }

        /// <summary>
        /// Sized to the whole card and cropped to fill it; the image comes from the card type's
        /// collapse URL through the cached loader.
        /// </summary>
        void InitBackgroundImage()
        {
            _backgroundImage        = new ImageView(Context);
            _backgroundImage.LayoutParameters = new ViewGroup.LayoutParams(CardWidth, CardHeight);
            string collapsedAssetName = CardModel.Type.WalletCollapseImgUrl;
            _backgroundImage.LoadFromUriCached(Context, collapsedAssetName.ToUri(), true, ImageView.ScaleType.CenterCrop);
            _backgroundImage.ClipToBackground();
            AddViewWithId(_backgroundImage);
        }

        /// <summary>
        /// Same loading as InitBackgroundImage but from the front card URL; it is hidden without
        /// animation before being added.
        /// </summary>
        void InitDetailedBackgroundImage()
        {
            _detailedBackgroundImage        = new ImageView(Context);
            _detailedBackgroundImage.LayoutParameters = new ViewGroup.LayoutParams(CardWidth, CardHeight);
            string assetName = CardModel.Type.FrontCardImgUrl;
            _detailedBackgroundImage.LoadFromUriCached(Context, assetName.ToUri(), true, ImageView.ScaleType.CenterCrop);
            _detailedBackgroundImage.ClipToBackground();
            HideSubview(_detailedBackgroundImage, false);

            AddViewWithId(_detailedBackgroundImage);
        }

        /// <summary>
        /// Creates the flip button at 22% of card width and full card height, and raises
        /// OnFlipButtonTapped when it is clicked.
        /// </summary>
        void InitFlipView()
        {
            new ColorInfo("#FFC10E");
            _flipView = new CardFlipView(Context, StyleManager.AppColor.White.ColorInfo,StyleManager.AppColor.White.Color, CardWidth.Percent(_flipViewPercentWidth), CardHeight);
            _flipView.ClipToBackground();
            AddViewWithId(_flipView);
            _flipView.Click += (s, e) => {
                OnFlipButtonTapped?.Invoke();               
            };

            // In both sets the button is centred on that set's 50% X guideline and lifted 2.5% of
            // card width above the parent's bottom; 0 is the parent id in ConstraintSet
            // connections.
            ContentDisplayedConstraintSet.With(x => {
               x.ConstrainWidth (_flipView, CardWidth.Percent(_flipViewPercentWidth));
               // ActualHeight is read here, after the view is constructed, so the constraint uses
               // the height the flip view reports.
               x.ConstrainHeight(_flipView, _flipView.ActualHeight);
               x.Connect(_flipView.Id, (int)ConstraintSetSide.Left, _centerXGuideDisplayed, (int)ConstraintSetSide.Left);
               x.Connect(_flipView.Id, (int)ConstraintSetSide.Right, _centerXGuideDisplayed, (int)ConstraintSetSide.Right);
               x.Connect(_flipView.Id, (int)ConstraintSetSide.Bottom, 0, (int)ConstraintSetSide.Bottom, CardWidth.Percent(2.5f));
                });

            ContentHiddenConstraintSet.With(x => {
                x.ConstrainWidth (_flipView, CardWidth.Percent(_flipViewPercentWidth));
                x.ConstrainHeight(_flipView, _flipView.ActualHeight);
                x.Connect(_flipView.Id, (int)ConstraintSetSide.Left, _centerXGuideHidden, (int)ConstraintSetSide.Left);
                x.Connect(_flipView.Id, (int)ConstraintSetSide.Right, _centerXGuideHidden, (int)ConstraintSetSide.Right);
                x.Connect(_flipView.Id, (int)ConstraintSetSide.Bottom, 0, (int)ConstraintSetSide.Bottom, CardWidth.Percent(2.5f));
            });
        }

        /// <summary>
        /// Builds the 50px top strip shown when the card is collapsed: logo plus a two-line label,
        /// both centred on a 50% Y guideline inside the header.
        /// </summary>
        void InitCollapsedHeader()
        {
            _collapsedHeaderView = new SSConstraintLayout(Context,true);
            AddViewWithId(_collapsedHeaderView);
            _collapsedHeaderView.AddYGuideAtPercent(50, "y50");

            // The hidden and displayed sets place the header identically, so switching sets never
            // moves it.
            ContentHiddenConstraintSet.With(x => {
                x.ConstrainWidth(_collapsedHeaderView, CardWidth);
                x.ConstrainHeight(_collapsedHeaderView, 50.Px());
                x.Connect(_collapsedHeaderView.Id, (int)ConstraintSetSide.Top, 0, (int)ConstraintSetSide.Top);
                x.Connect(_collapsedHeaderView.Id, (int)ConstraintSetSide.Left, 0, (int)ConstraintSetSide.Left);
                x.Connect(_collapsedHeaderView.Id, (int)ConstraintSetSide.Right, 0, (int)ConstraintSetSide.Right);
            });

            ContentDisplayedConstraintSet.With(x => {
                x.ConstrainWidth(_collapsedHeaderView, CardWidth);
                x.ConstrainHeight(_collapsedHeaderView, 50.Px());
                x.Connect(_collapsedHeaderView.Id, (int)ConstraintSetSide.Top, 0, (int)ConstraintSetSide.Top);
                x.Connect(_collapsedHeaderView.Id, (int)ConstraintSetSide.Left, 0, (int)ConstraintSetSide.Left);
                x.Connect(_collapsedHeaderView.Id, (int)ConstraintSetSide.Right, 0, (int)ConstraintSetSide.Right);
            });

            ImageView collapsedHeaderLogoImageView = new ImageView(Context);
            collapsedHeaderLogoImageView.SetImageResource(TALTENEX.Fodbold.Droid.Resource.Drawable.card_wallet_header_logo);
            _collapsedHeaderView.AddViewWithId(collapsedHeaderLogoImageView);

            // Local variable despite the underscore name; only the header's constraint set keeps
            // using it.
            TextView _headerLabel =  new TextViewFactory<ConstraintLayout.LayoutParams>().Create(Context, CardWalletStyleManager.TextStyle.RegularWhite(13), GravityFlags.Left);

            SpannableTextBuilder builder = new SpannableTextBuilder();
            // The first line is the card type name in SemiBold, and the second is the person's
            // full name in Regular at 85% size, both white.
            builder.Append(CardModel.Type.Name, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new Android.Text.Style.ForegroundColorSpan(StyleManager.AppColor.White.Color));
            builder.AppendNewLine();
            builder.Append(CardModel.Person.FullName, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)), new Android.Text.Style.ForegroundColorSpan(StyleManager.AppColor.White.Color), new RelativeSizeSpan(0.85f));

            _headerLabel.TextFormatted = builder.Build();

            _collapsedHeaderView.AddViewWithId(_headerLabel);

            // The header keeps its own DefaultConstraintSet, applied at the end of the callback,
            // separate from the card's root sets.
            _collapsedHeaderView.DefaultConstraintSet.With(x=> {
                // Add constraints
                x.ConstrainWidth(collapsedHeaderLogoImageView, 26.Px());
                x.ConstrainHeight(collapsedHeaderLogoImageView, 26.Px());

                // Connecting both top and bottom to the same guideline centres the 26px logo on
                // the header's vertical middle.
                x.Connect(collapsedHeaderLogoImageView.Id    , (int)ConstraintSetSide.Top, _collapsedHeaderView.GetGuidelineId("y50"), (int)ConstraintSetSide.Top);
                x.Connect(collapsedHeaderLogoImageView.Id    , (int)ConstraintSetSide.Bottom, _collapsedHeaderView.GetGuidelineId("y50"), (int)ConstraintSetSide.Bottom);
                x.Connect(collapsedHeaderLogoImageView.Id    , (int)ConstraintSetSide.Left, 0, (int)ConstraintSetSide.Left, 7.Px());

                // Width 0 means match-constraint in ConstraintSet; the label starts 10px to the
                // right of the logo.
                x.ConstrainWidth(_headerLabel                , 0);
                x.ConstrainHeight(_headerLabel               , LP.WrapContent);
                x.Connect(_headerLabel.Id                    , (int)ConstraintSetSide.Top, _collapsedHeaderView.GetGuidelineId("y50"), (int)ConstraintSetSide.Top);
                x.Connect(_headerLabel.Id                    , (int)ConstraintSetSide.Bottom, _collapsedHeaderView.GetGuidelineId("y50"), (int)ConstraintSetSide.Bottom);
                x.Connect(_headerLabel.Id                    , (int)ConstraintSetSide.Left, collapsedHeaderLogoImageView.Id, (int)ConstraintSetSide.Right, 10.Px());
                x.ApplyTo(_collapsedHeaderView);
            });
        }

        /// <summary>
        /// Creates new constraint sets on every build and registers them under "hidden" and
        /// "displayed", each with its own 50% X guideline whose id is kept for the flip view.
        /// </summary>
        void InitRootConstraintSets()
        {
            ContentHiddenConstraintSet = new SSConstraintSet();
            AddConstraintSet(ContentHiddenConstraintSet, "hidden");
            _centerXGuideHidden = AddXGuideAtPercent(50, "x50_h2", "hidden");

            ContentDisplayedConstraintSet = new SSConstraintSet();
            AddConstraintSet(ContentDisplayedConstraintSet, "displayed");
            _centerXGuideDisplayed        = AddXGuideAtPercent(50, "x50_d2", "displayed");
        }

        /// <summary>
        /// The header fades in over 300 ms while the front side's large title is hidden, so only
        /// one title is visible at a time.
        /// </summary>
        public override void ShowCollapsedContent()
        {
            _frontSideView.TitleLabel.Hide();

            var header = _collapsedHeaderView;
            header?.FadeAlphaTo(1.0f, 300);
        }

        /// <summary>
        /// The reverse of ShowCollapsedContent: the header fades out and the front side title is
        /// shown.
        /// </summary>
        public override void HideCollapsedContent()
        {
            var header = _collapsedHeaderView;

            header?.FadeAlphaTo(0, 300);
            _frontSideView.TitleLabel.Show();
        }

        void ShowDetailedBackground(bool animated)
        {
            ShowSubview(_detailedBackgroundImage, animated);
        }

        void ShowFlipView(bool animated)
        {
            ShowSubview(_flipView, animated);
        }

        void ShowFrontSideView(bool animated)
        {
            ShowSubview(_frontSideView, animated);
        }

        void HideFrontSideView(bool animated)
        {
            HideSubview(_frontSideView, animated);
        }

        /// <summary>
        /// Restores the collapsed stacking; the header is brought forward last so it ends above the
        /// front side.
        /// </summary>
        void ShowBasicBackground()
        {
            _backgroundImage.BringToFront();
            _frontSideView.BringToFront();
            _collapsedHeaderView.BringToFront();
        }

        /// <summary>
        /// Used by the expanded state: the detailed image and front side go on top, then the info
        /// toast above them if it exists.
        /// </summary>
        void ShowDetailedBackground()
        {

            ShowDetailedBackground(false);

            _detailedBackgroundImage.BringToFront();
            _frontSideView.BringToFront();
            FullScreenInfoToastView?.BringToFront();
        }

        /// <summary>
        /// Stacking for the fullscreen card: detailed image, front side, flip button, then the
        /// genuineness banner on top; a shared card also gets the sharing overlay.
        /// </summary>
        void ShowFullscreen()
        { 
            ShowDetailedBackground(false);
            

            _detailedBackgroundImage.BringToFront();
            _frontSideView.BringToFront();

            _flipView?.BringToFront();
            _genuinenessView.BringToFront();

            if(CardModel.IsShared())
                ShowCardSharingOverlayView(CardModel.IsOwnerOfSharedCard(), true);
        }


        /// <summary>
        /// Returns to the compact look: collapsed layers are brought forward, the detailed image is
        /// hidden at once, and the front side is hidden with animation.
        /// </summary>
        public override void HideExpandedContent()
        {
            ShowBasicBackground();

            HideSubview(_detailedBackgroundImage, false);

            HideFrontSideView(true);

            HideFullScreenInfoToastView(false);
            HideCardSharingOverlayView();
        }

        public override void ShowExpandedContent()
        {
            // The toast view is created only until it has been shown once, but
            // ShowFullScreenInfoToastView is always called.
            if (!DidShowFullScreenInfoToast)
                InitFullScreenInfoToastView();

            ShowFullScreenInfoToastView(true);
            ShowFrontSideView(false);
            ShowDetailedBackground();
            if (CardModel.IsShared()) {
                ShowCardSharingOverlayView(CardModel.IsOwnerOfSharedCard(), true);
            }
        }

        /// <summary>
        /// Reloads the profile image first so that a URL copied in by ReloadProfileImageIfNeeded is
        /// displayed, then reveals the fullscreen layers.
        /// </summary>
        public override void ShowDisplayedContent()
        {
            _frontSideView.ReloadProfileImage();
            ShowFullscreen();
            ShowFrontSideView(true);
            ShowFlipView(true);
            HideFullScreenInfoToastView(false);
            if (CardModel.IsShared())
            {
                ShowCardSharingOverlayView(CardModel.IsOwnerOfSharedCard(), true);
            }
        }

        public override void HideDisplayedContent()
        {
        }

        #region FrontSideView

        /// <summary>
        /// Renders the card's front: title, profile photo, info rows from the model, logo and an
        /// optional expired overlay; it re-renders itself on wallet update events.
        /// </summary>
        public class FrontSideView : SSConstraintLayout
        {
            AccessCardView        _parentView   = null;
            /// <summary>
            /// Label/value pairs from the model; a pair whose label is "__DELIMITER__" becomes a
            /// separator line instead of a row.
            /// </summary>
            Tuple<string, string>[] _info         = null;
            LinearLayout           _infoRowsLayout = null;
            /// <summary>
            /// Stored from the constructor; Render reads the parent's ViewMode rather than this
            /// flag to pick sizes.
            /// </summary>
            bool _fullscreen;
            public FrontSideView(Context c, AccessCardView parentView,bool fullscreen) : base(c)
            {
                _fullscreen = fullscreen;
                _parentView = parentView;
                Render();

                // ObserveOn uses the synchronization context current at construction time,
                // normally the UI thread, so the handlers can touch views.
                ValueObservables.Add(MessageBus.Current.Listen<Object>("WalletcardsUpdated")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe((dbReturn) =>
                {
                    // A wallet update rebuilds the front side only while the card is Expanded or
                    // in Display mode; collapsed cards keep their old content.
                    if(parentView.ViewMode == CardViewMode.Expanded || parentView.ViewMode == CardViewMode.Display)
                    {
                        UpdateCard();
                    }
                    
                }));
                ValueObservables.Add(MessageBus.Current.Listen<ACardDTO>("ACardShareUpdated")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe((cardDto) =>
                {
                    
                    // Events for other cards are ignored; a matching event replaces the parent's
                    // model and toggles the sharing overlay, but does not re-render the rows.
                    if (_parentView.CardModel.Id == cardDto.Id)
                    {
                        _parentView.CardModel = cardDto;

                        if (_parentView.CardModel.IsShared())
                        {
                            _parentView.ShowCardSharingOverlayView(_parentView.CardModel.IsOwnerOfSharedCard(), true);
                        }
                        else
                        {
                            _parentView.HideCardSharingOverlayView();
                        }
                    }
                }));
            }

            /// <summary>
            /// Builds every child from the parent's current model; UpdateCard calls it again after
            /// removing all views.
            /// </summary>
            void Render()
            {
                // A shared card seen by someone who is not its owner shows the shared-card
                // columns; owners and unshared cards show the normal columns.
                _info = _parentView.CardModel.IsShared() && !_parentView.CardModel.IsOwnerOfSharedCard() ? _parentView.CardModel.GetSharedCardInfoTextColumns() : _parentView.CardModel.GetCardInfoTextColumns();

                LayoutInflater li  = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                // attachToRoot is true, so the inflated layout becomes a child of this view and
                // later supplies the info rows container.
                var            rootLayout = li.Inflate(TALTENEX.Fodbold.Droid.Resource.Layout.view_access_card, this, true);
                // Title size is 5% of card height, for example 20 for a card 400 high.
                float titleFontSize = _parentView.CardHeight.Percent(5);
                TitleLabel = new FDKLabel(Context);
                TitleLabel.Id = NextControlId();
                TitleLabel.AddAttributedText(_parentView.CardModel.Type.FrontCardTitleFirstPart.ToUpper(), TALTENEX.Fodbold.BLL.Lib.AppResources.GetFont(MontserratFontWeight.SemiBold), titleFontSize, _parentView.CardPrimaryTextColor);
                TitleLabel.AddAttributedText(_parentView.CardModel.Type.FrontCardTitleSecondPart.ToUpper(), TALTENEX.Fodbold.BLL.Lib.AppResources.GetFont(MontserratFontWeight.Thin), titleFontSize, _parentView.CardPrimaryTextColor);
                TitleLabel.RenderAttributedText();

                TitleLabel.Gravity = GravityFlags.CenterHorizontal;

                TitleLabel.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(0, _parentView.CardHeight.Percent(5), 0, 0), new LayoutRuleInfo(LayoutRules.CenterHorizontal));
                
               
                AddViewWithId(TitleLabel);
                // The title starts hidden; HideCollapsedContent shows it once the collapsed header
                // fades out.
                TitleLabel.Hide();
                ANLayoutConstraints.Activate(TitleLabel.ConstrainTop(_parentView.CardHeight.Percent(5)), TitleLabel.ConstrainCenterX(), TitleLabel.ConstrainHeightGreaterThanOrEqualTo(0));

                ProfileImageView = new RoundedImageView(Context)
                {
                    BorderColor = StyleManager.AppColor.White.Color,
                    CornerRadius = StyleManager.CornerRadius.ListCell,
                    BorderWidth = 3.Px()
                };
                ProfileImageView.SetRoundedBackground(StyleManager.AppColor.FromRGB(239, 239, 239).ToColor(), StyleManager.AppColor.White.Color, 3.Px(), StyleManager.CornerRadius.ListCell);
                ProfileImageView.SetScaleType(ImageView.ScaleType.Center);
                ProfileImageView.OutlineProvider = ViewOutlineProvider.Background;
                ProfileImageView.ClipToOutline = true;

                AddViewWithId(ProfileImageView);
                // In Display mode the photo is indented by 15% of card height, otherwise by the
                // tile margin; it sits 4% of card width below the title and is 20% of card width
                // by 45% of card height.
                ANLayoutConstraints.Activate(
                    ProfileImageView.ConstrainLeft(_parentView.ViewMode == CardViewMode.Display ? _parentView.CardHeight.Percent(15) : StyleManager.Dimension.TileTitleSideMargin),
                    ProfileImageView.ConstrainTopToBottom(TitleLabel,_parentView.CardWidth.Percent(4)),
                    ProfileImageView.ConstrainWidth(_parentView.CardWidth.Percent(20)),
                    ProfileImageView.ConstrainHeight(_parentView.CardHeight.Percent(45)));
                // Must run after ProfileImageView is created, since ReloadProfileImage
                // dereferences it.
                ReloadProfileImage();

                _infoRowsLayout = FindViewById<LinearLayout>(Resource.Id.view_access_list_card__info_rows_layout);
                // Rows are appended in model order, so delimiters appear exactly where the model
                // places them.
                _info.ForEachIfNotNull(x => AddInfoRow(x.Item1, x.Item2));

                TALTENEXLogoImageView = new ImageView(Context);
                TALTENEXLogoImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                TALTENEXLogoImageView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);

                AddViewWithId(TALTENEXLogoImageView);
                TALTENEXLogoImageView.SetImageResource(TALTENEX.Fodbold.Droid.Resource.Drawable.card_wallet_header_logo);

                // Logo at the bottom right: inset 5% of card height and sized 20% in Display mode,
                // or inset 7% and sized 24% otherwise.
                ANLayoutConstraints.Activate(
                      TALTENEXLogoImageView.ConstrainRight(_parentView.CardHeight.Percent(_parentView.ViewMode == CardViewMode.Display ? 5 : 7)),
                      TALTENEXLogoImageView.ConstrainBottom(_parentView.CardHeight.Percent(_parentView.ViewMode == CardViewMode.Display ? 5 : 7)),
                      TALTENEXLogoImageView.ConstrainHeight(_parentView.CardHeight.Percent(_parentView.ViewMode == CardViewMode.Display ? 20 : 24)),
                      TALTENEXLogoImageView.ConstrainWidth(_parentView.CardHeight.Percent(_parentView.ViewMode == CardViewMode.Display ? 20 : 24)));

                // The expired overlay is added last, so it covers everything rendered above.
                if (_parentView.CardModel.IsExpired) {
                    ShowExpired();
                }
            }

            public bool HasProfileImage { get; set; } = false;
            public RoundedImageView ProfileImageView    { get; private set; }
            public FDKLabel        TitleLabel         { get; private set; }

            /// <summary>
            /// Not reset by UpdateCard, so title ids keep rising across re-renders.
            /// </summary>
            int counter = 0;
            /// <summary>
            /// Adds one line to the rows container: either a separator or a horizontal title/value
            /// pair whose weights add up to the row's WeightSum of 100.
            /// </summary>
            void AddInfoRow(string title, string value)
            {
                float textSize = _parentView.ViewMode == CardViewMode.Display ? StyleManager.AppFont.H4.Size : StyleManager.AppFont.GroupTitleSmall.Size;

                if (title == "__DELIMITER__")
                {
                    LinearLayout delimiterLayout = new LinearLayout(Context);
                    // The separator row is 3% of card height tall; in Display mode it gets 15px
                    // left and right insets, otherwise only a 5px right inset.
                    delimiterLayout.SetLinearLayoutParameters(LP.MatchParent, _parentView.CardHeight.Percent(3), new Margins(_parentView.ViewMode == CardViewMode.Display ? 15.Px() : 0, 0, _parentView.ViewMode == CardViewMode.Display ? 15.Px() : 5.Px(), 0));
                    delimiterLayout.Orientation = Orientation.Horizontal;
                    delimiterLayout.WeightSum = 100;
                    delimiterLayout.SetGravity(GravityFlags.CenterVertical);

                    RelativeLayout delimiter = new RelativeLayout(Context);
                    delimiter.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, 1.Px());
                    delimiter.SetBackgroundColor(StyleManager.AppColor.White.Color);

                    delimiterLayout.AddView(delimiter);
                    _infoRowsLayout.AddView(delimiterLayout);
                }
                else
                {
                    LinearLayout rootLayout = new LinearLayout(Context);
                    rootLayout.Orientation = Orientation.Horizontal;
                    rootLayout.WeightSum = 100;
                    rootLayout.SetMinimumHeight(_parentView.CardHeight.Percent(2));
                    // ChildCount includes separators, so only the first item added gets the extra
                    // top margin (15px in Display mode, 5px otherwise).
                    if (_infoRowsLayout.ChildCount > 0)
                        rootLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(_parentView.ViewMode == CardViewMode.Display ? 15.Px() : 0, 0, 0, 0));
                    else
                        rootLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(_parentView.ViewMode == CardViewMode.Display ? 15.Px() : 0, _parentView.ViewMode == CardViewMode.Display ? 15.Px() : 5.Px(),0,0));

                    _infoRowsLayout.AddView(rootLayout);

                    TextView titleView = new TextView(Context);
                    titleView.LayoutParameters = new LinearLayout.LayoutParams(0, LP.MatchParent);
                    // Shared non-owner cards give titles 28 of 100 and values 72, leaving more
                    // room for longer labels; others get 22/78.
                    titleView.SetLinearWeight(_parentView.CardModel.IsShared() && !_parentView.CardModel.IsOwnerOfSharedCard() ? 28 : 22);
                    titleView.Text = title + ": ";
                    titleView.SetTextColor(StyleManager.AppColor.White.Color);
                    titleView.SetTypeface(StyleManager.AppFont.Regular(), textSize);
                    // The counter also advances for separators, so rows title, separator, title
                    // get ids 800 and 802.
                    titleView.Id = 800 + counter;

                    rootLayout.AddView(titleView);

                    TextView valueView = new TextView(Context);
                    valueView.LayoutParameters = new LinearLayout.LayoutParams(0, LP.MatchParent);
                    valueView.SetLinearWeight(_parentView.CardModel.IsShared() && !_parentView.CardModel.IsOwnerOfSharedCard() ? 72 : 78);
                    valueView.Text = value;
                    valueView.SetTextColor(StyleManager.AppColor.White.Color);
                    valueView.SetTypeface(StyleManager.AppFont.SemiBold(), textSize);

                    rootLayout.AddView(valueView);
                }
                counter++;
            }

            public ImageView TALTENEXLogoImageView { get; private set; }

            /// <summary>
            /// Lays the wallet_expired drawable over the whole front side, stretched with FitXy.
            /// </summary>
            public void ShowExpired()
            {
                ImageView img = new ImageView(Context);
                img.SetScaleType(ImageView.ScaleType.FitXy);
                img.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
                this.AddView(img);
                img.SetImageResource(TALTENEX.Fodbold.Droid.Resource.Drawable.wallet_expired);
            }

            /// <summary>
            /// Discards all children, including any expired overlay, and renders again from the
            /// parent's current model; TitleLabel and ProfileImageView are replaced with new
            /// instances.
            /// </summary>
            public void UpdateCard()
            {
                RemoveAllViews();
                Render();
            }

            /// <summary>
            /// The handler is removed before any branch so repeated calls never stack click
            /// handlers; the photo is clickable only while it shows the placeholder.
            /// </summary>
            public void ReloadProfileImage()
            {
                ProfileImageView.Click -= ProfileImageView_Click;
                ProfileImageView.Clickable = false;

                if (_parentView.CardModel.Person.ImageUrl.HasCharacters())
                {
                    // When there is a URL, the dummy drawable is passed along with it; the image
                    // is not clickable in this case.
                    ProfileImageView.SetImage(_parentView.CardModel.Person.ImageUrl.ToUri(), AppResources.GetProfileDummyImageDrw());
                    HasProfileImage = true;
                }
                else
                {
                    HasProfileImage = false;
                    ProfileImageView.SetImageReference(new ImageReference("ProfileImageDummy", ImageReference.ReferenceType.EmbeddedResource));
                    // With no photo, tapping the placeholder raises the parent's
                    // OnProfileImageTapped.
                    ProfileImageView.Click += ProfileImageView_Click;
                    ProfileImageView.Clickable = true;
                }
            }

            void ProfileImageView_Click(object sender, EventArgs e)
            {
                _parentView.OnProfileImageTapped?.Invoke();
            }
        }

        #endregion


        #region GenuinenessView

        /// <summary>
        /// A red strip whose rotated "valid" label slides in and out in an endless loop, started
        /// from the constructor.
        /// </summary>
        class GenuinenessView : SSConstraintLayout
        {
            RelativeLayout _textContainer;
            FDKLabel       _genuinenessText;
            AccessCardView _parent;
            public int BannerHeight { get; private set; }

            /// <summary>
            /// Milliseconds for each half of the loop, so one in-and-out cycle takes 3.5 seconds.
            /// </summary>
            long _genuinenessAnimationdDuration = 1750;

            public GenuinenessView(Context c, AccessCardView parent) : base(c)
            {
                _parent = parent;
                // Twice the tile outer padding; it is both the strip's width and the label
                // container's height.
                BannerHeight = StyleManager.Dimension.TileOuterPadding*2;
                InitGenuinenessView();
                this.SetBackgroundColor(StyleManager.AppColor.TaltenexRed.Color);
            }

            void InitGenuinenessView()
            {
                _textContainer      = new RelativeLayout(Context);
                _textContainer.Id   = NextControlId();
                AddViewWithId(_textContainer);

                _genuinenessText    = new FDKLabel(Context);
                _genuinenessText.Id = NextControlId();

                _genuinenessText.AddAttributedText(TXT.Get("valid").ToUpper(), AppResources.GetFont(MontserratFontWeight.SemiBold), StyleManager.AppFont.H3.Size, _parent.CardPrimaryTextColor);
                _genuinenessText.SetSingleLine();
                _genuinenessText.RenderAttributedText();
                _genuinenessText.Gravity = GravityFlags.CenterHorizontal;
                _genuinenessText.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent, new LayoutRuleInfo(LayoutRules.CenterInParent));
                _textContainer.AddView(_genuinenessText);

                // The container is as wide as the screen and rotated -90 degrees, so its text
                // reads vertically down the strip.
                ANLayoutConstraints.Activate(
                    _textContainer.ConstrainWidth(Screen.Width),
                    _textContainer.ConstrainHeight(BannerHeight),
                    _textContainer.ConstrainCenter(),
                    _textContainer.ConstrainRotation(-90));

                GenuinenessAnimateIn();
            }
            /// <summary>
            /// Places the label just past the screen edge and eases it to the centre; the end
            /// listener starts GenuinenessAnimateOut.
            /// </summary>
            void GenuinenessAnimateIn()
            {
                var screenH = Screen.Width;

                // For example, with Screen.Width 1080, BannerHeight 80 and a container layout
                // height of 80, startY = 1160 and toY = 540 - 40 = 500.
                int startY  = screenH + BannerHeight;
                int toY     = (screenH / 2) - _textContainer.LayoutParameters.Height / 2;

                _textContainer.SetY(startY);
                _textContainer.Animate().Y(toY).SetDuration(_genuinenessAnimationdDuration).SetInterpolator(new Android.Views.Animations.DecelerateInterpolator()).SetListener(new AnimatorListener(animator => GenuinenessAnimateOut()));
            }

            /// <summary>
            /// Accelerates the label from where it stopped to fully off the far side; the end
            /// listener calls GenuinenessAnimateIn, closing the loop.
            /// </summary>
            void GenuinenessAnimateOut()
            {
                float currentY = _textContainer.GetY();
                // With a layout height of 80 and BannerHeight 80, toY = -160, which is far enough
                // that the label leaves the strip completely.
                int toY    = -(_textContainer.LayoutParameters.Height + BannerHeight);
                _textContainer.SetY(currentY);
                _textContainer.Animate().Y(toY).SetDuration(_genuinenessAnimationdDuration).SetInterpolator(new Android.Views.Animations.AccelerateInterpolator()).SetListener(new AnimatorListener(animator => GenuinenessAnimateIn()));
            }
        }

        #endregion
        /// <summary>
        /// Updates the photo only when the model is an ACardDTO, its person ID equals
        /// cardOwnerPersonID and its image URL has visible characters.
        /// </summary>
        public override void ReloadProfileImageIfNeeded(CardModel cardModel, long cardOwnerPersonID, long loggedInPersonID)
        {
            if (cardModel is ACardDTO card && card.Person.ID == cardOwnerPersonID && card.Person.ImageUrl.HasVisibleCharacters())
            {
                _frontSideView.HasProfileImage = true;
                _frontSideView?.ProfileImageView?.SetImage(card.Person.ImageUrl.ToUri(), AppResources.GetProfileDummyImageDrw());
                // Copies the URL into this card's model so later ReloadProfileImage calls keep the
                // new photo instead of the old URL.
                CardModel.Person.ImageUrl = card.Person.ImageUrl;
            }
        }
    }
}
