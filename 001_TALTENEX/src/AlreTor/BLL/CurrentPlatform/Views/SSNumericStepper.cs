/*
 * Provides a minus/plus stepper. InitView lays out two tappable areas, each holding a grey rounded
 * visual with a bold sign. Their clicks change ViewModel.Value within MinValue and MaxValue and
 * report the new value through ValueChanged. StepperButtonVisual dims itself while pressed and
 * raises its own click on release. Every constructor ends in InitView, which creates a fresh view
 * model, so the model exists before MinValue or the handlers are used.
 */
namespace AlreTor.BLL.CurrentPlatform.Views;

using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Geometry;
using static Android.Widget.RelativeLayout;
using Orientation = Android.Widget.Orientation;

public class SSNumericStepper : LinearLayout
{
    SSNumericStepperViewModel viewModel;
    public SSNumericStepperViewModel ViewModel => viewModel;

    int minValue = 0;
    public int MinValue
    {
        get { return minValue; }
        set
        {
            // Raising the minimum pulls the current value up to it, and lowering it leaves the
            // value alone; neither case calls ValueChanged.
            minValue = value;
            if (ViewModel.Value < value)
            {
                ViewModel.Value = value;
            }
        }
    }
    /// <summary>
    /// Checked only by the plus click; values set directly on ViewModel are not bounded.
    /// </summary>
    public int MaxValue { get; set; } = int.MaxValue;

    public Action<int> ValueChanged { get; set; }

    LinearLayout contentView;

    public SSNumericStepper(Context context, Orientation orientation) : base(context)
    {
        this.Orientation = orientation;
        InitView();
    }

    bool displayValue = false;

    public SSNumericStepper(Context context, Orientation orientation, bool displayValue) : base(context)
    {
        this.displayValue = displayValue;
        this.Orientation = orientation;
        InitView();
    }

    //Java constructors
    public SSNumericStepper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
        // Constructors that take no orientation argument default to horizontal.
        this.Orientation = Orientation.Horizontal;
        InitView();
    }

    public SSNumericStepper(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        this.Orientation = Orientation.Horizontal;
        InitView();
    }

    public SSNumericStepper(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        this.Orientation = Orientation.Horizontal;
        InitView();
    }

    public SSNumericStepper(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
    {
        this.Orientation = Orientation.Horizontal;
        InitView();
    }

    FrameLayout plusVisual;
    FrameLayout minusVisual;
    RelativeLayout plusButton;
    RelativeLayout minusButton;

    private void InitView()
    {
        viewModel = new SSNumericStepperViewModel();

        // Minus is added first, so it comes before plus in the chosen orientation, and its 1-pixel
        // margin leaves a gap between the two.
        minusButton = new RelativeLayout(Context);
        this.AddView(minusButton);
        minusButton.SetLinearLayoutParameters(55.Pixels(), 45.Pixels(), new Margins(0, 0, 1.Pixels(), 0));

        minusButton.Click += MinusButton_Click;
        minusVisual = new StepperButtonVisual(Context, false);
        minusButton.AddView(minusVisual);
        // The minus visual hugs its button's right edge and the plus visual keeps to its button's
        // left edge, so the two visuals sit side by side across the gap.
        minusVisual.SetRelativeLayoutParameters(45.Pixels(), 32.Pixels(),
            new LayoutRuleInfo(LayoutRules.CenterVertical),
            new LayoutRuleInfo(LayoutRules.AlignParentRight));
        // The visual needs the handler as well, because its PerformClick on release raises Click
        // on the visual itself, not on the button behind it.
        minusVisual.Click += MinusButton_Click;

        plusButton = new RelativeLayout(Context);
        this.AddView(plusButton);
        plusButton.SetLinearLayoutParameters(55.Pixels(), 45.Pixels());

        plusButton.Click += PlusButton_Click;
        plusVisual = new StepperButtonVisual(Context, true);
        plusButton.AddView(plusVisual);
        plusVisual.SetRelativeLayoutParameters(45.Pixels(), 32.Pixels(), new LayoutRuleInfo(LayoutRules.CenterVertical));
        plusVisual.Click += PlusButton_Click;
    }

    /// <summary>
    /// Decrements only while the value is above MinValue. For example, with MinValue 0, a value of
    /// 1 becomes 0 and ValueChanged receives 0; a further tap does nothing.
    /// </summary>
    void MinusButton_Click(object sender, EventArgs e)
    {
        if (ViewModel.Value > MinValue)
        {
            ViewModel.Value--;
            ValueChanged?.Invoke(ViewModel.Value);
        }
    }

    /// <summary>
    /// Mirrors the minus handler and stops at MaxValue.
    /// </summary>
    void PlusButton_Click(object sender, EventArgs e)
    {
        if (ViewModel.Value < MaxValue)
        {
            ViewModel.Value++;
            ValueChanged?.Invoke(ViewModel.Value);
        }
    }
}

/// <summary>
/// A grey rounded tile with a centred bold sign. Plus and minus get mirrored corner radii so the
/// pair reads as one control.
/// </summary>
class StepperButtonVisual : FrameLayout
{
    public StepperButtonVisual(Context context, bool plus) : base(context)
    {
        this.Touch += HandleTouch;
        var cornerRadius = 8.Pixels();
        Android.Graphics.Color gray = new Android.Graphics.Color(238, 238, 238);
        if (plus)
        {
            this.SetRoundedBackground(gray, 0, cornerRadius, cornerRadius, 0);
            var label = new TextView(Context);
            label.Gravity = GravityFlags.Center;
            label.MakeBold();
            label.SetTextSize(ComplexUnitType.Sp, 14);
            label.Text = "+";
            label.SetTextColor(Color.Black);
            this.AddView(label);
            label.FillLayout();
        }
        else
        {
            this.SetRoundedBackground(gray, cornerRadius, 0, 0, cornerRadius);
            var label = new TextView(Context);
            label.Gravity = GravityFlags.Center;
            label.MakeBold();
            label.SetTextSize(ComplexUnitType.Sp, 14);
            label.Text = "-";
            label.SetTextColor(Color.Black);
            this.AddView(label);
            label.FillLayout();
        }
    }

    /// <summary>
    /// Down dims the tile to half alpha, Up restores it and fires the click, and Cancel only
    /// restores it; other actions leave the look unchanged.
    /// </summary>
    private void HandleTouch(object sender, View.TouchEventArgs e)
    {
        switch (e.Event.Action)
        {
            case MotionEventActions.Cancel:
                ShowReleased();
                break;
            case MotionEventActions.Down:
                ShowPressed();
                break;
            case MotionEventActions.Up:
                ShowReleased();
                this.PerformClick();
                break;
        }
    }

    private void ShowPressed()
    {
        this.Alpha = 0.5f;
    }

    private void ShowReleased()
    {
        this.Alpha = 1;
    }
}

public class SSNumericStepperViewModel : ReactiveObject
{
    int stepperValue = 0;
    public int Value
    {
        get { return stepperValue; }
        // RaiseAndSetIfChanged notifies observers only when the value actually changes.
        set { this.RaiseAndSetIfChanged(ref stepperValue, value); }
    }
}
