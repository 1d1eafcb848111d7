/*
 * Lays out sheet content as a vertical stack: an optional title bar with left icon, centered title
 * and right-aligned close text, an optional extra view, a content area that subclasses fill, and a
 * zero-height spacer under the content. Only the context-only constructor runs InitView. The other
 * constructors just store caption values, so subclasses using them must call InitView themselves,
 * after setting TitleExtraView, its sizing and FillContentHeight, which InitView reads. The
 * virtual hooks for search text, keyboard changes and virtual swipes do nothing here.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL.CurrentPlatform.Drawing;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.Sheets;
using AlreTor.BLL.UI;
using Color = Android.Graphics.Color;
using Orientation = AlreTor.BLL.Orientation;

namespace AlreTor.BLL.CurrentPlatform.Sheets;

public abstract class BottomSheetViewBase : SSConstraintLayout {
    public enum SheetSlideAnimationSpeed {
        Normal,
        Fast
    }

    public enum SheetTitleSize {
        Small,
        Normal,
        Large
    }

    private string _title;
    private SSTextView _titleLabel;
    private FrameLayout _closeButton;
    private string _closeButtonText;
    private ImageView _closeIcon;
    private SSTextView _closeLabel;
    private ViewGroup _titleExtraView;

    private FrameLayout _keyboardSpacerView;

    public Action CloseSheetRequested { get; set; }
    public ButtonInfo CloseButtonInfo { get; set; } = new ButtonInfo();

    public bool TitleVisible { get; set; }

    public bool SlideFromBottom { get; set; }

    public bool OvershootEnter { get; set; }

    public SheetSlideAnimationSpeed SlideSpeed { get; set; }

    public bool ClearWindowBackground { get; set; }

    public bool ShowMargins { get; set; } = true;

    public ViewGroup CustomDimParentView { get; set; }

    public float? WindowDimAmount { get; set; }

    public bool RoundedTop { get; set; }

    public bool RoundedBottom { get; set; }

    public bool FillContentHeight { get; set; }

    protected SheetTitleSize titleSize = SheetTitleSize.Large;

    /// <summary>
    /// Both heights are 70 units converted to pixels with Px().
    /// </summary>
    public static int PickerSheetItemHeight => 70.Px();
    public static int ActionSheetItemHeight => 70.Px();

    protected SSConstraintLayout TitleView { get; set; }
    protected SSConstraintLayout ContentView { get; set; }
    protected SSConstraintLayout FooterView { get; set; }
    public ViewGroup TitleExtraView { get; set; }
    public int TitleExtraViewHeight { get; set; } = LP.WrapContent;
    public int TitleExtraViewSideMargin { get; set; } = 15.Px();
    public int TitleExtraViewBottomMargin { get; set; } = 15.Px();

    private int _sheetCornerRadius = 12.Px();

    public string Title {
        get => _title;
        // Once InitView has built the label, assigning Title shows it uppercased, with null shown
        // as an empty string.
        set {
            _title = value;

            if (_titleLabel is not null)
                _titleLabel.Text = (_title ?? "").ToUpper();
        }
    }

    /// <summary>
    /// Only this constructor builds the layout immediately; with no title, close text or icon
    /// stored, no title bar is created.
    /// </summary>
    protected BottomSheetViewBase(Context context) : base(context) => InitView();

    protected BottomSheetViewBase(Context context, string title) : base(context) {
        _title = title;
    }

    protected BottomSheetViewBase(Context context, string title, string closeButtonText) : base(context) {
        _title = title;
        _closeButtonText = closeButtonText;
    }

    protected BottomSheetViewBase(Context context, SheetCaptionInfo captionInfo) : base(context) {
        _title = captionInfo.Title;
        _closeButtonText = captionInfo.CloseButtonText;
        _leftSideIcon = captionInfo.LeftSideIcon;
        // The icon size is rounded to whole pixels for the square size constraint.
        _leftSideIconSize = captionInfo.LeftSideIconSize.RoundedInt();
    }

    public virtual void Build() {

    }

    private ImageReference _leftSideIcon;
    private int _leftSideIconSize;
    private ImageView _leftSideIconView;

    protected virtual void InitView() {
        ViewGroup topAnchorView = null;

        // A title bar is built if any one caption part is present; for example a null title with
        // close text still creates the bar, with an empty centered label.
        if (_title is not null || _closeButtonText is not null || _leftSideIcon is not null) {
            TitleView = new SSConstraintLayout(Context);
            AddViewWithId(TitleView);

            if (_leftSideIcon is not null) {
                _leftSideIconView = new ImageView(Context);
                TitleView.AddViewWithId(_leftSideIconView);

                ANLayoutConstraints.Activate(
                    _leftSideIconView.ConstrainSize(_leftSideIconSize),
                    _leftSideIconView.ConstrainCenterY(),
                    _leftSideIconView.ConstrainLeft(10.Px())
                );

                _leftSideIconView.SetImageReference(_leftSideIcon);
            }

            _titleLabel = new SSTextView(Context);
            _titleLabel.SetTypeface(AppResources.GetAppFont(SystemFontWeight.Light));
            _titleLabel.SetTextSize(15);
            _titleLabel.Gravity = GravityFlags.Center;
            _titleLabel.Text = _title;

            TitleView.AddViewWithId(_titleLabel);

            // A close button appears only for text with visible characters, so whitespace-only
            // text gives a title bar with no button.
            if (_closeButtonText.HasVisibleCharacters()) {
                _closeButton = new FrameLayout(Context);

                _closeLabel = new SSTextView(Context);
                _closeLabel.SetFont(AppResources.GetAppFont(SystemFontWeight.Regular), 14, Color.Black);
                _closeLabel.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;

                _closeButton.Add(_closeLabel);
                _closeLabel.FillLayout(new Margins(0, 0, 10.Px(), 0));
                _closeLabel.Text = _closeButtonText;

                // The BottomSheet helpers point CloseSheetRequested at DismissSheet, so tapping
                // the close text closes the sheet.
                _closeButton.Click += (s, e) => {
                    CloseSheetRequested?.Invoke();
                };

                TitleView.AddViewWithId(_closeButton);
            }

            // The title is centered horizontally at a fixed 48 px height; the close button is
            // pinned right, fills the bar's height and is 70 px wide.
            TitleView.DefaultConstraintSet.With(cs => {
                cs.ConstrainCenterX(_titleLabel);
                cs.ConstrainHeight(_titleLabel, 48.Px());
                cs.ConstrainWrapWidth(_titleLabel);

                if (_closeButton is not null) {
                    cs.ConstrainToParent(_closeButton, ConstraintAnchor.Right);
                    cs.ConstrainFillHeight(_closeButton);
                    cs.ConstrainWidth(_closeButton, 70.Px());
                }

                cs.ApplyTo(TitleView);
            });
        }

        // TitleExtraView must be assigned before InitView runs to be included.
        if (TitleExtraView is not null) {
            AddViewWithId(TitleExtraView);
        }

        ContentView = new SSConstraintLayout(Context);
        AddViewWithId(ContentView);

        _keyboardSpacerView = new FrameLayout(Context);
        AddViewWithId(_keyboardSpacerView);

        //Create the constraints
        DefaultConstraintSet.With(cs => {
            //Add the Title view
            if (TitleView is not null) {
                cs.ConstrainFillWidth(TitleView);
                cs.ConstrainWrapHeight(TitleView);

                // topAnchorView holds the lowest view placed so far, so the next view attaches
                // beneath it.
                topAnchorView = TitleView;
            }

            if (TitleExtraView is not null) {
                cs.ConstrainFillWidth(TitleExtraView, TitleExtraViewSideMargin);

                // A height of 0 is treated as wrap content. Positive values are fixed pixel
                // heights (120 gives 120 px); WrapContent and MatchParent map to their
                // constraints, and other negative values leave the height unconstrained.
                if (TitleExtraViewHeight == 0)
                    TitleExtraViewHeight = LP.WrapContent;

                if (TitleExtraViewHeight > 0)
                    cs.ConstrainHeight(TitleExtraView, TitleExtraViewHeight);
                else if (TitleExtraViewHeight == LP.WrapContent)
                    cs.ConstrainWrapHeight(TitleExtraView);
                else if (TitleExtraViewHeight == LP.MatchParent)
                    cs.ConstrainFillHeight(TitleExtraView);

                if (topAnchorView is not null)
                    cs.Constrain(TitleExtraView, ConstraintAnchor.Top, topAnchorView, ConstraintAnchor.Bottom);
                else
                    cs.ConstrainToParent(TitleExtraView, ConstraintAnchor.Top);

                topAnchorView = TitleExtraView;
            }

            //Add the content view
            cs.ConstrainFillWidth(ContentView);
            // Read only here, so the flag must be set before InitView to take effect.
            if (FillContentHeight)
                cs.ConstrainFillHeight(ContentView);
            else
                cs.ConstrainWrapHeight(ContentView);

            // With no title bar and no extra view, the content is pinned to the top of this
            // layout.
            if (topAnchorView is not null)
                cs.Constrain(ContentView, ConstraintAnchor.Top, topAnchorView, ConstraintAnchor.Bottom);
            else
                cs.ConstrainToParent(ContentView, ConstraintAnchor.Top);

            //Keyboard Spacer
            cs.ConstrainFillWidth(_keyboardSpacerView);
            // The spacer starts at zero height directly below the content.
            cs.ConstrainHeight(_keyboardSpacerView, 0);
            cs.Constrain(_keyboardSpacerView, ConstraintAnchor.Top, ContentView, ConstraintAnchor.Bottom);

            cs.ApplyTo(this);
        });
    }

    public virtual void PerformVirtualSwipeToBottom() {
        //Base implementation does nothing
    }

    /// <summary>
    /// Default no-op; subclasses override it to react to search text.
    /// </summary>
    public virtual void HandleSearchText(string text) {
        //Base implementation does nothing
    }

    /// <summary>
    /// BottomSheet forwards keyboard changes here; ExpandSheet and CollapseSheet always pass a
    /// height of 0.
    /// </summary>
    public virtual void AdjustForKeyboardVisibility(bool visible, int keyboardHeight) {
        //Base implementation does nothing
    }
}
