/*
 * Draws a pill-shaped count badge. Build creates the rounded background and a centred label.
 * AddToView builds the badge on first use, attaches it to a parent and positions it at the
 * parent's top edge. Colours, sizes and stroke are read only by Build, so they must be set before
 * the first AddToView. Text and TextColor also update a label that is already built.
 */
namespace AlreTor.BLL.CurrentPlatform.Views;

using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.Charts;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.Geometry;
using static Android.Widget.RelativeLayout;

public class SSNotificationBadge : RelativeLayout
{
    string text;
    TextView label;

    public TextView Label { get { return label; } }

    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            if (label != null)
            {
                label.Text = text;
            }
        }
    }

    Color textColor = Color.White;
    public Color TextColor
    {
        get { return textColor; }
        set
        {
            textColor = value;
            if (label != null)
            {
                label.SetTextColor(value);
            }
        }
    }

    public int TextSize { get; set; } = 12;

    public int StrokeWidth { get; set; } = 0;

    public int BaseSize { get; set; } = 20.Px();

    public float Number
    {
        // float.Parse throws when Text is null or not a number.
        get { return float.Parse(text); }
        set
        {
            Text = value.ToString();
        }
    }

    public Color BadgeColor { get; set; } = Color.Red;

    public Color StrokeColor { get; set; } = Color.White;

    public int HorizontalAdjustment { get; set; } = 0;

    public int VerticalAdjustment { get; set; } = 0;

    public VerticalAlignment VerticalAlign { get; set; }

    public SSNotificationBadge(Context context) : base(context)
    {
    }

    public SSNotificationBadge Build()
    {
        // The corner radius is half of BaseSize rounded up; for example, 20 pixels gives 10, so a
        // one-character badge is a circle. A stroke is drawn only when StrokeWidth is positive.
        this.Background = StrokeWidth > 0 ? ShapeFactory.RoundedRect.CreateDrawable(BadgeColor, StrokeColor, StrokeWidth, (BaseSize / 2f).CeilingedInt()) : ShapeFactory.RoundedRect.CreateDrawable(BadgeColor, (BaseSize / 2f).CeilingedInt());
        var labelFactory = new AlreTor.BLL.CurrentPlatform.Factories.TextViewFactory<RelativeLayout.LayoutParams>();
        label = labelFactory.Create(this.Context, text ?? "", 0, 0, 0, TextColor, TextSize, false, GravityFlags.Center, false);
        this.AddView(label);
        label.SetRelativeLayoutParameters(LP.WrapContent, LP.MatchParent);
        label.SetPaddingHorizontal(5.Px());
        // A minimum width of BaseSize keeps short text circular, while longer text widens the
        // badge, with 5 pixels of padding on each side.
        label.SetMinimumWidth(BaseSize);
        return this;
    }

    public void AddToView(ViewGroup view)
    {
        // Build runs only once; later calls reuse the label and background built the first time.
        if (label == null)
        {
            Build();
        }
        view.Add(this);
        if (view is SSConstraintLayout)
        {
            // An adjustment of 0 pins the badge to the top-right. Any other value places its left
            // edge that many pixels right of a guide at 50% of the width.
            if (HorizontalAdjustment == 0)
            {
                ANLayoutConstraints.Activate(new ANLayoutConstraint[]
                {
                    this.ConstrainTop(VerticalAdjustment),
                    this.ConstrainRight(),
                    this.ConstrainHeight(BaseSize)
                });
            }
            else
            {
                var guide = (view as SSConstraintLayout).GetGuideAtPercent(Axis.X, 50);
                ANLayoutConstraints.Activate(new ANLayoutConstraint[]
                {
                    this.ConstrainTop(VerticalAdjustment),
                    this.Constrain(ConstraintAnchor.Left, guide, ConstraintAnchor.Left, HorizontalAdjustment),
                    this.ConstrainHeight(BaseSize)
                });
            }
        }
        else if (view is RelativeLayout)
        {
            // The same rule applies to a RelativeLayout parent, and the top margin carries
            // VerticalAdjustment.
            if (HorizontalAdjustment == 0)
            {
                this.SetRelativeLayoutParameters(LP.WrapContent, BaseSize, new Margins(0, VerticalAdjustment, 0, 0),
                    new LayoutRuleInfo(LayoutRules.AlignParentTop),
                    new LayoutRuleInfo(LayoutRules.AlignParentRight));
            }
            else
            {
                // A 1x1 anchor centred horizontally gives the RightOf rule a point at the parent's
                // centre. The fixed Id lets the rule refer to the anchor, and each call adds
                // another anchor.
                var labelContainer = new FrameLayout(Context);
                labelContainer.Id = int.MaxValue - 1;
                view.AddView(labelContainer);
                var width = 1;
                var height = 1;
                labelContainer.SetRelativeLayoutParameters(width, height, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
                this.SetRelativeLayoutParameters(LP.WrapContent, BaseSize, new Margins(HorizontalAdjustment, VerticalAdjustment, 0, 0),
                    new LayoutRuleInfo(LayoutRules.AlignParentTop),
                    new LayoutRuleInfo(LayoutRules.RightOf, labelContainer));
            }

        }
    }
}
