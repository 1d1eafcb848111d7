/*
 * Builds a bar chart on Android by placing one bar-graph view per category group inside the plot
 * area inherited from SSChartView. UpdateChart first runs the base update. It then removes bar
 * views left from an earlier call and walks the groups from CategoryGroupsByTitle in order. Each
 * group gets a new view with an id, which is added to Plot and constrained by the plot's
 * DefaultConstraintSet to a vertical guide at the group's X position, spanning the full plot
 * height. The view is then filled with the group's points, stacked on a collection scaled to the Y
 * axis length.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using AndroidX.Core.View;
using System.Runtime.CompilerServices;
using AndroidX.ConstraintLayout.Widget;
using System.Linq;
using AlreTor.BLL.Charts;
using static AndroidX.ConstraintLayout.Widget.ConstraintLayout;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform.Views;

namespace AlreTor.BLL.CurrentPlatform.Charts
{
    public class SSBarChartView : SSChartView
    {
        public BarGraphStackingStyle StackingStyle { get; set; }
        public bool ShowBarGraphValueText { get; set; } = true;
        public int BarThickness { get; set; } = 35.Px();

        public SSBarChartView(Context context) : base(context) { }
        public SSBarChartView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public SSBarChartView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SSBarChartView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected override void InitModel()
        {
			Model = new SSChartModel(Chart.Bar);
		}

        protected override void InitChart()
        {
            SetClipChildren(false);
		}

        public override void UpdateChart(SSChartDataPoint[] dataPoints)
        {
            base.UpdateChart(dataPoints);

            // Bars from a previous update are removed first, so repeated calls do not pile
            // duplicate bars onto the plot.
            Plot.Children().Where(x => x is SSBarGraphView).ForEach(x =>
            {
                Plot.RemoveView(x);
            });

            var index = 0;
            dataPoints.CategoryGroupsByTitle().ForEach(x => {
                // The index is incremented before use, so the first group is placed at position 1,
                // not 0; with three X scale entries, the groups map to positions 1, 2 and 3.
                index++;

                var barGraph = new SSBarGraphView(Context);
                barGraph.BarThickness = BarThickness;
                barGraph.ViewModel.ShowValueText = ShowBarGraphValueText;
                barGraph.ViewModel.StackingStyle = StackingStyle;
                // A fresh id is required because ConstraintSet refers to views by id, not by
                // reference.
                barGraph.Id = NextControlId();
                Plot.Add(barGraph);

                var viewId = barGraph.Id;
                var xPos = SSChartModel.GetPlotPosition(index, Model.XAxisScale.Length, Axis.X);
                // The plot position is rounded to a whole percent to pick a guide, so nearby
                // positions can share the same guide.
                var xGuide = Plot.GetXGuideAtPercent((int)xPos.Rounded());

                Plot.DefaultConstraintSet.With(a =>
                {
                    a.ConstrainWidth(barGraph, barGraph.BarThickness);
                    // A height of 0 is ConstraintSet's match-constraint size, so the bar stretches
                    // between the top and bottom connections below.
                    a.ConstrainHeight(barGraph, 0);
                    // Tying both left and right edges to the same guide centres the bar on that
                    // guide at its fixed BarThickness width.
                    a.Connect(viewId, ConstraintSet.Left, xGuide, ConstraintSet.Left);
                    a.Connect(viewId, ConstraintSet.Right, xGuide, ConstraintSet.Right);
                    // Id 0 is ConstraintSet's parent id, so the bar is bound to the plot's own top
                    // and bottom.
                    a.Connect(viewId, ConstraintSet.Top, 0, ConstraintSet.Top);
                    a.Connect(viewId, ConstraintSet.Bottom, 0, ConstraintSet.Bottom);
                    a.ApplyTo(Plot);
                });

                var barGraphCollection = new SSChartDataPointCollection().SetScale(Model.YAxisScale.Length);

                x.ToList().ForEach(y =>
                {
                    barGraphCollection.AddDataPoint(y);
                });

                barGraph.ViewModel.AddDataPoints(barGraphCollection.GetStack());

                barGraph.Update();
            });
        }
    }
}
