/*
 * Builds a horizontal row of tappable tab items inside a relative layout and keeps one of them
 * selected. Callers create the bar with either background resource ids or drawables, set Style,
 * FontSize and the icon sizes, add items with AddItem, and then call Build once. Each item takes
 * the bar's current Style and its list position as Index when it is added, so Style must be set
 * before any AddItem call. Build copies sizing and first/last flags into each item, renders it in
 * the default or the bottom-tab layout, selects the first item and deselects the rest. Tapping an
 * item calls SelectItem with its Index, which moves the selected state across the items and raises
 * ItemSelected.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Drawing;
using AlreTor.BLL;
using DP = AlreTor.BLL.CurrentPlatform.NumberExtensions;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// TabBar can easely be used to provide a tabbed simple interface (use item's tag when you need to run different logic)
    /// </summary>
    public class TabBar : RelativeLayout
    {
        // Fields ------------------------------------------------------------------
        private List<Item> items;
        /// <summary>
        /// Horizontal LinearLayout created in Build that holds every item; its WeightSum is set to
        /// the item count.
        /// </summary>
        private LinearLayout itemsContainer;
        /// <summary>
        /// Image resource placed under the items; Build adds it only when the value is greater than
        /// zero, and the constructors without this argument leave it at zero.
        /// </summary>
        private int backgroundRes;
        /// <summary>
        /// Item background resources, passed to items whenever the drawable pair below is
        /// incomplete; the colour-based AddItem overloads pass neither these nor the drawables.
        /// </summary>
        private int itemBackgroundNormalRes;
        private int itemBackgroundSelectedRes;
        /// <summary>
        /// Item background drawables; AddItem uses them only when both are non-null, and in that
        /// case they replace the resource ids.
        /// </summary>
        private Drawable itemBackgroundNormalDrawable;
        private Drawable itemBackgroundSelectedDrawable;
        /// <summary>
        /// Margins applied to each item's ContentView in both render styles; constructors without
        /// this argument use a new Margins instance.
        /// </summary>
        private Margins itemContentMargins;

        // Nested Classes ----------------------------------------------------------
        public class Item : RelativeLayout
        {
            // Fields --------------------------------------------------
            private string title;
            /// <summary>
            /// In the default style, zero means no icon view and a negative value gives an icon
            /// view with no image; bottom tabs draw an icon only for values above zero.
            /// </summary>
            private int iconRes;
            /// <summary>
            /// Drawn under the icon in the default style only; the constructors that don't take it
            /// leave it at zero, so no placeholder view is created.
            /// </summary>
            private int iconPlaceholderRes;
            /// <summary>
            /// When greater than zero these ids take precedence over the drawables in Select and
            /// Deselect; each constructor fills one pair, the other pair, or neither.
            /// </summary>
            private int backgroundNormalRes;
            private int backgroundSelectedRes;
            private Drawable backgroundNormalDrawable;
            private Drawable backgroundSelectedDrawable;
            /// <summary>
            /// Full-size image behind the content, created by either render method; Select and
            /// Deselect use it, so they can only work after Build.
            /// </summary>
            private ImageView backgroundImage;
            private ImageView iconImage;
            private ImageView iconPlaceholderImage;
            private TextView label;
            /// <summary>
            /// Owning bar, used for its Context, FontSize, ShowSeparators and content margins, and
            /// to route clicks to SelectItem.
            /// </summary>
            private TabBar bar;
            /// <summary>
            /// Set after the first Build, so later calls add no second set of views and no second
            /// click handler.
            /// </summary>
            private bool built;
            /// <summary>
            /// Left as Undefined by the constructors without a style, which renders like
            /// TopSegments because only BottomTabs takes the other path.
            /// </summary>
            private TabBarStyle style;
            /// <summary>
            /// Set only by the colour constructor; when present, Select and Deselect tint the icon
            /// with these colours.
            /// </summary>
            private Color? normalColor = null;
            private Color? highlightColor = null;

            // Properties ----------------------------------------------
            public string Title
            {
                get { return title; }
                set
                {
                    title = value;

                    // Before Build, or when no label was created, only the field changes; Build
                    // reads the field later, but a title set after Build on an item that has no
                    // label is shown nowhere.
                    if (null != label)
                        label.Text = value;
                }
            }

            /// <summary>
            /// Overwritten by TabBar.Build from the bar's IconSize just before the item is built;
            /// only the bottom-tab style reads it, as the icon's width and height.
            /// </summary>
            public int IconSize { get; set; } = DP.Pixels(34);
            /// <summary>
            /// Also copied from the bar; in bottom tabs it is the icon's top margin when the title
            /// has visible characters.
            /// </summary>
            public int IconTopMarginWhenHasTitle { get; set; } = DP.Pixels(4);
            public TextView Label { get { return label; } }
            public ImageView IconImageView { get { return iconImage; } }
            public ImageView IconPlaceholderImageView { get { return iconPlaceholderImage; } }
            /// <summary>
            /// Read only by the default style; when null, the icon and placeholder get a
            /// DP.Pixels(2) top and bottom margin instead. The bar never sets it, so set it through
            /// GetItem before Build.
            /// </summary>
            public Margins IconMargins { get; set; }
            /// <summary>
            /// Set by TabBar.Build before the item is built; bottom tabs skip the left separator on
            /// the first item and the right separator on the last.
            /// </summary>
            public bool IsFirst { get; set; }
            public bool IsLast { get; set; }

            /// <summary>
            /// Position in the bar's list at the time of AddItem; SelectItem finds items by this
            /// value.
            /// </summary>
            public int Index { get; private set; }
            /// <summary>
            /// RelativeLayout inside the item, inset by the bar's content margins, that holds the
            /// icon, placeholder, label and separators; null until Build.
            /// </summary>
            public ViewGroup ContentView { get; private set; }

            // Constructors --------------------------------------------
            public Item(int index, string title, int iconRes, int backgroundNormalRes, int backgroundSelectedRes, TabBar bar)
                : base(bar.Context)
            {
                Index = index;
                this.title = title;
                this.iconRes = iconRes;
                this.backgroundNormalRes = backgroundNormalRes;
                this.backgroundSelectedRes = backgroundSelectedRes;
                this.bar = bar;
            }

            /// <summary>
            /// Used by AddItem when the bar has no complete drawable pair, so the item receives the
            /// bar's resource ids and Style.
            /// </summary>
            public Item(int index, string title, int iconRes, int backgroundNormalRes, int backgroundSelectedRes, TabBar bar, TabBarStyle style)
                : base(bar.Context)
            {
                Index = index;
                this.title = title;
                this.iconRes = iconRes;
                this.backgroundNormalRes = backgroundNormalRes;
                this.backgroundSelectedRes = backgroundSelectedRes;
                this.bar = bar;
                this.style = style;
            }

            public Item(int index, string title, int iconRes, int iconPlaceholderRes, int backgroundNormalRes, int backgroundSelectedRes, TabBar bar, TabBarStyle style)
                : base(bar.Context)
            {
                Index = index;
                this.title = title;
                this.iconRes = iconRes;
                this.iconPlaceholderRes = iconPlaceholderRes;
                this.backgroundNormalRes = backgroundNormalRes;
                this.backgroundSelectedRes = backgroundSelectedRes;
                this.bar = bar;
                this.style = style;
            }


            /// <summary>
            /// Drawable-based constructors; the resource ids stay zero, so Select and Deselect fall
            /// through to the drawable branch.
            /// </summary>
            public Item(int index, string title, int iconRes, Drawable backgroundNormalDrawable, Drawable backgroundSelectedDrawable, TabBar bar)
                : base(bar.Context)
            {
                Index = index;
                this.title = title;
                this.iconRes = iconRes;
                this.backgroundNormalDrawable = backgroundNormalDrawable;
                this.backgroundSelectedDrawable = backgroundSelectedDrawable;
                this.bar = bar;
            }

            public Item(int index, string title, int iconRes, Drawable backgroundNormalDrawable, Drawable backgroundSelectedDrawable, TabBar bar, TabBarStyle style)
                : base(bar.Context)
            {
                Index = index;
                this.title = title;
                this.iconRes = iconRes;
                this.backgroundNormalDrawable = backgroundNormalDrawable;
                this.backgroundSelectedDrawable = backgroundSelectedDrawable;
                this.bar = bar;
                this.style = style;
            }

            public Item(int index, string title, int iconRes, int iconPlaceholderRes, Drawable backgroundNormalDrawable, Drawable backgroundSelectedDrawable, TabBar bar, TabBarStyle style)
                : base(bar.Context)
            {
                Index = index;
                this.title = title;
                this.iconRes = iconRes;
                this.iconPlaceholderRes = iconPlaceholderRes;
                this.backgroundNormalDrawable = backgroundNormalDrawable;
                this.backgroundSelectedDrawable = backgroundSelectedDrawable;
                this.bar = bar;
                this.style = style;
            }

            /// <summary>
            /// Sets no background resource or drawable, so Select and Deselect change only the
            /// selected state and the icon tint.
            /// </summary>
            public Item(int index, string title, int iconRes, Color normalColor, Color highlightColor, TabBar bar, TabBarStyle style)
                : base(bar.Context)
            {
                Index = index;
                this.title = title;
                this.iconRes = iconRes;
                this.bar = bar;
                this.style = style;
                this.normalColor = normalColor;
                this.highlightColor = highlightColor;
            }


            // Methods -------------------------------------------------
            public void Select()
            {
                // SelectItem reads this flag to skip items that are already in the wanted state.
                Selected = true;

                // A resource id wins over a drawable; with neither, the background image keeps
                // whatever it already shows.
                if (this.backgroundSelectedRes > 0)
                {
                    backgroundImage.SetImageResource(this.backgroundSelectedRes);
                }
                else if (null != backgroundSelectedDrawable)
                {
                    // A drawable goes on the image view's Background, while a resource is set as
                    // its image content and scaled by FitXy.
                    backgroundImage.Background = backgroundSelectedDrawable;
                }

                // In the default style with iconRes of zero, or a title-only bottom tab, no icon
                // view exists, so the highlight colour is skipped there.
                if (highlightColor.HasValue && null != iconImage)
                {
                    iconImage.SetColorFilter(highlightColor.Value);
                }
            }

            /// <summary>
            /// Mirrors Select with the normal background and colour; TabBar.Build calls it on every
            /// item except the first.
            /// </summary>
            public void Deselect()
            {
                Selected = false;

                if (this.backgroundNormalRes > 0)
                {
                    backgroundImage.SetImageResource(this.backgroundNormalRes);
                }
                else if (null != backgroundNormalDrawable)
                {
                    backgroundImage.Background = backgroundNormalDrawable;
                }

                if (normalColor.HasValue && null != iconImage)
                {
                    iconImage.SetColorFilter(normalColor.Value);
                }

            }

            /// <summary>
            /// Must run after the bar has copied IconSize, IconTopMarginWhenHasTitle, IsFirst and
            /// IsLast, and after any IconMargins is set, because the render methods read them.
            /// </summary>
            public void Build()
            {
                if (!built)
                {
                    // Zero width with weight 1 gives each item an equal share of the container;
                    // with WeightSum equal to the item count, four items each take a quarter of
                    // the width.
                    this.LayoutParameters = new LinearLayout.LayoutParams(0, LP.MatchParent, 1);

                    // Only BottomTabs takes the stacked layout; TopSegments and Undefined both use
                    // the default one.
                    if (style == TabBarStyle.BottomTabs)
                    {
                        RenderBottomTabs();
                    }
                    else
                    {
                        RenderDefault();
                    }

                    // Taps go through the bar, so the previous selection is cleared and
                    // ItemSelected is raised; the bar ignores taps while it is disabled.
                    this.Click += (sender, e) =>
                    {
                        bar.SelectItem(Index);
                    };
                }

                built = true;
            }


            /// <summary>
            /// Default layout: a full-size background, then a content area with an optional
            /// placeholder and icon at its start and an optional label centred vertically to their
            /// right.
            /// </summary>
            private void RenderDefault()
            {
                // render background
                backgroundImage = new ImageView(bar.Context);
                // FitXy stretches the background image to fill the item in both directions,
                // whatever its aspect ratio.
                backgroundImage.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
                backgroundImage.SetScaleType(ImageView.ScaleType.FitXy);
                this.AddView(backgroundImage);

                // render icon
                if (iconRes != 0)
                {
                    iconImage = new ImageView(bar.Context);

                    // A negative iconRes still creates the view but sets no image, so the label is
                    // still placed to its right and a colour filter still applies to it.
                    if (iconRes > 0)
                    {
                        iconImage.SetImageResource(iconRes);
                    }

                    // These fixed ids let the label's RightOf rule refer to the icon, or to the
                    // placeholder with id 202, inside ContentView.
                    iconImage.Id = 201;
                    iconImage.SetScaleType(ImageView.ScaleType.CenterInside);
                    iconImage.SetAdjustViewBounds(true);
                    // Full height with wrapped width; the margins set below inset the icon from
                    // the top and bottom of the content area.
                    iconImage.LayoutParameters = new RelativeLayout.LayoutParams(LP.WrapContent, LP.MatchParent);

                    if (IconMargins != null)
                    {
                        (iconImage.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(
                            IconMargins.Left,
                            IconMargins.Top,
                            IconMargins.Right,
                            IconMargins.Bottom
                        );
                    }
                    else
                    {
                        var pixels = DP.Pixels(2);
                        (iconImage.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(0, pixels, 0, pixels);
                    }
                }


                // The placeholder is built like the icon, with the same margins, so the two line
                // up on top of each other.
                if (iconPlaceholderRes != 0)
                {
                    iconPlaceholderImage = new ImageView(bar.Context);

                    if (iconPlaceholderRes > 0)
                    {
                        iconPlaceholderImage.SetImageResource(iconPlaceholderRes);
                    }

                    iconPlaceholderImage.Id = 202;
                    iconPlaceholderImage.SetScaleType(ImageView.ScaleType.CenterInside);
                    iconPlaceholderImage.SetAdjustViewBounds(true);
                    iconPlaceholderImage.LayoutParameters = new RelativeLayout.LayoutParams(LP.WrapContent, LP.MatchParent);

                    if (IconMargins != null)
                    {
                        (iconPlaceholderImage.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(
                            IconMargins.Left,
                            IconMargins.Top,
                            IconMargins.Right,
                            IconMargins.Bottom
                        );
                    }
                    else
                    {
                        var pixels = DP.Pixels(2);
                        (iconPlaceholderImage.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(0, pixels, 0, pixels);
                    }
                }

                // render title
                if (title.HasVisibleCharacters())
                {
                    // The label text starts DarkGray at the bar's FontSize and is left-aligned in
                    // this style, while bottom tabs centre it.
                    label = new TextViewFactory<RelativeLayout.LayoutParams>().Create(
                         bar.Context,
                         title,
                         0,
                         0,
                         ViewGroup.LayoutParams.MatchParent,
                         Color.DarkGray,
                         bar.FontSize,
                         true,
                         GravityFlags.Left,
                         true
                     );
                }


                // Added after the background image, so the content draws above it, and inset from
                // the item's edges by the bar's item content margins.
                ContentView = new RelativeLayout(bar.Context);
                ContentView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
                (ContentView.LayoutParameters as RelativeLayout.LayoutParams)
                    .SetMargins(
                        bar.itemContentMargins.Left,
                        bar.itemContentMargins.Top,
                        bar.itemContentMargins.Right,
                        bar.itemContentMargins.Bottom
                    );

                // Added before the icon with no position rule on either view, so both sit at the
                // content's start and the icon draws over the placeholder.
                if (null != iconPlaceholderImage)
                {
                    ContentView.AddView(iconPlaceholderImage);
                }

                if (null != iconImage)
                {
                    ContentView.AddView(iconImage);
                }

                // if we have a label
                if (null != label)
                {
                    ContentView.AddView(label);

                    (label.LayoutParameters as RelativeLayout.LayoutParams)
                        .AddRule(LayoutRules.CenterVertical);


                    // position the label to the right of the placeholder, or else of the icon
                    if (null != iconPlaceholderImage)
                    {
                        (label.LayoutParameters as RelativeLayout.LayoutParams)
                            .AddRule(LayoutRules.RightOf, iconPlaceholderImage.Id);
                    }
                    else if (null != iconImage)
                    {
                        (label.LayoutParameters as RelativeLayout.LayoutParams)
                            .AddRule(LayoutRules.RightOf, iconImage.Id);
                    }
                }

                // ContentView is added last, so it stays above the background image that Select
                // and Deselect change.
                this.AddView(ContentView);
            }



            /// <summary>
            /// Bottom-tab layout: an icon of IconSize centred horizontally, a label pinned to the
            /// bottom, and optional separator lines at the sides of the content area.
            /// </summary>
            private void RenderBottomTabs()
            {
                backgroundImage = new ImageView(bar.Context);
                backgroundImage.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
                backgroundImage.SetScaleType(ImageView.ScaleType.FitXy);
                this.AddView(backgroundImage);

                // Unlike the default style, only a positive iconRes creates an icon here, so zero
                // or a negative value leaves iconImage null and the colour tint is skipped.
                if (iconRes > 0)
                {
                    iconImage = new ImageView(bar.Context);

                    iconImage.SetImageResource(iconRes);
                    iconImage.Id = 201;
                    iconImage.SetScaleType(ImageView.ScaleType.CenterInside);
                    iconImage.SetAdjustViewBounds(true);
                    // A square of the copied IconSize; the DP.Pixels(34) default applies unless
                    // the bar's IconSize was changed before Build.
                    iconImage.LayoutParameters = new RelativeLayout.LayoutParams(IconSize, IconSize);
                    (iconImage.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
                    {
                        x.AddRule(LayoutRules.CenterHorizontal);

                        // With a title, the icon hangs from the top by IconTopMarginWhenHasTitle
                        // to leave room for the label below it; without one, it is centred
                        // vertically.
                        if (title.HasVisibleCharacters())
                        {
                            x.TopMargin = IconTopMarginWhenHasTitle;
                        }
                        else
                        {
                            x.AddRule(LayoutRules.CenterVertical);
                        }
                    });
                }

                // render title
                if (title.HasVisibleCharacters())
                {
                    // Same as the default label but centred, so the text sits in the middle of the
                    // content width under the icon.
                    label = new TextViewFactory<RelativeLayout.LayoutParams>().Create(
                         bar.Context,
                         title,
                         0,
                         0,
                         ViewGroup.LayoutParams.MatchParent,
                         Color.DarkGray,
                         bar.FontSize,
                         true,
                         GravityFlags.Center,
                         true
                     );
                }

                ContentView = new RelativeLayout(bar.Context);
                ContentView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
                (ContentView.LayoutParameters as RelativeLayout.LayoutParams)
                    .SetMargins(
                        bar.itemContentMargins.Left,
                        bar.itemContentMargins.Top,
                        bar.itemContentMargins.Right,
                        bar.itemContentMargins.Bottom
                    );

                if (null != iconImage)
                {
                    ContentView.AddView(iconImage);
                }

                if (null != label)
                {
                    ContentView.AddView(label);
                    (label.LayoutParameters as RelativeLayout.LayoutParams).With(x =>
                    {
                        // The label is pinned to the content's bottom with a DP.Pixels(3) gap and
                        // is not positioned relative to the icon.
                        x.AddRule(LayoutRules.AlignParentBottom);
                        x.BottomMargin = DP.Pixels(3);
                    });
                }

                this.AddView(ContentView);

                // Separators go inside ContentView, so they sit within the content margins, and
                // each inner boundary gets two lines, one from each neighbour. With three items,
                // the first has only a right line, the middle one has both lines and the last has
                // only a left line.
                if (bar.ShowSeparators)
                {
                    var lineWidth = DP.Pixels(1);

                    if (!IsFirst)
                    {
                        var side = new LineFactory<RelativeLayout.LayoutParams>().Create(
                            Context,
                            x: 0,
                            y: 0,
                            w: lineWidth,
                            h: ViewGroup.LayoutParams.MatchParent,
                            color: new Color(26, 44, 0)
                        );
                        // The line colour is drawn at 20 percent opacity over the background.
                        side.SetAlpha(.2f);
                        ContentView.AddView(side);
                    }

                    if (!IsLast)
                    {
                        var side = new LineFactory<RelativeLayout.LayoutParams>().Create(
                             Context,
                             x: 0,
                             y: 0,
                             w: lineWidth,
                             h: ViewGroup.LayoutParams.MatchParent,
                             color: new Color(26, 44, 0)
                         );
                        side.SetAlpha(.2f);
                        (side.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.AlignParentRight);
                        // This line is aligned to the right edge, while the first line keeps the
                        // default left position.
                        ContentView.AddView(side);
                    }
                }
            }
        }

        /// <summary>
        /// Undefined is the default value, so a bar whose Style is never set renders its items in
        /// the default layout.
        /// </summary>
        public enum TabBarStyle
        {
            Undefined,
            TopSegments,
            BottomTabs
        }

        /// <summary>
        /// Raised after every SelectItem call on an enabled bar, including a tap on the item that
        /// is already selected; Build's initial selection does not raise it.
        /// </summary>
        public event EventHandler<EventArgs> ItemSelected;

        private void RaiseItemSelected()
        {
            if (null != ItemSelected)
                ItemSelected(this, EventArgs.Empty);
        }


        /// <summary>
        /// Set to the first item by Build and to the newly selected item by SelectItem; it stays
        /// unchanged when SelectItem gets an index that no item has.
        /// </summary>
        public Item SelectedItem { get; private set; }
        public int SelectedIndex { get; private set; }
        /// <summary>
        /// Passed to every label when the items are built; every constructor sets it to 14.
        /// </summary>
        public int FontSize { get; set; }
        /// <summary>
        /// Copied into each item by Build, so a change made after Build has no effect.
        /// </summary>
        public int IconSize { get; set; } = DP.Pixels(34);
        public int IconTopMarginWhenHasTitle { get; set; } = DP.Pixels(4);
        public TabBarStyle Style { get; set; }
        /// <summary>
        /// Read only by bottom-tab items.
        /// </summary>
        public bool ShowSeparators { get; set; } = true;

        // Contructor ------------------------------------------------------------------
        public TabBar(Context context, int itemBackgroundNormalRes, int itemBackgroundSelectedRes)
            : base(context)
        {
            // In the resource-based constructors, a missing backgroundRes means no bar background
            // is added, and missing margins are replaced by a default Margins.
            this.itemBackgroundNormalRes = itemBackgroundNormalRes;
            this.itemBackgroundSelectedRes = itemBackgroundSelectedRes;
            this.itemContentMargins = new Margins();
            this.FontSize = 14;
        }

        public TabBar(Context context, int backgroundRes, int itemBackgroundNormalRes, int itemBackgroundSelectedRes)
            : base(context)
        {
            this.backgroundRes = backgroundRes;
            this.itemBackgroundNormalRes = itemBackgroundNormalRes;
            this.itemBackgroundSelectedRes = itemBackgroundSelectedRes;
            this.itemContentMargins = new Margins();
            this.FontSize = 14;
        }


        public TabBar(Context context, int itemBackgroundNormalRes, int itemBackgroundSelectedRes, Margins itemContentMargins)
            : base(context)
        {
            this.itemBackgroundNormalRes = itemBackgroundNormalRes;
            this.itemBackgroundSelectedRes = itemBackgroundSelectedRes;
            this.itemContentMargins = itemContentMargins;
            this.FontSize = 14;
        }

        public TabBar(Context context, int backgroundRes, int itemBackgroundNormalRes, int itemBackgroundSelectedRes, Margins itemContentMargins)
            : base(context)
        {
            this.backgroundRes = backgroundRes;
            this.itemBackgroundNormalRes = itemBackgroundNormalRes;
            this.itemBackgroundSelectedRes = itemBackgroundSelectedRes;
            this.itemContentMargins = itemContentMargins;
            this.FontSize = 14;
        }

        public TabBar(Context context, Drawable itemBackgroundNormalDrawable, Drawable itemBackgroundSelectedDrawable)
            : base(context)
        {
            // In the drawable-based constructors, items get these only when both drawables are
            // non-null; otherwise the zero resource ids are passed and item backgrounds don't
            // change on selection.
            this.itemBackgroundNormalDrawable = itemBackgroundNormalDrawable;
            this.itemBackgroundSelectedDrawable = itemBackgroundSelectedDrawable;
            this.itemContentMargins = new Margins();
            this.FontSize = 14;
        }

        public TabBar(Context context, Drawable itemBackgroundNormalDrawable, Drawable itemBackgroundSelectedDrawable, Margins itemContentMargins)
            : base(context)
        {
            this.itemBackgroundNormalDrawable = itemBackgroundNormalDrawable;
            this.itemBackgroundSelectedDrawable = itemBackgroundSelectedDrawable;
            this.itemContentMargins = itemContentMargins;
            this.FontSize = 14;
        }

        // Methods ---------------------------------------------------------------------

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="iconRes">Icon res.</param>
        /// <param name="tag">Tag.</param>
        public void AddItem(string title, int iconRes, string tag)
        {
            // The list is created on the first AddItem call, so Build, GetItem and SelectItem need
            // at least one item added first.
            if (null == items)
            {
                items = new List<Item>();
            }

            Item item;

            // Both drawables are required; if either is null, the resource ids are used instead,
            // and these are zero in the drawable constructors.
            if (null != itemBackgroundNormalDrawable && null != itemBackgroundSelectedDrawable)
            {
                // items.Count before Add gives zero-based indices without gaps that match list
                // positions; the bar's current Style is fixed into the item here.
                item = new Item(items.Count, title, iconRes, itemBackgroundNormalDrawable, itemBackgroundSelectedDrawable, this, Style);
            }
            else
            {
                item = new Item(items.Count, title, iconRes, itemBackgroundNormalRes, itemBackgroundSelectedRes, this, Style);
            }
            // The tag lets a caller tell items apart after a selection, for example through
            // SelectedItem.Tag.
            item.Tag = tag;

            items.Add(item);
        }


        /// <summary>
        /// Adds an item with a placeholder image under its icon; only the default style shows the
        /// placeholder.
        /// </summary>
        public void AddItem(string title, int iconRes, int iconPlaceholderRes, string tag)
        {
            if (null == items)
            {
                items = new List<Item>();
            }

            Item item;

            if (null != itemBackgroundNormalDrawable && null != itemBackgroundSelectedDrawable)
            {
                item = new Item(items.Count, title, iconRes, iconPlaceholderRes, itemBackgroundNormalDrawable, itemBackgroundSelectedDrawable, this, Style);
            }
            else
            {
                item = new Item(items.Count, title, iconRes, iconPlaceholderRes, itemBackgroundNormalRes, itemBackgroundSelectedRes, this, Style);
            }
            item.Tag = tag;

            items.Add(item);
        }


        /// <summary>
        /// Adds the item.
        /// </summary>
        public void AddItem(string title, int iconRes, string tag, Color normalColor, Color highlightColor)
        {
            if (null == items)
            {
                items = new List<Item>();
            }

            // Ignores the bar's background resources and drawables, so selecting this item only
            // changes the icon tint.
            var item = new Item(items.Count, title, iconRes, normalColor, highlightColor, this, Style);
            item.Tag = tag;

            items.Add(item);
        }


        /// <summary>
        /// Adds the item.
        /// </summary>
        public void AddItem(string title, int iconRes, string tag, ColorInfo normalColor, ColorInfo highlightColor)
        {
            if (null == items)
            {
                items = new List<Item>();
            }

            // The ColorInfo values are converted with ToColor once, at the moment the item is
            // added.
            var item = new Item(items.Count, title, iconRes, normalColor.ToColor(), highlightColor.ToColor(), this, Style);
            item.Tag = tag;

            items.Add(item);
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="index">Index.</param>
        public Item GetItem(int index)
        {
            // Throws when no item has been added, since the list is then null, or when index is
            // outside 0 to Count - 1.
            return items[index];
        }

        /// <summary>
        /// Build this instance.
        /// </summary>
        public void Build()
        {
            // Added first so it lies under the items container; a value of zero or less skips it.
            if (backgroundRes > 0)
            {
                var background = new ImageView(Context);
                background.SetBackgroundResource(backgroundRes);
                AddView(background);
            }

            itemsContainer = new LinearLayout(Context);
            itemsContainer.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            // A WeightSum equal to the item count matches the weight of 1 that each item gives
            // itself.
            itemsContainer.WeightSum = items.Count;
            this.AddView(itemsContainer);

            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];

                // These flags and sizes must be set before item.Build, because the render methods
                // read them.
                item.IsFirst = i == 0;
                item.IsLast = i == items.Count - 1;
                item.IconSize = IconSize;
                item.IconTopMarginWhenHasTitle = IconTopMarginWhenHasTitle;
                item.Build();

                // An exception while selecting or deselecting an item is written to the console
                // and skipped, and building continues with the item.
                try
                {
                    // The first item starts out selected, and no ItemSelected event is raised for
                    // it.
                    if (i == 0)
                    {
                        item.Select();
                        SelectedItem = item;
                        SelectedIndex = 0;
                    }
                    else
                    {
                        item.Deselect();
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                }

                // Items join the container after they are built and given their selection state,
                // left to right in insertion order.
                itemsContainer.AddView(item);
            }

            // A full-width LightGray line of DP.Pixels(1) height is added last, so it draws over
            // the items; LineFactory decides its position.
            RelativeLayout line = new LineFactory<RelativeLayout.LayoutParams>()
                .Create(Context, 0, 0, LP.MatchParent, DP.Pixels(1), Color.LightGray);
            this.AddView(line);
        }

        /// <summary>
        /// Selects the item.
        /// </summary>
        /// <param name="index">Index.</param>
        public void SelectItem(int index)
        {
            // A disabled bar ignores the request and raises no event.
            if (!Enabled) return;

            // Every item is visited, so the old selection is cleared whatever it was; an index
            // that no item has deselects them all, leaves SelectedItem pointing at the deselected
            // item and still raises ItemSelected.
            foreach (var item in items)
            {
                if (item.Index == index)
                {
                    // Selecting the current item again leaves it untouched and keeps SelectedIndex
                    // and SelectedItem as they are.
                    if (!item.Selected)
                    {
                        item.Select();
                        SelectedIndex = item.Index;
                        SelectedItem = item;
                    }
                }
                else
                {
                    if (item.Selected)
                        item.Deselect();
                }
            }

            RaiseItemSelected();
        }
    }
}
