/*
 * Builds a capsule that shows one or two status indicators, each a colored block with a tinted
 * icon, separated by an optional delimiter of width 1. AddTo must run first. It attaches the view
 * to a parent if it has none and creates the indicators, icons, delimiter and a 50 % guide. Update
 * then colors each half, hides the second half in single mode, and sets the width to one or two
 * base sizes through the parent's layout parameters.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using Enum = System.Enum;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

public class StatusCapsuleView : SSConstraintLayout
{
    public enum StatusStyle
    {
        Neutral,
        Positive,
        Negative,
        Warning
    }

    /// <summary>
    /// Has no default, so a Neutral status shows no icon unless this is set; a null name clears the
    /// icon.
    /// </summary>
    public string NeutralIcon { get; set; }
    /// <summary>
    /// Read only in AddTo, so a change made afterwards does not resize the icons.
    /// </summary>
    public int IconPadding { get; set; } = 3;
    public string PositiveIcon { get; set; } = "Checkmark_80";
    public string NegativeIcon { get; set; } = "ic_close_white_36pt";
    public string WarningIcon { get; set; } = "Exclamation_80";
    public bool ShowDelimiter { get; set; } = true;
    public ColorInfo NeutralColor { get; set; } = StyleManager.AppColor.LightGray.ColorInfo;
    
    private int _baseSize;
    private RelativeLayout _indicator1;
    private RelativeLayout _indicator2;
    private ImageView _iconView1;
    private ImageView _iconView2;
    private FrameLayout _delimiter;
    
    private int _centerXGuideId;
    
    /// <summary>
    /// True only during an Update(status) call and null otherwise, so direct calls to the
    /// two-status overload show both halves.
    /// </summary>
    private bool? _isSingle;
    
    public StatusCapsuleView(Context context, int baseSize) : base(context)
    {
        _baseSize = baseSize;
        // A radius of half the base size gives the base-size-tall capsule rounded ends.
        this.SetRoundedBackground(StyleManager.AppColor.LightGray.Color, baseSize / 2f);
    }

    public StatusCapsuleView AddTo(ViewGroup parentView)
    {
        // Only an unattached view is added; it starts as a base-size square for the three
        // supported parent types.
        if (Parent == null)
        {
            parentView.Add(this);
            
            if (parentView is LinearLayout)
            {
                this.SetLinearLayoutParameters(_baseSize, _baseSize);
            }
            else if (parentView is RelativeLayout)
            {
                this.SetRelativeLayoutParameters(_baseSize, _baseSize);
            }
            else if (parentView is FrameLayout)
            {
                this.SetFrameLayoutParameters(_baseSize, _baseSize);
            }
        }

        {
            // Subviews and constraints are built on every AddTo call, and Update relies on the
            // fields set here.
            _indicator1 = new RelativeLayout(Context);
            AddViewWithId(_indicator1);

            _indicator2 = new RelativeLayout(Context);
            AddViewWithId(_indicator2);
        }

        {
            _iconView1 = new ImageView(Context);
            _iconView1.SetScaleType(ImageView.ScaleType.CenterInside);
            _indicator1.Add(_iconView1);
            // Icon edge is the base size minus padding on both sides, for example 24 - 2*3 = 18.
            _iconView1.SetRelativeLayoutParameters(_baseSize - (IconPadding * 2), _baseSize - (IconPadding * 2), new LayoutRuleInfo(LayoutRules.CenterInParent));

            _iconView2 = new ImageView(Context);
            _iconView2.SetScaleType(ImageView.ScaleType.CenterInside);
            _indicator2.Add(_iconView2);
            _iconView2.SetRelativeLayoutParameters(_baseSize - (IconPadding * 2), _baseSize - (IconPadding * 2), new LayoutRuleInfo(LayoutRules.CenterInParent));
        }
        
        {
            _delimiter = new FrameLayout(Context);
            _delimiter.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            AddViewWithId(_delimiter);
        }
        
        // Indicator2 starts at this guide, and in double mode indicator1 ends at it.
        _centerXGuideId = this.AddXGuideAtPercent(50, "guide_center_x");
        
        // Indicator1's right edge is left unconstrained here because Update sets it according to
        // the mode.
        ANLayoutConstraints.Activate(
            _indicator1.ConstrainLeft(),
            _indicator1.ConstrainTop(),
            _indicator1.ConstrainBottom(),

            _indicator2.ConstrainRight(),
            _indicator2.ConstrainTop(),
            _indicator2.Constrain(ConstraintAnchor.Left, _centerXGuideId, ConstraintAnchor.Right),
            _indicator2.ConstrainBottom(),
            
            _delimiter.ConstrainCenterX(),
            _delimiter.ConstrainTop(),
            _delimiter.ConstrainBottom(),
            _delimiter.ConstrainWidth(1)
        );
        
        // Draw first indicator above delimiter
        _indicator1.BringToFront();
        
        return this;
    }

    public StatusCapsuleView Update(StatusStyle status)
    {
        // Flags single mode for the shared overload, which reads the flag and then clears it.
        _isSingle = true;
        return Update(status, status);
    }
    
    public StatusCapsuleView Update(StatusStyle status1, StatusStyle status2)
    {
        // Visibility is set first because the constraints below branch on Hidden().
        _indicator2.Hidden(_isSingle.GetValueOrDefault());
        _delimiter.Hidden(_isSingle.GetValueOrDefault() || !ShowDelimiter);
        
        UpdateIndicatorStatus(_indicator1, _iconView1, status1);
        UpdateIndicatorStatus(_indicator2, _iconView2, status2);
        
        // Removes any earlier right constraint so that only the one chosen below applies when the
        // mode changes.
        ANLayoutConstraints.Deactivate(_indicator1, ConstraintAnchor.Right);
        
        if (_indicator2.Hidden())
        {
            ANLayoutConstraints.Activate(
                _indicator1.ConstrainRight()
            );
        }
        else
        {
            ANLayoutConstraints.Activate(
                _indicator1.Constrain(ConstraintAnchor.Right, _centerXGuideId, ConstraintAnchor.Left)
            );
        }
        
        // Must run before _isSingle is cleared below, because the width depends on it.
        UpdateWidth();

        // Alpha follows the hidden state: 0 when hidden, 1 when shown.
        ANLayoutConstraints.Activate(
            
            _indicator2.ConstrainAlpha(_indicator2.Hidden() ? 0 : 1)
            
        );

        ANLayoutConstraints.Activate(
            
            _delimiter.ConstrainAlpha(_delimiter.Hidden() ? 0 : 1)

        );
        
        _isSingle = null;
        return this;
    }

    private void UpdateIndicatorStatus(RelativeLayout indicator, ImageView icon, StatusStyle status)
    {
        // Neutral and any other value fall back to NeutralColor, which callers can override.
        var style = status switch
        {
            StatusStyle.Positive => StyleManager.AppColor.PositiveButton.ColorInfo,
            StatusStyle.Negative => StyleManager.AppColor.TaltenexRed.ColorInfo,
            StatusStyle.Warning => StyleManager.AppColor.DangerYellow.ColorInfo,
            _ /* Neutral */ => NeutralColor
        };
            
        indicator.SetBackgroundColor(style.NativeColor());
            
        var iconRes = GetStatusIconRes(status);
            
        if (iconRes == null)
        {
            icon.SetImageBitmap(null);
        }
        else
        {
            // The icon takes the style's PreferredTextColor as its tint.
            icon.SetResourceImageWithTint(iconRes, style.PreferredTextColor.NativeColor());
        }
    }

    private string GetStatusIconRes(StatusStyle status)
    {
        return status switch
        {
            StatusStyle.Positive => PositiveIcon,
            StatusStyle.Negative => NegativeIcon,
            StatusStyle.Warning => WarningIcon,
            _ /* Neutral */ => NeutralIcon
        };
    }

    private void UpdateWidth()
    {
        // For example, with a base size of 24, single mode gives 24x24 and double mode 48x24.
        var width = _isSingle.IsTrue() ? _baseSize : _baseSize * 2;
            
        // Parents of any other type get no width update.
        if (Parent is LinearLayout)
        {
            this.SetLinearLayoutParameters(width, _baseSize);
        }
        else if (Parent is RelativeLayout)
        {
            this.SetRelativeLayoutParameters(width, _baseSize);
        }
        else if (Parent is FrameLayout)
        {
            this.SetFrameLayoutParameters(width, _baseSize);
        }
        else if (Parent is SSConstraintLayout)
        {
            ANLayoutConstraints.Activate(this.ConstrainWidth(width));
        }
    }
}
