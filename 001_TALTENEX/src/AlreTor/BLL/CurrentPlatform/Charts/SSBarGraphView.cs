/*
 * Renders a bar graph on Android by turning each data point of an SSBarGraphViewModel into a
 * colored child view placed with ConstraintLayout constraints. Update rebuilds everything:
 * ClearView removes and disposes the previous children, then FillView creates one DataPointView
 * per point and lays it out according to the view model's BarOrientation and StackingStyle. Bar
 * sizes come from each point's PercentageSpan, and horizontal or side-by-side bars start at guides
 * taken from PercentageStart or from the point's index. The dataPointViews list is shared between
 * the fill and clear steps so that repeated updates do not stack old bars.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Java.IO;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Charts;
using AlreTor.BLL.Charts.ViewModels;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.ViewModels;
using ScaleType = Android.Widget.ImageView.ScaleType;
using AlreTor.BLL.CurrentPlatform.Dialogs;

namespace AlreTor.BLL.CurrentPlatform.Charts;

public class SSBarGraphView : SSConstraintLayout, IViewFor<SSBarGraphViewModel>
{
    public SSBarGraphViewModel ViewModel { get; set; }
    object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (SSBarGraphViewModel)value; }

    /// <summary>
    /// Passed to every DataPointView to choose how its value label is pinned. It is read only in
    /// FillView, so a change shows after the next Update.
    /// </summary>
    public bool AlignToEdges { get; set; }

    /// <summary>
    /// Horizontal bars use this as their height and inline vertical bars as their width.
    /// Side-by-side bars split it by integer division among the points, e.g. 60 with 4 points gives
    /// 15 each.
    /// </summary>
    public int BarThickness { get; set; } = 35.Px();

    public SSBarGraphView(Context context) : this(context, Orientation.Vertical) { }

    /// <summary>
    /// Holds the children made by the last FillView so that ClearView can remove and dispose them
    /// before a rebuild.
    /// </summary>
    List<DataPointView> dataPointViews = new List<DataPointView>();

    public SSBarGraphView(Context context, Orientation barOrientation) : base(context)
    {
        // Only this constructor calls AddDefaultConstraintSetIfNeeded before InitView; the other
        // constructors go straight to InitView.
        AddDefaultConstraintSetIfNeeded();
        InitView(barOrientation);
    }

    public SSBarGraphView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
        InitView(Orientation.Vertical);
    }
    public SSBarGraphView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        InitView(Orientation.Vertical);
    }
    public SSBarGraphView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        InitView(Orientation.Vertical);
    }
    protected override void SetupRXValueObservables() { }

    void InitView(Orientation barOrientation)
    {
        // Replaces any existing view model with a new one for the given orientation, and SetupRX
        // runs only after this assignment.
        ViewModel = new SSBarGraphViewModel(barOrientation);
        SetupRX();
    }

    void FillView()
    {
        ClearView();
        // A fresh Guid names a new constraint set on each fill, and the X guides below are
        // requested under the same name.
        var csName = Guid.NewGuid().ToString();
        var cs = GetConstraintSet(csName, true);
        int c = 0;
        double prevPercentageSpan = 0;

        ViewModel.DataPoints.ForEach(x =>
        {
            // c counts points from 1, so with three points the first has first true and the third
            // has last true. With a single point, both are true.
            bool first = ++c == 1, last = c == ViewModel.DataPoints.Count;
            var dpv = new DataPointView(Context, first, last, ViewModel.BarOrientation, AlignToEdges);
            dpv.Id = NextControlId();
            dpv.SetBackgroundColor(x.FillColor.ToColor());

            if (ViewModel.ShowValueText)
            {
                // ShowRoundedValues switches the label to the ToInt form of the value; otherwise
                // the full double text is shown.
                dpv.ValueLabel.Text = ViewModel.ShowRoundedValues ? x.Value.ToInt().ToString() : x.Value.ToString();
                dpv.ValueLabel.Visible();
            }
            else
            {
                dpv.ValueLabel.Gone();
            }

            dataPointViews.Add(dpv);

            switch (ViewModel.BarOrientation)
            {
                case Orientation.Horizontal:
                    {
                        AddView(dpv);
                        if (first)
                            dpv.StartConstraintGuideId = GetXGuideAtPercent(0, csName);
                        else
                        {
                            // A later horizontal bar starts at the guide for its PercentageStart
                            // rounded up, e.g. 24.3 gives the 25% guide. The first bar always
                            // starts at 0%.
                            var guidePerc = x.PercentageStart.Ceilinged().ToInt();
                            dpv.StartConstraintGuideId = GetXGuideAtPercent(guidePerc, csName);
                        }

                        cs.With(constraints =>
                        {
                            // The width is a fraction of the parent, e.g. a PercentageSpan of 25
                            // gives 0.25.
                            constraints.ConstrainPercentWidth(dpv.Id, (float)x.PercentageSpan/100f);                                                        
                            constraints.ConstrainHeight(dpv.Id, BarThickness);
                            constraints.Connect(dpv.Id, ConstraintSet.Start, dpv.StartConstraintGuideId, ConstraintSet.End);
                        });
                    }
                    break;

                case Orientation.Vertical:
                    double pSpan = x.PercentageSpan;
                    // When values are rounded, the span is also rounded up before it becomes a
                    // fraction, e.g. 33.2 becomes 34 and then 0.34 of the parent height.
                    if(ViewModel.ShowRoundedValues)
                        pSpan = pSpan.Ceilinged();
                    pSpan = pSpan / 100;
                    switch (ViewModel.StackingStyle)
                    {
                        case BarGraphStackingStyle.Inline:
                            AddView(dpv);
                            if (first)
                                dpv.StartConstraintGuideId = GetYGuideAtPercent(100);

                            cs.With(constraints =>
                            {
                                constraints.ConstrainPercentHeight(dpv.Id, (float)pSpan);
                                constraints.ConstrainWidth(dpv, BarThickness);
                                // Connecting to id 0, the ConstraintSet parent id, anchors each
                                // bar to the bottom of the graph so it grows upward.
                                constraints.Connect(dpv.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                            });
                            break;

                        case BarGraphStackingStyle.SideBySide:
                            AddView(dpv);
                            if (first)
                                dpv.StartConstraintGuideId = GetXGuideAtPercent(0, csName);
                            else
                            {
                                // A later side-by-side bar takes its start guide from
                                // NumberExtensions.Fractions, called with 100, its zero-based
                                // index c - 1 and the point count.
                                var guidePerc = NumberExtensions.Fractions(100, c - 1, ViewModel.DataPoints.Count);
                                dpv.StartConstraintGuideId = GetXGuideAtPercent(guidePerc, csName);
                            }

                            cs.With(constraints =>
                            {
                                constraints.Connect(dpv.Id, ConstraintSet.Start, dpv.StartConstraintGuideId, ConstraintSet.Start);
                                constraints.Connect(dpv.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);                          
                                constraints.ConstrainPercentHeight(dpv.Id, (float)pSpan);
                                constraints.ConstrainWidth(dpv, BarThickness/ViewModel.DataPoints.Count);                                
                            });
                            break;                    
                    }
                    break;
            }

            prevPercentageSpan = x.PercentageSpan;
        });

        // The constraints gathered for every bar are applied together, once all children have been
        // added.
        cs.ApplyTo(this);
    }

    void ClearView()
    {
        // The null-conditional calls make this a no-op if the list is null. Each child is removed
        // from the layout before it is disposed.
        dataPointViews?.ForEach(x =>
        {
            RemoveView(x);
            x.Dispose();
        });
        dataPointViews?.Clear();
    }
    
    void ShowNoContent()
    {
        // Uses a light grey rounded background, and adds a border only when BorderColor is set;
        // its width is converted with ToInt and then Px.
        if(ViewModel.BorderColor == null)
            Background = ShapeFactory.RoundedRect.CreateDrawable(new Color(230, 230, 230), 0);
        else
            Background = ShapeFactory.RoundedRect.CreateDrawable(new Color(230, 230, 230), ViewModel.BorderColor.ToColor(), ViewModel.BorderWidth.ToInt().Px(), 0);
    }

    public void Update()
    {
        // This is the public way to redraw after the view model's data changes.
        FillView();
    }

    #region Child Types

    /// <summary>
    /// One bar segment whose background shows the point's color, with a centered single-line white
    /// value label on top.
    /// </summary>
    class DataPointView : SSConstraintLayout
    {
        public TextView ValueLabel { get; private set; }
        public int StartConstraintGuideId { get; set; }

        public DataPointView(Context context, bool isFirst, bool isLast, Orientation barOrientation, bool alignToEdges) : base(context, true)
        {
            ValueLabel = new TextView(Context);
            ValueLabel.SetTextColor(Color.White);
            ValueLabel.SetSingleLine((true));
            ValueLabel.Gravity = GravityFlags.Center;
            ValueLabel.Id = NextControlId();
            ValueLabel.Text = "0";

            AddView(ValueLabel);

            DefaultConstraintSet.With(x =>
            {
                x.ConstrainWidth(ValueLabel, LP.WrapContent);
                x.ConstrainHeight(ValueLabel, LP.WrapContent);

                // Connecting the label's top and bottom to the parent centers it vertically in the
                // bar.
                x.Connect(ValueLabel.Id, ConstraintSet.Top, 0, ConstraintSet.Top);
                x.Connect(ValueLabel.Id, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);

                if (!alignToEdges)
                {
                    x.Connect(ValueLabel.Id, ConstraintSet.Start, 0, ConstraintSet.Start);
                    x.Connect(ValueLabel.Id, ConstraintSet.End, 0, ConstraintSet.End);
                }
                else
                {
                    // With edge alignment, the first and middle bars pin the label 10px from the
                    // start, and the last and middle bars pin it 10px from the end. A single bar
                    // is both first and last, so it gets both margins.
                    if (isFirst || (!isFirst && !isLast))
                        x.Connect(ValueLabel.Id, ConstraintSet.Start, 0, ConstraintSet.Start, 10.Px());
                    if (isLast || (!isFirst && !isLast))
                        x.Connect(ValueLabel.Id, ConstraintSet.End, 0, ConstraintSet.End, 10.Px());
                }

                x.ApplyTo(this);
            });
        }
    }

    #endregion
}
