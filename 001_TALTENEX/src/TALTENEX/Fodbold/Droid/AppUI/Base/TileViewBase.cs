using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Text;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using Orientation = Android.Widget.Orientation;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    /// <summary>
    /// Base of every list tile: the tile is a relative layout padded by CellPadding (plus CellSpacing
    /// below) around ContentView, a constraint layout holding the tile's views. StackView is a vertical
    /// stack in ContentView (below the optional header), made on first use.
    /// </summary>
    public class TileViewBase : ReactiveRelativeLayoutBase
    {
        public static Margins BaseCellPadding = new Margins(10.Px(), 5.Px(), 10.Px(), 5.Px());
        public static int BaseEstimatedCellViewHeight = 50.Px();

        private Margins _cellPadding = BaseCellPadding;
        private int _cellSpacing;
        private LinearLayout _stackView;
        private LinearLayout _collapsibleContainer;
        private FDKLabel _titleLabel;

        public SSConstraintLayout ContentView { get; }
        public RelativeLayout HeaderView { get; private set; }
        public FDKLabel SupplementaryTextField { get; set; }

        public Color UnderlyingCellBackgroundColor { get; set; } = Color.Transparent;
        public int CellViewCornerRadius { get; set; }
        public int? ContentViewCornerRadius { get; set; }
        public bool ApplyCellViewCornerRadius { get; set; } = true;
        public int EstimatedCellViewHeight { get; set; } = BaseEstimatedCellViewHeight;

        public string Title { get; set; }
        public float TitleSize { get; set; }
        public bool UpperCasedTitle { get; set; }
        public Color TextColor { get; set; } = Color.Black;

        public Typeface TitleFont { get; set; }
        public float TitleFontSize { get; set; }
        public Typeface SubtitleFont { get; set; }
        public float SubtitleFontSize { get; set; }
        public Typeface DetailFont { get; set; }
        public float DetailFontSize { get; set; }

        public bool CollapsibleStack { get; set; }
        public (bool expand, bool collapse) CollapsibleStackAnimated { get; set; }
        public ExpandableState CollapsibleInitialState { get; set; } = ExpandableState.Expanded;
        public ExpandableState CollapsibleState { get; private set; } = ExpandableState.Expanded;

        public Margins CellPadding
        {
            get => _cellPadding;
            set
            {
                _cellPadding = value;
                ApplyCellPadding();
            }
        }

        public int CellSpacing
        {
            get => _cellSpacing;
            set
            {
                _cellSpacing = value;
                ApplyCellPadding();
            }
        }

        /// <summary>
        /// The tile's vertical stack, below the header when there is one.
        /// </summary>
        public LinearLayout StackView
        {
            get
            {
                if (_stackView == null)
                {
                    _stackView = new LinearLayout(Context) { Orientation = Orientation.Vertical };
                    _stackView.Id = NextControlId();
                    ContentView.AddViewWithId(_stackView);
                    LayoutStackView();
                }
                return _stackView;
            }
        }

        public TileViewBase(Context context) : this(context, true)
        {
        }

        public TileViewBase(Context context, bool autoInitContent) : base(context)
        {
            _cellSpacing = 0;
            ContentView = new SSConstraintLayout(context);
            ContentView.Id = NextControlId();
            AddView(ContentView);
            ContentView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
            ApplyCellPadding();
            if (autoInitContent)
                InitTile();
        }

        private void ApplyCellPadding()
        {
            var p = _cellPadding ?? new Margins(0);
            SetPadding(p.Left, p.Top, p.Right, p.Bottom + _cellSpacing);
        }

        private void LayoutStackView()
        {
            if (_stackView == null)
            {
                return;
            }
            var stack = (View)_collapsibleContainer ?? _stackView;
            ANLayoutConstraints.Activate(
                stack.ConstrainFillWidth(),
                HeaderView != null ? stack.ConstrainTopToBottom(HeaderView) : stack.ConstrainTop(),
                stack.ConstrainWrapHeight());
        }

        /// <summary>
        /// Builds the header row with the title (upper-cased when asked) in TextColor; with
        /// CollapsibleStack a tap on the header folds the stack in and out.
        /// </summary>
        protected void BuildHeaderView(int left, int right, int top, int bottom, Color backgroundColor)
        {
            if (HeaderView != null)
            {
                return;
            }
            HeaderView = new RelativeLayout(Context);
            HeaderView.Id = NextControlId();
            HeaderView.SetBackgroundColor(backgroundColor);
            HeaderView.SetPadding(left, top, right, bottom);

            _titleLabel = LabelFactory.Create(Context);
            _titleLabel.Id = NextControlId();
            _titleLabel.SetTextColor(TextColor);
            var size = TitleSize > 0 ? TitleSize : StyleManager.AppFont.H5.Size;
            _titleLabel.SetTextSize(Android.Util.ComplexUnitType.Sp, size);
            _titleLabel.Text = UpperCasedTitle ? Title?.ToUpper() : Title;
            _titleLabel.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent, new LayoutRuleInfo(LayoutRules.CenterVertical));
            HeaderView.AddView(_titleLabel);

            ContentView.AddViewWithId(HeaderView);
            ANLayoutConstraints.Activate(HeaderView.ConstrainFillWidth(), HeaderView.ConstrainTop(), HeaderView.ConstrainWrapHeight());

            if (CollapsibleStack)
            {
                _collapsibleContainer = new LinearLayout(Context) { Orientation = Orientation.Vertical };
                _collapsibleContainer.Id = NextControlId();
                ContentView.AddViewWithId(_collapsibleContainer);
                _stackView = new LinearLayout(Context) { Orientation = Orientation.Vertical };
                _stackView.Id = NextControlId();
                _collapsibleContainer.AddView(_stackView);
                CollapsibleState = CollapsibleInitialState;
                _collapsibleContainer.Visibility = CollapsibleState == ExpandableState.Expanded ? ViewStates.Visible : ViewStates.Gone;
                HeaderView.Click += (s, e) => ToggleCollapsibleStack();
            }
            LayoutStackView();
        }

        private void ToggleCollapsibleStack()
        {
            var newState = CollapsibleState == ExpandableState.Expanded ? ExpandableState.Collapsed : ExpandableState.Expanded;
            CollapsibleState = newState;
            _collapsibleContainer.Visibility = newState == ExpandableState.Expanded ? ViewStates.Visible : ViewStates.Gone;
            OnDidChangeExpandableState(newState);
        }

        protected virtual void OnDidChangeExpandableState(ExpandableState newState)
        {
        }

        /// <summary>
        /// Called by a subclass when its views are built: the tile then shows.
        /// </summary>
        protected void DidInitView()
        {
            Alpha = 1;
        }

        /// <summary>
        /// Scrolls the list or scroll view that holds this tile back to its top.
        /// </summary>
        protected void ScrollPageContentToTop()
        {
            var parent = Parent;
            while (parent != null)
            {
                if (parent is AndroidX.RecyclerView.Widget.RecyclerView rv)
                {
                    rv.ScrollToPosition(0);
                    return;
                }
                if (parent is ScrollView sv)
                {
                    sv.ScrollTo(0, 0);
                    return;
                }
                parent = parent.Parent;
            }
        }

        /// <summary>Gives the tile a rounded background of the colour.</summary>
        protected void SetRoundedBackground(Color color, float cornerRadius)
        {
            AndroidViewExtensions.SetRoundedBackground(this, color, cornerRadius);
        }

        protected virtual void InitTile()
        {
        }

        protected virtual void CellWillDisplay()
        {
        }

        public virtual void UpdateSupplementaryText(AttributedTextItem[] attributedTexts)
        {
        }

        public virtual void UpdateTile(object data)
        {
        }

        public virtual void UpdateTile(object data, ListItemAccessoryConfiguration[] accessories)
        {
            UpdateTile(data);
        }

        // Not handed on to UpdateTile(data): tiles that override both build their content from
        // UpdateTile(data) by calling this one with the payload (ListItemDetailsTileView).
        public virtual void UpdateTile(string title, object data)
        {
        }

        // Goes to the data overload: a list tile's (title, data) override fills itself through
        // the longer overloads, which end here.
        public virtual void UpdateTile(string title, string subtitle, object data)
        {
            UpdateTile(data);
        }

        public virtual void UpdateTile(string title, string html)
        {
        }

        // Goes to the data overload: a list tile's (title, subtitle, data) override fills its label
        // through this one (ListItemTextRowsTileView), which must not hand it back.
        public virtual void UpdateTile(string title, string subtitle, AlreTor.BLL.Media.ImageReference leftSideImage, bool rightSideChevron, object data)
        {
            UpdateTile(data);
        }

        public virtual void UpdateTile(string title, string subtitle, object data, ListItemAccessoryConfiguration[] accessories)
        {
            UpdateTile(title, subtitle, data);
        }

        public virtual void UpdateTile(string title, string subtitle, AlreTor.BLL.Media.ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] accessories)
        {
            UpdateTile(title, subtitle, data, accessories);
        }

        public virtual void UpdateTile(string title, string subtitle, AlreTor.BLL.Media.ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] accessories, AlreTor.BLL.DataSet.IndexPath indexPath)
        {
            UpdateTile(title, subtitle, leftSideImage, rightSideChevron, data, accessories);
        }

        public virtual void UpdateTile(string title, string subtitle, AlreTor.BLL.Media.ImageReference leftSideImage, AlreTor.BLL.Drawing.ColorInfo squareColor, bool showCoachIcon, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] accessories)
        {
            UpdateTile(title, subtitle, leftSideImage, rightSideChevron, data, accessories);
        }
    }

    /// <summary>
    /// A tile bound to one model of type T through UpdateCell.
    /// </summary>
    public class TileViewBase<T> : TileViewBase
    {
        public T Data { get; private set; }

        public TileViewBase(Context context) : base(context)
        {
        }

        public virtual void UpdateCell(T data)
        {
            Data = data;
        }

        public override void UpdateTile(object data)
        {
            if (data is T t)
            {
                UpdateCell(t);
            }
        }
    }
}
