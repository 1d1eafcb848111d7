/*
 * Builds the company card's wallet tile in one of two forms. Build produces the white front with a
 * description, or a list of sharing details, plus share and read-more buttons. BuildDisplayed
 * produces the image backside with logos, a read-more button and a flip control. The outer view
 * holds the card DTO that both nested views read each time they lay out. Message-bus subscriptions
 * swap in a new DTO and re-render the front, or close the open share prompt when a sharing request
 * succeeds. The subscriptions live in the inherited ValueObservables collection, which the nested
 * front view adds to as well.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.AppCompat.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using static TALTENEX.Fodbold.Droid.AppUI.Controls.FootballDialog;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using WalletLib.BLL;
using Android;
using Android.Widget;
using Square.Picasso;
using Orientation = Android.Widget.Orientation;
using TextAlignment = Android.Views.TextAlignment;
namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.CompanyCard
{
    /// <summary>
    /// Card tile for a CompanyCardDTO. Only one face exists per instance: the front when Build is
    /// called, or the backside when BuildDisplayed is called. The field for the other face stays
    /// null.
    /// </summary>
    public class CompanyCardInfoView : CardInfoViewBase
    {
        /// <summary>
        /// The card currently shown. Both nested views read it on every render, so replacing it and
        /// re-rendering is enough to refresh the front face.
        /// </summary>
        public CompanyCardDTO CardModel { get; set; }
        private FrontSideView _frontSideView;
        private DisplayedCardBacksideView _displayedCardBackside;

        /// <summary>
        /// Corner radius derived from the card width. It is computed once in the constructor and
        /// reused by both background drawables.
        /// </summary>
        private float _cardCornerRadius;

        /// <summary>
        /// Only stores the model, derives the radius and wires subscriptions. No child views exist
        /// until Build or BuildDisplayed runs.
        /// </summary>
        public CompanyCardInfoView(Context context, CompanyCardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
            _cardCornerRadius = WalletUtils.GetCardCornerRadius(CardWidth);

            // ObserveOn(SynchronizationContext.Current) captures the context of the thread running
            // the constructor. Both handlers, which touch views, are then posted back to that
            // context.
            ValueObservables.AddMany(

                MessageBus.Current.Listen<CompanyCardDTO>("CompanyCardShareUpdated")
                             .ObserveOn(SynchronizationContext.Current)
                             .Subscribe(cardDto =>
                             {
                                 // Updates are broadcast for any company card, so only a DTO with
                                 // this tile's Id replaces the model. The front is then rebuilt
                                 // from the new data.
                                 if (CardModel.Id == cardDto.Id)
                                 {
                                     CardModel = cardDto;
                                     _frontSideView.UpdateCard();
                                 }
                             }),
                MessageBus.Current.Listen<(DBReturnStatus, int)>("CompanyCard_UpdateSharingResult").ObserveOn(SynchronizationContext.Current)
                                    .Subscribe(x =>
                                    {
                                        // The tuple carries the save status and the card Id. The
                                        // share prompt is closed only when the save succeeded and
                                        // the Id matches this card.
                                        if (x.Item1.IsSuccess && x.Item2 == CardModel.Id)
                                        {
                                            _frontSideView.CloseShareDialog();
                                        }
                                    })
                );


        }


        /// <summary>
        /// Front-face entry point. The base build runs first, then the front view is added and the
        /// view is clipped to its background.
        /// </summary>
        public override void Build()
        {
            base.Build();
            InitFrontSideView();
            // Runs after the rounded background has been assigned in InitFrontSideView, so
            // clipping uses the final drawable.
            this.ClipToBackground();
        }
        /// <summary>
        /// Backside counterpart of Build. It uses the same three steps, but with the backside view
        /// and a transparent background.
        /// </summary>
        public override void BuildDisplayed()
        {
            base.BuildDisplayed();
            InitDisplayedCardBacksideView();
            this.ClipToBackground();
        }

        private void InitFrontSideView()
        {
            // The front uses a white rounded fill. The second colour is black at alpha 20 of 255,
            // and the same corner radius is used as on the backside.
            this.Background = ShapeFactory.RoundedRect
                                          .CreateSSDrawable(
                                              StyleManager.AppColor.White.Color,
                                              new Color(0, 0, 0, 20),
                                              CardWidth.Percent(0.1f),
                                              _cardCornerRadius);
            // The nested view keeps a reference to this tile so it can read CardModel, CardWidth,
            // CardHeight and ViewMode at render time.
            _frontSideView = new FrontSideView(this.Context, this);
            // The front face is sized explicitly to the full card dimensions.
            _frontSideView.LayoutParameters = new RelativeLayout.LayoutParams(CardWidth, CardHeight);
            _frontSideView.ClipToBackground();
            AddViewWithId(_frontSideView);
        }
        /// <summary>
        /// Unlike the front, the backside is added without explicit layout parameters. Its
        /// background image sets its own size to the card dimensions.
        /// </summary>
        private void InitDisplayedCardBacksideView()
        {
            // The backside fill is transparent. The second colour is white at alpha 40 of 255, so
            // the background image added by the backside view provides the visible surface.
            this.Background = ShapeFactory.RoundedRect
                                          .CreateSSDrawable(
                                              StyleManager.AppColor.Transparent.Color,
                                              new Color(255, 255, 255, 40),
                                              CardWidth.Percent(0.1f),
                                              _cardCornerRadius);
            _displayedCardBackside = new DisplayedCardBacksideView(this.Context, this);

            AddViewWithId(_displayedCardBackside);
        }
        /// <summary>
        /// Front face of the card. Render builds every child from the parent's current CardModel,
        /// and UpdateCard clears and repeats that. It also owns the share prompt, so the outer
        /// subscriptions call CloseShareDialog here.
        /// </summary>
        class FrontSideView : SSConstraintLayout
        {
            private CompanyCardInfoView _parentView;

            private FDKLabel _headlineLabel, _descriptionLabel;

            private FDKButton _readMoreLinkButton;
            private FDKButton _shareCardButton;

            /// <summary>
            /// Title/value pairs supplied by the card model. They are only filled when the card is
            /// in its shared state.
            /// </summary>
            private Tuple<string, string>[] _infoRows;
            /// <summary>
            /// Vertical container that each AddInfoRow call appends to. It is recreated on every
            /// Render.
            /// </summary>
            private LinearLayout _infoRowsLayout;

            private CardViewModel _cardViewModel;
            /// <summary>
            /// Share prompt that is currently open, or null. CloseShareDialog uses it to dismiss
            /// the prompt when a sharing result arrives.
            /// </summary>
            private FootballDialogTextPromtContentView _shareDialogContent;

            /// <summary>
            /// The subscriptions go into the parent's ValueObservables, not a collection of this
            /// view. Render runs last, so the fields are set before any child is created.
            /// </summary>
            public FrontSideView(Context context, CompanyCardInfoView parentView) : base(context)
            {
                _parentView = parentView;
                _cardViewModel = new CardViewModel();

                _parentView.ValueObservables.AddMany(
                MessageBus.Current.Listen<object>("WalletcardsUpdated")
                          .ObserveOn(SynchronizationContext.Current)
                          .Subscribe(dbReturn =>
                          {
                              // Any wallet-wide update rebuilds this face from whatever CardModel
                              // the parent holds at that moment.
                              UpdateCard();
                          }),

                MessageBus.Current.Listen<DBReturnDTO>("ACard_UpdateSharingResult")
                             .ObserveOn(SynchronizationContext.Current)
                             .Subscribe(dbReturn =>
                             {
                                 // Unlike the parent's tuple handler, this result is not filtered
                                 // by card Id. Any parsed, successful result closes this face's
                                 // open prompt.
                                 if (dbReturn.Parsed && dbReturn.IsSuccess)
                                 {
                                     CloseShareDialog();
                                 }
                             }));


                // Children are built immediately on construction. Later refreshes go through
                // UpdateCard so the old children are removed first.
                Render();
            }

            /// <summary>
            /// Adds views on each call without clearing, so it must only run on an empty layout, as
            /// the constructor and UpdateCard ensure. The layout is a centred headline above a
            /// centred description, an info-row list, and share and read-more buttons along the
            /// bottom.
            /// </summary>
            private void Render()
            {

                _headlineLabel = new FDKLabel(Context);
                _headlineLabel.SetMultiline(false);
                _headlineLabel.Gravity = GravityFlags.Center;
                _headlineLabel.TextAlignment = TextAlignment.Gravity;
                // Attributed text is only displayed after RenderAttributedText is called below.
                _headlineLabel.AddAttributedText(
                    TXT.Get("company_card").ToUpper(),
                    AppResources.GetFont(MontserratFontWeight.SemiBold),
                    StyleManager.AppFont.Body.Size,
                    StyleManager.AppColor.FootballBlack.Color);
                _headlineLabel.RenderAttributedText();
                AddViewWithId(_headlineLabel);

                _descriptionLabel = new FDKLabel(Context);
                _descriptionLabel.SetMultiline(true);
                // The description is the card's BackText, passed through WalletUtils to become
                // HTML for the label.
                _descriptionLabel.HtmlText = WalletUtils.GetDescriptionHtmlText(_parentView.CardModel.BackText);
                _descriptionLabel.SetFont(AppResources.GetFont(MontserratFontWeight.Regular), StyleManager.AppFont.BodySmall.Size);
                _descriptionLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                _descriptionLabel.Gravity = GravityFlags.Center;
                _descriptionLabel.TextAlignment = TextAlignment.Gravity;
                AddViewWithId(_descriptionLabel);

                // The shared layout needs both a non-null share person and IsShared(). If either
                // fails, the headline and description are shown instead of the sharing rows.
                bool isSharedView = _parentView.CardModel.ShareCardPerson != null && _parentView.CardModel.IsShared();
                // The headline is anchored by its bottom to the description's top, and the
                // description is centred vertically. So the pair sits around the card's middle,
                // with the headline above.
                LP.Activate(
                    _headlineLabel.ConstrainLeft(StyleManager.Dimension.WalletCardOuterPadding),
                    _headlineLabel.ConstrainRight(StyleManager.Dimension.WalletCardOuterPadding),
                    _headlineLabel.ConstrainBottomToTop(_descriptionLabel, StyleManager.Dimension.TileInnerSpacing),
                    _headlineLabel.ConstrainHeightGreaterThanOrEqualTo(0),
                    _headlineLabel.ConstrainVisibility(isSharedView ? ViewStates.Gone : ViewStates.Visible),

                    _descriptionLabel.ConstrainCenterY(),
                    _descriptionLabel.ConstrainLeft(StyleManager.Dimension.WalletCardOuterPadding),
                    _descriptionLabel.ConstrainRight(StyleManager.Dimension.WalletCardOuterPadding),
                    _descriptionLabel.ConstrainHeightGreaterThanOrEqualTo(0),
                    _descriptionLabel.ConstrainVisibility(isSharedView ? ViewStates.Gone : ViewStates.Visible)
                );


                //Info rows Layout
                _infoRowsLayout = new LinearLayout(Context);
                _infoRowsLayout.Orientation = Orientation.Vertical;
                // The fixed 55 px top padding pushes the first info row down from the top edge of
                // the card.
                _infoRowsLayout.SetPadding(StyleManager.Dimension.TileOuterPadding,
                                            55.Px(),
                                            StyleManager.Dimension.TileOuterPadding,
                                            StyleManager.Dimension.TileOuterPadding);
                _infoRowsLayout.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
                AddViewWithId(_infoRowsLayout);

                // Shared layout: the model's own rows, then a divider, then the share person's
                // full name and the date and time the share was created. A null creation time
                // gives a null value through the ?. operator.
                if (isSharedView)
                {
                    _infoRows = _parentView.CardModel.GetSharedCardInfoTextColumns();
                    _infoRows.ForEachIfNotNull(row =>
                    {
                        AddInfoRow(row.Item1, row.Item2);
                    });
                    // The sentinel title makes AddInfoRow draw a divider line instead of a
                    // title/value row.
                    AddInfoRow("__DELIMITER__", "");
                    AddInfoRow("Udlånt til", _parentView.CardModel.ShareCardPerson.FullName);
                    AddInfoRow("Udlånt fra", _parentView.CardModel.ShareCardPersonCreated?.ToString("dd.MM.yyyy, kl. HH:mm"));

                    // Hides the labels directly as well as through the visibility constraints
                    // above.
                    _headlineLabel.Hide();
                    _descriptionLabel.Hide();
                }

                //Sharing view
                if (_parentView.CardModel.IsOwnerOfSharedCard() && _parentView.ViewMode == CardViewMode.Display)
                {
                    // The button text depends on whether someone currently holds the card. With no
                    // share person it offers to share; otherwise it offers to cancel the sharing.
                    // ManageSharing branches on the same null check.
                    _shareCardButton = FDKButton.CreateColored(Context,
                                                               FDKButton.FDKButtonHeight.Medium,
                                                               _parentView.CardModel.ShareCardPerson == null
                                                                       ? TXT.Get("acard_share")
                                                                       : TXT.Get("acard_cancel_sharing"),
                                                               StyleManager.AppColor.Gray.Color,
                                                               StyleManager.AppColor.White.Color);
                    _shareCardButton.Label.SetFont(AppResources.GetFont(MontserratFontWeight.SemiBold), StyleManager.AppFont.BodySmall.Size);
                    _shareCardButton.Click += delegate { ManageSharing();};
                    AddViewWithId(_shareCardButton);

                    // Pinned to the bottom-right corner at 42% of the card width. The read-more
                    // button below takes the bottom-left slot when this button exists.
                    LP.Activate(
                        _shareCardButton.ConstrainRight(StyleManager.Dimension.TileOuterPadding),
                        _shareCardButton.ConstrainBottom(StyleManager.Dimension.TileOuterPadding),
                        _shareCardButton.ConstrainHeight(_shareCardButton.ActualHeight),
                        _shareCardButton.ConstrainWidth(_parentView.CardWidth.Percent(42))
                        );
                }
                //readmore button
                if (_parentView.CardModel.BackUrl.HasVisibleCharacters())
                {
                    _readMoreLinkButton = FDKButton.CreateColored(
                                                       Context,
                                                       FDKButton.FDKButtonHeight.Medium,
                                                       TXT.Get("read_more"),
                                                       StyleManager.AppColor.Gray.Color,
                                                       StyleManager.AppColor.White.Color);
                    _readMoreLinkButton.Label.SetFont(AppResources.GetFont(MontserratFontWeight.SemiBold), StyleManager.AppFont.BodySmall.Size);
                    _readMoreLinkButton.Click += (s, e) => BrowserUtils.LaunchBrowser(_parentView.CardModel.BackUrl);
                    AddViewWithId(_readMoreLinkButton);
                    // Same condition as the share button above. When both buttons are present,
                    // read-more moves to the left edge so they don't overlap; otherwise it is
                    // centred.
                    if (_parentView.CardModel.IsOwnerOfSharedCard() && _parentView.ViewMode == CardViewMode.Display)
                    {
                        LP.Activate(_readMoreLinkButton.ConstrainLeft(StyleManager.Dimension.TileOuterPadding));
                    }
                    else
                    {
                        LP.Activate(_readMoreLinkButton.ConstrainCenterX());
                    }

                    LP.Activate(
                        _readMoreLinkButton.ConstrainBottom(StyleManager.Dimension.TileOuterPadding),
                        _readMoreLinkButton.ConstrainHeight(_readMoreLinkButton.ActualHeight),
                        _readMoreLinkButton.ConstrainWidth(_parentView.CardWidth.Percent(42)));
                }
            }

            /// <summary>
            /// Appends one line to the info-row list. The title "__DELIMITER__" yields a thin
            /// divider and any other title yields a two-column row. Rows appear in the order of the
            /// calls.
            /// </summary>
            private void AddInfoRow(string title, string value)
            {
                if (title == "__DELIMITER__")
                {
                    // The divider gets a container 2% of the card height tall that centres the
                    // line horizontally.
                    LinearLayout centertLayout = new LinearLayout(Context);
                    centertLayout.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, _parentView.CardHeight.Percent(2));
                    centertLayout.Orientation = Orientation.Horizontal;
                    centertLayout.WeightSum = 100;
                    centertLayout.SetGravity(GravityFlags.CenterHorizontal);

                    RelativeLayout deliminatorView = new RelativeLayout(Context);
                    // The line itself is 1 px high and full width, drawn in the text colour at 85%
                    // opacity.
                    deliminatorView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, 1.Px());
                    deliminatorView.SetBackgroundColor(StyleManager.AppColor.FootballBlack.Color);
                    deliminatorView.Alpha = 0.85f;

                    centertLayout.AddView(deliminatorView);
                    _infoRowsLayout.AddView(centertLayout);
                    return;
                }

                var rowLayout = new LinearLayout(Context);
                rowLayout.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
                rowLayout.Orientation = Orientation.Horizontal;
                // Widths are split by weight out of 100. The children below use width 0 so the
                // weights decide. For example, the title takes 25/100 of the row and the value
                // 75/100.
                rowLayout.WeightSum = 100;
                _infoRowsLayout.AddView(rowLayout);

                TextView titleTextView = new TextView(Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, LP.WrapContent)
                };
                titleTextView.SetLinearWeight(25);
                // A colon is appended to every title, including the title strings passed in from
                // Render.
                titleTextView.Text = title + ":";
                titleTextView.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                titleTextView.SetTypeface(StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size);
                rowLayout.AddView(titleTextView);

                TextView valueTextView = new TextView(this.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(0, LP.WrapContent)
                };
                valueTextView.SetLinearWeight(75);
                valueTextView.Text = value;
                valueTextView.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                valueTextView.SetTypeface(StyleManager.AppFont.SemiBold(), StyleManager.AppFont.Body.Size);
                rowLayout.AddView(valueTextView);
            }

            /// <summary>
            /// Opens the share prompt when no one holds the card, or a confirmation to revoke the
            /// loan when someone does. Both requests go through the card view model's commands.
            /// </summary>
            private void ManageSharing()
            {
                if (_parentView.CardModel.ShareCardPerson == null)
                {
                    // Show sharing dialog
                    _shareDialogContent = FootballDialog.ShowTextPrompt(Context,
                                          TXT.Get("acard_share"),
                                          TXT.Get("acard_share_dialoginfo"),
                                          "Brugernavn",
                                          true,
                                          false,
                                          outputRequirements: null,
                                          new ButtonConfiguration()
                                          .SetText(TXT.Ok)
                                          .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                                          .SetSize(SizeCategory.Large)
                                          .SetButtonRole(ButtonConfiguration.ButtonRole.Submit)
                                          .SetAction(() =>
                                          {
                                              // Execute on a ReactiveUI command returns an
                                              // observable, and subscribing to it is what starts
                                              // the command. The entered username text is sent
                                              // with the card Id.
                                              _cardViewModel.UpdateCompanySharePerson.Execute((_parentView.CardModel.Id, _shareDialogContent.Text))
                                                     .Subscribe();
                                          }),
                                          button2Config: null);
                    _shareDialogContent.Show();

                }
                else
                {
                    //Show removing dialog
                    DialogUtils.ShowConfirmation(Context,
                                                 TXT.Get("acard_cancel_sharing"),
                                                 "Er du sikker på at du vil tilbagekalde lånet med det samme?",
                                                 TXT.Get("acard_cancel_sharing"),
                                                 TXT.Get("cancel"),
                                                 (dialog) =>
                                                 {
                                                     // Starts the delete command in the same way, then
                                                     // calls CloseShareDialog without waiting for the
                                                     // result.
                                                     _cardViewModel.DeleteCompanySharePerson.Execute(_parentView.CardModel.Id)
                                                                   .Subscribe();

                                                     CloseShareDialog();
                                                 },
                                                 (dialog) =>
                                                 {
                                                     // On cancel, CloseShareDialog only does something if
                                                     // a share prompt is still stored; otherwise it
                                                     // returns immediately.
                                                     CloseShareDialog();
                                                 });

                }
            }

            /// <summary>
            /// Can be called any number of times. The null check and the reset below make every
            /// call after the first do nothing until a new prompt is opened.
            /// </summary>
            public void CloseShareDialog()
            {
                if (_shareDialogContent == null) return;
                _shareDialogContent.CloseDialogRequest?.Invoke();
                _shareDialogContent = null;
            }

            /// <summary>
            /// Rebuilds the face from the current CardModel. RemoveAllViews must come first because
            /// Render only appends.
            /// </summary>
            public void UpdateCard()
            {
                this.RemoveAllViews();
                Render();
            }
        }
        /// <summary>
        /// Backside face: a full-card image, a logo and label at the top left, a centred
        /// description, an optional read-more button, a second logo at the bottom left and a flip
        /// control at the bottom right.
        /// </summary>
        class DisplayedCardBacksideView : SSConstraintLayout
        {
            private CompanyCardInfoView _parentView;
            private CardFlipView _cardFlipView;
            private ImageView _backgroundImage;
            private ImageView _companyClubLogoImageView;
            private ImageView _taltenexLogoImageView;
            private FDKLabel _descriptionLabel;
            private FDKLabel _companyClubLabel;
            private FDKButton _linkButton;
            public DisplayedCardBacksideView(Context context, CompanyCardInfoView parentView) : base(context)
            {
                _parentView = parentView;
                InitView();
            }
            /// <summary>
            /// Children are added in drawing order. The background image goes first so every later
            /// child is drawn on top of it.
            /// </summary>
            public void InitView()
            {
                //Background
                _backgroundImage = new ImageView(Context);
                _backgroundImage.LayoutParameters = new ViewGroup.LayoutParams(_parentView.CardWidth, _parentView.CardHeight);
                // The image comes from the model's BackImgUrl and is center-cropped to the card
                // size given just above.
                _backgroundImage.LoadFromUriCached(Context, _parentView.CardModel.BackImgUrl.ToUri(), true, ImageView.ScaleType.CenterCrop);
                _backgroundImage.ClipToBackground();
                AddViewWithId(_backgroundImage);

                _companyClubLogoImageView = new ImageView(Context);
                _companyClubLogoImageView.SetImageResource(Resource.Drawable.ic_logo_big_live_non_transparent);
                AddViewWithId(_companyClubLogoImageView);
                // The logo is sized from the card width only, 16% wide by 11% high, so it scales
                // with the card.
                LP.Activate(
                    _companyClubLogoImageView.ConstrainLeft(StyleManager.Dimension.WalletCardOuterPadding),
                    _companyClubLogoImageView.ConstrainTop(StyleManager.Dimension.WalletCardOuterPadding),
                    _companyClubLogoImageView.ConstrainHeight(_parentView.CardWidth.Percent(11)),
                    _companyClubLogoImageView.ConstrainWidth(_parentView.CardWidth.Percent(16))
                    );

                _companyClubLabel = new FDKLabel(Context);
                _companyClubLabel.SetMultiline(false);
                _companyClubLabel.AddAttributedText(
                    TXT.Get("member_card").ToUpper(),
                    AppResources.GetFont(MontserratFontWeight.SemiBold),
                    StyleManager.AppFont.Body.Size,
                    StyleManager.AppColor.White.Color);
                _companyClubLabel.RenderAttributedText();
                AddViewWithId(_companyClubLabel);

                // The label sits 3 px below the logo, shares its left padding, and is limited to
                // half the card width.
                LP.Activate(
                    _companyClubLabel.ConstrainLeft(StyleManager.Dimension.WalletCardOuterPadding),
                    _companyClubLabel.ConstrainTopToBottom(_companyClubLogoImageView, 3.Px()),
                    _companyClubLabel.ConstrainWidth(_parentView.CardWidth.Percent(50)),
                    _companyClubLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                    );

                //Description
                _descriptionLabel = new FDKLabel(Context);
                _descriptionLabel.SetMultiline(true);
                _descriptionLabel.HtmlText = WalletUtils.GetDescriptionHtmlText(_parentView.CardModel.BackText);
                _descriptionLabel.SetFont(AppResources.GetFont(MontserratFontWeight.Regular), StyleManager.AppFont.BodyLarge.Size);
                _descriptionLabel.SetTextColor(StyleManager.AppColor.White.Color);
                _descriptionLabel.Gravity = GravityFlags.Center;
                _descriptionLabel.TextAlignment = TextAlignment.Gravity;
                AddViewWithId(_descriptionLabel);
                // Centred vertically with side insets of 16% of the card width on each side. This
                // leaves the middle of the card for the text.
                LP.Activate(
                    _descriptionLabel.ConstrainCenterY(),
                    _descriptionLabel.ConstrainLeft(_parentView.CardWidth.Percent(16)),
                    _descriptionLabel.ConstrainRight(_parentView.CardWidth.Percent(16)),
                     _descriptionLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                    );

                //Read more button if possible
                if (_parentView.CardModel.BackUrl.HasVisibleCharacters())
                {
                    _linkButton = FDKButton.CreateColored(
                        Context,
                        FDKButton.FDKButtonHeight.Medium,
                        TXT.Get("read_more"),
                        StyleManager.AppColor.White.Color,
                        StyleManager.AppColor.FootballBlack.Color
                        );
                    _linkButton.Label.SetFont(AppResources.GetFont(MontserratFontWeight.Bold), StyleManager.AppFont.Body.Size);
                    _linkButton.Click += (s, e) => BrowserUtils.LaunchBrowser(_parentView.CardModel.BackUrl);
                    AddViewWithId(_linkButton);

                    LP.Activate(
                        _linkButton.ConstrainCenterX(),
                        _linkButton.ConstrainTopToBottom(_descriptionLabel, _parentView.CardWidth.Percent(9)),
                        _linkButton.ConstrainHeight(_linkButton.ActualHeight),
                        _linkButton.ConstrainWidth(_parentView.CardWidth.Percent(22))
                        );
                }
                _taltenexLogoImageView = new ImageView(this.Context);
                _taltenexLogoImageView.SetImageResource(Resource.Drawable.taltenex_logo_small_non_transparent);
                AddViewWithId(_taltenexLogoImageView);
                // Square logo, 11% of the card width on each side, pinned to the bottom-left
                // padding.
                LP.Activate(
                    _taltenexLogoImageView.ConstrainLeft(StyleManager.Dimension.WalletCardOuterPadding),
                    _taltenexLogoImageView.ConstrainBottom(StyleManager.Dimension.WalletCardOuterPadding),
                    _taltenexLogoImageView.ConstrainSize(_parentView.CardWidth.Percent(11))
                    );

                //Card flip
                _cardFlipView = new CardFlipView(Context, StyleManager.AppColor.White.ColorInfo, StyleManager.AppColor.White.Color, _parentView.CardWidth.Percent(22), _parentView.CardHeight);
                _cardFlipView.ClipToBackground();
                AddViewWithId(_cardFlipView);
                // The tap is handed to the parent's OnFlipButtonTapped. If no handler is set,
                // nothing happens.
                _cardFlipView.Click += (s, e) => _parentView.OnFlipButtonTapped?.Invoke();
                // The right inset is the standard padding minus 10 px, so the flip control sits
                // closer to the right edge than the other elements.
                LP.Activate(
                    _cardFlipView.ConstrainRight(StyleManager.Dimension.WalletCardOuterPadding - 10.Px()),
                    _cardFlipView.ConstrainBottom(StyleManager.Dimension.WalletCardOuterPadding),
                    _cardFlipView.ConstrainHeight(_cardFlipView.ActualHeight),
                    _cardFlipView.ConstrainWidth(_parentView.CardWidth.Percent(22)));
            }
        }
    }
}
