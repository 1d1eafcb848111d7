/*
 * Routes user-facing messages from business code to whatever view layer has registered handlers on
 * two shared ReactiveUI interactions. Each public helper builds a Command describing one
 * presentation, such as an alert, confirmation, toast, snack bar, HUD, inline view, info bar,
 * descriptor view or media picker, and passes it to Interactions.Commands or
 * Interactions.LegacyUserMessages through Handle. The Show* methods use LegacyUserMessages on a
 * Task.Run task and return at once, so the handler's output is discarded; the Await* and
 * FromDescriptor methods use Commands and hand back the RecoveryOption the handler supplies.
 * Static state is shared process-wide: the HUD view model last created by the HUD helpers, and two
 * read-once payload slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Localization;
using AlreTor.BLL.ViewModels;

namespace AlreTor.BLL.RxUI
{
    /// <summary>
    /// Static container only; it holds the two interaction channels and the Command type that both
    /// carries a request and offers the factory and display helpers that send one.
    /// </summary>
    public static class RxInteraction
    {
        /// <summary>
        /// The two fields are static readonly, so every caller in the process shares the same pair
        /// of channels, and handlers registered by the view layer stay in effect for all helpers
        /// below.
        /// </summary>
        public static class Interactions
        {
            /// <summary>
            /// Channel used by every Await* helper and by the descriptor helpers; its output is the
            /// RecoveryOption the handler chose. The null argument is the handler scheduler, which
            /// leaves ReactiveUI to pick its default. With ReactiveUI, Handle calls registered
            /// handlers starting from the most recently registered one, and it fails with an
            /// unhandled-interaction exception if none of them sets an output.
            /// </summary>
            public static readonly Interaction<Command, Command.RecoveryOption> Commands = new Interaction<Command, Command.RecoveryOption>(null);
            /// <summary>
            /// Channel used by the fire-and-forget Show* helpers and the HUD helpers; they await it
            /// but ignore the RecoveryOption it yields. It follows the same ReactiveUI rules as
            /// Commands, so a handler must still set an output or the Handle call fails inside the
            /// background task.
            /// </summary>
            public static readonly Interaction<Command, Command.RecoveryOption> LegacyUserMessages = new Interaction<Command, Command.RecoveryOption>(null);
        }
        
        /// <summary>
        /// One request to the view layer, and also one selectable option inside another request: a
        /// dialog Command lists further Command objects in RecoveryCommands, each labelled by
        /// CommandName and tagged with the RecoveryOption to report when chosen.
        /// </summary>
        public class Command
        {
            /// <summary>
            /// Outcome reported back through Interactions.Commands, and the tag carried by an
            /// option Command. The factories below map most options one-to-one onto a member of
            /// this enum, with OkOption as the exception (it reuses Confirm).
            /// </summary>
            public enum RecoveryOption
            {
                /// <summary>
                /// First member, so it is the value of CommandRecoveryOption on any Command that
                /// does not set it, and the value AwaitFromDescriptor returns when the interaction
                /// throws.
                /// </summary>
                None,
                Awaiting,
                Retry,
                Abort,
                Yes,
                No,
                Cancel,
                Save,
                Delete,
                Confirm,
                Approve,
                Action,
                DeleteSeries,
                Data,
                Started,
                Completed,
                Reset,
                Edit,
                Continue,
                /// <summary>
                /// Custom1 to Custom3 carry no built-in meaning; the Custom*Option factories pair
                /// them with caller-supplied text and, optionally, an SSAction.
                /// </summary>
                Custom1,
                Custom2,
                Custom3
            }
            
            /// <summary>
            /// Button or option label. The option factories fill it from
            /// LocalizationHelper.SharedInstance or from caller text; for snack bars and
            /// FromDescriptor(title, …) it carries the button text or title of the request itself.
            /// </summary>
            public string CommandName { get; set; }

            /// <summary>
            /// Optional action attached to an option; only the Custom*Option overloads taking an
            /// SSAction and GetRecoveryOptionCommand(text, action) set it, and nothing here invokes
            /// it.
            /// </summary>
            public SSAction CommandAction { get; set; }
            
            /// <summary>
            /// Colour hint for a snack bar button; only AwaitSnackBar with an ActionColor parameter
            /// sets it.
            /// </summary>
            public enum ActionColor
            {
                /// <summary>
                /// Default for a Command that sets no colour, because it is the first member.
                /// </summary>
                Undefined,
                Green,
                Red,
                Orange,
                Blue
            }
            
            /// <summary>
            /// Left at Undefined by every helper except the coloured AwaitSnackBar overload.
            /// </summary>
            public ActionColor CommandActionColor { get; set; }
            
            /// <summary>
            /// For an option Command, the value reported when that option is picked; requests built
            /// by the display helpers leave it at None.
            /// </summary>
            public RecoveryOption CommandRecoveryOption { get; set; }

            public string Message { get; set; }

            public string Caption { get; set; }

            /// <summary>
            /// Label of the single alert button; helpers without a buttonTitle parameter store the
            /// literal "OK", not a localized string.
            /// </summary>
            public string AlertButtonTitle { get; set; }
            
            /// <summary>
            /// Set only by the isCancelable overloads; every other helper leaves it false.
            /// </summary>
            public bool AlertIsCancelable { get; set; }

            /// <summary>
            /// Exception shown with an alert; only the alert overloads with an Exception parameter
            /// fill it, and HasException reports whether one is present.
            /// </summary>
            public Exception Exception { get; set; }

            /// <summary>
            /// Selects which presentation the handler should produce. Because AlertDialog is the
            /// enum's first member, a Command that never sets this field (for example one made by
            /// an option factory) reads as AlertDialog.
            /// </summary>
            public InteractionTypes InteractionType { get; set; }

            /// <summary>
            /// Start or Stop for a busy indicator; no helper here sets it, so it stays at Start,
            /// the enum's first member, unless a caller assigns it.
            /// </summary>
            public BusyIndicatorAction BusyAction { get; set; }

            /// <summary>
            /// Display time stored unchanged from the caller's argument; the HUD and info bar
            /// helpers pass 0 when the caller gives none, and its unit and meaning are left to the
            /// handler.
            /// </summary>
            public int DisplayDuration { get; set; }

            /// <summary>
            /// Free-form view object slot; no helper here reads or writes it.
            /// </summary>
            public object ViewContext { get; set; }

            /// <summary>
            /// View model the handler should display for InteractionTypes.Hud requests; HudMessage
            /// always sets it to the vm it was given.
            /// </summary>
            public HudMessageViewModel HudMessageViewModel { get; set; }

            public ColorInfo TextColor { get; set; }

            /// <summary>
            /// Configuration object for InteractionTypes.Descriptor requests; HideDescriptorView
            /// sends it as null.
            /// </summary>
            public RxViewInteractionConfiguration Descriptor { get; set; }

            /// <summary>
            /// True whenever Exception is non-null, whatever the interaction type.
            /// </summary>
            public bool HasException
            {
                get { return Exception != null; }
            }

            /// <summary>
            /// Options offered by a confirmation dialog, media picker or inline view. The list
            /// holds exactly the Command objects passed in, in argument order, including any null
            /// arguments.
            /// </summary>
            public List<Command> RecoveryCommands { get; set; }

            /// <summary>
            /// Returns the first option, or null when the list is null or fails NotNullAndAny; e.g.
            /// a two-item list yields item 0 here.
            /// </summary>
            public Command RecoveryCommand1
            {
                get
                {
                    if (RecoveryCommands.NotNullAndAny())
                    {
                        return RecoveryCommands[0];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Returns the second option only when the list has at least two entries; e.g. a
            /// one-item list from an inline view gives null here although RecoveryCommand1 is set.
            /// </summary>
            public Command RecoveryCommand2
            {
                get
                {
                    if (RecoveryCommands.NotNullAndAny() && RecoveryCommands.Count > 1)
                    {
                        return RecoveryCommands[1];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Returns the third option only when there are three or more entries, as the
            /// three-option AwaitConfirmationDialog overloads produce; the two-option helpers leave
            /// it null.
            /// </summary>
            public Command RecoveryCommand3
            {
                get
                {
                    if (RecoveryCommands.NotNullAndAny() && RecoveryCommands.Count > 2)
                    {
                        return RecoveryCommands[2];
                    }
                    return null;
                }
            }

            /// <summary>
            /// Checks only that the list exists, so an empty list reports true even though
            /// RecoveryCommand1 then returns null; InlineView avoids this by assigning the list
            /// only when options passes NotNullAndAny.
            /// </summary>
            public bool HasRecoveryCommands
            {
                get { return RecoveryCommands != null; }
            }
            
            ///<summary>
            /// Optional presentation bag – layer can send View parameter object.
            /// Reading the value clears it.
            ///</summary>
            static object inputPayload;
            /// <summary>
            /// The slot is static, so it is one value for the whole process, not per Command; a
            /// second read returns null until the property is set again, and a new set overwrites
            /// any value not yet read.
            /// </summary>
            public static object InputPayload
            {
                get
                {
                    // Copy the value before clearing so the caller still receives it; clearing
                    // first would always return null.
                    var payload = inputPayload;
                    inputPayload = null;
                    return payload;
                }

                set { inputPayload = value; }
            }
            
            ///<summary>
            /// Optional presentation bag – layer can return payload from view :
            ///</summary>
            static object outputPayload;
            /// <summary>
            /// Same read-once static slot as InputPayload, kept separately so a value travelling
            /// toward the view and one coming back from it do not overwrite each other.
            /// </summary>
            public static object OutputPayload
            {
                get
                {
                    // Read, then clear: a payload is consumed by the first reader only.
                    var payload = outputPayload;
                    outputPayload = null;
                    return payload;
                }

                set { outputPayload = value; }
            }

            /// <summary>
            /// Each factory builds a fresh Command on every call, so handlers may change the
            /// returned object without affecting later calls; the label comes from
            /// LocalizationHelper.SharedInstance as it stands at call time.
            /// </summary>
            public static Command YesOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Yes,
                    CommandRecoveryOption = RecoveryOption.Yes
                };
            }

            public static Command NoOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.No,
                    CommandRecoveryOption = RecoveryOption.No
                };
            }

            public static Command CancelOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Cancel,
                    CommandRecoveryOption = RecoveryOption.Cancel
                };
            }

            public static Command RetryOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Retry,
                    CommandRecoveryOption = RecoveryOption.Retry
                };
            }

            public static Command SaveOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Save,
                    CommandRecoveryOption = RecoveryOption.Save
                };
            }

            public static Command EditOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Edit,
                    CommandRecoveryOption = RecoveryOption.Edit
                };
            }

            public static Command DeleteOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Delete,
                    CommandRecoveryOption = RecoveryOption.Delete
                };
            }

            /// <summary>
            /// Same tag as DeleteOption() but with the caller's label, so handlers distinguish the
            /// two only by text, not by RecoveryOption.
            /// </summary>
            public static Command DeleteOption(string text)
            {
                return new Command
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Delete
                };
            }

            /// <summary>
            /// Tagged DeleteSeries, separate from Delete, so a dialog can offer both and the caller
            /// can tell which was chosen.
            /// </summary>
            public static Command DeleteSeriesOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.DeleteTheSeries,
                    CommandRecoveryOption = RecoveryOption.DeleteSeries
                };
            }

            public static Command DeleteSeriesOption(string text)
            {
                return new Command
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.DeleteSeries
                };
            }

            /// <summary>
            /// There is no parameterless Reset factory; the caller must supply the label.
            /// </summary>
            public static Command ResetOption(string text)
            {
                return new Command
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Reset
                };
            }

            /// <summary>
            /// Also the shared base for ConfirmOption() and OkOption(), which differ only in the
            /// label text they pass here.
            /// </summary>
            public static Command ConfirmOption(string text)
            {
                return new Command
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Confirm
                };
            }

            /// <summary>
            /// Delegates to the text overload with the localized Confirm label.
            /// </summary>
            public static Command ConfirmOption()
            {
                return ConfirmOption(LocalizationHelper.SharedInstance.Confirm);
            }

            /// <summary>
            /// Returns RecoveryOption.Confirm with the localized Ok label, so a dialog showing
            /// OkOption reports Confirm when pressed; callers must compare against Confirm, not a
            /// separate Ok value.
            /// </summary>
            public static Command OkOption()
            {
                return ConfirmOption(LocalizationHelper.SharedInstance.Ok);
            }

            public static Command ApproveOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Approve,
                    CommandRecoveryOption = RecoveryOption.Approve
                };
            }

            public static Command ContinueOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Continue,
                    CommandRecoveryOption = RecoveryOption.Continue
                };
            }

            /// <summary>
            /// Sets no CommandName, so the option's label is null; only the Data tag is set.
            /// </summary>
            public static Command DataOption()
            {
                return new Command
                {
                    CommandRecoveryOption = RecoveryOption.Data
                };
            }

            /// <summary>
            /// Tagged Completed with the localized Completed label.
            /// </summary>
            public static Command CompleteOption()
            {
                return new Command
                {
                    CommandName = LocalizationHelper.SharedInstance.Completed,
                    CommandRecoveryOption = RecoveryOption.Completed
                };
            }

            /// <summary>
            /// Caller-supplied label with the Custom1 tag and no action; the overload below adds an
            /// SSAction.
            /// </summary>
            public static Command Custom1Option(string text)
            {
                return new Command()
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Custom1
                };
            }

            /// <summary>
            /// Same as the text-only Custom1Option plus the given action in CommandAction.
            /// </summary>
            public static Command Custom1Option(string text, SSAction action)
            {
                return new Command()
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Custom1,
                    CommandAction = action
                };
            }

            /// <summary>
            /// Same shape as the Custom1 factories, tagged Custom2.
            /// </summary>
            public static Command Custom2Option(string text)
            {
                return new Command()
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Custom2
                };
            }

            public static Command Custom2Option(string text, SSAction action)
            {
                return new Command()
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Custom2,
                    CommandAction = action
                };
            }

            /// <summary>
            /// Same shape as the Custom1 factories, tagged Custom3.
            /// </summary>
            public static Command Custom3Option(string text)
            {
                return new Command()
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Custom3
                };
            }

            public static Command Custom3Option(string text, SSAction action)
            {
                return new Command()
                {
                    CommandName = text,
                    CommandRecoveryOption = RecoveryOption.Custom3,
                    CommandAction = action
                };
            }

            #region AlertDialog

            /// <summary>
            /// Starts the alert on a thread-pool task and returns immediately. The task is
            /// discarded, so the caller never sees the handler's result or any exception thrown by
            /// Handle, for example when no handler is registered on LegacyUserMessages.
            /// </summary>
            public static void ShowAlertDialog(string message)
            {
                Task.Run(async () => await AlertDialog(message));
            }

            /// <summary>
            /// Builds the alert with the literal "OK" button, awaits the handler and returns the
            /// same Command instance, which may have been changed by the handler; its only caller
            /// here drops the result.
            /// </summary>
            static async Task<Command> AlertDialog(string message)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = "OK"
                };

                // Awaiting the observable returned by Handle completes once a handler has set the
                // output; the RecoveryOption it produces is not kept.
                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Same as the message-only overload but with the caller's button title.
            /// </summary>
            public static void ShowAlertDialog(string message, string buttonTitle)
            {
                Task.Run(async () => await AlertDialog(message, buttonTitle));
            }

            static async Task<Command> AlertDialog(string message, string buttonTitle)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Adds an Exception, which the handler can detect through HasException.
            /// </summary>
            public static void ShowAlertDialog(string message, Exception exception, string buttonTitle)
            {
                Task.Run(async () => await AlertDialog(message, exception, buttonTitle));
            }

            static async Task<Command> AlertDialog(string message, Exception exception, string buttonTitle)
            {
                var command = new Command
                {
                    Message = message,
                    Exception = exception,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Adds a Caption alongside message, exception and button title.
            /// </summary>
            public static void ShowAlertDialog(string message, string caption, Exception exception, string buttonTitle)
            {
                Task.Run(async () => await AlertDialog(message, caption, exception, buttonTitle));
            }

            static async Task<Command> AlertDialog(string message, string caption, Exception exception, string buttonTitle)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    Exception = exception,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Caption and button title without an exception.
            /// </summary>
            public static void ShowAlertDialog(string message, string caption, string buttonTitle)
            {
                Task.Run(async () => await AlertDialog(message, caption, buttonTitle));
            }

            static async Task<Command> AlertDialog(string message, string caption, string buttonTitle)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            #endregion

            #region AlertDialog isCancelable

            /// <summary>
            /// The isCancelable overloads mirror the five alert overloads above and differ only by
            /// also setting AlertIsCancelable.
            /// </summary>
            public static void ShowAlertDialog(string message, bool isCancelable)
            {
                Task.Run(async () => await AlertDialog(message, isCancelable));
            }

            /// <summary>
            /// Uses the literal "OK" button title like its non-cancelable counterpart.
            /// </summary>
            static async Task<Command> AlertDialog(string message, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = "OK",
                    AlertIsCancelable = isCancelable
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Custom button title plus the cancelable flag.
            /// </summary>
            public static void ShowAlertDialog(string message, string buttonTitle, bool isCancelable)
            {
                Task.Run(async () => await AlertDialog(message, buttonTitle, isCancelable));
            }

            static async Task<Command> AlertDialog(string message, string buttonTitle, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle,
                    AlertIsCancelable = isCancelable
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Exception, button title and cancelable flag.
            /// </summary>
            public static void ShowAlertDialog(string message, Exception exception, string buttonTitle, bool isCancelable)
            {
                Task.Run(async () => await AlertDialog(message, exception, buttonTitle, isCancelable));
            }

            static async Task<Command> AlertDialog(string message, Exception exception, string buttonTitle, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    Exception = exception,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle,
                    AlertIsCancelable = isCancelable
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Fullest alert form: message, caption, exception, button title and cancelable flag.
            /// </summary>
            public static void ShowAlertDialog(string message, string caption, Exception exception, string buttonTitle, bool isCancelable)
            {
                Task.Run(async () => await AlertDialog(message, caption, exception, buttonTitle, isCancelable));
            }

            static async Task<Command> AlertDialog(string message, string caption, Exception exception, string buttonTitle, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    Exception = exception,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle,
                    AlertIsCancelable = isCancelable
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Caption, button title and cancelable flag, no exception.
            /// </summary>
            public static void ShowAlertDialog(string message, string caption, string buttonTitle, bool isCancelable)
            {
                Task.Run(async () => await AlertDialog(message, caption, buttonTitle, isCancelable));
            }

            static async Task<Command> AlertDialog(string message, string caption, string buttonTitle, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle,
                    AlertIsCancelable = isCancelable
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }
            #endregion

            #region AwaitAlertDialog

            /// <summary>
            /// Awaited counterpart of ShowAlertDialog: it goes through Interactions.Commands and
            /// returns whatever RecoveryOption the handler set. Exceptions from Handle, such as no
            /// handler setting an output, propagate to the caller.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = "OK"
                };

                // The Command is not returned, so anything the handler writes to it is lost; only
                // the RecoveryOption comes back.
                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Custom button title, otherwise as the message-only AwaitAlertDialog.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, string buttonTitle)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Adds an Exception to the awaited alert.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, Exception exception, string buttonTitle)
            {
                var command = new Command
                {
                    Message = message,
                    Exception = exception,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Caption plus exception and button title, awaited.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, string caption, Exception exception, string buttonTitle)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    Exception = exception,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Caption and button title, awaited.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, string caption, string buttonTitle)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle
                };

                return await Interactions.Commands.Handle(command);
            }
            #endregion

            #region AwaitAlertDialog isCancelable

            /// <summary>
            /// The awaited isCancelable overloads mirror the awaited alert overloads above and also
            /// set AlertIsCancelable.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = "OK",
                    AlertIsCancelable = isCancelable
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Custom button title and cancelable flag, awaited.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, string buttonTitle, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle,
                    AlertIsCancelable = isCancelable
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Exception, button title and cancelable flag, awaited.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, Exception exception, string buttonTitle, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    Exception = exception,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle,
                    AlertIsCancelable = isCancelable
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Fullest awaited alert: caption, exception, button title and cancelable flag.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, string caption, Exception exception, string buttonTitle, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    Exception = exception,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle,
                    AlertIsCancelable = isCancelable
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Caption, button title and cancelable flag, awaited.
            /// </summary>
            public static async Task<RecoveryOption> AwaitAlertDialog(string message, string caption, string buttonTitle, bool isCancelable)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.AlertDialog,
                    AlertButtonTitle = buttonTitle,
                    AlertIsCancelable = isCancelable
                };

                return await Interactions.Commands.Handle(command);
            }

            #endregion

            #region ConfirmationDialog

            /// <summary>
            /// Fire-and-forget confirmation: the chosen option is never reported back to the
            /// caller, so callers that need the answer use AwaitConfirmationDialog instead, or rely
            /// on the view acting on each option itself.
            /// </summary>
            public static void ShowConfirmationDialog(string message, Command recoveryOption1, Command recoveryOption2)
            {
                Task.Run(async () => await ConfirmationDialog(message, recoveryOption1, recoveryOption2));
            }

            /// <summary>
            /// The two options are placed in argument order, so recoveryOption1 is what
            /// RecoveryCommand1 returns and recoveryOption2 is RecoveryCommand2.
            /// </summary>
            static async Task<Command> ConfirmationDialog(string message, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 }
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Same as above with a caption.
            /// </summary>
            public static void ShowConfirmationDialog(string message, string caption, Command recoveryOption1, Command recoveryOption2)
            {
                Task.Run(async () => await ConfirmationDialog(message, caption, recoveryOption1, recoveryOption2));
            }

            static async Task<Command> ConfirmationDialog(string message, string caption, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 }
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Returns the RecoveryOption the handler set, e.g. for AwaitConfirmationDialog(msg,
            /// YesOption(), NoOption()) a handler reporting the second button's tag yields
            /// RecoveryOption.No.
            /// </summary>
            public static async Task<RecoveryOption> AwaitConfirmationDialog(string message, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 }
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Awaited confirmation with a caption and two options.
            /// </summary>
            public static async Task<RecoveryOption> AwaitConfirmationDialog(string message, string caption, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 }
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Only the awaited forms accept a third option, which then becomes RecoveryCommand3.
            /// </summary>
            public static async Task<RecoveryOption> AwaitConfirmationDialog(string message, string caption, Command recoveryOption1, Command recoveryOption2, Command recoveryOption3)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2, recoveryOption3 }
                };

                return await Interactions.Commands.Handle(command);
            }

            #endregion

            #region ConfirmationDialog isCancelable

            /// <summary>
            /// Cancelable flag plus two options, fire-and-forget; the bool sits before the options
            /// in the parameter list, unlike the alert overloads where it comes last.
            /// </summary>
            public static void ShowConfirmationDialog(string message, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
            {
                Task.Run(async () => await ConfirmationDialog(message, isCancelable, recoveryOption1, recoveryOption2));
            }

            /// <summary>
            /// Same list construction as the non-cancelable ConfirmationDialog, plus
            /// AlertIsCancelable.
            /// </summary>
            static async Task<Command> ConfirmationDialog(string message, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 },
                    AlertIsCancelable = isCancelable
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Caption, cancelable flag and two options, fire-and-forget.
            /// </summary>
            public static void ShowConfirmationDialog(string message, string caption, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
            {
                Task.Run(async () => await ConfirmationDialog(message, caption, isCancelable, recoveryOption1, recoveryOption2));
            }

            static async Task<Command> ConfirmationDialog(string message, string caption, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 },
                    AlertIsCancelable = isCancelable
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Awaited, cancelable, two options.
            /// </summary>
            public static async Task<RecoveryOption> AwaitConfirmationDialog(string message, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 },
                    AlertIsCancelable = isCancelable
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Awaited, caption, cancelable, two options.
            /// </summary>
            public static async Task<RecoveryOption> AwaitConfirmationDialog(string message, string caption, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 },
                    AlertIsCancelable = isCancelable
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Awaited, caption, cancelable, three options.
            /// </summary>
            public static async Task<RecoveryOption> AwaitConfirmationDialog(string message, string caption, bool isCancelable, Command recoveryOption1, Command recoveryOption2, Command recoveryOption3)
            {
                var command = new Command
                {
                    Message = message,
                    Caption = caption,
                    InteractionType = InteractionTypes.ConfirmationDialog,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2, recoveryOption3 },
                    AlertIsCancelable = isCancelable
                };

                return await Interactions.Commands.Handle(command);
            }

            #endregion

            #region Toast
            /// <summary>
            /// Toast without a duration leaves DisplayDuration at 0, leaving it to the handler what
            /// a zero duration means.
            /// </summary>
            public static void ShowToast(string message)
            {
                Task.Run(async () => await Toast(message));
            }

            static async Task<Command> Toast(string message)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.Toast
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Duration is passed through unchanged into DisplayDuration.
            /// </summary>
            public static void ShowToast(string message, int displayDurationMS)
            {
                Task.Run(async () => await Toast(message, displayDurationMS));
            }

            static async Task<Command> Toast(string message, int displayDurationMS)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.Toast,
                    DisplayDuration = displayDurationMS
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            #region SnackBar

            /// <summary>
            /// Snack bar without duration or button; DisplayDuration stays 0 and CommandName stays
            /// null.
            /// </summary>
            public static void ShowSnackBar(string message)
            {
                Task.Run(async () => await SnackBar(message));
            }


            static async Task<Command> SnackBar(string message)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.SnackBar
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }


            /// <summary>
            /// Fire-and-forget snack bar with the given duration.
            /// </summary>
            public static void ShowSnackBar(string message, int displayDurationMS)
            {
                Task.Run(async () => await SnackBar(message, displayDurationMS));
            }


            static async Task<Command> SnackBar(string message, int displayDurationMS)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.SnackBar,
                    DisplayDuration = displayDurationMS
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Awaited snack bar through Interactions.Commands; the caller gets the RecoveryOption
            /// the handler sets, e.g. on timeout or dismissal.
            /// </summary>
            public static async Task<RecoveryOption> AwaitSnackBar(string message, int displayDurationMS)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.SnackBar,
                    DisplayDuration = displayDurationMS
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// The button label travels in CommandName of the request itself, not as a
            /// RecoveryCommands entry.
            /// </summary>
            public static async Task<RecoveryOption> AwaitSnackBar(string message, string buttonText, int displayDurationMS)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.SnackBar,
                    DisplayDuration = displayDurationMS,
                    CommandName = buttonText
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Same as the button-text overload, plus a colour hint in CommandActionColor.
            /// </summary>
            public static async Task<RecoveryOption> AwaitSnackBar(string message, string buttonText, ActionColor buttonColor, int displayDurationMS)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.SnackBar,
                    DisplayDuration = displayDurationMS,
                    CommandName = buttonText,
                    CommandActionColor = buttonColor
                };

                return await Interactions.Commands.Handle(command);
            }

            #endregion

            #endregion

            #region Busy indicator

            /// <summary>
            /// Values for Command.BusyAction; no helper here sets that property.
            /// </summary>
            public enum BusyIndicatorAction
            {
                Start,
                Stop
            }

            #endregion

            #region HudMessage

            /// <summary>
            /// Dismisses any HUD recorded in the shared field before replacing it, so at most one
            /// HUD created by these helpers is tracked at a time; duration 0 is sent.
            /// </summary>
            public static void ShowHudSpinner()
            {
                // Must run before the field is overwritten, otherwise the previous view model
                // would no longer be reachable for Dismiss.
                DismissHud();

                // Recorded in the shared field so a later DismissHud or Show* call can dismiss
                // this spinner.
                sharedHudMessageViewModel = new HudMessageViewModel(isSpinner: true);

                // The shared field is captured at the time the lambda runs, not when it was
                // created; if another Show* call replaces the field first, this task sends that
                // newer view model instead.
                Task.Run(async () => await HudMessage(sharedHudMessageViewModel, duration: 0));
            }

            /// <summary>
            /// Same as ShowHudSpinner() but with a message in the view model.
            /// </summary>
            public static void ShowHudSpinner(string message)
            {
                DismissHud();

                sharedHudMessageViewModel = new HudMessageViewModel(message: message, isSpinner: true);

                Task.Run(async () => await HudMessage(sharedHudMessageViewModel, duration: 0));
            }

            /// <summary>
            /// Forwards with a null message.
            /// </summary>
            public static void ShowHudSuccess()
            {
                ShowHudSuccess(null);
            }

            /// <summary>
            /// Builds a Success view model, records it as the shared HUD and sends it with duration
            /// 0.
            /// </summary>
            public static void ShowHudSuccess(string message)
            {
                DismissHud();

                sharedHudMessageViewModel = new HudMessageViewModel
                {
                    ProgressionState = HudMessageViewModel.ProgressionStates.Success,
                    Message = message
                };

                Task.Run(async () => await HudMessage(sharedHudMessageViewModel, duration: 0));
            }

            /// <summary>
            /// The three shorter failure overloads funnel into ShowHudFailure(message, duration),
            /// filling null for the message and 0 for the duration where omitted.
            /// </summary>
            public static void ShowHudFailure()
            {
                ShowHudFailure(null, 0);
            }

            public static void ShowHudFailure(int duration)
            {
                ShowHudFailure(null, duration);
            }

            public static void ShowHudFailure(string message)
            {
                ShowHudFailure(message, 0);
            }

            /// <summary>
            /// Only failure HUDs take a duration; spinner and success HUDs always send 0.
            /// </summary>
            public static void ShowHudFailure(string message, int duration)
            {
                DismissHud();

                sharedHudMessageViewModel = new HudMessageViewModel
                {
                    ProgressionState = HudMessageViewModel.ProgressionStates.Failure,
                    Message = message
                };

                Task.Run(async () => await HudMessage(sharedHudMessageViewModel, duration));
            }

            /// <summary>
            /// Dismisses only the view model recorded by the ShowHud* helpers; the field is not
            /// cleared, so repeated calls dismiss the same instance again. HUDs sent through
            /// ShowHudMessage are never recorded and so are not reached here.
            /// </summary>
            public static void DismissHud()
            {
                if (sharedHudMessageViewModel != null)
                {
                    sharedHudMessageViewModel.Dismiss();
                }
            }

            /// <summary>
            /// Static, so all callers share the single tracked HUD; assigned by ShowHudSpinner,
            /// ShowHudSuccess and ShowHudFailure.
            /// </summary>
            static HudMessageViewModel sharedHudMessageViewModel = null;

            /// <summary>
            /// Sends a caller-built view model without recording it in the shared field and without
            /// dismissing the current one.
            /// </summary>
            public static void ShowHudMessage(HudMessageViewModel vm)
            {
                Task.Run(async () => await HudMessage(vm, duration: 0));
            }

            /// <summary>
            /// Copies vm.Message into the Command, so vm must be non-null; the view model itself
            /// travels in HudMessageViewModel for the handler.
            /// </summary>
            public static async Task<Command> HudMessage(HudMessageViewModel vm, int duration)
            {
                var command = new Command
                {
                    Message = vm.Message,
                    InteractionType = InteractionTypes.Hud,
                    DisplayDuration = duration,
                    HudMessageViewModel = vm
                };

                // Goes through LegacyUserMessages like the other fire-and-forget helpers; the
                // returned Command is the one sent.
                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }
            #endregion

            #region InlineView
            /// <summary>
            /// Shows a message in a native notification style view... 
            /// </summary>
            /// <param name="message">Message.</param>
            public static void ShowInlineView(string message)
            {
                // No options are passed, so the resulting Command keeps RecoveryCommands null and
                // HasRecoveryCommands is false.
                Task.Run(async () => await InlineView(message, MessageType.Undefined, null));
            }

            /// <summary>
            /// Shows a message in a native notification style view... 
            /// </summary>
            /// <param name="message">Message.</param>
            /// <param name="messageType">Message type.</param>
            public static void ShowInlineView(string message, MessageType messageType)
            {
                Task.Run(async () => await InlineView(message, messageType, null));
            }

            /// <summary>
            /// Shows a message in a native notification style view... 
            /// </summary>
            /// <param name="message">Message.</param>
            /// <param name="options">Options.</param>
            public static void ShowInlineView(string message, params Command[] options)
            {
                Task.Run(async () => await InlineView(message, MessageType.Undefined, options));
            }

            /// <summary>
            /// Shows a message in a native notification style view... 
            /// </summary>
            /// <param name="message">Message.</param>
            /// <param name="messageType">Message type.</param>
            /// <param name="options">Options.</param>
            public static void ShowInlineView(string message, MessageType messageType, params Command[] options)
            {
                Task.Run(async () => await InlineView(message, messageType, options));
            }

            /// <summary>
            /// Builds an InlineView request with the message only; the messageType argument is not
            /// copied into the Command.
            /// </summary>
            static async Task<Command> InlineView(string message, MessageType messageType, params Command[] options)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.InlineView
                };

                // Assigning the list only when options passes NotNullAndAny keeps RecoveryCommands
                // null for a null or empty array, so HasRecoveryCommands is true only when options
                // were actually given.
                if (options.NotNullAndAny())
                {
                    // Copies the array into a new list, so later changes to the caller's array do
                    // not reach the Command.
                    command.RecoveryCommands = new List<Command>(options);
                }

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Sends an InlineView request with a null message and no options; hiding relies on the
            /// handler treating such a request that way.
            /// </summary>
            public static void HideInlineView()
            {
                Task.Run(async () => await InlineView(null, MessageType.Undefined, options: null));
            }
            #endregion

            #region InfoBar
            /// <summary>
            /// Sends displayDurationMS 0 when the caller gives no duration.
            /// </summary>
            public static void ShowInfoBar(string message)
            {
                Task.Run(async () => await InfoBar(message, displayDurationMS: 0));
            }

            public static void ShowInfoBar(string message, int displayDurationMS)
            {
                Task.Run(async () => await InfoBar(message, displayDurationMS));
            }

            /// <summary>
            /// Same shape as Toast, with the InfoBar interaction type.
            /// </summary>
            static async Task<Command> InfoBar(string message, int displayDurationMS)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.InfoBar,
                    DisplayDuration = displayDurationMS
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }
            #endregion

            #region ModalDescriptor
            /// <summary>
            /// Sends a Descriptor request whose Descriptor is null through AwaitFromDescriptor;
            /// hiding relies on the handler treating a null descriptor that way. Any failure is
            /// logged there rather than lost in the background task.
            /// </summary>
            public static void HideDescriptorView()
            {
                Task.Run(async () => await AwaitFromDescriptor(descriptor: null));
            }

            /// <summary>
            /// Runs AwaitFromDescriptor on a background task and drops its result.
            /// </summary>
            public static void ShowFromDescriptor(RxViewInteractionConfiguration descriptor)
            {
                Task.Run(async () => await AwaitFromDescriptor(descriptor));
            }

            /// <summary>
            /// Unlike FromDescriptor, this never throws: any exception from Handle, including the
            /// case where no handler sets an output, is logged and mapped to RecoveryOption.None,
            /// which a caller cannot tell apart from a handler that returned None.
            /// </summary>
            public static async Task<RecoveryOption> AwaitFromDescriptor(RxViewInteractionConfiguration descriptor)
            {
                // Default result if the handler fails.
                RecoveryOption recoveryOption = RecoveryOption.None;

                try
                {
                    // The request carries only the type and descriptor; CommandName stays null
                    // here, unlike FromDescriptor(title, descriptor).
                    recoveryOption = await Interactions.Commands.Handle(new Command
                    {
                        InteractionType = InteractionTypes.Descriptor,
                        Descriptor = descriptor
                    });
                }
                catch (Exception ex)
                {
                    // Logs with this method's full name as context before falling back.
                    SSLogger.Log(ex, "AlreTor.BLL.RxUI.RxInteraction.Command.AwaitFromDescriptor");
                    // Restated so the fallback holds even if the exception is raised after an
                    // assignment.
                    recoveryOption = RecoveryOption.None;
                }
                
                return recoveryOption;
            }

            /// <summary>
            /// Same request as AwaitFromDescriptor but without the try/catch, so exceptions from
            /// Handle reach the caller.
            /// </summary>
            public static async Task<RecoveryOption> FromDescriptor(RxViewInteractionConfiguration descriptor)
            {
                var recoveryOption = await Interactions.Commands.Handle(new Command
                {
                    InteractionType = InteractionTypes.Descriptor,
                    Descriptor = descriptor
                });

                return recoveryOption;
            }

            /// <summary>
            /// Adds a title carried in CommandName; exceptions propagate as in the overload above.
            /// </summary>
            public static async Task<RecoveryOption> FromDescriptor(string title, RxViewInteractionConfiguration descriptor)
            {
                var recoveryOption = await Interactions.Commands.Handle(new Command
                {
                    CommandName = title,
                    InteractionType = InteractionTypes.Descriptor,
                    Descriptor = descriptor
                });

                return recoveryOption;
            }
            #endregion

            #region MediaPicker

            /// <summary>
            /// Message is null; options are placed in argument order, as for confirmation dialogs.
            /// </summary>
            public static void ShowMediaPicker(Command recoveryOption1, Command recoveryOption2)
            {
                Task.Run(async () => await MediaPicker(message: null, recoveryOption1, recoveryOption2));
            }

            public static void ShowMediaPicker(string message, Command recoveryOption1, Command recoveryOption2)
            {
                Task.Run(async () => await MediaPicker(message, recoveryOption1, recoveryOption2));
            }

            /// <summary>
            /// Fire-and-forget media picker; the caller never learns which option was chosen.
            /// </summary>
            static async Task<Command> MediaPicker(string message, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.MediaPicker,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 }
                };

                await Interactions.LegacyUserMessages.Handle(command);

                return command;
            }

            /// <summary>
            /// Awaited media picker through Interactions.Commands, returning the handler's
            /// RecoveryOption.
            /// </summary>
            public static async Task<RecoveryOption> AwaitMediaPicker(string message, Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    Message = message,
                    InteractionType = InteractionTypes.MediaPicker,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 }
                };

                return await Interactions.Commands.Handle(command);
            }

            /// <summary>
            /// Awaited media picker without a message, which stays null.
            /// </summary>
            public static async Task<RecoveryOption> AwaitMediaPicker(Command recoveryOption1, Command recoveryOption2)
            {
                var command = new Command
                {
                    InteractionType = InteractionTypes.MediaPicker,
                    RecoveryCommands = new List<Command> { recoveryOption1, recoveryOption2 }
                };

                return await Interactions.Commands.Handle(command);
            }
            #endregion

            #region RecoveryOption
            /// <summary>
            /// Option with a label and action but no RecoveryOption, so its tag stays None; a
            /// dialog using it reports None unless the handler runs the action instead.
            /// </summary>
            public static Command GetRecoveryOptionCommand(string buttonText, SSAction action)
            {
                var command = new Command
                {
                    CommandName = buttonText,
                    CommandAction = action
                };

                return command;
            }

            /// <summary>
            /// Option with any label and tag, for pairings the named factories lack, e.g. ("Stop",
            /// RecoveryOption.Abort).
            /// </summary>
            public static Command GetRecoveryOptionCommand(string buttonText, RecoveryOption recoveryOption)
            {
                var command = new Command
                {
                    CommandName = buttonText,
                    CommandRecoveryOption = recoveryOption
                };

                return command;
            }
            #endregion

            /// <summary>
            /// Values for Command.InteractionType; the helpers here set AlertDialog,
            /// ConfirmationDialog, InlineView, InfoBar, Toast, Hud, SnackBar, Descriptor and
            /// MediaPicker, while BusyIndicator, SpinnerHud, SuccessHud and DismissHud are never
            /// set by them.
            /// </summary>
            public enum InteractionTypes
            {
                /// <summary>
                /// First member, so it is also the value on any Command that does not set
                /// InteractionType.
                /// </summary>
                AlertDialog,
                ConfirmationDialog,
                InlineView,
                BusyIndicator,
                InfoBar,
                Toast,
                SpinnerHud,
                SuccessHud,
                DismissHud,
                Hud,
                SnackBar,
                Descriptor,
                MediaPicker
            }
        }
        
        /// <summary>
        /// Abstract type that adds no members to RxViewInteractionConfiguration; derived instances
        /// can be passed wherever a descriptor is expected, such as ShowFromDescriptor or
        /// FromDescriptor.
        /// </summary>
        public abstract class InteractionDescriptor : RxViewInteractionConfiguration
        {
        }
    }
}
