/*
 * Shows a tappable image toggle, optionally with a text label beside it, that works as a checkbox
 * or, when it has a positive group id, as a radio button. Every constructor and every set of
 * Checked or IsClickable calls Render. Render builds the image, the optional label and a
 * transparent overlay once, then on each call syncs the overlay's clickability and the image. Taps
 * on the overlay go to PerformClick, which flips Checked and then raises the base click.
 * GetImageResName picks the picture: a custom pair first, then radio styling, then checkbox
 * styling.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

public class Checkbox : SSConstraintLayout
{
    /// <summary>
    /// Guards the one-time view construction in Render and becomes true only after the constraints
    /// are applied.
    /// </summary>
    private bool _rendered;
    private ImageView? _imageView;
    private FDKLabel? _label;
    /// <summary>
    /// Set only by the label constructors; a label view is created only when this text has visible
    /// characters.
    /// </summary>
    private readonly string? _labelText;
    private readonly float _labelTextSize = 16;
    private bool _isClickable = true;
    private FrameLayout? _invisibleButton;
    private ColorInfo? _tintColor;
    private bool _isChecked;

    public static int PreferredSize => 30.Px();

    public bool Checked
    {
        get => _isChecked;
        set
        {
            // RaiseAndSetIfChanged notifies only on a real change, but Render runs either way, so
            // the image is refreshed even when the value is the same.
            this.RaiseAndSetIfChanged(ref _isChecked, value);
            Render();
        }
    }

    public bool IsClickable
    {
        get => _isClickable;
        set
        {
            this.RaiseAndSetIfChanged(ref _isClickable, value);
            Render();
        }
    } 
    
    /// <summary>
    /// Zero means a plain checkbox; any value above zero makes IsRadioButton true. Only the
    /// protected constructor sets it.
    /// </summary>
    public int RadioButtonGroupId { get; protected set; }

    /// <summary>
    /// A fresh GUID string for each radio instance; it stays null for plain checkboxes.
    /// </summary>
    public string? RadioButtonId { get; private set; }
    public int Size { get; private set; }

    public bool IsRadioButton => RadioButtonGroupId > 0;

    public ColorInfo? TintColor
    {
        get => _tintColor;
        set
        {
            // The setter tints the existing image and label at once but does not call Render; a
            // null value leaves the current views untouched.
            _tintColor = value;
            
            if (_tintColor is not null)
            {
                _imageView?.Tint(_tintColor.NativeColor());
                _label?.SetTextColor(_tintColor.NativeColor());
            }
        }
    }
    
    /// <summary>
    /// Used only when both names are non-null, and then it overrides the radio and checkbox images;
    /// the setter does not re-render, so the change shows on the next Render.
    /// </summary>
    public (string checked_resource, string unchecked_resource)? CustomImageResources { get; set; }
    
    public Checkbox(Context context, bool initiallyChecked) : this(context, PreferredSize, initiallyChecked)
    {
    }

    public Checkbox(Context context, int size, bool initiallyChecked) : base(context)
    {
        Size = size;
        // Constructors write the backing fields directly, so no change notification fires before
        // Render has built the views.
        _isChecked = initiallyChecked;
        Render();
    }
    
    public Checkbox(Context context, int size, bool initiallyChecked, bool clickable) : base(context)
    {
        // Passing false makes the overlay non-clickable, so taps do not toggle the state.
        _isClickable = clickable;
        Size = size;
        _isChecked = initiallyChecked;
        Render();
    }

    public Checkbox(Context context, bool initiallyChecked, int radioButtonGroupId) :
        this(context, PreferredSize, initiallyChecked, radioButtonGroupId)
    {
    }
    
    protected Checkbox(Context context, int size, bool initiallyChecked, int radioButtonGroupId) : base(context)
    {
        Size = size;
        _isChecked = initiallyChecked;
        RadioButtonGroupId = radioButtonGroupId;
        RadioButtonId = Guid.NewGuid().ToString();
        Render();
    }

    public Checkbox(Context context, bool initiallyChecked, string labelText) : this(context, PreferredSize,
        initiallyChecked, labelText)
    {
    }
    
    public Checkbox(Context context, int size, bool initiallyChecked, string labelText) : base(context)
    {
        Size = size;
        _isChecked = initiallyChecked;
        _labelText = labelText;
        Render();
    }
    
    public Checkbox(Context context, int size, bool initiallyChecked, string labelText, float labelTextSize) : base(context)
    {
        Size = size;
        _isChecked = initiallyChecked;
        _labelText = labelText;
        _labelTextSize = labelTextSize;
        Render();
    }

    /// <summary>
    /// The framework constructors leave Size at 0 and the label text unset, and Render builds with
    /// those values.
    /// </summary>
    public Checkbox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
        transfer)
    {
        Render();
    }

    public Checkbox(Context context, IAttributeSet? attrs) : base(context, attrs)
    {
        Render();
    }

    public Checkbox(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs,
        defStyleAttr)
    {
        Render();
    }

    public Checkbox(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base(context,
        attrs, defStyleAttr, defStyleRes)
    {
        Render();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        CleanUp();
    }

    public override void CleanUp()
    {
        // Removes and disposes the image and label and nulls them; the overlay is left in place.
        base.CleanUp();

        try
        {
            if (_imageView is not null)
            {
                _imageView.RemoveFromSuperview();
                _imageView.Dispose();
                _imageView = null;
            }

            if (_label is not null)
            {
                _label.RemoveFromSuperview();
                _label.Dispose();
                _label = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The first call builds and constrains the child views; later calls only update the overlay's
    /// clickability and the image.
    /// </summary>
    private void Render()
    {
        if (!_rendered)
        {
            if (RadioButtonGroupId > 0)
            {
                "R".Log();
            }
            
            _imageView = new ImageView(Context);

            if (_tintColor is not null)
            {
                _imageView.Tint(_tintColor.NativeColor());
            }

            AddViewWithId(_imageView);

            if (_labelText.HasVisibleCharacters())
            {
                _label = LabelFactory.Create(Context, true);
                _label.Text = _labelText;
                _label.SetFont(MontserratFontWeight.Regular, _labelTextSize);
                if (_tintColor is not null)
                {
                    _label.SetTextColor(_tintColor.NativeColor());
                }

                AddViewWithId(_label);
            }

            // Added after the image and label so it lies above them and receives taps across the
            // whole control.
            var invisibleButton = new FrameLayout(Context);
            AddViewWithId(invisibleButton);
            // The handler is attached once; IsClickable decides on every render whether the
            // overlay takes taps.
            invisibleButton.Click += (s, e) => PerformClick();
            _invisibleButton = invisibleButton;
            
            // The image is a Size square pinned top-left; the label is vertically centred 10 px
            // right of it. The control is at least Size in both directions and wraps its content,
            // and the overlay fills it.
            DefaultConstraintSet.With(cs =>
            {
                cs!.ConstrainToParent(_imageView, ConstraintAnchor.Top);
                cs.ConstrainLeft(_imageView);
                cs.ConstrainSize(_imageView, Size);
                
                if (_label is not null)
                {
                    cs.ConstrainCenterY(_label);
                    cs.Constrain(_label, ConstraintAnchor.Left, _imageView, ConstraintAnchor.Right, 10.Px());
                    cs.ConstrainWrap(_label);
                }
                
                cs.ConstrainMinWidth(this, Size);
                cs.ConstrainMinHeight(this, Size);
                cs.ConstrainWrap(this);

                cs.ConstrainFilled(invisibleButton);
                
                cs.ApplyTo(this);
            });
            
            _rendered = true;
        }

        // Runs on every Render so changes to IsClickable take effect after the first build.
        if (_invisibleButton is not null)
        {
            _invisibleButton.Clickable = _isClickable;
        }
        
        UpdateImage();
    }

    private void UpdateImage()
    {
        if (TintColor is not null)
        {
            // When a tint is set, the resource is drawn with that tint; the ! relies on Render
            // having created the image view.
            _imageView!.SetResourceImageWithTint(GetImageResName(), TintColor.ToColor());
        }
        else
        {
            _imageView!.SetResourceImage(GetImageResName());
        }
    }

    private string GetImageResName()
    {
        // Example: with the pair ("a", "b") and _isChecked false, "b" is returned. If either name
        // is null, the radio or checkbox images are used instead.
        if (CustomImageResources is not null && CustomImageResources.Value.checked_resource is not null &&
            CustomImageResources.Value.unchecked_resource is not null)
        {
            if (!_isChecked)
            {
                return CustomImageResources.Value.unchecked_resource;
            }

            return CustomImageResources.Value.checked_resource;
        }
        
        if (IsRadioButton)
        {
            if (!_isChecked)
            {
                return StyleManager.ImageResource.RadioButtonUnchecked;
            }

            return StyleManager.ImageResource.RadioButtonChecked;
        }
        
        if (!_isChecked)
        {
            return StyleManager.ImageResource.CheckboxUnchecked;
        }

        return StyleManager.ImageResource.CheckboxChecked;
    }

    public override bool PerformClick()
    {
        // A checked radio button ignores the tap and returns false without raising the base click,
        // so a tap cannot uncheck it; this method does not touch other members of the group.
        if (Checked && IsRadioButton)
        {
            return false;
        }
        
        // Setting Checked re-renders the image before base.PerformClick runs, so click listeners
        // already see the new state.
        Checked = !Checked;
        
        return base.PerformClick();
    }
}
