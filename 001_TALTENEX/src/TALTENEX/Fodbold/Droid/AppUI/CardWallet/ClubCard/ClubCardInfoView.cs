/*
 * Builds and animates the info side of a club card inside a constraint layout. The card has a
 * rounded background, an optional watermark image, a top section with a headline, an HTML
 * description and sponsor buttons, and a bottom strip with the sponsor list and, in Display mode,
 * a flip button. Build uses a fixed background colour, while BuildDisplayed takes its colours from
 * the card model and branches on TypeId 5. Each Init method adds a child and queues constraints
 * into DefaultConstraintSet, and the build method applies that set once at the end; the nested
 * views finish their layout only when attached, reading size, mode and text colour from the
 * parent. Children start transparent and are faded by the Show and Hide methods, the sponsor
 * list's events fade the whole card, and PreviewSettled records a sponsor visit through the
 * service API.
 */
using Android.Content;
using WalletLib.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using System;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Graphics;
using TALTENEX.Fodbold.BLL.Styling;
using System.Collections.Generic;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.BLL.Utils;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Text;
using Android.Text.Style;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using System.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard
{
    /// <summary>
    /// The constructor stores CardModel, and every build step and both nested views read it. A null
    /// model throws at the first NoSponsors or TypeId check.
    /// </summary>
    public class ClubCardInfoView : CardInfoViewBase
    {
        private ImageView _watermarkImage;
        private TopView _topView;
        private BottomView _bottomView;
        /// <summary>
        /// The strip behind the bottom view is added as a separate child of the card, not inside
        /// BottomView. InitBottomView constrains it only when it already exists, so
        /// InitBottomBackgroundView has to run first.
        /// </summary>
        private FrameLayout _bottomBackgroundView;

        /// <summary>
        /// TopView reads this colour when it is attached, so each build path sets it before calling
        /// InitTopView.
        /// </summary>
        private Android.Graphics.Color _preferredTextColor;
        private ColorInfo _backgroundColorInfo;

        /// <summary>
        /// Both build methods recompute this from CardWidth before creating the rounded background.
        /// </summary>
        float cardCornerRadius;

        /// <summary>
        /// Makes later calls to InsertSponsorVisitIfNeeded skip the insert once a visit has been
        /// recorded.
        /// </summary>
        bool _didInsertSponsorVisit = false;
        /// <summary>
        /// Fade duration passed by the Hide methods. The Show methods call FadeAlphaTo without a
        /// duration.
        /// </summary>
        readonly long _hideAnimationDuration = 150;

        public ClubCardDTO CardModel { get; set; }

        public ClubCardInfoView(Context context, ClubCardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
        }

        public override void Build()
        {
            base.Build();

            cardCornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);

            _backgroundColorInfo = new ColorInfo(250, 250, 250);
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(_backgroundColorInfo.ToColor(), new Android.Graphics.Color(0, 0, 0, 20), CardWidth.Percent(.1f), cardCornerRadius);

            // The text colour comes from the background's preferred text colour and is set before
            // InitTopView, because TopView reads it.
            _preferredTextColor = _backgroundColorInfo.PreferredTextColor.ToColor();

            InitTopView();
            ShowTopView();

            // Sponsor-free cards get no bottom strip here, so the bottom fields stay unset and the
            // null-conditional Show and Hide calls on them do nothing.
            if (!CardModel.NoSponsors)
            {
                InitBottomBackgroundView(new Android.Graphics.Color(0, 0, 0, 13));
                InitBottomView();
                ShowBottomView();
            }

            // The Init methods only queue constraints in DefaultConstraintSet, and applying the
            // set here positions all children. Any new Init call must come before this line.
            DefaultConstraintSet.ApplyTo(this);
            this.ClipToBackground();
        }

        public override void BuildDisplayed()
        {
            base.BuildDisplayed();

            cardCornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);

            // The background colour is parsed from the model's PrimaryColor string instead of the
            // fixed colour Build uses.
            _backgroundColorInfo = ColorInfo.FromColorString(CardModel.PrimaryColor);
            Background = ShapeFactory.RoundedRect.CreateDrawable(_backgroundColorInfo.ToColor(), cardCornerRadius);

            // TypeId 5 cards use white text and get a bottom strip only when they have sponsors.
            // All other types always get the strip, whatever NoSponsors says.
            if (CardModel.TypeId == 5)
            {
                _preferredTextColor = StyleManager.AppColor.White.Color;

                // Children draw in the order they are added. The watermark, the bottom strip and,
                // in Display mode, the colour panel that InitBottomView adds all come before the
                // top view, so its text and buttons draw over them.
                AddWatermarkImageIfNeeded();

                if (!CardModel.NoSponsors)
                {
                    // InitBottomBackgroundView runs before InitBottomView, which constrains the
                    // strip and, for TypeId 5 in Display mode, anchors a colour panel to the
                    // strip's top edge.
                    InitBottomBackgroundView(ColorInfo.FromColorString(CardModel.SecondaryColor).NativeColor());
                    InitBottomView();
                }

                InitTopView();
                ShowTopView();

                if (!CardModel.NoSponsors)
                {
                    ShowBottomView();
                }
            }
            else
            {
                // Other types take their text colour from the primary colour, and their bottom
                // strip uses SecondaryColor.
                _preferredTextColor = _backgroundColorInfo.PreferredTextColor.ToColor();

                InitBottomBackgroundView(new ColorInfo(CardModel.SecondaryColor).ToColor());

                // With this order the watermark draws over the bottom background but under the top
                // and bottom views.
                AddWatermarkImageIfNeeded();
                InitTopView();
                ShowTopView();
                InitBottomView();
                ShowBottomView();
            }

            DefaultConstraintSet.ApplyTo(this);
            this.ClipToBackground();
        }

        void AddWatermarkImageIfNeeded()
        {
            // The check passes if either string has visible characters. Which string is loaded is
            // then chosen by TypeId, not by which one was present.
            if (CardModel.ClubLogo.HasVisibleCharacters() || CardModel.BackgroundImageUrl.HasVisibleCharacters())
            {
                _watermarkImage = new ImageView(Context);

                // For TypeId 5 the image is a CardWidth square with CenterCrop and is connected to
                // all four parent edges, so it is centred on the card at full opacity.
                if (CardModel.TypeId == 5)
                {
                    _watermarkImage.SetImage(CardModel.BackgroundImageUrl.ToUri());
                    _watermarkImage.SetScaleType(ImageView.ScaleType.CenterCrop);

                    AddViewWithId(_watermarkImage);

                    DefaultConstraintSet.With(x =>
                    {
                        x.ConstrainWidth(_watermarkImage, CardWidth);
                        x.ConstrainHeight(_watermarkImage, CardWidth);

                        x.Connect(_watermarkImage.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                        x.Connect(_watermarkImage.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                        x.Connect(_watermarkImage.Id, ConstraintSet.Top, 0, ConstraintSet.Top);
                        x.Connect(_watermarkImage.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                    });
                }
                else
                {
                    _watermarkImage.SetImage(CardModel.ClubLogo.ToUri());
                    _watermarkImage.Alpha = 0.05f;
                    _watermarkImage.SetScaleType(ImageView.ScaleType.CenterCrop);

                    AddViewWithId(_watermarkImage);

                    // Connecting both opposite edges of a fixed-size view to the same guide
                    // centres the view on that guide. On a card 300 wide, a 300 by 300 logo is
                    // centred at x 150.
                    var centerX = AddXGuideAtPercent(50, "x50");
                    var centerY = AddYGuideAtPercent(50, "y50");

                    DefaultConstraintSet.With(x =>
                    {
                        x.ConstrainWidth(_watermarkImage, CardWidth);
                        x.ConstrainHeight(_watermarkImage, CardWidth);

                        x.Connect(_watermarkImage.Id, ConstraintSet.Left, centerX, ConstraintSet.Left);
                        x.Connect(_watermarkImage.Id, ConstraintSet.Right, centerX, ConstraintSet.Right);
                        x.Connect(_watermarkImage.Id, ConstraintSet.Top, centerY, ConstraintSet.Top);
                        x.Connect(_watermarkImage.Id, ConstraintSet.Bottom, centerY, ConstraintSet.Bottom);

                        // Applying a ConstraintSet also sets each view's stored alpha. Repeating
                        // 0.05 here keeps ApplyTo from resetting the faint watermark set above.
                        x.SetAlpha(_watermarkImage.Id, 0.05f);
                    });
                }
            }
        }

        /// <summary>
        /// Creates the top section from the backpage title and text, starting transparent. A width
        /// of 0 in ConstraintLayout stretches it between its left and right connections.
        /// </summary>
        void InitTopView()
        {
            // A null HideTALTENEXSponsor counts as false, so the association button is shown by
            // default.
            _topView = new TopView(Context, CardModel.BackpageTitle, CardModel.BackpageText, CardModel.HideTALTENEXSponsor.GetValueOrDefault());
            _topView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            _topView.Alpha = 0;

            AddViewWithId(_topView);

            DefaultConstraintSet.With(x =>
            {
                x.Connect(_topView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                x.Connect(_topView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                // Display mode offsets the top by 10% of card height and gives it 61%; other modes
                // start at the top with 71%. Either way it meets the 29% bottom strip: with
                // CardHeight 600, Display mode places it from 60 to 426, where the 174-high strip
                // begins.
                x.Connect(_topView.Id, ConstraintSet.Top, 0, ConstraintSet.Top, ViewMode == CardViewMode.Display ? CardHeight.Percent(10) : 0);
                x.ConstrainHeight(_topView.Id, ViewMode == CardViewMode.Display ? CardHeight.Percent(61) : CardHeight.Percent(71));
                x.ConstrainWidth(_topView.Id, 0);
            });
        }

        void ShowTopView()
        {
            _topView?.FadeAlphaTo(1);
        }

        void HideTopView()
        {
            _topView?.FadeAlphaTo(0, _hideAnimationDuration);
        }

        /// <summary>
        /// The strip is added invisible and unconstrained; InitBottomView sets its size and
        /// position.
        /// </summary>
        void InitBottomBackgroundView(Android.Graphics.Color color)
        {
            _bottomBackgroundView = new FrameLayout(Context);
            _bottomBackgroundView.SetBackgroundColor(color);
            _bottomBackgroundView.Alpha = 0;

            AddViewWithId(_bottomBackgroundView);
        }

        /// <summary>
        /// The bottom view shows ClubName and Name, is pinned to the bottom at 29% of card height,
        /// and uses width 0 to span the card.
        /// </summary>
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

                if (_bottomBackgroundView != null)
                {
                    x.ConstrainWidth(_bottomBackgroundView, CardWidth);
                    x.ConstrainHeight(_bottomBackgroundView, CardHeight.Percent(29));
                    x.Connect(_bottomBackgroundView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                    x.Connect(_bottomBackgroundView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                    x.Connect(_bottomBackgroundView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                }
            });

            // For TypeId 5 in Display mode, a panel in PrimaryColor fills from the card's top down
            // to the strip's top edge. It uses anchor constraints instead of DefaultConstraintSet
            // and needs _bottomBackgroundView to exist, which both build paths ensure by creating
            // it first.
            if (CardModel.TypeId == 5 && ViewMode == CardViewMode.Display)
            {
                var topBackgroundView = new SSConstraintLayout(Context);
                topBackgroundView.SetBackgroundColor(ColorInfo.FromColorString(CardModel.PrimaryColor).NativeColor());
                topBackgroundView.ClipToBackground();

                AddViewWithId(topBackgroundView);

                ANLayoutConstraints.Activate(
                    topBackgroundView.ConstrainLeft(),
                    topBackgroundView.ConstrainRight(),
                    topBackgroundView.ConstrainTop(),
                    topBackgroundView.Constrain(ConstraintAnchor.Bottom, _bottomBackgroundView, ConstraintAnchor.Top)
                );
            }
        }

        /// <summary>
        /// Both bottom pieces fade together. Either may be null on sponsor-free cards built through
        /// Build or the TypeId 5 path.
        /// </summary>
        void ShowBottomView()
        {
            _bottomView?.FadeAlphaTo(1);
            _bottomBackgroundView?.FadeAlphaTo(1);
        }

        void HideBottomView()
        {
            _bottomView?.FadeAlphaTo(0, _hideAnimationDuration);
            _bottomBackgroundView?.FadeAlphaTo(0, _hideAnimationDuration);
        }

        /// <summary>
        /// Raised by the sponsor list when it has sponsors: the whole card fades in over 350.
        /// </summary>
        void HandleOnSponsors()
        {
            this.FadeAlphaTo(1, 350);
        }

        void HandleOnNoSponsors()
        {
            // Without sponsors the card stays visible only in Display mode; in other modes the
            // whole card fades out.
            this.FadeAlphaTo(ViewMode == CardViewMode.Display ? 1 : 0, 350);
        }

        public override void ShowExpandedContent()
        {
            // Whole-card alpha is 1 when HasBacksideContent returns true and 0 otherwise, faded
            // over 300.
            this.FadeAlphaTo(CardModel.HasBacksideContent() ? 1 : 0, 300);
        }

        public override void HideExpandedContent()
        {
            //The top view is both shown on the front- and backside of the card, since it can reveal sponsors on the backside.
            //So here we only hide the bottom-part (list of sponsors).
            HideBottomView();
        }

        public override void ShowDisplayedContent()
        {
            ShowTopView();
            ShowBottomView();
        }

        public override void HideDisplayedContent()
        {
            HideTopView();
            HideBottomView();
        }

        public override void PanDidBegin()
        {
            _topView?.PanDidBegin();
        }

        public override void PreviewSettled()
        {
            // Records a Wallet-type visit the first time a preview settles.
            InsertSponsorVisitIfNeeded(CardSponsorVisitType.Wallet);
        }

        /// <summary>
        /// Because the method is async void, callers do not wait for the insert. Person is
        /// dereferenced with the null-forgiving operator, so a model without a Person throws inside
        /// this method.
        /// </summary>
        async void InsertSponsorVisitIfNeeded(CardSponsorVisitType visitType)
        {
            if (!_didInsertSponsorVisit)
            {
                // A null Sponsors list gives null through the null-conditional chain, so
                // sponsorIds is null rather than an empty array.
                var sponsorIds = CardModel.Sponsors?.Select(x => x.Id)?.ToArray();
                await ServiceAPI.ClubCard.InsertClubCardSponsorVisit(CardModel.Person!.ID, CardModel.Id, sponsorIds, visitType);

                // The flag is set only after the awaited call returns, so a failed insert leaves
                // it false and a later settle tries again.
                _didInsertSponsorVisit = true;
            }
        }

        /// <summary>
        /// TopView builds its children in AddedToSuperview rather than in the constructor. It reads
        /// sizes, view mode, the model and _preferredTextColor through ParentView, which casts
        /// Parent, so it must be attached directly to a ClubCardInfoView.
        /// </summary>
        class TopView : SSConstraintLayout
        {
            readonly string _headline;
            readonly string _description;
            readonly bool _hideTALTENEXSponsor;

            TextView _headlineLabel;
            FDKLabel _descriptionLabel;
            FDKButton _clubSponsorButton;
            FDKButton _taltenexSponsorButton;

            public Action OnClubSponsorButtonClick { get; set; }
            public Action OnTALTENEXSponsorButtonClick { get; set; }

            ClubCardInfoView ParentView => (ClubCardInfoView)Parent;

            public TopView(Context context, string headline, string description, bool hideTALTENEXSponsor) : base(context, true)
            {
                _headline = headline;
                _description = description;
                _hideTALTENEXSponsor = hideTALTENEXSponsor;
            }

            protected override void AddedToSuperview()
            {
                base.AddedToSuperview();

                InitView();
            }

            void InitView()
            {
                _headlineLabel = new TextView(Context);
                // The headline size is 2% of card height in sp, so CardHeight 600 gives 12 sp. The
                // text is upper-cased and styled with a SemiBold font span and the parent's
                // preferred text colour.
                _headlineLabel.SetTextSize(Android.Util.ComplexUnitType.Sp, ParentView.CardHeight.Percent(2));
                _headlineLabel.SetSingleLine(false);
                _headlineLabel.SetLineSpacingMultiplier(1.2f);
                _headlineLabel.Gravity = GravityFlags.Center;
                AddViewWithId(_headlineLabel);
                _headlineLabel.TextFormatted = new SpannableTextBuilder()
                    .Append(_headline.ToUpper(), TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(ParentView._preferredTextColor))
                    .Build();

                _descriptionLabel = LabelFactory.Create(Context, GravityFlags.Center, true);
                _descriptionLabel.SetSingleLine(false);
                _descriptionLabel.SetLineSpacingMultiplier(1);
                _descriptionLabel.HtmlText = WalletUtils.GetDescriptionHtmlText(_description);
                // Display mode uses BodySmall type and a fixed FootballBlack colour. Other modes
                // use BodyLarge and the preferred text colour of PrimaryColor.
                _descriptionLabel.SetTypeface(ParentView.ViewMode == CardViewMode.Display ? StyleManager.AppFont.BodySmall.Font : StyleManager.AppFont.BodyLarge.Font);
                _descriptionLabel.SetTextSize(Android.Util.ComplexUnitType.Sp, ParentView.ViewMode == CardViewMode.Display ? StyleManager.AppFont.BodySmall.Size : StyleManager.AppFont.BodyLarge.Size);
                _descriptionLabel.SetTextColor(ParentView.ViewMode == CardViewMode.Display ? StyleManager.AppColor.FootballBlack.Color : new ColorInfo(ParentView.CardModel.PrimaryColor).PreferredTextColor.NativeColor());
                _descriptionLabel.Gravity = GravityFlags.Center;

                AddViewWithId(_descriptionLabel);

                // Both labels sit 7% of card width in from each side. Their heights are at least 0
                // so they grow with wrapped text, and the description hangs below the headline.
                ANLayoutConstraints.Activate(
                    _headlineLabel.ConstrainLeft(ParentView.CardWidth.Percent(7)),
                    _headlineLabel.ConstrainRight(ParentView.CardWidth.Percent(7)),
                    _headlineLabel.ConstrainTop(ParentView.ViewMode == CardViewMode.Display ? StyleManager.Dimension.TileInnerSpacing + StyleManager.Dimension.FormControlInnerSpacing : ParentView.CardHeight.Percent(13)),
                    _headlineLabel.ConstrainHeightGreaterThanOrEqualTo(0),

                    _descriptionLabel.ConstrainLeft(ParentView.CardWidth.Percent(7)),
                    _descriptionLabel.ConstrainRight(ParentView.CardWidth.Percent(7)),
                    _descriptionLabel.ConstrainTopToBottom(_headlineLabel, ParentView.ViewMode == CardViewMode.Display ? StyleManager.Dimension.FormControlInnerSpacing : StyleManager.Dimension.TileOuterPadding),
                    _descriptionLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                );

                // Buttons exist only when the card has sponsors. Display mode colours them from
                // TertiaryColor and other modes use a fixed grey; each button is 42% of card
                // width.
                if (!ParentView.CardModel.NoSponsors)
                {
                    var colorInfo = ParentView.ViewMode == CardViewMode.Display ? new ColorInfo(ParentView.CardModel.TertiaryColor) : new ColorInfo(122, 122, 122);
                    var buttonWidth = ParentView.CardWidth.Percent(42);

                    // The club button is created only for types other than 5. When the TALTENEX
                    // button is hidden, the club button sits alone, centred under the description
                    // and pinned to the bottom through DefaultConstraintSet.
                    if (ParentView.CardModel.TypeId != 5)
                    {
                        _clubSponsorButton = FDKButton.CreateColored(Context, ParentView.ViewMode == CardViewMode.Display ? FDKButton.FDKButtonHeight.Small : FDKButton.FDKButtonHeight.Medium, "Gå til mine klubfordele", colorInfo.ToColor(), colorInfo.PreferredTextColor.ToColor());
                        _clubSponsorButton.Label.SetFont(StyleManager.AppFont.SemiBold(), ParentView.ViewMode == CardViewMode.Display ? StyleManager.AppFont.BodySmall.Size : StyleManager.AppFont.Body.Size);

                        AddViewWithId(_clubSponsorButton);

                        _clubSponsorButton.Click += (s, e) => NavigateToSponsorList(ClubCardSponsorListViewModel.SponsorListType.Club);

                        if (_hideTALTENEXSponsor)
                        {
                            DefaultConstraintSet.With(x =>
                            {
                                x.ConstrainWidth(_clubSponsorButton, buttonWidth);
                                x.ConstrainHeight(_clubSponsorButton, _clubSponsorButton.ActualHeight);
                                x.Connect(_clubSponsorButton.Id, ConstraintSet.Top, _descriptionLabel.Id, ConstraintSet.Bottom);
                                x.Connect(_clubSponsorButton.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                                x.Connect(_clubSponsorButton.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                                x.Connect(_clubSponsorButton.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                            });
                        }
                    }

                    // As a result, TypeId 5 with the hide flag gets no buttons, and TypeId 5
                    // without it gets only the TALTENEX button, centred. Other types get both
                    // buttons side by side, or only the club button when the flag is set.
                    if (!_hideTALTENEXSponsor)
                    {
                        _taltenexSponsorButton = FDKButton.CreateColored(Context, ParentView.ViewMode == CardViewMode.Display ? FDKButton.FDKButtonHeight.Small : FDKButton.FDKButtonHeight.Medium, "Gå til mine TALTENEX fordele", colorInfo.ToColor(), colorInfo.PreferredTextColor.ToColor());
                        _taltenexSponsorButton.Label.SetFont(StyleManager.AppFont.SemiBold(), ParentView.ViewMode == CardViewMode.Display ? StyleManager.AppFont.BodySmall.Size : StyleManager.AppFont.Body.Size);

                        AddViewWithId(_taltenexSponsorButton);

                        _taltenexSponsorButton.Click += (s, e) =>
                        {
                            // TypeId 5 opens the sponsor list fragment directly; other types push
                            // ClubCardSponsorFragment.
                            if (ParentView.CardModel.TypeId == 5)
                            {
                                OpenSponsorList(ClubCardSponsorListViewModel.SponsorListType.TALTENEX);
                            }
                            else
                            {
                                new ClubCardSponsorFragment(ClubCardSponsorListViewModel.SponsorListType.TALTENEX, ParentView.CardModel).Push();
                            }
                        };

                        if (ParentView.CardModel.TypeId == 5)
                        {
                            ANLayoutConstraints.Activate(
                                _taltenexSponsorButton.ConstrainWidth(buttonWidth),
                                _taltenexSponsorButton.ConstrainHeight(_taltenexSponsorButton.ActualHeight),
                                _taltenexSponsorButton.ConstrainTopToBottom(_descriptionLabel),
                                _taltenexSponsorButton.ConstrainBottom(),
                                _taltenexSponsorButton.ConstrainCenterX()
                            );
                        }
                        else
                        {
                            // Both buttons share the same top and bottom anchors and are centred
                            // at 25% and 75% of width. With CardWidth 1000, each is 420 wide,
                            // spanning 40 to 460 and 540 to 960, which leaves a gap of 80.
                            ANLayoutConstraints.Activate(
                                _clubSponsorButton.ConstrainWidth(buttonWidth),
                                _clubSponsorButton.ConstrainHeight(_clubSponsorButton.ActualHeight),
                                _clubSponsorButton.ConstrainTopToBottom(_descriptionLabel),
                                _clubSponsorButton.ConstrainBottom(),
                                _clubSponsorButton.ConstrainCenterXAtPercent(25),
                                _taltenexSponsorButton.ConstrainWidth(buttonWidth),
                                _taltenexSponsorButton.ConstrainHeight(_taltenexSponsorButton.ActualHeight),
                                _taltenexSponsorButton.ConstrainTopToBottom(_descriptionLabel),
                                _taltenexSponsorButton.ConstrainBottom(),
                                _taltenexSponsorButton.ConstrainCenterXAtPercent(75)
                            );
                        }
                    }
                }


                // At this point DefaultConstraintSet holds only the constraints for the lone club
                // button. The other layouts go through ANLayoutConstraints.Activate.
                DefaultConstraintSet.ApplyTo(this);
            }

            public void PanDidBegin()
            {
            }

            void NavigateToSponsorList(ClubCardSponsorListViewModel.SponsorListType targetType)
            {
                // Used by the club button. When HideTALTENEXSponsor is true, the list fragment for
                // the given type is pushed directly; when it is false or null,
                // ClubCardSponsorFragment is pushed.
                if (ParentView.CardModel.HideTALTENEXSponsor.GetValueOrDefault())
                {
                    new ClubCardSponsorListFragment(PageMode.FlexibleController, targetType, ParentView.CardModel).Push();
                }
                else
                {
                    new ClubCardSponsorFragment(targetType, ParentView.CardModel).Push();
                }
            }

            void OpenSponsorList(ClubCardSponsorListViewModel.SponsorListType targetType)
            {
                new ClubCardSponsorListFragment(PageMode.FlexibleController, targetType, ParentView.CardModel).Push();
            }
        }

        /// <summary>
        /// Like TopView, BottomView builds on attachment and reads everything through ParentView.
        /// The sponsor list fills the view, and in Display mode a flip button sits in the
        /// bottom-right corner.
        /// </summary>
        class BottomView : SSConstraintLayout
        {
            readonly int flipViewPercentWidth = 22;

            public CardFlipView FlipView { get; set; }

            readonly string _headline;
            readonly string _detail;

            ClubCardSponsorListView listView;

            ClubCardInfoView ParentView => (ClubCardInfoView)Parent;

            public BottomView(Context context, string headline, string detail) : base(context, true)
            {
                _headline = headline;
                _detail = detail;
            }

            protected override void AddedToSuperview()
            {
                base.AddedToSuperview();

                InitView();
            }

            void InitView()
            {
                listView = new ClubCardSponsorListView(Context);
                listView.CardWidth = ParentView.CardWidth;
                listView.CardHeight = ParentView.CardHeight;
                listView.ViewModel.CardModel = ParentView.CardModel;
                listView.ViewMode = ParentView.ViewMode;
                // The list reports whether it found sponsors, and these handlers fade the whole
                // card, not just this view.
                listView.OnNoSponsors += (s, e) => ParentView.HandleOnNoSponsors();
                listView.OnSponsors += (s, e) => ParentView.HandleOnSponsors();

                AddViewWithId(listView);

                if (ParentView.ViewMode == CardViewMode.Display)
                {
                    var colorInfo = new ColorInfo(ParentView.CardModel.TertiaryColor);
                    // The flip button's content width is 22% of card width, and the width
                    // constraint adds LTRGutter on both sides. With CardWidth 1000 that is 220
                    // plus two gutters, inset 35 (3.5%) from the right and bottom.
                    FlipView = new CardFlipView(Context, colorInfo, colorInfo.NativeColor(), ParentView.CardWidth.Percent(flipViewPercentWidth), ParentView.CardHeight);
                    AddViewWithId(FlipView);

                    DefaultConstraintSet.With(x =>
                    {
                        x.ConstrainWidth(FlipView, ParentView.CardWidth.Percent(flipViewPercentWidth) + FlipView.LTRGutter * 2);
                        x.ConstrainHeight(FlipView, FlipView.ActualHeight);
                        x.Connect(FlipView.Id, ConstraintSet.Right, 0, ConstraintSet.Right, ParentView.CardWidth.Percent(3.5f));
                        x.Connect(FlipView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom, ParentView.CardWidth.Percent(3.5f));
                    });

                    // A tap forwards to the parent's OnFlipButtonTapped, if one is set.
                    FlipView.Click += (s, e) => ParentView.OnFlipButtonTapped?.Invoke();
                }

                DefaultConstraintSet.With(x =>
                {
                    x.Connect(listView.Id, ConstraintSet.Left, 0, ConstraintSet.Left);
                    x.Connect(listView.Id, ConstraintSet.Right, 0, ConstraintSet.Right);
                    x.Connect(listView.Id, ConstraintSet.Top, 0, ConstraintSet.Top);
                    x.Connect(listView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                    // Width and height of 0 stretch the list between its four connections so it
                    // fills the view. ApplyTo runs inside this last block, after the flip button's
                    // constraints have been queued.
                    x.ConstrainWidth(listView, 0);
                    x.ConstrainHeight(listView, 0);

                    x.ApplyTo(this);
                });
            }
        }
    }
}
