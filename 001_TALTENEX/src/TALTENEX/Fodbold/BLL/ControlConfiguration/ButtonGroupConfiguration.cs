/*
 * Describes a group of buttons for a renderer to lay out: the kind of button, the orientation, a
 * column limit, which separators to draw, margins, colours and sizes, plus the members
 * IControlConfiguration requires. The constructors and the static Create overloads fill
 * ButtonConfigurations. Each Create turns tuples of text, image name and callback into
 * ButtonConfiguration objects with a shared icon size and tint. GetButtonInfo finds buttons by
 * identifier through GetConfiguration. SetIsDialogActionButtons reads Orientation, the buttons and
 * the text-length threshold, so it should run after those are set, and it may switch Orientation
 * to vertical.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using AlreTor.BLL.Media;
using Size = AlreTor.BLL.Geometry.Size;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ButtonGroupConfiguration : IControlConfiguration
    {
        #region Properties
        #region IControlConfigFDKXamarin
        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; } = false;
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        public object Attachment { get; set; }
        #endregion

        public ButtonTypes ButtonType { get; set; }

        public bool IsBottomActionButtons { get; set; }
        /// <summary>
        /// Only SetIsDialogActionButtons sets this, and only to true; nothing in this class clears
        /// it again.
        /// </summary>
        public bool IsDialogActionButtons { get; private set; }
        public ButtonConfiguration[] ButtonConfigurations { get; set; }
        public Orientation Orientation { get; set; }
        public bool ForceCenterAlignment { get; set; }
        public object Payload { get; set; }

        private uint _maxColumns = 3;
        /// <summary>
        /// Both the getter and the setter pass the value through Clamp with bounds 1 and
        /// int.MaxValue, so a stored value and a returned value go through the same bounds; before
        /// any assignment the field holds 3.
        /// </summary>
        public uint MaxColumns
        {
            get
            {
                return _maxColumns.Clamp<uint>(1, int.MaxValue);
            }
            set
            {
                _maxColumns = value.Clamp<uint>(1, int.MaxValue);
            }
        }

        public Separator Separators { get; set; }

        public float GroupLeftMargin { get; set; }
        public float GroupRightMargin { get; set; }
        public float GroupTopMargin { get; set; }
        public float GroupBottomMargin { get; set; }
        float _groupSideMargin = 0;
        /// <summary>
        /// The setter writes one value to the backing field, GroupRightMargin and GroupLeftMargin
        /// in a single chain. The getter returns only the backing field, so it stops matching once
        /// a side margin is set directly: set this to 8, then GroupLeftMargin to 4, and the getter
        /// still returns 8 while the left margin is 4.
        /// </summary>
        public float GroupSideMargin
        {
            get
            {
                return _groupSideMargin;
            }
            set
            {
                _groupSideMargin = GroupRightMargin = GroupLeftMargin = value;
            }
        }

        /// <summary>
        /// Read only by SetIsDialogActionButtons: with the default 12, a horizontal group whose
        /// longest text has 13 or more characters is switched to vertical. Changing this after that
        /// call does not run the check again.
        /// </summary>
        public int MaxTextLenghtsForHorizontalAlignedDialogActionButtons { get; set; } = 12;

        public ColorInfo BackgroundColor { get; set; } = ColorInfo.Transparent;

        public ColorInfo SeparatorColor { get; set; } = StyleManager.AppColor.LightGray.ColorInfo;

        /// <summary>
        /// Static and expression-bodied, so 16.Px() is evaluated on every read; the Create
        /// overloads and ContactPersonListItemTileConfiguration use it as each button's icon size.
        /// </summary>
        public static int PreferredIconSize => 16.Px();
        public int PreferredButtonHeight { get; set; } = 40.Px();

        public int FDKButtonSpacing { get; set; } = 10.Px();

        public Action<ButtonGroupConfiguration> UpdateButtons { get; set; }
        #endregion

        #region Computed properties
        #endregion

        #region ctor
        public ButtonGroupConfiguration(ButtonTypes buttonType, Orientation orientation, params ButtonConfiguration[] buttonConfigurations)
        {
            this.ButtonType = buttonType;
            this.Orientation = orientation;
            this.ButtonConfigurations = buttonConfigurations;
        }

        public ButtonGroupConfiguration(ButtonTypes buttonType, Orientation orientation, Separator separators, params ButtonConfiguration[] buttonConfigurations)
        {
            this.ButtonType = buttonType;
            this.Orientation = orientation;
            this.Separators = separators;
            this.ButtonConfigurations = buttonConfigurations;
        }

        /// <summary>
        /// GroupSideMargin is assigned last, so GroupLeftMargin and GroupRightMargin both start at
        /// sideMargin; the constructors without a margin leave all four group margins at 0.
        /// </summary>
        public ButtonGroupConfiguration(ButtonTypes buttonType, Orientation orientation, float sideMargin, params ButtonConfiguration[] buttonConfigurations)
        {
            this.ButtonType = buttonType;
            this.Orientation = orientation;
            this.ButtonConfigurations = buttonConfigurations;
            this.GroupSideMargin = sideMargin;
        }

        public ButtonGroupConfiguration(ButtonTypes buttonType, Orientation orientation, Separator separators, float sideMargin, params ButtonConfiguration[] buttonConfigurations)
        {
            this.ButtonType = buttonType;
            this.Orientation = orientation;
            this.Separators = separators;
            this.ButtonConfigurations = buttonConfigurations;
            this.GroupSideMargin = sideMargin;
        }

        /// <summary>
        /// Builds one ButtonConfiguration per tuple, in tuple order, with a DarkGray tint and
        /// PreferredIconSize; SetIdentifier is not called. The tuple's action is wrapped in a
        /// lambda, so it runs each time the button's action runs, not while building.
        /// </summary>
        public static ButtonGroupConfiguration Create(ButtonTypes buttonType, Orientation orientation, Separator separators, params (string text, string imageName, Action action)[] buttons)
        {
            var buttonConfigs = new List<ButtonConfiguration>();
            buttons.ForEach(x =>
            {
                buttonConfigs.Add(new ButtonConfiguration()
                    .SetText(x.text)
                    .SetIconBundleResource(x.imageName)
                    .SetIconSize(PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetAction(() => x.action()));
            });

            return new ButtonGroupConfiguration(buttonType, orientation, separators, buttonConfigs.ToArray());
        }

        /// <summary>
        /// Every button gets the same indexPath through SetButtonAction, and the callback receives
        /// whatever IndexPath is handed to the wrapper.
        /// </summary>
        public static ButtonGroupConfiguration Create(ButtonTypes buttonType, Orientation orientation, Separator separators, IndexPath indexPath, params (string text, string imageName, Action<IndexPath> action)[] buttons)
        {
            var buttonConfigs = new List<ButtonConfiguration>();
            buttons.ForEach(x =>
            {
                buttonConfigs.Add(new ButtonConfiguration()
                    .SetText(x.text)
                    .SetIconBundleResource(x.imageName)
                    .SetIconSize(PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetButtonAction(ip => x.action(ip), indexPath));
            });

            return new ButtonGroupConfiguration(buttonType, orientation, separators, buttonConfigs.ToArray());
        }

        /// <summary>
        /// Same as the first overload, except that each tuple supplies its own tint instead of
        /// DarkGray.
        /// </summary>
        public static ButtonGroupConfiguration Create(ButtonTypes buttonType, Orientation orientation, Separator separators, params (string text, string imageName, ColorInfo color, Action action)[] buttons)
        {
            var buttonConfigs = new List<ButtonConfiguration>();
            buttons.ForEach(x =>
            {
                buttonConfigs.Add(new ButtonConfiguration()
                .SetText(x.text)
                .SetIconBundleResource(x.imageName)
                .SetIconSize(PreferredIconSize)
                .SetTintColor(x.color)
                .SetAction(() => x.action()));
            });

            return new ButtonGroupConfiguration(buttonType, orientation, separators, buttonConfigs.ToArray());
        }

        public static ButtonGroupConfiguration Create(ButtonTypes buttonType, Orientation orientation, Separator separators, IndexPath indexPath, params (string text, string imageName, ColorInfo color, Action<IndexPath> action)[] buttons)
        {
            var buttonConfigs = new List<ButtonConfiguration>();
            buttons.ForEach(x =>
            {
                buttonConfigs.Add(new ButtonConfiguration()
                .SetText(x.text)
                .SetIconBundleResource(x.imageName)
                .SetIconSize(PreferredIconSize)
                .SetTintColor(x.color)
                .SetButtonAction(ip => x.action(ip), indexPath));
            });

            return new ButtonGroupConfiguration(buttonType, orientation, separators, buttonConfigs.ToArray());
        }
        #endregion

        #region Public methods
        public ButtonGroupConfiguration SetPayload(object payload)
        {
            Payload = payload;

            return this;
        }

        /// <summary>
        /// SingleOrDefault returns null when no button has this identifier and throws
        /// InvalidOperationException when two or more do, so identifiers must be unique within a
        /// group for lookups to work; a null ButtonConfigurations array also makes it throw.
        /// </summary>
        public ButtonConfiguration GetConfiguration(string identifier)
        {
            return this.ButtonConfigurations.SingleOrDefault(x => x.Identifier == identifier);
        }

        public ButtonInfo GetButtonInfo(string configIdentifier)
        {
            // The null-conditional yields null both when no button matches and when the match has
            // a null Info.
            return this.GetConfiguration(configIdentifier)?.Info;
        }

        /// <summary>
        /// Marks the group as dialog actions, then compares the longest button text of a horizontal
        /// group that has buttons against the threshold. Example: texts of 2 and 15 characters give
        /// a maximum of 15, which is more than 12, so Orientation becomes Vertical; texts of 6 and
        /// 12 keep it horizontal. A vertical group is never switched back.
        /// </summary>
        public void SetIsDialogActionButtons()
        {
            IsDialogActionButtons = true;

            if (Orientation == Orientation.Horizontal && ButtonConfigurations.NotNullAndAny())
            {
                // Max over int? skips null lengths from a missing Info or Text; if all are null
                // the result is null, and null > threshold is false, so the group stays
                // horizontal.
                var maxLength = ButtonConfigurations.Max(x => x.Info?.Text?.Length);
                var lengthThreshold = MaxTextLenghtsForHorizontalAlignedDialogActionButtons;
                if (maxLength > lengthThreshold)
                {
                    Orientation = Orientation.Vertical;
                }
            }
        }
        #endregion

        #region Enums
        public enum ButtonTypes
        {
            SSIconButton,
            FDK
        }

        /// <summary>
        /// Flag values are LeftEdge 1, TopEdge 2, RightEdge 4, BottomEdge 8, Middle 16 and All 32.
        /// All is a bit of its own, not the union of the others, so testing for All does not match
        /// a value built from the four edges and Middle, and the reverse.
        /// </summary>
        [Flags]
        public enum Separator
        {
            None        = 0,
            LeftEdge    = 1 << 0,
            TopEdge     = 1 << 1,
            RightEdge   = 1 << 2,
            BottomEdge  = 1 << 3,
            Middle      = 1 << 4,
            All         = 1 << 5,

            /// <summary>
            /// NoSides is 2 | 16 | 8 = 26 and NoBottom is 1 | 16 | 4 = 21, so NoBottom also leaves
            /// out TopEdge.
            /// </summary>
            NoSides     = TopEdge | Middle | BottomEdge,
            NoBottom    = LeftEdge | Middle | RightEdge
        }
        #endregion
    }
}
