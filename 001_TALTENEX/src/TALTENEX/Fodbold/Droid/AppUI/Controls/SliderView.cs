/*
 * Draws a slide-to-confirm control: a red pill background with centered text, and a white round
 * knob carrying a chevron that the user drags by touch. Its own touch listener records the
 * finger's x position, OnDraw clamps that position into the track, and releasing at or past three
 * quarters of the width raises SliderDidReachEnd.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform;
using System;
  
namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

public class SliderView : View
{
    private Paint _backgroundPaint;
    private Paint _sliderPaint;
    private Paint _textPaint;
    private bool _isDragging;
    private float _currentX;
    /// <summary>
    /// Rest position of the knob; Down and a short release both return _currentX to it.
    /// </summary>
    private float _initialX = 0.Px();
    private int _borderMargin = 2.Px();
    private float _slideThreshold;
    private string _sliderText;

    public event Action SliderDidReachEnd;

    public SliderView(Context context, string sliderText) : base(context)
    {
        _sliderText = sliderText;
        Initialize();
    }

    public SliderView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Initialize();
    }

    private void Initialize()
    {
        _backgroundPaint = new Paint();
        _backgroundPaint.Color = StyleManager.AppColor.TaltenexRed.Color;
        _backgroundPaint.AntiAlias = true;

        _sliderPaint = new Paint();
        _sliderPaint.Color = StyleManager.AppColor.White.Color;
        _sliderPaint.AntiAlias = true;

        _textPaint = new Paint();
        _textPaint.TextSize = 40f;
        _textPaint.Color = StyleManager.AppColor.White.Color;
        _textPaint.TextAlign = Paint.Align.Center;

        _isDragging = false;

        // Width is still 0 before layout, so OnSizeChanged sets the real threshold once the view
        // has a size.
        _slideThreshold = Width * 0.75f;

        SetOnTouchListener(new TouchListener(this));
    }

    protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
    {
        base.OnSizeChanged(w, h, oldw, oldh);
        // For example, a 400 px wide slider gets a 300 px threshold.
        _slideThreshold = w * 0.75f;
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);

        float centerX = canvas.Width / 2;
        // Adding half the text size lowers the baseline so the text sits roughly centered
        // vertically.
        float centerY = canvas.Height / 2 + (_textPaint.TextSize / 2);
        
        // Draw background
        canvas.DrawRoundRect(new RectF(0, 0, Width, Height), Height, Height, _backgroundPaint);
        
        // Draw text
        canvas.DrawText(_sliderText, centerX, centerY, _textPaint);

        // Draw slider
        float sliderSize = Height;
        // Knob diameter equals the height, so maxX keeps the knob inside the track. At 400x80,
        // maxX is 320 and a finger at 500 draws the knob at 320. When not dragging, the knob is
        // drawn at 0 whatever _currentX holds.
        float maxX = Width - sliderSize;
        float clampedX = this._isDragging ? Math.Clamp(_currentX, 0, maxX) : 0;
        // Radius is half the height minus twice the border margin, which leaves a red ring around
        // the knob.
        canvas.DrawCircle((int)(clampedX + (sliderSize / 2)), Height / 2, (Height / 2) - (_borderMargin * 2), _sliderPaint);
        
        // Draw icon
        var chevronIcon = AppResources.GetImageDrawable("MO_Chevron_Right_36"); 
        chevronIcon.Tint(StyleManager.AppColor.TaltenexRed.Color);
        int iconSize = 40.Px();

        // The icon is centered on the knob's center, so it moves with the drag.
        int iconLeft = (int)(clampedX + (sliderSize / 2) - (iconSize / 2));
        int iconTop = (Height / 2) - (iconSize / 2);
        chevronIcon.SetBounds(iconLeft, iconTop, iconLeft + iconSize, iconTop + iconSize);
        chevronIcon.Draw(canvas);
    }

    private class TouchListener : Java.Lang.Object, IOnTouchListener
    {
        private readonly SliderView sliderView;

        public TouchListener(SliderView view)
        {
            sliderView = view;
        }

        public bool OnTouch(View? v, MotionEvent? e)
        {
            sliderView.HandleTouchEvent(e);
            // Returning true consumes every touch, so Move and Up keep arriving after Down.
            return true; 
        }
    }

    private void HandleTouchEvent(MotionEvent e)
    {
        switch (e.Action)
        {
            case MotionEventActions.Down:
                _isDragging = true;
                _currentX = _initialX;
                break;
            case MotionEventActions.Move:
                if (_isDragging)
                {
                    // The raw finger x becomes the knob's left edge, not its center.
                    _currentX = e.GetX();
                    Invalidate();
                }
                break;
            case MotionEventActions.Up:
                if (_isDragging)
                {
                    _isDragging = false;
                    // Compares the unclamped finger position, so a release beyond the track end
                    // still counts.
                    if (_currentX >= _slideThreshold)
                    {
                        SliderDidReachEnd?.Invoke();
                    }
                    else
                    {
                        _currentX = _initialX;
                    }
                    Invalidate();
                }
                break;
        }
    }
} 
