/*
 * Implements one Android accordion row: a tappable header holding a label and a chevron icon, and
 * an expandable content view below it. The content view is created on first use, must be an
 * SSMenuControl, and its height is animated open or closed. UpdateTile copies the incoming data
 * into the view model, and changes to Title or Subtitle rebuild the label. When an item is tapped
 * it expands and broadcasts its index on the MessageBus "SetExpandedItemIndex" channel. Every
 * attached item stores that index in the shared static field, then expands itself if the index is
 * its own or collapses itself if it is open. The fluent setters should run before the view is
 * attached, because the layout mode, tint and alignment are read when the view is attached and
 * when the content is created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class AccordionItemView : TileViewBase, IViewFor<AccordionItemViewModel>
    {
        public enum ButtonAlignment
        {
            Top = 0,
            Bottom = 1
        }

        public enum ButtonLayoutMode
        {
            Wide = 0,
            Centered = 1
        }

        private string _identifier = Guid.NewGuid().ToString();

        /// <summary>
        /// Captured by value when InitTile builds the constraint sets and the label padding, so
        /// changing it later does not move constraints that are already built.
        /// </summary>
        public int Padding { get; set; } = 20.Px();
        private int _accessoryIconSize = 24.Px();
        
        private SSConstraintLayout _buttonView;
        private FDKLabel _label;
        private ImageView _accessoryIcon;
        private ButtonLayoutMode _buttonLayoutMode = ButtonLayoutMode.Wide;
        private Color _tintColor = StyleManager.AppColor.FootballBlack.Color;
        private Typeface _titleFont { get; set; } = StyleManager.AppFont.SemiBold();
        private float _titleFontSize { get; set; } = StyleManager.AppFont.ListItemTitle.Size;
        private Typeface _expandedTitleFont { get; set; }
        private float _expandedTitleFontSize { get; set; }
        private ButtonAlignment _buttonAlignment = ButtonAlignment.Top;
        private Color _customSeparatorColor { get; set; }
        private int _customSeparatorThickness { get; set; }
        private FrameLayout _customSeparator;

        private AndroidX.ConstraintLayout.Widget.ConstraintSet _wideLayoutConstraints;
        private AndroidX.ConstraintLayout.Widget.ConstraintSet _centeredLayoutConstraints;

        private AndroidX.ConstraintLayout.Widget.ConstraintSet _expandedContentViewZeroHeight;
        private AndroidX.ConstraintLayout.Widget.ConstraintSet _expandedContentViewAutoHeight;

        private AndroidX.ConstraintLayout.Widget.ConstraintSet _collapsedBottom;
        private AndroidX.ConstraintLayout.Widget.ConstraintSet _expandedBottom;

        public AccordionItemViewModel ViewModel { get; set; }
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (AccordionItemViewModel) value;
        }

        public SSConstraintLayout ExpandedContentView { get; private set; }

        public FDKLabel Label => _label;

        public AccordionItemSource Source { get; set; } = new AccordionItemSource();

        /// <summary>
        /// Shared by every instance; -1 means no item is recorded as expanded. It is written by
        /// each listener on every broadcast and read by UpdateTile to re-open the matching row when
        /// that row receives its first model.
        /// </summary>
        public static int ExpandedItemIndex = -1;

        public static int EstimatedCellHeight = 50.Px();
        
        /// <summary>
        /// Cached grid height of the expanded content; 0 means it has not been measured yet, so
        /// Expand measures it once and reuses it afterwards.
        /// </summary>
        private int _presumedExpandedHeight;

        public event EventHandler<IndexPath> WillExpand;

        public event EventHandler<IndexPath> WillCollapse;

        public bool AnimateChanges { get; set; } = true;

        /// <summary>
        /// Both subscriptions call FillLabel because the label renders title and subtitle together.
        /// SkipWhile drops only the leading nulls; once a non-null value arrives, later nulls still
        /// trigger a rebuild. ObserveOn uses the synchronization context that is current when this
        /// method runs.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Title)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    FillLabel();
                }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Subtitle)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    FillLabel();
                }));
        }

        public AccordionItemView(Context context) : base(context)
        {
            this.SetClipChildren(true);
            // The view model is created before SetupRX so the observables have an instance to
            // attach to.
            ViewModel = new AccordionItemViewModel();
            SetupRX();
        }

        protected override void AddedToSuperview()
        {
            // The listener is registered only once the view is attached, and LayoutView then
            // applies the constraint set for the current layout mode and tint.
            valueObservables.Add(MessageBus.Current
                .Listen<int>("SetExpandedItemIndex")
                .Subscribe(HandleSetExpandedItemIndex));
            LayoutView();
        }

        protected override void InitTile()
        {
            _buttonView = new SSConstraintLayout(Context);
            _buttonView.Id = NextControlId();
            _buttonView.SetBackgroundColor(StyleManager.AppColor.White.Color);
            _buttonView.Click += (s, e) => HandleClick();
            Add(_buttonView);
            // The header spans the full width and wraps its content height; the expanded content
            // is later placed below it.
            _buttonView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);

            _customSeparator = new FrameLayout(Context);
            Add(_customSeparator);
            // One-pixel strip pinned to the parent's bottom edge; its colour is applied in
            // UpdateTile.
            _customSeparator.SetRelativeLayoutParameters(LP.MatchParent, 1.Px(), new LayoutRuleInfo(LayoutRules.AlignParentBottom));
            
            _label = LabelFactory.Create(Context, MontserratFontWeight.Light, StyleManager.AppFont.Body.Size, true);
            _label.SetPaddingBottom(Padding);
            _buttonView.AddViewWithId(_label);

            _accessoryIcon = new ImageView(Context);
            _buttonView.AddViewWithId(_accessoryIcon);

            // Wide layout: the icon is pinned to the right edge with padding and centred
            // vertically, and the label stretches from the left padding to the icon's left side.
            _wideLayoutConstraints = new ConstraintSet();
            _wideLayoutConstraints.With(cs =>
            {
                cs.ConstrainToParent(_accessoryIcon, ConstraintAnchor.Right, Padding);
                cs.ConstrainCenterY(_accessoryIcon);
                cs.ConstrainSize(_accessoryIcon, _accessoryIconSize);
                cs.ConstrainToParent(_label, ConstraintAnchor.Top, Padding);
                cs.ConstrainToParent(_label, ConstraintAnchor.Left, Padding);
                cs.Constrain(_label, ConstraintAnchor.Right, _accessoryIcon, ConstraintAnchor.Left, Padding);
                cs.ConstrainWrapHeight(_label);
            });

            // Centered layout: the label wraps its text and is centred horizontally, and the icon
            // sits directly to the label's right.
            _centeredLayoutConstraints = new ConstraintSet();
            _centeredLayoutConstraints.With(cs =>
            {
                cs.ConstrainToParent(_label, ConstraintAnchor.Top);
                cs.ConstrainCenterX(_label);
                cs.ConstrainWrap(_label);
                cs.Constrain(_accessoryIcon, ConstraintAnchor.Left, _label, ConstraintAnchor.Right);
                cs.ConstrainCenterY(_accessoryIcon);
                cs.ConstrainSize(_accessoryIcon, _accessoryIconSize);
            });
        }

        private void LayoutView()
        {
            _label.SetTextColor(_tintColor);
            ShowChevron(Direction.Down);
            
            switch (_buttonLayoutMode)
            {
                case ButtonLayoutMode.Wide:
                    _label.Gravity = GravityFlags.Left;
                    _wideLayoutConstraints.ApplyTo(_buttonView);
                    break;
                case ButtonLayoutMode.Centered:
                    _label.Gravity = GravityFlags.Center;
                    _centeredLayoutConstraints.ApplyTo(_buttonView);
                    break;
            }
        }

        /// <summary>
        /// Clicks are ignored until a model is set. Expanding and Collapsing have no case, so taps
        /// during a transition do nothing. Only an expand is broadcast; collapsing by tap informs
        /// no other item.
        /// </summary>
        private void HandleClick()
        {
            if (ViewModel.Model == null)
            {
                return;
            }
            
            switch (ViewModel.Model.ExpandableState)
            {
                case ExpandableState.Collapsed:
                case ExpandableState.Undefined:
                    Expand();
                    // The broadcast also reaches this item, but by then its state is Expanding or
                    // Expanded, so ExpandIfNeeded returns without expanding twice.
                    MessageBus.Current.SendMessage<int>(ViewModel.Model.Index, "SetExpandedItemIndex");
                    break;
                case ExpandableState.Expanded:
                    Collapse();
                    break;
            }
        }

        /// <summary>
        /// Reads ViewModel.Model.Index, so the model must be set before a broadcast arrives.
        /// </summary>
        private void HandleSetExpandedItemIndex(int index)
        {
            ExpandedItemIndex = index;
            
            if (index == ViewModel.Model.Index)
            {
                ExpandIfNeeded();
            }
            else
            {
                CollapseIfNeeded();
            }
        }

        /// <summary>
        /// async void: the caller continues at the first await, and the state is already Expanding
        /// by then, which makes ExpandIfNeeded ignore repeated requests.
        /// </summary>
        public async void Expand()
        {
            ViewModel.Model.ExpandableState = ExpandableState.Expanding;

            if (ExpandedContentView == null)
            {
                InitExpandedContent();
            }
            ExpandedContentView.Visibility = ViewStates.Visible;

            if (_presumedExpandedHeight == 0)
            {
                // On the first expand only, a 50 ms wait runs before the menu control's grid
                // height is measured; later expands reuse the cached value.
                await Task.Delay(50);
                _presumedExpandedHeight = (ExpandedContentView as SSMenuControl).GetPresumedGridMenuHeight();
            }

            WillExpand?.Invoke(this, ViewModel.IndexPath);
            
            // An optional child tagged -999 is painted with the cell colour and made opaque, then
            // made transparent again once the header has been restyled.
            View expandedCoverView = ExpandedContentView.ViewWithTag(-999);
            expandedCoverView?.SetBackgroundColor(ViewModel.CellColor.NativeColor());
            expandedCoverView?.SetAlpha(1);

            // Animates from the current height to the cached height over 250 ms; the state becomes
            // Expanded without waiting for the animation to end.
            ExpandedContentView.AnimateHeight(_presumedExpandedHeight, 250, null);
             
            if (ViewModel.CellExpandedColor != null)
            {
                 SetBackgroundColor(ViewModel.CellExpandedColor.NativeColor());    
            }
            // Unlike the background colour, CellExpandedTextColor is used without a null check.
            ShowChevron(Direction.Up, ViewModel.CellExpandedTextColor.NativeColor());
            
            expandedCoverView?.SetAlpha(0);
            // FillLabel runs while the state is still Expanding, which it treats like Expanded, so
            // the expanded title font is chosen.
            FillLabel();

            ViewModel.Model.ExpandableState = ExpandableState.Expanded;
        }

        private void ExpandIfNeeded()
        {
            if (ViewModel.Model.ExpandableState == ExpandableState.Expanded ||
                ViewModel.Model.ExpandableState == ExpandableState.Expanding)
            {
                return;
            }
            
            Expand();
        }

        /// <summary>
        /// Requires ExpandedContentView to exist. The state is Collapsing while the header is
        /// restyled, so FillLabel picks the normal title font.
        /// </summary>
        public void Collapse()
        {
            ViewModel.Model.ExpandableState = ExpandableState.Collapsing;

            FrameLayout expandedCoverView = null;

            void UpdateLayout()
            {
                ShowChevron(Direction.Down, ViewModel.CellTextColor.NativeColor());
                expandedCoverView?.SetAlpha(1);
                FillLabel();
            };

            expandedCoverView?.SetBackgroundColor(ViewModel.CellColor.NativeColor());
            expandedCoverView?.SetAlpha(0);

            // The height animates to 0 over 250 ms, but the chevron and label are updated at once
            // rather than when the animation ends.
            ExpandedContentView.AnimateHeight(0, 250, null);
            UpdateLayout();
            
            ViewModel.Model.ExpandableState = ExpandableState.Collapsed;
        }

        /// <summary>
        /// Collapsed, Collapsing and Undefined items are left as they are.
        /// </summary>
        public void CollapseIfNeeded()
        {
            if (ViewModel.Model.ExpandableState == ExpandableState.Expanded ||
                ViewModel.Model.ExpandableState == ExpandableState.Expanding)
            {
                Collapse();
            }
        }

        /// <summary>
        /// Returns 350 whatever height is passed, while the expand and collapse animations above
        /// use 250 ms.
        /// </summary>
        public long GetAnimationDuration(long expandedViewHeight = 0)
        {
            return 350;
        }

        public void ShowChevron(Direction direction)
        {
            // The resource name is built from the enum name, e.g. Direction.Down gives
            // "MO_Chevron_Down_36".
            _accessoryIcon.SetResourceImageWithTint($"MO_Chevron_{direction}_36", _tintColor);
        }

        public void ShowChevron(Direction direction, Color color)
        {
            _accessoryIcon.SetResourceImageWithTint($"MO_Chevron_{direction}_36", color);
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // Computed before the switch replaces the model: true when the current model has no
            // Data yet, i.e. this view is getting its first real item.
            var initialIndex = ViewModel.Model.Data == null;
            
            _customSeparator.SetBackgroundColor(_customSeparatorColor);
	        switch (data)
	        {
		        case string str:
			        ViewModel.Title = str;
			        break;
		        // Switch cases are tried in order, so a value that matches this generic type takes
		        // this branch. This branch does not set ViewModel.Model.
		        case DataItem<DataItem[]> dataItem1:
			        ViewModel.IndexPath = IndexPath.FromRow(dataItem1.Index);
			        ViewModel.Subtitle = dataItem1.Subtitle;
			        ViewModel.Title = dataItem1.Title;
			        ViewModel.ChildItems = dataItem1.Data;
			        break;
		        case DataItem dataItem:
			        ViewModel.Model = dataItem;
			        ViewModel.Subtitle = dataItem.Subtitle;
			        ViewModel.Title = dataItem.Title;
			        ViewModel.IndexPath = IndexPath.FromRow(dataItem.Index);
			        if (dataItem.Data != null && dataItem.Data is DataItem[])
			        {
				        ViewModel.ChildItems = (DataItem[]) dataItem.Data;
			        }
			        
			        // Undefined is normalised to Collapsed, so the visibility logic below only
			        // ever sees the four defined states.
			        if (ViewModel.Model.ExpandableState == ExpandableState.Undefined)
			        {
				        ViewModel.Model.ExpandableState = ExpandableState.Collapsed;
			        }
			        
			        // An item already marked Expanded, for example one reused for another row,
			        // gets its content view built here because Expand will not run for it.
			        if (ViewModel.Model.ExpandableState == ExpandableState.Expanded && ExpandedContentView == null)
			        {
				        InitExpandedContent();
			        }
			        
			        if (ExpandedContentView != null)
			        {
				        UpdateExpandedContent();
				        // Collapsed and Collapsing hide the content; Expanded and Expanding show
				        // it, and the chevron points up only when the content is visible.
				        ExpandedContentView.Visibility = ViewModel.Model.ExpandableState == ExpandableState.Collapsed ||
				                                         ViewModel.Model.ExpandableState == ExpandableState.Collapsing
					        ? ViewStates.Invisible
					        : ViewStates.Visible;
				        ShowChevron(ExpandedContentView.Visibility == ViewStates.Visible
					        ? Direction.Up
					        : Direction.Down);
			        }
			        break;
	        }
            
            if (initialIndex)
            {
                // For example, if ExpandedItemIndex is 2 and this model's Index is 2, the row
                // re-opens after its first bind.
                if (ExpandedItemIndex > -1 && ViewModel.Model.Index == ExpandedItemIndex)
                {
                    Expand();
                }
            }
        }

        private void InitExpandedContent()
        {
            // The explicit cast below throws if Source returns something other than an
            // SSMenuControl.
            ExpandedContentView = Source.GetExpandableContentView(Context, ViewModel.ChildItems, 0);
            ExpandedContentView.Id = NextControlId();
            Add(ExpandedContentView);
            
            var expandedContentMenuControl = (SSMenuControl)ExpandedContentView;
            var expandedContentItemCount = ViewModel.ChildItems.Length;
            var dynamicRows = (expandedContentItemCount / 3f).CeilingedInt();
            
            if (_buttonAlignment != ButtonAlignment.Bottom)
            {
                // The content starts at height 0 below the header, and Expand animates it open.
                // With Bottom alignment no layout parameters are set here.
                ExpandedContentView.SetRelativeLayoutParameters(LP.MatchParent, 0,
                    new LayoutRuleInfo(LayoutRules.Below, _buttonView));
            }
        }

        private void UpdateExpandedContent()
        {
            if (ExpandedContentView is SSMenuControl ssMenuControl)
            {
                // Only the first child's Data is checked, but every child's Data is then cast to
                // SSMenuControlItemModel, so the children must all be of that type.
                if (ViewModel.ChildItems.NotNullAndAny() && ViewModel.ChildItems.First().Data is SSMenuControlItemModel)
                {
                    var itemModels = new List<SSMenuControlItemModel>();
                    ViewModel.ChildItems?.Select(x => x.Data).ForEach(x =>
                    {
                        itemModels.Add((SSMenuControlItemModel)x);
                    });

                    // Replaces the whole collection instead of changing the existing one.
                    ssMenuControl.ViewModel.ItemModels = new ObservableCollection<SSMenuControlItemModel>(itemModels);
                }
            }
        }

        /// <summary>
        /// Read by LayoutView when the view is attached; calling this later has no effect until the
        /// next attach.
        /// </summary>
        public AccordionItemView SetButtonLayoutMode(ButtonLayoutMode layoutMode)
        {
            _buttonLayoutMode = layoutMode;
            return this;
        }

        /// <summary>
        /// Read only when the expanded content is first created.
        /// </summary>
        public AccordionItemView SetButtonAlignment(ButtonAlignment alignment)
        {
            _buttonAlignment = alignment;
            return this;
        }

        /// <summary>
        /// Used for the label colour and the default chevron when the view is attached; ShowChevron
        /// calls that pass their own colour bypass it.
        /// </summary>
        public AccordionItemView SetTintColor(Color color)
        {
            _tintColor = color;
            return this;
        }

        public AccordionItemView SetTitleFont(Typeface font)
        {
            _titleFont = font;
            return this;
        }

        /// <summary>
        /// Used by FillLabel only while the item is Expanding or Expanded; when left null, the
        /// normal title font is always used.
        /// </summary>
        public AccordionItemView SetExpandedTitleFont(Typeface font)
        {
            _expandedTitleFont = font;
            return this;
        }

        public AccordionItemView SetCustomSeparatorColor(Color color)
        {
            _customSeparatorColor = color;
            return this;
        }

        public AccordionItemView SetCustomSeparatorThickness(int thickness)
        {
            _customSeparatorThickness = thickness;
            return this;
        }

        /// <summary>
        /// Clears and rebuilds the label from scratch. The subtitle, in the fixed list-subtitle
        /// style, goes on a second line only when it has visible characters. Both lines use
        /// CellTextColor.
        /// </summary>
        private void FillLabel()
        {
            _label.ResetAll();
            
            var font = _expandedTitleFont == null 
                ? _titleFont 
                : ViewModel.Model.ExpandableState == ExpandableState.Expanded || ViewModel.Model.ExpandableState == ExpandableState.Expanding
                ? _expandedTitleFont 
                : _titleFont;
            
            _label.AddAttributedText(ViewModel.Title, font, _titleFontSize, ViewModel.CellTextColor.NativeColor());
            
            if (ViewModel.Subtitle.HasVisibleCharacters())
            {
                _label.AddAttributedNewLine();
                _label.AddAttributedText(ViewModel.Subtitle, 
                    StyleManager.AppFont.ListItemSubtitle.Font, 
                    StyleManager.AppFont.ListItemSubtitle.Size, 
                    ViewModel.CellTextColor.NativeColor());    
            }

            _label.RenderAttributedText();
        }
    }
}
