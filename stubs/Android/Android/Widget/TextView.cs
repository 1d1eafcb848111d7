// Plain Android stand-in (stubs/): a text view keeps its text (plain or styled), its look (size,
// colour, typeface, gravity, lines) and the paint it measures with; its editor-action listener
// runs when its action is performed.
using System;
using System.Collections.Generic;

namespace Android.Widget
{
    public partial class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }

        public TextView(Android.Content.Context context) : base(context) { }

        public TextView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public TextView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        protected TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        Java.Lang.ICharSequence textFormatted;

        /// <summary>The text as a plain string; setting it drops any styling.</summary>
        public string Text
        {
            get => textFormatted?.ToString() ?? "";
            set => SetText(value == null ? null : new Java.Lang.String(value));
        }

        /// <summary>The text with its spans, as it was set.</summary>
        public Java.Lang.ICharSequence TextFormatted
        {
            get => textFormatted ?? new Java.Lang.String("");
            set => SetText(value);
        }

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;

        readonly List<Android.Text.ITextWatcher> watchers = new List<Android.Text.ITextWatcher>();

        public void AddTextChangedListener(Android.Text.ITextWatcher watcher) => watchers.Add(watcher);

        public void RemoveTextChangedListener(Android.Text.ITextWatcher watcher) => watchers.Remove(watcher);

        void SetText(Java.Lang.ICharSequence value)
        {
            var before = textFormatted?.ToString() ?? "";
            var after = value?.ToString() ?? "";
            // Filters run here only for an EditText, unlike Android's TextView, which runs them in
            // setText for any text view.
            if (Filters != null && value != null && this is EditText)
                foreach (var filter in Filters)
                    value = filter.FilterFormatted(value, 0, value.Length(), new Android.Text.SpannedString(""), 0, 0) ?? value;
            foreach (var w in watchers.ToArray())
                w.BeforeTextChanged(textFormatted ?? new Java.Lang.String(""), 0, before.Length, after.Length);
            textFormatted = value;
            foreach (var w in watchers.ToArray())
                w.OnTextChanged(TextFormatted, 0, before.Length, after.Length);
            TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(TextFormatted.ToString(), 0, before.Length, after.Length));
            var editable = new Android.Text.SpannableStringBuilder(TextFormatted);
            foreach (var w in watchers.ToArray())
                w.AfterTextChanged(editable);
            AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs(editable));
        }

        /// <summary>
        /// The buffer type is ignored and the text is kept as given, unlike Android, which wraps it
        /// as spannable or editable text.
        /// </summary>
        public void SetText(string text, BufferType type) => Text = text;

        /// <summary>
        /// The buffer type is ignored here too.
        /// </summary>
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => TextFormatted = text;

        public void SetText(int resid) => Text = Context.GetString(resid);

        public void Append(string text) => Text += text;

        public virtual string Hint { get; set; }

        public Java.Lang.ICharSequence HintFormatted { get; set; }

        public Android.Text.TextPaint Paint { get; } = new Android.Text.TextPaint();

        /// <summary>The text size in pixels.</summary>
        public float TextSize
        {
            get => Paint.TextSize;
            set => Paint.TextSize = value;
        }

        /// <summary>A size in scaled pixels (sp), as Android takes it.</summary>
        public virtual void SetTextSize(float size) => SetTextSize(Android.Util.ComplexUnitType.Sp, size);

        public virtual void SetTextSize(Android.Util.ComplexUnitType unit, float size)
            => TextSize = Android.Util.TypedValue.ApplyDimension(unit, size, Context?.Resources?.DisplayMetrics ?? Android.Content.Res.Resources.System.DisplayMetrics);

        public Android.Graphics.Color CurrentTextColor { get; private set; } = Android.Graphics.Color.Black;

        public Android.Content.Res.ColorStateList TextColors { get; private set; }

        public virtual void SetTextColor(Android.Graphics.Color color) => CurrentTextColor = color;

        public void SetTextColor(Android.Content.Res.ColorStateList colors)
        {
            TextColors = colors;
            CurrentTextColor = new Android.Graphics.Color(colors?.DefaultColor ?? 0);
        }

        public void SetHintTextColor(Android.Graphics.Color color) => HintTextColor = color;

        public Android.Graphics.Color HintTextColor { get; private set; }

        public void SetLinkTextColor(Android.Graphics.Color color) => LinkTextColor = color;

        public void SetLinkTextColor(Android.Content.Res.ColorStateList colors) => LinkTextColor = new Android.Graphics.Color(colors?.DefaultColor ?? 0);

        public Android.Graphics.Color LinkTextColor { get; private set; }

        public Android.Graphics.Typeface Typeface
        {
            get => Paint.Typeface;
            set => Paint.SetTypeface(value);
        }

        public virtual void SetTypeface(Android.Graphics.Typeface tf) => Typeface = tf;

        public virtual void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style)
            => Typeface = style == Android.Graphics.TypefaceStyle.Normal ? tf : Android.Graphics.Typeface.Create(tf, style);

        public Android.Views.GravityFlags Gravity { get; set; } = Android.Views.GravityFlags.Top | Android.Views.GravityFlags.Start;

        public int MaxLines { get; private set; } = int.MaxValue;

        public int MinLines { get; private set; }

        public virtual void SetMaxLines(int maxLines) => MaxLines = maxLines;

        public virtual void SetMinLines(int minLines) => MinLines = minLines;

        public virtual void SetLines(int lines)
        {
            MaxLines = lines;
            MinLines = lines;
        }

        public bool IsSingleLine { get; private set; }

        public void SetSingleLine() => SetSingleLine(true);

        /// <summary>
        /// Clearing single-line mode leaves MaxLines as it was, unlike Android, which resets the
        /// most lines to unlimited and turns off horizontal scrolling.
        /// </summary>
        public virtual void SetSingleLine(bool singleLine)
        {
            IsSingleLine = singleLine;
            if (singleLine)
                MaxLines = 1;
        }

        public int MaxWidth { get; private set; } = int.MaxValue;

        public virtual void SetMaxWidth(int maxPixels) => MaxWidth = maxPixels;

        public int MinWidth { get; private set; }

        public virtual void SetMinWidth(int minPixels) => MinWidth = minPixels;

        public int MaxHeight { get; private set; } = int.MaxValue;

        public virtual void SetMaxHeight(int maxPixels) => MaxHeight = maxPixels;

        public void SetMinHeight(int minPixels) => SetMinimumHeight(minPixels);

        public Android.Text.TextUtils.TruncateAt Ellipsize { get; set; }

        public float LineSpacingExtra { get; private set; }

        public float LineSpacingMultiplier { get; private set; } = 1f;

        public void SetLineSpacing(float add, float mult)
        {
            LineSpacingExtra = add;
            LineSpacingMultiplier = mult;
        }

        /// <summary>
        /// This is derived from the text size, unlike Android, which takes the height from the font
        /// metrics. For example, size 20, multiplier 1.2 and extra 2 give ceil(24 + 2) = 26.
        /// </summary>
        public int LineHeight => (int)Math.Ceiling(TextSize * LineSpacingMultiplier + LineSpacingExtra);

        /// <summary>Nothing lays out: the text has as many lines as it has line breaks, up to the most lines.</summary>
        public int LineCount => Math.Min(MaxLines, Text.Split('\n').Length);

        /// <summary>
        /// This is always null, unlike Android, which returns the text's layout once the view has
        /// been laid out.
        /// </summary>
        public Android.Text.Layout Layout => null;

        /// <summary>
        /// The text's size, estimated: as wide as the paint measures it, wrapped to the width the
        /// view may take, each line a line high (between the least and most lines).
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var paragraphs = (Text.Length > 0 ? Text : Hint ?? "").Split('\n');
            int textWidth = 0;
            foreach (var paragraph in paragraphs)
                textWidth = Math.Max(textWidth, (int)Math.Ceiling(Paint.MeasureText(paragraph)));
            var width = ResolveSize(Math.Max(textWidth + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec);
            var room = Math.Max(1, width - PaddingLeft - PaddingRight);
            int lines = 0;
            foreach (var paragraph in paragraphs)
                lines += Math.Max(1, (int)Math.Ceiling(Paint.MeasureText(paragraph) / room));
            lines = Math.Max(MinLines, Math.Min(MaxLines, lines));
            SetMeasuredDimension(width, ResolveSize(Math.Max(lines * LineHeight + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }

        public float LetterSpacing { get; set; }

        public bool AllCaps { get; private set; }

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;

        public Android.Text.InputTypes InputType { get; set; } = Android.Text.InputTypes.ClassText;

        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }

        public Android.Text.IInputFilter[] Filters { get; private set; }

        public void SetFilters(Android.Text.IInputFilter[] filters) => Filters = filters;

        public bool LinksClickable { get; set; } = true;

        public Android.Text.Util.MatchOptions AutoLinkMask { get; set; }

        public void SetAutoLinkMask(Android.Text.Util.MatchOptions mask) => AutoLinkMask = mask;

        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

        public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }

        public Android.Text.Method.IKeyListener KeyListener { get; set; }

        public Android.Text.HyphenationFrequency HyphenationFrequency { get; set; }

        public Android.Text.BreakStrategy BreakStrategy { get; set; }

        public Android.Text.JustificationMode JustificationMode { get; set; }

        public bool Selectable { get; private set; }

        public void SetTextIsSelectable(bool selectable) => Selectable = selectable;

        public bool IncludeFontPadding { get; private set; } = true;

        public void SetIncludeFontPadding(bool includepad) => IncludeFontPadding = includepad;

        public bool HorizontallyScrolling { get; private set; }

        public void SetHorizontallyScrolling(bool whether) => HorizontallyScrolling = whether;

        public float ShadowRadius { get; private set; }

        public float ShadowDx { get; private set; }

        public float ShadowDy { get; private set; }

        public Android.Graphics.Color ShadowColor { get; private set; }

        public void SetShadowLayer(float radius, float dx, float dy, Android.Graphics.Color color)
        {
            ShadowRadius = radius;
            ShadowDx = dx;
            ShadowDy = dy;
            ShadowColor = color;
        }

        public Android.Graphics.Drawables.Drawable[] CompoundDrawables { get; private set; } = new Android.Graphics.Drawables.Drawable[4];

        public void SetCompoundDrawables(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom)
            => CompoundDrawables = new[] { left, top, right, bottom };

        /// <summary>
        /// The drawables are only stored, unlike Android, which also sets each one's bounds to its
        /// intrinsic size.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom)
            => CompoundDrawables = new[] { left, top, right, bottom };

        public int CompoundDrawablePadding { get; set; }

        IOnEditorActionListener editorActionListener;

        public void SetOnEditorActionListener(IOnEditorActionListener l) => editorActionListener = l;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>The keyboard's action key: the editor-action listeners run.</summary>
        public void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
        {
            var handled = editorActionListener?.OnEditorAction(this, actionCode, null) ?? false;
            if (!handled)
                EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }

        public partial interface IOnEditorActionListener : Android.Runtime.IJavaObject
        {
            bool OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, Android.Views.KeyEvent e);
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, Android.Views.KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public Android.Views.InputMethods.ImeAction ActionId { get; }

            public Android.Views.KeyEvent Event { get; }
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }
    }
}
