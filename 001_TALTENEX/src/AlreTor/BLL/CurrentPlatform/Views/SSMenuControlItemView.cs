/*
 * Builds and refreshes the views of a menu control. Each SSMenuControlItemView stacks an optional
 * icon above an optional title and carries a notification badge. The recycler view holder feeds an
 * item view its model, and the SSMenuControl partial lays item views out in rows and routes
 * selection, badge and height requests to them. An item view builds its subviews on the first
 * UpdateIfNeeded call, so Model must be set before that call. Later calls only refresh text, icon
 * image, badge and alpha on the structure built the first time.
 */
namespace AlreTor.BLL.CurrentPlatform.Views;

using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using static AlreTor.BLL.CurrentPlatform.Factories.ShapeFactory;
using static Android.Widget.RelativeLayout;
using Orientation = Android.Widget.Orientation;

public class SSMenuControlItemView : RelativeLayout
{
    /// <summary>
    /// Vertical container for the icon and title. The badge is added to this view itself instead,
    /// after the stack, so it draws on top of it.
    /// </summary>
    private LinearLayout _stackView = null;

    public ImageView IconImageView { get; private set; }

    public TextView IconLabel { get; private set; }

    public TextView Label { get; private set; }

    public SSMenuControlItemModel Model { get; set; }

    public SSNotificationBadge Badge { get; private set; }

    public RelativeLayout IconContainer { get; private set; }

    public int LabelTopMargin { get; set; }

    public float LabelTextSize => 11f;

    public Typeface LabelFont => Model.TitleFont ?? SSLib.AppResources.GetAppFont(SystemFontWeight.Light);

    private Alignment _verticalAlignment = Alignment.VCenter;

    public SSMenuControlItemView(Context context, Alignment verticalAlignment) : base(context)
    {
        _verticalAlignment = verticalAlignment;
    }

    /// <summary>
    /// Set once InitView has run, so an item view that is reused with a new model is not built a
    /// second time.
    /// </summary>
    private bool _didInit;

    /// <summary>
    /// Adds the icon first and the title after it, so the icon sits above the title, and then adds
    /// the badge. The title label is created only when the model present at first build has a
    /// visible title; a later model with a title gets no label.
    /// </summary>
    private void InitView()
    {
        _stackView = new LinearLayout(Context);
        _stackView.Orientation = Orientation.Vertical;
        _stackView.SetGravity(GravityFlags.Center);
        _stackView.SetSpacing(Model.VerticalSpacing);
        AddView(_stackView);
        // Any alignment other than Top centres the stack vertically in the item; Top leaves it at
        // the top edge.
        if (_verticalAlignment != Alignment.Top)
        {
            _stackView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new LayoutRuleInfo(LayoutRules.CenterVertical));
        }
        else
        {
            _stackView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
        }

        UpdateIcon();
        if (Model.Title.HasVisibleCharacters())
        {
            Label = new TextView(Context);
            Label.Text = Model.Title;
            Label.SetSingleLine(Model.TitleMaxLines == 1);
            // Clamp turns a zero or negative line count into 1, and single-line mode applies only
            // when the count is exactly 1.
            Label.SetMaxLines(Model.TitleMaxLines.Clamp(1, int.MaxValue));
            Label.Gravity = GravityFlags.Center;
            Label.SetTextColor(Model.TitleColor.ToColor());
            Label.SetTextSize(ComplexUnitType.Sp, LabelTextSize);
            Label.SetTypeface(LabelFont, TypefaceStyle.Normal);
            Label.HyphenationFrequency = HyphenationFrequency.Normal;
            // The effective size is TrimmedTitleFontSize when it is positive, otherwise
            // LabelTextSize (11 sp); either way it replaces the size set above.
            if (Model.TrimmedTitleFontSize > 0f)
            {
                Label.SetTextSize(ComplexUnitType.Sp, Model.TrimmedTitleFontSize);
            }
            else
            {
                Label.SetTextSize(ComplexUnitType.Sp, LabelTextSize);
            }
            _stackView.AddView(Label);
            // The side margins go through Px(), while LabelTopMargin is passed as given with no
            // conversion.
            Label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(Model.TitleSideMargin.Px(), LabelTopMargin, Model.TitleSideMargin.Px(), 0));
        }
        CreateAndAddBadge();
        _stackView.ContentDescription = Model.AccessibilityInfo?.VoiceAssistName;
    }

    private void CreateAndAddBadge()
    {
        // Uses 18.Px() as the fallback horizontal offset.
        CreateAndAddBadge(18.Px());
    }

    /// <summary>
    /// A nonzero BadgeHorizontalAdjustment on the model takes precedence over rightMargin. In
    /// SSNotificationBadge.AddToView, an adjustment of 0 pins the badge to this view's top-right
    /// corner, and any other value offsets its left edge from the horizontal centre. The badge
    /// starts with Model.BadgeValue as its text.
    /// </summary>
    private void CreateAndAddBadge(int rightMargin)
    {
        Badge = new SSNotificationBadge(Context);
        if (Model.BadgeColor != null) { Badge.BadgeColor = Model.BadgeColor.ToColor(); }
        if (Model.BadgeTextColor != null) { Badge.TextColor = Model.BadgeTextColor.ToColor(); }
        if (Model.BadgeBaseSize > 0) { Badge.BaseSize = Model.BadgeBaseSize.Px(); }
        if (Model.BadgeStroke) { Badge.StrokeWidth = 1.Px(); }
        Badge.HorizontalAdjustment = Model.BadgeHorizontalAdjustment != 0 ? (int)Model.BadgeHorizontalAdjustment : rightMargin;
        Badge.VerticalAlign = Model.BadgeVerticalAlignment;
        Badge.VerticalAdjustment = (int)Model.BadgeVerticalAdjustment;
        Badge.AddToView(this);
        UpdateBadge(Model.BadgeValue);
    }

    /// <summary>
    /// Rebuilds the badge, using no right margin when there are five siblings.
    /// </summary>
    public void UpdateBadge(string value, int siblings)
    {
        // Removes and disposes the current badge before building its replacement, so only one
        // badge stays attached to this view.
        Badge?.RemoveFromSuperview();
        Badge?.Dispose();
        Badge = null;

        // After the rebuild the badge text comes from Model.BadgeValue through CreateAndAddBadge.
        // For example, with 5 siblings and no model adjustment, HorizontalAdjustment is 0 and the
        // badge goes to the top-right; with 4 siblings it sits 18.Px() right of the centre.
        int rightMargin = 18;
        if (siblings == 5)
        {
            rightMargin = 0;
        }

        CreateAndAddBadge(rightMargin.Px());
    }

    /// <summary>
    /// Sets the badge text and hides the badge when the value is empty.
    /// </summary>
    public void UpdateBadge(string value)
    {
        // Does nothing while no badge exists, for example after RemoveBadge has cleared it. A null
        // or empty value hides the badge with Gone but leaves it attached.
        if (Badge != null)
        {
            Badge.Text = value;
            Badge.Visibility = value.NullOrEmpty() ? ViewStates.Gone : ViewStates.Visible;
        }
    }

    /// <summary>
    /// When animated, the badge fades to alpha 0 over 300 and is removed and disposed only in the
    /// completion callback; otherwise it is removed at once. Either way Badge ends as null.
    /// </summary>
    public void RemoveBadge(bool animated)
    {
        void Remove()
        {
            Badge?.RemoveFromSuperview();
            Badge?.Dispose();
            Badge = null;
        }

        if (animated)
        {
            Badge.FadeAlphaTo(0, 300, complete: Remove);
        }
        else
        {
            Remove();
        }
    }

    /// <summary>
    /// The parameterless form always animates.
    /// </summary>
    public void RemoveBadge()
    {
        RemoveBadge(true);
    }

    /// <summary>
    /// Only the icon is dimmed; the title keeps full alpha. Without an icon the call has no effect.
    /// </summary>
    public void ShowSelected(bool selected, float deselectedAlpha)
    {
        if (IconImageView != null)
        {
            IconImageView.Alpha = selected ? 1f : deselectedAlpha;
        }
    }

    /// <summary>
    /// Every call after the first reuses the subviews built for the first model and only refreshes
    /// the title text, icon image, badge text and item alpha from the current Model.
    /// </summary>
    public void UpdateIfNeeded()
    {
        if (!_didInit)
        {
            InitView();
            _didInit = true;
        }

        if (Model.Title.HasVisibleCharacters() && Label != null)
        {
            Label.Text = Model.Title;
        }

        // On the first call InitView has just created the icon, so this sets its image a second
        // time; on later calls this is the only icon update.
        UpdateIcon();
        UpdateBadge(Model.BadgeValue);
        Alpha = Model.ItemAlpha;
    }

    /// <summary>
    /// Creates the icon view once, the first time the model has an image reference. Whether it gets
    /// a rounded background container is decided then and not revisited, and a null reference later
    /// leaves the existing icon as it is.
    /// </summary>
    private void UpdateIcon()
    {
        if (Model.IconImageReference != null)
        {
            if (IconImageView == null)
            {
                IconImageView = new ImageView(Context);
                if (Model.IconLabelText.HasVisibleCharacters())
                {
                    IconLabel = new TextView(Context);
                }
                UpdateIconImage();
                if (Model.IconBackgroundColor != null && Model.IconBackgroundSquareSize > 0)
                {
                    IconContainer = new RelativeLayout(Context);
                    IconContainer.SetRoundedBackground(Model.IconBackgroundColor.ToColor(), Model.IconBackgroundCornerRadius);
                    IconContainer.AddView(IconImageView);
                    // The icon keeps IconSize and is centred in a square of
                    // IconBackgroundSquareSize, for example 24 inside 40.
                    IconImageView.SetRelativeLayoutParameters(Model.IconSize.ToInt(), Model.IconSize.ToInt(), new LayoutRuleInfo(LayoutRules.CenterInParent));
                    _stackView.AddView(IconContainer);
                    IconContainer.SetLinearLayoutParameters(Model.IconBackgroundSquareSize.ToInt(), Model.IconBackgroundSquareSize.ToInt());
                }
                else
                {
                    _stackView.AddView(IconImageView);
                    IconImageView.SetLinearLayoutParameters(Model.IconSize.ToInt(), Model.IconSize.ToInt());
                }
                IconImageView.ContentDescription = Model.AccessibilityInfo?.VoiceAssistName;
                // A model whose Data is exactly this string gets an endless rotation, with 5000
                // passed to RotateInfinite.
                if (Model.Data is string s && s == "UserMenuMainLoadingItem")
                {
                    IconImageView.RotateInfinite(5 * 1_000);
                }
            }
            else
            {
                UpdateIconImage();
            }
        }
    }

    private void UpdateIconImage()
    {
        // An int reference is used directly as the resource id, and a string is looked up by name.
        // If that lookup yields 0 and a placeholder name is given, the placeholder is looked up
        // instead. Tint is applied only for a positive id.
        if (Model.IconImageReference.Type == ImageReference.ReferenceType.EmbeddedResource)
        {
            int resourceID = Model.IconImageReference.Reference is int i
                ? i : SSLib.AppResources.GetImageResource((string)Model.IconImageReference.Reference);
            if (resourceID == 0 && Model.IconImageReference.PlaceholderImageResource.HasVisibleCharacters())
            {
                resourceID = SSLib.AppResources.GetImageResource(Model.IconImageReference.PlaceholderImageResource);
            }
            if (Model.IconTintColor != null && resourceID > 0)
            {
                IconImageView.Tint(Model.IconTintColor.ToColor());
            }
            IconImageView.SetImageResource(resourceID);
        }
        else if (Model.IconImageReference.Type == ImageReference.ReferenceType.RemoteUrl)
        {
            // Remote images are loaded through AppResources.SetImage using the string form of the
            // reference.
            SSLib.AppResources.SetImage(IconImageView, Model.IconImageReference.Reference.ToString());
        }
        if (Model.IconLabelText.HasVisibleCharacters())
        {
            // IconLabel is created with the icon when its first model has icon label text, else by
            // the first later model that has one; it is never added to the layout.
            IconLabel ??= new TextView(Context);
            IconLabel.Text = Model.IconLabelText.ToUpper();
        }
    }

    /// <summary>
    /// Estimates height from the model alone: the background square size when that background
    /// applies, else IconSize, plus PresumedLabelHeight (0 when unset) if the title is visible.
    /// Stack spacing and label margin are not counted. Example: IconSize 24, no background and
    /// PresumedLabelHeight 16 give 40; no Model gives 0.
    /// </summary>
    public int TotalPresumedHeight
    {
        get
        {
            int result = 0;
            if (Model != null)
            {
                if (Model.IconBackgroundColor != null && Model.IconBackgroundSquareSize > 0)
                {
                    result += Model.IconBackgroundSquareSize.ToInt();
                }
                else
                {
                    result += Model.IconSize.ToInt();
                }
                if (Model.Title.HasVisibleCharacters())
                {
                    result += Model.PresumedLabelHeight ?? 0;
                }
            }
            return result;
        }
    }
}

/// <summary>
/// Holds one reusable item view for list display.
/// </summary>
public class SSMenuControlRecyclerViewHolder : BaseConstraintLayoutRecyclerViewHolder
{
    private SSMenuControlItemView _itemView;

    public SSMenuControl MenuBar { get; set; }

    public SSMenuControlItemModel Data { get; set; }

    public SSMenuControlRecyclerViewHolder(SSMenuControl menuBar, SSMenuControlItemView v, Action<int> listener) : base(v, listener)
    {
        MenuBar = menuBar;
        _itemView = v;
    }

    private SSMenuControlItemModel ConvertData()
    {
        return (SSMenuControlItemModel)Convert.ChangeType(Data, typeof(SSMenuControlItemModel));
    }

    /// <summary>
    /// The background colour is applied only on the first bind, while the view has no model yet.
    /// Later binds swap the model and refresh through UpdateIfNeeded.
    /// </summary>
    public SSMenuControlItemView Update(SSMenuControlItemModel itemModel, Color backgroundColor, int cornerRadius, Alignment alignment)
    {
        if (_itemView.Model == null)
        {
            _itemView.SetBackgroundColor(backgroundColor);
        }
        _itemView.Model = itemModel;
        _itemView.UpdateIfNeeded();
        return _itemView;
    }
}

/// <summary>The menu control's item views, one SSMenuControlItemView per item model.</summary>
public partial class SSMenuControl
{
    /// <summary>
    /// Item views in model order. Their indexes match ViewModel.ItemModels and are used by
    /// selection and badge updates.
    /// </summary>
    private readonly System.Collections.Generic.List<SSMenuControlItemView> _itemViews = new System.Collections.Generic.List<SSMenuControlItemView>();

    partial void LayoutItems()
    {
        // Existing views are kept only for a grid menu with RecycleGrid set and an unchanged item
        // count; in any other case all rows and views are rebuilt.
        if (!(ViewModel.IsGridMenu && RecycleGrid && _itemViews.Count == ViewModel.ItemModels.Count))
        {
            _rows.RemoveAllViews();
            _itemViews.Clear();
            LinearLayout row = null;
            var index = 0;
            foreach (var model in ViewModel.ItemModels)
            {
                // Starts a new horizontal row when none exists or the current one already holds
                // RowSize items. For example, 7 items with RowSize 3 give rows of 3, 3 and 1.
                if (row == null || row.ChildCount >= RowSize)
                {
                    row = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Horizontal };
                    row.SetGravity(ViewModel.IsFloatingMenu ? FloatingMenuGravity : GravityFlags.Center);
                    _rows.AddView(row);
                }
                var itemView = new SSMenuControlItemView(Context, ViewModel.ItemVerticalAlignment);
                // Copied for each item so that each click handler reports its own index.
                var position = index++;
                itemView.Click += (s, e) => OnItemClicked(position);
                row.AddView(itemView);
                // Fill mode gives each item zero width and weight 1, so the items share the row's
                // width equally and match its height; otherwise items are ItemSize squares. Half
                // of Spacing on each side puts Spacing between neighbours, rounded down: Spacing 5
                // gives 2 per side and 4 between.
                var fill = ItemsDistributionMode == SSMenuControlItemsDistributionMode.Fill;
                itemView.LayoutParameters = new LinearLayout.LayoutParams(fill ? 0 : ItemSize, fill ? LP.MatchParent : ItemSize, fill ? 1f : 0f)
                {
                    LeftMargin = Spacing / 2,
                    RightMargin = Spacing / 2,
                };
                _itemViews.Add(itemView);
            }
        }
        for (var i = 0; i < _itemViews.Count; i++)
        {
            var itemView = _itemViews[i];
            itemView.Model = ViewModel.ItemModels[i];
            if (ItemBackgroundColor != null)
            {
                if (ItemShape == Shape2D.Circle)
                {
                    // A radius of half ItemSize turns the square ItemSize item into a circle.
                    itemView.SetRoundedBackground(ItemBackgroundColor.NativeColor(), ItemSize / 2f);
                }
                else
                {
                    itemView.SetBackgroundColor(ItemBackgroundColor.NativeColor());
                }
            }
            itemView.UpdateIfNeeded();
            // && binds before ||, so outside tab bars and segmented controls every item is shown
            // as selected; inside those two, only SelectedIndex is.
            itemView.ShowSelected(!ViewModel.IsTabBar && !ViewModel.IsSegmentedControl || i == ViewModel.SelectedIndex, ViewModel.SelectionIndicatorDisabledAlpha);
        }
    }

    partial void ShowSelectedItem(int index)
    {
        for (var i = 0; i < _itemViews.Count; i++)
        {
            _itemViews[i].ShowSelected(i == index, ViewModel.SelectionIndicatorDisabledAlpha);
        }
    }

    /// <summary>
    /// Indexes beyond the item count are ignored. An empty value removes the badge with animation,
    /// and after that UpdateBadge(string) finds no badge and does nothing.
    /// </summary>
    partial void UpdateItemBadge(int index, string value)
    {
        if (index < _itemViews.Count)
        {
            if (string.IsNullOrEmpty(value))
            {
                _itemViews[index].RemoveBadge();
            }
            else
            {
                _itemViews[index].UpdateBadge(value);
            }
        }
    }

    /// <summary>
    /// Only raises height: the result is the larger of the incoming value and every item's presumed
    /// height.
    /// </summary>
    partial void MeasureItemHeight(ref int height)
    {
        foreach (var itemView in _itemViews)
        {
            height = Math.Max(height, itemView.TotalPresumedHeight);
        }
    }
}
