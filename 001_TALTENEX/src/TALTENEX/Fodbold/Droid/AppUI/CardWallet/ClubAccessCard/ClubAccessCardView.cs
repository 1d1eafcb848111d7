/*
 * Builds the Android card-wallet view for a club access card from a ClubAccessCardDTO. The card is
 * made of layers: a coloured rounded background, an optional watermark image, a person panel, a
 * right-hand column of logos and an optional QR code, and a bottom text band. Depending on which
 * build method runs, it also has either a collapsed header strip or a genuineness strip. Build and
 * BuildDisplayed each recreate the constraint sets, derive text colours from the model's colours,
 * add the subviews in a fixed order and then apply DefaultConstraintSet to the card. The nested
 * views create their children only in AddedToSuperview, reading sizes, colours and the model back
 * through their parent cast to ClubAccessCardView. The card's overridden show and hide methods
 * then fade these subviews in and out as the card is expanded, collapsed or displayed.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using WalletLib.BLL;
using WalletLib.BLL.Models;
using static WalletLib.BLL.CardViewMode;
using static WalletLib.BLL.WalletUtils;
using static TALTENEX.Fodbold.Droid.AppUI.CardWallet.CardWalletStyleManager.TextStyle;
using Color = Android.Graphics.Color;
using ComplexUnitType = Android.Util.ComplexUnitType;
using GravityFlags = Android.Views.GravityFlags;
using ScaleType = Android.Widget.ImageView.ScaleType;
using Orientation = Android.Widget.Orientation;
using Size = System.Drawing.Size;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubAccessCard;

/// <summary>
/// Android stacks subviews in the order they are added, so the order of the Init calls in each
/// build method decides what draws over what.
/// </summary>
public class ClubAccessCardView : CardViewBase {
    private ImageView _watermarkImage;
    private TextView _headerLabel;
    private BottomView _bottomInfoView;
    private FrameLayout _bottomBackgroundView;
    private PersonView _personView;
    private RightSideView _rightSideView;
    private SSConstraintLayout _collapsedHeaderView;

    /// <summary>
    /// Duration passed to FadeAlphaTo when the bottom band and person panel are hidden; showing
    /// them uses FadeAlphaTo's default duration instead.
    /// </summary>
    private readonly long _hideAnimationDuration = 150;
    /// <summary>
    /// Only BuildDisplayed creates this, so after Build it stays null; RemovedFromSuperview checks
    /// it for null before use.
    /// </summary>
    private CardGenuinenessProofView _genuinenessView;

    public ClubAccessCardDTO CardModel { get; set; }
    /// <summary>
    /// Width of the genuineness strip: 8 percent of the card width, e.g. 80 px on a 1000 px card.
    /// </summary>
    private int GenuinenessViewWidth => CardWidth.Percent(8);

    /// <summary>
    /// Text colour taken from the primary colour's PreferredTextColor; PersonView and the collapsed
    /// header label read it.
    /// </summary>
    private Color _preferredTextColor;
    /// <summary>
    /// The same for the secondary colour, which fills the bottom band; BottomView and its flip
    /// button read it.
    /// </summary>
    private Color _preferredTextColorBottomView;
    private ColorInfo _backgroundColorInfo;
    private float cardCornerRadius;

    /// <summary>
    /// Only stores the model; no subviews exist until Build or BuildDisplayed runs.
    /// </summary>
    public ClubAccessCardView(Context context, ClubAccessCardDTO cardModel, int cardWidth) : base(context, cardWidth) {
        CardModel = cardModel;
    }

    /// <summary>
    /// Unlike BuildDisplayed, this path draws a bordered background, adds the collapsed header and
    /// an elevation, and creates no genuineness strip.
    /// </summary>
    public override void Build() {
        base.Build();

        // Creates fresh hidden and displayed sets with their own centre guidelines on every build.
        InitRootConstraintSets();

        cardCornerRadius = GetCardCornerRadius(CardWidth);

        DelaysTaps = true;
        _backgroundColorInfo = ColorInfo.FromColorString(CardModel.PrimaryColor);
        // The fill is the primary colour. The border is white with alpha 40 of 255, and its width
        // is 0.3 percent of the card width. The corner radius comes from GetCardCornerRadius.
        Background = ShapeFactory.RoundedRect.CreateSSDrawable(_backgroundColorInfo.ToColor(),
            new Color(255, 255, 255, 40), CardWidth.Percent(0.3f), cardCornerRadius);


        // Two text colours are needed because the bottom band is painted in the secondary colour
        // while the rest of the card uses the primary colour.
        _preferredTextColorBottomView = new ColorInfo(CardModel.SecondaryColor).PreferredTextColor.ToColor();
        _preferredTextColor = new ColorInfo(CardModel.PrimaryColor).PreferredTextColor.NativeColor();


        this.ClipToBackground();


        // Runs before any subview exists, so on a first build the null-conditional fades for the
        // bottom band and person panel do nothing. The info toast is still hidden without
        // animation.
        HideExpandedContent();

        // InitBottomBackgroundView must run before InitBottomView, because InitBottomView sizes
        // the background band and anchors the primary-colour layer to its top. The watermark goes
        // in first so it lies lowest, and the collapsed header goes in last so it draws over the
        // rest.
        AddWatermarkImageIfNeeded();
        InitBottomBackgroundView();
        InitBottomView();
        InitPersonView();
        InitRightSideView();
        InitCollapsedHeader();

        // InitRightSideView and InitPersonView only record constraints, so this single apply is
        // what places them.
        DefaultConstraintSet.ApplyTo(this);

        // Raises the card so the platform draws a shadow beneath it.
        Elevation = 5.Px();
    }

    /// <summary>
    /// Here the corner radius follows the screen width and there is no border, collapsed header or
    /// elevation, but a genuineness strip is added along the left edge.
    /// </summary>
    public override void BuildDisplayed() {
        base.BuildDisplayed();

        InitRootConstraintSets();

        cardCornerRadius = GetCardCornerRadius(CardWidth);


        _backgroundColorInfo = ColorInfo.FromColorString(CardModel.PrimaryColor);
        // The radius is the screen width divided by 17 in integer arithmetic, e.g. 63 px on a 1080
        // px wide screen.
        Background = ShapeFactory.RoundedRect.CreateDrawable(_backgroundColorInfo.ToColor(),
            Screen.Width / 17);
        _preferredTextColor = _backgroundColorInfo.PreferredTextColor.ToColor();
        _preferredTextColorBottomView = new ColorInfo(CardModel.SecondaryColor).PreferredTextColor.ToColor();

        this.ClipToBackground();


        HideExpandedContent();

        AddWatermarkImageIfNeeded();
        InitBottomBackgroundView();
        InitBottomView();
        // The right side view is added after the bottom layers, as in Build, so the primary-colour
        // layer does not cover its logos and QR code.
        InitRightSideView();
        InitPersonView();
        // Added last, so the strip draws over the person panel and bottom band at the card's left
        // edge.
        InitGenuinenessView();

        DefaultConstraintSet.ApplyTo(this);
    }

    /// <summary>
    /// Guideline ids returned when the centre guides are added; every build overwrites them.
    /// </summary>
    private int _centerXGuideDisplayed;
    private int _centerYGuideDisplayed;

    private int _centerXGuideHidden;
    private int _centerYGuideHidden;

    #region Card Layout

    /// <summary>
    /// Registers two named constraint sets, "hidden" and "displayed", each with a vertical and a
    /// horizontal guideline at 50 percent, and keeps the set objects in ContentHiddenConstraintSet
    /// and ContentDisplayedConstraintSet.
    /// </summary>
    private void InitRootConstraintSets() {
        ContentHiddenConstraintSet = new SSConstraintSet();
        AddConstraintSet(ContentHiddenConstraintSet, "hidden");
        _centerXGuideHidden = AddXGuideAtPercent(50, "x50_h", "hidden");
        _centerYGuideHidden = AddYGuideAtPercent(50, "y50_h", "hidden");

        ContentDisplayedConstraintSet = new SSConstraintSet();
        AddConstraintSet(ContentDisplayedConstraintSet, "displayed");
        _centerXGuideDisplayed = AddXGuideAtPercent(50, "x50_d", "displayed");
        _centerYGuideDisplayed = AddYGuideAtPercent(50, "y50_d", "displayed");
    }

    private void AddWatermarkImageIfNeeded() {
        // When the URL has no visible characters, no watermark view is created at all.
        if (CardModel.BackgroundImageUrl.HasVisibleCharacters()) {
            _watermarkImage = new ImageView(Context);
            _watermarkImage.SetImage(CardModel.BackgroundImageUrl.ToUri());
            _watermarkImage.SetScaleType(ScaleType.CenterCrop);
            AddViewWithId(_watermarkImage);

            DefaultConstraintSet.With(x => {
                // Both sides equal the full card width, so the image is square. Tying all four
                // edges to the parent centres it on the card, and CenterCrop fills the square
                // without distortion.
                x.ConstrainWidth(_watermarkImage, CardWidth.Percent(100));
                x.ConstrainHeight(_watermarkImage, CardWidth.Percent(100));
                x.Connect(_watermarkImage.Id, ConstraintSet.Left, ConstraintSet.ParentId,
                    ConstraintSet.Left);
                x.Connect(_watermarkImage.Id, ConstraintSet.Right, ConstraintSet.ParentId,
                    ConstraintSet.Right);
                x.Connect(_watermarkImage.Id, ConstraintSet.Top, ConstraintSet.ParentId,
                    ConstraintSet.Top);
                x.Connect(_watermarkImage.Id, ConstraintSet.Bottom, ConstraintSet.ParentId,
                    ConstraintSet.Bottom);
            });
            // Build and BuildDisplayed apply DefaultConstraintSet again once every subview has
            // been added.
            DefaultConstraintSet.ApplyTo(this);
        }
    }

    /// <summary>
    /// Builds a 50 px strip pinned to the card's bottom edge, holding a small club logo and a label
    /// with the card name and holder name. Only Build calls this.
    /// </summary>
    private void InitCollapsedHeader() {
        _collapsedHeaderView = new SSConstraintLayout(Context, true);
        AddViewWithId(_collapsedHeaderView);

        _collapsedHeaderView.AddYGuideAtPercent(50, "y50");

        DefaultConstraintSet.With(x => {
            x.ConstrainWidth(_collapsedHeaderView, CardWidth);
            x.ConstrainHeight(_collapsedHeaderView, 50.Px());
            x.Connect(_collapsedHeaderView.Id, ConstraintSet.Bottom, ConstraintSet.ParentId, ConstraintSet.Bottom);
            x.Connect(_collapsedHeaderView.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left);
            x.Connect(_collapsedHeaderView.Id, ConstraintSet.Right, ConstraintSet.ParentId, ConstraintSet.Right);
        });

        // Stays null when no watermark URL is set. In that case neither the logo nor _headerLabel
        // is created and the strip stays empty; the constraint block below checks both for null.
        ImageView collapsedHeaderLogoImageView = null;

        if (CardModel.BackgroundImageUrl.HasVisibleCharacters()) {
            collapsedHeaderLogoImageView = new ImageView(Context);
            collapsedHeaderLogoImageView.SetImage(CardModel.ClubLogo.ToUri());

            _collapsedHeaderView.AddViewWithId(collapsedHeaderLogoImageView);

            _headerLabel = new TextViewFactory<ConstraintLayout.LayoutParams>().Create(Context, RegularWhite(13),
                GravityFlags.Left);

            // The card name is set in semibold. When the person has a full name, it follows on a
            // new line in the regular weight at 85 percent size. Both use _preferredTextColor.
            var b = new SpannableTextBuilder();
            b.Append(CardModel.Name, AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(Lib.AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(_preferredTextColor));

            // CardModel.Person is dereferenced without a null check, so this branch needs a Person
            // on the model.
            if (CardModel.Person.FullName.HasVisibleCharacters()) {
                b.AppendNewLine();
                b.Append(CardModel.Person.FullName, AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(Lib.AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan(_preferredTextColor), new RelativeSizeSpan(0.85f));
            }
            _headerLabel.TextFormatted = b.Build();
            _collapsedHeaderView.AddViewWithId(_headerLabel);
        }

        _collapsedHeaderView.DefaultConstraintSet.With(x => {
            if (collapsedHeaderLogoImageView is not null) {
                // Tying both the top and the bottom to the same y50 guideline centres the 26 px
                // logo vertically in the 50 px strip.
                x.ConstrainWidth(collapsedHeaderLogoImageView, 26.Px());
                x.ConstrainHeight(collapsedHeaderLogoImageView, 26.Px());
                x.Connect(collapsedHeaderLogoImageView.Id, ConstraintSet.Top,
                    _collapsedHeaderView.GetGuidelineId("y50"), ConstraintSet.Top);
                x.Connect(collapsedHeaderLogoImageView.Id, ConstraintSet.Bottom,
                    _collapsedHeaderView.GetGuidelineId("y50"), ConstraintSet.Bottom);
                x.Connect(collapsedHeaderLogoImageView.Id, ConstraintSet.Left, ConstraintSet.ParentId,
                    ConstraintSet.Left, 7.Px());
            }

            if (_headerLabel is not null) {
                // Width 0 leaves the width to the constraints, and -2 is the wrap-content height.
                // The label is centred on the same guideline as the logo.
                x.ConstrainWidth(_headerLabel, 0);
                x.ConstrainHeight(_headerLabel, -2);
                x.Connect(_headerLabel.Id, ConstraintSet.Top, _collapsedHeaderView.GetGuidelineId("y50"),
                    ConstraintSet.Top);
                x.Connect(_headerLabel.Id, ConstraintSet.Bottom, _collapsedHeaderView.GetGuidelineId("y50"),
                    ConstraintSet.Bottom);
                // The label sits 10 px right of the logo, or 10 px from the strip's left edge when
                // there is no logo.
                if (collapsedHeaderLogoImageView is not null) {
                    x.Connect(_headerLabel.Id, ConstraintSet.Left, collapsedHeaderLogoImageView.Id,
                        ConstraintSet.Right, 10.Px());
                }
                else {
                    x.Connect(_headerLabel.Id, ConstraintSet.Left, ConstraintSet.ParentId,
                        ConstraintSet.Left, 10.Px());
                }
            }


            // These constraints belong to the header's own set and are applied to the header
            // inside this block; the root set is applied to the card just after.
            x.ApplyTo(_collapsedHeaderView);
        });

        DefaultConstraintSet.ApplyTo(this);
    }


    /// <summary>
    /// Creates the secondary-colour band; InitBottomView gives it its size and position.
    /// </summary>
    private void InitBottomBackgroundView() {
        _bottomBackgroundView = new FrameLayout(Context);
        _bottomBackgroundView.SetBackgroundColor(ColorInfo.FromColorString(CardModel.SecondaryColor).NativeColor());
        _bottomBackgroundView.Alpha = 1;
        AddViewWithId(_bottomBackgroundView);
    }

    /// <summary>
    /// The text band starts transparent. It and the background band get the same frame: full card
    /// width, 29 percent of card height, flush with the bottom, e.g. 174 px tall on a 600 px card.
    /// </summary>
    private void InitBottomView() {
        _bottomInfoView = new BottomView(Context, CardModel.ClubName, CardModel.Name);
        _bottomInfoView.Alpha = 0;
        AddViewWithId(_bottomInfoView);

        DefaultConstraintSet.With(x => {
            x.ConstrainWidth(_bottomInfoView, CardWidth);
            x.ConstrainHeight(_bottomInfoView, CardHeight.Percent(29));
            x.Connect(_bottomInfoView.Id, ConstraintSet.Bottom, ConstraintSet.ParentId, ConstraintSet.Bottom);
            x.Connect(_bottomInfoView.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left);
            x.Connect(_bottomInfoView.Id, ConstraintSet.Right, ConstraintSet.ParentId, ConstraintSet.Right);
            x.ConstrainWidth(_bottomBackgroundView, CardWidth);
            x.ConstrainHeight(_bottomBackgroundView, CardHeight.Percent(29));
            x.Connect(_bottomBackgroundView.Id, ConstraintSet.Bottom, ConstraintSet.ParentId, ConstraintSet.Bottom);
            x.Connect(_bottomBackgroundView.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left);
            x.Connect(_bottomBackgroundView.Id, ConstraintSet.Right, ConstraintSet.ParentId, ConstraintSet.Right);
        });

        DefaultConstraintSet.ApplyTo(this);

        // A primary-colour layer covering the card from the top down to the top edge of the bottom
        // band, e.g. the upper 426 px of a 600 px card. Because it is added after the watermark,
        // it is stacked above it.
        var diagonalBackground = new SSConstraintLayout(Context);
        diagonalBackground.SetBackgroundColor(ColorInfo.FromColorString(CardModel.PrimaryColor).NativeColor());
        diagonalBackground.ClipToBackground();
        AddViewWithId(diagonalBackground);

        ANLayoutConstraints.Activate(
            diagonalBackground.ConstrainLeft(),
            diagonalBackground.ConstrainRight(),
            diagonalBackground.ConstrainTop(),
            diagonalBackground.Constrain(ConstraintAnchor.Bottom, _bottomBackgroundView, ConstraintAnchor.Top));
    }

    /// <summary>
    /// Marks the genuineness strip as deactivated when the card leaves its parent. After Build
    /// there is no strip, and nothing happens.
    /// </summary>
    protected override void RemovedFromSuperview() {
        if (_genuinenessView is not null) {
            _genuinenessView.Deactivated = true;
        }
    }

    /// <summary>
    /// Fades in the person panel, bottom text, right column and genuineness strip with animation,
    /// and hides the info toast at once.
    /// </summary>
    public override void ShowDisplayedContent() {
        ShowPersonView(animated: true);
        ShowBottomView(animated: true);
        ShowRightSideView(animated: true);
        ShowGenuinenessView(animated: true);
        HideFullScreenInfoToastView(false);
    }

    /// <summary>
    /// ShowExpandedContent and HideExpandedContent use these parameterless fades, which move both
    /// the text view and its background band. The animated ShowBottomView(bool) below shows only
    /// the text view.
    /// </summary>
    private void ShowBottomView() {
        _bottomInfoView?.FadeAlphaTo(1);
        _bottomBackgroundView?.FadeAlphaTo(1);
    }

    private void HideBottomView() {
        _bottomInfoView?.FadeAlphaTo(0, _hideAnimationDuration);
        _bottomBackgroundView?.FadeAlphaTo(0, _hideAnimationDuration);
    }


    /// <summary>
    /// Builds the genuineness strip on the tertiary colour with a white foreground. Its InitView
    /// gets the view mode and a flag that is false when the person is blocked.
    /// </summary>
    private void InitGenuinenessView() {
        var colorInfo = new ColorInfo(CardModel.TertiaryColor);

        _genuinenessView = new CardGenuinenessProofView(Context);
        _genuinenessView.SetBackgroundColor(colorInfo.ToColor());
        _genuinenessView.ForegroundColor = StyleManager.AppColor.White.Color;
        _genuinenessView.InitView(ViewMode, !CardModel.Person.IsBlocked);
        AddViewWithId(_genuinenessView);


        // The strip is 8 percent of the card width wide and the full card height tall, pinned to
        // the left edge.
        DefaultConstraintSet.With(x => {
            x.ConstrainWidth(_genuinenessView, GenuinenessViewWidth);
            x.ConstrainHeight(_genuinenessView, CardHeight);

            x.Connect(_genuinenessView.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left);
            x.Connect(_genuinenessView.Id, ConstraintSet.Top, ConstraintSet.ParentId, ConstraintSet.Top);
            x.Connect(_genuinenessView.Id, ConstraintSet.Bottom, ConstraintSet.ParentId, ConstraintSet.Bottom);
        });

        DefaultConstraintSet.ApplyTo(this);
    }

    #endregion

    #region Content Views

    #region Right Side View

    /// <summary>
    /// The QR payload becomes null for a blocked person, and RightSideView then adds no QR image.
    /// Width 0 between the parent's left and right edges, the full card height and a transparent
    /// background let the column cover the card while only its images show. Its constraints take
    /// effect at the caller's final ApplyTo.
    /// </summary>
    private void InitRightSideView() {
        _rightSideView = new RightSideView(Context, CardModel.ClubLogo, CardModel.LogoImageUrl, CardModel.Person.IsBlocked ? null : CardModel.QRCode);
        _rightSideView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        AddViewWithId(_rightSideView);

        DefaultConstraintSet.With(x => {
            x.Connect(_rightSideView.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left);
            x.Connect(_rightSideView.Id, ConstraintSet.Right, ConstraintSet.ParentId, ConstraintSet.Right);
            x.Connect(_rightSideView.Id, ConstraintSet.Top, ConstraintSet.ParentId, ConstraintSet.Top);
            x.ConstrainHeight(_rightSideView.Id, CardHeight);
            x.ConstrainWidth(_rightSideView.Id, 0);
        });
    }

    /// <summary>
    /// Creates its images only in AddedToSuperview, because ParentView casts Parent to
    /// ClubAccessCardView and is only usable once the view sits inside a card.
    /// </summary>
    private class RightSideView : SSConstraintLayout {
        private readonly string _clubLogoUrl;
        private readonly string _unionLogoUrl;
        private readonly string _qrCodeData;

        private ImageView _clubLogoImageView;
        private ImageView _unionLogoImageView;
        private ImageView _qrCodeImageView;

        private ClubAccessCardView ParentView => (ClubAccessCardView)Parent;

        public RightSideView(Context context, string clubLogoUrl, string unionLogoUrl, string qrCodeData) : base(context, true) {
            _clubLogoUrl = clubLogoUrl;
            _unionLogoUrl = unionLogoUrl;
            _qrCodeData = qrCodeData;
        }

        protected override void AddedToSuperview() {
            base.AddedToSuperview();
            InitView();
        }

        /// <summary>
        /// Sizes are percentages of a column 18 percent of the card width wide. On a 1000 px card,
        /// InternalPercent(80) is 80 percent of 180, i.e. 144 px.
        /// </summary>
        private int InternalPercent(int percent) => ParentView.CardWidth.Percent(18).Percent(percent);

        private void InitView() {
            // Display mode uses the wallet card padding and all other modes use the tile padding
            // for the images' distance from the card edges.
            var cardOuterPadding = ParentView.ViewMode == CardViewMode.Display ? StyleManager.Dimension.WalletCardOuterPadding : StyleManager.Dimension.TileOuterPadding;
            var imageSizePercent = 80;
            var imageSize = InternalPercent(imageSizePercent);

            _unionLogoImageView = new ImageView(Context);

            // A remote union logo shows the bundled logo drawable as its placeholder. Without a
            // URL, a fixed drawable resource is set directly.
            if (_unionLogoUrl.HasVisibleCharacters()) {
                _unionLogoImageView.SetImage(_unionLogoUrl.ToUri(), AppResources.GetImageDrawable("taltenex_logo_136__2x"));
            }
            else {
                _unionLogoImageView.SetImageResource(2131230942);
            }
            AddViewWithId(_unionLogoImageView);

            _clubLogoImageView = new ImageView(Context);
            // The club logo always loads from its URL, with the dummy club logo as placeholder.
            _clubLogoImageView.SetImage(_clubLogoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());
            AddViewWithId(_clubLogoImageView);

            DefaultConstraintSet.With(x => {
                x.ConstrainWidth(_unionLogoImageView, imageSize);
                x.ConstrainHeight(_unionLogoImageView, imageSize);
                x.Connect(_unionLogoImageView.Id, ConstraintSet.Right, ConstraintSet.ParentId, ConstraintSet.Right, cardOuterPadding); 
                x.Connect(_unionLogoImageView.Id, ConstraintSet.Top, ConstraintSet.ParentId, ConstraintSet.Top, cardOuterPadding);

                // The club logo sits left of the union logo, separated by TileInnerSpacing and
                // top-aligned with it, so the two form one row in the top-right corner.
                x.ConstrainWidth(_clubLogoImageView, imageSize);
                x.ConstrainHeight(_clubLogoImageView, imageSize);
                x.Connect(_clubLogoImageView.Id, ConstraintSet.Right, _unionLogoImageView.Id, ConstraintSet.Left, StyleManager.Dimension.TileInnerSpacing);
                x.Connect(_clubLogoImageView.Id, ConstraintSet.Top, _unionLogoImageView.Id, ConstraintSet.Top);

            });


            // Built only when there is QR data. The code is generated at size 400 and shown in a
            // square the size of a logo, right-aligned under the union logo with the same padding.
            if (_qrCodeData.HasVisibleCharacters()) {
                _qrCodeImageView = new ImageView(Context);
                AddViewWithId(_qrCodeImageView);

                _qrCodeImageView.SetImageBitmap(AlreTor.Scanner.Utils.GetQRCodeImage(_qrCodeData, 400));

                DefaultConstraintSet.With(x => {
                    x.ConstrainWidth(_qrCodeImageView, imageSize);
                    x.ConstrainHeight(_qrCodeImageView, imageSize);
                    x.Connect(_qrCodeImageView.Id, ConstraintSet.Right, ConstraintSet.ParentId, ConstraintSet.Right, cardOuterPadding);
                    x.Connect(_qrCodeImageView.Id, ConstraintSet.Top, _unionLogoImageView.Id, ConstraintSet.Bottom, cardOuterPadding);
                });
            }


            // One apply after both blocks, so the QR constraints are included whenever a QR image
            // exists.
            DefaultConstraintSet.ApplyTo(this);
        }
    }

    #endregion

    #region Person View

    /// <summary>
    /// Person may be null here, in which case each value is null as well. A member number of "0" is
    /// treated as no member number.
    /// </summary>
    private void InitPersonView() {
        var imageUrl = CardModel.Person?.ImageUrl;
        var fullName = CardModel.Person?.FullName;
        var clubMemberNumber = CardModel.Person?.ClubMemberNumber;
        if (clubMemberNumber == "0") {
            clubMemberNumber = null;
        }

        _personView = new PersonView(Context, imageUrl, fullName, clubMemberNumber, null);
        // Starts transparent; ShowPersonView or ShowExpandedContent fades it in.
        _personView.Alpha = 0;
        AddViewWithId(_personView);

        DefaultConstraintSet.With(x => {
            x.Connect(_personView.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left, LeftPadding);
            x.Connect(_personView.Id, ConstraintSet.Top, ConstraintSet.ParentId, ConstraintSet.Top);
            // 82 percent of the width leaves room for the right column. 71 percent of the height
            // ends the panel where the 29 percent bottom band begins.
            x.ConstrainWidth(_personView, CardWidth.Percent(82));
            x.ConstrainHeight(_personView, CardHeight.Percent(71));
        });
    }

    /// <summary>
    /// Like RightSideView, this builds its children in AddedToSuperview and reads sizes, text
    /// colour and the model through the parent card.
    /// </summary>
    private class PersonView : SSConstraintLayout {
        private readonly string _imageUrl;
        private readonly string _name;
        private readonly string _clubMemberNumber;
        private readonly string _blockedReason;
        private FDKCircularImageView _imageView;
        private TextView _label;

        /// <summary>
        /// Set true when an image URL is loaded, either by UpdateProfileImage or by the card's
        /// ReloadProfileImageIfNeeded.
        /// </summary>
        public bool HasProfileImage { get; set; } = false;

        public FDKCircularImageView ProfileImageView { get => _imageView; }

        private ClubAccessCardView ParentView => (ClubAccessCardView)Parent;

        public PersonView(Context context, string imageUrl, string name, string clubMemberNumber, string blockedReason) : base(context, true) {
            _imageUrl = imageUrl;
            _name = name;
            _clubMemberNumber = clubMemberNumber;
            _blockedReason = blockedReason;
        }

        protected override void AddedToSuperview() {
            base.AddedToSuperview();
            InitView();
        }

        /// <summary>
        /// A percent of the full card width, e.g. InternalPercent(22) is 220 px on a 1000 px card,
        /// and InternalPercent(4) is a 40 px left margin.
        /// </summary>
        private int InternalPercent(int percent) => ParentView.CardWidth.Percent(100).Percent(percent);

        private void InitView() {

            var imageSizePercent = 22;
            var imageSize = InternalPercent(imageSizePercent);
            var leftMargin = InternalPercent(4);

            _imageView = new FDKCircularImageView(Context, imageSize, true, false, _name, false);
            _imageView.BorderColor = (int)StyleManager.AppColor.White.Color;
            // The border width is 0.8 percent of the card width, e.g. 8 px on a 1000 px card.
            _imageView.BorderWidth = ((float)ParentView.CardWidth).Percent(0.8f);

            AddViewWithId(_imageView);



            // The text size in pixels is 6 percent of the card height, e.g. 36 px on a 600 px
            // card.
            var labelTextSizePercent = ParentView.CardHeight.Percent(6);
            _label = new TextView(Context);
            _label.SetTextSize(ComplexUnitType.Px, labelTextSizePercent);
            _label.SetSingleLine(false);
            _label.SetShadowLayer(0.5f, 1, 1, StyleManager.AppColor.FootballBlack.Color);

            AddViewWithId(_label);

            DefaultConstraintSet.With(x => {
                x.ConstrainWidth(_imageView, imageSize.Px());
                x.ConstrainHeight(_imageView, imageSize.Px());
                x.ConstrainWidth(_imageView, InternalPercent(imageSizePercent));
                x.ConstrainHeight(_imageView, InternalPercent(imageSizePercent));
                x.Connect(_imageView.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left, leftMargin);
                x.Connect(_imageView.Id, ConstraintSet.Top, ConstraintSet.ParentId, ConstraintSet.Top, InternalPercent(8));
            });

            DefaultConstraintSet.With(x => {
                // The label is 70 percent of the card width wide and wraps to its content height.
                // It shares the image's left margin and sits 3 percent of the card width above the
                // panel's bottom edge.
                x.ConstrainWidth(_label, InternalPercent(70));
                x.ConstrainHeight(_label, -2);
                x.Connect(_label.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left, leftMargin);
                x.Connect(_label.Id, ConstraintSet.Bottom, ConstraintSet.ParentId, ConstraintSet.Bottom, InternalPercent(3));
            });

            DefaultConstraintSet.ApplyTo(this);

            var b = new SpannableTextBuilder();
            // _name is upper-cased without a null check, so the panel needs a full name. The
            // second line shows the person's TaltenexID in the regular weight.
            b.Append(_name.ToUpper(), AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(Lib.AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(ParentView._preferredTextColor));

            b.AppendNewLine();
            b.Append($"TALTENEX ID: {ParentView.CardModel.Person.TaltenexID()}", AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(Lib.AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan(ParentView._preferredTextColor));
            _label.TextFormatted = b.Build();

            UpdateProfileImage();
        }

        /// <summary>
        /// Called at the end of InitView and again from ShowExpandedContent, so InitView must have
        /// run first. It loads the current image URL at the 22 percent size with centre crop, or
        /// falls back to the dummy profile image resource.
        /// </summary>
        public void UpdateProfileImage() {
            if (ParentView.CardModel.Person.ImageUrl.HasVisibleCharacters()) {
                _imageView.SetImage(ParentView.CardModel.Person.ImageUrl.ToUri(), AppResources.GetProfileDummyImageDrw(), new Size(InternalPercent(22), InternalPercent(22)), ScaleType.CenterCrop);
                HasProfileImage = true;
            }
            else {
                _imageView.SetImageResource(AppResources.GetProfileDummyImageRes());
            }
        }

    }

    #endregion

    /// <summary>
    /// A two-line text block in the bottom band. Line one holds the headline, which InitBottomView
    /// fills with the club name; line two holds the detail, the card name. In Display mode a flip
    /// button sits on the right.
    /// </summary>
    private class BottomView : SSConstraintLayout {
        private readonly string _headline;
        private readonly string _detail;
        public CardFlipView FlipView { get; set; }
        public int TopPadding { get; set; }
        private ClubAccessCardView ParentView => (ClubAccessCardView)Parent;
        /// <summary>
        /// Width of the flip button as a percentage of the card width.
        /// </summary>
        private readonly int flipViewPercentWidth = 16;

        public BottomView(Context context, string headline, string detail) : base(context, true) {
            _headline = headline;
            _detail = detail;
        }

        protected override void AddedToSuperview() {
            base.AddedToSuperview();
            InitView();
        }

        protected override void RemovedFromSuperview() {
            base.RemovedFromSuperview();
        }

        private void InitView() {
            var outerPaddingPercent = 4;
            var outerPadding = ParentView.CardWidth.Percent(100).Percent(outerPaddingPercent);

            var primaryDescriptionFont = MontserratFontWeight.SemiBold;
            // The defaults are 7 and 5 percent of the card height. Without a headline, the detail
            // grows to 7 percent in Preview and Tile modes, or 6.5 otherwise. A headline over 20
            // characters drops to 6 percent and the detail to 5 in Tile mode, or 4 otherwise. For
            // example, a 600 px card in Display mode with a 25-character headline gets 36 px and
            // 24 px.
            var baseTextSize = ParentView.CardHeight.Percent(7);
            var detailTextSize = ParentView.CardHeight.Percent(5);

            if (!_headline.HasCharacters()) {
                detailTextSize = ParentView.ViewMode == WalletLib.BLL.CardViewMode.Preview
                || ParentView.ViewMode == CardViewMode.Tile
                    ? ParentView.CardHeight.Percent(7) : ParentView.CardHeight.Percent(6.5f);
            }
            else if (_headline.Length > 20) {
                baseTextSize = ParentView.CardHeight.Percent(6);
                detailTextSize = ParentView.ViewMode == CardViewMode.Tile
                    ? ParentView.CardHeight.Percent(5)
                    : ParentView.CardHeight.Percent(4);
            }

            var textLayout = new LinearLayout(Context);
            textLayout.Orientation = Orientation.Vertical;
            AddViewWithId(textLayout);

            // Both lines use the base size and truncate after two lines; the detail is scaled
            // inside its span instead.
            var line1 = new TextView(Context);
            line1.SetTextSize(ComplexUnitType.Px, baseTextSize);
            line1.SetMultilineTailTruncated(true, 2);
            line1.Ellipsize = TextUtils.TruncateAt.End;
            line1.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            line1.SetShadowLayer(0.5f, 1, 1, StyleManager.AppColor.FootballBlack.Color);
            line1.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            textLayout.Add(line1);

            var line2 = new TextView(Context);
            line2.SetTextSize(ComplexUnitType.Px, baseTextSize);
            line2.SetMultilineTailTruncated(true, 2);
            line2.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            line2.SetShadowLayer(0.5f, 1, 1, StyleManager.AppColor.FootballBlack.Color);
            line2.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            textLayout.Add(line2);

            // Without a headline, line one stays empty and the detail is placed in line two.
            if (!_headline.HasCharacters()) {
                // RelativeSizeSpan scales from the base size to the detail size, e.g. 30 / 42 ≈
                // 0.71 on a 600 px card with the default sizes.
                line2.TextFormatted = new SpannableTextBuilder()
                        .Append(_detail.ToUpper(), 
                        AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(Lib.AppResources.GetFont(primaryDescriptionFont)), 
                        new ForegroundColorSpan(ParentView._preferredTextColorBottomView),
                            new RelativeSizeSpan((float)detailTextSize / baseTextSize))
                        .Build();
            }
            else {
                line1.TextFormatted = new SpannableTextBuilder()
                        .Append(_headline.ToUpper(), 
                        AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(Lib.AppResources.GetFont(MontserratFontWeight.SemiBold)), 
                        new ForegroundColorSpan(ParentView._preferredTextColorBottomView))
                    .Build();

                line2.TextFormatted = new SpannableTextBuilder()
                        .Append(_detail.ToUpper(), AppLogic.Utils.TypefaceHelper.GetFontStyleSpan(Lib.AppResources.GetFont(primaryDescriptionFont)), new ForegroundColorSpan(ParentView._preferredTextColorBottomView),
                            new RelativeSizeSpan((float)detailTextSize / baseTextSize))
                        .Build();
            }


            // Centres the block vertically in the band. Further width and left constraints follow,
            // depending on the mode.
            ANLayoutConstraints.Activate(textLayout.ConstrainCenterY(),
                      textLayout.ConstrainWidth(ParentView.CardWidth.Percent(82) - ParentView.LeftPadding),
                      textLayout.ConstrainWrapHeight());
            if (ParentView.ViewMode == CardViewMode.Display) 
            
            {
                var i = new ColorInfo(ParentView.CardModel.TertiaryColor);
                // The flip button uses the tertiary colour and the band's text colour, and is 16
                // percent of the card width wide.
                FlipView = new CardFlipView(Context, i, ParentView._preferredTextColorBottomView, ParentView.CardWidth.Percent(flipViewPercentWidth), ParentView.CardHeight);
                AddViewWithId(FlipView);

                // The button's frame adds LTRGutter on both sides and once below, and sits 3.5
                // percent of the card width from the right and bottom edges. The text block
                // stretches from the left padding plus the outer padding to 3 percent of the card
                // width before the button.
                ANLayoutConstraints.Activate(FlipView.ConstrainWidth(ParentView.CardWidth.Percent(flipViewPercentWidth) + FlipView.LTRGutter * 2),
                    FlipView.ConstrainHeight(FlipView.ActualHeight + FlipView.LTRGutter),
                    FlipView.ConstrainRight(ParentView.CardWidth.Percent(3.5f)),
                    FlipView.ConstrainBottom(ParentView.CardWidth.Percent(3.5f)),
                    textLayout.ConstrainLeft(ParentView.LeftPadding + outerPadding),
                    textLayout.ConstrainWidth(0),
                    textLayout.ConstrainRightToLeft(FlipView, ParentView.CardWidth.Percent(3)));

                // A tap is forwarded to the card's OnFlipButtonTapped handler, if one is set.
                FlipView.Click += (s, e) => ParentView.OnFlipButtonTapped?.Invoke();
                FlipView.ShowInfo("INFO PÅ\r\nBAGSIDEN");
            }
            else {
                // Without a flip button, the text block keeps a fixed width of 82 percent of the
                // card width minus LeftPadding.
                ANLayoutConstraints.Activate(
                    textLayout.ConstrainLeft(ParentView.LeftPadding + outerPadding),
                    textLayout.ConstrainWidth(ParentView.CardWidth.Percent(82) - ParentView.LeftPadding));
            }
        }
    }

    #endregion

    #region Collapsed and Expanded Content

    /// <summary>
    /// Only Build creates the collapsed header, so after BuildDisplayed these 300-duration fades do
    /// nothing.
    /// </summary>
    public override void ShowCollapsedContent() {
        _collapsedHeaderView?.FadeAlphaTo(alpha: 1, duration: 300);
    }

    public override void HideCollapsedContent() {
        _collapsedHeaderView?.FadeAlphaTo(0, 300);
    }

    /// <summary>
    /// The toast view is initialised only while DidShowFullScreenInfoToast is false. The profile
    /// image is refreshed before the panels fade in. _personView is used without a null check, so a
    /// build must have run.
    /// </summary>
    public override void ShowExpandedContent() {
        if (!DidShowFullScreenInfoToast) {
            InitFullScreenInfoToastView();
        }

        _personView.UpdateProfileImage();
        ShowBottomView();
        ShowRightSideView(animated: true);
        ShowPersonView();

        ShowFullScreenInfoToastView(animated: true);
    }

    /// <summary>
    /// Reverses ShowExpandedContent, except that the toast is hidden without animation.
    /// </summary>
    public override void HideExpandedContent() {
        HideBottomView();
        HideRightSideView(animated: true);
        HidePersonView();
        HideFullScreenInfoToastView(false);
        
    }
    #endregion

    #region Subviews

    private void ShowPersonView() {
        _personView?.FadeAlphaTo(alpha: 1);
    }

    private void HidePersonView() {
        _personView?.FadeAlphaTo(0, _hideAnimationDuration);
    }

    #endregion

    #region Toggle Functions

    /// <summary>
    /// Animated toggles used by ShowDisplayedContent and the expanded-content methods; they all
    /// delegate to the base ShowSubview and HideSubview.
    /// </summary>
    private void ShowPersonView(bool animated) {
        ShowSubview(_personView, animated: animated);
    }

    private void ShowBottomView(bool animated) {
        ShowSubview(_bottomInfoView, animated: animated);
    }

    private void ShowRightSideView(bool animated) {
        ShowSubview(_rightSideView, animated: animated);
    }

    private void HideRightSideView(bool animated) {
        HideSubview(_rightSideView, animated: animated);
    }

    private void ShowGenuinenessView(bool animated) {
        ShowSubview(_genuinenessView, animated: animated);
    }

    #endregion

    /// <summary>
    /// Applies a new profile image only when the model is a ClubAccessCardDTO for the same card
    /// owner with a non-blank image URL. The URL is copied into CardModel so that later
    /// UpdateProfileImage calls keep it.
    /// </summary>
    public override void ReloadProfileImageIfNeeded(WalletLib.BLL.Models.CardModel cardModel, long cardOwnerPersonID, long loggedInPersonID) {
        var version = cardModel as ClubAccessCardDTO;

        if (version is not null && version.Person.ID == cardOwnerPersonID && version.Person.ImageUrl.HasVisibleCharacters()) {
            CardModel.Person.ImageUrl = version.Person.ImageUrl;
            _personView.ProfileImageView?.SetImage(version.Person.ImageUrl.ToUri());
            _personView.HasProfileImage = true;
        }
    }
}
