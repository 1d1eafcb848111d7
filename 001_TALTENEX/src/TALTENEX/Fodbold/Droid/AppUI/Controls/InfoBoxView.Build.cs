using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>
    /// The info box built in code: an optional icon at the left and a label beside it. Set the
    /// properties, then call Build; ShowBoxed and ShowGrayBoxed give it a rounded background.
    /// </summary>
    public partial class InfoBoxView
    {
        private ImageView _iconView;
        private readonly int _boxPadding = 15.Px();

        public FDKLabel Label { get; private set; }
        public ImageReference IconImageReference { get; set; }
        public ColorInfo IconImageTintColor { get; set; }
        public Alignment IconImageVerticalAlignment { get; set; } = Alignment.Top;
        public int IconSize { get; set; } = 24.Px();
        public int TopMargin { get; set; }
        public int LabelLeftMargin { get; set; } = 10.Px();

        /// <summary>The padding around the label, across and down, for measuring its text.</summary>
        public int TotalHorizontalGutter => PaddingLeft + PaddingRight + (IconImageReference != null ? IconSize + LabelLeftMargin : 0);
        public int TotalVerticalGutter => PaddingTop + PaddingBottom + TopMargin;

        /// <param name="inflate">True: the FDKInfoBox layout (text and corner button); false: built by Build.</param>
        public InfoBoxView(Context context, bool inflate) : base(context)
        {
            if (inflate)
            {
                InflateLayout();
            }
        }

        public void Build()
        {
            if (Label != null)
            {
                return;
            }
            _iconView = new ImageView(Context) { Id = View.GenerateViewId() };
            AddView(_iconView);
            Label = new FDKLabel(Context, true) { Id = View.GenerateViewId() };
            Label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            AddView(Label);
            RenderIcon();
        }

        /// <summary>Shows the icon (or hides it when there is none) and lays the label out beside it.</summary>
        public void RenderIcon()
        {
            if (Label == null)
            {
                return;
            }
            var hasIcon = IconImageReference != null && IconSize > 0;
            if (hasIcon)
            {
                _iconView.Visibility = ViewStates.Visible;
                _iconView.SetImageReference(IconImageReference);
                if (IconImageTintColor != null)
                {
                    _iconView.SetColorFilter(IconImageTintColor.NativeColor());
                }
                var iconRule = IconImageVerticalAlignment.HasFlag(Alignment.VCenter)
                    ? new LayoutRuleInfo(LayoutRules.CenterVertical)
                    : IconImageVerticalAlignment.HasFlag(Alignment.Bottom)
                        ? new LayoutRuleInfo(LayoutRules.AlignParentBottom)
                        : new LayoutRuleInfo(LayoutRules.AlignParentTop);
                _iconView.SetRelativeLayoutParameters(IconSize, IconSize, new AlreTor.BLL.Geometry.Margins(0, TopMargin, 0, 0), iconRule, new LayoutRuleInfo(LayoutRules.AlignParentLeft));
                Label.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(LabelLeftMargin, TopMargin, 0, 0), new LayoutRuleInfo(LayoutRules.RightOf, _iconView), new LayoutRuleInfo(LayoutRules.CenterVertical));
            }
            else
            {
                _iconView.Visibility = ViewStates.Gone;
                Label.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new AlreTor.BLL.Geometry.Margins(0, TopMargin, 0, 0));
            }
        }

        /// <summary>Shows the text in the built label (in the inflated text field when not built).</summary>
        public void UpdateText(string text, TALTENEX.Fodbold.BLL.ControlConfiguration.InfoBoxTileConfiguration configuration)
        {
            if (Label != null)
            {
                Label.Text = text;
            }
            else
            {
                Text = text;
            }
        }

        public void ShowBoxed()
        {
            ShowBoxed(StyleManager.AppColor.White.Color);
        }

        public void ShowGrayBoxed()
        {
            ShowBoxed(StyleManager.AppColor.BackgroundGray.Color);
        }

        private void ShowBoxed(Color color)
        {
            SetPadding(_boxPadding, _boxPadding, _boxPadding, _boxPadding);
            this.SetRoundedBackground(color, StyleManager.CornerRadius.ListCell);
        }
    }
}
