/*
 * Builds a rounded white button whose label shows a gray name caption above a black value, with a
 * tinted icon at its right edge. The configuration constructor stores the ButtonInfo, right margin
 * and enabled flag, and registers callbacks on the configuration and info so later changes
 * rerender the label. Build must then be called once to create the label and icon and apply
 * constraints, because every Update writes into _label and _icon, which exist only after Build.
 * Clicks run the ButtonInfo action.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Java.Lang;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AView = Android.Views.View;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{

    public class DropdownButton : SSConstraintLayout
    {
        private FDKLabel _label;
        private Android.Widget.ImageView _icon;

        private string _iconImg = "MO_Chevron_Down_36";
        private int _imgSize = 24.Px();
        private int _imgRightSideMargin = 20.Px();
        private ColorInfo _iconTintColor = StyleManager.AppColor.FootballBlack.ColorInfo;
        /// <summary>
        /// Null when the context-only constructor is used; Build then calls Update(null) and wires
        /// no click handler.
        /// </summary>
        private readonly ButtonInfo _buttonInfo;


        public string Name { get; set; }
        public string Value { get; set; }

        public FDKLabel Label
        {
            get { return _label; }
        }

        public string IconImg
        {
            get { return _iconImg; }
            set { _iconImg = value; }
        }
        public int ImgSize
        {
            get { return _imgSize; }
            set { _imgSize = value; }
        }
        public int ImgRightSideMargin
        {
            get { return _imgRightSideMargin; }
            set { _imgRightSideMargin = value; }
        }
        public ColorInfo IconTintColor
        {
            get { return _iconTintColor; }
            set { _iconTintColor = value; }
        }

        public static int PreferredHeight
        {
            get { return 50.Px(); }
        }

        /// <summary>
        /// Leaves _buttonInfo null. IconImg, ImgSize, ImgRightSideMargin and IconTintColor must be
        /// set before Build to take effect.
        /// </summary>
        public DropdownButton(Android.Content.Context context) : base(context)
        {
        }

        public DropdownButton(Android.Content.Context context, ButtonConfiguration configuration) : base(context)
        {
            // A selected color swaps the icon for the profile dummy image tinted with that color.
            // It also lets the configuration push (value, color) pairs through Update(string,
            // ColorInfo).
            if (configuration.DropdownSelectedColor != null)
            {
                IconImg = "ProfileImageDummy";
                IconTintColor = configuration.DropdownSelectedColor;
                configuration.UpdateDropdownSelectedColor = data =>
                {
                    Update(data.Item1, data.Item2);
                };
            }
            _buttonInfo = configuration.Info;
            _imgRightSideMargin = configuration.RightMargin;
            // The configuration's enabled flag is written onto the shared ButtonInfo, which
            // Update(value, info) reads to enable or disable the button.
            _buttonInfo.Enabled = configuration.Enabled;
            // This callback and the one above call Update, which touches _label, so they rely on
            // Build having run first.
            _buttonInfo.OnUpdated = info => Update(info.Text, _buttonInfo);
        }

        public void Build()
        {
            Name = _buttonInfo?.Name;
            // Sets the default unpressed border before any child view exists.
            ShowPressed(false);

            _label = LabelFactory.Create(base.Context);
            // Two lines fit the name caption plus the value.
            _label.SetMaxLines(2);
            AddViewWithId(_label);

            _icon = new Android.Widget.ImageView(base.Context);
            _icon.SetResourceImageWithTint(IconImg, IconTintColor.ToColor());
            AddViewWithId(_icon);

            DefaultConstraintSet.With(cs =>
            {
                // The label fills the button inside 20px and 40px margins. The icon is sized,
                // centered vertically and pinned _imgRightSideMargin from the right.
                cs.ConstrainFilled(_label, new AlreTor.BLL.Geometry.Margins(20.Px(), 0, 40.Px(), 0));
                cs.ConstrainSize(_icon, ImgSize);
                cs.ConstrainCenterY(_icon);
                cs.ConstrainToParent(_icon, AlreTor.BLL.CurrentPlatform.ConstraintAnchor.Right, _imgRightSideMargin);
                cs.ApplyTo(this);
            });

            if (_buttonInfo != null)
            {
                Click += (s, e) =>
                {
                    _buttonInfo.Action?.Invoke();
                };
                Update(_buttonInfo.Text, _buttonInfo);
            }
            else
            {
                Update(null);
            }
        }

        public void ShowPressed(bool pressed)
        {
            // Only this second color changes between states: DarkGray when pressed, LightGray
            // otherwise. The white fill, 1px and 5px arguments stay fixed.
            var highlighted = pressed
                ? StyleManager.AppColor.DarkGray.Color
                : StyleManager.AppColor.LightGray.Color;

            this.SetRoundedBackground(StyleManager.AppColor.White.Color, highlighted, 1.Px(), 5.Px());
        }

        public void Update(string value)
        {
            Value = value;
            // When a value exists and a name is set, the name is drawn 2 units smaller than Body
            // size, followed by a newline and then the value. With a Body size of 14, the name is
            // 12 and the value 14. With no value, the name alone uses full Body size.
            var valueExist = Value.HasVisibleCharacters();
            Name = _buttonInfo?.Name;

            // Clears earlier segments so repeated updates replace the text instead of appending to
            // it.
            _label.ResetAll();
            if (Name.HasVisibleCharacters())
            {
                _label.AddAttributedText(Name, AppResources.GetFont(MontserratFontWeight.Regular),
                    valueExist ? StyleManager.AppFont.Body.Size-2f : StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
                if (valueExist)
                {
                    _label.AddAttributedNewLine();
                }
            }
            if (valueExist)
            {
                _label.AddAttributedText(Value, AppResources.GetFont(MontserratFontWeight.Regular),StyleManager.AppFont.Body.Size,  StyleManager.AppColor.FootballBlack.Color);
            }
            _label.RenderAttributedText();
        }

        public void Update(string value, ButtonInfo info)
        {
            Update(value);
            // Enabled state is reapplied on every update from the info's current flag.
            if (info.Enabled)
            {
                this.Enable();
            }
            else
            {
                this.Disable();
            }
        }
        public void Update(string value, ColorInfo dropdownSelectedColor)
        {
            Update(value);

            // A null color keeps the current icon tint and changes only the text.
            if (dropdownSelectedColor != null)
            {
                _icon.SetResourceImageWithTint(IconImg, dropdownSelectedColor.ToColor());
            }
        }
    }
}
