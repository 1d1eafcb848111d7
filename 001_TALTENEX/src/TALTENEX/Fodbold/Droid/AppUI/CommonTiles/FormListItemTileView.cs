/*
 * Renders a form inside a list tile: a header label or a collapsible toggle button, a stack of
 * form controls built from the configuration, and an optional button group anchored under the
 * stack. InitTile chooses the header layout, then InitForm builds the control stack and
 * InitBottomAnchoredButtonGroup adds the button group. UpdateTile later rebuilds the stack's
 * contents from new data and reapplies the expanded or collapsed state. Expand and Collapse show
 * or hide every stack child except the toggle button and record the result in _expandableState,
 * which the toggle, the state properties and UpdateTile all read. When the tile is not in a list,
 * the configuration gets a delegate that sets this state from outside, with an animated
 * transition.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class FormListItemTileView : ListItemTileView
    {
        /// <summary>
        /// Set in InitTile and replaced by UpdateTile when new form data arrives; most methods read
        /// it rather than Configuration.
        /// </summary>
        private FormListItemTileConfiguration _formConfig;
        private FDKButton _expandCollapseButton;
        /// <summary>
        /// Current expanded or collapsed state. Expand and Collapse write it, and InitForm copies
        /// it from the configuration only for collapsible forms.
        /// </summary>
        private ExpandableState _expandableState;
        /// <summary>
        /// Created once in InitForm; each UpdateTile adds it back to StackView and replaces its
        /// inputs.
        /// </summary>
        private FormControlStackView _controlStack;


        public bool IsCollapsed
        {
            // Decided by the state's name: any value whose name does not contain Expand, such as
            // Collapsed, counts as collapsed.
            get { return !_expandableState.ToString().Contains("Expand"); }
        }

        public bool IsExpanded
        {
            // Unlike IsCollapsed, only the exact Expanded value counts here.
            get { return _expandableState == ExpandableState.Expanded; }
        }

        /// <summary>
        /// Tiles built without the flag are treated as list items.
        /// </summary>
        public FormListItemTileView(Context context, FormListItemTileConfiguration configuration) : this(context, configuration, true) { }

        public bool IsInList { get; set; } = true;

        public FormListItemTileView(Context context, FormListItemTileConfiguration configuration, bool isInList) : base(context, configuration)
        {
            IsInList = isInList;

            // New handling for when the FormListItemTileView is not inside a list
            if (!IsInList)
            {
                // Lets code holding the configuration set the state directly. It clears any
                // pending toggle so a later UpdateTile does not flip the state again, and it
                // ignores a request for the current state.
                configuration.SetExpandebleState = (state) =>
                {
                    _formConfig.ToggleExpandebleState = false;

                    if (state == _expandableState) return;

                    switch (state)
                    {
                        case ExpandableState.Expanded:
                            _formConfig.ExpandableState = ExpandableState.Expanded;
                            Expand();
                            break;
                        case ExpandableState.Collapsed:
                            _formConfig.ExpandableState = ExpandableState.Collapsed;
                            Collapse();
                            break;
                    }
                    // Values other than Expanded or Collapsed skip the switch but are still stored
                    // here.
                    _expandableState = state;
                };
            }
        }

        protected override void InitTile()
        {
            // Nothing is set up if the configuration is not a form configuration.
            if (Configuration is FormListItemTileConfiguration config)
            {
                _formConfig = config;

                // A fixed label is used only for non-collapsible forms with visible header text;
                // collapsible forms show the header on the toggle button instead.
                if (_formConfig.HeaderText.HasVisibleCharacters() && !_formConfig.Collapsible)
                {
                    Configuration.AlignBaseStackViewUnderLabel = true;
                    base.InitTile();
                    ((SSTextView)Label).SetFont(StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size);
                    Label.Text = _formConfig.HeaderText;
                }
                else
                {
                    Configuration.AlignBaseStackViewUnderLabel = false;
                    
                    // Without a header label, the stack is pinned 10 px from the top, and this
                    // constraint is set before the base setup runs.
                    new[]
                    {
                        StackView.ConstrainTop(10.Px())
                    }.Activate();

                    base.InitTile();
                }

                // Form tiles get no touch highlight. The button group is added last, beneath
                // StackView.
                TouchDownVisualEffect = TouchVisualEffect.None;
                InitForm();
                InitBottomAnchoredButtonGroup();
            }
        }

        /// <summary>
        /// Left empty so the base class builds no button group of its own; the private overload
        /// below adds the one this tile uses.
        /// </summary>
        protected override void InitBottomAnchoredButtonGroup(ButtonGroupConfiguration config, View topToBottomAnchorView, int spacing)
        {
            // Do nothing
            // This method is overriden here because we will use our own bottom anchored button group
        }

        private void InitBottomAnchoredButtonGroup()
        {
            // No group is added when the form configuration has none.
            if (_formConfig.BottomAnchoredButtonGroupConfiguration == null) return;

            var config = Configuration.BottomAnchoredButtonGroupConfiguration;

            BottomAnchoredButtonGroup = new ButtonGroupView(Context, config);
            BottomAnchoredButtonGroup.SetBackgroundColor(config.BackgroundColor.NativeColor());
            // Touching the group marks the list item model in the payload, when there is one, as
            // having pressed its accessory view.
            BottomAnchoredButtonGroup.SetTouchDownAction((s, v) =>
            {
                if (config.Payload is ListItemModel listItemModel)
                {
                    listItemModel.DidPressListItemAccessoryView = true;
                }
            });

            ContentView.AddViewWithId(BottomAnchoredButtonGroup);

            // The group sits directly under StackView, spans the width inset by the rounded second
            // value of CellViewBorder, and takes only the height its buttons need.
            new[] {
                BottomAnchoredButtonGroup.Constrain(ConstraintAnchor.Top, StackView, ConstraintAnchor.Bottom, 0),
                BottomAnchoredButtonGroup.ConstrainFillWidth(Configuration.CellViewBorder.Item2.RoundedInt()),
                BottomAnchoredButtonGroup.ConstrainWrapHeight()
            }.Activate();

            BottomAnchoredButtonGroup.Build();
        }
        

        /// <summary>
        /// Builds the control stack. For a form that starts collapsed, it waits 250 ms, hides the
        /// controls and limits the stack to 30 px. The bottom spacer is added only after that
        /// collapse, so Collapse does not hide it.
        /// </summary>
        private async void InitForm()
        {
            if (Configuration.ExtraPadding)
            {
                new[]
                {
                    StackView.ConstrainFillWidth(15.Px())
                }.Activate();
            }

            // The initial state is taken from the configuration only for collapsible forms. The
            // toggle button is added before the control stack, so it sits above the controls.
            if (_formConfig.Collapsible)
            {
                _expandableState = _formConfig.ExpandableState;
                AddExpandCollapseButton();
            }

            _controlStack = new FormControlStackView(Context);
            _controlStack.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            StackView.Add(_controlStack);
            // Margins are filled in before AddInputs builds the controls from these
            // configurations.
            TweakFormControls(_formConfig.Controls);
            _controlStack.AddInputs(_formConfig.Controls);

            if (_expandableState == ExpandableState.Collapsed)
            {
                await System.Threading.Tasks.Task.Delay(250);
                Collapse();
                new[]
                {
                    StackView.ConstrainHeight(30.Px())
                }.Activate();
            }

            if (_formConfig.BottomMargin > 0)
            {
                StackView.AddSpacerView(_formConfig.BottomMargin);
            }
        }

        /// <summary>
        /// Rebuilds the stack when the tile is reused: everything is removed, the toggle button and
        /// control stack are added again, and the inputs are replaced rather than appended.
        /// </summary>
        public override void UpdateTile(string title, object data)
        {
            base.UpdateTile(title, data);
            StackView.RemoveAllStackedSubviews();

            // Data that is not a form configuration keeps the previous configuration.
            if (data is FormListItemTileConfiguration config)
            {
                _formConfig = config;
            }

            if (_formConfig.Collapsible)
            {
                AddExpandCollapseButton();
            }

            StackView.Add(_controlStack);
            TweakFormControls(_formConfig.Controls);
            _controlStack.AddInputs(_formConfig.Controls, UpdateStrategy.Replace);

            // A pending toggle flips the current state once and clears the flag, so the next
            // update does not flip it back. Otherwise a collapsed state is reapplied to the
            // re-added children.
            if (_formConfig.ToggleExpandebleState)
            {
                _formConfig.ToggleExpandebleState = false;
                switch (_expandableState)
                {
                    case ExpandableState.Expanded:
                        _formConfig.ExpandableState = ExpandableState.Collapsed;
                        Collapse();
                        break;
                    case ExpandableState.Collapsed:
                        _formConfig.ExpandableState = ExpandableState.Expanded;
                        Expand();
                        break;
                }
            }
            else if (_expandableState == ExpandableState.Collapsed)
            {
                Collapse();
            }

            // Collapsed stacks are held at 30 px; expanded ones wrap their content, which undoes
            // that limit.
            if (_expandableState == ExpandableState.Collapsed)
            {
                new[]
                {
                    StackView.ConstrainHeight(30.Px())
                }.Activate();
            }
            else
            {
                new[]
                {
                    StackView.ConstrainWrapHeight()
                }.Activate();
            }

            if (Configuration.ExtraPadding)
            {
                new[]
                {
                    StackView.ConstrainFillWidth(15.Px())
                }.Activate();
            }

            // Inline text fields that are direct children of StackView get a Done action on the
            // keyboard.
            StackView.Children()
                     ?.Where(x => x is FDKTextField)
                     ?.ForEach((x) =>
                     {
                         if (x is FDKTextField f && f.ControlConfiguration.EditMode == TextInputConfiguration.EditModes.Inline)
                         {
                             f.TextField.ImeOptions = ImeAction.Done;
                         }
                     });

        }

        /// <summary>
        /// The ??= operator only fills margins that are null, so a margin set explicitly, even to
        /// 0, is kept. Other control types are left as they are.
        /// </summary>
        private static void TweakFormControls(IControlConfiguration[] controlConfigurations)
        {
            controlConfigurations?.ForEach((config) =>
            {
                switch (config)
                {
                    case TwoColumnTextConfiguration c:
                        c.LeftOuterMargin  ??= 5.Px();
                        c.RightOuterMargin ??= 5.Px();
                        break;
                    case StatusLabelConfiguration c:
                        c.LeftOuterMargin  ??= 5.Px();
                        c.RightOuterMargin ??= 5.Px();
                        break;
                    case FormCheckboxConfiguration c:
                        c.LeftOuterMargin  ??= 5.Px();
                        c.RightOuterMargin ??= 5.Px();
                        break;
                }
            });
        }


        /// <summary>
        /// The button shows the header text or a fallback label, toggles the form on click, is 35
        /// px tall and is followed by a spacer of TileInnerSpacing.
        /// </summary>
        private void AddExpandCollapseButton()
        {
            _expandCollapseButton = ButtonFactory.AddButton(StackView, new ButtonConfiguration()
                                                                       .SetStyle(ButtonConfiguration.ColorStyle.White)
                                                                       .SetSize(SizeCategory.Normal)
                                                                       .SetAlignment(Alignment.HCenter)
                                                                       .SetSideMargin(0)
                                                                       .SetInfo(new ButtonInfo()
                                                                       {
                                                                           Text = GetHeaderText(),
                                                                           IconAlignment = Alignment.Center,
                                                                           IconResource = "ic_baseline_unfold_more_black_36pt",
                                                                           IconSize = 18.Px()
                                                                       }));
            _expandCollapseButton.SetClickAction(() =>
            {
                ToggleExpandCollapse();
            });

            _expandCollapseButton.SetLinearLayoutParameters(LP.MatchParent, 35.Px());
            StackView.AddSpacerView(StyleManager.Dimension.TileInnerSpacing);
        }

        /// <summary>
        /// After flipping the state, clears text focus and asks the view model to reload the list.
        /// States other than Expanded and Collapsed change nothing in the switch but still trigger
        /// both steps.
        /// </summary>
        private void ToggleExpandCollapse()
        {
            switch (_expandableState)
            {
                case ExpandableState.Expanded:
                    Collapse();
                    break;
                case ExpandableState.Collapsed:
                    Expand();
                    break;
            }

            DropFocusIfNeeded();

            Reload();
        }

        private string GetHeaderText()
        {
            if (_formConfig.HeaderText.HasVisibleCharacters())
            {
                return _formConfig.HeaderText;
            }

            return "Filtrer";
        }

        /// <summary>
        /// Collapses only from the exact Expanded state.
        /// </summary>
        public void CollapseIfNeeded()
        {
            if (IsExpanded)
            {
                Collapse();
            }
        }

        /// <summary>
        /// Hides all StackView children except the toggle button. Outside a list, a delayed
        /// transition also starts on the parent, or on the tile itself when the parent is not a
        /// ViewGroup.
        /// </summary>
        private void Collapse()
        {
            void Update()
            {
                StackView.Children()
                     .Where(x => x != _expandCollapseButton)
                     .ForEach(x => x.Gone());

                _expandableState = ExpandableState.Collapsed;
            }

            if (IsInList)
            {
                Update();
            }
            else
            {
                Update();
                TransitionExtensions.BeginDelayedTransition(Parent as ViewGroup ?? this);
            }
        }

        /// <summary>
        /// Shows the same children that Collapse hid. Outside a list, it also lets the stack wrap
        /// its height again, undoing the 30 px limit, before the transition starts. OnExpand runs
        /// in both cases.
        /// </summary>
        private void Expand()
        {
            void Update()
            {
                StackView.Children()
                         .Where(x => x != _expandCollapseButton)
                         .ForEach(x => x.Visible());

                _expandableState = ExpandableState.Expanded;
            }

            if (IsInList)
            {
                Update();
            }
            else
            {
                Update();
                new[]
                {
                    StackView.ConstrainWrapHeight()
                }.Activate();
                TransitionExtensions.BeginDelayedTransition(Parent as ViewGroup ?? this);
            }

            _formConfig.OnExpand?.Invoke();
        }


        /// <summary>
        /// No reload happens if no view model is registered under the tile's provider id.
        /// </summary>
        private void Reload()
        {
            ViewModelBase viewModel = ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId);
            viewModel?.RequestListReload(true);
        }


        /// <summary>
        /// Clears focus only from the first focused text field in the control stack, then always
        /// resets the global sticky focus id.
        /// </summary>
        public void DropFocusIfNeeded()
        {
            foreach (FDKTextField activeControl in _controlStack.Children().Where(x => x is FDKTextField))
            {
                if (activeControl.TextField.HasFocus)
                {
                    activeControl.TextField.ClearFocus();
                    break;
                }
            }
            AlreTor.BLL.Global.StickyFocusControlID = null;
        }
    }
}
