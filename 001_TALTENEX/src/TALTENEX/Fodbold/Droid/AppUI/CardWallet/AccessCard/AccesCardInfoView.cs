/*
 * Builds the Android view for one access card in a card wallet, in two variants. Build lays out
 * the compact front side, with info rows and optional sharing and help buttons. BuildDisplayed
 * lays out the expanded look: a background image, a flip button and a conditions backside. Both
 * variants call the base builder, set a rounded background, add children through AddViewWithId,
 * apply DefaultConstraintSet and clip to the background. The nested FrontSideView reads the
 * parent's CardModel, rebuilds itself whenever the ReactiveUI MessageBus reports a wallet refresh,
 * and changes sharing through ACardViewModel commands.
 */
using Android.Content;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using static TALTENEX.Fodbold.BLL.TXT;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Drawing;
using System;
using System.Reactive.Linq;
using System.Threading;
using WalletLib.BLL;
using static TALTENEX.Fodbold.Droid.AppUI.Controls.FDK.FDKButton;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.AccessCard
{
    /// <summary>
    /// Card-wallet entry for an access card. CardModel is assigned in the constructor and must be
    /// in place before Build or BuildDisplayed, because every nested view reads it through this
    /// parent.
    /// </summary>
    public class AccesCardInfoView : CardInfoViewBase
    {
        /// <summary>
        /// Created only by BuildDisplayed, so it stays null on a view built with Build alone.
        /// </summary>
        private CardFlipView _flipView;
        private ImageView _backgroundImage;
        private TextView _conditionText;
        /// <summary>
        /// Id of the vertical guide at half the card width. Tying both the left and right edges of
        /// the flip view to it centres the flip view on that line.
        /// </summary>
        private int _centerXGuideDisplayed;

        /// <summary>
        /// Read directly by FrontSideView and DisplayedCardBackside. A change shows up on the front
        /// side only when that side re-renders after a wallet-updated message.
        /// </summary>
        public ACardDTO CardModel { get; set; }

        FrontSideView _frontSideView;
        DisplayedCardBackside _displayedCardBackside;

        /// <summary>
        /// One value drives both the width passed to the CardFlipView constructor and its width
        /// constraint, so the two always agree.
        /// </summary>
        private int _flipViewPercentWidth = 22;

        /// <summary>
        /// The base constructor receives cardWidth. The model is stored afterwards and is only read
        /// later, during the Build calls.
        /// </summary>
        public AccesCardInfoView(Context context, ACardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            CardModel = cardModel;
        }

        /// <summary>
        /// Build order matters. Children and their constraints must all be registered before
        /// DefaultConstraintSet.ApplyTo runs, and clipping comes last so the children are cut to
        /// the rounded shape.
        /// </summary>
        public override void Build()
        {
            base.Build();

            // Deriving the radius from the card width keeps the corners in proportion at any card
            // size.
            var radius = WalletUtils.GetCardCornerRadius(CardWidth);

            // Opaque near-white fill; the second colour is black at alpha 20 out of 255.
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(new ColorInfo(250, 250, 250).ToColor(), new Android.Graphics.Color(0, 0, 0, 20), CardWidth.Percent(0.1f), radius);

            InitFrontSideView();

            // Any view added after this call would miss the constraints collected in
            // DefaultConstraintSet.
            DefaultConstraintSet.ApplyTo(this);

            this.ClipToBackground();
        }

        /// <summary>
        /// Children are added in the order image, flip view, backside. An ordinary ViewGroup draws
        /// in add order, so the image sits at the bottom and the backside is drawn last.
        /// </summary>
        public override void BuildDisplayed()
        {
            base.BuildDisplayed();

            // Transparent fill with white at alpha 40 out of 255 as the second colour, so the
            // background image shows through.
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(StyleManager.AppColor.Transparent.Color, new Android.Graphics.Color(255, 255, 255, 40), CardWidth.Percent(0.1f), WalletUtils.GetCardCornerRadius(CardWidth));

            InitBackgroundImage();
            InitFlipView();
            InitConditionText();

            DefaultConstraintSet.ApplyTo(this);

            this.ClipToBackground();
        }

        /// <summary>
        /// The front side fills the whole card. It is built with fullscreen set to false and
        /// renders immediately in its own constructor.
        /// </summary>
        void InitFrontSideView()
        {
            _frontSideView = new FrontSideView(Context, this, false)
            {
                LayoutParameters = new RelativeLayout.LayoutParams(CardWidth, CardHeight)
            };

            _frontSideView.ClipToBackground();

            AddViewWithId(_frontSideView);
        }

        /// <summary>
        /// The image is loaded from the card type's collapse image URL through the cache.
        /// CenterCrop scales it to cover the card while keeping its aspect ratio, cropping any
        /// overflow.
        /// </summary>
        void InitBackgroundImage()
        {
            _backgroundImage = new ImageView(Context)
            {
                LayoutParameters = new Android.Views.ViewGroup.LayoutParams(CardWidth, CardHeight)
            };

            _backgroundImage.LoadFromUriCached(Context, CardModel.Type.WalletCollapseImgUrl.ToUri(), true, ImageView.ScaleType.CenterCrop);
            _backgroundImage.ClipToBackground();

            AddViewWithId(_backgroundImage);
        }


        /// <summary>
        /// Despite its name, this adds the conditions backside. ConstrainFilled is called after
        /// AddViewWithId because constraints need the view to be a child that already has an id.
        /// </summary>
        void InitConditionText()
        {
            _displayedCardBackside = new DisplayedCardBackside(this.Context, this);
            AddViewWithId(_displayedCardBackside);
            _displayedCardBackside.ConstrainFilled();
        }

        /// <summary>
        /// The flip button gets the configured share of the card width and the full card height,
        /// starts fully transparent, and raises OnFlipButtonTapped when clicked. The
        /// null-conditional invoke tolerates having no handler.
        /// </summary>
        void InitFlipView()
        {
            var purpleColor = new ColorInfo("#FFC10E");

            _flipView = new CardFlipView(
              base.Context, 
              StyleManager.AppColor.White.ColorInfo, 
              StyleManager.AppColor.White.Color, 
              CardWidth.Percent(_flipViewPercentWidth), 
              CardHeight);

            _flipView.Alpha = 0;

            AddViewWithId(_flipView);

            _flipView.Click += (s, e) =>
            {
                OnFlipButtonTapped?.Invoke();
            };

            // The guide must exist before the constraint block below, which refers to its returned
            // id.
            _centerXGuideDisplayed = AddXGuideAtPercent(50, "50a");

            DefaultConstraintSet.With(x =>
            {
                x.ConstrainWidth(_flipView, CardWidth.Percent(_flipViewPercentWidth));
                // Height comes from the control's own ActualHeight rather than the CardHeight
                // passed to its constructor.
                x.ConstrainHeight(_flipView, _flipView.ActualHeight);

                x.Connect(
                   _flipView.Id,
                   ConstraintSet.Left,
                   _centerXGuideDisplayed,
                   ConstraintSet.Left);

                x.Connect(
                    _flipView.Id,
                    ConstraintSet.Right,
                    _centerXGuideDisplayed,
                    ConstraintSet.Right);

                // Anchors the button to the card's bottom edge with a 20.Pixels() gap. Together
                // with the centred left and right edges, this places it at the bottom centre.
                x.Connect(
                   _flipView.Id,
                   ConstraintSet.Bottom,
                   ConstraintSet.ParentId,
                   ConstraintSet.Bottom,
                   20.Pixels());
            });
        }

        /// <summary>
        /// Front face of the access card: a column of title/value rows, plus share and help buttons
        /// for owners of shareable, unexpired cards.
        /// </summary>
        class FrontSideView : ReactiveRelativeLayoutBase
        {
            /// <summary>
            /// Back-reference used for CardModel and the card dimensions during every render.
            /// </summary>
            private AccesCardInfoView ParentView;

            /// <summary>
            /// Title/value pairs taken from the card model; a shared card uses its own column set.
            /// </summary>
            private Tuple<string, string>[] info;
            private LinearLayout infoRowsLayout;
            private bool fullscreen;
            private FDKButton loanBtn;
            private FDKButton helpBtn;

            /// <summary>
            /// Supplies the ownership check and the commands that set or remove the person a card
            /// is lent to.
            /// </summary>
            ACardViewModel viewModel;

            /// <summary>
            /// Held so that a later successful sharing result, or the cancel-sharing confirmation,
            /// can dismiss the dialog.
            /// </summary>
            HODialog<ACardShareDialog> shareDialog;

            /// <summary>
            /// A null subscription field means "not subscribed". OnAttachedToWindow relies on this
            /// to subscribe again after a detach.
            /// </summary>
            IDisposable walletUpdatedSubscription;
            IDisposable sharingResultSubscription;

            /// <summary>
            /// ParentView must be assigned before Render, which reads ParentView.CardModel.
            /// Subscriptions start in the constructor, so the view listens even before it is
            /// attached.
            /// </summary>
            public FrontSideView(Context c, AccesCardInfoView parentView, bool fullscreen) : base(c)
            {
                this.fullscreen = fullscreen;

                ParentView = parentView;

                viewModel = new ACardViewModel();

                SubscribeToBus();

                Render();
            }

            /// <summary>
            /// On the first attach the constructor's subscriptions still exist, so nothing is
            /// duplicated. After a detach has cleared them, they are recreated here. Checking one
            /// field is enough because both are set together.
            /// </summary>
            protected override void OnAttachedToWindow()
            {
                base.OnAttachedToWindow();

                if (walletUpdatedSubscription == null)
                {
                    SubscribeToBus();
                }
            }

            /// <summary>
            /// Both subscriptions are disposed and nulled so that a later attach sees them as
            /// missing and resubscribes.
            /// </summary>
            protected override void OnDetachedFromWindow()
            {
                walletUpdatedSubscription?.Dispose();
                walletUpdatedSubscription = null;
                sharingResultSubscription?.Dispose();
                sharingResultSubscription = null;

                base.OnDetachedFromWindow();
            }

            private void SubscribeToBus()
            {
                // Any wallet refresh rebuilds the front side from the current CardModel. ObserveOn
                // marshals back to the context captured when subscribing, so the view is built
                // on the thread where that context belongs.
                walletUpdatedSubscription = MessageBus.Current.Listen<object>("WalletcardsUpdated").ObserveOn(SynchronizationContext.Current).Subscribe(dbReturn =>
                {
                    UpdateCard();
                });

                // The share dialog closes only when the result parsed and reports success. A
                // failed result leaves the dialog open.
                sharingResultSubscription = MessageBus.Current.Listen<DBReturnDTO>("ACard_UpdateSharingResult").ObserveOn(SynchronizationContext.Current).Subscribe(dbReturn =>
                {
                    if (dbReturn.Parsed && dbReturn.IsSuccess)
                    {
                        CloseShareDialog();
                    }
                });
            }

            /// <summary>
            /// Builds the entire front side from scratch. UpdateCard clears all children before
            /// calling this, so Render assumes an empty layout.
            /// </summary>
            void Render()
            {
                info = ParentView.CardModel.IsShared() ? ParentView.CardModel.GetSharedCardInfoTextColumns() : ParentView.CardModel.GetCardInfoTextColumns();

                LinearLayout mainLayout = new LinearLayout(base.Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent),
                    WeightSum = 100,
                    Orientation = Orientation.Vertical
                };

                mainLayout.SetPadding(
                    StyleManager.Dimension.TileOuterPadding,
                    StyleManager.Dimension.TileOuterPadding * 2,
                    StyleManager.Dimension.TileOuterPadding,
                    StyleManager.Dimension.TileOuterPadding
                );

                // A fixed id is needed because the RelativeLayout "Below" rules for the buttons
                // refer to mainLayout by id.
                mainLayout.Id = 12312;

                mainLayout.ClipToBackground();

                this.AddView(mainLayout);

                infoRowsLayout = new LinearLayout(Context)
                {
                    Orientation = Orientation.Vertical,
                    LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent)
                };

                mainLayout.AddView(infoRowsLayout);

                info.ForEachIfNotNull(x =>
                {
                    AddInfoRow(x.Item1, x.Item2);
                });

                // Lending details are appended only when a borrower exists and the card counts as
                // shared, preceded by a delimiter row.
                if (ParentView.CardModel.ShareCardPerson != null && ParentView.CardModel.IsShared())
                {
                    AddInfoRow("__DELIMITER__", "");
                    AddInfoRow("Udlånt til", ParentView.CardModel.ShareCardPerson.FullName);
                    // Formats the lending time as day.month.year followed by a 24-hour
                    // hours:minutes time.
                    AddInfoRow("Udlånt fra", ParentView.CardModel.ShareCardPersonCreated.ToString("dd.MM.yyyy, kl. HH:mm"));
                }

                // Each button takes 42 percent of the card width, one aligned right and one
                // aligned left, leaving a gap between them.
                var btnWidth = ParentView.CardWidth.Percent(42);

                // Buttons appear only when the card type allows sharing, the current user owns the
                // card and the card has not expired. Otherwise the rows take the layout's full
                // weight sum of 100.
                if (ParentView.CardModel.Type.ShareCard && viewModel.IsCardOwner(ParentView.CardModel) && !ParentView.CardModel.IsExpired)
                {
                    // The label depends on the current state: share when no borrower is set,
                    // cancel sharing when one is.
                    if(ParentView.CardModel.ShareCardPerson == null)
                    {
                        loanBtn = FDKButton.CreateColored(Context, FDKButtonHeight.Medium, TXT.Get("acard_share"), new ColorInfo(122, 122, 122).ToColor(), StyleManager.AppColor.White.Color);
                    }
                    else
                    {
                        loanBtn = FDKButton.CreateColored(Context, FDKButtonHeight.Medium, TXT.Get("acard_cancel_sharing"), new ColorInfo(122, 122, 122).ToColor(), StyleManager.AppColor.White.Color);
                    }

                    // The layout params are replaced here, so the rules and margins added on the
                    // following lines apply to this new object.
                    loanBtn.LayoutParameters = new RelativeLayout.LayoutParams(btnWidth, loanBtn.ActualHeight);
                    loanBtn.Label.SetTypeface(AppResources.GetFont(MontserratFontWeight.SemiBold), Android.Graphics.TypefaceStyle.Normal);
                    loanBtn.Label.SetTextSize(Android.Util.ComplexUnitType.Sp, StyleManager.AppFont.BodySmall.Size);
                    (loanBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.Below, mainLayout.Id);
                    (loanBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentRight);
                    (loanBtn.LayoutParameters as RelativeLayout.LayoutParams).RightMargin = StyleManager.Dimension.TileOuterPadding;

                    AddView(loanBtn);
                    loanBtn.Click += (sender, e) =>
                    {
                        ManageSharing();
                    };

                    helpBtn = FDKButton.CreateColored(Context, FDKButtonHeight.Medium, "Info/hjælp", new ColorInfo(122, 122, 122).ToColor(), StyleManager.AppColor.White.Color);
                    // The help button copies the loan button's height, so both line up below
                    // mainLayout.
                    helpBtn.LayoutParameters = new RelativeLayout.LayoutParams(btnWidth, loanBtn.ActualHeight);
                    helpBtn.Label.SetTypeface(AppResources.GetFont(MontserratFontWeight.SemiBold), Android.Graphics.TypefaceStyle.Normal);
                    helpBtn.Label.SetTextSize(Android.Util.ComplexUnitType.Sp, StyleManager.AppFont.BodySmall.Size);
                    (helpBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.Below, mainLayout.Id);
                    (helpBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentLeft);
                    (helpBtn.LayoutParameters as RelativeLayout.LayoutParams).LeftMargin = StyleManager.Dimension.TileOuterPadding;

                    AddView(helpBtn);

                    helpBtn.Click += (sender, e) =>
                    {
                        // Only broadcasts "OpenHelpInfo" with a null payload; whatever listens on
                        // that key does the work.
                        MessageBus.Current.SendMessage<object>(null, "OpenHelpInfo");
                    };
                }
                else
                {
                    (infoRowsLayout.LayoutParameters as LinearLayout.LayoutParams).Weight = 100;
                }
            }

            /// <summary>
            /// Increases once for every row, delimiter rows included. Title labels take the id 800
            /// plus this value, so the third row added gets 802.
            /// </summary>
            int counter;

            /// <summary>
            /// A title equal to "__DELIMITER__" produces a separator row instead of text: 2 percent
            /// of the card height tall, holding a 1 px line at 0.85 alpha. Any other title produces
            /// a two-column row.
            /// </summary>
            void AddInfoRow(string title, string value)
            {
                if(title == "__DELIMITER__")
                {
                    LinearLayout row = new LinearLayout(Context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, ParentView.CardHeight.Percent(2)),
                        Orientation = Orientation.Horizontal,
                        WeightSum = 100
                    };

                    row.SetGravity(Android.Views.GravityFlags.CenterHorizontal);

                    RelativeLayout delimiter = new RelativeLayout(Context)
                    {
                        LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, 1.Px())
                    };

                    delimiter.SetBackgroundColor(StyleManager.AppColor.FootballBlack.Color);
                    delimiter.Alpha = 0.85f;

                    row.AddView(delimiter);

                    infoRowsLayout.AddView(row);
                }
                else
                {
                    LinearLayout row = new LinearLayout(Context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent),
                        Orientation = Orientation.Horizontal,
                        WeightSum = 100
                    };

                    infoRowsLayout.AddView(row);

                    int fontSize = 12;

                    // Width 0 with a weight lets the row's weight sum of 100 decide the width.
                    TextView titleLabel = new TextView(Context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(0, LP.WrapContent)
                    };

                    // 25 out of 100 gives the title a quarter of the row width; the value's 75
                    // gives it the remaining three quarters.
                    titleLabel.SetLinearWeight(25);

                    titleLabel.Text = title + ":";
                    titleLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

                    titleLabel.SetTypeface(StyleManager.AppFont.Regular(), fontSize);

                    titleLabel.Id = 800 + counter;

                    row.AddView(titleLabel);

                    TextView valueLabel = new TextView(Context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(0, LP.WrapContent)
                    };

                    valueLabel.SetLinearWeight(75);

                    valueLabel.Text = value;

                    valueLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

                    valueLabel.SetTypeface(StyleManager.AppFont.SemiBold(), fontSize);

                    row.AddView(valueLabel);
                }

                counter++;
            }


            /// <summary>
            /// With no borrower, this opens the share dialog, and its callback runs the update
            /// command with the card id and the entered username. With a borrower, it asks for
            /// confirmation before running the delete command. Execute results are subscribed
            /// because a ReactiveUI command runs only when its observable is subscribed.
            /// </summary>
            void ManageSharing()
            {
                if(ParentView.CardModel.ShareCardPerson == null)
                {
                    shareDialog = new HODialog<ACardShareDialog>(Context, TXT.Get("acard_share"), new ACardShareDialog(Context, TXT.Get("acard_share_dialoginfo"), username =>
                    {
                        viewModel.UpdateACardShareCardPerson.Execute(new Tuple<int, string>(ParentView.CardModel.Id, username)).Subscribe();
                    }));

                    // The share dialog stays open after submit; it is closed by the successful
                    // sharing-result message.
                    shareDialog.Show();
                }
                else
                {
                    DialogUtils.ShowConfirmation(Context, TXT.Get("acard_cancel_sharing"), "Er du sikker på at du vil tilbagekalde lånet med det samme?", TXT.Get("acard_cancel_sharing"), TXT.Get("cancel"), dialog =>
                    {
                        viewModel.DeleteACardShareCardPerson.Execute(ParentView.CardModel.Id).Subscribe();

                        CloseShareDialog();
                    },
                    dialog =>
                    {
                        CloseShareDialog();
                    });
                }
            }

            /// <summary>
            /// The null check lets this be called when no share dialog is open, as the confirmation
            /// path does. Clearing the field afterwards drops the reference.
            /// </summary>
            void CloseShareDialog()
            {
                if (shareDialog != null)
                {
                    shareDialog.Dismiss();
                }

                shareDialog = null;
            }

            /// <summary>
            /// Clears every child, including the buttons and their handlers, then rebuilds from the
            /// current CardModel.
            /// </summary>
            void UpdateCard()
            {
                RemoveAllViews();

                Render();
            }
        }


        /// <summary>
        /// Conditions side of the expanded card, built once in the constructor. Its only
        /// card-specific content is the card type's WalletBackText.
        /// </summary>
        class DisplayedCardBackside : SSConstraintLayout
        {
            FDKLabel headlineLabel;
            FDKLabel descriptionLabel;
            FDKButton clubserviceBtn;
            FDKButton rulesBtn;

            AccesCardInfoView _parentView;

            public DisplayedCardBackside(Context context, AccesCardInfoView parentView) : base(context)
            {
                _parentView = parentView;

                InitView();
            }

            public void InitView()
            {
                // The side margins for both labels are 5 percent of the card width.
                var marginPct = _parentView.CardWidth.Percent(5);

                var white = StyleManager.AppColor.White.Color;
                var black = StyleManager.AppColor.FootballBlack.Color;

                var titleFontSize = StyleManager.AppFont.H1.Size;
                var bodyFontSize = StyleManager.AppFont.BodyLarge.Size;

                var headline = "BETINGELSER";
                var subheadline = "Regler for anvendelse af dette adgangskort, finder du ved at klikke dig videre nedenfor.";
                var description = "Adgangskortet er gyldigt i den periode du er aktiv i den funktion, som giver dig ret til kortet.";

                // The headline label collects three attributed segments separated by blank lines.
                // RenderAttributedText must run after all segments are appended.
                headlineLabel = LabelFactory.Create(Context, Android.Views.GravityFlags.Center, true);

                headlineLabel.AddAttributedText(headline, AppResources.GetFont(MontserratFontWeight.Bold), titleFontSize, StyleManager.AppColor.White.Color);
                headlineLabel.AddAttributedNewLine();
                headlineLabel.AddAttributedNewLine();
                headlineLabel.AddAttributedText(_parentView.CardModel.Type.WalletBackText, AppResources.GetFont(MontserratFontWeight.Medium), bodyFontSize, StyleManager.AppColor.White.Color);
                headlineLabel.AddAttributedNewLine();
                headlineLabel.AddAttributedNewLine();
                headlineLabel.AddAttributedText(subheadline, AppResources.GetFont(MontserratFontWeight.SemiBold), bodyFontSize, StyleManager.AppColor.White.Color);
                headlineLabel.RenderAttributedText();

                AddViewWithId(headlineLabel);

                descriptionLabel = LabelFactory.Create(Context, Android.Views.GravityFlags.Center, true);

                descriptionLabel.AddAttributedText(description, AppResources.GetFont(MontserratFontWeight.Medium), bodyFontSize, StyleManager.AppColor.White.Color);
                descriptionLabel.RenderAttributedText();

                AddViewWithId(descriptionLabel);

                var buttonWidth = _parentView.CardWidth.Percent(35);

                var spacing = _parentView.CardWidth.Percent(2);

                // Tapping the button opens a fixed rules page in the browser.
                clubserviceBtn = FDKButton.CreateColored(Context, FDKButtonHeight.Medium, "Info om adgangskort", white, black);
                clubserviceBtn.Click += (s, e) =>
                {
                    BrowserUtils.LaunchBrowser("https://clubservice.example/app/wallet/accesscard/rules/");
                };
                AddViewWithId(clubserviceBtn);

                // The layout stacks vertically: the headline starts 10 percent of the card height
                // from the top, the button sits centred 15 px below it, and the description sits
                // 15 px below the button. A minimum height of zero lets each label grow to fit its
                // text.
                ANLayoutConstraints.Activate(

                    headlineLabel.ConstrainLeft(marginPct),
                    headlineLabel.ConstrainRight(marginPct),
                    headlineLabel.ConstrainTop(_parentView.CardHeight.Percent(10)),
                    headlineLabel.ConstrainHeightGreaterThanOrEqualTo(0),

                    clubserviceBtn.ConstrainCenterX(),
                    clubserviceBtn.ConstrainTopToBottom(headlineLabel, 15.Px()),
                    clubserviceBtn.ConstrainWidth(buttonWidth),
                    clubserviceBtn.ConstrainHeight(clubserviceBtn.ActualHeight),

                    descriptionLabel.ConstrainLeft(marginPct),
                    descriptionLabel.ConstrainRight(marginPct),
                    descriptionLabel.ConstrainTopToBottom(clubserviceBtn, 15.Px()),
                    descriptionLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                );
            }
        }
    }
}
