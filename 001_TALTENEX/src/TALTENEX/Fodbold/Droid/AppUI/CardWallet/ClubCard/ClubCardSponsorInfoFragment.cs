/*
 * Shows the details of one club card sponsor and lets the user open its website or use the offer.
 * The constructor builds the view model from the sponsor and the card. ViewDidLoad creates the
 * scroll view, then wires two observables: IsBusy drives a loading indicator, and a non-null
 * Sponsor triggers FillView. FillView stacks a header card with the name and image, a grey content
 * area with the description, and then the optional partner logo, discount, link and use blocks. A
 * visit is recorded through the view model command on start when flagged, and through ServiceAPI
 * when the link button is clicked.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using System;
using System.Reactive.Linq;
using System.Threading;
using static WalletLib.BLL.CardSponsorVisitType;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard
{
    public class ClubCardSponsorInfoFragment : FragmentBase, IViewFor<ClubCardSponsorInfoViewModel>
    {
        /// <summary>
        /// A plain auto-property, unlike the sponsor list page, so the view model is not stored in
        /// the base class.
        /// </summary>
        public ClubCardSponsorInfoViewModel ViewModel { get; set; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubCardSponsorInfoViewModel)value;
        }

        public ClubCardSponsorInfoFragment(ClubCardSponsorDTO sponsorModel, ClubCardDTO clubCard)
        {
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            this.PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            this.AdjustUIOnListViewScrolledSensitivity = 0.5f;
            this.AutoRevealPageTopBackgroundImage = true;
           
            ViewModel = new ClubCardSponsorInfoViewModel(sponsorModel, clubCard);
        }

        public ClubCardSponsorInfoFragment() { }

        #region Lifecycle
        protected override void SetupRXValueObservables()
        {
            // Observable of the view model propterty values
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusy).SkipWhile(x => !x).ObserveOn(SynchronizationContext.Current).Subscribe(x => { if (x) ShowLoadingActivity(SafeView); else HideLoadingActivity(); }));
            // Leading nulls are skipped, so FillView first runs once a sponsor is present; any
            // later change of Sponsor runs FillView again.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Sponsor).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x => FillView()));
        }
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();
            // ScrollView is created before SetupRX, and FillView, triggered by the Sponsor
            // observable, adds its views to it.
            InitView();
            SetupRX();

            // The command does not run until its Execute observable is subscribed; the empty
            // Subscribe starts it and ignores the result.
            if(ViewModel.InsertClubCardSponsorVisitOnViewStart)
                ViewModel.InsertClubCardSponsorVisit.Execute().Subscribe();
        }
        #endregion

        /// <summary>
        /// The views FillView builds. They are nullable because they exist only after FillView has
        /// run; the partner logo, discount label and the two buttons are created only when their
        /// conditions hold.
        /// </summary>
        private NestedScrollViewExtended? _innerContentView;
        private ReactiveRelativeLayoutBase? _headerView;
        private ImageView? _headerImageView;
        private ImageView? _partnerLogoImageView;
        private FDKLabel? _discountLabel;
        private FDKButton? _linkButton;
        private FDKButton? _useSponsorBtn;

        void InitView()
        {
            // OBS - følgende refererer til ScrollView i ViewBase (da vores view ikke arver fra ScrollViewBase)
            ScrollView = ScrollViewFactory.Add(SafeView, UIFeatures);
        }

        /// <summary>
        /// The order of the AddStackedSubview and AddStackedSpacer calls sets the top-to-bottom
        /// order on screen: spacer, header card, grey content header, then the inner content with
        /// description, optional blocks and bottom padding.
        /// </summary>
        void FillView()
        {
            ScrollView.FadeTo(1);
            ScrollView.AddStackedSpacer(50);

            // Gør page top background image synlig - kaldes også i OnPageTopBackgroundImageLoaded, 
            // så det udføres hvis billedet ikke er lavet når viewControlleren er loaded (skeletteret klar til tile creation osv.)
            RevealPageTopBackgroundImageIfNeeded();

            // Header

            _headerView = new ReactiveRelativeLayoutBase(this.Context);
            _headerView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileOuterPadding));
            _headerView.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);

            ScrollView.AddStackedSubview(_headerView);

            FDKLabel titleLabelView = LabelFactory.Create(this.Context, GravityFlags.CenterHorizontal, multiline: true);
            titleLabelView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileOuterPadding));
            // The Id gives the header image a layout anchor; its Below rule points at this label.
            titleLabelView.Id = NextControlId();
            titleLabelView.Gravity = GravityFlags.Center;
            titleLabelView.AddAttributedText(ViewModel.Sponsor.Name, AppResources.GetFont(MontserratFontWeight.Bold), StyleManager.AppFont.H2.Size, StyleManager.AppColor.FootballBlack.Color);
            titleLabelView.RenderAttributedText();
            _headerView.Add(titleLabelView);

            _headerImageView = new ImageView(this.Context);
            // The image is placed under the title at a fixed converted height of 100. It has side
            // and bottom padding but no top margin, since it follows the title.
            _headerImageView.SetRelativeLayoutParameters(LP.MatchParent, (100).Px(),
               new Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, StyleManager.Dimension.TileOuterPadding),
               new LayoutRuleInfo(Android.Widget.LayoutRules.Below, titleLabelView.Id),
               new LayoutRuleInfo(Android.Widget.LayoutRules.CenterHorizontal));

            _headerImageView.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);
            _headerView.Add(_headerImageView);
            _headerImageView.ClipToBackground();
            _headerImageView.SetForegroundGravity(GravityFlags.CenterHorizontal);

            // A detail image URL with visible characters wins; otherwise the logo URL is used. For
            // example, a null DetailImageUrl becomes "" through ??, fails the check and falls back
            // to LogoImageUrl.
            string picUrl = ((ViewModel.Sponsor.DetailImageUrl ?? "").HasVisibleCharacters()) ? ViewModel.Sponsor.DetailImageUrl : ViewModel.Sponsor.LogoImageUrl;
            _headerImageView.SetScaleType(ImageView.ScaleType.FitCenter);
            _headerImageView.SetImage(picUrl.ToUri());

            // Content
            var topContentSpacerView = ContentViewHeaderFactory.Add(ScrollView, StyleManager.AppColor.BackgroundGray.Color);

            _innerContentView = new NestedScrollViewExtended(this.Context);
            _innerContentView.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            ScrollView.AddStackedSubview(_innerContentView);
            // The inner content is constrained to fill the space below the grey spacer just added,
            // and it must already be in ScrollView.
            _innerContentView.ConstrainFilledBelow(topContentSpacerView);

            // An empty title with the sponsor description as payload; the model only carries these
            // values into UpdateTile.
            TileModel tileModel = new TileModel()
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                Title = "",
                Payload = ViewModel.Sponsor.Description
            };

            InfoBoxTileView tileView = new InfoBoxTileView(this.Context,
                                new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                                {
                                    ShowVisualClickEffect = false,
                                    LeftSideImage = null, // Forhindrer en crash ved undersøgelse af availablePayloadSpace
                                    DetailFontSize = StyleManager.AppFont.BodyLarge.Size,
                                    SelectableLabelText = true // Gør det muligt at kopiere teksten og vælge en del af teksten
                                });

            tileView.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);
            // The configuration is read back from the tile with an as cast and passed to
            // UpdateTile along with the model's title and payload.
            tileView.UpdateTile(tileModel.Title, tileView.Configuration as InfoBoxTileConfiguration, tileModel.Payload, false);
            tileView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0));
            _innerContentView.AddStackedSubview(tileView);

            // The partner logo appears only for TALTENEX partners, at a converted 60 by 60 size.
            if(ViewModel.Sponsor.IsTALTENEXPartner)
            {
                _innerContentView.AddStackedSpacer(StyleManager.Dimension.TileOuterPadding);
                _partnerLogoImageView = new ImageView(this.Context);
                _partnerLogoImageView.SetImageResource(Resource.Drawable._fdk_taltenex_logo);
                _innerContentView.AddStackedSubview(_partnerLogoImageView);
                _partnerLogoImageView.SetLinearLayoutParameters((60).Px(), (60).Px());
            }

            // Worked out once and used twice, for the hint line under the discount and for the
            // link button, so the hint appears only when the button it mentions exists. A null
            // website counts as no link.
            var hasWebsiteLink = ((ViewModel.Sponsor.Website ?? "").HasVisibleCharacters());

            // A non-positive Percent hides the whole discount block. For example, Percent 15
            // produces the text "15% rabat".
            if (ViewModel.Sponsor.Percent > 0)
            {
                _innerContentView.AddStackedSpacer(StyleManager.Dimension.TileOuterPadding);
                var discountLayout = new LinearLayout(this.Context);
                discountLayout.SetBackgroundColor(CardWalletStyleManager.SponsorDiscountBackgroundColor);
                _innerContentView.AddStackedSubview(discountLayout);
                discountLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
                _discountLabel = LabelFactory.Create(this.Context, GravityFlags.CenterHorizontal, multiline: true);
                discountLayout.Add(_discountLabel);
                _discountLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileOuterPadding));
                _discountLabel.AddAttributedText($"{ViewModel.Sponsor.Percent}% rabat", StyleManager.AppFont.H5.Font, StyleManager.AppFont.H5.Size, StyleManager.AppColor.FootballBlack.Color);

                if(hasWebsiteLink)
                {
                    _discountLabel.AddAttributedNewLine();
                    _discountLabel.AddAttributedText("Klik på linket nedenfor for at læse mere.", StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
                }

                _discountLabel.RenderAttributedText();
            }

            if(hasWebsiteLink) 
            {
                _innerContentView.AddStackedSpacer(StyleManager.Dimension.TileOuterPadding);
                // The button is 45% of the screen width and takes its own ActualHeight as its
                // height.
                _linkButton = FDKButton.CreateColored(this.Context, FDKButton.FDKButtonHeight.Medium, "LINK TIL FORDEL", StyleManager.AppColor.FromRGB(122, 122, 122).ToColor(), StyleManager.AppColor.White.Color);
                _linkButton.Label.SetFont(MontserratFontWeight.SemiBold, StyleManager.AppFont.BodySmall.Size);

                _innerContentView.AddStackedSubview(_linkButton);
                _linkButton.SetLinearLayoutParameters(AlreTor.BLL.CurrentPlatform.Screen.Width.Percent(45), _linkButton.ActualHeight);
                _linkButton.Click += async (s, e) => 
                {

                    // The null-forgiving operator relies on the button being created only when
                    // Website had visible characters.
                    var url = ViewModel.Sponsor.Website!;
                    BrowserUtils.LaunchBrowser(url);
                    // The visit is recorded after the browser is launched. It carries the card
                    // owner's person ID, the card ID, a one-element sponsor ID array, the
                    // ExternalLink visit type and the opened URL.
                    await ServiceAPI.ClubCard.InsertClubCardSponsorVisit(ViewModel.CardModel.Person.ID, ViewModel.CardModel.Id, new int[] { ViewModel.Sponsor.Id }, ExternalLink, url);
                };
            }

            // A null MaxNumberOfUse counts as 0, so the use button appears only for a positive
            // limit. For example, null or 0 hides it and 3 shows it.
            if((ViewModel.Sponsor.MaxNumberOfUse ?? 0) > 0)
            {
                _innerContentView.AddStackedSpacer(StyleManager.Dimension.TileOuterPadding);
                _useSponsorBtn = FDKButton.CreateColored(this.Context, FDKButton.FDKButtonHeight.Medium, "BRUG FORDEL", StyleManager.AppColor.FromRGB(122, 122, 122).ToColor(), StyleManager.AppColor.White.Color);
                _useSponsorBtn.Label.SetFont(MontserratFontWeight.SemiBold, 12);
                _innerContentView.AddStackedSubview(_useSponsorBtn);
                _useSponsorBtn.SetLinearLayoutParameters(AlreTor.BLL.CurrentPlatform.Screen.Width.Percent(45), _useSponsorBtn.ActualHeight);
                // This spacer, together with the one added after the click handler, leaves two
                // paddings below the use button.
                _innerContentView.AddStackedSpacer(StyleManager.Dimension.TileOuterPadding);
                _useSponsorBtn.Click += async (s, e) => 
                {
                    // Opens the use-offer page with the current sponsor and card.
                    new UseCardSponserFragment(ViewModel.Sponsor, ViewModel.CardModel).Present();              
                };

                _innerContentView.AddStackedSpacer(StyleManager.Dimension.TileOuterPadding);
            }

            _innerContentView.AddStackedSpacer(StyleManager.Dimension.TileOuterPadding * 3); // Så list tiles bounden kommer ned over bunden, ellers vises runding hvor list tiles bounden stopper
            // The grey bottom fill matches the inner content's background, so the area below the
            // content shows the same colour.
            ScrollView.UpdateBottomFill(StyleManager.AppColor.BackgroundGray.Color);
        }
    }
}
