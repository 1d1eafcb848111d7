// Page shown after a single sign-on found no matching user: link an existing login to the sign-on, or skip to create a new user.
using System;
using Android.Views;
using Android.Views.InputMethods;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Geometry;
using static TALTENEX.Fodbold.BLL.ViewModels.LoginViewModel;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    /// <summary>
    /// Presented as a scrolling form. The interaction object is the only link to the caller,
    /// carrying the info text in and the user's answer out.
    /// </summary>
    public class ConnectUserToSsoFragment : FragmentBase
    {
        /// <summary>
        /// Shared with the view model. The view model supplies InfoText and Save and receives Exit.
        /// It reads back Skipped, Username and Password after Save.
        /// </summary>
        readonly ConnectUserToSsoViewInteraction _interaction;

        FDKTextField _usernameField;
        FDKTextField _passwordField;

        public ConnectUserToSsoFragment(ConnectUserToSsoViewInteraction interaction)
        {
            _interaction = interaction;
            Mode = PageMode.Presented;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            UIFeatures = [UIFeature.ScrollView];

            // The view model closes this page when it is done with the interaction.
            _interaction.Exit = () => ClosePage();
        }

        /// <summary>
        /// With this constructor the interaction is null. The info label then shows no text, and
        /// Answer returns at once, so both buttons do nothing.
        /// </summary>
        public ConnectUserToSsoFragment()
        {
        }

        /// <summary>
        /// The form is built once, on the first start.
        /// </summary>
        protected override void OnFirstStart()
        {
            base.OnFirstStart();
            InitView();
        }

        void InitView()
        {
            // Each subview is stacked in the order it is added below, so the order of these calls
            // is the order on screen.
            ScrollView = ScrollViewFactory.AddNested(SafeView!, UIFeatures);
            var margins = new Margins(20.Px(), 10.Px(), 20.Px(), 0);

            var titleLabel = LabelFactory.Create(Context, MontserratFontWeight.Bold, StyleManager.AppFont.H2.Size);
            titleLabel.Text = TXT.Get("login").ToUpper();
            titleLabel.SetTextColor(StyleManager.AppColor.White.Color);
            titleLabel.Gravity = GravityFlags.Left;
            ScrollView.AddStackedSubview(titleLabel);
            titleLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, margins);

            var infoLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
            infoLabel.Text = _interaction?.InfoText;
            infoLabel.SetTextColor(StyleManager.AppColor.White.Color);
            infoLabel.Gravity = GravityFlags.Left;
            ScrollView.AddStackedSubview(infoLabel);
            infoLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, margins);

            _usernameField = FDKTextField.CreateMOTextField(Context, TXT.Get("username"));
            // Next on the username field moves on to the password field. Done on the password
            // field closes input.
            _usernameField.TextField.ImeOptions = ImeAction.Next;
            ScrollView.AddStackedSubview(_usernameField);
            _usernameField.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, margins);

            _passwordField = FDKTextField.CreateMOTextField(Context, TXT.Get("password"));
            // The password variation masks the typed characters.
            _passwordField.ForcedInputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            _passwordField.TextField.ImeOptions = ImeAction.Done;
            ScrollView.AddStackedSubview(_passwordField);
            _passwordField.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, margins);

            ScrollView.AddStackedSpacer(10.Px());

            var connectButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, "Kæd sammen", StyleManager.AppColor.White.Color, StyleManager.AppColor.CtaRed.Color);
            ScrollView.AddStackedSubview(connectButton);
            // The button's height comes from its own ActualHeight for the large size, not from
            // wrap content.
            connectButton.SetLinearLayoutParameters(LP.MatchParent, connectButton.ActualHeight, margins);
            connectButton.Click += (_, _) => Answer(skipped: false);

            var skipButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, "Spring over", StyleManager.AppColor.BackgroundRed.Color, StyleManager.AppColor.White.Color);
            ScrollView.AddStackedSubview(skipButton);
            skipButton.SetLinearLayoutParameters(LP.MatchParent, skipButton.ActualHeight, margins);
            skipButton.Click += (_, _) => Answer(skipped: true);

            // The scroll view is faded in after every row has been added.
            ScrollView.FadeTo(1);
        }

        /// <summary>
        /// Both buttons copy the typed username and password, even when skipping. Save is
        /// null-checked, and closing the page is left to the view model through Exit.
        /// </summary>
        void Answer(bool skipped)
        {
            if (_interaction == null)
                return;

            // Hiding the keyboard through the password field works whichever field has focus.
            KeyboardUtils.OnScreenKeyboard.Hide(Context, _passwordField);
            _interaction.Skipped = skipped;
            _interaction.Username = _usernameField.Text;
            _interaction.Password = _passwordField.Text;
            _interaction.Save?.Invoke();
        }
    }
}
