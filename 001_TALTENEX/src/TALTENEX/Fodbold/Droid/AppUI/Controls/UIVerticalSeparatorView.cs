/*
 * Draws a centered text label flanked by two 1-pixel-high lines in the tint color at 75% opacity.
 * Each line runs from its outer edge of the parent to 20.Px() short of the label. The label is
 * created and constrained first because both lines anchor to its edges.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class UIVerticalSeparatorView : SSConstraintLayout
    {
        string _labelText;
        Color _tintColor;
        FDKLabel _label;
        public UIVerticalSeparatorView(Context context, Color tintColor, string labelText) : base(context)
        {
            _tintColor = tintColor;
            _labelText = labelText;
            InitView();
        }

        void InitView()
        {
            // The label wraps its text and sits at the center of the view, which gives the lines
            // their anchor points.
            _label = LabelFactory.Create(Context, BLL.MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
            _label.SetTextColor(_tintColor);
            _label.Gravity = GravityFlags.Center;
            _label.Text = _labelText;
            AddViewWithId(_label);
            ANLayoutConstraints.Activate(
                _label.ConstrainWrap(),
                _label.ConstrainCenter()
            );

            var leftView = new FrameLayout(Context);
            leftView.SetBackgroundColor(_tintColor);
            // Only the lines are faded; the label text uses the full tint color.
            leftView.Alpha = 0.75f;
            AddViewWithId(leftView);
            ANLayoutConstraints.Activate(
                leftView.ConstrainLeft(),
                leftView.Constrain(ConstraintAnchor.Right, _label, ConstraintAnchor.Left, 20.Px()),
                leftView.ConstrainHeight(1.Px()),
                leftView.ConstrainCenterY()                
            );

            var rightView = new FrameLayout(Context);
            rightView.SetBackgroundColor(_tintColor);
            rightView.Alpha = 0.75f;
            AddViewWithId(rightView);
            ANLayoutConstraints.Activate(
                rightView.ConstrainRight(),
                rightView.Constrain(ConstraintAnchor.Left, _label, ConstraintAnchor.Right, 20.Px()),
                rightView.ConstrainHeight(1.Px()),
                rightView.ConstrainCenterY()
            );
        }
    }
}
