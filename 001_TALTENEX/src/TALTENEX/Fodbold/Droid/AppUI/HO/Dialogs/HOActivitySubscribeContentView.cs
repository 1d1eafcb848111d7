/*
 * Builds the content of a subscribe or unsubscribe dialog: a rounded comment field, a checkbox
 * with its label, and one large button stacked below it. Constraints chain each control to the one
 * above it, so the vertical order is field, checkbox row, then button. The button's colours come
 * from the unsubscribe flag and the sign-up type given to the constructor. A click passes the
 * comment text and the checkbox state, read at the moment of the tap, to the caller's callback.
 */
using Android.Content;
using Android.Widget;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivityDTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using System;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs
{
    public class HOActivitySubscribeContentView : FootballDialogContentViewBase
    {
        /// <summary>
        /// When true, the button keeps the colours ButtonFactory gives it, and _type is not looked
        /// at.
        /// </summary>
        private bool _unsubscribe;
        private SignUp _type;
        private FDKButton _button;
        private string _buttonText;
        private Action<string, bool> _buttonAction;

        /// <summary>
        /// Null until InitView has created the button.
        /// </summary>
        public FDKButton Button => _button;

        public HOActivitySubscribeContentView(Context context, bool unsubscribe, SignUp type, string buttonText, Action<string, bool> buttonAction) : base(context)
        {
            _unsubscribe = unsubscribe;
            _type = type;
            _buttonText = buttonText;
            _buttonAction = buttonAction;
        }

        protected override void InitView()
        {
            base.InitView();

            // 1. Comment Field
            var commentField = FDKTextField.CreateRoundedBordered(this.Context, "Skriv evt. en kommentar...");
            this.AddViewWithId(commentField);
            ANLayoutConstraints.Activate(
                commentField.ConstrainTop(SSDialogSettings.ContentPadding),
                commentField.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                commentField.ConstrainHeight(NumberExtensions.Px(50))
            );

            // 2. Checkbox and Label
            var coachTeamOnlyCheckbox = new Checkbox(this.Context, Checkbox.PreferredSize, false);
            this.AddViewWithId(coachTeamOnlyCheckbox);

            var label = LabelFactory.Create(this.Context, StyleManager.AppFont.Body.Font);
            label.Text = "Kun synlig for træner-team";
            this.AddViewWithId(label);

            // The checkbox sits 10px below the comment field and is aligned to the right padding.
            // The label fills the space from the left padding to 10px short of the checkbox and is
            // centred on it vertically, so a long label wraps instead of overlapping.
            ANLayoutConstraints.Activate(
                coachTeamOnlyCheckbox.ConstrainRight(SSDialogSettings.ContentPadding),
                coachTeamOnlyCheckbox.Constrain(ConstraintAnchor.Top, commentField, ConstraintAnchor.Bottom, NumberExtensions.Px(10)),
                coachTeamOnlyCheckbox.ConstrainSize(Checkbox.PreferredSize),

                label.ConstrainLeft(SSDialogSettings.ContentPadding),
                label.Constrain(ConstraintAnchor.Right, coachTeamOnlyCheckbox, ConstraintAnchor.Left, NumberExtensions.Px(10)),
                label.ConstrainCenterY(coachTeamOnlyCheckbox)
            );

            // 3. Button
            _button = ButtonFactory.CreateLargeButton(this.Context, _buttonText);
            // Colour choice: when subscribing, SignUp.Available gives yellow and every other type
            // gives the positive colour.
            if (!_unsubscribe)
            {
                if (_type == SignUp.Available)
                {
                    _button.SetColors(StyleManager.AppColor.DangerYellow.Color, StyleManager.AppColor.White.Color);
                }
                else
                {
                    _button.SetColors(StyleManager.AppColor.PositiveButton.Color, StyleManager.AppColor.White.Color);
                }
            }
            this.AddViewWithId(_button);

            // The lambda captures both controls, so the values sent are those present when the
            // button is tapped. If no callback was given, the tap does nothing.
            _button.Click += (a, b) =>
            {
                _buttonAction?.Invoke(commentField.Text, coachTeamOnlyCheckbox.Checked);
            };

            // The 120x40px button is centred horizontally, 20px below the checkbox row.
            ANLayoutConstraints.Activate(
                _button.ConstrainCenterX(),
                _button.Constrain(ConstraintAnchor.Top, coachTeamOnlyCheckbox, ConstraintAnchor.Bottom, NumberExtensions.Px(20)),
                _button.ConstrainHeight(NumberExtensions.Px(40)),
                _button.ConstrainWidth(NumberExtensions.Px(120))
            );
        }
    }
}
