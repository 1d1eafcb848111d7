/*
 * Builds the Android wallet view for an access card. It has two build paths, both running the base
 * build first and applying DefaultConstraintSet last. Build gives a light rounded card with a
 * front side that lists the card's info rows, a help button and, when allowed, a share button.
 * BuildDisplayed gives a transparent card with a cached background image, an invisible flip button
 * and a back side with condition texts and a rules button. The front side listens on the
 * ReactiveUI message bus: a share update for the same card id replaces the parent's CardModel and
 * rebuilds the front, and a successful sharing result closes the open share prompt. CardModel must
 * be set before either build, because the nested views read it, along with CardWidth, CardHeight
 * and ViewMode, from this parent.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using static TALTENEX.Fodbold.Droid.AppUI.Controls.FootballDialog;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using ImageButton = Android.Widget.ImageButton;
using LayoutDirection = Android.Views.LayoutDirection;
using ScaleType = Android.Widget.ImageView.ScaleType;
using Square.Picasso;
using Android.Runtime;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Drawing;
using WalletLib.BLL;
using View = Android.Views.View;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.AccessCard
{
    /// <summary>
    /// Nested views reach the card data and sizes only through this parent, so a model swapped in
    /// by FrontSideView is what later renders see.
    /// </summary>
    public class AccessCardInfoView : CardInfoViewBase
    {
        // --------------------------
        // VIEWS
        // --------------------------

        private CardFlipView _flipView;

        /// <summary>
        /// Created only by BuildDisplayed, where it is the first child added and so sits beneath
        /// the flip view and back side.
        /// </summary>
        private ImageView _backgroundImage;
        private TextView _conditionText;
        /// <summary>
        /// Created only by Build; it is rebuilt in place when a share update for this card arrives.
        /// </summary>
        private FrontSideView _frontSideView;
        /// <summary>
        /// Created only by BuildDisplayed and constrained to fill the whole card.
        /// </summary>
        private DisplayedCardBackside _displayedCardBackside;

        // --------------------------
        // CONSTRAINTS
        // --------------------------

        private int _centerXGuideDisplayed;

        // --------------------------
        // GETTERS & SETTERS
        // --------------------------

        public ACardDTO CardModel { get; set; }

        /// <summary>
        /// Used for both the flip view's constructed width and its constraint width, so the two
        /// stay equal.
        /// </summary>
        private int _flipViewPercentWidth = 22;

        // --------------------------
        // INIT
        // --------------------------

        public AccessCardInfoView(Context context, ACardDTO cardModel, int cardWidth) : base(context, cardWidth)
        {
            // Must be non-null before Build or BuildDisplayed, since FrontSideView and the back
            // side dereference it and its Type during construction.
            this.CardModel = cardModel;
        }

        // --------------------------
        // BUILD
        // --------------------------

        public override void Build()
        {
            base.Build();

            // The corner radius is derived from the card width, so the corners scale with the
            // card; BuildDisplayed uses the same formula.
            var r = WalletUtils.GetCardCornerRadius(CardWidth);
            var backgroundColor = new ColorInfo(250, 250, 250);
            
            // The second colour is black at alpha 20 of 255, so it is very faint against the
            // near-white fill.
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(backgroundColor.ToColor(), new Color(0, 0, 0, 20), CardWidth.Percent(0.1f), r);

            // The front side is sized to the full card width and height, so it covers the whole
            // card face.
            InitFrontSideView();

            // Applied after the child views are added, because the constraint set refers to their
            // ids.
            DefaultConstraintSet.ApplyTo(this);
            this.ClipToBackground();
        }

        public override void BuildDisplayed()
        {
            base.BuildDisplayed();

            // Transparent fill, so only the background image added next shows through, with a
            // white alpha-40 second colour.
            Background = ShapeFactory.RoundedRect.CreateSSDrawable(AppColor.Transparent.Color, new Color(255, 255, 255, 40), CardWidth.Percent(0.1f), WalletUtils.GetCardCornerRadius(CardWidth));
            
            // Android draws children in the order they are added, so the image is at the bottom,
            // the flip view above it and the back side on top.
            InitBackgroundImage();
            InitFlipView();
            InitConditionText();
            
            // InitFlipView adds its constraints to DefaultConstraintSet, so the set has to be
            // applied after it runs.
            DefaultConstraintSet.ApplyTo(this);
            this.ClipToBackground();
        }

        // --------------------------
        // IMAGE VIEW
        // --------------------------

        private void InitFrontSideView()
        {
            // The false argument is stored as the front side's fullscreen flag.
            _frontSideView = new FrontSideView(Context, this, false)
            {
                LayoutParameters = new RelativeLayout.LayoutParams(CardWidth, CardHeight)
            };
            
            _frontSideView.ClipToBackground();
            AddViewWithId(_frontSideView);
        }

        private void InitBackgroundImage()
        {
            _backgroundImage = new ImageView(Context)
            {
                LayoutParameters = new ViewGroup.LayoutParams(CardWidth, CardHeight)
            };

            // The image URL comes from the card type; CenterCrop fills the card-sized view and
            // crops whatever overflows.
            _backgroundImage.LoadFromUriCached(Context, CardModel.Type.WalletCollapseImgUrl.ToUri(),
                true,
                scaleType: ScaleType.CenterCrop);

            _backgroundImage.ClipToBackground();
            AddViewWithId(_backgroundImage);
        }

        private void InitConditionText()
        {
            // The condition content is the nested DisplayedCardBackside, not a plain text view.
            _displayedCardBackside = new DisplayedCardBackside(Context, this);
            
            AddViewWithId(_displayedCardBackside);
            // Constrained after it is added, because the constraints need the view to already be a
            // child of this layout.
            _displayedCardBackside.ConstrainFilled();
        }

        private void InitFlipView()
        {
            // Alpha 0 hides the button but keeps it in the layout, and Android still delivers
            // clicks to a fully transparent view.
            _flipView = new CardFlipView(Context, AppColor.White.ColorInfo, AppColor.White.Color, CardWidth.Percent(_flipViewPercentWidth), CardHeight)
            {
                Alpha = 0
            };
            
            AddViewWithId(_flipView);

            // The null-conditional call makes a tap harmless when nobody has subscribed to
            // OnFlipButtonTapped.
            _flipView.Click += (s, e) => OnFlipButtonTapped?.Invoke();

            // A vertical guideline at 50 percent of the width; connecting both the left and right
            // edges of the flip view to it centres the view on it.
            _centerXGuideDisplayed = AddXGuideAtPercent(50, "50a");
            
            DefaultConstraintSet.With(x =>
            {
                x.ConstrainWidth(_flipView, CardWidth.Percent(_flipViewPercentWidth));
                x.ConstrainHeight(_flipView, _flipView.ActualHeight);
                x.Connect(_flipView.Id, ConstraintSet.Left, _centerXGuideDisplayed, ConstraintSet.Left);
                x.Connect(_flipView.Id, ConstraintSet.Right, _centerXGuideDisplayed, ConstraintSet.Right);
                // Target id 0 is ConstraintSet.ParentId, so the bottom is pinned to the card's
                // bottom edge with a 20 pixel margin.
                x.Connect(_flipView.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom, 20.Pixels());
            });
        }
        
        // --------------------------
        // VIEWS
        // --------------------------
        private class FrontSideView : ReactiveRelativeLayoutBase
        {
            /// <summary>
            /// Each render reads the card through this reference, so a replaced CardModel is picked
            /// up on rebuild.
            /// </summary>
            private AccessCardInfoView ParentView;
            /// <summary>
            /// Title and value pairs for the info rows, chosen in Render according to whether the
            /// card is shared.
            /// </summary>
            private Tuple<string, string>[] info;
            private LinearLayout infoRowsLayout;

            private bool fullscreen;
            private FDKButton loanBtn;
            private FDKButton helpBtn;
            
            /// <summary>
            /// Supplies the commands that set and remove the person a card is shared with.
            /// </summary>
            private ACardViewModel viewModel;
            /// <summary>
            /// Held so the submit action can read the entered username and so a successful result
            /// can close the prompt later.
            /// </summary>
            private FootballDialogTextPromtContentView _shareDialogContent;
            
            public FrontSideView(Context c, AccessCardInfoView parentView, bool fullscreen) : base(c)
            {
                this.fullscreen = fullscreen;
                this.ParentView = parentView;

                viewModel = new ACardViewModel();

                // Both handlers run on the synchronization context current at construction, so the
                // view must be created on a thread that has one, such as the UI thread.
                ValueObservables.AddMany(MessageBus.Current.Listen<ACardDTO>("ACardShareUpdated").ObserveOn(SynchronizationContext.Current!).Subscribe(cardDto =>
                {
                    // Messages for other cards are ignored; only a matching id replaces the model
                    // and triggers a full rebuild.
                    if (ParentView.CardModel.Id == cardDto.Id)
                    {
                        ParentView.CardModel = cardDto;
                        UpdateCard();
                    }
                }), MessageBus.Current.Listen<DBReturnDTO>("ACard_UpdateSharingResult").ObserveOn(SynchronizationContext.Current!).Subscribe(dbReturn =>
                {
                    // The prompt is closed only when the result parsed and reports success; on
                    // failure it stays open with the entered text.
                    if (dbReturn.Parsed && dbReturn.IsSuccess)
                    {
                        CloseShareDialog();
                    }
                }));

                Render();
            }

            private void Render()
            {
                // Shared cards use a different column set, and the same IsShared check also picks
                // the top padding.
                info = ParentView.CardModel.IsShared() ? ParentView.CardModel.GetSharedCardInfoTextColumns() : ParentView.CardModel.GetCardInfoTextColumns();

                var topMargin = ParentView.CardModel.IsShared() ? 26.Px() : 50.Px();

                // All four conditions must hold: the type allows sharing, the user owns the card,
                // it is not expired and the view is stacked. An expired card, for example, gets no
                // share button, and the help button is then centred.
                var shareVisible = ParentView.CardModel.Type.ShareCard && ParentView.CardModel.IsOwnerOfSharedCard() && !ParentView.CardModel.IsExpired && ParentView.ViewMode == CardViewMode.Stacked;

                // WeightSum 100 with vertical orientation stacks the rows; the fixed Id gives the
                // layout a known id.
                var contentLayout = new LinearLayout(Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent),
                    WeightSum = 100,
                    Orientation = Orientation.Vertical,
                    Id = 12312
                };
                
                contentLayout.SetPadding(StyleManager.Dimension.TileOuterPadding, topMargin, StyleManager.Dimension.TileOuterPadding, StyleManager.Dimension.TileOuterPadding);
                contentLayout.ClipToBackground();

                AddView(contentLayout);

                // Rows are appended to this container by AddInfoRow, so it must exist before the
                // info loop runs.
                infoRowsLayout = new LinearLayout(Context);
                infoRowsLayout.Orientation = Orientation.Vertical;
                infoRowsLayout.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
                contentLayout.AddView(infoRowsLayout);

                info.ForEachIfNotNull(x =>
                {
                    AddInfoRow(x.Item1, x.Item2);
                });

                // Loan details need both a person and the shared state: a delimiter row, then the
                // borrower's name, then the loan time.
                if (ParentView.CardModel.ShareCardPerson != null && ParentView.CardModel.IsShared())
                {
                    AddInfoRow("__DELIMITER__", "");
                    AddInfoRow("Udlånt til", ParentView.CardModel.ShareCardPerson.FullName);

                    // The format is day.month.year followed by a 24-hour hour:minute time.
                    AddInfoRow("Udlånt fra", ParentView.CardModel.ShareCardPersonCreated.ToString("dd.MM.yyyy, kl. HH:mm"));
                }

                // Share and help buttons share this width of 42 percent of the card, so both fit
                // side by side at the bottom.
                var helpBtnWidth = ParentView.CardWidth.Percent(42);
                
                if (shareVisible)
                {
                    // With no borrower yet the button offers sharing; otherwise it offers to
                    // cancel the current loan.
                    if (ParentView.CardModel.ShareCardPerson == null)
                    {
                        loanBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, TXT.Get("acard_share"),
                            new ColorInfo(122, 122, 122).ToColor(),
                            AppColor.White.Color);
                    }
                    else
                    {
                        loanBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium,
                            TXT.Get("acard_cancel_sharing"),
                            new ColorInfo(122, 122, 122).ToColor(),
                            AppColor.White.Color);
                    }


                    // The button is pinned to the bottom right corner with tile padding as its
                    // right and bottom margins.
                    loanBtn.LayoutParameters = new RelativeLayout.LayoutParams(helpBtnWidth, loanBtn.ActualHeight);
                    loanBtn.Label.SetTypeface(AppResources.GetFont(MontserratFontWeight.SemiBold), TypefaceStyle.Normal);
                    loanBtn.Label.SetTextSize(ComplexUnitType.Sp, StyleManager.AppFont.BodySmall.Size);

                    (loanBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentBottom);
                    (loanBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentRight);

                    (loanBtn.LayoutParameters as RelativeLayout.LayoutParams).RightMargin = StyleManager.Dimension.TileOuterPadding;
                    (loanBtn.LayoutParameters as RelativeLayout.LayoutParams).BottomMargin = StyleManager.Dimension.TileOuterPadding;

                    AddView(loanBtn);

                    // ManageSharing checks ShareCardPerson again at click time, so the action
                    // matches the current model.
                    loanBtn.Click += (sender, e) =>
                    {
                        ManageSharing();
                    };
                }

                helpBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, "Info/hjælp", new ColorInfo(122, 122, 122).ToColor(), AppColor.White.Color);
                helpBtn.LayoutParameters = new RelativeLayout.LayoutParams(helpBtnWidth, helpBtn.ActualHeight);
                helpBtn.Label.SetTypeface(AppResources.GetFont(MontserratFontWeight.SemiBold), TypefaceStyle.Normal);
                helpBtn.Label.SetTextSize(ComplexUnitType.Sp, StyleManager.AppFont.BodySmall.Size);

                // When a share button takes the right side, the help button moves to the bottom
                // left; otherwise it is centred. Both cases keep it at the bottom.
                if (shareVisible)
                {
                    (helpBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentLeft);
                    ((helpBtn.LayoutParameters as RelativeLayout.LayoutParams)).LeftMargin = StyleManager.Dimension.TileOuterPadding;
                }
                else
                {
                    (helpBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterHorizontal);
                }
                
                (helpBtn.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentBottom);
                (helpBtn.LayoutParameters as RelativeLayout.LayoutParams).BottomMargin = StyleManager.Dimension.TileOuterPadding;


                AddView(helpBtn);

                helpBtn.Click += (sender, e) =>
                {
                    // Sends a null payload under the OpenHelpInfo contract; whatever listens for
                    // it handles the help display.
                    MessageBus.Current.SendMessage<object>(null, "OpenHelpInfo");
                };
            }

            /// <summary>
            /// Counts every added row, delimiters included, to give title views ids of 800 plus the
            /// count. It is not reset by UpdateCard, so ids keep climbing after a rebuild.
            /// </summary>
            private int counter;

            private void AddInfoRow(string title, string value)
            {
                // The marker title produces no text, only a one pixel black line at 85 percent
                // opacity inside a row 2 percent of the card height tall. It still uses up a
                // counter value.
                if (title == "__DELIMITER__")
                {
                    var ll = new LinearLayout(Context);
                    ll.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, ParentView.CardHeight.Percent(2));
                    ll.Orientation = Orientation.Horizontal;
                    ll.WeightSum = 100;
                    ll.SetGravity(GravityFlags.CenterHorizontal);

                    RelativeLayout delimiter = new RelativeLayout(Context);
                    delimiter.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, 1.Px());
                    delimiter.SetBackgroundColor(AppColor.FootballBlack.Color);
                    delimiter.Alpha = 0.85f;

                    ll.AddView(delimiter);

                    infoRowsLayout.AddView(ll);
                    counter++;
                    return;
                }



                LinearLayout linearLayout = new LinearLayout(Context);
                linearLayout.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
                linearLayout.Orientation = Orientation.Horizontal;
                linearLayout.WeightSum = 100;
                // The minimum height of 3 percent of the card height keeps short rows evenly
                // spaced.
                linearLayout.SetMinimumHeight(ParentView.CardHeight.Percent(3));

                infoRowsLayout.AddView(linearLayout);


                TextView titleTxt = new TextView(Context);
                // A zero width plus weights 25 and 75 out of WeightSum 100 gives the title a
                // quarter of the row and the value three quarters.
                titleTxt.LayoutParameters = new LinearLayout.LayoutParams(0, LP.WrapContent);
                titleTxt.SetLinearWeight(25);
                titleTxt.Text = title + ":";
                titleTxt.SetTextColor(AppColor.FootballBlack.Color);
                titleTxt.SetTypeface(StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size);
                // For example, three plain rows give their titles ids 800, 801 and 802, and a
                // delimiter before them would shift these to 801, 802 and 803.
                titleTxt.Id = 800 + counter;
                linearLayout.AddView(titleTxt);

                TextView valueView = new TextView(Context);
                valueView.LayoutParameters = new LinearLayout.LayoutParams(0, LP.WrapContent);
                valueView.SetLinearWeight(75);
                valueView.Text = value;
                valueView.SetTextColor(AppColor.FootballBlack.Color);
                valueView.SetTypeface(StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size);
                linearLayout.AddView(valueView);
                counter++;
            }

            private void ManageSharing()
            {
                // Without a borrower a username prompt opens; submitting runs the share command
                // with the card id and entered text. The prompt stays open until the success
                // message closes it.
                if (ParentView.CardModel.ShareCardPerson == null)
                {
                    _shareDialogContent = FootballDialog.ShowTextPrompt(Context,
                        TXT.Get("acard_share"), TXT.Get("acard_share_dialoginfo"), "Brugernavn",
                        true, false, outputRequirements:null,
                        new ButtonConfiguration().SetText(TXT.Ok).SetStyle(ButtonConfiguration.ColorStyle.Primary).SetSize(SizeCategory.Large).SetButtonRole(ButtonConfiguration.ButtonRole.Submit).SetAction(() =>
                        {
                            // A ReactiveUI command runs only when its Execute observable is
                            // subscribed, which is why Subscribe is called here.
                            viewModel.UpdateACardShareCardPerson.Execute(Tuple.Create(ParentView.CardModel.Id, _shareDialogContent.Text)).Subscribe();
                        }), null);
                    _shareDialogContent.Show();
                }
                else
                {
                    // With a borrower present, a confirmation dialog is shown instead; confirming
                    // runs the delete command for this card id.
                    DialogUtils.ShowConfirmation(Context, TXT.Get("acard_cancel_sharing"), "Er du sikker på at du vil tilbagekalde lånet med det samme?", TXT.Get("acard_cancel_sharing"), TXT.Get("cancel"), dialog =>
                    {
                        viewModel.DeleteACardShareCardPerson.Execute(ParentView.CardModel.Id).Subscribe();
                        // In this branch no prompt is normally held, so this does nothing unless
                        // an earlier share prompt reference remains.
                        CloseShareDialog();
                    }, dialog =>
                    {
                        CloseShareDialog();
                    });
                }
            }

            private void CloseShareDialog()
            {
                // The null guard and the reset below make repeated calls harmless, for example a
                // success message arriving after a cancel.
                if (_shareDialogContent == null) return;
                _shareDialogContent.CloseDialogRequest?.Invoke();
                _shareDialogContent = null;
            }

            private void UpdateCard()
            {
                // Every child is removed, buttons included, so Render can recreate them with fresh
                // click handlers from the replaced model.
                this.RemoveAllViews();
                Render();
            }
        }

        /// <summary>
        /// The back side stacks a headline label (title, the card type's back text and the
        /// agreement note), a rules button and a description label from top to bottom.
        /// </summary>
        private class DisplayedCardBackside : SSConstraintLayout
        {
            private FDKLabel headlineLabel;
            private FDKLabel descriptionLabel;
            private FDKButton clubserviceBtn;
            private FDKButton rulesBtn;

            private AccessCardInfoView _parentView;
            
            public DisplayedCardBackside(Context context, AccessCardInfoView parentView) : base(context)
            {
                _parentView = parentView;
                // InitView adds new child views on every call, so it runs once here during
                // construction.
                InitView();
            }

            public void InitView()
            {
                // The same margin of 5 percent of the card width is applied on the left and right
                // of both labels.
                var sideMargins = _parentView.CardWidth.Percent(5);

                // The button is white with black text, while all label text is drawn in white.
                var backgroundColor = AppColor.White.Color;
                var btnTextColor = AppColor.FootballBlack.Color;

                var headlineFontSize = StyleManager.AppFont.H1.Size;
                var descriptionFontSize = StyleManager.AppFont.BodyLarge.Size;

                var headline = "BETINGELSER";
                var agreementTxt = "Regler for anvendelse af dette adgangskort, finder du ved at klikke dig videre nedenfor.";
                var description = "Adgangskortet er gyldigt i den periode du er aktiv i den funktion, som giver dig ret til kortet.";

                // The attributed text is built piece by piece, with pairs of new lines forming
                // blank lines, and is drawn only after RenderAttributedText.
                headlineLabel = LabelFactory.Create(Context, GravityFlags.Center, true);
                headlineLabel.AddAttributedText(headline, AppResources.GetFont(MontserratFontWeight.Bold), headlineFontSize, AppColor.White.Color);
                headlineLabel.AddAttributedNewLine();
                headlineLabel.AddAttributedNewLine();
                // The middle paragraph comes from the card type, so it differs between card types.
                headlineLabel.AddAttributedText(_parentView.CardModel.Type.WalletBackText, AppResources.GetFont(MontserratFontWeight.Medium), descriptionFontSize, AppColor.White.Color);
                headlineLabel.AddAttributedNewLine();
                headlineLabel.AddAttributedNewLine();

                headlineLabel.AddAttributedText(agreementTxt, AppResources.GetFont(MontserratFontWeight.SemiBold), descriptionFontSize, AppColor.White.Color);

                headlineLabel.RenderAttributedText();

                AddViewWithId(headlineLabel);

                descriptionLabel = LabelFactory.Create(Context, GravityFlags.Center, true);
                descriptionLabel.AddAttributedText(description, AppResources.GetFont(MontserratFontWeight.Medium), descriptionFontSize, AppColor.White.Color);
                descriptionLabel.RenderAttributedText();

                AddViewWithId(descriptionLabel);

                // The rules button is 35 percent of the card width and is centred horizontally.
                var infoBtnWidth = (_parentView.CardWidth.Percent(35));


                clubserviceBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, "Info om adgangskort", backgroundColor, btnTextColor);
                clubserviceBtn.Label.SetTextSize(StyleManager.AppFont.Body.Size);
                clubserviceBtn.Click += (s, e) =>
                {
                    // Opens a fixed rules page in the system browser.
                    BrowserUtils.LaunchBrowser("https://clubservice.example/wallet/accesscard/rules/");
                };
                AddViewWithId(clubserviceBtn);

                // A vertical chain: the headline starts at 8 percent of the card height, and the
                // button and then the description each follow with a BadgePillHeightNormal gap. A
                // height of at least 0 lets the labels grow with their text.
                ANLayoutConstraints.Activate(
                    headlineLabel.ConstrainLeft(sideMargins),
                    headlineLabel.ConstrainRight(sideMargins),
                    headlineLabel.ConstrainTop(_parentView.CardHeight.Percent(8)),
                    headlineLabel.ConstrainHeightGreaterThanOrEqualTo(0),

                    clubserviceBtn.ConstrainCenterX(),
                    clubserviceBtn.ConstrainTopToBottom(headlineLabel, StyleManager.Dimension.BadgePillHeightNormal),
                    clubserviceBtn.ConstrainWidth(infoBtnWidth),
                    clubserviceBtn.ConstrainHeight(clubserviceBtn.ActualHeight),

                    descriptionLabel.ConstrainLeft(sideMargins),
                    descriptionLabel.ConstrainRight(sideMargins),
                    descriptionLabel.ConstrainTopToBottom(clubserviceBtn, StyleManager.Dimension.BadgePillHeightNormal),
                    descriptionLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                );
            }
        }
    }
}
