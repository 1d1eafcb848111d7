/*
 * Runs the sign-in screen, shown either as a modal dialog or as a full page, and tells the host
 * why it closed. On the first start it builds the views in code and then wires them to a
 * LoginViewModel. Username and password are bound both ways, and the login button runs the view
 * model's credential command. Progress and result values from the view model drive the button
 * spinner, an error alert or closing the screen. Every path that closes the screen sets
 * DismissState first, so the OnDialogDismiss and OnDialogDestroyed handlers can read it.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform.Social;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using Math = System.Math;
using ScrollView = AlreTor.BLL.CurrentPlatform.Views.ScrollViewExtended;
using TXT = TALTENEX.Fodbold.BLL.TXT;
using WhenAnyMixin = ReactiveUI.WhenAnyMixin;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    public class LoginFragment : FragmentBase, IViewFor<LoginViewModel>
    {
        /// <summary>
        /// Reasons the screen closed. None means no button or login result chose a reason, and only
        /// in that case does OnDestroy raise OnDialogDestroyed.
        /// </summary>
        public enum DismissStates
        {
            None = 0,
            CreateAccount = 1,
            LoggedIn = 2,
            ForgotCredentials = 3,
            ResetPassword = 4,
            IncompleteUser = 5
        }

        /// <summary>
        /// Set to true only when a login result closes the screen as logged in.
        /// </summary>
        bool _didLogIn;

        RelativeLayout _contentView;

        SlimPageHeaderView _headerView;

        ImageView _backgroundImage;
        FDKLabel _titleLabel;

        FDKTextField _usernameField;
        FDKTextField _passwordField;
        FDKButton _toggleShowPasswordButton;

        FDKButton _loginButton;
        FDKButton _createNewButton;

        FDKButton _forgotPwButton;

        FDKButton _ssoAppleButton;
        FDKButton _ssoFacebookButton;

        private FDKButton _biometricButton;

        ScrollView _scrollView;

        FrameLayout _alternateOptionsTopSpacer;
        UIVerticalSeparatorView _alternateOptionsSeparator;

        public LoginViewModel ViewModel { get; set; }
        /// <summary>
        /// Non-generic access for ReactiveUI. The setter casts, so assigning an object that is not
        /// a LoginViewModel throws InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (LoginViewModel)value; }

        public DismissStates DismissState { get; set; }

        /// <summary>
        /// Horizontal margin for every form row: 20 converted to pixels, recomputed on each read.
        /// </summary>
        int SideMargin => 20.Px();

        public event EventHandler<EventArgs> OnDialogDismiss;
        public event EventHandler<EventArgs> OnDialogDestroyed;

        public LoginFragment()
        {
            // The mode is fixed here, before any view exists, and the same mode is handed to the
            // view model with the UI features.
            Mode = IsPresented ? PageMode.Modal : PageMode.PageView;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;

            ViewModel = new LoginViewModel { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        /// <summary>
        /// These bindings reach into the text fields and the login button, so they only work after
        /// InitView has created those views. The button's Enabled state follows the command's
        /// CanExecute, so the button stays disabled while the command cannot run.
        /// </summary>
        protected override void SetupRXBindings()
        {
            this.Bind(ViewModel, vm => vm.Username, v => v._usernameField.TextField.Text);
            this.Bind(ViewModel, vm => vm.Password, v => v._passwordField.TextField.Text);
            this.WhenAnyObservable(x => x.ViewModel.LogInByCredentials.CanExecute).BindTo(this, x => x._loginButton.Enabled);

            this.BindCommand(ViewModel, vm => vm.LogInByCredentials, v => v._loginButton, nameof(_loginButton.Click));
        }

        protected override void SetupRXValueObservables()
        {
            // SkipWhile drops the leading false values, so the spinner is untouched until the
            // first true. After that, later false values pass through and stop the spinner.
            // ObserveOn captures the context current at subscription time, so the view updates run
            // on the thread that set up the subscriptions.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.LogInProgressing).SkipWhile(x => x == false).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                HandleLogInProgressing(x);
            }));

            // Take(1) copies only the initial username into the field, for example a prefilled
            // value. Later changes flow through the two-way binding instead.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Username).Take(1).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                _usernameField.Text = x;
            }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Password).Take(1).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                _passwordField.Text = x;
            }));

            // LogInSuccess is nullable. Null means no attempt has finished, so only completed
            // attempts reach HandleLogInResult.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.LogInSuccess).Where(x => x.HasValue).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                HandleLogInResult(x.Value);
            }));
        }

        public override void OnDestroy()
        {
            // The event fires only when nothing set a dismiss reason.
            if (DismissState == DismissStates.None) OnDialogDestroyed?.Invoke(this, EventArgs.Empty);

            base.OnDestroy();
        }

        public static LoginFragment NewInstance()
        {
            var fragment = new LoginFragment();
            // Attaches an empty argument bundle, so Arguments is never null for this fragment.
            var args = new Bundle();
            fragment.Arguments = args;
            return fragment;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return base.OnCreateDialog(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // AdjustPan makes the soft keyboard pan the window instead of resizing it, which keeps
            // the stacked form layout intact.
            Dialog.Window.SetSoftInputMode(SoftInput.AdjustPan);

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
            // Views and Rx subscriptions are created only when startCount is 1. Later starts reuse
            // them instead of adding duplicate views or subscriptions.
            if (startCount == 1)
            {
                // Setup UI
                InitView();

                // Setup RX
                SetupRX();
            }
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);

            // The view model is cleaned up before OnDialogDismiss runs, and the handlers can read
            // DismissState to decide what comes next.
            ViewModel.CleanUp();

            OnDialogDismiss?.Invoke(this, EventArgs.Empty);
        }

        void InitView()
        {
            // Content
            _contentView = new RelativeLayout(Context);
            // Order matters here. The background is added first so it draws behind later children.
            // InitForm anchors the scroll view below the header that InitTitle creates.
            // InitAlternateOptions appends rows to the scroll view that InitForm creates.
            SafeView.Add(_contentView);
            _contentView.FillLayout(new Margins(0, 10.Px(), 0, 0), false);
            InitBackground();
            InitTitle();
            InitForm();
            SafeView.SetHeight(LP.MatchParent);

            InitAlternateOptions();
        }

        void InitBackground()
        {
            var backView = new RelativeLayout(Context);
            _contentView.Add(backView);
            backView.FillLayout();
            backView.SetClipToPadding(false);

            // The image is 160% of the screen width with a margin of -30% on each side, so it
            // stays centred. For a 1000 px wide screen: 1600 px square, margins of -300 px on left
            // and right, and a bottom margin of ceil(-450) = -450 px, which pushes it below the
            // bottom edge it is aligned to.
            var imageSize = Screen.Width.Percent(160);
            var imageOverhang = -Screen.Width.Percent(30);
            _backgroundImage = new ImageView(Context);
            _backgroundImage.Id = NextControlId();
            _backgroundImage.SetImageResource(Resource.Drawable.fogis);
            _backgroundImage.SetScaleType(ImageView.ScaleType.FitXy);
            backView.Add(_backgroundImage);
            _backgroundImage.SetRelativeLayoutParameters(imageSize, imageSize, new Margins(imageOverhang, 00, imageOverhang, (imageOverhang * 1.5).Ceilinged().ToInt()), new LayoutRuleInfo(LayoutRules.AlignParentBottom));

            // Imitate horizontal gradient blended into image + vertical gradient behind image
            var horizontal = new FrameLayout(Context);
            horizontal.Id = NextControlId();
            // A 250 px strip aligned with the image's top edge fades from the page background
            // colour to transparent, blending the image's upper edge into the page.
            horizontal.Background = AlreTor.BLL.CurrentPlatform.Factories.ShapeFactory.RoundedRect.CreateSSGradientDrawable(new Android.Graphics.Color[] { StyleManager.AppColor.BackgroundRed.Color, StyleManager.AppColor.Transparent.Color }, StyleManager.AppColor.Transparent.Color, 0, 0f);
            backView.Add(horizontal);            
            horizontal.SetRelativeLayoutParameters(LP.MatchParent, 250.Px(), new LayoutRuleInfo(LayoutRules.AlignTop, _backgroundImage));
        }

        void InitTitle()
        {
            _headerView = PageHeaderFactory.AddSlim(_contentView, new SlimPageHeaderConfiguration
            {
                Title = TXT.Get("do_login"),
                TitleTextColor = StyleManager.AppColor.White.ColorInfo
            }, NextControlId());
            _contentView.SetLayoutTopMargin(20.Px());

            var createNewButtonOverhang = 20.Px();
            _createNewButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Small, TXT.Get("create_taltenex_profile"), StyleManager.AppColor.Transparent.Color, StyleManager.AppColor.White.Color, StyleManager.AppColor.Transparent.Color, 0, ContextCompat.GetDrawable(Context, Resource.Mipmap.addPerson), StyleManager.AppColor.White.Color, Alignment.Right, createNewButtonOverhang);
            _createNewButton.Label.SetFont(MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
            _contentView.Add(_createNewButton);
            // Pinned to the top-right corner of the content view at a fixed 160 px width, using
            // the button's own computed height.
            _createNewButton.SetRelativeLayoutParameters(160.Px(), _createNewButton.ActualHeight, new Margins(0, 10.Px(), 5.Px(), 0), new LayoutRuleInfo(LayoutRules.AlignParentTop), new LayoutRuleInfo(LayoutRules.AlignParentRight));

            _createNewButton.Click += (s, e) =>
            {
                // The reason is set before Dismiss, so OnDismiss handlers and OnDestroy both see
                // CreateAccount.
                DismissState = DismissStates.CreateAccount;
                Dismiss();
            };
        }

        void InitForm()
        {
            _scrollView = new ScrollView(Context);
            _contentView.Add(_scrollView);
            // The scroll view fills the space below the header view, and every later form row is
            // stacked inside it.
            _scrollView.FillLayout(_headerView);
            
            var topText = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size, true);
            _scrollView.AddStackedSubview(topText);
            topText.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(SideMargin, 0, SideMargin, 0));
            // The intro text has two runs on separate lines with different weights and sizes, and
            // is rendered once both runs are added.
            topText.AddAttributedText(ViewModel.TALTENEXLoginInfoTextL1, AppResources.GetFont(MontserratFontWeight.SemiBold), StyleManager.AppFont.Body.Size, StyleManager.AppColor.White.Color);
            topText.AddAttributedNewLine();
            topText.AddAttributedText(ViewModel.TALTENEXLoginInfoTextL2, AppResources.GetFont(MontserratFontWeight.Medium), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.White.Color);
            topText.RenderAttributedText();
            
            _scrollView.AddStackedSpacer(10.Px());

            _usernameField = FDKTextField.CreateMOTextField(Context, TXT.Username);
            _usernameField.TextField.SetSingleLine();
            _usernameField.TextCapitalization = TextCapitalization.None;
            _scrollView.AddStackedSubview(_usernameField);
            _usernameField.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(SideMargin, 0, SideMargin, 0));

            _scrollView.AddStackedSpacer(15.Px());

            _passwordField = FDKTextField.CreateMOTextField(Context, true, TXT.Password);
            _scrollView.AddStackedSubview(_passwordField);
            _passwordField.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(SideMargin, 0, SideMargin, 0));

            _scrollView.AddStackedSpacer(40.Px());

            // White text on black at 80% opacity: (int)(255 * 0.8f) = 204 alpha.
            _loginButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("do_login"), StyleManager.AppColor.White.Color, new Android.Graphics.Color(0, 0, 0, (int)(255 * 0.8f)));
            _scrollView.AddStackedSubview(_loginButton);
            _loginButton.SetLinearLayoutParameters(LP.MatchParent, _loginButton.ActualHeight, new Margins(SideMargin, 0, SideMargin, 0));

            _scrollView.AddStackedSpacer(20.Px());

            _forgotPwButton = FDKButton.CreateTransparent(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("forgot_password_question"), StyleManager.AppColor.White.Color);
            _forgotPwButton.Label.SetFont(MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
            _scrollView.AddStackedSubview(_forgotPwButton);
            _forgotPwButton.SetLinearLayoutParameters(LP.MatchParent, _forgotPwButton.ActualHeight, new Margins(SideMargin, 0, SideMargin, 0));

            _forgotPwButton.Click += (s, e) =>
            {
                // Closes the screen with ForgotCredentials so the host can open the recovery flow.
                DismissState = DismissStates.ForgotCredentials;
                Dismiss();
            };
        }

        void InitAlternateOptions()
        {
            // The spacer is kept in a field so the alternate-options block can be referred to
            // later.
            _alternateOptionsTopSpacer = _scrollView.AddStackedSpacer(50.Px());

            _alternateOptionsSeparator = new UIVerticalSeparatorView(Context, StyleManager.AppColor.White.Color, TXT.Get("or"));
            // The separator and the Facebook button start fully transparent and fade in at the end
            // of this method.
            _alternateOptionsSeparator.Alpha = 0;
            _alternateOptionsSeparator.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(SideMargin, 0, SideMargin, 0));
            _scrollView.AddStackedSubview(_alternateOptionsSeparator);

            _scrollView.AddStackedSpacer(20.Px());

            var facebookColor = StyleManager.AppColor.FromRGB(22, 120, 242);
            _ssoFacebookButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, "Log ind med Facebook", StyleManager.AppColor.White.Color, facebookColor.NativeColor(), Resource.Drawable.fbLogo, facebookColor.NativeColor(), Alignment.Left, 18.Px());
            _ssoFacebookButton.DimmedShapeAlpha = 0.88f;
            _ssoFacebookButton.Alpha = 0;
            _scrollView.AddStackedSubview(_ssoFacebookButton);
            _ssoFacebookButton.SetLinearLayoutParameters(LP.MatchParent, _ssoFacebookButton.ActualHeight, new Margins(SideMargin, 0, SideMargin, 0));

            _ssoFacebookButton.Click += (s, e) =>
            {
                // Shows a spinner on the Facebook button, then starts the login through the shared
                // FacebookManager instance.
                _ssoFacebookButton.SetActivityInProgress(true, true, ActivityIndicatorAppearance.SpinnerCenterLabelHidden, facebookColor);
                FacebookManager.Instance.Initialize(Activity, Bundle.Empty, true, false);
                FacebookManager.Instance.LogIn();
                // The callback is assigned on the shared instance, replacing any earlier one. It
                // only stops this button's spinner.
                FacebookManager.Instance.ProcessFinished = success =>
                {
                    _ssoFacebookButton.SetActivityInProgress(false, true, ActivityIndicatorAppearance.SpinnerCenterLabelHidden);
                };
            };

            _scrollView.AddStackedSpacer(20);

            _ssoFacebookButton.FadeAlphaTo(1f);
            _alternateOptionsSeparator.FadeAlphaTo(1f);
        }

        void HandleLogInProgressing(bool progressing)
        {
            // The same flag drives both arguments, so the spinner starts on true and stops on
            // false.
            _loginButton.SetActivityInProgress(progressing, progressing);
        }

        void HandleLogInResult(bool success)
        {
            // Only credential and Facebook logins are handled. Any other login type leaves the
            // screen unchanged.
            switch (ViewModel.LoginTypeProgressing)
            {
                // Username + password login
                case LoginViewModel.LoginTypes.TALTENEXLogin:

                    // Show message if login failed
                    if (!success)
                    {
                        // A failed credential login keeps the screen open and shows an alert. It
                        // suggests retrying, using "Glemt kodeord" or creating a profile.
                        var reason = "Vi kunne ikke genkende dine detaljer";
                        var message1 = "Du kan enten prøve igen eller klikke på \"Glemt kodeord\". Så sender vi dig et link til at logge ind.";
                        var message2 = "Hvis du skal oprette en ny bruger, kan du gøre det under \"Opret profil\".";

                        // The two messages are joined with two line breaks, and the reason goes to
                        // the alert as a separate text.
                        DialogUtils.ShowAlert(Context, message1 + ControlChars.NewLines(2) + message2, reason);
                    }

                    // Login successful - continue with the login process
                    else
                    {
                        _didLogIn = true;
                        DismissState = DismissStates.LoggedIn;
                        Dismiss();
                    }

                break;

                // SSO login
                case LoginViewModel.LoginTypes.FacebookLogin:

                    // No match on the SSO's identifier, remember it
                    if (ViewModel.RemoteUser.StatusCode == -1)
                    {
                        // StatusCode -1 means no account matched the Facebook identity. The SSO id
                        // is stored and the screen stays open.
                        CoreSettings.SetSSOFacebookId(ViewModel.SSO.ID);
                    }
                    else
                    {
                        // A matched user closes the screen as LoggedIn when the user is valid,
                        // otherwise as IncompleteUser. These values go on the view model's own
                        // DismissState, not the fragment's.
                        ViewModel.DismissState = ViewModel.IsTaltenexUserValid ? LoginViewModel.DismissStates.LoggedIn : LoginViewModel.DismissStates.IncompleteUser;
                        _didLogIn = ViewModel.DismissState == LoginViewModel.DismissStates.LoggedIn;
                        Dismiss();
                    }

                    break;
            }
        }

        void Dismiss()
        {
            // Closing depends on how the screen was shown: a presented dialog dismisses itself,
            // while the page form finishes its hosting activity.
            if (IsPresented)
            {
                base.Dismiss();
            }
            else
            {
                Activity.Finish();
            }
        }
    }
}
