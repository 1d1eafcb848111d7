/*
 * Builds a text input as a FrameLayout around a Material TextInputLayout, which is inflated from
 * one of several layouts chosen by a layout mode, or as a chip entry field. The constructors only
 * store font, stroke and mode values. The static Create factories set flags such as secure entry,
 * the clear-text icon or a ControlConfiguration, and then call InitView. InitView inflates the
 * layout, applies the font, works out the keyboard input type and hooks the text and focus
 * handlers. UpdateInputType runs again on every focus change. In chip mode a vertical stack holds
 * the input with a lazily created ChipGroup below it: RenderChip turns the typed text into a chip,
 * Delete on an empty field removes the last chip, and chip changes are raised as events.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using Google.Android.Material.Chip;
using Google.Android.Material.TextField;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Chip;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Geometry;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

/// <summary>
/// TextLayout and TextField are only assigned in InitView, which only the static factories call.
/// Members that dereference them, such as Text, Placeholder and SetFont, need an instance built by
/// one of those factories.
/// </summary>
public class FDKTextField : FrameLayout
{
    public static int DefaultHeight => 50;

    /// <summary>
    /// Constructors that don't assign this field leave it at OutlinedBox, the enum's first member,
    /// so InitView would take the OutlinedBox branch for them.
    /// </summary>
    FieldLayoutMode _layoutMode;
    string _leftIconImage;
    Color _strokeColor;
    int _strokeThickness;
    float _textSize;
    MontserratFontWeight _fontWeight;
    string _text;
    /// <summary>
    /// Created only in ChipInputField mode; it holds TextLayout first, with the chip group appended
    /// below it.
    /// </summary>
    LinearLayout _stack;
    /// <summary>
    /// Stays null until the first RenderChip call creates it through SetupChipGroupIfNeeded.
    /// </summary>
    ChipGroup _chipGroup;
    /// <summary>
    /// Created only in ChipInputField mode; it covers the whole field and starts hidden.
    /// </summary>
    FrameLayout _chipOverlay;

    /// <summary>
    /// Read only once, when the chip group is first created, so changing it after the first chip
    /// has no effect on layout.
    /// </summary>
    public Margins ChipGroupPadding { get; set; } = new Margins(10.Px(), 0.Px(), 10.Px(), 10.Px());
    /// <summary>
    /// UpdateInputType overwrites this from ControlConfiguration whenever a configuration is set.
    /// </summary>
    public TextCapitalization TextCapitalization { get; set; } = TextCapitalization.Sentences;
    public TextInputLayout TextLayout { get; set; }
    public EditText TextField => TextLayout?.EditText;
    public TextInputConfiguration ControlConfiguration { get; set; }

    public string Text
    {
        get => TextField.Text;
        set => TextField.Text = value;
    }

    public bool SecureTextEntry { get; set; }

    public bool IsNumeric { get; set; }

    public string Placeholder
    {
        get => TextLayout.Hint;
        set => TextLayout.Hint = value;
    }

    /// <summary>
    /// Set by the factories before InitView, because UpdateInputType reads it there to choose the
    /// end icon.
    /// </summary>
    bool ShowRightDeleteAllTextIcon { get; set; }
    public ChipGroup ChipGroup => _chipGroup;

    /// <summary>
    /// Builds a new array on every read, keeping the chip group's child order, so the oldest chip
    /// comes first.
    /// </summary>
    public SSMaterialChip[] Chips
    {
        get
        {
            var chips = new List<SSMaterialChip>();
            _chipGroup.Children()
                 ?.Where(x => x is Chip)
                 .ForEach(x => chips.Add((SSMaterialChip)x));

            return chips.ToArray();
        }
    }

    public bool IgnoreTextChangedEvent { get; set; }
    /// <summary>
    /// Counts the chips that wrapped past the first row of the ChipGroup. For example, with 5 chips
    /// of which 3 fit on row 0, this returns 2. It returns 0 when no chip group exists yet.
    /// </summary>
    public int NumberOfItemsAfterFirstLine =>
        _chipGroup?.Children()
                  ?.Where(x => _chipGroup.GetRowIndex(x) > 0)
                  .Count() ?? 0;

    /// <summary>
    /// When set, UpdateInputType assigns this exact value and skips its own multiline, password,
    /// numeric and capitalization flags.
    /// </summary>
    public Android.Text.InputTypes? ForcedInputType { get; set; }
    public bool Multiline { get; set; }
    public event EventHandler<SSMaterialChip> ChipClicked;
    public event EventHandler<SSMaterialChip> ChipAdded;
    /// <summary>
    /// Raised for a single removal through RemoveChip or PopChip. ChipsRemoved is raised once by
    /// RemoveAllChips instead.
    /// </summary>
    public event EventHandler<SSMaterialChip> ChipRemoved;
    public event EventHandler<SSMaterialChip[]> ChipsRemoved;

    /// <summary>
    /// In chip mode, a tap on the visible overlay also raises this event even though the input does
    /// not take focus.
    /// </summary>
    public event EventHandler GotFocus;
    public event EventHandler LostFocus;

    public FDKTextField(Context context)
        : base(context)
    {
    }

    /// <summary>
    /// Does not set _layoutMode, so a later InitView would use the OutlinedBox layout.
    /// </summary>
    public FDKTextField(
        Context context,
        string iconImage,
        float textSize,
        MontserratFontWeight fontWeight)
        : base(context)
    {
        _leftIconImage = iconImage;
        _textSize = textSize;
        _fontWeight = fontWeight;
    }

    public FDKTextField(
        Context context,
        string iconImage,
        float textSize,
        MontserratFontWeight fontWeight,
        Color strokeColor,
        int strokeThickness)
        : base(context)
    {
        _leftIconImage = iconImage;
        _textSize = textSize;
        _fontWeight = fontWeight;
        _strokeColor = strokeColor;
        _strokeThickness = strokeThickness;
    }

    public FDKTextField(
        Context context,
        float textSize,
        MontserratFontWeight fontWeight,
        Color strokeColor,
        int strokeThickness)
        : base(context)
    {
        _textSize = textSize;
        _fontWeight = fontWeight;
        _strokeColor = strokeColor;
        _strokeThickness = strokeThickness;
    }

    /// <summary>
    /// In the OpaqueRounded branch, InitView calls SetRoundedBackground again with white and light
    /// gray. Those are the colors that remain after InitView, whatever is passed here.
    /// </summary>
    public FDKTextField(
        Context context,
        float textSize,
        MontserratFontWeight fontWeight,
        Color backgroundColor,
        Color borderColor,
        int borderThickness,
        int cornerRadius)
        : base(context)
    {
        _layoutMode = FieldLayoutMode.OpaqueRounded;
        _textSize = textSize;
        _fontWeight = fontWeight;

        this.SetRoundedBackground(backgroundColor, borderColor, borderThickness, cornerRadius);
    }

    public FDKTextField(
        Context context,
        float textSize,
        MontserratFontWeight fontWeight,
        FieldLayoutMode layoutMode)
        : base(context)
    {
        _layoutMode = layoutMode;
        _textSize = textSize;
        _fontWeight = fontWeight;
    }

    /// <summary>
    /// MOSearchField takes the same InitView branch as OpaqueRounded, with the same rounded
    /// background.
    /// </summary>
    public FDKTextField(
        Context context,
        float textSize,
        MontserratFontWeight fontWeight,
        Color backgroundColor,
        Color borderColor,
        int borderThickness,
        int cornerRadius,
        FieldLayoutMode layoutMode)
        : base(context)
    {
        _layoutMode = layoutMode;
        _textSize = textSize;
        _fontWeight = fontWeight;

        this.SetRoundedBackground(backgroundColor, borderColor, borderThickness, cornerRadius);
    }

    /// <summary>
    /// Opaque rounded field with a 1 px light gray border, a 5 px corner radius and body text size.
    /// </summary>
    public static FDKTextField CreateRoundedBordered(Context context)
    {
        var textField =
            new FDKTextField(
                context,
                StyleManager.AppFont.Body.Size,
                MontserratFontWeight.Regular,
                StyleManager.AppColor.White.Color,
                StyleManager.AppColor.LightGray.Color,
                1.Px(),
                5.Px());

        textField.InitView(1.Px(), 5.Px());

        return textField;
    }

    public static FDKTextField CreateRoundedBordered(Context context, string placeholder)
    {
        var textField =
            new FDKTextField(
                context,
                StyleManager.AppFont.Body.Size,
                MontserratFontWeight.Regular,
                StyleManager.AppColor.White.Color,
                StyleManager.AppColor.LightGray.Color,
                1.Px(),
                5.Px());

        textField.InitView(1.Px(), 5.Px());
        textField.Placeholder = placeholder;

        return textField;
    }

    public static FDKTextField CreateRoundedBordered(Context context, bool secure)
    {
        var textField =
            new FDKTextField(
                context,
                StyleManager.AppFont.Body.Size,
                MontserratFontWeight.Regular,
                StyleManager.AppColor.White.Color,
                StyleManager.AppColor.LightGray.Color,
                1.Px(),
                5.Px());


        // Must be set before InitView so that UpdateInputType takes the password branch and
        // installs the visibility toggle icon.
        textField.SecureTextEntry = secure;

        textField.InitView(1.Px(), 5.Px());

        if (secure)
        {
            // Replaces the whole input type after InitView, keeping the text class bit that
            // UpdateInputType set.
            textField.TextField.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
        }

        return textField;
    }

    public static FDKTextField CreateRoundedBordered(Context context, bool secure, string placeholder)
    {
        var textField =
            new FDKTextField(
                context,
                StyleManager.AppFont.Body.Size,
                MontserratFontWeight.Regular,
                StyleManager.AppColor.White.Color,
                StyleManager.AppColor.LightGray.Color,
                1.Px(),
                5.Px());

        textField.SecureTextEntry = secure;

        textField.InitView(1.Px(), 5.Px());

        textField.Placeholder = placeholder;

        if (secure)
        {
            textField.TextField.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
        }

        return textField;
    }

    /// <summary>
    /// Search-style field: rounded, with the clear-all icon shown while the field has focus.
    /// </summary>
    public static FDKTextField CreateMOTextField(Context context, string placeholder)
    {
        var textField = new FDKTextField(
            context,
            StyleManager.AppFont.Body.Size,
            MontserratFontWeight.Regular,
            StyleManager.AppColor.White.Color,
            StyleManager.AppColor.LightGray.Color,
            1.Px(),
            5.Px(),
            FieldLayoutMode.MOSearchField);

        textField.ShowRightDeleteAllTextIcon = true;
        textField.InitView(1.Px(), 5.Px());

        textField.Placeholder = placeholder;

        return textField;
    }

    public static FDKTextField CreateMOTextField(Context context, string placeholder, float fontSize, MontserratFontWeight fontWeight)
    {
        var textField = new FDKTextField(
            context,
            fontSize,
            fontWeight,
            StyleManager.AppColor.White.Color,
            StyleManager.AppColor.LightGray.Color,
            1.Px(),
            5.Px(),
            FieldLayoutMode.MOSearchField);

        textField.ShowRightDeleteAllTextIcon = true;
        textField.InitView(1.Px(), 5.Px());

        textField.Placeholder = placeholder;

        return textField;
    }

    public static FDKTextField CreateMOTextField(Context context, string placeholder, bool showRightDeleteAllTextIcon)
    {
        var textField = new FDKTextField(
            context,
            StyleManager.AppFont.Body.Size,
            MontserratFontWeight.Regular,
            StyleManager.AppColor.White.Color,
            StyleManager.AppColor.LightGray.Color,
            1.Px(),
            5.Px(),
            FieldLayoutMode.MOSearchField);

        textField.ShowRightDeleteAllTextIcon = showRightDeleteAllTextIcon;
        textField.InitView(1.Px(), 5.Px());

        // A placeholder with visible characters becomes the hint. Otherwise the hint is switched
        // off completely rather than left empty.
        if (placeholder.HasVisibleCharacters())
        {
            textField.Placeholder = placeholder;
            textField.TextLayout.HintEnabled = true;
        }
        else
        {
            textField.TextLayout.HintEnabled = false;
        }

        return textField;
    }

    public static FDKTextField CreateMOTextField(Context context, bool secure, string placeholder)
    {
        var textField = new FDKTextField(
            context,
            StyleManager.AppFont.Body.Size,
            MontserratFontWeight.Regular,
            StyleManager.AppColor.White.Color,
            StyleManager.AppColor.LightGray.Color,
            1.Px(),
            5.Px(),
            FieldLayoutMode.MOSearchField);

        // A secure field gets no clear icon; UpdateInputType's password branch returns before the
        // clear-icon step anyway.
        textField.ShowRightDeleteAllTextIcon = !secure;
        textField.SecureTextEntry = secure;

        textField.InitView(1.Px(), 5.Px());
        textField.Placeholder = placeholder;

        return textField;
    }

    /// <summary>
    /// Calls InitView with 0 border and 0 radius; the OutlinedBox branch ignores both.
    /// </summary>
    public static FDKTextField CreateOutlinedBox(Context context, string placeholder)
    {
        var textField = new FDKTextField(
            context,
            StyleManager.AppFont.Body.Size,
            MontserratFontWeight.Regular,
            FieldLayoutMode.OutlinedBox);

        textField.ShowRightDeleteAllTextIcon = true;
        textField.InitView();
        textField.Placeholder = placeholder;

        return textField;
    }

    public static FDKTextField CreateBottomStroke(Context context, string placeholder)
    {
        var textField = new FDKTextField(
            context,
            StyleManager.AppFont.Body.Size,
            MontserratFontWeight.Regular,
            FieldLayoutMode.BottomStroke);

        textField.ShowRightDeleteAllTextIcon = true;
        textField.InitView();
        textField.Placeholder = placeholder;

        return textField;
    }

    public static FDKTextField CreateChipInputField(Context context, TextInputConfiguration configuration)
    {
        var textField = new FDKTextField(
            context,
            StyleManager.AppFont.Body.Size,
            MontserratFontWeight.Regular,
            FieldLayoutMode.ChipInputField);

        // Assigned before InitView because UpdateInputType copies the multiline, secure, numeric
        // and capitalization settings from it.
        textField.ControlConfiguration = configuration;
        textField.InitView();

        return textField;
    }

    void InitView() => InitView(0, 0);

    /// <summary>
    /// Each call inflates and adds a new TextLayout and subscribes another focus handler, so a
    /// second call would leave two layouts and two handlers.
    /// </summary>
    void InitView(int borderThickness, int cornerRadius)
    {
        switch (_layoutMode)
        {
            case FieldLayoutMode.OpaqueRounded:
            case FieldLayoutMode.MOSearchField:
            {
                // Inflated with no root, so its layout parameters are set only after AddView.
                TextLayout = (TextInputLayout)Inflate(Context, Resource.Layout.DBUFDKRoundedTextFieldLayout, null);
                // The box's own fill and stroke are cleared; the visible border is the
                // FrameLayout's rounded background applied below.
                TextLayout.BoxBackgroundColor = (int)StyleManager.AppColor.Transparent.Color;
                TextLayout.SetBoxCornerRadii(cornerRadius, cornerRadius, cornerRadius, cornerRadius);

                TextLayout.BoxStrokeWidth = 0;
                TextLayout.BoxStrokeWidthFocused = 0;

                TextLayout
                    .FindViewById<TextInputEditText>(Resource.Id.textinput)
                    .SetTextColor(StyleManager.AppColor.FootballBlack.Color);

                var color = Android.Content.Res.ColorStateList.ValueOf(StyleManager.AppColor.DarkGray.Color);
                TextLayout.DefaultHintTextColor = color;

                AddView(TextLayout);

                TextLayout.SetFrameLayoutParameters(
                    LP.MatchParent,
                    LP.WrapContent,
                    borderThickness);

                this.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.AppColor.LightGray.Color, borderThickness, cornerRadius);
            }
            break;
            case FieldLayoutMode.OutlinedBox:
            {
                TextLayout = (TextInputLayout)Inflate(Context, Resource.Layout.DBUFDKOutlinedTextFieldLayoutBox, null);
                AddView(TextLayout);

                TextLayout.SetFrameLayoutParameters(
                    LP.MatchParent,
                    LP.WrapContent);
            }
            break;
            case FieldLayoutMode.BottomStroke:
            {
                TextLayout = (TextInputLayout)Inflate(Context, Resource.Layout.DBUFDKOutlinedTextFieldLayoutBottom, null);
                AddView(TextLayout);

                TextLayout.SetFrameLayoutParameters(
                    LP.MatchParent,
                    LP.WrapContent);
            }
            break;
            case FieldLayoutMode.ChipInputField:
            {
                // The stack lets the chip group added later sit below the text input inside this
                // FrameLayout.
                _stack = new LinearLayout(Context);
                _stack.Orientation = Orientation.Vertical;

                _stack.SetSpacing(0);

                _stack.SetFrameLayoutParameters(
                    LP.MatchParent,
                    LP.WrapContent);

                AddView(_stack);

                TextLayout = (TextInputLayout)Inflate(Context, Resource.Layout.DBUFDKRoundedTextFieldLayout, null);
                ClearOutline();

                _stack.AddView(TextLayout);

                TextLayout.SetLinearLayoutParameters(
                    LP.MatchParent,
                    LP.WrapContent);

                TextField.SetPadding(10.Px(), 14.Px(), 10.Px(), 14.Px());

                // Clearing Handled keeps each key flowing to the EditText's normal handling;
                // otherwise the subscription would swallow typed keys.
                TextField.KeyPress += (s, e) =>
                {
                    e.Handled = false;

                    // Reacting only on key-up makes one Delete press remove at most one chip
                    // rather than one for down and one for up.
                    if (e.Event.Action == KeyEventActions.Up)
                    {
                        if (TextField.Text.NullOrEmpty() && e.KeyCode == Keycode.Del)
                        {
                            PopChip();
                        }
                    }
                };

                // The overlay sits above the stack when shown, so taps on the chip area raise
                // GotFocus instead of reaching the input or the chips.
                _chipOverlay = new FrameLayout(Context);
                _chipOverlay.SetFrameLayoutParameters(
                    LP.MatchParent,
                    LP.MatchParent);

                _chipOverlay.BringToFront();

                _chipOverlay.Click += (s, e) =>
                {
                    GotFocus?.Invoke(this, EventArgs.Empty);
                };

                AddView(_chipOverlay);

                _chipOverlay.Hide();
            }
            break;
        }

        // Sets the regular typeface on the layout for its hint and label; SetFont then sets the
        // chosen weight and size on the edit text.
        TextLayout.Typeface = AppResources.GetFont(MontserratFontWeight.Regular, false);

        SetFont(_fontWeight, _textSize);

        // Runs after the layout exists because it sets end icons on TextLayout and the input type
        // on TextField.
        UpdateInputType();
        UpdateTextChanged();

        TextField.HyphenationFrequency = HyphenationFrequency.Normal;

        // Focus changes call UpdateInputType again so that the clear-text icon appears only while
        // the field has focus.
        TextField.FocusChange += (sender, e) =>
        {
            if (e.HasFocus)
            {
                GotFocus?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                LostFocus?.Invoke(this, EventArgs.Empty);
            }

            UpdateInputType();
        };
    }

    /// <summary>
    /// Editable resets the type to plain text and then reapplies the configured flags. Non-editable
    /// uses InputTypes.Null and, in chip mode with at least one chip, hides the text row so only
    /// the chips stay visible.
    /// </summary>
    public void SetEditable(bool editable)
    {
        if (editable)
        {
            TextField.InputType = Android.Text.InputTypes.ClassText;
            UpdateInputType();
            TextLayout.Visible();
        }
        else
        {
            TextField.InputType = Android.Text.InputTypes.Null; // non-editable
            TextLayout.EndIconMode = TextInputLayout.EndIconNone; // Disable the delete all text button in the textfield    

            if (_layoutMode == FieldLayoutMode.ChipInputField && _chipGroup?.ChildCount > 0)
            {
                TextLayout.Gone();
            }
            else
            {
                TextLayout.Visible();
            }
        }
    }

    /// <summary>
    /// Removing before adding keeps exactly one subscription; removing a handler that was never
    /// added does nothing in .NET.
    /// </summary>
    void UpdateTextChanged()
    {
        TextField.TextChanged -= HandleTextChanged;
        TextField.TextChanged += HandleTextChanged;
    }

    /// <summary>
    /// The flag suppresses only one change event: it is cleared after every event, whether or not
    /// the callback ran.
    /// </summary>
    void HandleTextChanged(object sender, TextChangedEventArgs e)
    {
        if (IgnoreTextChangedEvent is false)
        {
            ControlConfiguration?.TextChanged?.Invoke(e.Text.ToString());
        }

        IgnoreTextChangedEvent = false;
    }

    /// <summary>
    /// Precedence runs as follows: configuration values are copied in, then any forced type
    /// replaces the input type, multiline returns early, secure returns early, and only then are
    /// numeric or capitalization flags and the clear icon handled.
    /// </summary>
    public void UpdateInputType()
    {
        if (ControlConfiguration != null)
        {
            Multiline = ControlConfiguration.IsMultiline;
            SecureTextEntry = ControlConfiguration.IsSecure;
            IsNumeric = ControlConfiguration.IsNumeric;
            TextCapitalization = ControlConfiguration.TextCapitalization;

            // Once email mode sets ForcedInputType, nothing here clears it, so it overrides the
            // type on every later call.
            if (ControlConfiguration.IsEmail)
            {
                ForcedInputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
            }
        }

        if (ForcedInputType.HasValue)
        {
            TextField.InputType = ForcedInputType.Value;
        }

        // Multiline returns before the password and end-icon steps, so a multiline field gets no
        // toggle or clear icon from this method.
        if (Multiline)
        {
            if (ForcedInputType == null)
            {
                TextField.InputType |= InputTypes.TextFlagMultiLine | InputTypes.TextFlagCapSentences;
            }

            TextField.SetSingleLine(false);
            return;
        }

        // A secure numeric field, such as a PIN, gets a digit keyboard with masked input;
        // otherwise a masked text keyboard.
        if (SecureTextEntry)
        {
            if (ForcedInputType == null)
            {
                if (IsNumeric == true)
                {
                    TextField.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;
                }
                else
                {
                    TextField.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                }
            }

            TextLayout.EndIconMode = TextInputLayout.EndIconPasswordToggle;
            TextLayout.EndIconDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_visibility_off_24);
            return;
        }

        if (ForcedInputType == null)
        {
            if (IsNumeric)
            {
                TextField.InputType = InputTypes.ClassNumber;
            }
            else
            {
                // These flags are ORed into the current type rather than replacing it, so class
                // bits already present, such as ClassText from SetEditable, are kept.
                switch (TextCapitalization)
                {
                    case TextCapitalization.None:
                        TextField.InputType |= InputTypes.ClassText;
                        break;
                    case TextCapitalization.Words:
                        TextField.InputType |= InputTypes.TextFlagCapWords;
                        break;
                    case TextCapitalization.Sentences:
                        TextField.InputType |= InputTypes.TextFlagCapSentences;
                        break;
                    default:
                        TextField.InputType |= InputTypes.TextFlagCapSentences;
                        break;
                }
            }
        }

        // The icon is chosen from the current focus, so it toggles as the focus handler calls this
        // method.
        if (ShowRightDeleteAllTextIcon)
        {
            TextLayout.EndIconMode = TextField.HasFocus ? TextInputLayout.EndIconClearText : TextInputLayout.EndIconNone;
            TextLayout.EndIconDrawable = TextField.HasFocus ? ContextCompat.GetDrawable(Context, Resource.Drawable.mo_ic_cancelGray) : null;
        }
        else
        {
            TextLayout.EndIconVisible = false;
        }
    }

    /// <summary>
    /// Removes the box fill and the stroke in both focused and unfocused states.
    /// </summary>
    public void ClearOutline()
    {
        TextLayout.BoxBackgroundColor = (int)StyleManager.AppColor.Transparent.Color;
        TextLayout.BoxStrokeWidth = 0;
        TextLayout.BoxStrokeWidthFocused = 0;
    }

    public void SetFont(MontserratFontWeight weight, float size)
    {
        SetFont(weight, size, false);
    }

    /// <summary>
    /// Size is in sp, so the text scales with the user's system font size setting.
    /// </summary>
    public void SetFont(MontserratFontWeight weight, float size, bool italic)
    {
        TextField.SetTypeface(AppResources.GetFont(weight, italic));
        TextField.SetTextSize(Android.Util.ComplexUnitType.Sp, size);
    }

    public static Color GetDefaultColor()
    {
        return StyleManager.AppColor.FootballBlack.Color;
    }

    /// <summary>
    /// Added after the existing children, the button is drawn on top and gets touches first, so the
    /// whole field acts as one button. Each call adds another overlay.
    /// </summary>
    public void ActivateOverlayButton(Action onClick)
    {
        var overlayButton = new FrameLayout(Context);
        AddView(overlayButton);

        overlayButton.FillLayout();

        overlayButton.Click += (s, e) =>
        {
            onClick?.Invoke();
        };
    }

    public void ShowError()
    {
        DialogUtils.Toast.Show("FDKTextField.ShowError");
    }

    public void RemoveError()
    {
        DialogUtils.Toast.Show("FDKTextField.RemoveError");
    }

    public void DisableHint()
    {
        DisableHint(10.Px());
    }

    /// <summary>
    /// Does nothing before InitView. Turning off the hint also removes the label space, so even
    /// padding on all four sides is applied instead.
    /// </summary>
    public void DisableHint(int textFieldPadding)
    {
        if (TextLayout != null)
        {
            TextLayout.HintEnabled = false;

            if (TextField != null)
            {
                TextField.SetPadding(textFieldPadding, textFieldPadding, textFieldPadding, textFieldPadding);
            }
        }
    }

    /// <summary>
    /// With resubscribe, the handler is detached during the assignment so no callback runs, and the
    /// caret moves to the end. Without it, the handler stays attached and the flag makes
    /// HandleTextChanged skip one callback and then clear itself.
    /// </summary>
    public void SetTextSilent(string text, bool resubscribeEvent)
    {
        if (resubscribeEvent)
        {
            TextField.TextChanged -= HandleTextChanged;
            IgnoreTextChangedEvent = true;
            Text = text;
            TextField.TextChanged += HandleTextChanged;
            TextField.SetSelection(TextField.Length());
            IgnoreTextChangedEvent = false;
        }
        else
        {
            IgnoreTextChangedEvent = true;
            Text = text;
        }
    }

    public void RenderChip()
    {
        RenderChip(TextField.Text, null);
    }

    public void RenderChip(object payload)
    {
        RenderChip(TextField.Text, payload);
    }

    public void RenderChip(string text)
    {
        RenderChip(text, null);
    }

    /// <summary>
    /// Needs ControlConfiguration, which is dereferenced for ChipLayout, and the chip-mode stack,
    /// into which the chip group is created. Gray chip styling applies only when ChipLayout is
    /// Gray.
    /// </summary>
    public void RenderChip(string text, object payload)
    {
        ShowChipGroup();

        SSMaterialChip chip = new SSMaterialChip(Context, payload);

        if (ControlConfiguration.ChipLayout == ChipLayout.Gray)
        {
            chip.ChipBackgroundColor = StyleManager.AppColor.BackgroundGray.Color.ToColorStateList();
            chip.SetTextColor(StyleManager.AppColor.DarkGray.Color);
            chip.RippleColor = StyleManager.AppColor.Gray.Color.ToColorStateList();
        }

        chip.ChipEndPadding = 5.Px();
        chip.ChipStartPadding = 5.Px();
        // Without this, Material chips pad themselves out to a minimum touch-target height, which
        // would enlarge the rows.
        chip.SetEnsureMinTouchTargetSize(false);
        chip.Text = text;

        // Clearing the text raises TextChanged, so the configuration's callback receives an empty
        // string unless IgnoreTextChangedEvent is set.
        TextField.Text = "";

        _chipGroup.AddView(chip);

        chip.Click += Chip_Click;

        ChipAdded?.Invoke(this, chip);
    }

    /// <summary>
    /// The last child is the most recently added chip, so Delete removes chips in reverse order of
    /// entry.
    /// </summary>
    public void PopChip()
    {
        if (_chipGroup != null && _chipGroup.ChildCount > 0)
        {
            var chip = (SSMaterialChip)_chipGroup.GetChildAt(_chipGroup.ChildCount - 1);
            RemoveChip(chip);
        }
    }

    /// <summary>
    /// Unsubscribing Chip_Click before removal stops a removed chip from raising ChipClicked.
    /// </summary>
    public void RemoveChip(SSMaterialChip chip)
    {
        chip.Click -= Chip_Click;
        _chipGroup.RemoveView(chip);
        ChipRemoved?.Invoke(this, chip);
    }

    /// <summary>
    /// Chips are collected before RemoveAllViews because the group has no children afterwards.
    /// ChipsRemoved is raised once, even with an empty array, and ChipRemoved is not raised.
    /// </summary>
    public void RemoveAllChips()
    {
        if (_chipGroup == null)
        {
            return;
        }

        var chips = new List<SSMaterialChip>();

        _chipGroup.Children()?.ForEach(x =>
        {
            if (x is SSMaterialChip chipToAdd)
            {
                chips.Add(chipToAdd);
            }
        });

        _chipGroup.RemoveAllViews();
        ChipsRemoved?.Invoke(this, chips.ToArray());
    }

    /// <summary>
    /// The stack's first child is the text layout; shrinking it to 8 px leaves mostly the chip rows
    /// visible under the overlay.
    /// </summary>
    public void ShowChipOverlay()
    {
        _chipOverlay.Show();
        _stack.Children()?.First()?.SetLinearLayoutParameters(LP.MatchParent, 8.Px());
    }

    /// <summary>
    /// Restores the text layout to its normal wrap-content height.
    /// </summary>
    public void HideChipOverlay()
    {
        _chipOverlay.Hide();
        _stack.Children()?.First()?.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
    }

    void ShowChipGroup()
    {
        SetupChipGroupIfNeeded();

        if (_chipGroup.Visibility != ViewStates.Visible)
        {
            _chipGroup.Visible();
        }
    }

    void HideChipGroup()
    {
        _chipGroup?.Gone();
        _chipGroup?.SetLinearLayoutParameters(LP.MatchParent, 0, 0);
    }

    /// <summary>
    /// Appended after TextLayout in the stack, so chips render below the input, spaced 5 px apart
    /// in both directions.
    /// </summary>
    void SetupChipGroupIfNeeded()
    {
        if (_chipGroup == null)
        {
            _chipGroup = new ChipGroup(Context);
            _stack.AddView(_chipGroup);

            _chipGroup.SetLinearLayoutParameters(
                LP.MatchParent,
                LP.WrapContent,
                ChipGroupPadding);

            _chipGroup.ChipSpacingHorizontal = 5.Px();
            _chipGroup.ChipSpacingVertical = 5.Px();
        }
    }

    void Chip_Click(object sender, EventArgs e)
    {
        if (sender is SSMaterialChip chip)
        {
            ChipClicked?.Invoke(this, chip);
        }
    }

    /// <summary>
    /// OutlinedBox is the default value, 0; OpaqueRounded and MOSearchField share one layout branch
    /// in InitView.
    /// </summary>
    public enum FieldLayoutMode
    {
        OutlinedBox,
        BottomStroke,
        OpaqueRounded,
        MOSearchField,
        ChipInputField,
    }
}
