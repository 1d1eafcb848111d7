/*
 * Lays out a grid of buttons from a ButtonGroupConfiguration inside a constraint layout. An outer
 * vertical LinearLayout holds rows, and each row is a LinearLayout oriented as the configuration
 * says; a row gets new buttons until it holds MaxColumns of them. Build, or Reset followed by
 * Update(config) (wired to the configuration's UpdateButtons callback), walks the configurations
 * in role order. It adds 1px lines between rows, creates each button by type, adds in-button
 * middle separators and finally adds edge lines. CreateButton stores each button's (row, section)
 * position in its configuration as GroupIndexPath, and Update(IndexPath) later uses that position
 * to find the view again, while GetButton finds buttons by the identifier stored in their
 * Attachment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using SSConstraintSet = AlreTor.BLL.CurrentPlatform.Views.SSConstraintSet;
using static TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonGroupConfiguration;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class ButtonGroupView : SSConstraintLayout
    {
        /// <summary>
        /// Vertical stack holding every row and every between-row separator line, so its child
        /// indexes count both kinds; CurrentRow and GroupIndexPath.Row depend on this.
        /// </summary>
        LinearLayout _outerStackView;

        private ButtonGroupConfiguration _configuration;

        public ButtonGroupConfiguration Configuration { 
            get {
                return _configuration;
            } set { 
                _configuration = value;
            } 
        }
        
        /// <summary>
        /// The last child of the outer stack, or null before the first row exists. A row separator
        /// is always followed by AddRow in the same step, so after a row break this is the new row.
        /// </summary>
        LinearLayout CurrentRow => 
            _outerStackView.ChildCount != 0 ? 
            (LinearLayout)_outerStackView.Children()[_outerStackView.Children().Count - 1] : null;

        /// <summary>
        /// The buttons in CurrentRow, leaving out the spacers that follow fixed-width buttons in a
        /// vertical group.
        /// </summary>
        int CurrentRowButtonCount => CurrentRow.Children().Count(x => x.Tag?.ToString() != "stacked_spacer");

        /// <summary>
        /// Separator views removed from this layout by Reset and Build before rebuilding.
        /// </summary>
        List<FrameLayout> _separators = new List<FrameLayout>();

        /// <summary>
        /// Read when a touch happens rather than when a button is created, so setting it after
        /// Build still reaches existing buttons.
        /// </summary>
        Action<ButtonGroupView, View> _touchDownAction = null;

        public ButtonGroupView(Context context, ButtonGroupConfiguration configuration) : base(context)
        {
            _configuration = configuration;

            // Lets whoever holds the configuration rebuild the group: all rows are cleared first,
            // then filled again from the passed configuration.
            _configuration.UpdateButtons = (config) => {
                Reset();
                Update(config);
            };

            // For FDK groups the preferred height comes from the first button's size category, or
            // from the Medium height when there are no buttons. In this class only the
            // SSIconButton branch of CreateButton reads PreferredButtonHeight; the FDK branch
            // computes its own height.
            if (_configuration.ButtonType == ButtonTypes.FDK)
            {
                var firstFdkButton = _configuration.ButtonConfigurations.FirstOrDefault();
                if (firstFdkButton != null)
                {
                    var buttonHeight = FDKButton.HeightFromSizeCategory(firstFdkButton.Size);
                    _configuration.PreferredButtonHeight = FDKButton.GetButtonSizeSpecs(buttonHeight).height;
                }
                else
                {
                    //FDK använder default height om konfigurationen saknas
                    _configuration.PreferredButtonHeight = FDKButton.GetButtonSizeSpecs(FDKButton.FDKButtonHeight.Medium).height;
                }
                
            }

            InitView();
        }

        /// <summary>
        /// Fluent setter, so it can be chained onto the constructor.
        /// </summary>
        public ButtonGroupView SetTouchDownAction(Action<ButtonGroupView, View> action)
        {
            _touchDownAction = action;

            return this;
        }

        /// <summary>
        /// Called once from the constructor and must run before any row is added, because AddRow
        /// and CurrentRow use _outerStackView. The stack is pinned to the top, left and right and
        /// wraps its content height, and the group itself also wraps its height.
        /// </summary>
        void InitView()
        {
            _outerStackView = new LinearLayout(Context);
            AddViewWithId(_outerStackView);

            _outerStackView.Orientation = Android.Widget.Orientation.Vertical;

            DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainToParent(_outerStackView, ConstraintAnchor.Top);
                cs.ConstrainToParent(_outerStackView, ConstraintAnchor.Left);
                cs.ConstrainToParent(_outerStackView, ConstraintAnchor.Right);
                cs.ConstrainWrapHeight(_outerStackView);

                cs.ConstrainWrapHeight(this);
            });
        }

        /// <summary>
        /// Appends an empty row at the end of the outer stack, where it becomes CurrentRow. The row
        /// is full width, wraps its height and takes the group's orientation, so a vertical group
        /// stacks its buttons inside the row.
        /// </summary>
        LinearLayout AddRow()
        {
            LinearLayout aRow = new LinearLayout(Context);
            _outerStackView.AddView(aRow);

            aRow.Orientation = _configuration.Orientation.ToEnum<Android.Widget.Orientation>();
            aRow.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            return aRow;
        }

        public void Build()
        {
            // Starts at 1 so it equals the total count on the last button. With 3 buttons it reads
            // 1, 2, 3, and only the third call gets isLast true.
            var buttonCount = 1;
            // Empties each row before emptying the stack, the same teardown as Reset.
            _outerStackView.Children()?.ForEach(x =>
            {
                if (x is LinearLayout linearLayout) linearLayout.RemoveAllViews();
            });
            _outerStackView.RemoveAllViews();
            if (_separators.Any())
            {
                _separators.ForEach(x => RemoveView(x));
                _separators.Clear();
            }

            _configuration.ButtonConfigurations.OrderedByButtonRole(Configuration.Orientation).ForEach(x =>
            {
                // Starts a new row when none exists yet or when the current one already holds
                // MaxColumns buttons. With MaxColumns 2 and 5 buttons, rows get 2, 2 and 1
                // buttons.
                if (CurrentRow == null || CurrentRowButtonCount == _configuration.MaxColumns)
                {
                    // A 1px full-width line goes between rows, never above the first one.
                    if (_outerStackView.ChildCount > 0 && Configuration.Separators != Separator.None)
                    {
                        var separator = new LinearLayout(Context)
                        {
                            Id = NextControlId()
                        };
                        separator.SetLinearLayoutParameters(LP.MatchParent, 1.Px());
                        separator.Orientation = Android.Widget.Orientation.Horizontal;
                        separator.SetBackgroundColor(_configuration.SeparatorColor.NativeColor());

                        _outerStackView.Add(separator);
                    }

                    var row = AddRow();
                    if (_configuration.ButtonType == ButtonTypes.FDK)
                    {
                        row.SetSpacing(_configuration.FDKButtonSpacing);
                        // FDK rows use spacing between buttons instead of lines, so Separators is
                        // switched off on the configuration itself. This also stops the middle and
                        // edge lines below.
                        _configuration.Separators = Separator.None;
                    }
                    else
                    {
                        row.SetSpacing(0);
                    }
                }

                // CreateButton adds the view to CurrentRow itself, so the row must exist before
                // this call.
                var button = CreateButton(x, _configuration.ButtonConfigurations.Count() == buttonCount);

                if (_configuration.Separators.HasFlag(Separator.Middle) || _configuration.Separators.HasFlag(Separator.All))
                {
                    // The count is taken after the button was added, so the button that fills the
                    // last column gets no line. With MaxColumns 3, the third button sees a count
                    // of 3, which is not below 3.
                    if (x != _configuration.ButtonConfigurations.Last() && CurrentRowButtonCount < _configuration.MaxColumns)
                    {
                        var separator = GetSeparatorView();
                        // Constraint-layout buttons get the line pinned to their right edge
                        // (horizontal) or bottom edge (vertical) at 1px; other buttons get it
                        // appended as a plain child.
                        if (button is SSConstraintLayout btnConstraint)
                        {
                            btnConstraint.AddViewWithId(separator);
                            var cs = btnConstraint.DefaultConstraintSet;
                            switch (_configuration.Orientation)
                            {
                                case Orientation.Horizontal:
                                    cs.ConstrainFillHeight(separator);
                                    cs.ConstrainToParent(separator, ConstraintAnchor.Right);
                                    cs.ConstrainWidth(separator, 1.Px());
                                    break;
                                case Orientation.Vertical:
                                    cs.ConstrainFillWidth(separator);
                                    cs.ConstrainToParent(separator, ConstraintAnchor.Bottom);
                                    cs.ConstrainHeight(separator, 1.Px());
                                    break;
                            }
                            btnConstraint.ApplyDefaultConstraintSet();
                        }
                        else
                        {
                            button.AddView(separator);
                        }
                    }
                }

                buttonCount += 1;
            });

            // Edge lines are added only after all rows, and the constraint set is applied last so
            // both the stack and the lines take their constraints.
            BuildSeparators();

            ApplyDefaultConstraintSet();
        }

        /// <summary>
        /// Refreshes views already built, using the GroupIndexPath that CreateButton stored: it
        /// sets each view's enabled state, and for icon buttons it sets the identifier as
        /// Attachment and the list position the click handler uses. Any exception is written to the
        /// console, and the remaining configurations are then skipped.
        /// </summary>
        public void Update(IndexPath listIndexPath = null)
        {
            try
            {
                _configuration.ButtonConfigurations.ForEach(x =>
                {
                    if (x.GroupIndexPath != null)
                    {
                        // Row indexes the outer stack (separators included) and Section indexes
                        // the row's children, as CreateButton recorded them.
                        var button = (_outerStackView.GetChildAt(x.GroupIndexPath.Row) as LinearLayout).GetChildAt(x.GroupIndexPath.Section);
                        if (x.Enabled) { button.Enable(); } else { button.Disable(); }
                        if (button is SSIconButtonView icBtn) { 
                            icBtn.Attachment = x.Identifier; 
                            if (listIndexPath != null) { icBtn.ListIndexPath = IndexPath.FromRowSection(listIndexPath.Row, listIndexPath.Section); } 
                        }
                    }

                    // Also stored on every configuration when a position is given, even ones
                    // without a GroupIndexPath.
                    if (listIndexPath != null) x.ListIndexPath = IndexPath.FromRowSection(listIndexPath.Row, listIndexPath.Section);
                });
            }
            catch (Exception e)
            {
                e.WriteToConsole();
            }
        }

        /// <summary>
        /// Rebuilds rows from the given configuration, reading its MaxColumns, colors, orientation
        /// and separators. CreateButton still reads _configuration for button type, heights and
        /// widths, and BuildSeparators reads _configuration for edge lines. A null config adds no
        /// buttons but still runs the edge lines and applies constraints.
        /// </summary>
        public void Update(ButtonGroupConfiguration config)
        {
            // Same isLast counting as in Build: starts at 1, so it equals the total on the last
            // button.
            var buttonCount = 1;
            if (config != null)
            {
                config.ButtonConfigurations.OrderedByButtonRole(Configuration.Orientation).ForEach(x =>
                {
                    // Same row-break rule as Build: a new row when none exists or the current one
                    // holds MaxColumns buttons.
                    if (CurrentRow == null || CurrentRowButtonCount == config.MaxColumns)
                    {
                        if (_outerStackView.ChildCount > 0 && Configuration.Separators != Separator.None)
                        {
                            var separator = new LinearLayout(Context)
                            {
                                Id = NextControlId()
                            };
                            separator.SetLinearLayoutParameters(LP.MatchParent, 1.Px());
                            separator.Orientation = Android.Widget.Orientation.Horizontal;
                            separator.SetBackgroundColor(config.SeparatorColor.NativeColor());

                            _outerStackView.Add(separator);
                        }

                        var row = AddRow();
                        if (config.ButtonType == ButtonTypes.FDK)
                        {
                            row.SetSpacing(config.FDKButtonSpacing);
                            // FDK rows switch off separators on the passed configuration, as Build
                            // does on its own.
                            config.Separators = Separator.None;
                        }
                        else
                        {
                            row.SetSpacing(0);
                        }
                    }

                    var button = CreateButton(x, config.ButtonConfigurations.Count() == buttonCount);

                    if (config.Separators.HasFlag(Separator.Middle) || config.Separators.HasFlag(Separator.All))
                    {
                        // As in Build, the button that fills the last column of a row gets no
                        // middle line.
                        if (x != config.ButtonConfigurations.Last() && CurrentRowButtonCount < config.MaxColumns)
                        {
                            var separator = GetSeparatorView();
                            if (button is SSConstraintLayout btnConstraint)
                            {
                                btnConstraint.AddViewWithId(separator);
                                var cs = btnConstraint.DefaultConstraintSet;
                                switch (config.Orientation)
                                {
                                    case Orientation.Horizontal:
                                        cs.ConstrainFillHeight(separator);
                                        cs.ConstrainToParent(separator, ConstraintAnchor.Right);
                                        cs.ConstrainWidth(separator, 1.Px());
                                        break;
                                    case Orientation.Vertical:
                                        cs.ConstrainFillWidth(separator);
                                        cs.ConstrainToParent(separator, ConstraintAnchor.Bottom);
                                        cs.ConstrainHeight(separator, 1.Px());
                                        break;
                                }
                                btnConstraint.ApplyDefaultConstraintSet();
                            }
                            else
                            {
                                button.AddView(separator);
                            }
                        }
                    }

                    buttonCount += 1;
                });
            }

            BuildSeparators();

            ApplyDefaultConstraintSet();
        }

        /// <summary>
        /// Undoes what Build and Update add to the stack and the tracked separators, leaving
        /// _outerStackView empty so the next call starts with CurrentRow null.
        /// </summary>
        public void Reset()
        {
            _outerStackView.Children()?.ForEach(x =>
            {
                if (x is LinearLayout linearLayout) linearLayout.RemoveAllViews();
            });
            _outerStackView.RemoveAllViews();
            if (_separators.Any())
            {
                _separators.ForEach(x => RemoveView(x));
                _separators.Clear();
            }
        }

        /// <summary>
        /// Creates one button view by type, adds it to CurrentRow (directly or inside a wrapper)
        /// and records its position in buttonConfiguration.GroupIndexPath. isLast only decides
        /// whether a spacer follows a fixed-width button in a vertical group.
        /// </summary>
        ViewGroup CreateButton(ButtonConfiguration buttonConfiguration, bool isLast)
        {
            ViewGroup buttonView = null;

            var buttonHeight = 0;

            switch (_configuration.ButtonType)
            {
                case ButtonTypes.SSIconButton:
                    buttonView = (new SSIconButtonView(base.Context))
                        .SetTitle(buttonConfiguration.Info.Text)
                        .SetIconImage(buttonConfiguration.Info.IconResource)
                        .SetIconSize(buttonConfiguration.Info.IconSize)
                        .SetTextSize(12)
                        .SetTintColor(buttonConfiguration.Info.TintColor?.NativeColor())
                        .SetSpacing(10.Px())
                        .SetLayoutAxis(AlreTor.BLL.Orientation.Horizontal)
                        .SetClickAction((x) =>
                        {
                            // With no Attachment the button's own configuration is used.
                            if (x.Attachment == null)
                            {
                                // Inside a list, the row's position is passed to ButtonClicked
                                // instead of running the plain action (a button set up with a plain
                                // action only runs that action).
                                if (x.ListIndexPath != null && buttonConfiguration.ButtonClicked != null)
                                {
                                    buttonConfiguration.ButtonClicked?.Invoke(x.ListIndexPath);
                                }
                                else
                                {
                                    buttonConfiguration.Info.Action?.Invoke();
                                }
                            }
                            else
                            {
                                // With an Attachment, the configuration with that identifier
                                // supplies the plain action; SingleOrDefault throws if two
                                // configurations share the identifier. The list-position path
                                // still calls this button's own ButtonClicked.
                                var buttonConfigFromAttachment = _configuration.ButtonConfigurations.SingleOrDefault(y => y.Identifier == (string)x.Attachment);
                                if (x.ListIndexPath != null)
                                {
                                    buttonConfiguration.ButtonClicked?.Invoke(x.ListIndexPath);
                                }
                                else
                                {
                                    buttonConfigFromAttachment?.Info.Action?.Invoke();
                                }
                            }
                        })
                        .SetTouchDownAction((x) => { _touchDownAction?.Invoke(this, x); })
                        .Build();

                    (buttonView as ITouchVisualEffectView).TouchDownVisualEffect = TouchVisualEffect.RippleSolid;

                    buttonHeight = _configuration.PreferredButtonHeight;
                    break;
                case ButtonTypes.FDK:
                    {
                        // The factory result is treated as an FDKButton; the hooks below tie its
                        // touch and spinner callbacks to the configuration.
                        buttonView = ButtonFactory.CreateButton(Context, buttonConfiguration);

                        (buttonView as FDKButton).With(button => {
                            button.SetTouchDownAction(() => _touchDownAction?.Invoke(this, button));
                            button.OnActivitySpinnerShowing = buttonConfiguration.OnActivitySpinnerShowing;
                            button.OnActivitySpinnerFinished = buttonConfiguration.OnActivitySpinnerFinished;
                            // Stores a setter on the configuration so callers can switch this
                            // button's activity spinner through the configuration alone.
                            buttonConfiguration.SetActivityProgressActive = (bool inProgress) =>
                            {
                                button.SetActivityInProgress(inProgress, true, buttonConfiguration.ActivityIndicatorAppearance);
                            };
                        });

                        //NOTE: Ignorera heigh i config pga FDK view buttons har en fixed höjd sen innan
                        buttonHeight = _configuration.ButtonConfigurations.FirstOrDefault().Size switch
                        {
                            SizeCategory.XSmall or SizeCategory.Small or SizeCategory.Medium => 20.Px(),
                            SizeCategory.XLarge or SizeCategory.Huge => 40.Px(),
                            _ => 30.Px(),
                        };

                        break;
                    }
            }

            // Only an explicit false disables; the enabled state is otherwise left to the view.
            if (buttonConfiguration.Enabled == false) { buttonView.Disable(); }
            // WidthValue 0 means the button gets no fixed width. In a horizontal row, width 0 with
            // weight 1 shares the row equally among buttons; in a vertical row the button spans
            // the full width.
            if (buttonConfiguration.WidthValue == 0)
            {
                if (Configuration.Orientation == Orientation.Horizontal)
                {
                    buttonView.SetLinearLayoutParameters(0, buttonHeight, 1f);
                    CurrentRow.AddView(buttonView);
                }
                else
                {
                    buttonView.SetLinearLayoutParameters(LP.MatchParent, buttonHeight);
                    CurrentRow.AddView(buttonView);
                }
            }
            else
            {
                // A fixed-width button sits in a horizontal container, so the row's child is the
                // container and not the button.
                var container = new LinearLayout(Context);
                container.Orientation = Android.Widget.Orientation.Horizontal;
                if (Configuration.Orientation == Orientation.Vertical)
                {
                    CurrentRow.AddView(container);

                    // In a vertical row the weight applies to height: the container is WidthValue
                    // px wide, takes an equal share of the height and is centered horizontally.
                    container.SetLinearLayoutParameters(buttonConfiguration.WidthValue.Px(), 0, 1f);
                    buttonView.SetLinearLayoutParameters(buttonConfiguration.WidthValue.Px(), buttonHeight);
                    ((container.LayoutParameters) as LinearLayout.LayoutParams).Gravity = GravityFlags.CenterHorizontal;

                    // A spacer sized by FDKButtonSpacing follows every fixed-width button except
                    // the last one, and CurrentRowButtonCount leaves these spacers out.
                    if (!isLast)
                        CurrentRow.AddSpacerView(Configuration.FDKButtonSpacing.Px());
                }
                else
                {
                    // Centering wraps the container in a full-width RelativeLayout and centers it,
                    // so the row's child is the RelativeLayout.
                    if (Configuration.ForceCenterAlignment)
                    {
                        var relRow = new RelativeLayout(Context);
                        relRow.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
                        CurrentRow.AddView(relRow);

                        relRow.Add(container);
                        container.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent,
                            new LayoutRuleInfo(LayoutRules.CenterHorizontal));

                        buttonView.SetLinearLayoutParameters(buttonConfiguration.WidthValue.Px(), buttonHeight);
                    }
                    else
                    {
                        // Without centering the container takes an equal weighted share of the
                        // row, and the fixed-width button sits at its start.
                        CurrentRow.AddView(container);
                        container.SetLinearLayoutParameters(0, buttonHeight, 1f);
                        buttonView.SetLinearLayoutParameters(buttonConfiguration.WidthValue.Px(), LP.MatchParent);
                    }
                }
                
                container.Add(buttonView);
            }

            (buttonView as IBaseView).With(x => {
                // The identifier in Attachment is what GetButton matches on; IntrinsicHeight keeps
                // the height chosen above.
                x.Attachment = buttonConfiguration.Identifier;
                x.IntrinsicHeight = buttonHeight;
            });
            
            // Row is the index of the last child in the outer stack and Section the index of this
            // button's view (or its container) in the current row, not of the spacer after it.
            buttonConfiguration.GroupIndexPath = IndexPath.FromRowSection(_outerStackView.ChildCount - 1,
                CurrentRow.ChildCount - (buttonConfiguration.WidthValue != 0 && Configuration.Orientation == Orientation.Vertical && !isLast ? 2 : 1));

            return buttonView;
        }

        /// <summary>
        /// Adds 1px lines along the chosen edges of the whole group, directly in this constraint
        /// layout; All turns on every edge. Lines between and inside rows are added by Build and
        /// Update, not here.
        /// </summary>
        void BuildSeparators()
        {
            bool leftEdge = _configuration.Separators.HasFlag(Separator.LeftEdge) || _configuration.Separators.HasFlag(Separator.All);
            bool topEdge = _configuration.Separators.HasFlag(Separator.TopEdge) || _configuration.Separators.HasFlag(Separator.All);
            bool rightEdge = _configuration.Separators.HasFlag(Separator.RightEdge) || _configuration.Separators.HasFlag(Separator.All);
            bool bottomEdge = _configuration.Separators.HasFlag(Separator.BottomEdge) || _configuration.Separators.HasFlag(Separator.All);
            bool middle = _configuration.Separators.HasFlag(Separator.Middle) || _configuration.Separators.HasFlag(Separator.All);

            FrameLayout line = null;

            if (leftEdge)
            {
                line = GetSeparatorView();
                AddViewWithId(line);

                DefaultConstraintSet.With(cs =>
                {
                    cs.ConstrainFillHeight(line);
                    cs.ConstrainToParent(line, ConstraintAnchor.Left);
                    cs.ConstrainWidth(line, 1.Px());
                });
            }

            if (rightEdge)
            {
                line = GetSeparatorView();
                AddViewWithId(line);

                DefaultConstraintSet.With(cs =>
                {
                    cs.ConstrainFillHeight(line);
                    cs.ConstrainToParent(line, ConstraintAnchor.Right);
                    cs.ConstrainWidth(line, 1.Px());
                });
            }

            if (topEdge)
            {
                line = GetSeparatorView();
                AddViewWithId(line);

                DefaultConstraintSet.With(cs =>
                {
                    cs.ConstrainFillWidth(line);
                    cs.ConstrainToParent(line, ConstraintAnchor.Top);
                    cs.ConstrainHeight(line, 1.Px());
                });
            }

            if (bottomEdge)
            {
                line = GetSeparatorView();
                AddViewWithId(line);

                DefaultConstraintSet.With(cs =>
                {
                    cs.ConstrainFillWidth(line);
                    cs.ConstrainToParent(line, ConstraintAnchor.Bottom);
                    cs.ConstrainHeight(line, 1.Px());
                });
            }
        }

        /// <summary>
        /// Falls back to the app's light gray when no separator color is set.
        /// </summary>
        FrameLayout GetSeparatorView()
        {
            var line = new FrameLayout(Context);
            line.SetBackgroundColor(Configuration.SeparatorColor?.NativeColor() ?? BLL.Styling.StyleManager.AppColor.LightGray.Color);
            return line;
        }

        /// <summary>
        /// A null configuration gives null; otherwise the lookup goes by its identifier.
        /// </summary>
        public ViewGroup GetButton(ButtonConfiguration buttonConfiguration)
        {
            if (buttonConfiguration == null) {
                return null;
            }
            
            return GetButton(buttonConfiguration.Identifier);
        }
        
        /// <summary>
        /// Looks only at the direct children of each outer-stack child and keeps the first view
        /// whose Attachment text equals the identifier; later matches are ignored. Any exception
        /// during the search, for example ToString on a null Attachment, makes it return null.
        /// </summary>
        public ViewGroup GetButton(string buttonConfigurationIdentifier)
        {
            try
            {
                ViewGroup button = null;
            
                _outerStackView.Children().ForEach(x =>
                {
                    if (x is LinearLayout linearLayout)
                    {
                        linearLayout.Children().ForEach(y =>
                        {
                            if (button == null && y is ViewGroup btn && btn is IBaseView bv &&
                                bv.Attachment.ToString() == buttonConfigurationIdentifier)
                            {
                                button = bv as ViewGroup;
                            }
                        });
                    }
                });
            
                return button;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Typed variant: null configuration gives null, otherwise lookup by identifier.
        /// </summary>
        public T GetButton<T>(ButtonConfiguration buttonConfiguration) where T : ViewGroup
        {
            if (buttonConfiguration == null) {
                return null;
            }
            
            return GetButton<T>(buttonConfiguration.Identifier);
        }
        
        /// <summary>
        /// Same search as the untyped GetButton. A match that is not a T makes the cast throw,
        /// which the catch turns into null.
        /// </summary>
        public T GetButton<T>(string buttonConfigurationIdentifier) where T : ViewGroup
        {
            try
            {
                T button = null;
            
                _outerStackView.Children().ForEach(x =>
                {
                    if (x is LinearLayout linearLayout)
                    {
                        linearLayout.Children().ForEach(y =>
                        {
                            if (button == null && y is ViewGroup btn && btn is IBaseView bv &&
                                bv.Attachment.ToString() == buttonConfigurationIdentifier)
                            {
                                button = (T)bv;
                            }
                        });
                    }
                });
            
                return button;
            }
            catch
            {
                return null;
            }
        }
    }
}
