/*
 * Holds the settings for one button as a fluent builder, where each Set* method stores a value and
 * returns the same instance so calls can be chained. Text, icon, visibility and the click action
 * live on a ButtonInfo that GetInfo creates on first use. Layout values such as margins, size,
 * width and weight sit directly on the configuration. SetButtonAction wires the click path by
 * replacing the ButtonInfo action with a closure that calls ButtonClicked with ListIndexPath.
 * GetColorsFromColorStyle maps a ColorStyle to a background and text color pair.
 */
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using System;
using Android.Graphics;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Accessibility;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ButtonConfiguration : IControlConfiguration
    {
        /// <summary>
        /// Every instance starts with a fresh GUID string as Identifier. The other constructors
        /// chain here first, so the id is unique per instance unless SetIdentifier overwrites it.
        /// </summary>
        public ButtonConfiguration()
        {
            Identifier = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Text and action go onto the lazily created ButtonInfo. This overload picks DarkGray,
        /// whereas the parameterless constructor leaves Style at Primary, the enum's zero value.
        /// </summary>
        public ButtonConfiguration(string text, Action action) : this()
        {
            SetText(text);
            SetAction(action);
            SetStyle(ColorStyle.DarkGray);
        }

        public ButtonConfiguration(string text, ColorStyle colorStyle, Action action) : this()
        {
            SetText(text);
            SetAction(action);
            SetStyle(colorStyle);
        }

        /// <summary>
        /// Only this overload overrides Size; the other constructors keep the Normal default from
        /// the property initializer.
        /// </summary>
        public ButtonConfiguration(string text, ColorStyle colorStyle, SizeCategory size, Action action) : this()
        {
            SetText(text);
            SetAction(action);
            SetStyle(colorStyle);
            SetSize(size);
        }

        /// <summary>
        /// Undefined is zero, so a configuration whose role is never set reports Undefined.
        /// </summary>
        public enum ButtonRole
        {
            Undefined = 0,
            Submit = 1,
            Cancel = 2,
            Normal = 3,
        }

        /// <summary>
        /// Only Primary has an explicit value and the rest count up in declaration order, so
        /// inserting a member renumbers every member after it.
        /// </summary>
        public enum ColorStyle
        {
            Primary = 0,
            Success,
            White,
            BlackGhost,
            WhiteGhost,
            RedGhost,
            DarkGray,
            Activated,
            Transparent,
            Yellow
        }

        public string Identifier { get; set; }

        public ButtonConfiguration SetIdentifier(string identifier)
        {
            Identifier = identifier;

            return this;
        }

        public bool IsUIControlRenderedInForm { get; set; }

        /// <summary>
        /// This delegate, like SetActivityProgressActive, SetClickable, UpdateDropdownSelectedColor
        /// and UpdateTextAndStyle, is only stored here and never invoked inside this class.
        /// </summary>
        public Action<bool> SetControlVisible { get; set; }

        public bool InitiallyHidden { get; set; }

        public object Attachment { get; set; }

        public string UnderlyingViewModelProviderId { get; set; }
        public ButtonConfiguration SetUnderlyingViewModelProviderId(string identifier)
        {
            UnderlyingViewModelProviderId = identifier;

            return this;
        }

        public ButtonInfo Info { get; set; }

        public ButtonConfiguration SetInfo(ButtonInfo info)
        {
            Info = info;

            return this;
        }

        public ColorStyle Style { get; set; }

        public ButtonConfiguration SetStyle(ColorStyle style)
        {
            Style = style;

            return this;
        }

        public SizeCategory Size { get; set; } = SizeCategory.Normal;

        public ButtonConfiguration SetSize(SizeCategory size)
        {
            Size = size;

            return this;
        }

        public SizeMeasuring WidthMeasuring { get; set; }

        public float WidthValue { get; set; }

        public ButtonConfiguration SetWidthValue(float width)
        {
            WidthValue = width;

            return this;
        }

        public ButtonConfiguration SetWidthMeasuring(SizeMeasuring measuring)
        {
            WidthMeasuring = measuring;

            return this;
        }

        public Alignment Alignment { get; set; }

        public ButtonConfiguration SetAlignment(Alignment alignment)
        {
            Alignment = alignment;

            return this;
        }

        public ButtonRole Role { get; set; }

        public ButtonConfiguration SetButtonRole(ButtonRole role)
        {
            Role = role;

            return this;
        }

        /// <summary>
        /// Left and right margins default to 20.Px(), the same as the _sideMargin default, while
        /// top and bottom margins start at zero.
        /// </summary>
        public int LeftMargin { get; set; } = 20.Px();    

        public ButtonConfiguration SetLeftMargin(int margin)
        {
            LeftMargin = margin;

            return this;
        }

        public int RightMargin { get; set; } = 20.Px();

        public ButtonConfiguration SetRightMargin(int margin)
        {
            RightMargin = margin;

            return this;
        }

        public int TopMargin { get; set; }
        public ButtonConfiguration SetTopMargin(int margin)
        {
            TopMargin = margin;

            return this;
        }

        public int BottomMargin { get; set; }
        public ButtonConfiguration SetBottomMargin(int margin)
        {
            BottomMargin = margin;

            return this;
        }

        /// <summary>
        /// This field keeps only the last value given to SideMargin, and the getter returns it even
        /// after LeftMargin or RightMargin were changed on their own.
        /// </summary>
        private int _sideMargin = 20.Px();
        public int SideMargin
        {
            get
            {
                return _sideMargin;
            }

            set
            {
                // One assignment sets all three. SetSideMargin(10) followed by SetLeftMargin(4)
                // leaves left at 4, right at 10 and SideMargin at 10, while the reverse order ends
                // with both sides at 10.
                LeftMargin = RightMargin = _sideMargin = value;
            }
        }
        public ButtonConfiguration SetSideMargin(int margin)
        {
            SideMargin = margin;

            return this;
        }
        public bool Enabled { get; set; } = true;
        public ButtonConfiguration SetEnabled(bool enabled)
        {
            Enabled = enabled;

            return this;
        }

        /// <summary>
        /// ButtonClicked is reached through the ButtonInfo action that SetButtonAction installs,
        /// whereas ButtonTouchDown is only stored by SetButtonTouchDownAction.
        /// </summary>
        public Action<IndexPath> ButtonClicked { get; set; }
        public Action<IndexPath> ButtonTouchDown { get; set; }

        public IndexPath ListIndexPath { get; set; }

        public IndexPath GroupIndexPath { get; set; }

        public float LayoutWeight { get; set; } = 1;

        public ActivityIndicatorAppearance ActivityIndicatorAppearance { get; set; }

        public Action<bool> SetActivityProgressActive { get; set; }

        public Action OnActivitySpinnerShowing { get; set; }

        public Action OnActivitySpinnerFinished { get; set; }

        /// <summary>
        /// Each instance builds its own AccessibilityElementInfo from TXT.Button.
        /// </summary>
        public AccessibilityElementInfo AccessibilityInfo { get; set; } = new AccessibilityElementInfo(TXT.Button);

        public Action<bool> SetClickable { get; set; }
        #region - convenience SetText... for the Info-class -
        public ButtonConfiguration SetText(string text)
        {
            // GetInfo creates the ButtonInfo on first use, so these setters work without SetInfo.
            // After SetInfo they write into the supplied object.
            GetInfo().Text = text;

            return this;
        }
        public ButtonConfiguration SetNote(string note)
        {
            GetInfo().Note = note;

            return this;
        }
        public ButtonConfiguration SetName(string name)
        {
            GetInfo().Name = name;

            return this;
        }
        public ButtonConfiguration SetIsPositive(bool boolean)
        {
            GetInfo().IsPositive = boolean;

            return this;
        }
        public ButtonConfiguration SetIsNegative(bool boolean)
        {
            GetInfo().IsNegative = boolean;

            return this;
        }
        public ButtonConfiguration SetIconUrl(string url)
        {
            GetInfo().IconUrl = url;

            return this;
        }
        public ButtonConfiguration SetIsVisible(bool boolean)
        {
            GetInfo().IsVisible = boolean;

            return this;
        }
        public ButtonConfiguration SetTintColor(ColorInfo color)
        {
            // A null color is ignored and the earlier TintColor is kept, so this method cannot
            // clear the tint.
            if(color != null)
                GetInfo().TintColor = color;

            return this;
        }
        public ButtonConfiguration SetAction(Action action)
        {
            // This replaces any closure that SetButtonAction installed, so whichever of SetAction
            // and SetButtonAction runs last decides what a click does.
            GetInfo().Action = action;

            return this;
        }
        public ButtonConfiguration SetIconBundleResource(string res)
        {
            GetInfo().IconResource = res;

            return this;
        }
        public ButtonConfiguration SetIconIconAlignment(Alignment alignment)
        {
            GetInfo().IconAlignment = alignment;

            return this;
        }

        public ButtonConfiguration SetOnActivitySpinnerFinished(Action action)
        {
            OnActivitySpinnerFinished = action;

            return this;
        }
        public ButtonConfiguration SetOnActivitySpinnerShowing(Action action)
        {
            OnActivitySpinnerShowing = action;

            return this;
        }
        public ButtonConfiguration SetIconImage(Bitmap image)
        {
            GetInfo().IconImage = image;

            return this;
        }
        public ButtonConfiguration SetIconSize(float size)
        {
            // The cast truncates toward zero, so SetIconSize(24.9f) stores 24.
            GetInfo().IconSize = (int)size;

            return this;
        }
        #endregion

        #region - set action + indexPath - 
        public ButtonConfiguration SetButtonAction(Action<IndexPath> action, IndexPath indexPath)
        {
            ButtonClicked = action;
            ListIndexPath = indexPath;

            // The closure reads ButtonClicked and ListIndexPath when the click happens, not when
            // it is set. A later SetButtonTouchDownAction with a non-null path therefore changes
            // the path passed to the click handler.
            GetInfo().Action = () =>
            {
                ButtonClicked?.Invoke(ListIndexPath);
            };
            
            return this;
        }
        public ButtonConfiguration SetButtonAction(Action<IndexPath> action, int index)
        {
            // A plain index is turned into IndexPath.FromRow(index), so passing 3 hands the click
            // handler the path FromRow builds for row 3.
            return SetButtonAction(action, IndexPath.FromRow(index));
        }

        [Obsolete("Because this overload does not handle index or indexPath, the method `SetButtonAction(Action action)` with a plain Action should be be considered.")]
        public ButtonConfiguration SetButtonAction(Action<IndexPath> action)
        {
            // The handler always receives the row 0 path, whatever item the button belongs to.
            return SetButtonAction(action, IndexPath.FromRow(0));
        }
        public ButtonConfiguration SetButtonAction(Action action)
        {
            // The wrapper drops the index path, and because of ?.Invoke a null action makes clicks
            // do nothing.
            return SetButtonAction((ip) =>
            {
                action?.Invoke();
            }, IndexPath.FromRow(0));
        }

        public ButtonConfiguration SetButtonTouchDownAction(Action<IndexPath> action, IndexPath indexPath)
        {
            ButtonTouchDown = action;
            // A null path leaves ListIndexPath unchanged, while a non-null one also becomes the
            // path that clicks report. Unlike SetButtonAction, this method never touches the
            // ButtonInfo action.
            if(indexPath != null)
                ListIndexPath = indexPath;

            return this;
        }
        public ButtonConfiguration SetGroupIndexPath(IndexPath indexPath)
        {
            GroupIndexPath = indexPath;

            return this;
        }
        #endregion

        public Action<(string identifier, ColorInfo color)> UpdateDropdownSelectedColor { get; set; }

        public ColorInfo DropdownSelectedColor { get; set; }

        public Action<(string text, ColorStyle style)> UpdateTextAndStyle { get; set; }


        #region - private methods

        /// <summary>
        /// After SetInfo(null) the next setter creates a new empty ButtonInfo, so values written
        /// before that call no longer apply.
        /// </summary>
        private ButtonInfo GetInfo()
        {
            if (Info == null)
                Info = new ButtonInfo();

            return Info;
        }

        /// <summary>
        /// Starts from a White background and FootballBlack text, and each listed style replaces
        /// both colors. Transparent and Yellow have no case, so they return these starting colors.
        /// </summary>
        public static(ColorInfo ColorInfo, ColorInfo TextColorInfo) GetColorsFromColorStyle(ButtonConfiguration.ColorStyle colorStyle)
        {
            var regular = StyleManager.AppColor.White.ColorInfo;
            var text = StyleManager.AppColor.FootballBlack.ColorInfo;

            switch (colorStyle)
            {
                case ButtonConfiguration.ColorStyle.Primary:
                    {
                        regular = StyleManager.AppColor.Button.Primary.ColorInfo;
                        text = StyleManager.AppColor.Button.Primary.TextColorInfo;
                        break;
                    }
                case ButtonConfiguration.ColorStyle.Success:
                    {
                        regular = StyleManager.AppColor.Button.Success.ColorInfo;
                        text = StyleManager.AppColor.Button.Success.TextColorInfo;
                        break;
                    }
                case ButtonConfiguration.ColorStyle.White:
                    {
                        regular = StyleManager.AppColor.Button.White.ColorInfo;
                        text = StyleManager.AppColor.Button.White.TextColorInfo;
                        break;
                    }
                case ButtonConfiguration.ColorStyle.BlackGhost:
                    {
                        regular = StyleManager.AppColor.Button.BlackGhost.ColorInfo;
                        text = StyleManager.AppColor.Button.BlackGhost.TextColorInfo;
                        break;
                    }
                case ButtonConfiguration.ColorStyle.WhiteGhost:
                    {
                        regular = StyleManager.AppColor.Button.WhiteGhost.ColorInfo;
                        text = StyleManager.AppColor.Button.WhiteGhost.TextColorInfo;
                        break;
                    }
                case ButtonConfiguration.ColorStyle.RedGhost:
                    {
                        regular = StyleManager.AppColor.Button.RedGhost.ColorInfo;
                        text = StyleManager.AppColor.Button.RedGhost.TextColorInfo;
                        break;
                    }
                case ButtonConfiguration.ColorStyle.DarkGray:
                    {
                        regular = StyleManager.AppColor.Button.DarkGray.ColorInfo;
                        text = StyleManager.AppColor.Button.DarkGray.TextColorInfo;
                        break;
                    }
                case ButtonConfiguration.ColorStyle.Activated:
                    {
                        regular = StyleManager.AppColor.Button.Activated.ColorInfo;
                        text = StyleManager.AppColor.Button.Activated.TextColorInfo;
                        break;
                    }
            }

            return (regular, text);
        }
        #endregion

    }
}
