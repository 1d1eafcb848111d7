/*
 * Shows an edit page with a single rounded text field and a large Search button. Pressing the
 * button hands the field's current text to the callback given at construction. The constructors
 * choose numeric input and text alignment; the short one uses non-numeric, left-aligned input. The
 * view is built in ViewDidLoad, focuses the field, and sizes the button to half the screen width.
 */
using System;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Search
{
    public class SearchTextFragment : EditPageFragmentBase
    {
        /// <summary>
        /// The placeholder is read only when InitView creates the field, so a change must be made
        /// before ViewDidLoad.
        /// </summary>
        public string Placeholder { get; set; } = TXT.Search;
        
        private FDKTextField _inputField;
        private FDKButton _submitButton;

        private Action<string> _onSubmitSearchText;

        private bool _numeric;
        private GravityFlags _inputTextAlignment;

        public SearchTextFragment(string pageTitle, string summary, Action<string> onSubmitSearchText) : this(pageTitle, summary, false, GravityFlags.Left,
            onSubmitSearchText)
        {
            
        }

        public SearchTextFragment(string pageTitle, string summary, bool numeric, GravityFlags inputTextAlignment, Action<string> onSubmitSearchText) : base(pageTitle, summary)
        {
            PageBackgroundColor = StyleManager.AppColor.White.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.White.Color;
            CallBaseViewModelOnAssociatedViewFinish = false;
            _numeric = numeric;
            _inputTextAlignment = inputTextAlignment;
            _onSubmitSearchText = onSubmitSearchText;
            AddUIFeature(UIFeature.ScrollView);
        }

        public SearchTextFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            InitView();
        }

        private void InitView()
        {
            _inputField = FDKTextField.CreateRoundedBordered(Context, Placeholder);
            _inputField.TextField.Gravity = _inputTextAlignment;
            _inputField.TextField.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ScrollView.AddStackedSubview(_inputField);
            _inputField.SetLinearLayoutParameters(LP.MatchParent, 50.Px(), new Margins(20.Px(), 0, 20.Px(), 0));
            _inputField.IsNumeric = _numeric;
            // The field takes focus as soon as it is built, ready for typing.
            _inputField.TextField.RequestFocus();
            
            ScrollView.AddStackedSpacer(40);
            
            _submitButton = ButtonFactory.CreateLargeButton(Context, TXT.Search, ButtonConfiguration.ColorStyle.Primary,
                () =>
                {
                    // The text is passed as it stands, which may be empty. Without a callback,
                    // pressing the button does nothing.
                    _onSubmitSearchText?.Invoke(_inputField.Text);
                });
            ScrollView.AddStackedSubview(_submitButton);
            // The button is half the screen width and keeps its own ActualHeight.
            _submitButton.SetLinearLayoutParameters(Screen.Width / 2, _submitButton.ActualHeight);


            // The scroll view is faded to full opacity once every subview has been added.
            ScrollView.FadeTo(1f);
        }
        
    }
}
