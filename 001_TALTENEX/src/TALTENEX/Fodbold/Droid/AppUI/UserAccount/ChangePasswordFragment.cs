/*
 * Shows a screen where the user enters their current password and a new password twice, then
 * submits the change through a ChangePasswordViewModel. On first start the labels, three text
 * fields and a button are built inside a scroll view, and only then are the fields two-way bound
 * to the view model. The view model's MatchingPasswords flag enables or disables the button, and
 * its SuccessMessage is shown as a dialog. Pressing the button runs the view model's Submit
 * command behind a spinner and closes the page on success.
 */
using Android.Content;
using Android.OS;
using System;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ReactiveUI;
using Observable = System.Reactive.Linq.Observable;
using System.Reactive.Linq;
using System.Threading;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    public class ChangePasswordFragment : FragmentBase, IViewFor<ChangePasswordViewModel>
    {
        FDKTextField oldPasswordField;
        FDKTextField newPasswordField1;
        FDKTextField newPasswordField2;
        FDKButton submitButton;
        FDKLabel _titleLabel;
        FDKLabel _subTitleLabel;

        /// <summary>
        /// Hides the base class ViewModel with a strongly typed one, and the interface property
        /// below reads and writes this same value.
        /// </summary>
        public new ChangePasswordViewModel ViewModel { get; set; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            // The cast throws if a view model of another type is assigned through the interface.
            set => ViewModel = (ChangePasswordViewModel)value;
        }

        public ChangePasswordFragment()
        {
            Mode = PageMode.Normal;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
            UIFeatures = new[] { UIFeature.ScrollView };
            // Mode and UIFeatures are assigned above so the initializer copies their final values
            // into the view model.
            ViewModel = new ChangePasswordViewModel(TopBarMode.Forgot) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        protected override void SetupRXValueObservables()
        {
            // Two-way bindings write to the fields created in RenderView, so those fields must
            // exist before this method runs.
            this.Bind(ViewModel, vm => vm.OldPassword, v => v.oldPasswordField.TextField.Text);
            this.Bind(ViewModel, vm => vm.NewPassword, v => v.newPasswordField1.TextField.Text);
            this.Bind(ViewModel, vm => vm.NewPasswordRepeat, v => v.newPasswordField2.TextField.Text);
            // Leading false values are skipped, so the button is not toggled until the passwords
            // first match. From then on, every change enables or disables it.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.MatchingPasswords).SkipWhile(x => !x == true).ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                if (x)
                {
                    submitButton.Enable();
                }
                else
                {
                    submitButton.Disable();
                }
                submitButton.Enabled = x;
            }));

            // Leading nulls are skipped so that no dialog opens before the view model sets a first
            // message.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SuccessMessage).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                DialogUtils.ShowSuccess(Context, x);
            }));
            
     
            
        }

        protected override void OnFirstStart()
        {
            base.OnFirstStart();

            InitView();

            // Bindings come after InitView because they dereference the text fields and the submit
            // button, which are null until then.
            SetupRXValueObservables();
        }


        private void InitView()
        {

            // Every later AddStackedSubview call appends to this scroll view, so the order of the
            // calls sets the top-to-bottom order on screen.
            ScrollView = ScrollViewFactory.AddNested(SafeView, UIFeatures);

            _titleLabel = LabelFactory.Create(Context, MontserratFontWeight.Bold, StyleManager.AppFont.H2.Size);
            _titleLabel.Text = TXT.Get("update_password").ToUpper();
            _titleLabel.SetTextColor(StyleManager.AppColor.White.Color);
            _titleLabel.Gravity = GravityFlags.Start;
            _titleLabel.Id = NextControlId();

            ScrollView.AddStackedSubview(_titleLabel);
            // The margins use Px-converted values for left, top and right spacing.
            _titleLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(20.Px(), 10.Px(), 20.Px()));


            // SubTitle
            _subTitleLabel = LabelFactory.Create(Context, AppResources.GetFont(MontserratFontWeight.Regular), StyleManager.AppFont.Body.Size);
            _subTitleLabel.Text = $"For at opdatere dit password skal du skrive dit nuværende og gentage dit nye password";
            _subTitleLabel.SetTextColor(StyleManager.AppColor.White.Color);
            _subTitleLabel.Id = NextControlId();
            _subTitleLabel.Gravity = GravityFlags.Start;
            ScrollView.AddStackedSubview(_subTitleLabel);
            _subTitleLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(20.Px(), 5.Px(), 20.Px()));

            // The password fields and the button are added after the two labels, so they appear
            // below them.
            RenderView();
        }

        void RenderView()
        {
            // Old password
            oldPasswordField = FDKTextField.CreateRoundedBordered(Context, true, "Nuværende adgangskode");
            ScrollView.AddStackedSubview(oldPasswordField);
            // Tags 1 to 3 number the fields in their on-screen order.
            oldPasswordField.TextField.Tag = 1;
            oldPasswordField.TextField.ImeOptions = ImeAction.Next;
            (oldPasswordField).SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(20.Px(), 10.Px(), 20.Px()));


            // New password 1
            newPasswordField1 = FDKTextField.CreateRoundedBordered(Context, true, "Ny adgangskode");
            ScrollView.AddStackedSubview(newPasswordField1);
            newPasswordField1.TextField.Tag = 2;
            newPasswordField1.TextField.ImeOptions = ImeAction.Next;
            (newPasswordField1).SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(20.Px(), 10.Px(), 20.Px()));

            // New password 2 (repeat)
            newPasswordField2 = FDKTextField.CreateRoundedBordered(Context, true, "Gentag adgangskode");
            ScrollView.AddStackedSubview(newPasswordField2);
            newPasswordField2.TextField.Tag = 3;
            // The last field uses Done instead of Next, because no field follows it.
            newPasswordField2.TextField.ImeOptions = ImeAction.Done;
            (newPasswordField2).SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(20.Px(), 10.Px(), 20.Px()));

            
            ScrollView.AddStackedSpacer(10);

   


            // Set Password button
            submitButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("update_password"), StyleManager.AppColor.White.Color, StyleManager.AppColor.TaltenexRed.Color);
            ScrollView.AddStackedSubview(submitButton);
            ((View)submitButton).SetLinearLayoutParameters(LP.MatchParent, submitButton.ActualHeight, new AlreTor.BLL.Geometry.Margins(20.Px(), 20.Px(), 20.Px()));
            submitButton.Click += (sender, e) => DoSubmit();

            ViewModel.ErrorAction += (int i) => ShowError(i);
            // Fades the finished content to full opacity once every control has been added.
            ScrollView.FadeTo(1);
            
        }



        void ShowError(int error)
        {
            
        }

        void HandleInputFieldReturn(FDKTextField tf)
        {

        }

        /// <summary>
        /// Async void, so the click handler returns at once while the command runs. The spinner is
        /// dismissed on both paths.
        /// </summary>
        async void DoSubmit()
        {
            DialogUtils.Hud.ShowSpinner(Context);

            // Awaiting the command's Execute observable yields the result value it produces.
            var result = await ViewModel.Submit.Execute();

            if (result != null && result.IsSuccess)
            {
                DialogUtils.Hud.Dismiss(Context);
                // Only a non-null successful result closes the fragment. A failure leaves the
                // entered text in place so the user can retry.
                this.Dismiss();
            }
            else
            {
                DialogUtils.Hud.Dismiss(Context);
            }
        }
    }
}
