/*
 * Builds a presented, scrollable screen where the user enters an email address and submits it to
 * reset their login, backed by a ChangePasswordViewModel created in the constructor. On first
 * start, InitView adds the title, subtitle, email field and send button to a nested scroll view.
 * SetupRXValueObservables then binds the field text to Email, drives the button's enabled state
 * from ResetEmail.CanExecute and MatchingPasswords, and turns a SuccessMessage into an alert whose
 * callback closes the page and presents login. Clicking the button calls Submit, which hides the
 * keyboard and runs ResetEmail.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    [Page("ForgotPasswordPage")]
    public class ForgotPasswordFragment : FragmentBase, IViewFor<ChangePasswordViewModel>
    {
        private FDKLabel? _titleLabel;
        private FDKLabel? _subTitleLabel;
        private FDKTextField emailField = null!;
        private FDKButton? submitButton;

        /// <summary>
        /// Casts the shared BaseViewModel, so the cast throws if the base holds a view model of
        /// another type.
        /// </summary>
        public new ChangePasswordViewModel ViewModel
        {
            get => (ChangePasswordViewModel)BaseViewModel!;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit implementation of ReactiveUI's non-generic IViewFor, routed through the typed
        /// property so both views of ViewModel stay the same object.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ChangePasswordViewModel)value;
        }

        public ForgotPasswordFragment()
        {
            Mode = PageMode.Presented;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            UIFeatures = [UIFeature.ScrollView];

            // Runs after Mode and UIFeatures are assigned above, so the view model receives those
            // values rather than their defaults.
            ViewModel = new(login: ChangePasswordIsWhen.ResetLoginDetails)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        protected override void SetupRXValueObservables()
        {
            // Forms -> VM Valuebindings
            this.Bind(ViewModel, vm => vm.Email, v => v.emailField.TextField.Text);

            // VM -> UI Valuebindings
            this.WhenAnyObservable(x => x.ViewModel.ResetEmail.CanExecute).BindTo(this, x => x.submitButton.Enabled);

            // SkipWhile drops the leading false values, so the button is not disabled until
            // MatchingPasswords has been true once. After that, every change toggles it. This
            // subscription and the CanExecute binding above both set the button, so whichever
            // emits last decides its state.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.MatchingPasswords)
                    .SkipWhile(x => x == false)
                    .ObserveOn(SynchronizationContext.Current!)
                    .Subscribe(x =>
                    {
                        if (x)
                        {
                            submitButton.Enable();
                        }
                        else
                        {
                            submitButton.Disable();
                        }
                    }));

            // Present success message    
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SuccessMessage)
                    .SkipWhile(x => x is null)
                    .ObserveOn(SynchronizationContext.Current!)
                    .Subscribe(x =>
                    {
                        // The alert callback first closes this page, then presents login on the
                        // current activity.
                        DialogUtils.ShowAlert(Context, x, "Ny adgangskode", null, null, false, () =>
                        {
                            ClosePage();
                            LoginPresenter.Present(SSApplication.CurrentActivity!);
                        });
                    }));
        }

        protected override void OnFirstStart()
        {
            base.OnFirstStart();
            // InitView must run first because the bindings read emailField and submitButton, which
            // are only assigned there.
            InitView();
            SetupRXValueObservables();
        }

        private void InitView()
        {
            ScrollView = ScrollViewFactory.AddNested(SafeView!, UIFeatures);

            _titleLabel = LabelFactory.Create(Context, MontserratFontWeight.Bold, StyleManager.AppFont.H2.Size);
            _titleLabel!.Text = BLL.TXT.Get("forgot_login").ToUpper();
            _titleLabel.SetTextColor(StyleManager.AppColor.White.Color);
            _titleLabel.Gravity = GravityFlags.Left;
            ScrollView!.AddStackedSubview(_titleLabel);
            _titleLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 10.Px(), 20.Px(), 0));

            _subTitleLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
            _subTitleLabel!.Text = "Udfyld din e-mailadresse herunder, og vi sender dig et link med det samme, så du hurtigt kan logge ind.";
            _subTitleLabel.SetTextColor(StyleManager.AppColor.White.Color);
            _subTitleLabel.Gravity = GravityFlags.Left;
            ScrollView!.AddStackedSubview(_subTitleLabel);
            _subTitleLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 10.Px(), 20.Px(), 0));

            emailField = FDKTextField.CreateMOTextField(Context, "E-mailadresse", 15, MontserratFontWeight.SemiBold);
            ScrollView.AddStackedSubview(emailField);
            // The input filter blocks space characters, so typed or pasted spaces never reach
            // Email through the binding.
            emailField.TextField.Tag = 1;
            emailField.ForcedInputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
            emailField.TextField.ImeOptions = ImeAction.Done;
            emailField.TextField.SetFilters(new IInputFilter[] { new InputFilterCharacterBlock(' ') });
            emailField.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 10.Px(), 20.Px(), 0));

            ScrollView!.AddStackedSpacer(10.Px());

            submitButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, BLL.TXT.Get("send"), StyleManager.AppColor.White.Color, StyleManager.AppColor.CtaRed.Color);
            submitButton!.DimShapeWhenDisabled = false;
            submitButton.DimmedShapeAlpha = 0.88f;
            ScrollView.AddStackedSubview(submitButton);
            // Sets the height to the button's own ActualHeight instead of WrapContent.
            submitButton.SetLinearLayoutParameters(LP.MatchParent, submitButton.ActualHeight, new Margins(20.Px(), 10.Px(), 20.Px(), 0));
            submitButton.Click += (_, _) => Submit();

            emailField.RequestFocus();
            ScrollView.FadeTo(1);
        }

        /// <summary>
        /// Hides the keyboard before awaiting the command. Any outcome reaches the user through
        /// SuccessMessage, not through this method.
        /// </summary>
        private async void Submit()
        {
            KeyboardUtils.OnScreenKeyboard.Hide(Context, emailField);
            await ViewModel.ResetEmail.Execute();
        }
    }
}
