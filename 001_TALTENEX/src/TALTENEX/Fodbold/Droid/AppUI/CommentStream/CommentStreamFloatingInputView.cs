/*
 * Provides a bottom-anchored comment input bar that is hosted in a full-screen DialogFragment.
 * Show builds a send button, a multiline rounded text field, an optional private checkbox and a
 * filler view at the very bottom. It then wraps the bar in the nested Dialog and fades it in.
 * Typed text and checkbox state are written straight into the interaction's Comment; the send
 * button calls the interaction's Save, and the interaction's Exit dismisses the bar. Dismissal
 * fades the bar out, closes the dialog, and releases the text field in Destroy once the fade
 * completes. On API 35 and up, the Dialog sizes the filler from window insets so the bar sits
 * above the keyboard or navigation bar.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AndroidX.Core.View;
using AlreTor.BLL.CurrentPlatform.Helpers;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AndroidX.Fragment.App;
using AndroidX.Core.App;
using Square.Picasso;
using AlreTor.BLL.CurrentPlatform.Delegates;
using Android.App;
using DynamicData;
using AlreTor.BLL.CurrentPlatform.Views;
using Geometry = AlreTor.BLL.Geometry;
using Utilities = AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream
{
    public class CommentStreamFloatingInputView : SSConstraintLayout
    {
        private readonly CommentStreamViewModel.AddCommentViewInteraction _viewInteraction;

        private FDKTextField _inputField;
        private SSIconButtonView _sendButton;
        private Checkbox _privateCheckbox;

        /// <summary>
        /// Sits below the input and checkbox, starting at height zero. Its height is the only thing
        /// lifting the bar on API 35 and up, where the inset listener sets it.
        /// </summary>
        private FrameLayout _extraBottomInsetView;

        /// <summary>
        /// Created in Show and cleared in Destroy, which is why the dismiss paths use a
        /// null-conditional call.
        /// </summary>
        private Dialog _dialog;

        public CommentStreamFloatingInputView(Context context, CommentStreamViewModel.AddCommentViewInteraction viewInteraction) : base(context)
        {
            _viewInteraction = viewInteraction;

            // Exit dismisses without confirmation, so that path never reads the text field.
            _viewInteraction.Exit = () => Dismiss();
        }

        public void Show()
        {
            this.SetBackgroundColor(new Android.Graphics.Color(224, 224, 224));

            // Starts transparent; the fade at the end of Show brings it to full opacity.
            Alpha = 0f;

            // The icon button's click goes to BeginSaveComment, which guards against repeated
            // sends.
            _sendButton = new SSIconButtonView(Context)
                .SetIconImage("Send_80")
                .SetIconSize(24.Px())
                .SetTintColor(StyleManager.AppColor.Gray.Color)
                .SetClickAction((x) => BeginSaveComment())
                .Build();
            Add(_sendButton);

            _extraBottomInsetView = new FrameLayout(Context);
            _extraBottomInsetView.SetBackgroundColor(new Android.Graphics.Color(224, 224, 224));
            Add(_extraBottomInsetView);

            // The filler is pinned to the bottom, full width and zero height until the inset
            // listener changes it.
            ANLayoutConstraints.Activate
            (
                _extraBottomInsetView.ConstrainBottom(),
                _extraBottomInsetView.ConstrainHeight(0),
                _extraBottomInsetView.ConstrainFillWidth()
            );

            // Every text change is written into Comment.Comment, so Save reads the comment from
            // the interaction, not from the field.
            var commentInputFieldConfiguration = new TextInputConfiguration("input", "", TextInputConfiguration.EditModes.Inline, text =>
            {
                _viewInteraction.Comment.Comment = text;
            })
            {
                IsMultiline = true
            };
            
            // Inner padding of 4 px left and right and 8 px top and bottom, in the MarginsF
            // argument order.
            commentInputFieldConfiguration.Inset = new Geometry.MarginsF(4.Px(), 8.Px(), 4.Px(), 8.Px());

            _inputField = FDKTextField.CreateRoundedBordered(Context, commentInputFieldConfiguration.Placeholder);
            _inputField.DisableHint();
            _inputField.ControlConfiguration = commentInputFieldConfiguration;

            ((EditText)_inputField.TextField).ImeOptions = ImeAction.None;
            ((EditText)_inputField.TextField).SetHorizontallyScrolling(false);
            ((EditText)_inputField.TextField).SetMaxLines(5);
            

            Add(_inputField);

            // The checkbox appears only when PrivateOptionName is set. It starts from
            // HOIsPrivateComment and writes its Checked state back on each click.
            if(_viewInteraction.PrivateOptionName != null)
            {
                _privateCheckbox = new Checkbox(Context, 24.Px(), _viewInteraction.Comment.HOIsPrivateComment, _viewInteraction.PrivateOptionName, 13f);
                Add(_privateCheckbox);

                _privateCheckbox.Click += (s, e) =>
                {
                    _viewInteraction.Comment.HOIsPrivateComment = _privateCheckbox.Checked;
                };

                // Vertical chain with a checkbox: filler at the bottom, checkbox 12 px above it
                // and centered, input field 12 px above the checkbox.
                ANLayoutConstraints.Activate
                (
                    _privateCheckbox.ConstrainWrapWidth(),
                    _privateCheckbox.ConstrainHeight(24.Px()),
                    _privateCheckbox.ConstrainBottomToTop(_extraBottomInsetView, 12.Px()),
                    _privateCheckbox.ConstrainCenterX(),
                    _inputField.Constrain(ConstraintAnchor.Bottom, _privateCheckbox, ConstraintAnchor.Top, 12.Px())
                );
            }
            else
            {
                // Without a checkbox, the input field sits 10 px above the filler.
                ANLayoutConstraints.Activate
                (
                    _inputField.ConstrainBottomToTop(_extraBottomInsetView, 10.Px())
                );
            }
            

            // The send button hugs the right edge at 50 by 34 px, with its bottom 5 px from the
            // field's bottom. The field starts 8 px from the top and left, ends at the button, and
            // wraps its height up to the five-line limit.
            ANLayoutConstraints.Activate
            (
                _sendButton.Constrain(ConstraintAnchor.Bottom, _inputField, ConstraintAnchor.Bottom, 5.Px()),
                _sendButton.ConstrainRight(),
                _sendButton.ConstrainSize(50.Px(), 34.Px()),

                _inputField.ConstrainTop(8.Px()),
                _inputField.ConstrainLeft(8.Px()),
                _inputField.Constrain(ConstraintAnchor.Right, _sendButton, ConstraintAnchor.Left),
                _inputField.ConstrainWrapHeight()
            );

            // The Dialog hosts this view and receives the filler so its inset listener can resize
            // it.
            _dialog = new Dialog(this, _extraBottomInsetView);
            _dialog.Show();

            this.FadeAlphaTo(1, 150);
        }

        public void Dismiss()
        {
            BeginDismiss();
        }

        public void DismissAndDelete()
        {
            BeginDismiss(askToDeleteMessage: true);
        }

        private void BeginDismiss(bool askToDeleteMessage = false)
        {
            // Asks for confirmation only when deletion was requested and the field holds text.
            // Choosing Cancel leaves the bar open with its text.
            if (askToDeleteMessage && _inputField.Text.HasCharacters())
            {
                Utilities.DialogUtils.ShowConfirmation(Context, "", "Er du sikker på du vil slette din besked", new SSAction(TXT.Ok, x =>
                {
                    // The dialog is dismissed immediately, while the bar fades out and calls
                    // Destroy when the fade completes.
                    this.FadeAlphaTo(0, 150, completion: Destroy);
                    _dialog?.Dismiss();
                }), new SSAction(TXT.Cancel, x => { }));
            }
            else
            {
                this.FadeAlphaTo(0, 150, completion: Destroy);
                _dialog?.Dismiss();
            }
        }

        /// <summary>
        /// Set once and never reset in this class, so each bar instance calls Save at most once;
        /// later taps on send do nothing.
        /// </summary>
        private bool savingComment = false;
        private void BeginSaveComment()
        {
            if(savingComment)
            {
                return;
            }

            savingComment = true;
            _viewInteraction.Save();
        }

        /// <summary>
        /// Drops the field and the dialog reference after the fade-out.
        /// </summary>
        private void Destroy()
        {
            _inputField?.RemoveFromSuperview();
            _inputField?.Dispose();
            _inputField = null;
            _dialog = null;
        }

        /// <summary>
        /// A full-screen dialog whose only content is a RelativeLayout holding the input bar at its
        /// bottom edge.
        /// </summary>
        private class Dialog : AndroidX.Fragment.App.DialogFragment
        {
            private RelativeLayout _dialogView;
            private CommentStreamFloatingInputView _inputView;
            private FrameLayout _extraBottomInsetView;

            public Dialog(CommentStreamFloatingInputView inputView, FrameLayout extraBottomInsetView) : base()
            {
                _inputView = inputView;
                _extraBottomInsetView = extraBottomInsetView;
            }

            /// <summary>
            /// Without an input view, OnCreateView dismisses this dialog and returns no view.
            /// </summary>
            public Dialog() : base()
            {
            }

            public override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);

                // Uses no title and the full-screen overlay theme, so the RelativeLayout covers
                // the screen and can catch taps around the bar.
                SetStyle(StyleNoTitle, Resource.Style.ThemeOverlay_App_FullScreenDialog);
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                if (_inputView == null)
                {
                    DismissAllowingStateLoss();
                    return null;
                }

                _dialogView = new RelativeLayout(Context);

                _dialogView.Add(_inputView);
                // Clicks on the surrounding layout go to DismissAndDelete, which asks before
                // discarding typed text.
                _dialogView.Click += (s, e) => _inputView.DismissAndDelete();

                // Full width, wrap height, aligned to the parent bottom.
                _inputView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new LayoutRuleInfo(Android.Widget.LayoutRules.AlignParentBottom));

                Dialog.Window.With(w =>
                {
                    if(SystemUtils.OS.ApiLevel >= 35)
                    {
                        // Clearing these flags lets the dialog window take focus and show the soft
                        // keyboard.
                        w.ClearFlags(WindowManagerFlags.AltFocusableIm | WindowManagerFlags.NotFocusable);
                        // Draws behind the system bars, so the bar's offset comes only from the
                        // filler's height.
                        WindowCompat.SetDecorFitsSystemWindows(w, false);

                        ViewCompat.SetOnApplyWindowInsetsListener(w.DecorView, new OnApplyWindowInsetsListener()
                        {
                            OnChanged = insets =>
                            {
                                var imeHeight = 0;

                                if (SystemUtils.OS.ApiLevel >= 30)
                                {
                                    // Bottom inset of the keyboard, which is 0 while the keyboard
                                    // is hidden.
                                    imeHeight = insets.GetInsets(WindowInsets.Type.Ime()).Bottom;
                                }
                                else
                                {
                                    imeHeight = insets.SystemWindowInsetBottom;
                                }

                                // Keyboard hidden: the filler takes the navigation bar height.
                                // Keyboard shown: it takes the keyboard height, so an inset of 800
                                // gives an 800-unit filler and the bar sits right on top of the
                                // keyboard.
                                if(imeHeight == 0)
                                {
                                    ANLayoutConstraints.Activate
                                    (
                                        _extraBottomInsetView.ConstrainHeight(DisplayHelper.SharedInstance.SystemNavigationBarHeight)
                                    );
                                }
                                else
                                {
                                    ANLayoutConstraints.Activate
                                    (
                                        _extraBottomInsetView.ConstrainHeight(imeHeight)
                                    );
                                }
                                
                            }
                        });

                        _inputView._inputField.RequestFocus();
                        // Focusing the field first and forcing the soft input visible opens the
                        // keyboard as the dialog appears.
                        Dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                    }
                    else
                    {
                        w.ClearFlags(WindowManagerFlags.AltFocusableIm | WindowManagerFlags.NotFocusable);
                        _inputView._inputField.RequestFocus();
                        // Below API 35 the window resizes for the keyboard instead, and the filler
                        // keeps zero height.
                        w.SetSoftInputMode(SoftInput.AdjustResize);
                    }
                });

                return _dialogView;
            }

            public void Show()
            {
                // Requires the current activity to be a FragmentActivity; otherwise the cast
                // throws.
                Show(((FragmentActivity)SSApplication.CurrentActivity).SupportFragmentManager, "CommentStreamFloatingInputView_Dialog");
            }
        }
    }
}
