/*
 * Lays out two text labels side by side in a constraint layout, and the nested StackLayout stacks
 * many such rows vertically. Each TwoColumnTextContainerView builds its labels once in InitView.
 * The left label is pinned to the left edge and the right label to the right edge, with a 5.Px()
 * gap between them, and the right label gets a percentage width. The weight setters and
 * SetGrowWidthAsNeeded share the weight and grow-column fields and re-run
 * UpdateColumnWidthConstraints. That method either applies percentage widths or lets one label
 * wrap to its content. StackLayout.Fill pairs left and right entries into rows, and UpdateRows
 * replaces all rows with freshly built containers.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Text;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Orientation = Android.Widget.Orientation;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>
    ///  A view that contains two columns of text labels side by side.
    ///  The left and right columns are both <see cref="FDKLabel" />s.
    ///  One column can be set to "grow as needed" to accommodate the text in that column.
    ///  The left and right halves are given 50% of the total width by default.
    /// </summary>
    public class TwoColumnTextContainerView : SSConstraintLayout
    {
        /// <summary>
        /// Fractions of the full width. The weight setters keep the two values summing to 1, but
        /// the constructors store both values exactly as passed.
        /// </summary>
        private float _leftWeight = 0.5f;
        private float _rightWeight = 0.5f;

        /// <summary>
        /// When true, both labels are centered vertically instead of pinned to the top. It is read
        /// only in InitView, which is why the constructors assign it before calling InitView.
        /// </summary>
        private bool _alignTextCenterY;
        /// <summary>
        /// Starts as Column.Undefined, the first enum member, which makes
        /// UpdateColumnWidthConstraints use percentage widths.
        /// </summary>
        Column _growAsNeededColumn;

        /// <summary>
        ///  A view that displays the text of the left column.
        /// </summary>
        public FDKLabel LeftTextView { get; private set; }

        /// <summary>
        ///  A view that displays the text of the right column, aligned to the right.
        /// </summary>
        public FDKLabel RightTextView { get; private set; }

        /// <summary>
        /// An interactive side gets auto-linking and selectable text in InitView. By default only
        /// the right side is interactive.
        /// </summary>
        bool _leftSideInteractive = false;
        Action _leftSideClickAction;

        bool _rightSideInteractive = true;
        Action _rightSideClickAction;

        int _minRowHeight;

        public Action LeftSideClickAction
        {
            get
            {
                return _leftSideClickAction;
            }

            // The handler reads the field at click time, so the latest assigned action is the one
            // that runs. Assigning null leaves the handler attached but makes it do nothing.
            // Before InitView the labels are null, so the action is only stored.
            set
            {
                _leftSideClickAction = value;
                if (LeftTextView != null)
                {
                    LeftTextView.Click += (s, e) =>
                    {
                        _leftSideClickAction?.Invoke();
                    };
                }
            }
        }

        public Action RightSideClickAction
        {
            get
            {
                return _rightSideClickAction;
            }

            // Same pattern as LeftSideClickAction, applied to the right label.
            set
            {
                _rightSideClickAction = value;
                if (RightTextView != null)
                {
                    RightTextView.Click += (s, e) =>
                    {
                        _rightSideClickAction?.Invoke();
                    };
                }
            }
        }

        /// <summary>
        ///  The weight of the left text view.
        /// </summary>
        public float LeftWeight
        {
            get
            {
                return _leftWeight;
            }

            // Setting one weight derives the other as its complement. For example, LeftWeight =
            // 0.3 gives RightWeight 0.7, and then the width constraints are reapplied.
            set
            {
                _leftWeight = value;
                _rightWeight = 1 - value;
                // UpdateColumnWidthConstraints returns early if the labels do not exist yet, so
                // this call is harmless during construction.
                UpdateColumnWidthConstraints();
            }
        }

        /// <summary>
        ///  The weight of the right text view.
        /// </summary>
        public float RightWeight
        {
            get
            {
                return _rightWeight;
            }

            set
            {
                _rightWeight = value;
                _leftWeight = 1 - value;
                UpdateColumnWidthConstraints();
            }
        }

        public int MinRowHeight
        {
            get
            {
                return _minRowHeight;
            }

            // Adds a height-at-least constraint to each existing label; with null labels the value
            // is only stored. StackLayout assigns it in an object initializer, which runs after
            // the constructor, so the labels already exist at that point.
            set
            {
                _minRowHeight = value;

                if (LeftTextView != null)
                {
                    ANLayoutConstraints.Activate(
                        LeftTextView.ConstrainHeightGreaterThanOrEqualTo(_minRowHeight)
                    );
                }

                if (RightTextView != null)
                {
                    ANLayoutConstraints.Activate(
                        RightTextView.ConstrainHeightGreaterThanOrEqualTo(_minRowHeight)
                    );
                }
            }
        }

        /// <summary>
        ///  Creates a <see cref="TwoColumnTextContainerView" />.
        /// </summary>
        public TwoColumnTextContainerView(Context context) : base(context)
        {
            // Uses the field defaults: weights 0.5 and 0.5, left side not interactive, right side
            // interactive, and top alignment.
            InitView();
        }

        /// <summary>
        ///  Creates a <see cref="TwoColumnTextContainerView" />.
        /// </summary>
        /// <param name="leftWeight">The weight of <see cref="LeftTextView" />.</param>
        /// <param name="rightWeight">The weight of <see cref="RightTextView" /></param>
        public TwoColumnTextContainerView(Context context, float leftWeight, float rightWeight) : base(context)
        {
            _leftWeight = leftWeight;
            _rightWeight = rightWeight;
            // The fields are assigned before InitView because InitView reads them while building
            // the labels and constraints.
            InitView();
        }

        /// <summary>
        ///  Creates a <see cref="TwoColumnTextContainerView" />.
        /// </summary>
        /// <param name="leftWeight">The weight of <see cref="LeftTextView" />.</param>
        /// <param name="rightWeight">The weight of <see cref="RightTextView" /></param>
        /// <param name="alignTextCenterY">Should the text on both sides be center Y aligned.</param>
        public TwoColumnTextContainerView(Context context, float leftWeight, float rightWeight, bool alignTextCenterY) : base(context)
        {
            _leftWeight = leftWeight;
            _rightWeight = rightWeight;
            _alignTextCenterY = alignTextCenterY;
            InitView();
        }

        public TwoColumnTextContainerView(Context context, bool leftSideInteractive, bool rightSideInteractive) : base(context)
        {
            _leftSideInteractive = leftSideInteractive;
            _rightSideInteractive = rightSideInteractive;
            InitView();
        }

        public TwoColumnTextContainerView(Context context, float leftWeight, float rightWeight, bool leftSideInteractive, bool rightSideInteractive) : base(context)
        {
            _leftWeight = leftWeight;
            _rightWeight = rightWeight;
            _leftSideInteractive = leftSideInteractive;
            _rightSideInteractive = rightSideInteractive;
            InitView();
        }

        public TwoColumnTextContainerView(Context context, float leftWeight, float rightWeight, bool leftSideInteractive, bool rightSideInteractive, bool alignTextCenterY) : base(context)
        {
            _leftWeight = leftWeight;
            _rightWeight = rightWeight;
            _leftSideInteractive = leftSideInteractive;
            _rightSideInteractive = rightSideInteractive;
            _alignTextCenterY = alignTextCenterY;
            InitView();
        }

        /// <summary>
        ///  Initializes the view.
        /// </summary>
        void InitView()
        {
            // Both labels are created and added before any constraint is made, because the left
            // label's right edge is constrained against the right label.
            LeftTextView = LabelFactory.Create(Context, true);
            AddViewWithId(LeftTextView);

            RightTextView = LabelFactory.Create(Context, GravityFlags.Right, true);
            AddViewWithId(RightTextView);

            // MatchOptions.All makes the label link recognised web addresses, email addresses,
            // phone numbers and map addresses. Selectable text lets the user copy the content.
            if (_leftSideInteractive)
            {
                LeftTextView.AutoLinkMask = MatchOptions.All;
                LeftTextView.SetTextIsSelectable(true);
            }

            if (_rightSideInteractive)
            {
                RightTextView.AutoLinkMask = MatchOptions.All;
                RightTextView.SetTextIsSelectable(true);
            }

            // Only the right label gets an explicit width here. The left label stretches from the
            // parent's left edge to 5.Px() before the right label, so it takes whatever space the
            // right label leaves. Wrap height lets each label grow with its text.
            ANLayoutConstraints.Activate(
                _alignTextCenterY ? LeftTextView.ConstrainCenterY() : LeftTextView.ConstrainTop(),
                LeftTextView.ConstrainLeft(),
                LeftTextView.Constrain(ConstraintAnchor.Right, RightTextView, ConstraintAnchor.Left, 5.Px()),
                LeftTextView.ConstrainWrapHeight(),

                _alignTextCenterY ? RightTextView.ConstrainCenterY() : RightTextView.ConstrainTop(),
                RightTextView.ConstrainRight(),
                RightTextView.ConstrainWrapHeight(),
                RightTextView.ConstrainPercentWidth(RightWeight)
            );
        }

        /// <summary>
        ///  Updates the width constraints to accomodate the grow-as-needed functionality.
        /// </summary>
        void UpdateColumnWidthConstraints()
        {
            // The weight setters can run before InitView has created the labels; in that case
            // there is nothing to constrain yet.
            if (LeftTextView == null || RightTextView == null)
            {
                return;
            }

            // Percentage mode multiplies the weights by 100. For example, weights 0.3 and 0.7
            // become widths of 30 and 70.
            if (_growAsNeededColumn == Column.Undefined)
            {
                ANLayoutConstraints.Activate(
                    LeftTextView.ConstrainPercentWidth(_leftWeight * 100),
                    RightTextView.ConstrainPercentWidth(_rightWeight * 100)
                );
                return;
            }

            // Collects the constraints under one queue name so they are activated together at the
            // end.
            string twoColumnContraintQueue = "two_column_queue";

            // Widths are reset to 0 first so that the switch can give one side a wrap width and
            // link the other side edge-to-edge.
            ANLayoutConstraints.Queue(twoColumnContraintQueue,
                LeftTextView.ConstrainWidth(0),
                RightTextView.ConstrainWidth(0));

            switch (_growAsNeededColumn)
            {
                // The left label grows: it is kept on one line and sized to its text. The right
                // label may wrap and starts at the left label's right edge, filling the remaining
                // width.
                case Column.Left:
                    LeftTextView.SetSingleLine(true);
                    RightTextView.SetSingleLine(false);
                    ANLayoutConstraints.Queue(twoColumnContraintQueue,
                        LeftTextView.ConstrainWrapWidth(),
                        RightTextView.Constrain(ConstraintAnchor.Left, LeftTextView, ConstraintAnchor.Right)
                    );
                    break;

                // Mirror of the Left case: the right label is kept on one line and sized to its
                // text, and the left label ends at the right label's left edge.
                case Column.Right:
                    RightTextView.SetSingleLine(true);
                    LeftTextView.SetSingleLine(false);
                    ANLayoutConstraints.Queue(twoColumnContraintQueue,
                        RightTextView.ConstrainWrapWidth(),
                        LeftTextView.Constrain(ConstraintAnchor.Right, RightTextView, ConstraintAnchor.Left)
                    );
                    break;
            }

            // Applies every constraint queued above in one step.
            ANLayoutConstraints.ActivateQueue(twoColumnContraintQueue);
        }

        /// <summary>
        /// Either argument may be null to leave that label unchanged; otherwise a minimum-height
        /// constraint is activated on that label. The labels are dereferenced without a null check,
        /// so this needs InitView to have run.
        /// </summary>
        public void UpdateMinHeight(int? leftTextView, int? rightTextView)
        {
            if (leftTextView.HasValue)
            {
                ANLayoutConstraints.Activate(
                    LeftTextView.ConstrainMinHeight(leftTextView.Value)
                );
            }

            if (rightTextView.HasValue)
            {
                ANLayoutConstraints.Activate(
                    RightTextView.ConstrainMinHeight(rightTextView.Value)
                );
            }
        }

        /// <summary>
        /// Collapses the container to height 0 only when both labels are empty; otherwise it wraps
        /// its content. For example, an empty left label and "x" on the right still gives wrap
        /// content.
        /// </summary>
        public void UpdateHeight()
        {
            if (LeftTextView.Text.Length > 0 || RightTextView.Text.Length > 0)
            {
                this.SetHeight(LP.WrapContent, true);
                return;
            }

            this.SetHeight(0, true);
        }

        /// <summary>
        ///  Inform the control that a single row of text should grow to accomodate its width, without wrapping. The other text will then grow to accomodate the remaining space.
        /// </summary>
        /// <param name="column">The column that should grow to accommodate the text.</param>
        public void SetGrowWidthAsNeeded(Column column)
        {
            // Stores the chosen column, then rebuilds the widths. Passing Column.Undefined returns
            // the view to percentage widths.
            _growAsNeededColumn = column;
            UpdateColumnWidthConstraints();
        }

        public enum Column
        {
            Undefined,
            Left,
            Right
        }

        /// <summary>
        /// A vertical list of TwoColumnTextContainerView rows inside a LinearLayout. Weights,
        /// MinRowHeight and the interactive flags are copied into each row as it is built, so they
        /// must be set before calling Fill.
        /// </summary>
        public class StackLayout : SSConstraintLayout
        {
            /// <summary>
            /// A null value means the row default applies: false for the left side and true for the
            /// right side (see UpdateRows).
            /// </summary>
            public bool? LeftTextRowsInteractive { get; set; }
            public bool? RightTextRowsInteractive { get; set; }

            LinearLayout _stackView;
            int _spacing = 0;
            public int Spacing
            {
                get => _spacing;

                // Takes effect at once on the existing LinearLayout. InitView applies 10.Px()
                // directly, so until this setter runs the getter returns 0 while the layout uses
                // 10.Px().
                set
                {
                    _spacing = value;
                    if (_stackView != null)
                    {
                        _stackView.SetSpacing(_spacing);
                    }
                }
            }

            /// <summary>
            /// If never set, the tuple is (0, 0), and those zeros are passed to every row's
            /// constructor.
            /// </summary>
            public (float leftWeight, float rightWeight) Weights { get; set; }

            public int MinRowHeight { get; set; }

            public StackLayout(Context context) : base(context)
            {
                InitView();
            }

            void InitView()
            {
                _stackView = new LinearLayout(Context)
                {
                    Orientation = Orientation.Vertical
                };

                _stackView.SetSpacing(10.Px());
                AddViewWithId(_stackView);

                // The stack fills the width and hangs from the top. Its height is bounded only
                // from below by 0, so it grows with its rows.
                ANLayoutConstraints.Activate(
                    _stackView.ConstrainFillWidth(),
                    _stackView.ConstrainTop(),
                    _stackView.ConstrainHeightGreaterThanOrEqualTo(0)
                );
            }

            public void Fill(TextRow[] left, TextRow[] right)
            {
                List<(TextRow left, TextRow right)> textRows = new List<(TextRow left, TextRow right)>();

                // The longer array sets the row count, and the shorter side is padded with empty
                // TextRow entries. For example, 3 left and 1 right items give the rows (L0,R0),
                // (L1,""), (L2,"").
                if (left.Length >= right.Length)
                {
                    for (int i = 0; i < left.Length; i++)
                    {
                        if (i < right.Length)
                        {
                            textRows.Add((left[i], right[i]));
                        }
                        else
                        {
                            textRows.Add((left[i], new TextRow("")));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < right.Length; i++)
                    {
                        if (i < left.Length)
                        {
                            textRows.Add((left[i], right[i]));
                        }
                        else
                        {
                            textRows.Add((new TextRow(""), right[i]));
                        }
                    }
                }

                UpdateRows(textRows);
            }

            public void Fill(AttributedTextItem[] left, AttributedTextItem[] right)
            {
                List<(TextRow left, TextRow right)> textRows = new List<(TextRow left, TextRow right)>();

                // The row count follows left.Length only, so right items past that are not used. A
                // missing right item becomes null and then an empty TextRow.
                for (int i = 0; i < left.Length; i++)
                {
                    AttributedTextItem leftItem = left[i];
                    AttributedTextItem rightItem = i < right.Length ? right[i] : null;

                    TextRow leftRow = null;
                    TextRowExtended leftRowExtended = null;

                    TextRow rightRow = null;
                    TextRowExtended rightRowExtended = null;

                    // Extended items carry their ClickAction into a TextRowExtended. Plain items
                    // become a TextRow, and a null item or null text becomes an empty row.
                    if (leftItem is AttributedTextItemExtended leftItemExt)
                    {
                        leftRowExtended = leftItemExt == null || leftItemExt.Text == null ? new TextRowExtended("") : 
                            new TextRowExtended(leftItemExt.Text, (float)leftItemExt.TextSize, leftItemExt.FontWeight, leftItemExt.TextColor)
                        {
                            TextAlignment = leftItemExt.Alignment,
                            ClickAction = leftItemExt.ClickAction,
                        };
                    }
                    else
                    {
                        leftRow = leftItem == null || leftItem.Text == null ? new TextRow("") : 
                            new TextRow(leftItem.Text, (float)leftItem.TextSize, leftItem.FontWeight, leftItem.TextColor)
                        {
                            TextAlignment = leftItem.Alignment
                        };
                    }

                    if (rightItem is AttributedTextItemExtended rightItemExt)
                    {
                        rightRowExtended = rightItemExt == null || rightItemExt.Text == null ? new TextRowExtended("") : 
                            new TextRowExtended(rightItemExt.Text, (float)rightItemExt.TextSize, rightItemExt.FontWeight, rightItemExt.TextColor)
                        {
                            TextAlignment = rightItemExt.Alignment,
                            ClickAction = rightItemExt.ClickAction
                        };
                    }
                    else
                    {
                        rightRow = rightItem == null || rightItem.Text == null ? new TextRow("") : 
                            new TextRow(rightItem.Text, (float)rightItem.TextSize, rightItem.FontWeight, rightItem.TextColor)
                        {
                            TextAlignment = rightItem.Alignment
                        };
                    }

                    // Exactly one variable of each side's pair has been built, so ?? picks
                    // whichever one exists.
                    textRows.Add((leftRow ?? leftRowExtended, rightRow ?? rightRowExtended));
                }

                UpdateRows(textRows);
            }

            void UpdateRows(List<(TextRow left, TextRow right)> textRows)
            {
                // Existing rows are removed and disposed before rebuilding, so each Fill replaces
                // the whole list.
                _stackView.RemoveAllStackedSubviews(dispose: true);

                foreach (var (left, right) in textRows)
                {
                    // A row with a click action sets the stack-level flag to false, which turns
                    // off auto-linking and selectable text on that side. The property keeps that
                    // value for every row built after it.
                    if (left is TextRowExtended leftRowExtended)
                    {
                        if (leftRowExtended.ClickAction != null)
                        {
                            LeftTextRowsInteractive = false;
                        }
                    }

                    if (right is TextRowExtended rightRowExtended)
                    {
                        if (rightRowExtended.ClickAction != null)
                        {
                            RightTextRowsInteractive = false;
                        }
                    }

                    // Each row is built with the stack's Weights and flags; null flags fall back
                    // to false for the left side and true for the right side. MinRowHeight is set
                    // in the initializer, after InitView has created the labels.
                    var textRow = new TwoColumnTextContainerView(Context, Weights.leftWeight, Weights.rightWeight, LeftTextRowsInteractive ?? false, RightTextRowsInteractive ?? true)
                    {
                        MinRowHeight = MinRowHeight
                    };

                    // Only extended rows attach click actions. A null action still subscribes a
                    // handler that does nothing.
                    if (left is TextRowExtended leftRowExtendedForSetting)
                    {
                        textRow.LeftSideClickAction = leftRowExtendedForSetting.ClickAction;
                    }

                    if (right is TextRowExtended rightRowExtendedForSetting)
                    {
                        textRow.RightSideClickAction = rightRowExtendedForSetting.ClickAction;
                    }

                    // The row is added to the stack before its LinearLayout parameters are set and
                    // before its text is written.
                    _stackView.Add(textRow);
                    textRow.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
                    
                    // Each label is cleared, given the row's text with its font weight mapped to a
                    // font, its size and its color, and then rendered. Gravity is replaced only
                    // when the row specifies an alignment, so otherwise the label keeps its
                    // factory default.
                    textRow.LeftTextView.ResetAll();
                    textRow.LeftTextView.AddAttributedText(left.Text, AppResources.GetFont(StyleManager.ToMontserratFontWeight(left.TextFontWeight)), left.TextSize, left.TextColor.NativeColor());
                    textRow.LeftTextView.RenderAttributedText();
                    if (left.TextAlignment.HasValue)
                    {
                        textRow.LeftTextView.Gravity = left.TextAlignment.ToEnum<GravityFlags>();
                    }

                    // Same sequence for the right label, whose default gravity from LabelFactory
                    // is right-aligned.
                    textRow.RightTextView.ResetAll();
                    textRow.RightTextView.AddAttributedText(right.Text, AppResources.GetFont(StyleManager.ToMontserratFontWeight(right.TextFontWeight)), right.TextSize, right.TextColor.NativeColor());
                    textRow.RightTextView.RenderAttributedText();
                    if (right.TextAlignment.HasValue)
                    {
                        textRow.RightTextView.Gravity = right.TextAlignment.ToEnum<GravityFlags>();
                    }
                }
            }
        }
    }
}
