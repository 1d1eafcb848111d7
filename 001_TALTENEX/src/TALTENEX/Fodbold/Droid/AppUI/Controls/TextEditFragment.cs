/*
 * Hosts a single text field on an edit page that the user closes with a submit-style button. The
 * field's layout comes from a TextInputConfiguration, and the page's titles and callbacks come
 * from a TextEditPageViewInteraction. ViewDidLoad renders the field and connects the
 * configuration's SetStatus to ShowStatus. The configuration can therefore show or clear a
 * coloured status box under the field. Closing the page passes the field's text to the
 * interaction's Save callback.
 */
using Android.OS;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using System;
using Android.Content;
using Android.Provider;
using Android.Widget;
using Android.Webkit;
using Android.Views;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using static AlreTor.BLL.CurrentPlatform.ScrollViewExtensions;
using static AlreTor.BLL.CurrentPlatform.AndroidViewExtensions;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using static AlreTor.BLL.CurrentPlatform.ColorInfoExtensions;
using static AlreTor.BLL.CurrentPlatform.TextViewExtensions;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Android.Graphics;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class TextEditFragment : EditPageFragmentBase
    {
        /// <summary>
        /// Forwards to the input configuration. Render reads it once in ViewDidLoad, so a later
        /// change does not rebuild the field.
        /// </summary>
        public bool Multiline
        {
            get { return _inputConfiguration.IsMultiline; }
            set { _inputConfiguration.IsMultiline = value; }
        }
        public bool IsNumeric
        {
            get { return _inputConfiguration.IsNumeric; }
            set { _inputConfiguration.IsNumeric = value; }
        }
        public string ViewTitle
        {
            get { return _viewInteraction.ViewTitle; }
            set { _viewInteraction.ViewTitle = value; }
        }
        public string DescriptionText
        {
            get { return _viewInteraction.ViewSubtitle; }
            set { _viewInteraction.ViewSubtitle = value; }
        }
        public Action<string> OnTextChanged { get; set; }
        public GravityFlags DescriptionTextAlignment { get; set; } = GravityFlags.Left;

        FDKTextField _inputField;
        TextEditPageViewInteraction _viewInteraction;
        TextInputConfiguration _inputConfiguration;
        InfoBoxView _statusView;

        public TextEditFragment(TextInputConfiguration configuration) : base("")
        {
            _viewInteraction = new TextEditPageViewInteraction();
            _inputConfiguration = configuration;

            // A SideMargin of 0 is treated as unset and replaced with the standard form margin.
            if (_inputConfiguration.SideMargin == 0f) _inputConfiguration.SideMargin = StyleManager.Dimension.FormControlSideMargin;
        }

        public TextEditFragment(TextEditPageViewInteraction viewInteraction) : base(viewInteraction.ViewTitle, viewInteraction.ViewSubtitle)
        {
            _viewInteraction = viewInteraction;
            _inputConfiguration = _viewInteraction.InputConfiguration;

            if (_inputConfiguration.SideMargin == 0f) _inputConfiguration.SideMargin = StyleManager.Dimension.FormControlSideMargin;
        }

        public TextEditFragment()
        {
        }

        /// <summary>
        /// SetStatus is assigned before Render, so the ViewDidInitialize callback that Render
        /// invokes can already show a status.
        /// </summary>
        public override void ViewDidLoad()
        {
            CloseButtonMode = AlreTor.BLL.PresentedPageCloseButtonMode.Submit;
            SetPageTitlesIfNedded(_viewInteraction.ViewTitle, _viewInteraction.ViewSubtitle);
            base.ViewDidLoad();
            _inputConfiguration.SetStatus = ShowStatus;
            Render();
            // Lets the interaction close the page itself, and is assigned only once the page is
            // built.
            _viewInteraction.Exit = () => { this.Dismiss(); };
        }

        private void Render()
        {
            // Both branches force inline editing. They differ only in whether the factory adds a
            // multi-line or a single-line field to the scroll view.
            if (_inputConfiguration.IsMultiline)
            {
                _inputConfiguration.EditMode = TextInputConfiguration.EditModes.Inline;
                _inputField = TextFieldFactory.AddMultiline(ScrollView, _inputConfiguration);
                _inputField.RequestFocus();
            }
            else
            {
                _inputConfiguration.EditMode = TextInputConfiguration.EditModes.Inline;
                _inputField = TextFieldFactory.AddSingleLine(ScrollView, _inputConfiguration);
                _inputField.RequestFocus();
            }

            ScrollView.FadeAlphaTo(1f);

            // Runs after the field exists and has focus, so the callback can work with the
            // rendered field.
            _inputConfiguration.ViewDidInitialize?.Invoke();
        }

        /// <summary>
        /// Item1 is the message and Item2 is its style. A null or empty message removes any shown
        /// status.
        /// </summary>
        private void ShowStatus((string, StatusStyle) info)
        {
            // A status box showing different text is thrown away and rebuilt. When the text is
            // unchanged, the existing box stays as it is, even if the style differs.
            if (_statusView != null && _statusView.Label.Text != info.Item1)
            {
                _statusView.RemoveFromSuperview();
                _statusView.Dispose();
                _statusView = null;
            }

            if (info.Item1.NullOrEmpty()) return;

            if (_statusView == null)
            { 
                _statusView = new InfoBoxView(this.Context, false);
                _statusView.IconImageVerticalAlignment = Alignment.Center;
                _statusView.IconSize = 20.Px();
                ScrollView.AddStackedSubview(_statusView);

                // Text and icon tint are white only for Success, where they sit on the green
                // background. Every other style uses black.
                ColorInfo textColor = info.Item2 == StatusStyle.Success ? StyleManager.AppColor.White.ColorInfo : StyleManager.AppColor.FootballBlack.ColorInfo;
                string imageName = info.Item2 switch
                {
                    StatusStyle.Warning => "Warning_80",
                    StatusStyle.Success => "Checkmark_80",
                    _ => null,
                };

                // Only Warning and Success have an icon. Other styles show text alone on a light
                // grey background.
                if (imageName != null)
                {
                    _statusView.IconImageReference = new AlreTor.BLL.Media.ImageReference(imageName, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource);
                    _statusView.IconImageTintColor = textColor;
                }

                _statusView.Build();
                _statusView.Label.Text = info.Item1;
                _statusView.Label.SetPaddingVertical(6.Pixels());

                Android.Graphics.Color backgroundColor = info.Item2 switch
                {
                    StatusStyle.Warning => StyleManager.AppColor.DangerYellow.Color,
                    StatusStyle.Success => StyleManager.AppColor.GrassGreen.Color,
                    _ => StyleManager.AppColor.LightGray.Color,
                };
                _statusView.SetRoundedBackground(backgroundColor, 5.Px());
                _statusView.Label.SetTextColor(textColor.NativeColor());
                var fontWeight = info.Item2 == StatusStyle.Success ? MontserratFontWeight.SemiBold : MontserratFontWeight.Regular;
                _statusView.Label.SetFont(fontWeight, StyleManager.AppFont.Body.Size);
                _statusView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, 10.Px());
            }            
        }

        /// <summary>
        /// Passes the current text to Save before the base close handling runs. This step is
        /// skipped when the field was never rendered.
        /// </summary>
        protected override void OnCloseButtonTouched()
        {
            if (this._viewInteraction != null && _inputField != null)
            {
                this._viewInteraction.Save?.Invoke(this._inputField.Text);
            }
            base.OnCloseButtonTouched();
        }
    }
}
