/*
 * Shows a small badge with upper-cased white text centred on a rounded, coloured background. The
 * constructor builds the label and paints the background from Color. Color is read only at that
 * point, so later changes go through UpdateText, which sets the text, the background colour and
 * optionally the width.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

public class ColorLabel : FrameLayout
{
    private FDKLabel _label = null!;
    public new static int DefaultHeight => 14.Px();
    public string Text { get; set; } = null!;
    public new Color Color { get; set; } = StyleManager.AppColor.AppleGreen.Color;

    public ColorLabel(Context context) : base(context)
    {
        InitView();
    }

    private void InitView()
    {
        _label = LabelFactory.Create(Context, StyleManager.AppFont.ExtraBold(), StyleManager.AppFont.BodySmall.Size);
        _label.SetTextColor(StyleManager.AppColor.White.Color);
        AddView(_label);
        _label.SetPadding(5, 0, 5, 0);
        // Wrap-content with centre gravity keeps the text centred when the badge is given a fixed
        // or parent-matching width.
        _label.SetFrameLayoutParameters(LP.WrapContent, LP.WrapContent, GravityFlags.Center);

        this.SetRoundedBackground(Color, 3.Px());
    }
    
    public void UpdateText(string text, Color color, int? fixedWidth = null)
    {
        _label.Text = text.ToUpper();
        this.SetRoundedBackground(color, 3.Px());
        
        // Any non-negative value is converted with Px(), so 40 gives SetWidth(40.Px()). Negative
        // values are matched against LP.MatchParent and LP.WrapContent. Null or any other value
        // leaves the width unchanged, because a lifted comparison with null is false.
        if (fixedWidth >= 0)
        {
            this.SetWidth(fixedWidth.Value.Px());
        }
        else if (fixedWidth == LP.MatchParent)
        {
            this.SetWidth(LP.MatchParent);
        }
        else if (fixedWidth == LP.WrapContent)
        {
            this.SetWidth(LP.WrapContent);
        }
    }
}
