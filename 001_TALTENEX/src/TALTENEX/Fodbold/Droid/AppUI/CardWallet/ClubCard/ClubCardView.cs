/*
 * Builds and drives one club card in a card wallet as a rounded, clipped constraint layout holding
 * a watermark, a bottom band, a logo and QR column, a person block, a collapsed header and an
 * optional proof strip. Build sets up the collapsed and expanded card, while BuildDisplayed sets
 * up the full-screen card without a collapsed header but with the proof strip; both create two
 * constraint sets, "hidden" and "displayed", that every sub-view registers into. The nested views
 * lay themselves out only once added to this card, reading its width, height, view mode, model and
 * text colours through their Parent, so those values must be set before each AddViewWithId. Later
 * Show and Hide calls fade or slide the sub-views, and TypeId 5 switches colours, images, text and
 * add order throughout.
 */
using Android.Content;
using Android.Graphics;
using Android.Text.Style;
using Android.Util;
using Android.Views;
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
using StringExtensions = AlreTor.BLL.StringExtensions;
using AlreTor.BLL.Charts;
using AlreTor.Scanner;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard;

/// <summary>
/// Card view for a ClubCardDTO; layout sizes are derived from CardWidth and CardHeight of the base
/// class, so the same code scales to any card width passed in.
/// </summary>
public class ClubCardView : CardViewBase
{
    /// <summary>
    /// Fade length used by every hide fade here, shorter than the 300 used for the collapsed header
    /// and than the unspecified default used by the show fades.
    /// </summary>
    private readonly long _hideAnimationDuration = 150L;

    private ImageView _watermarkImage;

    private TextView _headerLabel;

    private TextView _hoPlayerNameLabel;

    private BottomView _bottomInfoView;

    private FrameLayout _bottomBackgroundView;

    private PersonView _personView;

    private RightSideView _rightSideView;

    private SSConstraintLayout _collapsedHeaderView;

    private CardGenuinenessProofView _genuinenessView;

    /// <summary>
    /// Text colour for the header, the person label and the collapsed contact name; it is read by
    /// nested views when they are added, so it is assigned before any sub-view is created.
    /// </summary>
    private Color _preferredTextColor;

    /// <summary>
    /// Text colour for the bottom band and the flip button, derived from SecondaryColor because the
    /// bottom band is painted in that colour.
    /// </summary>
    private Color _preferredTextColorBottomView;

    /// <summary>
    /// Parsed PrimaryColor kept so InitGenuinenessView can reuse its preferred text colour without
    /// parsing again.
    /// </summary>
    private ColorInfo _backgroundColorInfo;

    private float _cardCornerRadius;

    /// <summary>
    /// Ids of the 50 percent guides added to each constraint set; the displayed pair centres the
    /// faded club-logo watermark.
    /// </summary>
    private int _centerXGuideDisplayed;

    private int _centerYGuideDisplayed;

    private int _centerXGuideHidden;

    private int _centerYGuideHidden;

    public ClubCardDTO CardModel { get; set; }

    public ClubCardView(Context context, ClubCardDTO cardModel, int cardWidth)
        : base(context, cardWidth)
    {
        CardModel = cardModel;
    }

    /// <summary>
    /// Builds the collapsed or expanded card: sets and colours first, then sub-views in a
    /// type-specific order, then applies the displayed set and hides all expanded content so only
    /// the collapsed header is visible at first.
    /// </summary>
    public override void Build()
    {
        base.Build();
        // Must run before any Init method, because each of them writes into
        // ContentHiddenConstraintSet or ContentDisplayedConstraintSet.
        InitRootConstraintSets();
        _cardCornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);
        DelaysTaps = true;
        _backgroundColorInfo = ColorInfo.FromColorString(CardModel.PrimaryColor);
        // Card background in the primary colour with a translucent white second colour; corner
        // radius comes from the card width so collapsed and expanded cards match.
        Background = ShapeFactory.RoundedRect.CreateSSDrawable(_backgroundColorInfo.NativeColor(), new Color(255, 255, 255, 40), CardWidth.Percent(0.3f), _cardCornerRadius);
        // Children added later draw above earlier ones, so the two branches differ in stacking:
        // for type 5 the full-bleed background image goes in first and the bottom band covers it,
        // otherwise the band goes in first and the faint logo watermark lies over it.
        if (CardModel.TypeId == 5)
        {
            _preferredTextColor = ColorInfo.White.NativeColor();
            _preferredTextColorBottomView = ColorInfo.White.NativeColor();
            AddWatermarkImageIfNeeded();
            InitBottomBackgroundView();
            InitBottomView();
            InitCollapsedHeader();
        }
        else
        {
            // Bottom text colour is chosen to contrast with SecondaryColor, the band colour, while
            // the main text colour contrasts with PrimaryColor, the card colour.
            _preferredTextColorBottomView = new ColorInfo(CardModel.SecondaryColor).PreferredTextColor.NativeColor();
            _preferredTextColor = new ColorInfo(CardModel.PrimaryColor).PreferredTextColor.NativeColor();
            InitBottomBackgroundView();
            AddWatermarkImageIfNeeded();
            InitCollapsedHeader();
            InitBottomView();
        }

        // Added after the type-specific views so the logo and QR column and the person block stack
        // above the watermark and bottom band in both branches.
        InitRightSideView();
        InitPersonView();
        // Applying the displayed set positions everything; the Hide calls below then set alpha or
        // slide views, so a collapsed card starts with only the header showing.
        ContentDisplayedConstraintSet.ApplyTo(this);
        this.ClipToBackground();
        // The parameterless overload fades both the bottom text and the bottom band, unlike
        // HideBottomView(bool), which only handles the text view.
        HideBottomView();
        HideRightSideView(animated: false);
        HidePersonView();
        HideFullScreenInfoToastView(animated: false);
        Elevation = 5.Px();
    }

    /// <summary>
    /// Full-screen variant: no collapsed header, an added proof strip, and every content view
    /// hidden without animation until ShowDisplayedContent runs.
    /// </summary>
    public override void BuildDisplayed()
    {
        base.BuildDisplayed();
        InitRootConstraintSets();
        _cardCornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);
        _backgroundColorInfo = ColorInfo.FromColorString(CardModel.PrimaryColor);
        // Corner radius here scales with the screen width rather than the card width, since the
        // displayed card is sized for the screen.
        Background = ShapeFactory.RoundedRect.CreateDrawable(_backgroundColorInfo.NativeColor(), (float)(AlreTor.BLL.CurrentPlatform.Screen.Width / 17));
        // Same add-order rule as in Build: type 5 adds the background image before the bottom band
        // so the band covers it; other types add the band first.
        if (CardModel.TypeId == 5)
        {
            _preferredTextColor = StyleManager.AppColor.White.Color;
            _preferredTextColorBottomView = StyleManager.AppColor.White.Color;
            AddWatermarkImageIfNeeded();
            InitBottomBackgroundView();
            InitBottomView();
            InitRightSideView();
            InitPersonView();
            InitGenuinenessView();
        }
        else
        {
            _preferredTextColor = _backgroundColorInfo.PreferredTextColor.NativeColor();
            _preferredTextColorBottomView = new ColorInfo(CardModel.SecondaryColor).PreferredTextColor.NativeColor();
            InitBottomBackgroundView();
            AddWatermarkImageIfNeeded();
            InitRightSideView();
            InitBottomView();
            InitPersonView();
            InitGenuinenessView();
        }

        // After this call the four Hide calls below snap the sub-views to their hidden state
        // without animation, ready for ShowDisplayedContent to bring them in.
        ContentDisplayedConstraintSet.ApplyTo(this);
        this.ClipToBackground();
        HidePersonView(animated: false);
        HideBottomView(animated: false);
        HideRightSideView(animated: false);
        HideGenuinenessView(animated: false);
    }

    /// <summary>
    /// The proof view exists only after BuildDisplayed, hence the null check; marking it
    /// deactivated on removal ends its work once the card leaves the screen.
    /// </summary>
    protected override void RemovedFromSuperview()
    {
        if (_genuinenessView != null)
        {
            _genuinenessView.Deactivated = true;
        }
    }

    /// <summary>
    /// Reveals everything BuildDisplayed hid; the toast is hidden rather than shown, unlike in
    /// ShowExpandedContent.
    /// </summary>
    public override void ShowDisplayedContent()
    {
        ShowPersonView(animated: true);
        ShowBottomView(animated: true);
        ShowRightSideView(animated: true);
        ShowGenuinenessView(animated: true);
        HideFullScreenInfoToastView(animated: false);
    }

    /// <summary>
    /// Creates fresh hidden and displayed sets, registers them under those names, and adds a pair
    /// of 50 percent guides to each; called again on every build, so earlier sets are replaced.
    /// </summary>
    private void InitRootConstraintSets()
    {
        ContentHiddenConstraintSet = new SSConstraintSet();
        AddConstraintSet(ContentHiddenConstraintSet, "hidden");
        // Guide names carry a suffix per set so the hidden and displayed guides do not clash.
        _centerXGuideHidden = AddXGuideAtPercent(50, "x50_h", "hidden");
        _centerYGuideHidden = AddYGuideAtPercent(50, "y50_h", "hidden");
        ContentDisplayedConstraintSet = new SSConstraintSet();
        AddConstraintSet(ContentDisplayedConstraintSet, "displayed");
        _centerXGuideDisplayed = AddXGuideAtPercent(50, "x50_d", "displayed");
        _centerYGuideDisplayed = AddYGuideAtPercent(50, "y50_d", "displayed");
    }

    /// <summary>
    /// Adds a watermark only when the club logo or background image URL has visible characters;
    /// otherwise _watermarkImage stays null and nothing is registered in the displayed set.
    /// </summary>
    private void AddWatermarkImageIfNeeded()
    {
        if (StringExtensions.HasVisibleCharacters(CardModel.ClubLogo) || StringExtensions.HasVisibleCharacters(CardModel.BackgroundImageUrl))
        {
            _watermarkImage = new ImageView(base.Context);
            // Type 5 fills the card with the background image, cropped, as a square of the card
            // width tied to anchor 0 on all four sides.
            if (CardModel.TypeId == 5)
            {
                _watermarkImage.LoadFromUri(base.Context, CardModel.BackgroundImageUrl.ToUri());
                _watermarkImage.SetScaleType(ImageView.ScaleType.CenterCrop);
                AddViewWithId(_watermarkImage);
                ContentDisplayedConstraintSet.With(delegate (SSConstraintSet x)
                {
                    x.ConstrainWidth(_watermarkImage, CardWidth.Percent(100));
                    x.ConstrainHeight(_watermarkImage, CardWidth.Percent(100));
                    x.Connect(_watermarkImage.Id, 1, 0, 1);
                    x.Connect(_watermarkImage.Id, 2, 0, 2);
                    x.Connect(_watermarkImage.Id, 3, 0, 3);
                    x.Connect(_watermarkImage.Id, 4, 0, 4);
                });
            }
            else
            {
                // Other types show the club logo faded to 5 percent alpha, centred on the
                // displayed 50 percent guides at 91 percent of the card width; for a 1000 px wide
                // card that is a 910 px square.
                _watermarkImage.Alpha = 0.05f;
                _watermarkImage.LoadFromUri(base.Context, CardModel.ClubLogo.ToUri());
                _watermarkImage.SetScaleType(ImageView.ScaleType.Center);
                AddViewWithId(_watermarkImage);
                ContentDisplayedConstraintSet.With(delegate (SSConstraintSet x)
                {
                    x.ConstrainWidth(_watermarkImage, CardWidth.Percent(91));
                    x.ConstrainHeight(_watermarkImage, CardWidth.Percent(91));
                    x.Connect(_watermarkImage.Id, 1, _centerXGuideDisplayed, 1);
                    x.Connect(_watermarkImage.Id, 2, _centerXGuideDisplayed, 2);
                    x.Connect(_watermarkImage.Id, 3, _centerYGuideDisplayed, 3);
                    x.Connect(_watermarkImage.Id, 4, _centerYGuideDisplayed, 4);
                    // Alpha is repeated in the displayed set so applying that set carries the same
                    // 0.05 value as the view itself.
                    x.SetAlpha(_watermarkImage.Id, 0.05f);
                });
            }
        }
    }

    /// <summary>
    /// Builds the 50 px tall header strip shown on a collapsed card; it is placed the same way in
    /// both sets, so it does not move between states and is only faded by ShowCollapsedContent and
    /// HideCollapsedContent.
    /// </summary>
    private void InitCollapsedHeader()
    {
        _collapsedHeaderView = new SSConstraintLayout(base.Context, card: true);
        AddViewWithId(_collapsedHeaderView);
        // Adds the internal guide named "y50" that the logo and labels below centre on vertically.
        _collapsedHeaderView.AddYGuideAtPercent(50);
        ContentHiddenConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.ConstrainWidth(_collapsedHeaderView, CardWidth);
            x.ConstrainHeight(_collapsedHeaderView, 50.Px());
            x.Connect(_collapsedHeaderView.Id, 3, 0, 3);
            x.Connect(_collapsedHeaderView.Id, 1, 0, 1);
            x.Connect(_collapsedHeaderView.Id, 2, 0, 2);
        });
        ContentDisplayedConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.ConstrainWidth(_collapsedHeaderView, CardWidth);
            x.ConstrainHeight(_collapsedHeaderView, 50.Px());
            x.Connect(_collapsedHeaderView.Id, 3, 0, 3);
            x.Connect(_collapsedHeaderView.Id, 1, 0, 1);
            x.Connect(_collapsedHeaderView.Id, 2, 0, 2);
        });
        ImageView collapsedHeaderLogoImageView = new ImageView(base.Context);
        // Logo choice: type 5 with a logo URL loads it with the dummy club logo as placeholder,
        // type 5 without one uses the bundled app logo, and any other type loads ClubLogo.
        if (CardModel.TypeId == 5 && StringExtensions.HasVisibleCharacters(CardModel.LogoImageUrl))
        {
            collapsedHeaderLogoImageView.SetImage(CardModel.LogoImageUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());
        }
        else if (CardModel.TypeId == 5)
        {
            collapsedHeaderLogoImageView.SetImageResource(Resource.Drawable.taltenex_logo);
        }
        else
        {
            collapsedHeaderLogoImageView.SetImage(CardModel.ClubLogo.ToUri(), AppResources.GetClubLogoDummyImageDrw());
        }

        _collapsedHeaderView.AddViewWithId(collapsedHeaderLogoImageView);
        // Header text is built as spans: the card name in semibold, then an optional second line
        // at 85 percent size, coloured white for type 5 and the preferred text colour otherwise.
        _headerLabel = new TextViewFactory<ConstraintLayout.LayoutParams>().Create(base.Context, CardWalletStyleManager.TextStyle.RegularWhite(fontSize: 13), GravityFlags.Left);
        SpannableTextBuilder spannableTextBuilder = new SpannableTextBuilder();
        spannableTextBuilder.Append(CardModel.TypeId == 5 ? CardModel.Name : CardModel.Name, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan((CardModel.TypeId != 5) ? _preferredTextColor : StyleManager.AppColor.White.Color));
        // A second line is added when there is a club name, or for type 5 when the person has a
        // full name; type 5 then shows the person's name, other types the club name.
        if (StringExtensions.HasVisibleCharacters(CardModel.ClubName) || (StringExtensions.HasVisibleCharacters(CardModel.Person.FullName) && CardModel.TypeId == 5))
        {
            spannableTextBuilder.AppendNewLine();
            spannableTextBuilder.Append(CardModel.TypeId == 5 ? CardModel.Person.FullName : CardModel.ClubName, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan((CardModel.TypeId != 5) ? _preferredTextColor : StyleManager.AppColor.White.Color), new RelativeSizeSpan(0.85f));
        }

        _headerLabel.TextFormatted = spannableTextBuilder.Build();
        _collapsedHeaderView.AddViewWithId(_headerLabel);
        // The contact name label exists only when ContactPersonDisplayName has visible characters;
        // the constraint block below checks it for null for that reason.
        if (StringExtensions.HasVisibleCharacters(CardModel.ContactPersonDisplayName))
        {
            _hoPlayerNameLabel = new TextViewFactory<ConstraintLayout.LayoutParams>().Create(base.Context, CardWalletStyleManager.TextStyle.RegularWhite(fontSize: 13), GravityFlags.Right);
            _hoPlayerNameLabel.SetTypeface(AppResources.GetFont(MontserratFontWeight.SemiBold), TypefaceStyle.Normal);
            _hoPlayerNameLabel.SetTextColor(_preferredTextColor);
            _hoPlayerNameLabel.Text = CardModel.ContactPersonDisplayName;
            _collapsedHeaderView.AddViewWithId(_hoPlayerNameLabel);
        }

        // Positions the logo, header label and contact label inside the header and applies that
        // layout to the header itself, separately from the card's own sets.
        _collapsedHeaderView.DefaultConstraintSet.With(delegate (SSConstraintSet x)
        {
            if (collapsedHeaderLogoImageView != null)
            {
                x.ConstrainWidth(collapsedHeaderLogoImageView, 26.Px());
                x.ConstrainHeight(collapsedHeaderLogoImageView, 26.Px());
                // Tying both vertical sides to the same guide centres the 26 px logo on the
                // header's middle line, with a 7 px inset from anchor 0.
                x.Connect(collapsedHeaderLogoImageView.Id, 3, _collapsedHeaderView.GetGuidelineId("y50"), 3);
                x.Connect(collapsedHeaderLogoImageView.Id, 4, _collapsedHeaderView.GetGuidelineId("y50"), 4);
                x.Connect(collapsedHeaderLogoImageView.Id, 1, 0, 1, 7.Px());
            }

            if (_headerLabel != null)
            {
                x.ConstrainWidth(_headerLabel, 0);
                x.ConstrainHeight(_headerLabel, -2);
                x.Connect(_headerLabel.Id, 3, _collapsedHeaderView.GetGuidelineId("y50"), 3);
                x.Connect(_headerLabel.Id, 4, _collapsedHeaderView.GetGuidelineId("y50"), 4);
                if (collapsedHeaderLogoImageView != null)
                {
                    // The header label starts 10 px after the logo, so a long name runs beside the
                    // logo rather than under it.
                    x.Connect(_headerLabel.Id, 1, collapsedHeaderLogoImageView.Id, 2, 10.Px());
                }
                else
                {
                    x.Connect(_headerLabel.Id, 1, 0, 1, 10.Px());
                }
            }

            if (_hoPlayerNameLabel != null)
            {
                x.ConstrainWidth(_hoPlayerNameLabel, -2);
                x.ConstrainHeight(_hoPlayerNameLabel, -2);
                // Unlike the logo and header label, which tie both sides 3 and 4 to the guide,
                // this label ties its side 4 to the guide's side 3, so it sits on one side of the
                // middle line with a 15 px inset.
                x.Connect(_hoPlayerNameLabel.Id, 4, _collapsedHeaderView.GetGuidelineId("y50"), 3);
                x.Connect(_hoPlayerNameLabel.Id, 2, 0, 2, 15.Px());
            }

            x.ApplyTo(_collapsedHeaderView);
        });
    }

    /// <summary>
    /// Creates the band in SecondaryColor, invisible at alpha 0 until ShowBottomView fades it in;
    /// its constraints are added later by InitBottomView, so this must run first.
    /// </summary>
    private void InitBottomBackgroundView()
    {
        _bottomBackgroundView = new FrameLayout(base.Context);
        _bottomBackgroundView.SetBackgroundColor(ColorInfo.FromColorString(CardModel.SecondaryColor).NativeColor());
        _bottomBackgroundView.Alpha = 0f;
        AddViewWithId(_bottomBackgroundView);
    }

    /// <summary>
    /// Creates the bottom text view and places both it and the band identically in both sets: text
    /// at 50 percent of card height, band at 29 percent, both on side 4 of anchor 0.
    /// </summary>
    private void InitBottomView()
    {
        // TopPadding must be set before AddViewWithId, because BottomView builds its layout when
        // added and places its "top" guide from this value (21 percent of card height).
        _bottomInfoView = new BottomView(base.Context, CardModel.ClubName, CardModel.Name)
        {
            TopPadding = CardHeight.Percent(21),
            Alpha = 0f
        };
        AddViewWithId(_bottomInfoView);
        ContentHiddenConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.ConstrainWidth(_bottomInfoView, CardWidth);
            x.ConstrainHeight(_bottomInfoView, CardHeight.Percent(50));
            x.Connect(_bottomInfoView.Id, 4, 0, 4);
            x.Connect(_bottomInfoView.Id, 1, 0, 1);
            x.Connect(_bottomInfoView.Id, 2, 0, 2);
            x.ConstrainWidth(_bottomBackgroundView, CardWidth);
            x.ConstrainHeight(_bottomBackgroundView, CardHeight.Percent(29));
            x.Connect(_bottomBackgroundView.Id, 4, 0, 4);
            x.Connect(_bottomBackgroundView.Id, 1, 0, 1);
            x.Connect(_bottomBackgroundView.Id, 2, 0, 2);
        });
        ContentDisplayedConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.ConstrainWidth(_bottomInfoView, CardWidth);
            x.ConstrainHeight(_bottomInfoView, CardHeight.Percent(50));
            x.Connect(_bottomInfoView.Id, 4, 0, 4);
            x.Connect(_bottomInfoView.Id, 1, 0, 1);
            x.Connect(_bottomInfoView.Id, 2, 0, 2);
            x.ConstrainWidth(_bottomBackgroundView, CardWidth);
            x.ConstrainHeight(_bottomBackgroundView, CardHeight.Percent(29));
            x.Connect(_bottomBackgroundView.Id, 4, 0, 4);
            x.Connect(_bottomBackgroundView.Id, 1, 0, 1);
            x.Connect(_bottomBackgroundView.Id, 2, 0, 2);
        });
        // For type 5, a primary-coloured layer fills the card from its top down to the band's top,
        // covering the background image above the band; it relies on _bottomBackgroundView already
        // being laid out.
        if (CardModel.TypeId == 5)
        {
            SSConstraintLayout internalBottomBackgroundView = new SSConstraintLayout(base.Context);
            internalBottomBackgroundView.SetBackgroundColor(ColorInfo.FromColorString(CardModel.PrimaryColor).NativeColor());
            internalBottomBackgroundView.ClipToBackground();
            AddViewWithId(internalBottomBackgroundView);
            ANLayoutConstraints.Activate(internalBottomBackgroundView.ConstrainLeft(), internalBottomBackgroundView.ConstrainRight(), internalBottomBackgroundView.ConstrainTop(), internalBottomBackgroundView.Constrain(ConstraintAnchor.Bottom, _bottomBackgroundView, ConstraintAnchor.Top));
        }
    }

    /// <summary>
    /// Fades both band views in; the null checks allow cards where a view was never created.
    /// </summary>
    private void ShowBottomView()
    {
        _bottomInfoView?.FadeAlphaTo(1f);
        _bottomBackgroundView?.FadeAlphaTo(1f);
    }

    /// <summary>
    /// Fades both band views out over the shorter hide duration.
    /// </summary>
    private void HideBottomView()
    {
        _bottomInfoView?.FadeAlphaTo(0f, _hideAnimationDuration);
        _bottomBackgroundView?.FadeAlphaTo(0f, _hideAnimationDuration);
    }

    /// <summary>
    /// Builds the proof strip on the tertiary colour; only BuildDisplayed calls this, so on
    /// collapsed cards _genuinenessView stays null.
    /// </summary>
    private void InitGenuinenessView()
    {
        ColorInfo tertiaryColorInfo = new ColorInfo(CardModel.TertiaryColor);
        _genuinenessView = new CardGenuinenessProofView(base.Context);
        _genuinenessView.SetBackgroundColor(tertiaryColorInfo.NativeColor());
        // Foreground contrasts with the primary card colour, then is replaced with white for type
        // 5, matching the other white text on those cards.
        _genuinenessView.ForegroundColor = _backgroundColorInfo.PreferredTextColor.NativeColor();
        if (CardModel.TypeId == 5)
        {
            _genuinenessView.ForegroundColor = StyleManager.AppColor.White.Color;
        }

        // The second argument is true only for a person who is not blocked.
        _genuinenessView.InitView(ViewMode, !CardModel.Person.IsBlocked);
        AddViewWithId(_genuinenessView);
        // Hidden: 7 percent wide with its side 2 tied to side 1 of anchor 0; displayed: 8 percent
        // wide with side 1 to side 1. Switching sets moves the strip between these two positions.
        ContentHiddenConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.ConstrainWidth(_genuinenessView, CardWidth.Percent(7));
            x.ConstrainHeight(_genuinenessView, CardHeight);
            x.Connect(_genuinenessView.Id, 2, 0, 1);
            x.Connect(_genuinenessView.Id, 3, 0, 3);
            x.Connect(_genuinenessView.Id, 4, 0, 4);
        });
        ContentDisplayedConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.ConstrainWidth(_genuinenessView, CardWidth.Percent(8));
            x.ConstrainHeight(_genuinenessView, CardHeight);
            x.Connect(_genuinenessView.Id, 1, 0, 1);
            x.Connect(_genuinenessView.Id, 3, 0, 3);
            x.Connect(_genuinenessView.Id, 4, 0, 4);
        });
    }

    /// <summary>
    /// Builds the logo and QR column at 18 percent of the card width; the same 18 percent is used
    /// inside RightSideView to size its images.
    /// </summary>
    private void InitRightSideView()
    {
        // Prefers LogoImageUrl and falls back to ClubLogo when it is null or empty; the view
        // itself then falls back to a bundled image.
        string logoImageURL = (StringExtensions.HasCharacters(CardModel.LogoImageUrl) ? CardModel.LogoImageUrl : CardModel.ClubLogo);
        // A blocked person gets null QR data, and RightSideView skips the QR image when the data
        // has no visible characters, so blocked cards show only the logo.
        _rightSideView = new RightSideView(base.Context, logoImageURL, CardModel.Person.IsBlocked ? null : CardModel.QRCode);
        _rightSideView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        AddViewWithId(_rightSideView);
        // Hidden ties the column's side 1 to side 2 of anchor 0, while displayed ties side 2 to
        // side 2 with a 2 percent margin; switching sets moves the column into place.
        ContentHiddenConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.ConstrainWidth(_rightSideView, CardWidth.Percent(18));
            x.ConstrainHeight(_rightSideView, CardHeight);
            x.Connect(_rightSideView.Id, 1, 0, 2);
            x.Connect(_rightSideView.Id, 3, 0, 3);
            x.Connect(_rightSideView.Id, 4, 0, 4);
        });
        ContentDisplayedConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.ConstrainWidth(_rightSideView, CardWidth.Percent(18));
            x.ConstrainHeight(_rightSideView, CardHeight);
            x.Connect(_rightSideView.Id, 2, 0, 2, CardWidth.Percent(2));
            x.Connect(_rightSideView.Id, 3, 0, 3);
            x.Connect(_rightSideView.Id, 4, 0, 4);
        });
    }

    /// <summary>
    /// Builds the photo, name and number block at 82 by 71 percent of the card, placed identically
    /// in both sets and shown and hidden by fading alone.
    /// </summary>
    private void InitPersonView()
    {
        string imageURL = CardModel.Person?.ImageUrl;
        string name = CardModel.Person?.FullName;
        string clubMemberNumber = CardModel.Person?.ClubMemberNumber;
        // A member number of "0" is treated as missing, so PersonView skips the number line and,
        // for type 5, shows the ID line instead.
        if (clubMemberNumber == "0")
        {
            clubMemberNumber = null;
        }

        // No blocked reason is passed, so that constructor argument is always null from this call.
        _personView = new PersonView(base.Context, imageURL, name, clubMemberNumber, null)
        {
            Alpha = 0f
        };
        AddViewWithId(_personView);
        ContentDisplayedConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.Connect(_personView.Id, 1, 0, 1, LeftPadding);
            x.Connect(_personView.Id, 3, 0, 3);
            x.ConstrainWidth(_personView, CardWidth.Percent(82));
            x.ConstrainHeight(_personView, CardHeight.Percent(71));
        });
        ContentHiddenConstraintSet.With(delegate (SSConstraintSet x)
        {
            x.Connect(_personView.Id, 1, 0, 1, LeftPadding);
            x.Connect(_personView.Id, 3, 0, 3);
            x.ConstrainWidth(_personView, CardWidth.Percent(82));
            x.ConstrainHeight(_personView, CardHeight.Percent(71));
        });
    }

    /// <summary>
    /// Fades the person block in; this and HidePersonView are the alpha-only variants used by
    /// ShowExpandedContent and HideExpandedContent.
    /// </summary>
    private void ShowPersonView()
    {
        _personView?.FadeAlphaTo(1f);
    }

    private void HidePersonView()
    {
        _personView?.FadeAlphaTo(0f, _hideAnimationDuration);
    }

    /// <summary>
    /// The bool overloads delegate to the base ShowSubview and HideSubview, which Build,
    /// BuildDisplayed and ShowDisplayedContent use.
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
        ShowSubview(_bottomInfoView, animated);
    }

    private void HideBottomView(bool animated)
    {
        HideSubview(_bottomInfoView, animated);
    }

    private void ShowRightSideView(bool animated)
    {
        ShowSubview(_rightSideView, animated);
    }

    private void HideRightSideView(bool animated)
    {
        HideSubview(_rightSideView, animated);
    }

    private void ShowGenuinenessView(bool animated)
    {
        ShowSubview(_genuinenessView, animated);
    }

    private void HideGenuinenessView(bool animated)
    {
        HideSubview(_genuinenessView, animated);
    }

    /// <summary>
    /// Only Build creates the header, so on a displayed card these two calls do nothing.
    /// </summary>
    public override void ShowCollapsedContent()
    {
        _collapsedHeaderView?.FadeAlphaTo(1f, 300L);
    }

    public override void HideCollapsedContent()
    {
        _collapsedHeaderView?.FadeAlphaTo(0f, 300L);
    }

    /// <summary>
    /// Refreshes the photo before fading in, so an image URL set through ReloadProfileImageIfNeeded
    /// shows up on the next expand.
    /// </summary>
    public override void ShowExpandedContent()
    {
        _personView.UpdateProfileImage();
        // The toast view is created only while DidShowFullScreenInfoToast is false;
        // ShowFullScreenInfoToastView below is called on every expand either way.
        if (!DidShowFullScreenInfoToast)
        {
            InitFullScreenInfoToastView();
        }

        ShowBottomView();
        ShowRightSideView(animated: true);
        ShowPersonView();
        ShowFullScreenInfoToastView(animated: true);
    }

    public override void HideExpandedContent()
    {
        HideBottomView();
        HideRightSideView(animated: true);
        HidePersonView();
        HideFullScreenInfoToastView(animated: false);
    }

    /// <summary>
    /// Updates the photo only when the incoming model is a club card for the same owner ID and
    /// carries a visible image URL; any other input leaves the card unchanged.
    /// </summary>
    public override void ReloadProfileImageIfNeeded(CardModel cardModel, long cardOwnerPersonID, long loggedInPersonID)
    {
        if (cardModel is ClubCardDTO cardData && cardData.Person.ID == cardOwnerPersonID && cardData.Person.ImageUrl.HasVisibleCharacters())
        {
            // The URL is copied into this card's own model so later UpdateProfileImage calls and
            // rebuilt person views use the new image.
            CardModel.Person.ImageUrl = cardData.Person.ImageUrl;
            _personView.ProfileImageView?.SetImage(cardData.Person.ImageUrl.ToUri());
            _personView.HasProfileImage = true;
        }
    }

    /// <summary>
    /// Column with the club logo in its upper part and, when data exists, a QR code centred lower
    /// down; its layout is built once it is added to the card.
    /// </summary>
    private class RightSideView : SSConstraintLayout
    {
        private readonly string logoUrl;

        private readonly string qrCodeData;

        private ImageView logoImageView;

        private ImageView qrCodeImageView;

        /// <summary>
        /// Valid only after this view is added to a ClubCardView; every use is reached from
        /// AddedToSuperview, so the cast has a parent to work on.
        /// </summary>
        private ClubCardView ParentView => (ClubCardView)base.Parent;

        public RightSideView(Context context, string logoUrl, string qrCodeData)
            : base(context, card: true)
        {
            this.logoUrl = logoUrl;
            this.qrCodeData = qrCodeData;
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            InitView();
        }

        /// <summary>
        /// Percent of the column width, itself 18 percent of the card; for a 1000 px card
        /// InternalPercent(80) is 80 percent of 180, or 144 px.
        /// </summary>
        private int InternalPercent(int percent)
        {
            return ParentView.CardWidth.Percent(18).Percent(percent);
        }

        private void InitView()
        {
            // Guides: x50 centres both images horizontally, y20 centres the logo and y50 centres
            // the QR code vertically.
            AddXGuideAtPercent(50, "x50");
            AddYGuideAtPercent(20, "y20");
            AddYGuideAtPercent(50, "y50");
            int percentOfWidth = 80;
            int imageSize = InternalPercent(percentOfWidth);
            logoImageView = new ImageView(base.Context);
            AddViewWithId(logoImageView);
            // Logo fallback order: the URL if it has visible characters, else the bundled app logo
            // for type 5, else the dummy club logo.
            if (logoUrl.HasVisibleCharacters())
            {
                logoImageView.SetImage(logoUrl.ToUri());
            }
            else if (ParentView.CardModel.TypeId == 5)
            {
                logoImageView.SetImageResource(Resource.Drawable.taltenex_logo);
            }
            else
            {
                logoImageView.SetImageResource(AppResources.GetClubLogoDummyImageRes());
            }

            DefaultConstraintSet.With(delegate (SSConstraintSet x)
            {
                x.ConstrainWidth(logoImageView, imageSize);
                x.ConstrainHeight(logoImageView, imageSize);
                x.Connect(logoImageView.Id, 1, GetGuidelineId("x50"), 1);
                x.Connect(logoImageView.Id, 2, GetGuidelineId("x50"), 2);
                x.Connect(logoImageView.Id, 3, GetGuidelineId("y20"), 3);
                x.Connect(logoImageView.Id, 4, GetGuidelineId("y20"), 4);
            });
            // The QR image view is created only when the data has visible characters, which covers
            // both blocked persons and cards without a code.
            if (qrCodeData.HasVisibleCharacters())
            {
                qrCodeImageView = new ImageView(base.Context);
                AddViewWithId(qrCodeImageView);
                qrCodeImageView.SetImageBitmap(Utils.GetQRCodeImage(qrCodeData, 400));
                DefaultConstraintSet.With(delegate (SSConstraintSet x)
                {
                    x.ConstrainWidth(qrCodeImageView, imageSize);
                    x.ConstrainHeight(qrCodeImageView, imageSize);
                    x.Connect(qrCodeImageView.Id, 1, GetGuidelineId("x50"), 1);
                    x.Connect(qrCodeImageView.Id, 2, GetGuidelineId("x50"), 2);
                    x.Connect(qrCodeImageView.Id, 3, GetGuidelineId("y50"), 3);
                    x.Connect(qrCodeImageView.Id, 4, GetGuidelineId("y50"), 4);
                });
            }

            // Applies once after both image views are registered, so the QR constraints are
            // included when present.
            DefaultConstraintSet.ApplyTo(this);
        }
    }

    /// <summary>
    /// Block with the round profile photo at the top and a name and number label at the bottom,
    /// sized as percentages of the whole card width.
    /// </summary>
    private class PersonView : SSConstraintLayout
    {
        private readonly string _imageUrl;

        private readonly string _name;

        private readonly string _clubMemberNumber;

        private readonly string _blockedReason;

        private FDKCircularImageView _imageView;

        private TextView _label;

        /// <summary>
        /// Set to true once a real image URL has been loaded; nothing in this view resets it.
        /// </summary>
        public bool HasProfileImage { get; set; }

        public FDKCircularImageView ProfileImageView => _imageView;

        private ClubCardView ParentView => (ClubCardView)base.Parent;

        public PersonView(Context context, string imageUrl, string name, string clubMemberNumber, string blockedReason)
            : base(context, card: true)
        {
            _imageUrl = imageUrl;
            _name = name;
            _clubMemberNumber = clubMemberNumber;
            _blockedReason = blockedReason;
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            InitView();
        }

        /// <summary>
        /// Percent of the full card width; Percent(100) keeps the width unchanged, so
        /// InternalPercent(22) on a 1000 px card is 220 px.
        /// </summary>
        private int InternalPercent(int percent)
        {
            return ParentView.CardWidth.Percent(100).Percent(percent);
        }

        private void InitView()
        {
            // Photo size as a share of card width; the same 22 is used again when loading the
            // image so the decoded size matches the view.
            int PERCENT_OF_CARDWIDTH = 22;
            int imageSize = InternalPercent(PERCENT_OF_CARDWIDTH);
            int leftMargin = InternalPercent(4);
            _imageView = new FDKCircularImageView(base.Context, imageSize, true, false, _name, false)
            {
                BorderColor = (int)StyleManager.AppColor.White.Color,
                BorderWidth = AlreTor.BLL.NumberExtensions.Percent((float)ParentView.CardWidth, 0.8f),
            };
            _imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            AddViewWithId(_imageView);
            // Label font size in pixels is 6 percent of card height, so text scales with the card;
            // a 600 px tall card gives 36 px.
            int percentOfHeightFontSize = ParentView.CardHeight.Percent(6);
            _label = new TextView(base.Context);
            _label.SetTextSize(ComplexUnitType.Px, percentOfHeightFontSize);
            _label.SetSingleLine(false);
            _label.SetShadowLayer(0.5f, 1f, 1f, StyleManager.AppColor.FootballBlack.Color);
            AddViewWithId(_label);
            // The photo sits 8 percent of card width below the top and the label sits 3 percent
            // above the bottom, both sharing the 4 percent left margin.
            DefaultConstraintSet.With(delegate (SSConstraintSet x)
            {
                x.ConstrainWidth(_imageView, imageSize.Px());
                x.ConstrainHeight(_imageView, imageSize.Px());
                x.ConstrainWidth(_imageView, InternalPercent(PERCENT_OF_CARDWIDTH));
                x.ConstrainHeight(_imageView, InternalPercent(PERCENT_OF_CARDWIDTH));
                x.Connect(_imageView.Id, 1, 0, 1, leftMargin);
                x.Connect(_imageView.Id, 3, 0, 3, InternalPercent(8));
            });
            DefaultConstraintSet.With(delegate (SSConstraintSet x)
            {
                x.ConstrainWidth(_label, InternalPercent(70));
                x.ConstrainHeight(_label, -2);
                x.Connect(_label.Id, 1, 0, 1, leftMargin);
                x.Connect(_label.Id, 4, 0, 4, InternalPercent(3));
            });
            // Constraints are applied before the text and image are set; the label height is left
            // to the text.
            DefaultConstraintSet.ApplyTo(this);
            SpannableTextBuilder spannableTextBuilder = new SpannableTextBuilder();
            // Line one is the name in upper case in the card's main text colour.
            spannableTextBuilder.Append(_name.ToUpper(), TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(ParentView._preferredTextColor));
            // A number of "0" was already turned into null by InitPersonView, so it falls through
            // to the type 5 branch or to a name-only label.
            if (_clubMemberNumber.HasVisibleCharacters())
            {
                spannableTextBuilder.AppendNewLine();
                // Type 5 cards without a member number show the Taltenex ID in its place. Other
                // types show only the name.
                spannableTextBuilder.Append("MEDLEMS NR. " + _clubMemberNumber.ToUpper(), TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan(ParentView._preferredTextColor));
            }
            else if (ParentView.CardModel.TypeId == 5)
            {
                spannableTextBuilder.AppendNewLine();
                spannableTextBuilder.Append($"TALTENEX ID: {ParentView.CardModel.Person.TaltenexID()}", TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Regular)), new ForegroundColorSpan(ParentView._preferredTextColor));
            }

            _label.TextFormatted = spannableTextBuilder.Build();
            // Loads the photo at the displayed size with a dummy profile placeholder, or shows the
            // dummy resource when the person has no image URL.
            if (ParentView.CardModel.Person.ImageUrl.HasVisibleCharacters())
            {
                _imageView.SetImage(ParentView.CardModel.Person.ImageUrl.ToUri(), AppResources.GetProfileDummyImageDrw(), new System.Drawing.Size(InternalPercent(22), InternalPercent(22)), ImageView.ScaleType.CenterCrop);
            }
            else
            {
                _imageView.SetImageResource(AppResources.GetProfileDummyImageRes());
            }
        }

        /// <summary>
        /// Reloads the photo from the card model's current URL; the comparison with true makes a
        /// null Person count as no image, leaving the current picture in place.
        /// </summary>
        public void UpdateProfileImage()
        {
            if (ParentView.CardModel.Person?.ImageUrl.HasVisibleCharacters() == true)
            {
                _imageView.SetImage(ParentView.CardModel.Person.ImageUrl.ToUri());
                HasProfileImage = true;
            }
        }
    }

    /// <summary>
    /// Bottom text block with the club name as the headline over the card name, plus an optional
    /// flip button on displayed cards.
    /// </summary>
    private class BottomView : SSConstraintLayout
    {
        private readonly string headline;

        private readonly string detail;

        private readonly int flipViewPercentWidth = 22;

        public CardFlipView FlipView { get; set; }

        /// <summary>
        /// Must be set before the view is added; InitView reads it once to place the "top" guide.
        /// </summary>
        public int TopPadding { get; set; }

        private ClubCardView ParentView => (ClubCardView)base.Parent;

        public BottomView(Context context, string headline, string detail)
            : base(context, card: true)
        {
            this.headline = headline;
            this.detail = detail;
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            InitView();
        }

        protected override void RemovedFromSuperview()
        {
            base.RemovedFromSuperview();
            _ = FlipView;
        }

        /// <summary>
        /// Sizes the fonts from the headline length and view mode, builds the two-line label, and
        /// adds the flip button only on displayed cards with back-side content.
        /// </summary>
        private void InitView()
        {
            int leftMargin = ParentView.CardWidth.Percent(100).Percent(4);
            // Fixed guide at TopPadding from the top; the label is tied to it, so the label starts
            // at 21 percent of card height when built by InitBottomView.
            int topGuide = AddGuideAtPosition(Axis.Y, TopPadding, "top");
            MontserratFontWeight fontWeight = MontserratFontWeight.SemiBold;
            int fontSizeHeadline = ParentView.CardHeight.Percent(7);
            int fontSizeDetail = ParentView.CardHeight.Percent(5);
            // Both checks run in order, so longer headlines get smaller text: with a 600 px card,
            // 25 characters gives 36 and 24 px, 35 characters gives 30 and 18 px, and 20 or fewer
            // keeps 42 and 30 px.
            if (headline.Length > 20)
            {
                fontSizeHeadline = ParentView.CardHeight.Percent(6);
                fontSizeDetail = ParentView.CardHeight.Percent(4);
            }

            if (headline.Length > 30)
            {
                fontSizeHeadline = ParentView.CardHeight.Percent(5);
                fontSizeDetail = ParentView.CardHeight.Percent(3);
            }

            // With no headline, the detail line is enlarged instead: 7 percent of card height in
            // preview or default mode, 6.5 percent in other modes.
            if (!StringExtensions.HasCharacters(headline))
            {
                fontSizeDetail = ((ParentView.ViewMode == CardViewMode.Preview || ParentView.ViewMode == default(CardViewMode)) ? ParentView.CardHeight.Percent(7) : ParentView.CardHeight.Percent(6.5f));
            }

            TextView label = new TextView(base.Context);
            label.SetTextSize(ComplexUnitType.Px, fontSizeHeadline);
            label.SetSingleLine(false);
            label.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            label.SetShadowLayer(0.5f, 1f, 1f, StyleManager.AppColor.FootballBlack.Color);
            AddViewWithId(label);
            // The detail line is sized relative to the headline through a ratio span; with 42 and
            // 30 px the ratio is 30 / 42, about 0.71.
            label.TextFormatted = new SpannableTextBuilder().Append(headline.ToUpper(), TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(ParentView._preferredTextColorBottomView)).AppendNewLine()
                .Append(detail.ToUpper(), TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(fontWeight)), new ForegroundColorSpan(ParentView._preferredTextColorBottomView), new RelativeSizeSpan((float)fontSizeDetail / (float)fontSizeHeadline))
                .Build();
            // Preview and default modes leave no flip button, so the label can use 85 percent of
            // the card width; other modes narrow it to 68 percent.
            int labelWidth = ((ParentView.ViewMode == CardViewMode.Preview || ParentView.ViewMode == default(CardViewMode)) ? ParentView.CardWidth.Percent(85) : ParentView.CardWidth.Percent(68));
            DefaultConstraintSet.With(delegate (SSConstraintSet x)
            {
                x.ConstrainWidth(label, labelWidth);
                x.ConstrainHeight(label, ParentView.CardHeight.Percent(27));
                x.Connect(label.Id, 1, 0, 1, leftMargin + ParentView.LeftPadding);
                x.Connect(label.Id, 3, topGuide, 3);
                x.Connect(label.Id, 4, 0, 4);
            });
            // The flip button appears only in Display mode and only when there are sponsors, a
            // back-page text or a back-page title.
            bool isCardDisplayed = ParentView.ViewMode == CardViewMode.Display;
            bool hasSponsors = ParentView.CardModel.Sponsors.NotNullAndAny();
            bool hasBackPageText = ParentView.CardModel.BackpageText.HasVisibleCharacters();
            bool hasBackPageTitle = ParentView.CardModel.BackpageTitle.HasVisibleCharacters();
            if (isCardDisplayed && (hasSponsors || hasBackPageText || hasBackPageTitle))
            {
                ColorInfo tertiaryColor = new ColorInfo(ParentView.CardModel.TertiaryColor);
                // Button drawn in the tertiary colour with the bottom text colour; its constraint
                // adds the button's gutter on both sides of the 22 percent width and once to its
                // height.
                FlipView = new CardFlipView(base.Context, tertiaryColor, ParentView._preferredTextColorBottomView, ParentView.CardWidth.Percent(flipViewPercentWidth), ParentView.CardHeight);
                AddViewWithId(FlipView);
                DefaultConstraintSet.With(delegate (SSConstraintSet x)
                {
                    x.ConstrainWidth(FlipView, ParentView.CardWidth.Percent(flipViewPercentWidth) + FlipView.LTRGutter * 2);
                    x.ConstrainHeight(FlipView, FlipView.ActualHeight + FlipView.LTRGutter);
                    x.Connect(FlipView.Id, 2, 0, 2, ParentView.CardWidth.Percent(3.5f));
                    x.Connect(FlipView.Id, 4, 0, 4, ParentView.CardWidth.Percent(3.5f));
                });
                // A tap is forwarded to the card's OnFlipButtonTapped handler, if one is set.
                FlipView.Click += delegate
                {
                    ParentView.OnFlipButtonTapped?.Invoke();
                };
                // The sponsor notice with NewSponsor is shown only when sponsors exist and
                // NoSponsors is false.
                if (hasSponsors && !ParentView.CardModel.NoSponsors)
                {
                    FlipView.ShowInfo("FORDELE PÅ\r\nBAGSIDEN", ParentView.CardModel.NewSponsor);
                }
            }

            // Applied last so the flip button constraints, when added, are included with the
            // label's.
            DefaultConstraintSet.ApplyTo(this);
        }
    }
}
