/*
 * Shows a wallet of cards on an Android page and drives it through ReactiveUI subscriptions.
 * ViewDidLoad sets the parent view model, wires the subscriptions and starts header setup. When
 * the header items arrive, OnPageHeaderItemsWasSet builds a child card container and asks
 * CardWalletViewModel to load cards. Each CardModels change either pushes the list into the
 * container or shows the info view with a sponsor banner. MessageBus messages open coach license
 * dialogs, start sharing, open help or toggle the navigation bar. Sharing renders a license's
 * front and back off-screen, saves them as one PNG and hands it to a chooser through a
 * FileProvider URI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Sponsor;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Utilities;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    /// <summary>
    /// Implements IViewFor so ReactiveUI can read and set the parent view model. The card list
    /// itself lives in the separate CardWalletViewModel.
    /// </summary>
    public class CardWalletFragment : FragmentBase, IViewFor<CardWalletParentViewModel>
    {
        /// <summary>
        /// Created lazily on the first ShowWalletInfo call. After that, each call only fades it in.
        /// </summary>
        private LinearLayout? _noContentView;
        /// <summary>
        /// Built once by SetupSponsorBannerViewIfNeeded. A non-null value there means the banner
        /// already exists, so that path only re-shows it.
        /// </summary>
        private BannerView<LinearLayout.LayoutParams>? _bannerView;
        /// <summary>
        /// Screen width minus 30.Px(). It sets the banner container's size.
        /// </summary>
        private int _bannerWidth;
        /// <summary>
        /// Rounded holder for the banner. It stays Invisible until the banner raises Loaded.
        /// </summary>
        private LinearLayout? _bannerContainer;

        /// <summary>
        /// Created in the constructor, so it is non-null when SetupRXValueObservables subscribes to
        /// it.
        /// </summary>
        public CardWalletViewModel CardViewModel { get; set; }
        /// <summary>
        /// Stored in BaseViewModel and cast on read, so the getter throws if BaseViewModel holds
        /// any other type.
        /// </summary>
        public new CardWalletParentViewModel ViewModel
        {
            get { return (CardWalletParentViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        /// <summary>
        /// The setter casts, so assigning an object of another type throws InvalidCastException.
        /// </summary>
        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (CardWalletParentViewModel)value;
        }

        /// <summary>
        /// Set only by InitCardContainer. FillView and UpdateCardViewmodels dereference it, so they
        /// depend on InitCardContainer having run first.
        /// </summary>
        public CardContainerFragment? CardContainer { get; private set; }


        /// <summary>
        /// Every subscription is added to the base class's valueObservables list. ObserveOn
        /// captures SynchronizationContext.Current at the moment this runs, so later view work is
        /// marshalled back to that context.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // SkipWhile drops only the leading nulls. Once a non-null list has arrived, later
            // values are not filtered here and the handler's own check decides.
            valueObservables.Add(CardViewModel
                .WhenAnyValue(vm => vm.CardModels)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    // A non-empty list goes into the card container. Otherwise the info view is
                    // shown through the overload that passes -1.
                    if (x.NotNullAndAny())
                    {
                        FillView();

                        return;
                    }

                    ShowWalletInfo();
                }));


            // UpdateCardsDto only acts as a trigger. The handler re-reads CardModels and ignores
            // the emitted value.
            valueObservables.Add(CardViewModel
                .WhenAnyValue(vm => vm.UpdateCardsDto)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    UpdateCardViewmodels();
                }));

            // Where drops every null, not just the leading ones. Strings without visible
            // characters pass this filter but raise no alert.
            valueObservables.Add(CardViewModel
                .WhenAnyValue(vm => vm.NetworkMessage)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    if (x.HasVisibleCharacters())
                    {
                        DialogUtils.ShowAlert(Context, x, TXT.Get("info"));
                    }
                }));


            // Listens by message type with no contract name. Item1 holds the refreshment list and
            // Item2 the license. There is no ObserveOn, so the dialog is built on whatever thread
            // sent the message.
            valueObservables.Add(
                MessageBus.Current.Listen<Tuple<List<CoachLicenseRefreshmentDTO>, CoachLicenseDTO>>()
                .Subscribe(x =>
                {
                    ShowOpretholdelse(x.Item1, x.Item2);
                }));

            // The result's content is not inspected. After 300 ms the wallet cards are reloaded,
            // and the Subscribe call is what makes the command run.
            valueObservables.Add(MessageBus.Current
                .Listen<DBReturnDTO>("ACard_UpdateSharingResult")
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(dbReturn =>
                {
                    new DelayedCall(300, () => CardViewModel.UpdateWalletCards.Execute().Subscribe()).Execute();
                }));

            // Any OpenHelpInfo message, whatever its payload, opens the fixed help page through an
            // ACTION_VIEW intent.
            valueObservables.Add(MessageBus.Current
                .Listen<dynamic>("OpenHelpInfo")
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(dbReturn =>
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse("https://support.example/adgangskort/");
                    Intent intent = new Intent(Intent.ActionView, uri);
                    StartActivity(intent);
                }));

            // There is no ObserveOn, so BeginShare, which creates views, runs on the thread that
            // sent the message.
            valueObservables.Add(MessageBus.Current
            .Listen<CoachLicenseDTO>("ShareLicense")
            .Subscribe(x =>
            {
                BeginShare(x);
            }));

            valueObservables.Add(MessageBus.Current
            .Listen<bool>("HideNavigationBar")
            .Subscribe(x =>
            {
                if (x)
                {
                    NavigationBar.Hide();
                }
                else
                {
                    NavigationBar.Show();
                }
            }));
        }
        /// <summary>
        /// Sets page appearance before the view exists. The UIFeatures list asks the base page for
        /// a context menu and a media picker.
        /// </summary>
        public CardWalletFragment() : base()
        {
            Mode = PageMode.Normal;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("WalletPage");
            UIFeatures = [UIFeature.ContextMenu, UIFeature.MediaPicker];

            CardViewModel = new CardWalletViewModel();
        }

        /// <summary>
        /// Card setup waits for this hook because InitCardContainer fills the header from
        /// ViewModel.PageHeaderItems.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            InitView();
        }

        private void InitView()
        {
            // The container must exist before loading starts, because the CardModels subscription
            // writes into CardContainer.ViewModel.
            InitCardContainer();

            CardViewModel.GetWalletCards.Execute().Subscribe();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // The parent view model is assigned before SetupRX and before InitPageHeadersIfNeeded,
            // which both rely on it.
            ViewModel = new CardWalletParentViewModel(false);

            SetDefaultNavigationBarButtons();

            SetupRX();

            ViewModel.InitPageHeadersIfNeeded();
        }
        private void InitCardContainer()
        {
            FillHeaderItems(ViewModel.PageHeaderItems, true);

            PageHeaderElementsContainer.SetLayoutMargins(0.Px(), 36.Px(), 0.Px(), 0);

            // Interaction goes through CardDelegate. BeginShare also reads the open card size from
            // CardDelegate statically.
            CardContainer = new CardContainerFragment();
            CardContainer.Delegate = new CardDelegate();

            // Opening a stack fades out the info view, banner, background image and header over
            // 200 ms. The navigation bar is then raised so it stays above the opened cards.
            CardContainer.OnCardStackOpened = () =>
            {
                HideNoContent();

                GetPageTopBackgroundImage().FadeAlphaTo(0, 200);
                GetPageHeaderView()?.FadeAlphaTo(0, 200);
                NavigationBar.BringToFront();

            };

            // Closing restores the info view and banner through ShowWalletInfo() and fades the
            // background and header back in.
            CardContainer.OnCardStackClosed = () =>
            {
                ShowWalletInfo();

                GetPageTopBackgroundImage().FadeAlphaTo(1, 200);
                GetPageHeaderView()?.FadeAlphaTo(1, 200);

            };

            // Showing a single card lets the window draw under the status bar. Dismissing it
            // undoes this.
            CardContainer.OnWillDisplayCard = () =>
            {
                HideSystemUI();
            };

            CardContainer.OnWillDismissCard = () =>
            {
                ShowSystemUI();
            };

            // The container is added into the pageBody view, with its ID as the fragment tag.
            var transaction = ChildFragmentManager.BeginTransaction();
            transaction.Add(Resource.Id.pageBody, CardContainer, CardContainer.ID);
            transaction.Commit();
        }

        private void FillView()
        {
            // Passes the same list reference the card view model holds.
            CardContainer.ViewModel.CardModels = CardViewModel.CardModels;

            ShowWalletInfo(CardViewModel.CardModels.Count);

        }
        private void ShowWalletInfo()
        {
            ShowWalletInfo(-1);
        }
        /// <summary>
        /// Makes sure the banner exists and creates the info view once at alpha 0, then fades it to
        /// 1 over 350 ms. The banner is faded in only when it is not Gone, so a banner hidden after
        /// a load failure stays hidden.
        /// </summary>
        private void ShowWalletInfo(int numberOfCards)
        {
            SetupSponsorBannerViewIfNeeded();

            if (_noContentView == null)
            {
                _noContentView = new LinearLayout(Context)
                {
                    Orientation = Orientation.Vertical,
                    Alpha = 0
                };

                // Index 0 places the view beneath SafeView's other children.
                SafeView.AddView(_noContentView, 0);

                _noContentView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(0, 80.Px(), 0, 0));

            }

            _noContentView.FadeAlphaTo(1, 350);

            if (_bannerView != null && _bannerView.Visibility != ViewStates.Gone)
            {
                _bannerView.FadeAlphaTo(1);
            }
        }

        /// <summary>
        /// Used when a card stack opens. It fades the info view, banner and header to 0 over 200 ms
        /// without changing their visibility.
        /// </summary>
        private void HideNoContent()
        {
            _noContentView?.FadeAlphaTo(0, 200);
            _bannerView?.FadeAlphaTo(0, 200);
            GetPageHeaderView().FadeAlphaTo(0, 200);
        }

        private void SetupSponsorBannerViewIfNeeded()
        {
            // Sizes the container rather than the banner, because the banner fills its container
            // with MatchParent.
            void AlignBanner(int width, int height)
            {
                _bannerContainer.SetLinearLayoutParameters(width, height);
            }
            if (_bannerView != null)
            {
                GetPageHeaderView().Visible();
                GetPageHeaderView().FadeAlphaTo(1, 200);

                _bannerView.Visible();
                _bannerView.FadeAlphaTo(1, 200);

                return;
            }

            // The container starts Invisible. HandleBannerViewLoaded reveals it once content has
            // loaded.
            _bannerContainer = new LinearLayout(Context);
            _bannerContainer.SetRoundedBackground(StyleManager.AppColor.Transparent.Color, 10.Px());
            _bannerContainer.Visibility = ViewStates.Invisible;

            PageHeaderElementsContainer.AddSpacerView(5.Px());

            PageHeaderElementsContainer.AddView(_bannerContainer);

            // The height is width × 0.15625. For example, a width of 1024 gives a height of 160.
            _bannerWidth = Screen.Width - 30.Px();

            _bannerView = BannerView<LinearLayout.LayoutParams>.Create(Context, new SponsorInfo(SponsorBannerType.WalletMainSponsor));
            _bannerView.SetLinearLayoutParameters(LP.MatchParent, LP.MatchParent);
            _bannerView.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, 5.Px());

            _bannerView.LoadWithPicassoTarget = true;

            _bannerContainer.Add(_bannerView);

            // A page-unique Id from NextControlId.
            _bannerView.Id = NextControlId();
            AlignBanner(_bannerWidth, (_bannerWidth * 0.15625f).RoundedInt());

            // A failed load hides the banner with Gone. ShowWalletInfo's visibility check then
            // keeps it hidden.
            _bannerView.LoadFailure += (s, o) =>
            {
                RemoveSponsorBanner();
            };
            // The handler unsubscribes itself, so the container is revealed only on the first
            // load.
            _bannerView.Loaded += HandleBannerViewLoaded;

            // Clips the banner to its background outline so content follows the rounded 5.Px()
            // corners.
            _bannerView.OutlineProvider = ViewOutlineProvider.Background;
            _bannerView.ClipToOutline = true;
            _bannerView.SetClipChildren(true);

            // Starts transparent and Gone. ShowBannerView then makes it visible after a 750 ms
            // delay.
            _bannerView.Alpha = 0;
            _bannerView.Gone();

            ShowBannerView(true);
        }

        private void HandleBannerViewLoaded(object sender, EventArgs e)
        {
            _bannerView.Loaded -= HandleBannerViewLoaded;

            _bannerContainer.Show();
        }

        /// <summary>
        /// The method is async void, so callers such as SetupSponsorBannerViewIfNeeded return
        /// before the delay ends and the fade-in runs.
        /// </summary>
        private async void ShowBannerView(bool delayed = false)
        {
            if (delayed)
            {
                await Task.Delay(750);
            }

            GetPageHeaderView().Visible();
            GetPageHeaderView().FadeAlphaTo(1);

            _bannerView.Visible();
            _bannerView.FadeAlphaTo(1);
        }

        /// <summary>
        /// Only sets Gone and keeps the instance, so a later ShowWalletInfo does not rebuild the
        /// banner.
        /// </summary>
        protected void RemoveSponsorBanner()
        {
            if (_bannerView == null)
                return;

            _bannerView.Gone();
        }

        /// <summary>
        /// Drops the translucent status bar and sets LayoutNoLimits so the card can draw behind the
        /// system bars. ShowSystemUI reverses both flags.
        /// </summary>
        private void HideSystemUI()
        {
            Activity.Window!.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Activity.Window!.SetStatusBarColor(StyleManager.AppColor.Transparent.Color);
            Activity.Window!.AddFlags(WindowManagerFlags.LayoutNoLimits);
        }

        protected void ShowSystemUI()
        {
            Activity.Window!.AddFlags(WindowManagerFlags.TranslucentStatus);
            Activity.Window!.ClearFlags(WindowManagerFlags.LayoutNoLimits);
            Activity.Window!.SetStatusBarColor(StyleManager.AppColor.Transparent.Color);

        }
        /// <summary>
        /// Same hand-off as FillView, but it leaves the info view untouched.
        /// </summary>
        private void UpdateCardViewmodels()
        {
            CardContainer.ViewModel.CardModels = CardViewModel.CardModels;
        }

        /// <summary>
        /// Wraps the single license in a one-item list for CoachLicenseViewModel. The bottom spacer
        /// height is set after Show.
        /// </summary>
        private void ShowOpretholdelse(List<CoachLicenseRefreshmentDTO> Refreshments, CoachLicenseDTO? licenceDTO)
        {
            var viewModel = new CoachLicenseViewModel
            {
                CoachLicenses = [licenceDTO]
            };
            var view = new CoachLicenseCardRefreshmentContentView(Context, viewModel);
            var dialog = new FootballDialog<CoachLicenseCardRefreshmentContentView>("Opretholdelse", view, SSDialogWidth.Wide);
            dialog.Show();
            dialog.SetBottomSpacerHeight(0);
        }

        /// <summary>
        /// The spinner stays up until the permission callbacks dismiss it. Each view's height is
        /// the screen width scaled by the open card's ratio. For example, a 300×190 card on a 1080
        /// px screen gives 684 px per view and a 1368 px container for the two stacked views. Alpha
        /// 0 keeps the container laid out but unseen.
        /// </summary>
        private void BeginShare(CoachLicenseDTO coachLicenseDTO)
        {
            bool _frontReady = false;
            bool _backReady = false;
            DialogUtils.Hud.ShowSpinner(Context);
            var cardSize = CardDelegate.GetOpenCardSize();
            int containerWidth = Screen.Width;
            var containerHeight = containerWidth * ((float)cardSize.Height / cardSize.Width);
            RelativeLayout shareCardContainer = new RelativeLayout(Context);
            shareCardContainer.SetRelativeLayoutParameters(LP.WrapContent, containerHeight.CeilingedInt() * 2);
            shareCardContainer.Alpha = 0;

            SafeView.AddView(shareCardContainer);
            CoachLicenseCardView cardLicenceView = new CoachLicenseCardView(Context, coachLicenseDTO, containerWidth);
            cardLicenceView.Id = NextControlId();
            cardLicenceView.LayoutParameters = new RelativeLayout.LayoutParams(containerWidth, containerHeight.CeilingedInt());
            cardLicenceView.BuildToShare();
            shareCardContainer.AddView(cardLicenceView);

            // Each view reports OnRendered separately. The two flags make ShareBitmapsIfReady
            // continue only after both views have rendered, whichever finishes first.
            cardLicenceView.OnRendered = () =>
            {
                _frontReady = true;
                ShareBitmapsIfReady();
            };

            CoachLicenseCardInfoView cardLicenceInfoView = new CoachLicenseCardInfoView(Context, coachLicenseDTO, containerWidth);
            cardLicenceInfoView.Id = NextControlId();
            // The info view is positioned Below the card view by Id, which is why both views get
            // ids from NextControlId.
            cardLicenceInfoView.SetRelativeLayoutParameters(containerWidth, containerHeight.CeilingedInt(), new LayoutRuleInfo(LayoutRules.Below, cardLicenceView.Id));
            cardLicenceInfoView.BuildForShare();
            shareCardContainer.AddView(cardLicenceInfoView);

            cardLicenceInfoView.OnRendered = () =>
            {
                _backReady = true;
                ShareBitmapsIfReady();
            };

            void ShareBitmapsIfReady()
            {
                if (!_frontReady || !_backReady)
                    return;

                // Captures the whole container, front above back, as one bitmap. A null result
                // returns without sharing.
                var shareBitmap = shareCardContainer.GetBitmap();

                if (shareBitmap == null)
                    return;

                // On SDK levels above 32 it requests READ_MEDIA_IMAGES, and otherwise
                // WRITE_EXTERNAL_STORAGE. The first callback runs when permission is granted and
                // the second when it is refused.
                PermissionHelper.Instance.Request((Android.App.Activity)Activity!, VersionUtils.AndroidSdk.Level > 32 ? "android.permission.READ_MEDIA_IMAGES" : "android.permission.WRITE_EXTERNAL_STORAGE", "", PermissionHelper.RequestCodes.ExternalStorage,
                () =>
                {
                    //Share Now
                    var shareIntent = new Intent(Intent.ActionSend);
                    shareIntent.SetType("image/png");

                    // The name is fixed and FileMode.Create truncates, so each share overwrites
                    // the previous image in the app's external files directory.
                    var fileName = $"CoachLicenseShareImage-ds.png";
                    var filePath = Path.Combine(Context.GetExternalFilesDir(null).AbsolutePath, fileName);

                    using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
                    {
                        // PNG is lossless, so the quality value 100 has no effect on the output.
                        shareBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
                    }

                    shareBitmap.Dispose();

                    // The off-screen container is removed only after the bitmap has been written.
                    SafeView.RemoveView(shareCardContainer);
                    shareCardContainer.Dispose();
                    shareCardContainer = null;

                    DialogUtils.Hud.Dismiss(Context);

                    var imageFile = new Java.IO.File(filePath);
                    // The authority is the package name plus ".provider". FileProvider needs it to
                    // match a declared provider whose paths cover the external files directory.
                    var imageUri = FileProvider.GetUriForFile(Context, $"{Context.ApplicationContext.PackageName}.provider", imageFile);

                    shareIntent.PutExtra(Intent.ExtraStream, imageUri);

                    StartActivity(Intent.CreateChooser(shareIntent, "Del license"));
                },
                () =>
                {
                    // The refusal callback shows a Danish explanation and dismisses the spinner.
                    DialogUtils.ShowAlert(Context, "Forespørgsel om tilladelse til at bruge eksternt lager blev afvist! Deling af billede kunne derfor ikke fuldføres.", "Info");
                    DialogUtils.Hud.Dismiss(Context);
                });
            }

        }

        /// <summary>
        /// Builds a full-size frame with black text centred in it, rotated by the given angle and
        /// drawn at 15% opacity so it sits faintly over content.
        /// </summary>
        public static FrameLayout GetWatermark(Context context, string text, int textSize, float rotation)
        {
            var watermark = new FrameLayout(context)
            {
                LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent)

            };


            var watermarkText = new TextViewFactory<FrameLayout.LayoutParams>().Create(context,
                                                                            text,
                                                                            0,
                                                                            0,
                                                                            LP.MatchParent,
                                                                            LP.MatchParent,
                                                                            StyleManager.AppColor.Black.Color,
                                                                            textSize,
                                                                            true,
                                                                            GravityFlags.Center, false);
            watermarkText.Rotation = rotation;
            watermarkText.Alpha = .15f;
            watermark.AddView(watermarkText);

            return watermark;
        }

    }
}
