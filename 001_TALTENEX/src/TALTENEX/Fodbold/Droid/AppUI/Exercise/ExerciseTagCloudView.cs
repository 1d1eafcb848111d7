/*
 * Lays out a list of strings as a wrapping cloud of red, rounded tag pills with white semibold
 * text. The strings from the constructor are shown only after Build sets wrapping, and UpateTags
 * can later replace the whole set.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Widget;
using AndroidX.Core.Content;
using Google.Android.Flexbox;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise;

public class ExerciseTagCloudView : FlexboxLayout
{
    private string[] strings { get; set; }
    /// <summary>
    /// Horizontal margin applied to each side of every pill, so neighbouring pills sit twice this
    /// value apart.
    /// </summary>
    private int dividerSize { get; set; } = 3;
    public ExerciseTagCloudView(Context context) : base(context)
    {
        strings = strings;
    }
    
    public ExerciseTagCloudView(Context context,string[] strings) : base(context)
    {
        this.strings = strings;
    }
    
    public ExerciseTagCloudView(Context context,string[] strings,int dividerSize) : base(context)
    {
        this.strings = strings;
        this.dividerSize = dividerSize;
    }
    
    public void Build()
    {
        FlexWrap = FlexWrap.Wrap;
        // An empty or missing array skips tag creation, leaving the layout with no children.
        if(this.strings.NotNullAndAny())
        {
            UpateTags(strings);
        }
    }

    private LinearLayout AddTag(string s)
    {
        var layout = new LinearLayout(Context)
        {
            LayoutParameters = new FlexboxLayout.LayoutParams(LP.WrapContent, LP.WrapContent),
        };
        ((layout.LayoutParameters as LayoutParams)!).SetMargins(dividerSize.Px(), 2.Px(), dividerSize.Px(), 0);
        layout.SetRoundedBackground(StyleManager.AppColor.CtaRed.Color,5.Px());

        var label = new FDKLabel(Context);
        label.LayoutParameters = new FlexboxLayout.LayoutParams(LP.WrapContent, LP.WrapContent);	
        ((label.LayoutParameters as LayoutParams)!).SetMargins(6.Px(), 3.Px(), 6.Px(), 3.Px());
        
        label.Text = s;
        label.SetTextColor(StyleManager.AppColor.White.Color);
        label.Typeface = StyleManager.AppFont.SemiBold();
        label.SetTextSize(ComplexUnitType.Sp, 11);
        
        layout.Add(label);

        return layout;
    }

    private void ClearTags()
    {
        if (!this.Children().NullOrEmpty())
        {
            this.Children().ForEach(x =>
            {
                x.RemoveFromSuperview();
            });
        }
    }
    
    /// <summary>
    /// Removes every existing tag first, so repeated calls replace the cloud instead of appending;
    /// strings without visible characters produce no pill.
    /// </summary>
    public void UpateTags(string[] strings)
    {
        ClearTags();
        strings.ForEach(x =>
        {
            if (x.HasVisibleCharacters())
            {
                this.Add(AddTag(x));
            }
        });
        
    }
}
