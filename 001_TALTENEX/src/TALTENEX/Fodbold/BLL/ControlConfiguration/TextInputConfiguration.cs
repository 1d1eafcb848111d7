/*
 * Describes a text input control to the view layer: its identifier, text, placeholder, keyboard
 * options, page presentation, layout and callbacks. The constructors chain down to the
 * four-argument one, filling in a new GUID identifier and the TextEditDialog edit mode when these
 * are omitted. The Set methods assign one value each and return the same instance, so a setup can
 * be written as one chained expression. Action properties stay null unless someone assigns them,
 * so code that invokes them should expect null.
 */
using System;
using Android.Content;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class TextInputConfiguration : IControlConfiguration
    {
        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; }
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        #region iOS Attachments
        public object Attachment { get; set; }
        #endregion
        /// <summary>
        /// Defaults to true; a caller must set it to false explicitly.
        /// </summary>
        public bool AllowStorePasswordSystemWide { get; set; } = true;
        public string Name { get; set; }
        public string InitialText { get; set; }
        public string Placeholder { get; set; }
        public bool FloatingPlaceholder { get; set; }
        public TextInputConfiguration.EditModes EditMode { get; set; }
        public bool IsNumeric { get; set; }
        public bool IsMultiline { get; set; }
        public bool IsSecure { get; set; }
        /// <summary>
        /// Defaults to sentence capitalization instead of the enum's zero value.
        /// </summary>
        public TextCapitalization TextCapitalization { get; set; } = TextCapitalization.Sentences;
        public bool IsLastFocusableElement { get; set; }
        public bool IsEmail { get; set; }
        public int? MaxCharacters { get; set; }
        public bool Autocorrection { get; set; }
        public string PageDescription { get; set; }
        public string PageTitle { get; set; }
        public HorizontalAlignment DescriptionAlignment { get; set; }
        /// <summary>
        /// Defaults to Present instead of the enum's zero value.
        /// </summary>
        public PagePresentationMode PresentationMode { get; set; } = PagePresentationMode.Present;
        /// <summary>
        /// Every instance gets its own MarginsF with these four values unless one is assigned.
        /// </summary>
        public MarginsF Inset { get; set; } = new MarginsF(15f, 20f, 15f, 20f);
        public float SideMargin { get; set; }
        public bool StickyFocus { get; set; }
        public ChipLayout ChipLayout { get; set; }
        public int? FixedHeight { get; set; }
        #region Actions
        /// <summary>
        /// Callbacks pass the text back and forth between the model and the view; SetStatus carries
        /// a message together with its StatusStyle as one tuple.
        /// </summary>
        public Action<string> TextChanged { get; set; }
        public Action ViewDidInitialize { get; set; }
        public Action<string> KeyboardDidReturn { get; set; }
        public Action<string> SetTextAction { get; set; }
        public Action<string> SetHtmlTextAction { get; set; }
        public Action<(string, StatusStyle)> SetStatus { get; set; }
        public Action<bool> UpdateIsSecure { get; set; }
        #endregion
        /// <summary>
        /// Chains to the three-argument constructor, so it gets a fresh GUID identifier, a null
        /// placeholder, no TextChanged callback and the TextEditDialog mode.
        /// </summary>
        public TextInputConfiguration()
            : this(Guid.NewGuid().ToString(), placeholder: null, textChanged: null)
        {
        }

        public TextInputConfiguration(string placeholder, Action<string> textChanged)
            : this(Guid.NewGuid().ToString(), placeholder, textChanged)
        {
        }

        /// <summary>
        /// Fixes the edit mode to TextEditDialog; use the four-argument constructor or SetEditMode
        /// for Inline or OverlayInput.
        /// </summary>
        public TextInputConfiguration(string identifier, string placeholder, Action<string> textChanged)
            : this(identifier, placeholder, TextInputConfiguration.EditModes.TextEditDialog, textChanged)
        {

        }

        /// <summary>
        /// Sets only these four members, so every other member keeps its initializer or its type
        /// default.
        /// </summary>
        public TextInputConfiguration(string identifier, string placeholder, TextInputConfiguration.EditModes editMode, Action<string> textChanged)
        {
            Identifier = identifier;
            Placeholder = placeholder;
            TextChanged = textChanged;
            EditMode = editMode;
        }

        #region    Fluid Builder helper functions
        /// <summary>
        /// Each Set method assigns its field and returns this, so calls can be chained, for example
        /// new TextInputConfiguration().SetName(n).SetNumeric(true).
        /// </summary>
        public TextInputConfiguration SetIdentifier(string identifier)
        {
            Identifier = identifier;
            return this;
        }

        public TextInputConfiguration SetName(string name)
        {
            Name = name;
            return this;
        }

        public TextInputConfiguration SetInitialText(string text)
        {
            InitialText = text;
            return this;
        }

        public TextInputConfiguration SetPlaceholder(string placeholder)
        {
            Placeholder = placeholder;
            return this;
        }

        public TextInputConfiguration SetTextChangedAction(Action<string> action)
        {
            TextChanged = action;
            return this;
        }

        public TextInputConfiguration SetKeyboardDidReturnAction(Action<string> action)
        {
            KeyboardDidReturn = action;
            return this;
        }

        public TextInputConfiguration SetPageTitle(string title)
        {
            PageTitle = title;
            return this;
        }

        public TextInputConfiguration SetPageDescription(string description)
        {
            PageDescription = description;
            return this;
        }

        public TextInputConfiguration SetNumeric(bool numeric)
        {
            IsNumeric = numeric;
            return this;
        }

        public TextInputConfiguration SetPresentationMode(PagePresentationMode presentationMode)
        {
            PresentationMode = presentationMode;
            return this;
        }

        public TextInputConfiguration SetSideMargin(float margin)
        {
            SideMargin = margin;
            return this;
        }

        public TextInputConfiguration SetSecure(bool secure)
        {
            IsSecure = secure;
            return this;
        }

        public TextInputConfiguration SetAutocorrection(bool autocorrection)
        {
            Autocorrection = autocorrection;
            return this;
        }

        public TextInputConfiguration SetEditMode(TextInputConfiguration.EditModes editMode)
        {
            EditMode = editMode;
            return this;
        }

        public TextInputConfiguration SetIsMultiline(bool value)
        {
            this.IsMultiline = value;
            return this;
        }
        #endregion

        #region Defs
        /// <summary>
        /// TextEditDialog is 0, so it is also the value of EditMode on any instance where the mode
        /// was never set.
        /// </summary>
        public enum EditModes : int
        {
            TextEditDialog,
            Inline,
            OverlayInput
        }
        #endregion
    }
}
