/*
 * Builds and shows an Android AlertDialog around a caller-supplied content view. Show first calls
 * InitDialogView, which creates a white rounded RelativeLayout and hands it to an
 * AlertDialog.Builder. That layout holds an optional custom title bar, a thin delimiter, a close
 * button at the top right, the content view and a bottom spacer. Show then displays the dialog and
 * sizes its window to the chosen width. Close raises WillClose and dismisses, and the dismiss
 * listener raises DidClose. IDs from NextControlId let the RelativeLayout rules refer to sibling
 * views.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using static AlreTor.BLL.SSLib;
using System;

#nullable enable

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// The content must derive from SSConstraintLayout, and it is moved into this dialog's own view
    /// tree each time Show runs.
    /// </summary>
    public
    class SSDialog<TContent> where TContent : SSConstraintLayout
    {
        #region Views
        private RelativeLayout? _dialogView;
        private RelativeLayout? _titleLayout;
        private string? _titleText;
        private TextView? _titleLabel;
        private RelativeLayout? _closeButton;
        #endregion
        #region Variables
        private readonly Point _dialogViewBasePosition;
        #endregion

        #region Properties
        public TContent ContentView { get; private set; }

        /// <summary>
        /// WillClose is raised only from Close, so it runs for the close button and for close
        /// requests from the content. DidClose comes from the dismiss listener.
        /// </summary>
        public Action? WillClose { get; set; }
        public Action? DidClose { get; set; }
        public Boolean IsModal { get; set; }

        private Int32 _actualWidth;

        /// <summary>
        /// Read only in InitDialogView, so it must be set before Show. The builder is cancelable
        /// only when this is true and IsModal is false.
        /// </summary>
        public bool CloseOnTouchOutside { get; set; } = true;

        /// <summary>
        /// Before Show, the setter only stores the text. Once the custom title label exists, it
        /// writes the text to the label as given, while the first build shows it upper-cased.
        /// </summary>
        public string? Title
        {
            get
            {
                return _titleText;
            }
            set
            {
                _titleText = value;

                if (_titleLabel != null)
                {
                    _titleLabel.Text = _titleText;
                }
            }
        }

        /// <summary>
        /// When true, a title with visible characters goes to the builder's own title and no custom
        /// title bar is built.
        /// </summary>
        public Boolean ShowNativeTitle { get; set; }

        public float ShadowOpacity { get; set; } = 0.65f;
        public float ShadowRadius { get; set; } = 2;

        private readonly float _openDuration = 0.2f;
        private readonly float _closeDuration = 0.2f;

        private Action? _onCloseButtonTapped;
        public Action? OnCloseButtonTapped
        {
            get { return _onCloseButtonTapped; }
            set { _onCloseButtonTapped = value; }
        }

        private AlertDialog? _dialog;
        private AlertDialog.Builder? _builder;

        private readonly Single _dialogClosedScale = 0.85f;
        private readonly SSDialogWidth _dialogWidth = SSDialogWidth.Normal;
        private int _controlId = 35000;
        /// <summary>
        /// Increments before returning, so the first ID handed out is 35001, and the constructor
        /// gives that one to the content view.
        /// </summary>
        public Int32 NextControlId()
        {
            _controlId++;
            return _controlId;
        }
#nullable disable
        /// <summary>
        /// Assigned only in InitDialogView, so SetBottomSpacerHeight needs Show to have run first.
        /// </summary>
        private FrameLayout _bottomSpacer;
#nullable restore
        #endregion

        #region Constructors
        public SSDialog(string? title, TContent contentView, SSDialogWidth dialogWidth)
        {
            ContentView = contentView;
            ContentView.Id = NextControlId();
            _titleText = title;
            _dialogWidth = dialogWidth;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each call rebuilds the view tree and builder, then shows the dialog. The window settings
        /// come after builder.Show because the window exists only then, and its width uses the
        /// _actualWidth that InitDialogView just computed. The transparent background lets the
        /// rounded corners of _dialogView show through. Clearing NotFocusable and AltFocusableIm,
        /// together with StateVisible, lets the soft keyboard come up for inputs in the content.
        /// </summary>
        public void Show()
        {
            InitDialogView();

            _dialog = _builder!.Show();
            _dialog.Window.With(w =>
            {
                w.SetGravity(GravityFlags.Center);
                w.SetLayout(_actualWidth, LP.WrapContent);
                w.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                w.ClearFlags(WindowManagerFlags.NotFocusable | WindowManagerFlags.AltFocusableIm);
                w.SetSoftInputMode(SoftInput.StateVisible);
            });
        }

        public void Close()
        {
            // Before Show has created the dialog, Close does nothing and raises no event.
            if (_dialog != null)
            {
                WillClose?.Invoke();
                _dialog.Dismiss();
            }
        }

        protected virtual void InitDialogView()
        {
            // Dialog View
            _dialogView = new RelativeLayout(ContentView.Context);
            _dialogView.SetRoundedBackground(Color.White, SSDialogSettings.OuterCornerRadius);

            _builder = new AlertDialog.Builder(ContentView.Context, 16974376);
            _builder.SetView(_dialogView);
            _builder.SetCancelable(CloseOnTouchOutside && !IsModal);
            _builder.SetOnDismissListener(new Dialogs.DialogDismissListener(() =>
            {
                DidClose?.Invoke();
            }));

            // A width value outside these five cases leaves _actualWidth at its previous value,
            // which is 0 on the first call.
            switch (_dialogWidth)
            {
                case SSDialogWidth.Full:
                    _actualWidth = Screen.Width;
                    break;
                case SSDialogWidth.Wide:
                    _actualWidth = Screen.Width.Percent(92);
                    break;
                case SSDialogWidth.Medium:
                    _actualWidth = Screen.Width.Percent(84);
                    break;
                case SSDialogWidth.Normal:
                    _actualWidth = Screen.Width.Percent(75);
                    break;
                case SSDialogWidth.Narrow:
                    _actualWidth = Screen.Width.Percent(55);
                    break;
            }

            // A null or blank title builds no title bar at all.
            if (_titleText.HasVisibleCharacters())
            {
                if (ShowNativeTitle)
                {
                    _builder.SetTitle(Title);
                }
                else
                {
                    _titleLayout = new RelativeLayout(ContentView.Context);
                    _titleLayout.Id = NextControlId();
                    _dialogView.AddView(_titleLayout);
                    _titleLayout.SetRelativeLayoutParameters(LP.MatchParent, 40.Pixels());
                    _titleLayout.SetBackgroundColor(Color.White);

                    _titleLabel = new TextView(ContentView.Context);
                    _titleLabel.Id = NextControlId();
                    _titleLabel.SetGravityLeftCenterVertical();
                    _titleLabel.SetTextColor(SSDialogSettings.TitleTextColor);
                    _titleLabel.SetTypeface(AppResources.GetAppFont(SystemFontWeight.Bold), 13);
                    _titleLabel.Text = _titleText?.ToUpper();
                    _titleLabel.SetMultiline(true);

                    _titleLayout.Add(_titleLabel);
                    _titleLabel.FillLayout(new BLL.Geometry.Margins(15.Px(), 0, (int)SSDialogSettings.TitleMinHeight, 0));
                }
            }

            var dialogDelimiter = SSDialog.GetDelimiter(ContentView.Context);
            dialogDelimiter.Id = NextControlId();
            _dialogView.Add(dialogDelimiter);
            // The delimiter is laid out below _titleLayout, which is still null at this point when
            // no custom title bar was built.
            dialogDelimiter.SetRelativeLayoutParameters(LP.MatchParent, 1.Px(), new LayoutRuleInfo(LayoutRules.Below, _titleLayout));

            _closeButton = new RelativeLayout(ContentView.Context);
            _closeButton.Id = NextControlId();
            _closeButton.Alpha = .9f;
            _dialogView.Add(_closeButton);
            _closeButton.SetRelativeLayoutParameters((int)SSDialogSettings.TitleMinHeight, new LayoutRuleInfo(LayoutRules.AlignParentRight));

            // Non-modal dialogs close first, raising WillClose, and then call OnCloseButtonTapped.
            // Modal dialogs hide the button and attach no handler.
            if (!IsModal)
            {
                _closeButton.Click += (sender, e) =>
                {
                    Close();
                    OnCloseButtonTapped?.Invoke();
                };
            }
            else {
                _closeButton.Gone();
            }

            var closeImage = new ImageView(ContentView.Context);
            AppResources.SetImageFromResource(closeImage, "ic_close_36pt", SSDialogSettings.TitleTextColor);
            _closeButton.Add(closeImage);
            closeImage.SetRelativeLayoutParameters(22.Px(), new LayoutRuleInfo(LayoutRules.CenterInParent));

            (ContentView.Parent as ViewGroup)?.RemoveView(ContentView);
            _dialogView.AddView(ContentView);
            ContentView.SetRelativeLayoutParameters(_actualWidth, LP.WrapContent, new LayoutRuleInfo(LayoutRules.Below, dialogDelimiter));
            ContentView.SetMinimumHeight(100.Pixels());

            _bottomSpacer = new FrameLayout(ContentView.Context);
            _dialogView.AddView(_bottomSpacer);
            // The spacer sits below the content with height ContentPadding. SetBottomSpacerHeight
            // can change it later.
            _bottomSpacer.SetRelativeLayoutParameters(LP.MatchParent, SSDialogSettings.ContentPadding, new LayoutRuleInfo(LayoutRules.Below, ContentView));

            // Content that asks to close gets the same path as the close button: Close, then
            // OnCloseButtonTapped.
            if (ContentView is ISSDialogContent dialogContent)
            {
                dialogContent.CloseDialogRequest = () =>
                {
                    Close();
                    OnCloseButtonTapped?.Invoke();
                };
            }

            if (ContentView is SSDialogContentViewBase dialogContentBase)
            {
                // Runs at the end of the build, before builder.Show in Show puts the dialog on
                // screen.
                dialogContentBase.OnDialogWillShow();
            }
        }

        public void SetBottomSpacerHeight(int height)
        {
            _bottomSpacer.SetLayoutHeight(height);
        }
        #endregion
    }
}
