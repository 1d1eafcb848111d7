/*
 * Builds a vertical form from stacked rows. FormGroupView appends section headers, elements and
 * spacers in call order, and gives headers and elements full width with 10.Px() left and right
 * margins. It can also enable or disable all its direct children at once. Each section header is a
 * light grey pill-shaped label. Its IsEnabled setter adds a round indicator the first time it is
 * set and shows the indicator's inner dot only while enabled.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.Geometry;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements
{
    public class FormGroupView : LinearLayout
    {
        public FormGroupView(Context context) : base(context)
        {
            this.Orientation = Orientation.Vertical;
        }

        public void AddSectionHeader(string title)
        {
            this.AddSectionHeader(title, 10.Px(), 10.Px());
        }
        
        public void AddSectionHeader(string title, int spaceAbove, int spaceBelow)
        {
            FormGroupViewSectionHeader header = new FormGroupViewSectionHeader(Context, title);
            this.AddView(header);
            // The header's own Height of 28.Px() sets its row height, and spaceAbove and
            // spaceBelow become its top and bottom margins.
            header.SetLinearLayoutParameters(LP.MatchParent, header.Height, new Margins(10.Px(), spaceAbove, 10.Px(), spaceBelow));
        }

        public void AddElement(Android.Views.View element)
        {
            this.AddView(element);
            // The height here wraps the content; the overloads below fix the height and can also
            // add top and bottom margins.
            element.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px(), 0, 10.Px(), 0));
        }
        public void AddElement(Android.Views.View element, int elementHeight)
        {
            this.AddView(element);
            element.SetLinearLayoutParameters(LP.MatchParent, elementHeight, new Margins(10.Px(), 0, 10.Px(), 0));
        }
        
        public void AddElement(Android.Views.View element, int elementHeight, int topMargin, int bottomMargin)
        {
            this.AddView(element);
            element.SetLinearLayoutParameters(LP.MatchParent, elementHeight, new Margins(10.Px(), topMargin, 10.Px(), bottomMargin));
        }

        public void AddSpacer(int space)
        {
            FrameLayout spacerLayout = new FrameLayout(Context);
            // Spacer frames get no side margins, and space is used as their full height in pixels,
            // exactly as passed.
            spacerLayout.SetLinearLayoutParameters(LP.MatchParent, space);
            this.AddView(spacerLayout);
        }
        
        public RelativeLayout AddRelativeLayout()
        {
            var layout = new RelativeLayout(Context);
            // Added through AddElement, so the layout gets the usual side margins and a
            // wrap-content height.
            this.AddElement(layout);
            return layout;
        }

        public void Enable()
        {
            // Only direct children are changed, and a null child list is skipped. Headers show
            // their indicator dot instead of changing alpha, and every other child returns to full
            // opacity.
            this.Children()?.ForEach(x =>
            {
                x.Enable();
                if (x is FormGroupViewSectionHeader sectionHeader)
                {
                    sectionHeader.IsEnabled = true;
                }else
                {
                    x.Alpha = 1f;    
                }
            });
        }

        public void Disable()
        {
            this.Children()?.ForEach(x =>
            {
                x.Disable();
                if (x is FormGroupViewSectionHeader sectionHeader)
                {
                    sectionHeader.IsEnabled = false;
                }else
                {
                    // Disabled rows are dimmed to 30 percent opacity; headers keep their opacity
                    // and hide their indicator dot instead.
                    x.Alpha = 0.3f;    
                }
            });
        }
    }

    public class FormGroupViewSectionHeader : RelativeLayout
    {
        private string title;
        private FDK.FDKLabel titleLabel;
        private GradientDrawable backgroundShape;
        private FrameLayout enabledIndicatorView;

        /// <summary>
        /// Fixed at 28.Px(); the background radius and the indicator sizes are all derived from it.
        /// </summary>
        public int Height { get; private set; } = 28.Px();

        public bool IsEnabled
        {
            set { this.ShowEnabled(value);}
        }
        
        public FormGroupViewSectionHeader(Context context, string title) : base(context)
        {
            this.title = title;
            InitView();
        }

        private void InitView()
        {
            this.backgroundShape = new GradientDrawable();
            // A corner radius of half the height turns the background into a pill, and integer
            // division drops any odd pixel.
            this.backgroundShape.SetCornerRadius(this.Height / 2);
            this.backgroundShape.SetColor(new Color(240, 240, 240));
            this.Background = this.backgroundShape;
            
            this.titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.Body.Size);
            this.titleLabel.Gravity = GravityFlags.CenterHorizontal | GravityFlags.Center;
            this.titleLabel.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            this.AddView(this.titleLabel);
            this.titleLabel.FillLayout();
            // The title is shown in upper case, whatever case the caller passes.
            this.titleLabel.Text = this.title.ToUpper();
        }

        private void ShowEnabled(bool enabled)
        {
            // The indicator is built on first use only, so later calls just toggle its visibility.
            if (this.enabledIndicatorView == null)
            {
                // Example, assuming Px returns its input: the white holder is 28 - 6 = 22 across
                // with radius 11, inset 3 from the left and centred vertically, and the grey dot
                // inside it is 22 - 4 = 18 across with radius 9, centred in the holder.
                var indicatorSize        = this.Height - 6.Px();
                var enabledIndicatorHolder = new RelativeLayout(Context);
                var holderCornerRadius = indicatorSize / 2;
                enabledIndicatorHolder.SetRoundedBackground(StyleManager.AppColor.White.Color, holderCornerRadius);
                this.AddView(enabledIndicatorHolder);
                enabledIndicatorHolder.SetRelativeLayoutParameters(indicatorSize, indicatorSize, new Margins(3.Px(),0,0,0), new LayoutRuleInfo(LayoutRules.CenterVertical));

                var innerIndicatorSize = indicatorSize - 4.Px();
                this.enabledIndicatorView = new FrameLayout(Context);
                var innerCornerRadius = innerIndicatorSize / 2;
                this.enabledIndicatorView.SetRoundedBackground(StyleManager.AppColor.LightGray.Color, innerCornerRadius);
                enabledIndicatorHolder.AddView(this.enabledIndicatorView);
                this.enabledIndicatorView.SetRelativeLayoutParameters(innerIndicatorSize, innerIndicatorSize, new LayoutRuleInfo(LayoutRules.CenterInParent));
            }

            // When disabled, only the inner dot is hidden; the white holder stays visible.
            this.enabledIndicatorView.Visibility = (enabled) ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
