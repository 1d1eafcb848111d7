/*
 * Builds a message composer screen with a chip-based recipient field, a subject field, an optional
 * template dropdown and a rich text body, all laid out through one named constraint queue.
 * ViewDidLoad builds the views in InitView and then wires reactive bindings and observables. Those
 * observables react to view-model changes by showing loading indicators or the search-results
 * overlay, loading text into the editor, or closing the page. Recipients are held both as chips in
 * the input field and in ViewModel.SelectedRecipients, and RefreshChips and row selection copy one
 * into the other. Sending, closing and back navigation each read the editor content asynchronously
 * through GetContent before acting.
 */
using AlreTor.RichTextEditor;
#nullable disable
namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter
{

	using Android.App;
	using Android.Graphics;
	using Android.Text;
	using Android.Transitions;
	using Android.Views;
	using Android.Views.InputMethods;
	using Android.Widget;
	using AndroidX.AppCompat.App;
	using AlreTor.BLL;
	using AlreTor.BLL.CurrentPlatform;
	using AlreTor.BLL.CurrentPlatform.Animation;
	using AlreTor.BLL.CurrentPlatform.Chip;
	using AlreTor.BLL.CurrentPlatform.Sheets;
	using AlreTor.BLL.CurrentPlatform.Utilities;
	using AlreTor.BLL.CurrentPlatform.Views;
	using AlreTor.BLL.DataSet;
	using AlreTor.BLL.Media;
	using ReactiveUI;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reactive;
	using System.Reactive.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using TALTENEX.Fodbold.BLL;
	using TALTENEX.Fodbold.BLL.ControlConfiguration;
	using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
	using static TALTENEX.Fodbold.BLL.Lib;
	using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
	using TALTENEX.Fodbold.BLL.Model;
	using TALTENEX.Fodbold.BLL.Styling;
	using TALTENEX.Fodbold.BLL.ViewInteraction;
	using TALTENEX.Fodbold.BLL.ViewModels;
	using TALTENEX.Fodbold.Droid.AppLogic.Factory;
	using TALTENEX.Fodbold.Droid.AppLogic.UI;
	using TALTENEX.Fodbold.Droid.AppUI.Base;
	using TALTENEX.Fodbold.Droid.AppUI.Controls;
	using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
	using Orientation = Android.Widget.Orientation;

    public class MessageCenterComposerFragment : EditPageFragmentBase, IViewFor<MessageCenterComposerViewModel>
    {
        FDKLabel _inputFieldLabel;
        FDKTextField _inputField;
        FDKLabel _subjectFieldLabel;
        FDKTextField _subjectField;
        RichTextEditorView _messageBodyView;

        LinearLayout _toolStack;
        DropdownButton _messageTemplateSelectionView;

        FDKLabel _overflowCountLabel;
        ButtonConfiguration _editRecipientsButtonConfig;
        SSIconButtonView _editRecipientsButton;

        MessageCenterSearchRecipientsResultView _recipientSelectView;
        MessageCenterSearchRecipientsFragment _recipientSelectFragment;
        /// <summary>
        /// Set only by the constructor that takes a view interaction, so it is null for the other
        /// two constructors and every use goes through null-conditional calls.
        /// </summary>
        readonly MessageCenterComposerViewInteraction _viewInteraction;

        /// <summary>
        /// Key under which InitView collects constraints with Queue, so that ActivateQueue can
        /// activate them together once every view exists.
        /// </summary>
        readonly string _constraintQueueId = "constraint_queue";

        /// <summary>
        /// Typed view of BaseViewModel; the getter casts, so it assumes the base holds a
        /// MessageCenterComposerViewModel.
        /// </summary>
        public new MessageCenterComposerViewModel ViewModel { get => (MessageCenterComposerViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (MessageCenterComposerViewModel)value; }

        /// <summary>
        /// Uses a fresh default configuration and leaves _viewInteraction null, so no dismissal
        /// callbacks are raised.
        /// </summary>
        public MessageCenterComposerFragment() : this(new MessageCenterComposerConfiguration()) { }

        /// <summary>
        /// Chains to the configuration constructor first, which creates the view model and send
        /// button, and only then stores the interaction.
        /// </summary>
        public MessageCenterComposerFragment(MessageCenterComposerViewInteraction viewInteraction) : this(viewInteraction.ComposerConfiguration) 
        {
            _viewInteraction = viewInteraction;
            ShowCloseButtonAsPresentedPage = true;
            HideDefaultNavigationBar = true;
        }

        /// <summary>
        /// The page title depends on the mode: Reply gives the reply title and any other mode gives
        /// the new-message title.
        /// </summary>
        public MessageCenterComposerFragment(MessageCenterComposerConfiguration configuration) : base(configuration.ComposerMode == MessageCenterComposerMode.Reply ? TXT.Get("reply", "message") : TXT.Get("new", "message"))
        {
            ViewModel = new MessageCenterComposerViewModel(configuration);

            // The send button ignores the index passed to its callback and always runs
            // OnSendButtonTouched.
            RightSideButton2 = ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference("ic_send_36pt", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo), IndexPath.Zero, x => OnSendButtonTouched());
            RightSideButton2.ButtonConfiguration.SetIconSize(26.Px());

            AllowMessageCenterNavigationButton = false;
            ShowCloseButtonAsPresentedPage = true;
            HideDefaultNavigationBar = true;
        }

        protected override void SetupRXBindings()
        {
            // Two-way binding between ComposeSubject and the subject text; _subjectField already
            // exists here because InitView creates it before its first await, and ViewDidLoad
            // calls InitView before SetupRX.
            this.Bind(ViewModel, vm => vm.ComposeSubject, v => v._subjectField.TextField.Text);
        }

        protected override void SetupRXValueObservables()
        {
            // The base observables are registered first, and these are added to the same
            // valueObservables collection.
            base.SetupRXValueObservables();

            // SkipWhile drops the initial false values, so HideLoadingActivity is not called
            // before the first search starts; after the first true, every value passes. Callbacks
            // run on the synchronization context that is current when this method runs.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusySearching)
                .SkipWhile(x => !x)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    if (x) ShowLoadingActivity(SafeView);
                    else HideLoadingActivity();
                }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsBusySendingMessage)
               .SkipWhile(x => !x)
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x =>
               {
                   if (x)
                   {
                       // When sending starts, the keyboard tied to the recipient field is hidden
                       // before the loading indicator appears.
                       KeyboardUtils.OnScreenKeyboard.Hide(_inputField.TextField);
                       ShowLoadingActivity(SafeView);
                   }
                   else HideLoadingActivity();
               }));

            // The initial nulls are skipped; after that, a non-empty result list shows or
            // refreshes the overlay and an empty one removes it.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SearchedRecipients)
               .SkipWhile(x => x == null)
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x =>
               {
                   if (x.NotNullAndAny()) ShowSearchedRecipients();
                   else HideSearchedRecipients();
               }));

            // Any non-null value closes the page, and the value itself is not used;
            // WillDismissComposer is raised before ClosePage.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ComposerRequestDismissal)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    NotifyWillDismissIfNeeded();
                    ClosePage();
                }));

            // Where rather than SkipWhile, so every non-null reply text replaces the editor
            // content, not only the first one, while null values leave the editor untouched.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ComposeMessageReplyText)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    _messageBodyView.Core.SetContent(x);
                    _messageBodyView.Core.FocusEditor();
                }));

            // The template observables are registered only for this configuration, so elsewhere
            // the dropdown is never built and _messageTemplateSelectionView stays null.
            if(ViewModel.IsHOConfiguration)
            {
                // Builds the template dropdown when a non-null template list arrives.
                valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.MessageTemplates)
                    .SkipWhile(x => x == null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x => InitMessageTemplates()));

                // Null is filtered out here, so clearing the template in PickMessageTemplate does
                // not clear the editor.
                valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.MessageTemplateRawText)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        _messageBodyView.Core.SetContent(x);
                        _messageBodyView.Core.FocusEditor();
                    }));
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // InitView must come before SetupRX because the bindings and subscriptions touch the
            // views it creates. As an async void method, it returns at its first await with all
            // views and constraints already in place.
            InitView();
            SetupRX();
        }

        /// <summary>
        /// These are no-ops when there is no interaction object or no handler assigned.
        /// </summary>
        void NotifyWillDismissIfNeeded()
            => _viewInteraction?.WillDismissComposer?.Invoke();

        void NotifyDidDismissIfNeeded()
            => _viewInteraction?.DidDismissComposer?.Invoke();

        async void InitView()
        {
            // Zero-pixel padding passed to both divider lines.
            int dividerPadding = 0.Px();

            _inputFieldLabel = LabelFactory.Create(Context, MontserratFontWeight.Medium, 12);
            _inputFieldLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _inputFieldLabel.Text = "Til:";
            ScrollView.AddContentSubview(_inputFieldLabel);

            // Every text change writes the typed text to ViewModel.SearchString, so the recipient
            // search follows the field content.
            _inputField = FDKTextField.CreateChipInputField(Context, new TextInputConfiguration
            {
                TextChanged = txt => ViewModel.SearchString = txt,
                ChipLayout = ChipLayout.Gray,
                TextCapitalization = TextCapitalization.Words,
            });
            // Gaining focus expands the chip field to its full height, and losing focus collapses
            // it back to one line with the overflow counter.
            _inputField.GotFocus += (s, e) => ExpandInputField();
            _inputField.LostFocus += (s, e) => CollapseInputField();
            _inputField.TextField.ImeOptions = ImeAction.Done;
            ScrollView.AddContentSubview(_inputField);

            // In Reply mode the recipients are fixed, so chips can't be clicked and there is no
            // edit-recipients button.
            if (ViewModel.Configuration.ComposerMode != MessageCenterComposerMode.Reply)
            {
                _inputField.ChipClicked += (s, chip) => HandleRecipientChipTouched(chip);

                _editRecipientsButtonConfig = new ButtonConfiguration()
                    .SetIconBundleResource("ic_group_add_36pt")
                    .SetIconSize(24.Px())
                    .SetTintColor(StyleManager.AppColor.CtaRed.ColorInfo)
                    .SetAction(() =>
                    {
                        // The selection page receives the same SelectedRecipients list, and its
                        // callback rebuilds the chips from that list through RefreshChips.
                        KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(_inputField.TextField, _subjectField);
                        _recipientSelectFragment = new MessageCenterSearchRecipientsFragment(ViewModel.Configuration, ViewModel.SelectedRecipients, () => RefreshChips());
                        _recipientSelectFragment.ShowCloseButtonAsPresentedPage = true;
                        _recipientSelectFragment.HideDefaultNavigationBar = true;
                        _recipientSelectFragment.Push();
                    });

                _editRecipientsButton = new SSIconButtonView(Context)
                    .SetIconImage(_editRecipientsButtonConfig.Info.IconResource)
                    .SetIconSize(_editRecipientsButtonConfig.Info.IconSize)
                    .SetTintColor(_editRecipientsButtonConfig.Info.TintColor.NativeColor())
                    .SetClickAction(a => _editRecipientsButtonConfig.Info.Action?.Invoke())
                    .Build();
                ScrollView.AddContentSubview(_editRecipientsButton);

                // Only queued here and activated at ActivateQueue. The button's top sits 6 px
                // below the input field's top, 14 px from the right edge, with a size of 35 by 40
                // px.
                _constraintQueueId.Queue(
                    _editRecipientsButton.Constrain(ConstraintAnchor.Top, _inputField, ConstraintAnchor.Top, 6.Px()),
                    _editRecipientsButton.ConstrainRight(14.Px()),
                    _editRecipientsButton.ConstrainSize(35.Px(), 40.Px())
                );
            }

            _overflowCountLabel = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.BodySmall.Size);
            _overflowCountLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _overflowCountLabel.Text = "";
            // Starts empty and is queued as Gone; UpdateOverflowCounter fills in the +N text and
            // makes it visible.
            ScrollView.AddContentSubview(_overflowCountLabel);

            var topDivider = FDKDelimiterLine.AddBelow(_inputField, 0, dividerPadding, ScrollView.ContentView);

            _subjectFieldLabel = LabelFactory.Create(Context, MontserratFontWeight.Medium, 12);
            _subjectFieldLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            _subjectFieldLabel.Text = "Emne:";
            ScrollView.AddContentSubview(_subjectFieldLabel);

            _subjectField = FDKTextField.CreateOutlinedBox(Context, null);
            _subjectField.ClearOutline();
            // The length filter caps the subject at 50 characters as the user types.
            _subjectField.TextField.SetFilters(new[] { new InputFilterLengthFilter(50) });
            _subjectField.TextField.SetPadding(10.Px(), 10.Px(), 10.Px(), 14.Px());
            _subjectField.TextField.ImeOptions = ImeAction.Done;
            ScrollView.AddContentSubview(_subjectField);

            var bottomDivider = FDKDelimiterLine.AddBelow(_subjectField, 0, dividerPadding, ScrollView.ContentView);

            // Vertical container with wrap height, so with no template dropdown it takes no height
            // and the body sits directly below the subject divider.
            _toolStack = new LinearLayout(Context);
            _toolStack.Orientation = Orientation.Vertical;
            ScrollView.AddContentSubview(_toolStack);

            _constraintQueueId.Queue(
                _toolStack.Constrain(ConstraintAnchor.Top, bottomDivider, ConstraintAnchor.Bottom),
                _toolStack.ConstrainFillWidth(),
                _toolStack.ConstrainWrapHeight());

            _messageBodyView = new RichTextEditorView(Activity, new RichTextEditorToolbarDelegate());
            ScrollView.AddContentSubview(_messageBodyView);

            // BaseUrl is set each time the editor attaches to a window.
            _messageBodyView.ViewAttachedToWindow += (s, e) =>
            {
                _messageBodyView.Core.BaseUrl = "file:///android_asset/";
            };

            // The body is 15 px below the tool stack and one third of the screen height; for
            // example, a 1920 px screen gives about 639 px.
            _constraintQueueId.Queue(
                _messageBodyView.Constrain(ConstraintAnchor.Top, _toolStack, ConstraintAnchor.Bottom, 15.Px()),
                _messageBodyView.ConstrainHeight(Screen.Height.Percent(33.3f)),
                _messageBodyView.ConstrainFillWidth(20.Px()));

            // The input field runs from the label's right edge to 50 px from the right, which
            // leaves room for the 35 px button at its 14 px margin (14 + 35 = 49). The overflow
            // label sits 55 px from the right, just left of that button.
            _constraintQueueId.Queue(
                _inputFieldLabel.Constrain(ConstraintAnchor.Top, _inputField, ConstraintAnchor.Top),
                _inputFieldLabel.ConstrainLeft(15.Px()),
                _inputFieldLabel.ConstrainWrapWidth(),
                _inputFieldLabel.ConstrainHeight(50.Px()),
                _inputField.ConstrainTop(),
                _inputField.Constrain(ConstraintAnchor.Left, _inputFieldLabel, ConstraintAnchor.Right),
                _inputField.ConstrainRight(50.Px()),
                _inputField.ConstrainWrapHeight(),

                _overflowCountLabel.Constrain(ConstraintAnchor.Top, _inputField, ConstraintAnchor.Top),
                _overflowCountLabel.ConstrainRight(55.Px()),
                _overflowCountLabel.ConstrainWrapWidth(),
                _overflowCountLabel.ConstrainHeight(50.Px()),
                _overflowCountLabel.ConstrainVisibility(ViewStates.Gone),

                _subjectFieldLabel.Constrain(ConstraintAnchor.Top, _subjectField, ConstraintAnchor.Top),
                _subjectFieldLabel.ConstrainLeft(15.Px()),
                _subjectFieldLabel.ConstrainWrapWidth(),
                _subjectFieldLabel.ConstrainHeight(50.Px()),
                _subjectField.Constrain(ConstraintAnchor.Top, _inputField, ConstraintAnchor.Bottom),
                _subjectField.Constrain(ConstraintAnchor.Left, _subjectFieldLabel, ConstraintAnchor.Right),
                _subjectField.ConstrainRight(20.Px()),
                _subjectField.ConstrainHeight(FDKTextField.DefaultHeight.Px()));

            // Activates every constraint queued above in one pass.
            ANLayoutConstraints.ActivateQueue(_constraintQueueId);

            // Reply mode shows the preselected recipients as chips and locks both fields. After
            // 500 ms it focuses the body and shows the keyboard there, and the return skips the
            // recipient-field focus below.
            if (ViewModel.Configuration.ComposerMode == MessageCenterComposerMode.Reply)
            {
                RefreshChips();

                _inputField.SetEditable(false);
                _subjectField.SetEditable(false);
                await Task.Delay(500);
                _messageBodyView.Core.FocusEditor();
                KeyboardUtils.OnScreenKeyboard.Show(Context, _messageBodyView.Core);

                return;
            }

            // In other modes the recipient field is focused after the same delay, and focusing
            // fires GotFocus, which runs ExpandInputField.
            await Task.Delay(500);
            _inputField.TextField.RequestFocus();
            KeyboardUtils.OnScreenKeyboard.Show(Context, _inputField.TextField);
        }

        /// <summary>
        /// Clears any other focus, animates the switch to wrap height over 150 ms, and then
        /// refocuses the field and shows the keyboard. It also hides the chip overlay and the
        /// counter, because false always hides the counter.
        /// </summary>
        void ExpandInputField()
        {
            if (!_inputField.HasFocus)
                SafeView.FindFocus()?.ClearFocus();

            (_inputField.Parent as ViewGroup).BeginDelayedTransition(150, _ =>
            {
                _inputField.TextField.RequestFocus();
                KeyboardUtils.OnScreenKeyboard.Show(Context, _inputField.TextField);
            });

            ANLayoutConstraints.Activate(_inputField.ConstrainWrapHeight());

            _inputField.HideChipOverlay();
            UpdateOverflowCounter(false);
        }

        /// <summary>
        /// Discards the typed search text, animates back to the default one-line height over 200
        /// ms, and shows the chip overlay and the counter if chips overflow the first line.
        /// </summary>
        void CollapseInputField()
        {
            _inputField.TextField.Text = "";

            (_inputField.Parent as ViewGroup).BeginDelayedTransition(200, _ =>
            {
                _inputField.TextField.ClearFocus();
            });
            ANLayoutConstraints.Activate(_inputField.ConstrainHeight(FDKTextField.DefaultHeight.Px()));

            _inputField.ShowChipOverlay();
            UpdateOverflowCounter(true);
        }

        void RefreshChips()
        {
            // The chips are rebuilt from scratch from a copy of SelectedRecipients, so the field
            // always mirrors the view model after the recipient page calls back.
            List<MessageReceiverDTO> recipients = new List<MessageReceiverDTO>();
            recipients.AddRange(ViewModel.SelectedRecipients);

            _inputField.RemoveAllChips();
            recipients.ForEach(AddChip);

            CollapseAll();
            UpdateOverflowCounter(true);
        }

        /// <summary>
        /// With showCounter false the label is always hidden. With true it shows a plus sign and
        /// the count: a NumberOfItemsAfterFirstLine of 4 gives "+4", and 0 hides the label.
        /// </summary>
        async void UpdateOverflowCounter(bool showCounter)
        {
            // NOTE: We need a wait here for some reason. Though chips are rendered sync, the parent wrap content
            // doesn't update correctly when it should be extended so the rendering isn't accurate.
            await Task.Delay(100);

            if (showCounter && _inputField.NumberOfItemsAfterFirstLine > 0)
            {
                _overflowCountLabel.Text = "+" + _inputField.NumberOfItemsAfterFirstLine;
                ANLayoutConstraints.Activate(_overflowCountLabel.ConstrainVisibility(ViewStates.Visible));
            }
            else
            {
                ANLayoutConstraints.Activate(_overflowCountLabel.ConstrainVisibility(ViewStates.Gone));
            }
        }

        void AddChip(MessageReceiverDTO recipient)
        {
            // The chip text is the full name and the payload is the DTO itself, which the click
            // and selection handlers later cast back.
            _inputField.RenderChip(recipient.Person.FullName, recipient);
        }

        /// <summary>
        /// Unlike CleanResult, this one also hides the keyboard.
        /// </summary>
        void CollapseAll()
        {
            _inputField.TextField.Text = "";
            KeyboardUtils.OnScreenKeyboard.Hide(_inputField.TextField);
            HideSearchedRecipients();
        }

        void CleanResult()
        {
            _inputField.TextField.Text = "";
            HideSearchedRecipients();
        }

        // Callbacks

        void HandleRecipientChipTouched(SSMaterialChip chip)
        {
            // Only chips whose payload is a MessageReceiverDTO open the dialog; other chips are
            // ignored.
            if (chip.Payload is MessageReceiverDTO receiver)
            {
                // Declared before assignment so the removal callback can close the dialog; by the
                // time the callback runs, the variable holds the dialog.
                FootballDialog<MessageCenterComposerPersonPopupDialog> dialog = null;
                dialog = new FootballDialog<MessageCenterComposerPersonPopupDialog>(TXT.Get("receiver"), new MessageCenterComposerPersonPopupDialog(Context, receiver, () =>
                {
                    // Removes the recipient from the view model by ReceiverID and the chip from
                    // the field, so the two stay in step.
                    ViewModel.RemoveSelectedRecipient(receiver.ReceiverID);
                    _inputField.RemoveChip(chip);
                    dialog.Close();
                }));

                dialog.Show();
            }
        }

        void OnSendButtonTouched()
        {
            // The editor content arrives through a callback. The HTML-decoded text is stored
            // before SendMessage runs, and Subscribe is what actually starts the ReactiveUI
            // command.
            _messageBodyView.Core.GetContent(result =>
            {
                ViewModel.ComposeMessageHtmlText = result.FromHtmlEncoded();
                ViewModel.SendMessage.Execute().Subscribe();
            });
        }

        /// <summary>
        /// The confirmation appears only if the recipient search text, the subject or the body is
        /// non-blank; chips alone don't trigger it. Cancel does nothing, and confirming takes the
        /// same steps as the direct path below.
        /// </summary>
        protected override void OnCloseButtonTouched()
        {
            _messageBodyView.Core.GetContent(result =>
            {
                if (!_inputField.TextField.Text.IsNullEmptyOrWhiteSpace() || !_subjectField.Text.IsNullEmptyOrWhiteSpace() || !result.IsNullEmptyOrWhiteSpace())
                {
                    DialogUtils.ShowConfirmation(
                        Context,
                        "",
                        "Er du sikker på, du vil forlade siden uden at afsende beskeden?",
                        TXT.Ok,
                        TXT.Cancel,
                        alert =>
                        {
                            _inputField.TextField.Text = "";
                            KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(_inputField.TextField, _subjectField);
                            NotifyWillDismissIfNeeded();
                            CloseView();
                        },
                        _ => { });

                    return;
                }

                _inputField.TextField.Text = "";
                KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(_inputField.TextField, _subjectField);
                NotifyWillDismissIfNeeded();
                CloseView();
            });
        }

        /// <summary>
        /// Returns false at once, before the content callback runs; any closing happens later
        /// inside that callback.
        /// </summary>
        public override bool OnBackNavigation()
        {
            _messageBodyView.Core.GetContent(result =>
            {
                if (!_inputField.TextField.Text.IsNullEmptyOrWhiteSpace() || !_subjectField.Text.IsNullEmptyOrWhiteSpace() || !result.IsNullEmptyOrWhiteSpace())
                {
                    DialogUtils.ShowConfirmation(
                        Context,
                        "",
                        "Er du sikker på, du vil forlade siden uden at afsende beskeden?",
                        TXT.Ok,
                        TXT.Cancel,
                        alert =>
                        {
                            _inputField.TextField.Text = "";
                            KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(_inputField.TextField, _subjectField);
                            NotifyWillDismissIfNeeded();
                            CloseView();
                        },
                        _ => { });

                    return;
                }

                _inputField.TextField.Text = "";
                KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(_inputField.TextField, _subjectField);
                NotifyWillDismissIfNeeded();
                CloseView();
            });

            return false;
        }

        /// <summary>
        /// A presented page is dismissed and then raises DidDismissComposer. Otherwise the whole
        /// activity is finished and no DidDismiss notification is sent.
        /// </summary>
        void CloseView()
        {
            if (IsPresented)
                Dismiss(NotifyDidDismissIfNeeded);
            else
                Activity.Finish();
        }

        void ShowSearchedRecipients()
        {
            // The overlay is created lazily on the first non-empty result and reused for later
            // results until HideSearchedRecipients disposes it. It fades in from 0 to 1 over 250
            // ms.
            if(_recipientSelectView == null)
            {
                _recipientSelectView = new MessageCenterSearchRecipientsResultView(Context, false);
                _recipientSelectView.Alpha = 0;
                _recipientSelectView.RecipientIndexSelected = OnSearchedRecipientsResultRowSelected;
                _recipientSelectView.SelectAllAction = () =>
                {
                    // Renders a chip for every current search result.
                    ViewModel.SearchedRecipients?.ForEach(x => _inputField.RenderChip(x.Person.FullName, x));
                };

                SafeView.Add(_recipientSelectView);
                // Fills the height with a 130 px top offset and 0 at the bottom, and fills the
                // full width.
                ANLayoutConstraints.Activate(
                    _recipientSelectView.ConstrainFillHeight(130.Px(), 0),
                    _recipientSelectView.ConstrainFillWidth());

                _recipientSelectView.FadeAlphaTo(1, 250);
                _recipientSelectView.CloseAction = () => HideSearchedRecipients();
                _recipientSelectView.Title = "Vælg en modtager";
            }

            // Each result is wrapped as a list item titled with the full name. Its tile shows the
            // remote profile image, with the dummy profile image as fallback.
            List<ListItemModel> wrappedPersons = ListItemModelFactory.Wrap<MessageReceiverDTO>(ViewModel.SearchedRecipients, TileIdentifier.ListItem);
            wrappedPersons.ForEach(x =>
            {
                var sender = (MessageReceiverDTO)x.Data;
                x.Title = sender.Person.FullName;

                x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.MessageCenterMessage)
                {
                    LeftSideImage = new ImageReference(sender.Person?.User?.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = sender.Person?.FullName
                };
            });

            (_recipientSelectView.RecyclerView.Source as FootballRecyclerViewAdapter).With(x =>
            {
                x.Items = wrappedPersons;
                x.NotifyDataSetChanged();
            });
        }

        void HideSearchedRecipients()
        {
            // Removing, disposing and nulling the overlay means the next ShowSearchedRecipients
            // builds a new one.
            if (_recipientSelectView != null)
            {
                _recipientSelectView.RemoveFromSuperview();
                _recipientSelectView.Dispose();
                _recipientSelectView = null;
            }
        }

        void OnSearchedRecipientsResultRowSelected(int rowIndex)
        {
            // The row index is looked up in SearchedRecipients, so the overlay rows must keep the
            // order of that list.
            MessageReceiverDTO receiver = ViewModel.SearchedRecipients[rowIndex];

            // Contains uses the DTO's equality. A new recipient gets a chip, and then
            // SelectedRecipients is rebuilt from every chip payload in chip order.
            if (!ViewModel.SelectedRecipients.Contains(receiver))
            {
                _inputField.RenderChip(receiver.Person.FullName, receiver);
                ViewModel.SelectedRecipients.Clear();

                _inputField.Chips.ForEach(x =>
                {
                    var recipient = (MessageReceiverDTO)x.Payload;
                    ViewModel.SelectedRecipients.Add(recipient);
                });
            }

            // Selected or not, the typed search text is cleared and the overlay closed.
            CleanResult();
        }


        void InitMessageTemplates()
        {
            // Builds the template dropdown inside the tool stack with its initial not-chosen
            // label.
            _messageTemplateSelectionView = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
                .SetName("Beskedskabelon")
                .SetAction(() => PickMessageTemplate()));

            _toolStack.Add(_messageTemplateSelectionView);
            // Full width, DropdownButton.PreferredHeight tall, with a 10 px spacing value.
            _messageTemplateSelectionView.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, 10.Px());
            _messageTemplateSelectionView.Build();
            _messageTemplateSelectionView.Update(TXT.Get("not_chosen"));
        }

        void PickMessageTemplate()
        {
            // The picker shows one extra leading row for no template, so row i maps to
            // MessageTemplates[i - 1]. The out value selects the row that starts highlighted.
            List<TeamActivityTemplateTextDTO> templates = ViewModel.GetMessageTemplatePickerValues(out int selected);
            List<RecyclerViewHolderModel> pickerItems = new List<RecyclerViewHolderModel>();
            templates.ForEach(x => pickerItems.Add(new RecyclerViewHolderModel() { TitleText = x.Name, IsEnabled = true }));

            BottomSheet.ShowPickerList(Activity, TXT.ChooseTemplate, pickerItems, selected, false, index =>
            {
                // Row 0 clears the template and label. Setting the raw text to null does not clear
                // the editor, because that observable filters out nulls.
                if (index == 0)
                {
                    ViewModel.MessageTemplate = null;
                    ViewModel.MessageTemplateRawText = null;
                    _messageTemplateSelectionView.Update(TXT.Get("not_chosen"));
                }
                else
                {
                    // For example, row 3 loads the template at index 2 and labels the dropdown
                    // with MessageTemplates[2].Name.
                    ViewModel.GetHOMessageTemplate.Execute(index - 1).Subscribe();
                    _messageTemplateSelectionView.Update(ViewModel.MessageTemplates[index - 1].Name);
                }
            });
        }
    }
}
