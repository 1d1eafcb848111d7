/*
 * Renders a tile with a date badge, an attributed title and subtitle, and below them a two-column
 * block of styled text rows taken from the configuration. InitTile adds the details stack and a
 * bottom spacer to ContentView, runs the base setup, and then anchors the stack below the title
 * label, or beside the left image when one is configured. UpdateTile writes the date, title and
 * subtitle, moves the stack's top anchor depending on whether there is any heading text, and then
 * calls UpdateDetails to fill the left and right columns of the first row view. Subclasses can
 * override InitDetails and UpdateDetails to supply other detail rows.
 */
using System;
using Android.Graphics;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Helper;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using DynamicData;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class ListItemTextRowsTileView : ListItemTileView
    {
        protected LinearLayout DetailsViewStack;
        protected Typeface DetailLightFont = AppResources.GetFont(MontserratFontWeight.Light);
        protected Typeface DetailRegularFont = AppResources.GetFont(MontserratFontWeight.Regular);
        protected Typeface DetailMediumFont = AppResources.GetFont(MontserratFontWeight.Medium);
        protected Typeface DetailSemiBoldFont = AppResources.GetFont(MontserratFontWeight.SemiBold);

        private Android.Graphics.Color _dateLabelTextColor;
        private int _labelLineSpacing = 5;

        private SSConstraintLayout InnerContentView;

        public ListItemTextRowsTileView(Android.Content.Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            DetailFontSize = StyleManager.AppFont.ListItemSubtitle.Size;
        }

        protected override void InitTile()
        {
            // Cell spacing and corner radius are set before base.InitTile() runs further down.
            CellSpacing = 15.Px();
            CellViewCornerRadius = 10.Px();

            this.SetClipChildren(false);

            if (Configuration != null)
            {
                UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();
            }

            DetailsViewStack = new LinearLayout(Context);
            DetailsViewStack.Orientation = Orientation.Vertical;
            DetailsViewStack.SetSpacing(15.Px());
            ContentView.AddViewWithId(DetailsViewStack);

            var bottomSpacer = new FrameLayout(Context);
            ContentView.AddViewWithId(bottomSpacer);

            // The button group is initialised here only when it is configured and flagged as
            // having no additional content, and it is placed relative to bottomSpacer with zero
            // offset.
            if (Configuration.BottomAnchoredButtonGroupConfiguration != null)
            {
                if (Configuration.BottomAnchoredButtonGroupWithNoAdditionalContent)
                {
                    InitBottomAnchoredButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration, bottomSpacer, 0.Px());
                }
            }

            // This runs after the details stack and spacer have been added to ContentView, and
            // before the constraint set below, which anchors the stack to Label and, when there is
            // a left image, to LeftSideImageView.
            base.InitTile();

            ContentView.DefaultConstraintSet.With(cs =>
            {
                cs.Constrain(DetailsViewStack, ConstraintAnchor.Top, Label, ConstraintAnchor.Bottom);
                // With a left image, the stack starts 20 px to the right of it; otherwise it spans
                // the full width with 20 px insets.
                if (Configuration.LeftSideImage != null)
                {
                    cs.Constrain(DetailsViewStack, ConstraintAnchor.Left, LeftSideImageView, ConstraintAnchor.Right, 20.Px());
                    cs.ConstrainRight(DetailsViewStack, 20.Px());
                }
                else
                {
                    cs.ConstrainFillWidth(DetailsViewStack, 20.Px());
                }

                cs.ConstrainWrapHeight(DetailsViewStack);

                // The spacer is 1 wide and 15 px tall and sits under the stack, giving the tile
                // its bottom gap.
                cs.Constrain(bottomSpacer, ConstraintAnchor.Top, DetailsViewStack, ConstraintAnchor.Bottom);
                cs.ConstrainSize(bottomSpacer, 1, 15.Px());
                cs.ApplyTo(ContentView);
            });

            InitDetails();
        }

        protected virtual void InitDetails()
        {
            // Exactly one two-column container is added, using the configured column weights;
            // UpdateDetails reaches it through TextDetailRowViewAt(0), so it must stay the first
            // child.
            DetailsViewStack.Add(new TwoColumnTextContainerView(Context, Configuration.ColumnWeights.Item1, Configuration.ColumnWeights.Item2));

            DetailsViewStack.Children().ForEach(x =>
            {
                x.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            });
        }

        public override void UpdateTile(string title, string subtitle, object data)
        {
            base.UpdateTile(title, subtitle, Configuration.LeftSideImage, false, data);

            TextColor = StyleManager.AppColor.FootballBlack.Color;

            var hasTitleOrSubtitle = title.HasCharacters() || subtitle.HasCharacters();

            // (int)DayOfWeek counts from Sunday as 0, so a Wednesday date reads index 3 of the
            // short day-name table, and its day of the month, for example 14, becomes "14".
            UpdateDateView(DateHelper.DanishDayNamesShort[(int)Configuration.LeftSideDate.DayOfWeek], Configuration.LeftSideDate.Day.ToString());

            this.Label.ResetAll();
            if (title.HasCharacters())
            {
                Label.AddAttributedText(title, AppResources.GetFont(Configuration.TitleFontWeight), Configuration.TitleFontSize, Configuration.TitleTextColor.ToColor());
            }

            if (subtitle.HasCharacters())
            {
                // The subtitle starts on a new line only when it has characters, so a subtitle
                // with no title still begins with this line break.
                Label.AddAttributedNewLine(3);
                Label.AddAttributedText(subtitle, AppResources.GetFont(Configuration.SubtitleFontWeight), Configuration.SubtitleFontSize, Configuration.SubtitleTextColor.ToColor());
            }

            Label.RenderAttributedText();

            // The stack's current top anchor is removed first, so that only one of the two anchors
            // below is active: under Label when there is heading text, or 20 px from the top of
            // the content otherwise.
            ANLayoutConstraints.Deactivate(DetailsViewStack, ConstraintAnchor.Top);

            if (hasTitleOrSubtitle)
            {
                ANLayoutConstraints.Activate(DetailsViewStack.ConstrainTopToBottom(Label));
            }
            else
            {
                ANLayoutConstraints.Activate(DetailsViewStack.ConstrainTop(20.Px()));
            }

            UpdateDetails();
        }

        protected virtual void UpdateDetails()
        {
            // When both lists are null or empty, the row view keeps whatever text it already had.
            if (Configuration.LeftTextRows.NullOrEmpty() && Configuration.RightTextRows.NullOrEmpty())
            {
                return;
            }

            // The last entry of each list is remembered so that the final row gets no trailing
            // newline; the comparison below is by reference.
            var lastLeft = Configuration.LeftTextRows.NullOrEmpty() ? null : Configuration.LeftTextRows[Configuration.LeftTextRows.Length - 1];
            var lastRight = Configuration.RightTextRows.NullOrEmpty() ? null : Configuration.RightTextRows[Configuration.RightTextRows.Length - 1];

            TextDetailRowViewAt(0).With(x =>
            {
                x.LeftTextView.ResetAll();
                Configuration.LeftTextRows?.ForEach(y =>
                {
                    // Null entries are skipped, and a newline follows an entry only when the next
                    // entry is not null; for example, rows [A, B, C] render as three lines in the
                    // left column.
                    if (y == null) return;

                    x.LeftTextView.AddAttributedText(y.Text, AppResources.GetFont(y.TextFontWeight.ToMontserratFontWeight()), y.TextSize, y.TextColor.ToColor());

                    if (y != lastLeft)
                    {
                        if (Configuration.LeftTextRows[Configuration.LeftTextRows.IndexOf(y) + 1] != null)
                        {
                            x.LeftTextView.AddAttributedNewLine();
                        }
                    }
                });
                x.LeftTextView.RenderAttributedText();

                x.RightTextView.ResetAll();
                // The right column follows the same rules, using its own list and its own last
                // entry.
                Configuration.RightTextRows?.ForEach(y =>
                {
                    if (y == null) return;

                    x.RightTextView.AddAttributedText(y.Text, AppResources.GetFont(y.TextFontWeight.ToMontserratFontWeight()), y.TextSize, y.TextColor.ToColor());

                    if (y != lastRight)
                    {
                        if (Configuration.RightTextRows[Configuration.RightTextRows.IndexOf(y) + 1] != null)
                        {
                            x.RightTextView.AddAttributedNewLine();
                        }
                    }
                });
                x.RightTextView.RenderAttributedText();
            });
        }

        /// <summary>
        /// Casts the child at that index, so callers must pass only indexes that hold a
        /// TwoColumnTextContainerView.
        /// </summary>
        protected TwoColumnTextContainerView TextDetailRowViewAt(int index)
        {
            return (TwoColumnTextContainerView)DetailsViewStack.GetChildAt(index);
        }
    }
}
