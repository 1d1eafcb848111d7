/*
 * A tappable Android button view built from a color scheme, an optional icon and an optional title
 * label. Every constructor stores its settings and layout parameters, then calls Render, which
 * creates the icon and label views from those fields, applies the released background and
 * subscribes HandleTouch. Touches swap the background between the scheme's pressed and released
 * drawables, and a lifted finger raises Clicked. Enable and Disable gate that path through
 * Clickable, while ShowSpinner and StopSpinner swap the icon for a progress wheel and back.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;

using System;
using System.Drawing;

using TALTENEX.Fodbold.BLL.Styling;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.CustomViews;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>
    /// Generic over the layout-params type so LP hands back the button's layout params already
    /// cast. The x, y and size given to a constructor go through GetLayoutParams once, before
    /// Render runs.
    /// </summary>
    public class HOButton<TLayoutParams> : UIControl<TLayoutParams> where TLayoutParams : ViewGroup.LayoutParams
    {
        #region Types

        /// <summary>
        /// Chooses both the background drawables in ShowUpState and ShowDownState and the text
        /// color in GetTextColor. None matches no background case, so the view keeps whatever
        /// background it had, and it gets white text.
        /// </summary>
        public enum ColorScheme
        {
            None,
            Green,
            Orange,
            Red,
            Gray,
            White,
            LightGray,
            LightGrayRed,
			LightGrayDarkGray,
        }

        /// <summary>
        /// Any value other than None makes Render create an icon view sized from the button height.
        /// </summary>
        public enum Icon
        {
            None,
            WhiteCheckmark,
            WhiteCross,
            WhiteDash,
            WhitePlus,
            WhiteForward,
            Share,
            ShareRed,
			ShareDarkGray,
			ShareBlack,
			VideoPlay,
			VideoPlayMini,
			PopOut,
			Pencil,
			Chevron,
            Link,
			NoPassPort
        }

        public enum SpinnerAlignment
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// Chooses the label gravity and, when an icon exists, the label's left offset. Left and
        /// CenterRelativeToIcon start the label right after the icon, and AdjustedRelativeToIcon
        /// starts it half an icon width earlier. Center and Right keep the label at x 0.
        /// </summary>
        public enum TitleTextAlignmentMode
        {
            Left,
            Center,
            CenterRelativeToIcon,
            Right,
            AdjustedRelativeToIcon
        }

        #endregion

        #region Fields

        private int x;
        private int y;
        private Size size;
        /// <summary>
        /// Read only by Render; later text changes go through Title onto label.
        /// </summary>
        string title;
        /// <summary>
        /// Null unless the constructor's title had visible characters.
        /// </summary>
        TextView label;
        int titleFontSize;
        TitleTextAlignmentMode titleTextAlignmentMode;
        ColorScheme colorScheme;
        Icon icon;
        /// <summary>
        /// Null when the button was built with Icon.None.
        /// </summary>
        ImageView iconImageView;
        Size activeSize;
        /// <summary>
        /// Set only by the square-size constructors; it makes Render center the icon instead of
        /// placing it on the left.
        /// </summary>
        bool square;

        #endregion

        #region Properties

        /// <summary>
        /// Casts the base LayoutParameters, so an InvalidCastException results if they were set to
        /// another params type.
        /// </summary>
        public TLayoutParams LP => (TLayoutParams)LayoutParameters;

        public event EventHandler<EventArgs> Clicked;

        /// <summary>
        /// Setting the scheme reapplies the released background at once. The label's text color
        /// stays as GetTextColor chose it in Render.
        /// </summary>
        public ColorScheme Color
        {
            get { return colorScheme; }
            set
            {
                colorScheme = value;
                try
                {
                    ShowUpState();
                }
                catch (Exception ex) { }
            }
        }

        /// <summary>
        /// Mirrors the enabled field, which starts true and changes in Enable and Disable.
        /// </summary>
        public bool IsEnabled => enabled;

        public bool IsSquare => square;

        public TextView LabelField => label;

        /// <summary>
        /// With no label the getter returns an empty string and the setter does nothing, so a
        /// button built without a visible title cannot gain one through this property.
        /// </summary>
        public string Title
        {
            get => label is not null ? label.Text : string.Empty;
            set
            {
                if (label is not null)
                {
                    label.Text = value;
                }
            }
        }

        public ImageView IconImageView => iconImageView;

        public string FunctionDisabledDescription { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// Each constructor assigns every field before calling Render, because Render reads size,
        /// icon, title, font size and alignment mode to build its children.
        /// </summary>
        public HOButton(Context context, int x, int y, int width, int height, ColorScheme colorScheme, Icon icon) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(width, height);
            this.colorScheme = colorScheme;
            this.icon = icon;
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        /// <summary>
        /// The square variants use squareSize for both width and height and set square, which
        /// centers the icon.
        /// </summary>
        public HOButton(Context context, int x, int y, int squareSize, ColorScheme colorScheme, Icon icon) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(squareSize, squareSize);
            this.colorScheme = colorScheme;
            this.icon = icon;
            square = true;
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        public HOButton(Context context, int x, int y, int width, int height, string title, int titleFontSize, TitleTextAlignmentMode titleTextAlignmentMode, ColorScheme colorScheme, Icon icon) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(width, height);
            this.title = title;
            this.titleFontSize = titleFontSize;
            this.titleTextAlignmentMode = titleTextAlignmentMode;
            this.colorScheme = colorScheme;
            this.icon = icon;
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        /// <summary>
        /// The linearWeight passed here changes the label width in Render. Any value other than -1
        /// gives the label a width of -1 unless an icon-relative mode recomputes it.
        /// </summary>
        public HOButton(Context context, int x, int y, int width, int height, string title, int titleFontSize, TitleTextAlignmentMode titleTextAlignmentMode, ColorScheme colorScheme, Icon icon, int linearWeight) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(width, height);
            this.title = title;
            this.titleFontSize = titleFontSize;
            this.titleTextAlignmentMode = titleTextAlignmentMode;
            this.colorScheme = colorScheme;
            this.icon = icon;
            this.linearWeight = linearWeight;
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        public HOButton(Context context, int x, int y, int squareSize, string title, int titleFontSize, TitleTextAlignmentMode titleTextAlignmentMode, ColorScheme colorScheme, Icon icon) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(squareSize, squareSize);
            this.title = title;
            this.titleFontSize = titleFontSize;
            this.titleTextAlignmentMode = titleTextAlignmentMode;
            this.colorScheme = colorScheme;
            this.icon = icon;
            square = true;
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        // Active w/h variants
        public HOButton(Context context, int x, int y, int width, int height, ColorScheme colorScheme, Icon icon, int activeWidth, int activeHeight) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(width, height);
            this.colorScheme = colorScheme;
            this.icon = icon;
            activeSize = new Size(activeWidth, activeHeight);
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        public HOButton(Context context, int x, int y, int squareSize, ColorScheme colorScheme, Icon icon, int activeWidth, int activeHeight) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(squareSize, squareSize);
            this.colorScheme = colorScheme;
            this.icon = icon;
            activeSize = new Size(activeWidth, activeHeight);
            square = true;
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        public HOButton(Context context, int x, int y, int width, int height, string title, int titleFontSize, TitleTextAlignmentMode titleTextAlignmentMode, ColorScheme colorScheme, Icon icon, int activeWidth, int activeHeight) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(width, height);
            this.title = title;
            this.titleFontSize = titleFontSize;
            this.titleTextAlignmentMode = titleTextAlignmentMode;
            this.colorScheme = colorScheme;
            this.icon = icon;
            activeSize = new Size(activeWidth, activeHeight);
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        public HOButton(Context context, int x, int y, int squareSize, string title, int titleFontSize, TitleTextAlignmentMode titleTextAlignmentMode, ColorScheme colorScheme, Icon icon, int activeWidth, int activeHeight) : base(context)
        {
            this.x = x;
            this.y = y;
            size = new Size(squareSize, squareSize);
            this.title = title;
            this.titleFontSize = titleFontSize;
            this.titleTextAlignmentMode = titleTextAlignmentMode;
            this.colorScheme = colorScheme;
            this.icon = icon;
            activeSize = new Size(activeWidth, activeHeight);
            square = true;
            Clickable = true;
            LayoutParameters = GetLayoutParams(this.x, this.y, size.Width, size.Height);
            Render();
        }

        #endregion

        #region Render

        /// <summary>
        /// Builds the icon first because the label's position is computed from the icon's layout
        /// params.
        /// </summary>
        void Render()
        {
            // Set up icon
            if (icon != Icon.None)
            {
                iconImageView = new ImageView(Context);
                // The icon is a square of half the button height; a 60-high button gets a 30 by 30
                // icon, and a 61-high one also gets 30 through integer division.
                iconImageView.LayoutParameters = new RelativeLayout.LayoutParams(size.Height / 2, size.Height / 2);
                (iconImageView.LayoutParameters as RelativeLayout.LayoutParams)
                    .With(lp =>
                    {
                        if (IsSquare)
                        {
                            // Square buttons center the icon both ways and leave LeftMargin at its
                            // default of 0.
                            lp.AddRule(LayoutRules.CenterInParent);
                        }
                        else
                        {
                            lp.AddRule(LayoutRules.AlignParentLeft);
                            lp.AddRule(LayoutRules.CenterVertical);
                            // The left margin is a third of the height, so a 60-high button places
                            // the icon 20 in from its left edge.
                            lp.LeftMargin = size.Height / 3;
                        }
                    });
                AddView(iconImageView);

                SetIcon(icon);
            }

            // Set up title label
            if (title.HasVisibleCharacters())
            {
                // xPos stays 0 unless an icon-relative mode moves the label past the icon.
                var xPos = 0;
                // The default width is the button width, or -1, Android's MatchParent value, when
                // linearWeight is not -1.
                var width = linearWeight == -1 ? size.Width : -1;

                if (iconImageView != null)
                {
                    var lp =(RelativeLayout.LayoutParams)iconImageView.LayoutParameters;
                    if (titleTextAlignmentMode == TitleTextAlignmentMode.Left || titleTextAlignmentMode == TitleTextAlignmentMode.CenterRelativeToIcon)
                    {
                        // Worked example with a 200 by 60 button: margin 20 plus icon 30 gives
                        // xPos 50 and width 150. On a square button the margin is 0, so xPos
                        // equals the icon width.
                        xPos = lp.LeftMargin + lp.Width;
                        width = size.Width - xPos;
                    }
                    else if (titleTextAlignmentMode == TitleTextAlignmentMode.AdjustedRelativeToIcon)
                    {
                        // Same 200 by 60 button: 20 + 30 - 15 gives xPos 35 and width 165, so the
                        // label starts halfway across the icon.
                        xPos = lp.LeftMargin + lp.Width - (lp.Width / 2);
                        width = size.Width - xPos;
                    }
                }

                // Each centered mode, the two icon-relative ones included, centers the text within
                // the label's own span, not within the whole button.
                var gravity = GravityFlags.Left;
                if (titleTextAlignmentMode == TitleTextAlignmentMode.Center || titleTextAlignmentMode == TitleTextAlignmentMode.CenterRelativeToIcon || titleTextAlignmentMode == TitleTextAlignmentMode.AdjustedRelativeToIcon)
                {
                    gravity = GravityFlags.Center;
                }
                else if (titleTextAlignmentMode == TitleTextAlignmentMode.Right)
                {
                    gravity = GravityFlags.Right;
                }

                // The label's text color comes from the scheme at build time.
                label = TextViewFactory.Create(Context, title, xPos, 0, width, GetTextColor(), titleFontSize, true, gravity, false);
                (label.LayoutParameters as RelativeLayout.LayoutParams)
                    .With(lp =>
                    {
                        // Keeps the label vertically centered whatever the button height.
                        lp.AddRule(LayoutRules.CenterVertical);
                    });
                AddView(label);
            }

            // Applies the released background once the children exist; a scheme with no case, such
            // as None, leaves the background as it was.
            ShowUpState();

            // Render runs only from the constructors, so each button subscribes HandleTouch once.
            Touch += HandleTouch;
        }

        /// <summary>
        /// White and LightGray get black text, LightGrayDarkGray and LightGrayRed get fixed RGB
        /// colors, and every other scheme, None included, falls through to white.
        /// </summary>
        Android.Graphics.Color GetTextColor()
        {
            switch (colorScheme)
            {
                case ColorScheme.White:
                case ColorScheme.LightGray:
                    return StyleManager.AppColor.Black.Color;
                case ColorScheme.LightGrayDarkGray:
                    return StyleManager.AppColor.FromRGB(58, 58, 58).ToColor();
                case ColorScheme.LightGrayRed:
                    return StyleManager.AppColor.FromRGB(206, 24, 30).ToColor();
                default:
                    return StyleManager.AppColor.White.Color;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Drops touches while Clickable is false, as after Disable. Move and other actions match
        /// no case and leave the current background.
        /// </summary>
        void HandleTouch(object sender, Android.Views.View.TouchEventArgs e)
        {
            if (!Clickable)
                return;

            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    ShowDownState();
                    break;
                case MotionEventActions.Up:
                    ShowUpState();
                    // Clicked fires after the background has returned to the released state.
                    RaiseClicked();
                    break;
                case MotionEventActions.Cancel:
                    // A cancelled gesture restores the background without raising Clicked.
                    ShowUpState();
                    break;
            }
        }

        /// <summary>
        /// Maps each scheme to its released drawable. The three LightGray schemes share one
        /// drawable and differ only in text color.
        /// </summary>
        void ShowUpState()
        {
            switch (colorScheme)
            {
                case ColorScheme.Gray:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.grayOut);
                    break;
                case ColorScheme.LightGray:
                case ColorScheme.LightGrayRed:
                case ColorScheme.LightGrayDarkGray:
					Background = ContextCompat.GetDrawable(Context, Resource.Drawable.lightGrayOut);
                    break;
                case ColorScheme.Green:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.greenOut);
                    break;
                case ColorScheme.Orange:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.orangeOut);
                    break;
                case ColorScheme.Red:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.redOut);
                    break;
                case ColorScheme.White:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.whiteOut);
                    break;
            }
        }

        /// <summary>
        /// Pressed counterpart of ShowUpState with the same grouping of schemes, so the two
        /// switches need to list the same cases to keep press and release in step.
        /// </summary>
        void ShowDownState()
        {
            switch (colorScheme)
            {
                case ColorScheme.Gray:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.grayOver);
                    break;
                case ColorScheme.LightGray:
                case ColorScheme.LightGrayRed:
                case ColorScheme.LightGrayDarkGray:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.lightGrayOver);
                    break;
                case ColorScheme.Green:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.greenOver);
                    break;
                case ColorScheme.Orange:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.orangeOver);
                    break;
                case ColorScheme.Red:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.redOver);
                    break;
                case ColorScheme.White:
                    Background = ContextCompat.GetDrawable(Context, Resource.Drawable.whiteOver);
                    break;
            }
        }

        #endregion

        #region Editing

        bool enabled = true;
        /// <summary>
        /// Restores full opacity and both clickability flags; Clickable is the flag HandleTouch
        /// checks.
        /// </summary>
        public void Enable()
        {
            Clickable = true;
            enabled = true;
            this.SetAlpha(1f);
            Enabled = true;
        }

        /// <summary>
        /// Halves the opacity and clears Clickable, so HandleTouch ignores further touches until
        /// Enable.
        /// </summary>
        public void Disable()
        {
            Clickable = false;
            enabled = false;
            this.SetAlpha(.5f);
            Enabled = false;
        }

        /// <summary>
        /// Hides the icon, then starts a white progress wheel pinned left and vertically centered,
        /// which is where a non-square icon sits.
        /// </summary>
        public void ShowSpinner()
        {
            if (iconImageView is not null)
            {
                iconImageView.Invisible();
            }

            this.StartProgress(ProgressView.WheelColor.White)
                .With(p =>
                {
                    (p.LayoutParameters as RelativeLayout.LayoutParams).With(lp =>
                    {
                        lp.AddRule(LayoutRules.AlignParentLeft);
                        lp.AddRule(LayoutRules.CenterVertical);
                    });
                });
        }

        /// <summary>
        /// Reverses ShowSpinner: the icon becomes visible again and the progress wheel stops.
        /// </summary>
        public void StopSpinner()
        {
            if (iconImageView is not null)
            {
                iconImageView.Visible();
            }

            this.StopProgress();
        }

        /// <summary>
        /// For Center the icon is hidden and the white wheel is centered in the button.
        /// </summary>
        public void ShowSpinner(SpinnerAlignment alignment)
        {
            if (alignment == SpinnerAlignment.Center)
            {
                if (iconImageView is not null)
                {
                    iconImageView.Invisible();
                }

                this.StartProgress(ProgressView.WheelColor.White)
                    .With(p =>
                    {
                        (p.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterInParent);
                    });
            }
        }

        public void SetIcon(Icon i)
        {
        }

        /// <summary>
        /// Replaces the icon's params with fresh ones of the same half-height size, which drops the
        /// left alignment, vertical centering and margin set in Render. Call it only on buttons
        /// built with an icon, since iconImageView is null otherwise.
        /// </summary>
        public void CenterAlignIcon()
        {
            iconImageView.LayoutParameters = new RelativeLayout.LayoutParams(size.Height / 2, size.Height / 2);
            (iconImageView.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterInParent);
        }

        /// <summary>
        /// Title is ignored when the button has no label, and Color reapplies the released
        /// background for the new scheme.
        /// </summary>
        public void Update(string labelText, ColorScheme color, Icon icon)
        {
            Title = labelText;
            Color = color;
            SetIcon(icon);
        }
        #endregion

        /// <summary>
        /// The null-conditional call makes raising Clicked with no subscribers do nothing.
        /// </summary>
        void RaiseClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
