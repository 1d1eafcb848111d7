/*
 * Row view that shows a gray title label and a black value label, either side by side or stacked.
 * The constructor stores the orientation, then InitView creates both labels inside an inner
 * container, and ConstraintViews lays them out. This order matters because the constraints refer
 * to labels that InitView must already have created. Subclasses can override either step, and
 * labelsLayout is already set when they run.
 */
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FDK
{
    public class FDKInfoItemView : SSConstraintLayout
    {
        /// <summary>
        /// Holds both labels; the outer view only positions this container.
        /// </summary>
        protected SSConstraintLayout titleLabelsContainer;
        protected FDKLabel titleLabel;
        protected FDKLabel valueLabel;
        private Orientation labelsLayout;

        public FDKLabel TitleLabel => this.titleLabel;
        public FDKLabel ValueLabel => this.valueLabel;

        /// <summary>
        /// Title and Value read and write the label text directly, so they depend on InitView
        /// having created the labels.
        /// </summary>
        public string Title
        {
            get { return this.titleLabel.Text; }
            set { this.titleLabel.Text = value; }
        }

        public string Value
        {
            get { return this.valueLabel.Text; }
            set { this.valueLabel.Text = value; }
        }


        /// <summary>
        /// Starts with empty texts, which can be filled in later through Title and Value.
        /// </summary>
        public FDKInfoItemView(Context context, Orientation labelsLayout) : this(context, string.Empty, string.Empty,
            labelsLayout)
        {
        }

        public FDKInfoItemView(Context context, string titleText, string valueText, Orientation labelsLayout) : base(
            context)
        {
            // Assigned before the virtual calls so that ConstraintViews, and any overrides, can
            // branch on it.
            this.labelsLayout = labelsLayout;
            this.InitView(titleText, valueText);
            this.ConstraintViews();
        }

        
        protected virtual void InitView(string titleText, string valueText)
        {
            titleLabelsContainer = new SSConstraintLayout(this.Context);
            this.AddViewWithId(titleLabelsContainer);

            // Both labels use regular weight at size 15, left-aligned and multiline; only their
            // colors differ.
            titleLabel = new FDKLabel(this.Context, MontserratFontWeight.Regular, 15f, true)
            {
                Gravity = GravityFlags.Left
            };
            titleLabel.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            titleLabel.Text = titleText;
            titleLabelsContainer.AddViewWithId(titleLabel);

            valueLabel = new FDKLabel(this.Context, MontserratFontWeight.Regular, 15f, true)
            {
                Gravity = GravityFlags.Left
            };
            valueLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            valueLabel.Text = valueText;
            titleLabelsContainer.AddViewWithId(valueLabel);
        }

        protected virtual void ConstraintViews()
        {
            // In the horizontal layout, widths are fractions of the screen width, not the
            // container width. The title takes 55% on the left and the value 45% on the right,
            // both aligned to the top; on a 1000 px wide screen that gives 550 and 450.
            if (labelsLayout == Orientation.Horizontal)
            {
                titleLabelsContainer.DefaultConstraintSet.With(cs =>
                {
                    cs.ConstrainWidth(titleLabel, AlreTor.BLL.CurrentPlatform.Screen.Width.Percent(55));
                    cs.ConstrainWrapHeight(titleLabel);
                    cs.ConstrainMinHeight(titleLabel, 15);
                    cs.ConstrainToParent(titleLabel, ConstraintAnchor.Left);
                    cs.ConstrainToParent(titleLabel, ConstraintAnchor.Top);

                    cs.ConstrainWidth(valueLabel, AlreTor.BLL.CurrentPlatform.Screen.Width.Percent(45));
                    cs.ConstrainWrapHeight(valueLabel);
                    cs.ConstrainToParent(valueLabel, ConstraintAnchor.Right);
                    cs.ConstrainToParent(valueLabel, ConstraintAnchor.Top);
                    cs.ConstrainMinHeight(valueLabel, 15);
                    cs.ApplyTo(titleLabelsContainer);
                });
            }
            else
            {
                // In the vertical layout, the title spans the container width, and the value sits
                // 3.Px() below the title's bottom, aligned left.
                titleLabelsContainer.DefaultConstraintSet.With(cs =>
                {
                    cs.ConstrainWrapHeight(titleLabel);
                    cs.ConstrainMinHeight(titleLabel, 15);
                    cs.ConstrainToParent(titleLabel, ConstraintAnchor.Right);
                    cs.ConstrainToParent(titleLabel, ConstraintAnchor.Left);
                    cs.ConstrainToParent(titleLabel, ConstraintAnchor.Top);
                    cs.ConstrainToParent(titleLabel, ConstraintAnchor.Right);

                    cs.ConstrainWrapHeight(valueLabel);
                    cs.ConstrainToParent(valueLabel, ConstraintAnchor.Left);
                    cs.Constrain(valueLabel, ConstraintAnchor.Top, titleLabel, ConstraintAnchor.Bottom, 3.Px());
                    cs.ConstrainMinHeight(valueLabel, 15);
                    cs.ApplyTo(titleLabelsContainer);
                });
            }

            // The container takes the full width of this view at the top and wraps its height, so
            // the row grows with multiline text.
            DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainWrapHeight(titleLabelsContainer);
                cs.ConstrainToParent(titleLabelsContainer, ConstraintAnchor.Right);
                cs.ConstrainToParent(titleLabelsContainer, ConstraintAnchor.Left);
                cs.ConstrainToParent(titleLabelsContainer, ConstraintAnchor.Top);
                cs.ApplyTo(this);
            });
        }

        /// <summary>
        /// Selects the side-by-side or the stacked branch in ConstraintViews.
        /// </summary>
        public enum Orientation
        {
            Horizontal,
            Vertical
        }
    }
}
