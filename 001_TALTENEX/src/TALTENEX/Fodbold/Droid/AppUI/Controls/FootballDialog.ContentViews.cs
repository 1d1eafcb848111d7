/*
 * Builds and shows football-styled dialogs: each static helper creates one content view, wraps it
 * in a FootballDialog of a chosen width and shows it at once, and the prompt and form helpers
 * return the content view so the caller can read what was entered. Each content view lays out its
 * children in InitView as a top-to-bottom chain of layout constraints, with every view pinned
 * under the one above it. Action buttons are tagged with the "__btn__" attachment so the text
 * prompt can later find its submit button among its children to enable it or fire its action.
 * Closing goes through CloseDialogRequest, which the alert button and the form interaction object
 * both invoke.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ImageViews.Rounded;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Notification;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL.UI;
using System;
using System.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>
    /// Every helper here shows its dialog before returning, so the caller can't change the dialog's
    /// settings after the call, only the returned content view.
    /// </summary>
    public static class FootballDialog
    {
        /// <summary>
        /// Width depends on the message length: for example, a 200-character message gives
        /// SSDialogWidth.Full and a 40-character one gives Medium. The button text stays the TXT.Ok
        /// default set on the content view's field.
        /// </summary>
        public static void ShowAlert(Context context, string message, string caption)
        {
            var alertView = new FootballAlertDialogContentView(context, message)
            {
            };

            var dialog = new FootballDialog<FootballAlertDialogContentView>(caption, alertView, message.Length > 150 ? SSDialogWidth.Full : SSDialogWidth.Medium);

            dialog.Show();

        }

        /// <summary>
        /// The title comes from config.Title, and the width test uses config.Message before
        /// break-tag parsing. config.Message must be non-null, because both the length test and the
        /// content view's constructor dereference it.
        /// </summary>
        public static void ShowAlert(Context context, FootballDialogConfiguration config)
        {
            var alertView = new FootballAlertDialogContentView(context, config);


            var dialog = new FootballDialog<FootballAlertDialogContentView>(config.Title, alertView, config.Message.Length > 150 ? SSDialogWidth.Full : SSDialogWidth.Medium);
            dialog.Show();

            return;
        }

        /// <summary>
        /// Same as the plain alert, but the button label is the given text instead of the TXT.Ok
        /// default.
        /// </summary>
        public static void ShowAlert(Context context, string message, string caption, string buttonText)
        {
            var alertView = new FootballAlertDialogContentView(context, message, buttonText);


            var dialog = new FootballDialog<FootballAlertDialogContentView>(caption, alertView, message.Length > 150 ? SSDialogWidth.Full : SSDialogWidth.Medium);

            dialog.Show();

        }

        /// <summary>
        /// The alert content gets the default button text and no image or line, and didClose is
        /// handed to the dialog.
        /// </summary>
        public static void ShowAlert(Context context, string message, string caption, Action didClose)
        {
            var alertView = new FootballAlertDialogContentView(context, message)
            {
               
            };

            var dialog = new FootballDialog<FootballAlertDialogContentView>(caption, alertView, message.Length > 150 ? SSDialogWidth.Full : SSDialogWidth.Medium);
            // The callback is set before Show so it is already in place whenever the dialog
            // closes.
            dialog.DidClose = didClose;
            dialog.Show();
        }


        /// <summary>
        /// The object initializer sets OutputRequirements, IsSingleLine and Placeholder before the
        /// dialog is shown, and InitView reads all three, so they must be set before the view is
        /// built. The returned view exposes Text for reading the entered value.
        /// </summary>
        public static FootballDialogTextPromtContentView ShowTextPrompt(Context context, string caption, string message, string placeholder, bool singleLine, bool modal, TextPromptOutputRequirements outputRequirements, ButtonConfiguration button1Config, ButtonConfiguration button2Config)
        {
            var contentView = new FootballDialogTextPromtContentView(context, message, button1Config, button2Config)
            {
                OutputRequirements = outputRequirements,
                IsSingleLine = singleLine,
                Placeholder = placeholder,
            };



            var dialog = new FootballDialog<FootballDialogTextPromtContentView>(caption, contentView, SSDialogWidth.Medium)
            {
                IsModal = modal,


            };
            dialog.Show();

            return contentView;
        }

        /// <summary>
        /// Passes a null placeholder and singleLine false, so this overload always gives a
        /// multiline input field.
        /// </summary>
        public static FootballDialogTextPromtContentView ShowTextPrompt(Context context, string caption, string message, bool modal, TextPromptOutputRequirements outputRequirements, ButtonConfiguration button1Config, ButtonConfiguration button2Config)
        {
            return ShowTextPrompt(context, caption, message, null, false, modal, outputRequirements, button1Config, button2Config);

        }


        /// <summary>
        /// The control configurations are handed on unchanged, and the content view fills in
        /// missing side margins on them before it builds the inputs.
        /// </summary>
        public static FootballDialogFormControlsContentView ShowFormControls(Context context, string caption, string message, bool modal, ButtonConfiguration button1Config, ButtonConfiguration button2Config, params IControlConfiguration[] controlConfigurations)
        {
            var contentView = new FootballDialogFormControlsContentView(context, message, button1Config, button2Config, controlConfigurations);



            var dialog = new FootballDialog<FootballDialogFormControlsContentView>(caption, contentView, SSDialogWidth.Medium)
            {
                IsModal = modal,


            };
            dialog.Show();

            return contentView;
        }

        /// <summary>
        /// The interaction object is wired by the content view's constructor, so code that holds it
        /// can close this dialog later.
        /// </summary>
        public static FootballDialogFormControlsContentView ShowFormControls(Context context, string caption, string message, bool modal, ButtonConfiguration button1Config, ButtonConfiguration button2Config, FootballDialogFormControlsViewInteraction viewInteraction, params IControlConfiguration[] controlConfigurations)
        {
            var contentView = new FootballDialogFormControlsContentView(context, message, button1Config, button2Config, viewInteraction, controlConfigurations);



            var dialog = new FootballDialog<FootballDialogFormControlsContentView>(caption, contentView, SSDialogWidth.Medium)
            {
                IsModal = modal,


            };
            dialog.Show();

            return contentView;
        }

        /// <summary>
        /// Alert body: a message label, an optional image, an optional divider line and one button
        /// that opens the configured link and then asks to close. Every constructor leaves _config
        /// non-null, so InitView can read it without checks.
        /// </summary>
        private class FootballAlertDialogContentView : FootballDialogContentViewBase
        {
            /// <summary>
            /// In the string-based constructors this is built on the spot from the parsed message,
            /// so font weight, alignment, image, line and link all come from
            /// FootballDialogConfiguration's own defaults there.
            /// </summary>
            FootballDialogConfiguration _config;
            private string _message;
            /// <summary>
            /// The TXT.Ok default holds only for the message-only constructor; the other two
            /// constructors always overwrite it, the config one with config.ButtonText whatever its
            /// value.
            /// </summary>
            private string _buttonText = TXT.Ok;
            private RoundedImageView imageView;


            public FootballAlertDialogContentView(Context context, FootballDialogConfiguration config) : base(context)
            {
                _config = config;
                _message = config.Message.ParseHtmlBreakTags();
                _buttonText = config.ButtonText;
            }

            public FootballAlertDialogContentView(Context context, string message) : base(context)
            {
                _message = message.ParseHtmlBreakTags();
                // This configuration carries the already parsed message, matching _message.
                _config = new FootballDialogConfiguration() { Message = _message  };


            }

            public FootballAlertDialogContentView(Context context, string message, string buttonText) : base(context)
            {
                _message = message.ParseHtmlBreakTags();
                _buttonText = buttonText;
                _config = new FootballDialogConfiguration() { Message = _message, ButtonText = _buttonText };
            }
            /// <summary>
            /// bottomView tracks the lowest view placed so far, so each optional piece, and finally
            /// the button, is constrained 10px under whatever came before it. With an image and a
            /// line, the order is label, image, line, button.
            /// </summary>
            protected override void InitView()
            {
                base.InitView();

                View bottomView = new View(Context);

                var messageLabel = TALTENEX.Fodbold.Droid.AppLogic.Factory.LabelFactory.Create(Context);

                messageLabel.Gravity = GravityFlags.Start | GravityFlags.CenterVertical;
                AddViewWithId(messageLabel);
                // The label is pinned at the content padding from the top and fills the width with
                // the same padding, and its height of at least 0 lets it grow with the text.
                new ANLayoutConstraint[]
                {
                    messageLabel.ConstrainTop(SSDialogSettings.ContentPadding),
                    messageLabel.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                    messageLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                }.Activate();
              
                    // Font weight and text alignment come from the configuration, while the size
                    // and colour are the app's fixed body-large black.
                    messageLabel.AddAttributedText(
                 _message,
                 TALTENEX.Fodbold.BLL.Lib.AppResources.GetFont(_config.MessageFontWeight),
                 StyleManager.AppFont.BodyLarge.Size,
                 StyleManager.AppColor.FootballBlack.Color,
                 _config.MessageTextAlignment
             );
               
                // The attributed text added just above is applied to the label by this call, so it
                // must follow every AddAttributedText call.
                messageLabel.RenderAttributedText();
                bottomView = messageLabel;

                // The image appears only when ImageRef is set. It is inset 20px on both sides,
                // placed 10px under the label, fixed at 200px tall, with corners rounded to 10px.
                if (_config.ImageRef != null)
                {
                    imageView = new RoundedImageView(Context);
                    imageView.SetImageReference(_config.ImageRef);
                    imageView.CornerRadius = 10.Px();
                    AddViewWithId(imageView);
                    new ANLayoutConstraint[]{
                        imageView.ConstrainCenterX(),
                        imageView.ConstrainRight(20.Px()),
                        imageView.ConstrainLeft(20.Px()),
                        imageView.ConstrainTopToBottom(messageLabel, 10.Px()),
                        imageView.ConstrainHeight(200.Px())
                        }.Activate();
                    bottomView = imageView;
                }

                // The divider is 1px high and spans the full width, and it sits under the image
                // when there is one, otherwise under the label.
                if (_config.AddLine)
                {
                    var delim = SSDialog.GetDelimiter(Context);
                    AddViewWithId(delim);
                    new ANLayoutConstraint[]{

                        delim.ConstrainRight(),
                        delim.ConstrainLeft(),
                        delim.ConstrainTopToBottom(bottomView, 10.Px()),
                        delim.ConstrainHeight(1.Px())
                        }.Activate();
                    bottomView = delim;
                }

               // The button is created with a null action, and its click behaviour is attached
               // below.
               var button = ButtonFactory.CreateLargeButton(Context, _buttonText, ButtonConfiguration.ColorStyle.Success, null);
                AddViewWithId(button);

                // App deep links go first to the app's own handler, and if that does not handle
                // them they are passed to the notification center. Any other WebUrl is opened in
                // the browser, and in both cases the dialog then asks to close.
                button.Click += (s, e) =>
                {
                    if (_config.WebUrl.IsAppDeepLink())
                    {
                        if (!AlreTor.BLL.SSLib.AppResources.HandleDeepLinkByApp(_config.WebUrl))
                        {
                            SSNotificationCenter.Current.AddDeepLink(_config.WebUrl, true);
                        }
                    }
                    else
                    {
                        BrowserUtils.LaunchBrowser(_config.WebUrl);
                    }
                   

                    // The null-conditional call makes closing a no-op when nothing has subscribed
                    // to CloseDialogRequest.
                    CloseDialogRequest?.Invoke();
                };

                // The button is centred at 30% of the screen width, 10px under the lowest view,
                // with its height fixed to its own measured ActualHeight.
                new ANLayoutConstraint[]{

                    button.ConstrainCenterX(),
                    button.ConstrainWidth(Screen.Width.Percent(30)),
                    button.ConstrainTopToBottom(bottomView, 10.Px()),
                    button.ConstrainHeight(button.ActualHeight)
                    }.Activate();


            }
        }

        /// <summary>
        /// Prompt body with a message, a single-line or multiline text field and zero, one or two
        /// buttons. It is public and returned so callers can read Text after the user acts.
        /// </summary>
        public class FootballDialogTextPromtContentView : FootballDialogContentViewBase
        {
            private readonly string _message;
            private readonly ButtonConfiguration _button1Config;
            private readonly ButtonConfiguration _button2Config;
            private FDKTextField _commentFieldMultiline;
            private FDKTextField _commentFieldSingleLine;

            /// <summary>
            /// Reads whichever field matches IsSingleLine at the moment of reading, and returns
            /// null before InitView has created that field.
            /// </summary>
            public string Text
            {
                get
                {
                    if (IsSingleLine)
                    {
                        return _commentFieldSingleLine?.Text;
                    }
                    else
                    {
                        return _commentFieldMultiline?.Text;
                    }
                }
            }

            /// <summary>
            /// When Mode is SubmitButtonToggle, the submit button is enabled only while the text
            /// has visible characters; when this is null, the buttons are never toggled.
            /// </summary>
            public TextPromptOutputRequirements OutputRequirements { get; set; }
            public bool IsSingleLine { get; set; }


            public string Placeholder { get; set; }

            public FootballDialogTextPromtContentView(Context context, string message, ButtonConfiguration button1Config, ButtonConfiguration button2Config) : base(context)
            {
                _message = message.ParseHtmlBreakTags();
                _button1Config = button1Config;
                _button2Config = button2Config;
            }

            /// <summary>
            /// Order matters here: the label, then exactly one input field chosen by IsSingleLine,
            /// then buttons anchored under that field, then a delayed focus request and a first
            /// clickability update once the buttons exist.
            /// </summary>
            protected override void InitView()
            {
                base.InitView();

                var messageLabel = TALTENEX.Fodbold.Droid.AppLogic.Factory.LabelFactory.Create(Context);
                messageLabel.Text = _message;
                messageLabel.SetFont(MontserratFontWeight.Regular, StyleManager.AppFont.BodyLarge.Size);
                messageLabel.Gravity = GravityFlags.Start | GravityFlags.CenterVertical;
                this.Add(messageLabel);
                new ANLayoutConstraint[]
                {
                    messageLabel.ConstrainTop(SSDialogSettings.ContentPadding),
                    messageLabel.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                    messageLabel.ConstrainHeightGreaterThanOrEqualTo(0)
                }.Activate();

                // Holds whichever field gets created so the button views can be constrained under
                // it.
                ViewGroup inputField = null;
               
                   
                        if (IsSingleLine)
                        {
                            // Each text change re-runs the submit toggle. The keyboard return key
                            // fires the submit configuration's action only when a submit button
                            // exists and is enabled, so the toggle rule also guards submitting
                            // with the keyboard.
                            _commentFieldSingleLine = TextFieldFactory.Create(Context, new TextInputConfiguration()
                                .SetIsMultiline(false)
                                .SetPlaceholder(Placeholder)
                                .SetNumeric(false)
                                .SetSideMargin(SSDialogSettings.ContentPadding)
                                .SetEditMode(TextInputConfiguration.EditModes.Inline)
                                .SetTextChangedAction((x) => {
                                    UpdateSubmitButtonClickability(x);

                                })
                                .SetAutocorrection(true)
                                .SetKeyboardDidReturnAction((x) => {
                        
                                    var button = GetSubmitButton();
                                    if (button != null && button.Enabled)
                                    {
                                        var buttonConfig = GetSubmitButtonConfiguration();
                                        if (buttonConfig != null && buttonConfig.Info != null)
                                        {
                                            buttonConfig.Info.Action?.Invoke();
                                        }
                                    }

                                }));
                            // Single-line mode is also set on the inner TextField, besides the
                            // SetIsMultiline(false) option in the configuration.
                            _commentFieldSingleLine.TextField.SetSingleLine(true);
                            this.Add(_commentFieldSingleLine);
                            new ANLayoutConstraint[]
                            {
                                _commentFieldSingleLine.ConstrainTopToBottom(messageLabel, SSDialogSettings.ContentPadding),
                                _commentFieldSingleLine.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                                _commentFieldSingleLine.ConstrainHeightGreaterThanOrEqualTo(FDKTextField.DefaultHeight.Px())
                            }.Activate();
                            inputField = _commentFieldSingleLine;


                        }
                        else
                        {
                            // The multiline field has a 100px minimum height and no return-key
                            // action, so it can be submitted only through a button.
                            _commentFieldMultiline = TextFieldFactory.CreateMultiline(Context, new TextInputConfiguration()
                                .SetPlaceholder(Placeholder)
                                .SetSideMargin(SSDialogSettings.ContentPadding)
                                .SetEditMode(TextInputConfiguration.EditModes.Inline)
                                .SetTextChangedAction((x) => {
                                    UpdateSubmitButtonClickability(x);
                                })
                                .SetAutocorrection(true)
                                .SetNumeric(false));
                            this.Add(_commentFieldMultiline);
                            new ANLayoutConstraint[]
                            {
                            _commentFieldMultiline.ConstrainTopToBottom(messageLabel, SSDialogSettings.ContentPadding),
                            _commentFieldMultiline.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                            _commentFieldMultiline.ConstrainHeightGreaterThanOrEqualTo(100.Px())
                            }.Activate();
                            inputField = _commentFieldMultiline;
                }

                ViewGroup buttonView = null;
                // With both configurations present, they become a horizontal FDK button group with
                // 20px side margins.
                if (_button1Config != null && _button2Config != null)
                {
                    var buttonGroupConfig = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, AlreTor.BLL.Orientation.Horizontal, _button1Config, _button2Config);
                    buttonGroupConfig.GroupSideMargin = 20.Px();
                    buttonView = ButtonGroupViewFactory.Create(Context, buttonGroupConfig);

                    // The "__btn__" tag is what GetSubmitButton looks for when it scans the
                    // children, so an untagged button view could not be toggled.
                    if (buttonView as IBaseView is IBaseView bView)
                    {
                        bView.Attachment = "__btn__";
                    }

                    this.Add(buttonView);
                    // Build runs after these constraints are activated, and the width margin is
                    // the same 20px given to the group configuration.
                    new ANLayoutConstraint[]{

                        buttonView.ConstrainTopToBottom(inputField, SSDialogSettings.ContentPadding),
                        buttonView.ConstrainFillWidth((int)buttonGroupConfig.GroupSideMargin),
                        (buttonView as ButtonGroupView).ConstrainHeightGreaterThanOrEqualTo(0),

                        }.Activate();

                    (buttonView as ButtonGroupView).Build();
                }
                else if (_button1Config != null && _button2Config == null || _button2Config != null && _button1Config == null)
                {
                    // Only one element is non-null here, so SingleOrDefault returns that
                    // configuration.
                    var config = new ButtonConfiguration[] { _button1Config, _button2Config }.SingleOrDefault(x => x != null);
                    // The single button gets the configuration's own action directly, rather than
                    // going through a button group.
                    buttonView = ButtonFactory.CreateLargeButton(Context, config.Info.Text, config.Style, config.Info.Action);

                    if (buttonView as IBaseView is IBaseView bView)
                    {
                        bView.Attachment = "__btn__";
                    }

                    this.Add(buttonView);
                    // The single button is centred at 65% of the content width, and its height is
                    // its ActualHeight read through an FDKButton cast.
                    new ANLayoutConstraint[]{

                        buttonView.ConstrainTopToBottom(inputField, SSDialogSettings.ContentPadding),
                        buttonView.ConstrainPercentWidth(65),
                       buttonView.ConstrainCenterX(),

                        buttonView.ConstrainHeight((buttonView as FDKButton).ActualHeight)

                        }.Activate();
                }

                // Focus is requested after 350ms on the main looper. Only one of the two fields
                // exists, so only that one is focused.
                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                    _commentFieldSingleLine?.TextField.RequestFocus();
                    _commentFieldMultiline?.TextField.RequestFocus();

                }, 350);

                // Evaluates the toggle rule for the empty field once, before any typing, so the
                // submit button starts in the state that empty text gives.
                UpdateSubmitButtonClickability(null);
               
            }

            /// <summary>
            /// Does nothing unless the mode is SubmitButtonToggle. The submit button is looked up
            /// again on each call, not cached.
            /// </summary>
            private void UpdateSubmitButtonClickability(string text)
            {
                if (OutputRequirements != null)
                {
                    if (OutputRequirements.Mode == TextPromptOutputRequirements.RequirementMode.SubmitButtonToggle)
                    {
                        var button = GetSubmitButton();
                        button?.SetEnabled(text.HasVisibleCharacters(), false);
                    }
                }
            }

            /// <summary>
            /// Returns the one configuration with the Submit role, or null. Because this uses
            /// SingleOrDefault, at most one of the two configurations may have that role, or it
            /// throws InvalidOperationException.
            /// </summary>
            private ButtonConfiguration GetSubmitButtonConfiguration()
            {
               return new ButtonConfiguration[] { _button1Config, _button2Config }.SingleOrDefault(x => x != null && x.Role == ButtonConfiguration.ButtonRole.Submit);
            }

                /// <summary>
                /// Scans the direct children for views tagged "__btn__". A button group yields its
                /// button for the submit configuration, and a lone FDKButton is returned as is.
                /// With one button, the submit configuration can only be that button's, so a
                /// non-null result is that button.
                /// </summary>
                private FDKButton GetSubmitButton()
            {
                var buttonConfig = GetSubmitButtonConfiguration();
                if (buttonConfig != null)
                {
                    FDKButton submitButton = null;
                    foreach (var view in this.Children().Where(x => x is IBaseView))
                    {
                        if (view is IBaseView baseView)
                        {
                            if (baseView.Attachment as string == "__btn__")
                            {
                                if (view is ButtonGroupView bgview)
                                {
                                    submitButton = (FDKButton)bgview.GetButton(buttonConfig);
                                }
                                else if (view is FDKButton button)
                                {
                                    submitButton = button;
                                }
                            }
                        }
                    }

                    return submitButton;


                }

                return null;
            }
        }

        /// <summary>
        /// Form body with an optional message, a stack of form inputs built from the control
        /// configurations and zero, one or two buttons, followed by a bottom spacer.
        /// </summary>
        public class FootballDialogFormControlsContentView : FootballDialogContentViewBase
        {
            private FDKLabel _messageField;
            private FormControlStackView _controlStack; 
            private readonly string _message;
            private readonly ButtonConfiguration _button1Config;
            private readonly ButtonConfiguration _button2Config;
            /// <summary>
            /// May be null: TweakFormControls skips a null array, and AddInputs receives it
            /// unchanged.
            /// </summary>
            private IControlConfiguration[] _controlConfigurations;
            

            public FootballDialogFormControlsContentView(Context context, string message, ButtonConfiguration button1Config, ButtonConfiguration button2Config, params IControlConfiguration[] controlConfigurations) : base(context)
            {
                _message = message.ParseHtmlBreakTags();
                _button1Config = button1Config;
                _button2Config = button2Config;
                _controlConfigurations = controlConfigurations;
            }

            public FootballDialogFormControlsContentView(Context context, string message, ButtonConfiguration button1Config, ButtonConfiguration button2Config, FootballDialogFormControlsViewInteraction viewInteraction, params IControlConfiguration[] controlConfigurations) : base(context)
            {
                _message = message.ParseHtmlBreakTags();
                _button1Config = button1Config;
                _button2Config = button2Config;
                _controlConfigurations = controlConfigurations;

                // The lambda reads CloseDialogRequest when it runs, not now, so a handler assigned
                // after construction is still the one invoked.
                if (viewInteraction != null)
                {
                    viewInteraction.CloseDialogRequest = () =>
                {
                    CloseDialogRequest.Invoke();
                };
                }
            }

            /// <summary>
            /// The control stack goes under the message, or at the top when there is no message.
            /// Missing margins are filled in before the inputs are built, and the buttons follow,
            /// each layout ending with an empty FrameLayout one content padding high as bottom
            /// spacing.
            /// </summary>
            protected override void InitView()
            {
                base.InitView();

                // Empty or whitespace-only messages add no label, which leaves _messageField null
                // for the stack constraint below. This label's side inset is twice the content
                // padding.
                if (_message.HasVisibleCharacters())
                {
                    _messageField = TALTENEX.Fodbold.Droid.AppLogic.Factory.LabelFactory.Create(Context);
                    _messageField.Text = _message;
                    _messageField.SetFont(MontserratFontWeight.Regular, StyleManager.AppFont.BodyLarge.Size);
                    _messageField.Gravity = GravityFlags.Start | GravityFlags.CenterVertical;
                    this.Add(_messageField);
                    new ANLayoutConstraint[]
                    {
                    _messageField.ConstrainTop(SSDialogSettings.ContentPadding),
                    _messageField.ConstrainFillWidth(SSDialogSettings.ContentPadding * 2),
                    _messageField.ConstrainHeightGreaterThanOrEqualTo(0)
                    }.Activate();
                }


                _controlStack = new FormControlStackView(Context);


                this.Add(_controlStack );
                // The stack is pinned to the top padding when there is no message label, otherwise
                // one padding under the label.
                new ANLayoutConstraint[]
                {
                    _messageField == null ? _controlStack.ConstrainTop(SSDialogSettings.ContentPadding) : _controlStack.ConstrainTopToBottom(_messageField, SSDialogSettings.ContentPadding),
                    _controlStack.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                    _controlStack.ConstrainHeightGreaterThanOrEqualTo(0)
                }.Activate();



                // Runs before AddInputs so the defaulted margins are already on the configurations
                // when the inputs are built from them.
                TweakFormControls(_controlConfigurations);

                _controlStack.AddInputs(_controlConfigurations );

                ViewGroup buttonView = null;
                if (_button1Config != null && _button2Config != null)
                {
                    var buttonGroupConfig = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, AlreTor.BLL.Orientation.Horizontal, _button1Config, _button2Config);

                    // Unlike the text prompt, the group here is flagged as dialog action buttons.
                    buttonGroupConfig.SetIsDialogActionButtons();

                    buttonGroupConfig.GroupSideMargin = 20.Px();
                    buttonView = ButtonGroupViewFactory.Create(Context, buttonGroupConfig);

                    if (buttonView as IBaseView is IBaseView bView)
                    {
                        bView.Attachment = "__btn__";
                    }

                   

                    this.Add(buttonView);

                    // The empty frame adds a content-padding gap under the buttons so they do not
                    // touch the dialog's bottom edge.
                    var bottomMargin = new FrameLayout(Context);
                    this.Add(bottomMargin);

                    new ANLayoutConstraint[]{

                        buttonView.ConstrainTopToBottom(_controlStack, SSDialogSettings.ContentPadding),
                        buttonView.ConstrainFillWidth((int)buttonGroupConfig.GroupSideMargin),
                        (buttonView as ButtonGroupView).ConstrainHeightGreaterThanOrEqualTo(0),
                                      

                        bottomMargin.ConstrainTopToBottom(buttonView, 0),
                        bottomMargin.ConstrainHeight(SSDialogSettings.ContentPadding),

                        }.Activate();

                    (buttonView as ButtonGroupView).Build();
                }
                else if (_button1Config != null && _button2Config == null || _button2Config != null && _button1Config == null)
                {
                    // Exactly one configuration is non-null in this branch, and it supplies the
                    // button's text, style and action.
                    var config = new ButtonConfiguration[] { _button1Config, _button2Config }.SingleOrDefault(x => x != null);
                    buttonView = ButtonFactory.CreateLargeButton(Context, config.Info.Text, config.Style, config.Info.Action);

                    if (buttonView as IBaseView is IBaseView bView)
                    {
                        bView.Attachment = "__btn__";
                    }

                    this.Add(buttonView);

                    var bottomMargin = new FrameLayout(Context);
                    this.Add(bottomMargin);
                    new ANLayoutConstraint[]{

                        buttonView.ConstrainTopToBottom(_controlStack, SSDialogSettings.ContentPadding),
                        buttonView.ConstrainPercentWidth(65),
                       buttonView.ConstrainCenterX(),

                        buttonView.ConstrainHeight((buttonView as FDKButton).ActualHeight),


                        bottomMargin.ConstrainTopToBottom(buttonView, 0),
                        bottomMargin.ConstrainHeight(SSDialogSettings.ContentPadding),

                        }.Activate();
                }
            }

            /// <summary>
            /// Changes the caller's configuration objects in place, and only where a margin is
            /// null, so margins the caller set are kept. For example, a two-column config with
            /// LeftOuterMargin 8 and no right margin gets only its right margin set to the dialog
            /// default. Checkboxes get 5.0f on each unset side, and other control types are left
            /// untouched.
            /// </summary>
            private static void TweakFormControls(IControlConfiguration[] controlConfigurations)
            {
                if (controlConfigurations != null)
                {
                    controlConfigurations.ForEach(x =>
                    {
                        if (x is TwoColumnTextConfiguration twoColumnConfig)
                        {
                            if (twoColumnConfig.LeftOuterMargin == null)
                            {
                                twoColumnConfig.LeftOuterMargin = FormControlsFootballDialogConfiguration.TwoColumnControlDefaultSideMargin;
                            }
                            if (twoColumnConfig.RightOuterMargin == null)
                            {
                                twoColumnConfig.RightOuterMargin = FormControlsFootballDialogConfiguration.TwoColumnControlDefaultSideMargin;
                            }
                        }
                        else if (x is StatusLabelConfiguration statusLabel)
                        {
                            if (statusLabel.LeftOuterMargin == null)
                            {
                                statusLabel.LeftOuterMargin = FormControlsFootballDialogConfiguration.TwoColumnControlDefaultSideMargin;
                            }
                            if (statusLabel.RightOuterMargin == null)
                            {
                                statusLabel.RightOuterMargin = FormControlsFootballDialogConfiguration.TwoColumnControlDefaultSideMargin;
                            }
                        }
                        else if (x is FormCheckboxConfiguration comboBoxConfig)
                        {
                            if (comboBoxConfig.LeftOuterMargin == null)
                            {
                                comboBoxConfig.LeftOuterMargin = 5.0f;
                            }
                            if (comboBoxConfig.RightOuterMargin == null)
                            {
                                comboBoxConfig.RightOuterMargin = 5.0f;
                            }
                        }
                    });
                }
            }
        }
    }
   
}
