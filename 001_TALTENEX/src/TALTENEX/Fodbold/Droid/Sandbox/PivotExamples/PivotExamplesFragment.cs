/*
 * Demo page that stacks six containers. Each holds a half-transparent white view rotated 15
 * degrees around a different pivot, and the view draws a black dot at that pivot. All are built
 * once, on first start. Each container is centred, half the screen wide and 50px tall. The first
 * sits 30px from the top and each later one 70px below the one before, which _containers keeps
 * track of.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.Sandbox.PivotExamples;

public class PivotExamplesFragment : FragmentBase
{
    /// <summary>
    /// Containers in creation order; the last one anchors the next container's top constraint.
    /// </summary>
    private List<ViewGroup> _containers = new List<ViewGroup>();

    public PivotExamplesFragment() : base()
    {
        PageBackgroundColor = AppColor.BackgroundGray.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
        Mode = PageMode.Normal;
        AutoRevealPageTopBackgroundImage = false;
        UIFeatures = Array.Empty<UIFeature>();
    }

    protected override void OnFirstStart()
    {
        base.OnFirstStart();
        SafeView.SetBackgroundColor(AppColor.FootballBlack.Color);

        SetDefaultNavigationBarButtons();

        InitView();
    }

    private void InitView()
    {
        // int.MinValue for both coordinates makes GetPivView leave the pivot unset, so the view
        // keeps its default pivot.
        GetPivView(15, int.MinValue, int.MinValue); // Default anchor point
        GetPivView(15, 0, 0);
        // The view fills a container that is half the screen wide, so 25% of the screen width is
        // the view's horizontal centre. Example: on a 1000px screen the view is 500px wide and the
        // pivot x is 250. At 50% the pivot sits on the right edge.
        GetPivView(15, Screen.Width.Percent(25), 0);
        GetPivView(15, Screen.Width.Percent(50), 0);
        GetPivView(15, 0, 25f.Px());
        GetPivView(15, 0, 50f.Px());
    }

    private ViewGroup GetPivView(float rotation = 0, float pivX = 0, float pivY = 0)
    {
        // The same height is used for the view and for the container's height constraint.
        var pivViewLayoutHeight = 50.Px();

        var pivViewContainerLayout = new RelativeLayout(Context);
        SafeView.Add(pivViewContainerLayout);
        pivViewContainerLayout.SetBackgroundColor(AppColor.Magenta.Color);

        var pivView = new PivotView(Context);
        pivView.Id = NextControlId();
        pivView.SetBackgroundColor(AppColor.White.Color);
        pivViewContainerLayout.Add(pivView);

        pivView.SetRelativeLayoutParameters(LP.MatchParent, pivViewLayoutHeight, new LayoutRuleInfo(LayoutRules.AlignParentTop), new LayoutRuleInfo(LayoutRules.AlignParentLeft));
        // int.MinValue is the marker for "leave this pivot coordinate unchanged"; any larger value
        // is applied.
        if (pivX > int.MinValue)
        {
            pivView.PivotX = pivX;
        }

        if (pivY > int.MinValue)
        {
            pivView.PivotY = pivY;
        }
        pivView.Rotation = rotation;
        pivView.Alpha = 0.5f;

        // The first container goes 30px below the top of SafeView, and each later one 70px below
        // the last container in the list. The list is appended to only after this check.
        var keepLayoutConstraint = _containers.Any() ? pivViewContainerLayout.ConstrainTopToBottom(_containers.Last(), 70.Px()) : pivViewContainerLayout.ConstrainTop(30.Px());
        _containers.Add(pivViewContainerLayout);
        new[] {
            pivViewContainerLayout.ConstrainCenterX(),
            pivViewContainerLayout.ConstrainWidth(Screen.HalfWidth),
            pivViewContainerLayout.ConstrainHeight(pivViewLayoutHeight),
            keepLayoutConstraint
        }.Activate();

        // SafeView stops clipping its children and its padding area; this is set again on every
        // call.
        SafeView.SetClipChildren(false);
        SafeView.ClipToPadding = false;

        return pivViewContainerLayout;
    }
}

public class PivotView : FrameLayout
{
    public PivotView(Android.Content.Context context) : base(context) {}

    /// <summary>
    /// Draws a filled black circle of radius 10 at the current pivot, in the view's own
    /// coordinates, so the dot rotates with the view and marks its rotation point.
    /// </summary>
    protected override void OnDraw(Canvas? canvas)
    {
        base.OnDraw(canvas);

        var pivX = PivotX;
        var pivY = PivotY;

        var paint = new Paint();
        paint.SetColor(Color.Black);
        paint.SetStyle(Paint.Style.Fill);

        canvas.DrawCircle(pivX, pivY, 10f, paint);
    }
}
