using Android.Content;
using Android.Graphics;
using Android.Views;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.DataSet;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// Builder-style button with an icon and an optional label. Setters store settings and return
    /// this, and Build then creates the stack, icon and label from them, so most setters take
    /// effect only when called before Build. SetSpacing, SetLabelFont and SetTitle also update
    /// views that are already built. The icon comes from a URL or a bundle image name, and the tint
    /// colour drives both the label colour and the bundle icon tint.
    /// </summary>
    public class SSIconButtonView : SSConstraintLayout
    {
        public ImageView IconImageView { get; private set; }
        public TextView Label { get; private set; }
        /// <summary>
        /// Write-only, and needs Build to have created Label first.
        /// </summary>
        public string LabelText 
        { 
            set {
                Label.Text = value;
                Label.VisibleOrGone();
            } 
        }

        public IndexPath ListIndexPath { get; set; }
        public IndexPath GroupIndexPath { get; set; }

        private LinearLayout _stackView;
        private Orientation _layoutAxis = Orientation.Vertical;
        private int _spacing = 5.Px();
        private int _iconSize;
        private int _textSize = 11;
        private string _iconImage;
        private int _iconImageRes;
        private Typeface _labelFont;
        private Color? _tintColor;
        private string _title;
        Action<SSIconButtonView> _clickAction;
        Action<SSIconButtonView> _touchDownAction;

        /// <summary>
        /// Default icon size 20, used as is for the icon's layout width and height, while _spacing
        /// goes through Px().
        /// </summary>
        public SSIconButtonView(Context context) : base(context) {
            _iconSize = 20;
        }

        public SSIconButtonView(Context context, int iconSize) : base(context) {
            _iconSize = iconSize;
        }

        public SSIconButtonView SetLayoutAxis(Orientation layoutAxis) {
            _layoutAxis = layoutAxis;
            return this;
        }

        public SSIconButtonView SetSpacing(int spacing) {
            _spacing = spacing;
            _stackView?.SetSpacing(_spacing);
            return this;
        }

        public SSIconButtonView SetIconSize(int size) {
            _iconSize = size;
            return this;
        }

        public SSIconButtonView SetTextSize(int size) {
            _textSize = size;
            return this;
        }

        public SSIconButtonView SetIconImage(string bundleNameOrUrl) {
            _iconImage = bundleNameOrUrl;
            return this;
        }

        public SSIconButtonView SetIconImageRes(int resId) {
            _iconImageRes = resId;
            return this;
        }

        public SSIconButtonView SetLabelFont(Typeface font) {
            _labelFont = font;
            if (Label != null)
                Label.SetTypeface(font);
            return this;
        }

        public SSIconButtonView SetTitle(string title) {
            _title = title;
            if (Label != null) {
                Label.Text = _title;
                Label.Visible();
            }
            return this;
        }

        public SSIconButtonView SetTintColor(Color? tintColor) {
            _tintColor = tintColor;
            return this;
        }

        /// <summary>
        /// Removing the handler before adding it keeps exactly one OnClick subscription, however
        /// often this is called. Only the latest action runs.
        /// </summary>
        public SSIconButtonView SetClickAction(Action<SSIconButtonView> action) {
            _clickAction = action;
            Click -= OnClick;
            Click += OnClick;
            return this;
        }

        public SSIconButtonView SetTouchDownAction(Action<SSIconButtonView> action) {
            _touchDownAction = action;
            return this;
        }

        public SSIconButtonView Build() {
            _stackView = new LinearLayout(Context);
            _stackView.Orientation = (Android.Widget.Orientation)_layoutAxis;
            _stackView.SetSpacing(_spacing);
            _stackView.SetGravity(GravityFlags.Center);
            AddViewWithId(_stackView);

            IconImageView = new ImageView(Context);
            IconImageView.SetScaleType(ImageView.ScaleType.CenterInside);
            IconImageView.SetLinearLayoutParameters(_iconSize, _iconSize);
            _stackView.AddView(IconImageView);

            // Without a tint, the label uses dark grey (25,25,25).
            Label = TextViewFactory.Create(Context, _tintColor == null ? new Color(25, 25, 25) : _tintColor.Value, _textSize, GravityFlags.Center);
            Label.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);
            // Hidden by default, and added to the stack only when the title has visible characters
            // at build time.
            Label.Gone();

            if(_labelFont != null)
                Label.SetTypeface(_labelFont);

            if (_title.HasVisibleCharacters()) { 
                _stackView.AddView(Label);
                Label.Text = _title; 
                Label.Visible();
            }

            DefaultConstraintSet.With(cs => { 
                cs.ConstrainCenterX(_stackView);
                cs.ConstrainCenterY(_stackView);
                // Wrap content, so the stack keeps its natural size and is centred in the button.
                cs.ConstrainWidth(_stackView, LP.WrapContent);
                cs.ConstrainHeight(_stackView, LP.WrapContent);
                cs.ApplyTo(this);
            });

            // An http value is loaded through AppResources.SetImage without tinting. Anything else
            // is treated as a bundle image name and tinted by UpdateBundleImage.
            if(_iconImage.HasVisibleCharacters()) { 
                if (_iconImage.IsHttp(true))
                    SSLib.AppResources.SetImage(IconImageView, _iconImage);
                else
                    UpdateBundleImage();
            }

            // The icon view is made visible and fully opaque even when no image source was set.
            IconImageView.Visible();
            IconImageView.Alpha = 1;
            return this;
        }

        private void OnClick(object sender, EventArgs e) {
            _clickAction?.Invoke(this);
        }

        /// <summary>
        /// Reapplies the stored title and tint, for use after setters called once Build has run.
        /// </summary>
        public void UpdateLabel() {
            Label.Text = _title;
            Label.SetTextColor(_tintColor.HasValue ? _tintColor.Value : new Color(25, 25, 25));
        }

        /// <summary>
        /// Falls back to a black tint when none is set, unlike the label's dark grey default.
        /// </summary>
        public void UpdateBundleImage() {
            SSLib.AppResources.SetImageFromResource(IconImageView, _iconImage);
            if(_tintColor.HasValue)
                IconImageView.Tint(_tintColor.Value);
            else
                IconImageView.Tint(Color.Black);
        }

        /// <summary>
        /// Acts only when Global.IsDevDebug is set, and needs Build to have run, because it touches
        /// IconImageView and Label.
        /// </summary>
        public void ShowDebuggingColors() {
            if (Global.IsDevDebug) { 
                this.SetBackgroundColor(Color.Green);
                IconImageView.SetBackgroundColor(Color.Yellow);
                Label.SetBackgroundColor(Color.Orange);
            }
        }
    }
}
