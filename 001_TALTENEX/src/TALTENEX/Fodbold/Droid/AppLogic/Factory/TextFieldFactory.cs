/*
 * Builds Android text input controls from a TextInputConfiguration and wires them to the
 * configuration's callbacks. Create and CreateMultiline return a standalone field, while the
 * AddSingleLine and AddMultiline overloads also attach the field to a scroll-view container or a
 * LinearLayout and then apply Layout. Every method builds the field and stores the configuration
 * on it, then seeds the initial text. In TextEditDialog mode it opens a TextEditFragment through
 * an overlay button; in any other mode it forwards text changes. It then copies the numeric,
 * secure and multiline flags and sets the Done action for the last focusable element. The
 * configuration object is shared with the field and the editor lambdas, and is changed by them:
 * the multiline methods set IsMultiline, and the overlay handler overwrites InitialText.
 */
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory;

/// <summary>
/// Has only static methods and keeps no state of its own, so each call builds an independent field.
/// </summary>
public class TextFieldFactory
{
    /// <summary>
    /// Only this method applies a MaxCharacters length filter, turns off autofill for secure fields
    /// and handles the keyboard's return key; the other five methods skip all three.
    /// </summary>
    public static FDKTextField Create(Android.Content.Context context, TextInputConfiguration configuration)
    {
        // IsSecure reaches the constructor only on the floating-placeholder path. A
        // rounded-bordered field gets secure entry only from the SecureTextEntry assignment
        // further down.
        var field = configuration.FloatingPlaceholder ?
            FDKTextField.CreateMOTextField(context, configuration.IsSecure, configuration.Placeholder) :
            FDKTextField.CreateRoundedBordered(context, configuration.Placeholder);
        field.ControlConfiguration = configuration;

        if (!string.IsNullOrEmpty(configuration.InitialText)) 
        {
            // The second argument is true only when EditMode is Inline. For TextEditDialog or any
            // other mode it is false.
            field.SetTextSilent(configuration.InitialText, configuration.EditMode == TextInputConfiguration.EditModes.Inline);
        }

        // In this mode the user edits through a separate page opened by the overlay button.
        // TextChanged and KeyboardDidReturn are never hooked up in this branch.
        if (configuration.EditMode == TextInputConfiguration.EditModes.TextEditDialog)
        {
            field.ActivateOverlayButton(() =>
            {
                // Copies the field's current text back into the shared configuration before the
                // fragment is built. The editor then opens on what the field shows now, not on the
                // text it started with.
                configuration.InitialText = field.Text;
                var editer = new TextEditFragment(configuration);
                editer.ViewTitle = configuration.PageTitle;
                editer.DescriptionText = configuration.PageDescription;
                // DescriptionAlignment is converted into Android GravityFlags so the fragment can
                // use it as a gravity value.
                editer.DescriptionTextAlignment = configuration.DescriptionAlignment.ToEnum<GravityFlags>();
                editer.Multiline = configuration.IsMultiline;
                editer.IsNumeric = configuration.IsNumeric;

                // Only Push and Present are handled. For any other PresentationMode the fragment
                // is built but neither pushed nor presented.
                switch (configuration.PresentationMode)
                {
                    case PagePresentationMode.Push:
                        editer.Push();
                        return;
                    case PagePresentationMode.Present:
                        editer.Present();
                        return;
                }
            });
        }
        else
        {
            // The handler is attached only if TextChanged is already set when the field is
            // created; assigning the callback later does not hook it up. The ?. inside still
            // covers a callback that was cleared afterwards.
            if (configuration.TextChanged != null)
            {
                field.TextField.TextChanged += (s, e) => 
                {
                    // Changes that occur while the field's IgnoreTextChangedEvent flag is set are
                    // not forwarded to the configuration.
                    if (field.IgnoreTextChangedEvent) return;
                    // If the event's text is null, the callback receives null instead of an empty
                    // string.
                    configuration.TextChanged?.Invoke(e.Text?.ToString()); 
                };
            }

            // Multiline fields never get the return-key handler, even when KeyboardDidReturn is
            // set.
            if (configuration.KeyboardDidReturn != null && !configuration.IsMultiline)
            {
                // Sets the keyboard's action to Go. If IsLastFocusableElement is also true, the
                // later assignment of Done replaces Go, because it runs after this line.
                field.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.Go;
                // OnAction logs every editor action it receives. OnGo passes the EditText's
                // current text to KeyboardDidReturn at the moment the action fires.
                field.TextField.SetOnEditorActionListener(new TextViewEditorActionListener
                {
                    OnAction = x => SSLogger.Log(x),
                    OnGo = () => configuration.KeyboardDidReturn?.Invoke(field.TextField.Text)
                });
            }
        }
        field.IsNumeric = configuration.IsNumeric;
        field.Multiline = configuration.IsMultiline;
        // SecureTextEntry is set here for both construction paths, so a rounded-bordered field
        // also becomes secure when IsSecure is true.
        field.SecureTextEntry = configuration.IsSecure;
        // Autofill is turned off only for secure fields whose configuration does not allow storing
        // passwords system wide. Non-secure fields keep Android's default.
        if (configuration.IsSecure && !configuration.AllowStorePasswordSystemWide)
        {
            field.TextField.ImportantForAutofill = Android.Views.ImportantForAutofill.No;
        }

        // The filter is added only when MaxCharacters has a positive value. For example,
        // MaxCharacters 10 makes the LengthFilter reject input past ten characters. SetFilters
        // replaces the EditText's whole filter array rather than appending to it.
        if (configuration.MaxCharacters.HasPositiveValue())
        {
            field.TextField.SetFilters(new Android.Text.IInputFilter[]
            {
                new Android.Text.InputFilterLengthFilter(configuration.MaxCharacters.Value), 
            });
        }

        if (configuration.IsLastFocusableElement)
        {
            field.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
        }

        return field;
    }

    /// <summary>
    /// Always builds a rounded-bordered field and ignores FloatingPlaceholder. It writes
    /// IsMultiline = true into the caller's configuration, so the editor fragment and the Multiline
    /// flag below both see multiline.
    /// </summary>
    public static FDKTextField CreateMultiline(Android.Content.Context context, TextInputConfiguration configuration)
    {
        configuration.IsMultiline = true;
        var field = FDKTextField.CreateRoundedBordered(context, configuration.Placeholder);
        // Turns off single-line mode on the EditText so the text can wrap and span several lines.
        field.TextField.SetSingleLine(false);
        field.ControlConfiguration = configuration;
        // The placeholder is set a second time only when it contains visible characters; blank or
        // whitespace-only placeholders are skipped.
        if (configuration.Placeholder.HasVisibleCharacters()) field.Placeholder = configuration.Placeholder;
        // Sets the text directly instead of with SetTextSilent. No TextChanged handler is attached
        // yet at this point, so this initial value is not reported to the callback.
        if (!string.IsNullOrEmpty(configuration.InitialText)) field.TextField.Text = configuration.InitialText;

        if (configuration.EditMode == TextInputConfiguration.EditModes.TextEditDialog)
        {
            field.ActivateOverlayButton(() =>
            {
                // Same as in Create: the field's current text becomes the editor's starting text,
                // and the shared configuration is changed.
                configuration.InitialText = field.Text;
                var editer = new TextEditFragment(configuration);
                editer.ViewTitle = configuration.PageTitle;
                editer.DescriptionText = configuration.PageDescription;
                editer.DescriptionTextAlignment = configuration.DescriptionAlignment.ToEnum<GravityFlags>();
                editer.Multiline = configuration.IsMultiline;
                editer.IsNumeric = configuration.IsNumeric;

                switch (configuration.PresentationMode)
                {
                    case PagePresentationMode.Push:
                        editer.Push();
                        return;
                    case PagePresentationMode.Present:
                        editer.Present();
                        return;
                }
            });
        }
        else if(configuration.TextChanged != null)
        {
            field.TextField.TextChanged += (s, e) =>
            {
                if (field.IgnoreTextChangedEvent) return;
                configuration.TextChanged?.Invoke(e.Text?.ToString());
            };
        }

        field.IsNumeric = configuration.IsNumeric;
        field.SecureTextEntry = configuration.IsSecure;
        field.Multiline = configuration.IsMultiline;
        if (configuration.IsLastFocusableElement)
        {
            field.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
        }
        return field;
    }

    // IScrollView
    public static FDKTextField AddSingleLine(IScrollViewExtended to, TextInputConfiguration configuration)
    {
        // Builds the field exactly as Create does, but the container's Context is used to create
        // it.
        var field = configuration.FloatingPlaceholder ?
            FDKTextField.CreateMOTextField(to.Context, configuration.IsSecure, configuration.Placeholder) :
            FDKTextField.CreateRoundedBordered(to.Context, configuration.Placeholder);
        field.ControlConfiguration = configuration;

        if (!string.IsNullOrEmpty(configuration.InitialText))
        {
            field.SetTextSilent(configuration.InitialText, configuration.EditMode == TextInputConfiguration.EditModes.Inline);
        }

        // The field is added to the container before Layout runs, so Layout sets linear-layout
        // parameters on a field that already has a parent.
        to.AddStackedSubview(field);
        Layout(field, configuration);

        if (configuration.EditMode == TextInputConfiguration.EditModes.TextEditDialog)
        {
            field.ActivateOverlayButton(() =>
            {
                // Writing the current text into InitialText means a later TextEditFragment opens
                // on the most recent value and not on the original one.
                configuration.InitialText = field.Text;
                var editer = new TextEditFragment(configuration);
                editer.ViewTitle = configuration.PageTitle;
                editer.DescriptionText = configuration.PageDescription;
                editer.DescriptionTextAlignment = configuration.DescriptionAlignment.ToEnum<GravityFlags>();
                editer.Multiline = configuration.IsMultiline;
                editer.IsNumeric = configuration.IsNumeric;

                switch (configuration.PresentationMode)
                {
                    case PagePresentationMode.Push:
                        editer.Push();
                        return;
                    case PagePresentationMode.Present:
                        editer.Present();
                        return;
                }
            });
        }
        else if (configuration.TextChanged != null)
        {
            field.TextField.TextChanged += (s, e) =>
            {
                if (field.IgnoreTextChangedEvent) return;
                configuration.TextChanged?.Invoke(e.Text?.ToString());
            };
        }

        field.IsNumeric = configuration.IsNumeric;
        field.SecureTextEntry = configuration.IsSecure;
        field.Multiline = configuration.IsMultiline;
        if (configuration.IsLastFocusableElement)
        {
            field.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
        }
        return field;
    }

    /// <summary>
    /// Same as the scroll-view overload, but it also tags the EditText with the configuration's
    /// Identifier and adds the field through the layout's Add method.
    /// </summary>
    public static FDKTextField AddSingleLine(Android.Widget.LinearLayout to, TextInputConfiguration configuration)
    {
        var field = configuration.FloatingPlaceholder ?
            FDKTextField.CreateMOTextField(to.Context, configuration.IsSecure, configuration.Placeholder) :
            FDKTextField.CreateRoundedBordered(to.Context, configuration.Placeholder);
        field.ControlConfiguration = configuration;
        // Only the two LinearLayout overloads set this Tag. Fields made by the other four methods
        // carry no Identifier tag.
        field.TextField.Tag = configuration.Identifier;

        if (!string.IsNullOrEmpty(configuration.InitialText))
        {
            field.SetTextSilent(configuration.InitialText, configuration.EditMode == TextInputConfiguration.EditModes.Inline);
        }

        // Layout runs after this Add, which keeps the same order as the scroll-view overload.
        to.Add(field);
        Layout(field, configuration);

        if (configuration.EditMode == TextInputConfiguration.EditModes.TextEditDialog)
        {
            field.ActivateOverlayButton(() =>
            {
                // The editor fragment receives the same configuration object whose InitialText was
                // just refreshed here.
                configuration.InitialText = field.Text;
                var editer = new TextEditFragment(configuration);
                editer.ViewTitle = configuration.PageTitle;
                editer.DescriptionText = configuration.PageDescription;
                editer.DescriptionTextAlignment = configuration.DescriptionAlignment.ToEnum<GravityFlags>();
                editer.Multiline = configuration.IsMultiline;
                editer.IsNumeric = configuration.IsNumeric;

                switch (configuration.PresentationMode)
                {
                    case PagePresentationMode.Push:
                        editer.Push();
                        return;
                    case PagePresentationMode.Present:
                        editer.Present();
                        return;
                }
            });
        }
        else if (configuration.TextChanged != null)
        {
            field.TextField.TextChanged += (s, e) =>
            {
                if (field.IgnoreTextChangedEvent) return;
                configuration.TextChanged?.Invoke(e.Text?.ToString());
            };
        }

        field.IsNumeric = configuration.IsNumeric;
        field.SecureTextEntry = configuration.IsSecure;
        field.Multiline = configuration.IsMultiline;
        if (configuration.IsLastFocusableElement)
        {
            field.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
        }
        return field;
    }

    // IScrollView
    public static FDKTextField AddMultiline(IScrollViewExtended to, TextInputConfiguration configuration)
    {
        // Forces multiline on the shared configuration, as CreateMultiline does, before the field
        // is built.
        configuration.IsMultiline = true;
        var field = FDKTextField.CreateRoundedBordered(to.Context, configuration.Placeholder);
        field.TextField.SetSingleLine(false);
        field.ControlConfiguration = configuration;
        if (configuration.Placeholder.HasVisibleCharacters()) field.Placeholder = configuration.Placeholder;
        if (!string.IsNullOrEmpty(configuration.InitialText)) field.TextField.Text = configuration.InitialText;

        // The field is added as a stacked subview before Layout gives it full width and side
        // margins.
        to.AddStackedSubview(field);
        Layout(field, configuration);

        if (configuration.EditMode == TextInputConfiguration.EditModes.TextEditDialog)
        {
            field.ActivateOverlayButton(() =>
            {
                // The current text is copied back so the editor starts from what the field
                // currently shows.
                configuration.InitialText = field.Text;
                var editer = new TextEditFragment(configuration);
                editer.ViewTitle = configuration.PageTitle;
                editer.DescriptionText = configuration.PageDescription;
                editer.DescriptionTextAlignment = configuration.DescriptionAlignment.ToEnum<GravityFlags>();
                editer.Multiline = configuration.IsMultiline;
                editer.IsNumeric = configuration.IsNumeric;

                switch (configuration.PresentationMode)
                {
                    case PagePresentationMode.Push:
                        editer.Push();
                        return;
                    case PagePresentationMode.Present:
                        editer.Present();
                        return;
                }
            });
        }
        else if (configuration.TextChanged != null)
        {
            field.TextField.TextChanged += (s, e) =>
            {
                if (field.IgnoreTextChangedEvent) return;
                configuration.TextChanged?.Invoke(e.Text?.ToString());
            };
        }

        field.IsNumeric = configuration.IsNumeric;
        field.SecureTextEntry = configuration.IsSecure;
        field.Multiline = configuration.IsMultiline;
        if (configuration.IsLastFocusableElement)
        {
            field.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
        }
        return field;
    }

    /// <summary>
    /// Unlike the other multiline methods, this overload does not set the placeholder a second time
    /// after construction, and it adds the field with AddView.
    /// </summary>
    public static FDKTextField AddMultiline(Android.Widget.LinearLayout to, TextInputConfiguration configuration)
    {
        configuration.IsMultiline = true;
        var field = FDKTextField.CreateRoundedBordered(to.Context, configuration.Placeholder);
        field.TextField.SetSingleLine(false);
        field.ControlConfiguration = configuration;
        // The Identifier tag lets the EditText be matched to its configuration entry through the
        // view's Tag.
        field.TextField.Tag = configuration.Identifier;
        if (!string.IsNullOrEmpty(configuration.InitialText)) field.TextField.Text = configuration.InitialText;

        to.AddView(field);
        Layout(field, configuration);

        if (configuration.EditMode == TextInputConfiguration.EditModes.TextEditDialog)
        {
            field.ActivateOverlayButton(() =>
            {
                // Copies the field's current text into InitialText before TextEditFragment reads
                // the configuration.
                configuration.InitialText = field.Text;
                var editer = new TextEditFragment(configuration);
                editer.ViewTitle = configuration.PageTitle;
                editer.DescriptionText = configuration.PageDescription;
                editer.DescriptionTextAlignment = configuration.DescriptionAlignment.ToEnum<GravityFlags>();
                editer.Multiline = configuration.IsMultiline;
                editer.IsNumeric = configuration.IsNumeric;

                switch (configuration.PresentationMode)
                {
                    case PagePresentationMode.Push:
                        editer.Push();
                        return;
                    case PagePresentationMode.Present:
                        editer.Present();
                        return;
                }
            });
        }
        else if (configuration.TextChanged != null)
        {
            field.TextField.TextChanged += (s, e) =>
            {
                if (field.IgnoreTextChangedEvent) return;
                configuration.TextChanged?.Invoke(e.Text?.ToString());
            };
        }

        // These flags are copied after the handlers are wired. Multiline is always true here
        // because of the assignment at the top of the method.
        field.IsNumeric = configuration.IsNumeric;
        field.SecureTextEntry = configuration.IsSecure;
        field.Multiline = configuration.IsMultiline;
        if (configuration.IsLastFocusableElement)
        {
            field.TextField.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
        }
        return field;
    }

    /// <summary>
    /// Gives the field match-parent width and wrap-content height. SideMargin, converted with
    /// ToInt, fills the first and third Margins slots and zeros fill the others; for example, a
    /// SideMargin of 16 gives Margins(16, 0, 16, 0).
    /// </summary>
    private static void Layout(FDKTextField field, TextInputConfiguration configuration)
    {
        field.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(configuration.SideMargin.ToInt(), 0, configuration.SideMargin.ToInt(), 0));
    }
}
