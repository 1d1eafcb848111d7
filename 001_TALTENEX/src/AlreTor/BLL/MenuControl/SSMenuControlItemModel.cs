/*
 * Describes one entry of a menu control: its title, icons, badge, colours, fonts, border,
 * accessibility data and the callbacks run when it is clicked, long-pressed or shown. Nearly every
 * method is a fluent setter that assigns one or a few properties and returns the same instance, so
 * an item is usually built in one chained expression that starts from a constructor or from the
 * Spacer and GridPlaceholder factories. Every construction path gives the item a fresh GUID string
 * as Identifier. Beyond storing values, the class only derives Index from IndexPath, logs in
 * TraceIdentifier and forwards DeepLinkInvoke to ItemClicked.
 */
using System;
using Android.Graphics;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.Notification;

namespace AlreTor.BLL.MenuControl
{
    /// <summary>
    /// The interface is met by DeepLinkInvocableIdentifier and DeepLinkInvoke below.
    /// </summary>
    public class SSMenuControlItemModel : ISSDeepLinkInvocable
    {
        /// <summary>
        /// Starts as a new GUID string from whichever constructor ran; SetIdentifier can replace it
        /// with any value, and nothing here checks that the replacement is unique or non-null.
        /// </summary>
        public string Identifier { get; set; }
        public string ControlIdentifier { get; set; }
        public string ParentDataItemIdentifier { get; set; }
        public IndexPath IndexPath { get; set; }
        /// <summary>
        /// Falls back to 0 when IndexPath is null, so an item without a path reports the same Index
        /// as one at row 0; the section part of the path never affects this value.
        /// </summary>
        public int Index => IndexPath != null ? IndexPath.Row : 0;
        public string Title { get; set; }
        public ImageReference IconImageReference { get; set; }
        public ImageReference SelectedIconImageReference { get; set; }
        public bool Enabled { get; set; } = true;
        public bool IsSpacer { get; set; }
        public bool IsGridPlaceholder { get; set; }
        /// <summary>
        /// Opaque payload for whoever owns the item; this class only stores it through SetData.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Each callback is passed the item itself, so one handler can serve many items and tell
        /// them apart by Identifier, Index or Data.
        /// </summary>
        public Action<SSMenuControlItemModel> ItemClicked { get; set; }
        public Action<SSMenuControlItemModel> ItemLongPressed { get; set; }
        /// <summary>
        /// The extra bool is supplied by whatever raises ItemDidShow; nothing in this class invokes
        /// it.
        /// </summary>
        public Action<SSMenuControlItemModel, bool> ItemDidShow { get; set; }
        public float IconSize { get; set; }
        public float ItemAlpha { get; set; } = 1.0f;
        public ColorInfo IconTintColor { get; set; }
        public ColorInfo TitleColor { get; set; } = ColorInfo.White;
        public int TitleMaxLines { get; set; } = 2;
        public int TitleSideMargin { get; set; } = 3;
        public int VerticalSpacing { get; set; }
        public string BadgeValue { get; set; }
        public ColorInfo BadgeColor { get; set; }
        public ColorInfo BadgeTextColor { get; set; } = ColorInfo.White;
        public int BadgeBaseSize { get; set; }
        public bool BadgeStroke { get; set; }
        public ImageReference BadgeIcon { get; set; }
        public VerticalAlignment BadgeVerticalAlignment { get; set; }
        public float BadgeHorizontalAdjustment { get; set; }
        public float BadgeVerticalAdjustment { get; set; }
        public ColorInfo IconBackgroundColor { get; set; }
        public ColorInfo IconAlternativeBackgroundColor { get; set; }
        public float IconBackgroundSquareSize { get; set; }
        public float IconBackgroundCornerRadius { get; set; }
        public string IconLabelText { get; set; }
        public ColorInfo IconLabelTextColor { get; set; } = ColorInfo.White;
        public ColorInfo IconLabelBackgroundColor { get; set; } = ColorInfo.Black;
        public ColorInfo EmbeddedSelectionIndicatorColor { get; set; }
        public int TitleFontSize { get; set; } = 12;
        /// <summary>
        /// No setter method here changes this value; it can only be assigned through the property.
        /// </summary>
        public float TrimmedTitleFontSize { get; set; } = -1f;
        public Typeface TitleFont { get; set; }
        public Typeface BadgeTextFont { get; set; }
        public string DeepLinkInvocableIdentifier { get; set; }
        public int BorderWidth { get; set; }
        public ColorInfo BorderColor { get; set; } = ColorInfo.White;
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        /// <summary>
        /// Null until assigned, which keeps "not given" distinct from an explicit height of 0.
        /// </summary>
        public int? PresumedLabelHeight { get; set; } = null;
        public ColorInfo BackgroundColor { get; set; }
        /// <summary>
        /// Turned on by SetListSelectorActivator, which takes no parameter; turning it off again
        /// needs a direct property assignment.
        /// </summary>
        public bool IsListSelectorActivator { get; set; }


        /// <summary>
        /// Expression-bodied, so every read builds a new item with its own GUID through the private
        /// constructor; comparing an item to Spacer by reference therefore never matches.
        /// </summary>
        public static SSMenuControlItemModel Spacer => new SSMenuControlItemModel(true);
        /// <summary>
        /// Also a fresh instance on every read, made through the public constructor plus an object
        /// initializer, so it too gets its own GUID.
        /// </summary>
        public static SSMenuControlItemModel GridPlaceholder => new SSMenuControlItemModel{ IsGridPlaceholder = true};


        public SSMenuControlItemModel()
        {
            Identifier = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// IndexPath stays null here, so Index reads 0 until SetIndexPath or the property assigns a
        /// path.
        /// </summary>
        public SSMenuControlItemModel(string title, Action<SSMenuControlItemModel> itemClicked)
        {
            Identifier = Guid.NewGuid().ToString();
            Title = title;
            ItemClicked = itemClicked;
        }

        /// <summary>
        /// Arguments are stored as given; a null indexPath is accepted and makes Index report 0.
        /// </summary>
        public SSMenuControlItemModel(string title, IndexPath indexPath, Action<SSMenuControlItemModel> itemClicked)
        {
            Identifier = Guid.NewGuid().ToString();
            Title = title;
            IndexPath = indexPath;
            ItemClicked = itemClicked;
        }

        /// <summary>
        /// Chaining to this() runs the GUID assignment first and then records the spacer flag; only
        /// the Spacer property calls this private constructor.
        /// </summary>
        private SSMenuControlItemModel(bool spacer):this()
        {
            IsSpacer = spacer;
        }
        /// <summary>
        /// Mutates and returns this same instance rather than a copy, so every holder of a
        /// reference sees the change; the same holds for each Set method below.
        /// </summary>
        public SSMenuControlItemModel SetIdentifier(string identifier)
        {
            Identifier = identifier;
            return this;
        }

        /// <summary>
        /// Replaces the whole IndexPath with a new one from IndexPath.FromRow; after
        /// SetIndexPath(4), Index reads 4.
        /// </summary>
        public SSMenuControlItemModel SetIndexPath(int row)
        {
            IndexPath = IndexPath.FromRow(row);
            return this;
        }

        /// <summary>
        /// Arguments go to FromRowSection as row, then section; swapping them still compiles but
        /// builds a different path.
        /// </summary>
        public SSMenuControlItemModel SetIndexPath(int row, int section)
        {
            IndexPath = IndexPath.FromRowSection(row, section);
            return this;
        }

        public SSMenuControlItemModel SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public SSMenuControlItemModel SetData(object data)
        {
            Data = data;
            return this;
        }

        public SSMenuControlItemModel SetTitleColor(ColorInfo titleColor)
        {
            TitleColor = titleColor;
            return this;
        }

        public SSMenuControlItemModel SetTitleMaxLines(int lines)
        {
            TitleMaxLines = lines;
            return this;
        }

        public SSMenuControlItemModel SetTitleSideMargin(int margin)
        {
            TitleSideMargin = margin;
            return this;
        }

        public SSMenuControlItemModel SetVerticalSpacing(int spacing)
        {
            VerticalSpacing = spacing;
            return this;
        }

        public SSMenuControlItemModel SetTitleFont(Typeface font)
        {
            TitleFont = font;
            return this;
        }

        public SSMenuControlItemModel SetTitleFontSize(int size)
        {
            TitleFontSize = size;
            return this;
        }

        public SSMenuControlItemModel SetBadgeTextFont(Typeface font)
        {
            BadgeTextFont = font;
            return this;
        }

        public SSMenuControlItemModel SetIcon(ImageReference icon)
        {
            IconImageReference = icon;
            return this;
        }

        public SSMenuControlItemModel SetSelectedIcon(ImageReference icon)
        {
            SelectedIconImageReference = icon;
            return this;
        }

        public SSMenuControlItemModel SetIconSize(float size)
        {
            IconSize = size;
            return this;
        }

        public SSMenuControlItemModel SetIconTintColor(ColorInfo color)
        {
            IconTintColor = color;
            return this;
        }

        public SSMenuControlItemModel SetIconBackgroundColor(ColorInfo color)
        {
            IconBackgroundColor = color;
            return this;
        }

        public SSMenuControlItemModel SetIconAlternativeBackgroundColor(ColorInfo color)
        {
            IconAlternativeBackgroundColor = color;
            return this;
        }

        public SSMenuControlItemModel SetIconBackgroundSquareSize(float size)
        {
            IconBackgroundSquareSize = size;
            return this;
        }

        public SSMenuControlItemModel SetIconBackgroundCornerRadius(float radius)
        {
            IconBackgroundCornerRadius = radius;
            return this;
        }

        public SSMenuControlItemModel SetItemClicked(Action<SSMenuControlItemModel>action)
        {
            ItemClicked = action;
            return this;
        }

        public SSMenuControlItemModel SetItemLongPressed(Action<SSMenuControlItemModel>action)
        {
            ItemLongPressed = action;
            return this;
        }

        public SSMenuControlItemModel SetItemAlpha(float alpha)
        {
            ItemAlpha = alpha;
            return this;
        }
        public SSMenuControlItemModel SetItemDidShow(Action<SSMenuControlItemModel, bool> action)
        {
            ItemDidShow = action;
            return this;
        }

        /// <summary>
        /// Stores the text unchanged, including null or empty values.
        /// </summary>
        public SSMenuControlItemModel SetBadgeValue(string badgeValue)
        {
            BadgeValue = badgeValue;
            return this;
        }

        /// <summary>
        /// The numeric overloads format with ToString() under the current culture, so
        /// SetBadgeValue(12) stores "12", while a float such as 1.5 may become "1,5" where the
        /// culture uses a comma decimal separator.
        /// </summary>
        public SSMenuControlItemModel SetBadgeValue(int badgeValue)
        {
            BadgeValue = badgeValue.ToString();
            return this;
        }

        public SSMenuControlItemModel SetBadgeValue(float badgeValue)
        {
            BadgeValue = badgeValue.ToString();
            return this;
        }

        public SSMenuControlItemModel SetBadgeColor(ColorInfo color)
        {
            BadgeColor = color;
            return this;
        }

        public SSMenuControlItemModel SetBadgeTextColor(ColorInfo color)
        {
            BadgeTextColor = color;
            return this;
        }

        public SSMenuControlItemModel SetBadgeBaseSize(int size)
        {
            BadgeBaseSize = size;
            return this;
        }

        public SSMenuControlItemModel SetBadgeIcon(ImageReference imageReference)
        {
            BadgeIcon = imageReference;
            return this;
        }

        /// <summary>
        /// Defaults to true; this class only records the flag.
        /// </summary>
        public SSMenuControlItemModel SetEnabled(bool enabled)
        {
            Enabled = enabled;
            return this;
        }

        public SSMenuControlItemModel SetBadgeVerticalAlignment(VerticalAlignment alignment)
        {
            BadgeVerticalAlignment = alignment;
            return this;
        }

        public SSMenuControlItemModel SetBadgeHorizontalAdjustment(float adjustment)
        {
            BadgeHorizontalAdjustment = adjustment;
            return this;
        }

        public SSMenuControlItemModel SetBadgeVerticalAdjustment(float adjustment)
        {
            BadgeVerticalAdjustment = adjustment;
            return this;
        }

        /// <summary>
        /// Writes the current Identifier through SSLogger and returns the item, so it can be placed
        /// anywhere in a builder chain to show which GUID an item received.
        /// </summary>
        public SSMenuControlItemModel TraceIdentifier()
        {
            System.SSLogger.Log("SSMenuControlItemModel Identifier: " + Identifier);
            return this;
        }

        /// <summary>
        /// Sets the text and both colours together, replacing the White text and Black background
        /// defaults even when only the text matters.
        /// </summary>
        public SSMenuControlItemModel SetIconLabel(string text, ColorInfo textColor, ColorInfo backgroundColor)
        {
            IconLabelText = text;
            IconLabelTextColor = textColor;
            IconLabelBackgroundColor = backgroundColor;

            return this;
        }

        public SSMenuControlItemModel SetDeepLinkInvocableIdentifier(string identifier)
        {
            DeepLinkInvocableIdentifier = identifier;
            return this;
        }

        /// <summary>
        /// Calls ItemClicked with this item if a handler is set and returns true in either case, so
        /// the result does not tell a caller whether anything ran.
        /// </summary>
        public bool DeepLinkInvoke()
        {
            ItemClicked?.Invoke(this);
            return true;
        }

        public SSMenuControlItemModel SetBorderWidth(int width)
        {
            BorderWidth = width;

            return this;
        }

        public SSMenuControlItemModel SetBorderColor(ColorInfo color)
        {
            BorderColor = color;

            return this;
        }

        public SSMenuControlItemModel SetAccessibilityInfo(AccessibilityElementInfo accessibility)
        {
            AccessibilityInfo = accessibility;

            return this;
        }

        /// <summary>
        /// Wraps the name in a new AccessibilityElementInfo, replacing any earlier accessibility
        /// info.
        /// </summary>
        public SSMenuControlItemModel SetAccessibilityInfo(string voiceAssistName)
        {
            AccessibilityInfo = new AccessibilityElementInfo(voiceAssistName);

            return this;
        }

        public SSMenuControlItemModel SetBackgroundColor(ColorInfo colorInfo)
        {
            BackgroundColor = colorInfo;
            return this;
        }

        public SSMenuControlItemModel SetListSelectorActivator()
        {
            IsListSelectorActivator = true;
            return this;
        }
    }
}
