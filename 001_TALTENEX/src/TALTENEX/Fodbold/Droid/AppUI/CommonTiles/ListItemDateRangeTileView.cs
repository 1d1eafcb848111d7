/*
 * Builds a list tile that shows a date range: a bold title, two columns holding the start and end
 * dates, and a details label below them. InitTile creates these three views once and stacks them
 * in that vertical order inside the base class's StackView. Update then fills them, but only when
 * the data is a HOTeamAbsenceDTO; any other data leaves the views unchanged. Update reads the
 * fields InitTile sets, so it must not run before InitTile.
 */
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using System;
using Geometry = AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class ListItemDateRangeTileView : ListItemTileView
    {
        private FDKLabel _title;
        private TwoColumnTextContainerView _twoColumnView;
        private FDKLabel _details;

        public ListItemDateRangeTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            base.InitTile();

            StackView.SetPadding(StyleManager.Dimension.TileTitleTopMargin, StyleManager.Dimension.FormControlSideMargin, StyleManager.Dimension.TileTitleTopMargin, StyleManager.Dimension.FormControlSideMargin);

            _title = LabelFactory.Create(Context, StyleManager.AppFont.Bold(), StyleManager.AppFont.ListItemTitle.Size, true);
            StackView.Add(_title);
            // The 10px bottom margin separates the title from the date columns; the layout
            // parameters are applied after the view is added to the stack.
            _title.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(0, 0, 0, 10.Px()));

            // Two equal columns, each taking half of the width (0.5 and 0.5).
            _twoColumnView = new TwoColumnTextContainerView(Context, 0.5f, 0.5f);
            StackView.Add(_twoColumnView);
            _twoColumnView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _details = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, StyleManager.AppFont.BodySmall.Size, true);
            _details.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            StackView.Add(_details);
            // The 10px top margin keeps the comment clear of the date columns.
            _details.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Geometry.Margins(0, 10.Px(), 0, 0));
        }

        public void Update(object data)
        {
            if (data is HOTeamAbsenceDTO absence)
            {
                // This class never gives the title any text, so an absence hides it entirely and
                // the tile starts with the dates.
                _title.VisibleOrGone(false);

                // ResetAll clears the attributed text appended by an earlier update, so a reused
                // tile does not pile up lines. Each column is then built as an uppercase caption,
                // a line break and a formatted date, and RenderAttributedText applies the result.
                _twoColumnView.LeftTextView.ResetAll();
                _twoColumnView.LeftTextView.AddAttributedText("Startdato".ToUpper(), StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
                _twoColumnView.LeftTextView.AddAttributedNewLine();
                _twoColumnView.LeftTextView.AddAttributedText(absence.StartDate.FormatDayMonthVerboseShort(true, true), StyleManager.AppFont.SemiBold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
                _twoColumnView.LeftTextView.RenderAttributedText();

                _twoColumnView.RightTextView.ResetAll();
                // The right column is set to left gravity so that both dates line up at the start
                // of their column.
                _twoColumnView.RightTextView.Gravity = GravityFlags.Left;
                _twoColumnView.RightTextView.AddAttributedText("Slutdato".ToUpper(), StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
                _twoColumnView.RightTextView.AddAttributedNewLine();
                _twoColumnView.RightTextView.AddAttributedText(absence.EndDate.FormatDayMonthVerboseShort(true, true), StyleManager.AppFont.SemiBold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
                _twoColumnView.RightTextView.RenderAttributedText();

                // Visibility is set before the text. A comment without visible characters sets the
                // label to Gone, which also drops its 10px top margin from the layout.
                _details.VisibleOrGone(absence.Comment.HasVisibleCharacters());
                _details.Text = absence.Comment;
            }
        }
    }
}
