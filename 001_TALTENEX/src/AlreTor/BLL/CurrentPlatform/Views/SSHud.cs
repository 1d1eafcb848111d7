using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using AlreTor.BLL.Drawing;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Color = Android.Graphics.Color;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// Shows one app-wide HUD inside a dialog that can't be cancelled: either a rotating spinner or
    /// a status icon, with an optional message below it. The static Current field allows only one
    /// at a time, so while one exists the Show factories return null. ShowMessage posts Dismiss on
    /// the main looper after the given delay, and Dismiss clears Current. Spinner colour and alpha
    /// are static and filled from the instance defaults on the first InitView, and the icon
    /// drawables are loaded lazily into static caches.
    /// </summary>
    public class SSHud : RelativeLayout
    {
        /// <summary>
        /// Set by the Show factories and cleared only by Dismiss. While it is non-null, every
        /// ShowSpinner and ShowMessage call returns null instead of stacking a second HUD.
        /// </summary>
        public static SSHud Current { get; set; }

        /// <summary>
        /// Forwards to the label, which exists only after Show has run InitView. Before that, the
        /// getter returns null and the setter does nothing; MessageText behaves the same way.
        /// </summary>
        public Typeface MessageFont {
            get {
                return _messageLabel?.Typeface;
            }
            set {
                _messageLabel?.SetTypeface(value);
            }
        }

        /// <summary>
        /// When left null, InitView copies the instance default (white, alpha 0.8) into these
        /// static fields, so that colour then applies to all later HUDs.
        /// </summary>
        public static ColorInfo SpinnerColor { get; set; }
        public static float? SpinnerAlpha { get; set; }

        private ColorInfo _spinnerColor = ColorInfo.White;
        private float _spinnerAlpha = 0.8f;
        /// <summary>
        /// The HUD box is at least twice this size, and the spinner sits half this size below the
        /// top.
        /// </summary>
        private int _spinnerSize = 40.Px();

        public long MessageShowDuration { get; set; } = 1200;
        public static long SpinnerRotationDuration { get; set; } = 1000;

        private Action _willDismiss;
        public Action WillDismiss {
            get { return _willDismiss; }
            set { _willDismiss = value; }
        }

        private Action _didDismiss;
        public Action DidDismiss {
            get { return _didDismiss; }
            set { _didDismiss = value; }
        }

        public bool IsDismissing { get; set; }

        public bool DismissAnimated { get; set; }

        public bool IsSpinner { get; set; }

        public string MessageText {
            get {
                return _messageLabel?.Text;
            }
            set {
                if (_messageLabel != null)
                    _messageLabel.Text = value;
            }
        }

        public MessageType MessageType { get; set; }

        private SSConstraintLayout _hudView;
        private ImageView _spinnerImageView;
        private AlertDialog.Builder _dialogBuilder;
        private AlertDialog _dialog;
        private string _message;
        private TextView _messageLabel;

        /// <summary>
        /// Private, so instances come only from the static Show factories. The message may be null
        /// for a bare spinner.
        /// </summary>
        private SSHud(Context context, string message) : base(context) {
            _message = message;
        }

        /// <summary>
        /// Cached statics, loaded on first use and shared by every HUD.
        /// </summary>
        private static Drawable SpinnerImage;
        private static Drawable SuccessImage;
        private static Drawable ErrorImage;
        private static Drawable WarningImage;

        public static ImageView CreateSpinnerImage(Context context, ColorInfo spinnerColor, float spinnerAlpha) {
            return CreateSpinnerImage(context, spinnerColor.NativeColor(), spinnerAlpha);
        }

        public static ImageView CreateSpinnerImage(Context context, Color spinnerColor, float spinnerAlpha = 1f) {
            var spinnerImageView = new ImageView(context);
            spinnerImageView.SetImageDrawable(GetSpinnerImage());
            spinnerImageView.Tint(spinnerColor);

            spinnerImageView.Alpha = spinnerAlpha;
            return spinnerImageView;
        }

        private static Drawable GetSpinnerImage() {
            if (SpinnerImage == null)
                SpinnerImage = SSLib.AppResources.GetImageDrawable(SSLib.AppResources.GetSSHudSpinnerImageResource());
            return SpinnerImage;
        }

        /// <summary>
        /// Returns null without showing anything when a HUD is already current, so callers must
        /// check the result before using it.
        /// </summary>
        public static SSHud ShowSpinner(Context context) {
            if (Current != null) { return null; }

            Current = new SSHud(context, null);
            Current.IsSpinner = true;
            Current.Show();
            return Current;
        }

        public static SSHud ShowSpinner(Context context, string message) {
            if(Current != null) { return null; }
            
            Current = new SSHud(context, message);
            Current.IsSpinner = true;
            Current.Show();
            return Current;
        }

        /// <summary>
        /// Loads and caches the drawable for the given type on first request. Any other type yields
        /// null, and InitView then keeps the spinner drawable, which doesn't rotate because
        /// IsSpinner is false.
        /// </summary>
        private static Drawable GetMessageImage(MessageType type) {
            Drawable image = null;
            switch (type) {
                case MessageType.Success:
                    if (SuccessImage == null)
                        SuccessImage = SSLib.AppResources.GetImageDrawable(SSLib.AppResources.GetDialogSuccessImageResource());
                    image = SuccessImage;
                    break;
                case MessageType.Error:
                    if (ErrorImage == null)
                        ErrorImage = SSLib.AppResources.GetImageDrawable(SSLib.AppResources.GetDialogErrorImageResource());
                    image = ErrorImage;
                    break;
                case MessageType.Warning:
                    if (WarningImage == null)
                        WarningImage = SSLib.AppResources.GetImageDrawable(SSLib.AppResources.GetDialogWarningImageResource());
                    image = WarningImage;
                    break;
                default:
                    break;
            }
            return image;
        }

        /// <summary>
        /// The delayed Dismiss is posted to the main looper with duration in milliseconds, so the
        /// message closes itself. It is bound to this instance, not to whatever HUD is current when
        /// it runs.
        /// </summary>
        public static SSHud ShowMessage(Context context, MessageType type, string message, long duration) {
            if (Current != null) { return null; }

            Current = new SSHud(context, message);
            Current.MessageType = type;
            Current.Show();

            var ui = new Android.OS.Handler(Looper.MainLooper);
            ui.PostDelayed(Current.Dismiss, duration);
            return Current;
        }

        /// <summary>
        /// Builds the dialog with this layout as its content. Being not cancellable, it is closed
        /// only by Dismiss. The dismiss listener raises DidDismiss.
        /// </summary>
        public void Show() {
            _dialogBuilder = new AlertDialog.Builder(Context);

            InitView();
            _dialogBuilder.SetView(this);
            _dialogBuilder.SetCancelable(false);
            _dialogBuilder.SetOnDismissListener(new Dialogs.DialogDismissListener(() => { DidDismiss?.Invoke(); }));

            _dialog = _dialogBuilder.Show();
            // The window settings are applied to the dialog Show returns: centred, wrapped to
            // content, transparent and without dimming, so only the rounded HUD box appears over
            // the screen.
            _dialog.Window.With(w => {
                w.SetGravity(GravityFlags.Center);
                w.SetLayout(LP.WrapContent, LP.WrapContent);
                w.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                w.SetDimAmount(0);
            });
        }

        private void InitView() {
            SetBackgroundColor(Color.Transparent);

            if (SpinnerColor == null)
                SpinnerColor = _spinnerColor;

            if (!SpinnerAlpha.HasValue)
                SpinnerAlpha = _spinnerAlpha;

            // With _spinnerSize at 40.Px(), hudSize is 80.Px(). The spinner is 40 tall and starts
            // 20 from the top, so it sits centred in the 80-square top area.
            int hudSize = _spinnerSize * 2;

            _hudView = new SSConstraintLayout(Context);
            // Black with alpha 216 of 255, so the box is mostly opaque, with 15.Px() corners.
            _hudView.SetRoundedBackground(new Color(0, 0, 0, 216), 15.Px());
            _hudView.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent, new LayoutRuleInfo(LayoutRules.CenterInParent));
            _hudView.SetMinimumWidth(hudSize);
            _hudView.SetMinimumHeight(hudSize);
            AddView(_hudView);

            var topView = new FrameLayout(Context);
            _hudView.AddViewWithId(topView);

            _spinnerImageView = CreateSpinnerImage(Context, SpinnerColor, SpinnerAlpha.Value);
            // A message HUD swaps in its status icon but keeps the spinner's tint and alpha.
            if (!IsSpinner && GetMessageImage(MessageType) is Drawable messageImage)
                _spinnerImageView.SetImageDrawable(messageImage);
            _hudView.AddViewWithId(_spinnerImageView);
            if(IsSpinner)
                _spinnerImageView.RotateInfinite(SpinnerRotationDuration);

            _messageLabel = new TextView(Context);
            _messageLabel.SetTypeface(SSLib.AppResources.GetAppFont(SystemFontWeight.SemiBold));
            _messageLabel.SetTextSize(ComplexUnitType.Sp, 12);
            _messageLabel.SetTextColor(Color.White);
            _messageLabel.Gravity = GravityFlags.Center;
            _messageLabel.SetMultiline(true);
            _messageLabel.SetMaxWidth(Screen.Width.Percent(65));
            // Padding is applied only when the message has visible characters, so a HUD with no
            // message collapses the label and shows just the icon.
            _messageLabel.SetPaddingHorizontal(_message.HasVisibleCharacters() ? 15.Px() : 0);
            _messageLabel.SetPaddingVertical(_message.HasVisibleCharacters() ? 10.Px() : 0);
            _messageLabel.Text = _message;
            _hudView.AddViewWithId(_messageLabel);

            // topView reserves an hudSize square so the box never shrinks below it, and the label
            // is at least that wide, anchored under the spinner.
            var constraints = new[] {
                topView.ConstrainSize(hudSize),

                _spinnerImageView.ConstrainSize(_spinnerSize),
                _spinnerImageView.ConstrainCenterX(),

                _spinnerImageView.ConstrainTop(_spinnerSize / 2),

                _messageLabel.ConstrainLeft(),
                _messageLabel.Constrain(ConstraintAnchor.Top, _spinnerImageView, ConstraintAnchor.Bottom),
                _messageLabel.ConstrainWrapHeight(),
                _messageLabel.ConstrainWidthGreaterThanOrEqualTo(hudSize),
           };
            ANLayoutConstraints.Activate(constraints);
        }

        /// <summary>
        /// Exceptions from the dialog are swallowed so that Current is still cleared and a later
        /// HUD can be shown.
        /// </summary>
        public void Dismiss() {
            try { 
                _dialog?.Dismiss();
            }
            catch {}
            Current = null;
        }

        /// <summary>
        /// Does nothing before Show has created the label. It repeats InitView's padding rule, and
        /// when animated is set, a 250 transition on the box animates the resize.
        /// </summary>
        public void UpdateSpinnerText(string text, bool animated) {
            if (_messageLabel != null) {
                _message = text;
                _messageLabel.Text = _message;
                _messageLabel.SetPaddingHorizontal(_message.HasVisibleCharacters() ? 15.Px() : 0);
                _messageLabel.SetPaddingVertical(_message.HasVisibleCharacters() ? 10.Px() : 0);

                if (animated)
                    _hudView.BeginDelayedDeceleratedTransition(250);
            }
        }
    }
}
