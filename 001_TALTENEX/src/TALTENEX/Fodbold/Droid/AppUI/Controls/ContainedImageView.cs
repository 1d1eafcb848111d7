/*
 * Shows a square container with an FDKCircularImageView centred in it, inset by a padding on each
 * side, and with an optional rounded border. The constructor creates the inner view, but it is
 * added and constrained only when AddedToSuperview calls InitView. That way BorderWidth and
 * BorderColor set before attachment are applied.
 */
using Android.Content;
using Android.Graphics;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;

using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

public class ContainedImageView : SSConstraintLayout
{
    private Color _backgroundColor;
    private FDKCircularImageView? _innerImageView;
    private int _imagePadding;
    private bool _circularImage;
    private bool _inspectable;
    private string? _title;
    
    public int Size { get; private set; }
    public int BorderWidth { get; set; }
    public ColorInfo BorderColor { get; set;} 
    /// <summary>
    /// Padding is taken off both sides; Size 60 with padding 5 gives 50.
    /// </summary>
    public int ImageSize => Size - (_imagePadding * 2);

    public FDKCircularImageView InnerImageView => _innerImageView!;
    
    public ContainedImageView(Context context, int size, bool circularImage, int imagePadding, bool inspectable, string? title) : base(context)
    {
        Size = size;
        _circularImage = circularImage;
        _imagePadding = imagePadding;
        _inspectable = inspectable;
        _title = title;
        // Size and _imagePadding must be assigned before this line because ImageSize is computed
        // from them here.
        _innerImageView = new FDKCircularImageView(Context, ImageSize, _inspectable, _title);
        _innerImageView.Rounded = _circularImage;
        _innerImageView!.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
    }

    protected override void AddedToSuperview()
    {
        InitView();
    }
    
    private void InitView()
    {
        _innerImageView!.SetImageResource(2131230887);
        AddViewWithId(_innerImageView);

        // The border is drawn only when BorderWidth is positive, and BorderColor is read at that
        // moment. A corner radius of Size / 2 rounds the square container into a circle.
        if (BorderWidth > 0)
        {
            this.SetRoundedBackground(_backgroundColor, BorderColor.NativeColor(), BorderWidth, Size / 2);
        }

        DefaultConstraintSet.With(cs =>
        {
            cs!.ConstrainSizeCentered(_innerImageView, ImageSize);
            cs.ApplyTo(this);
        });
    }
}
