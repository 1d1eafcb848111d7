/*
 * Renders a course's settlement schedule as a title followed by two side-by-side columns, with
 * dates on the left and time spans on the right. InitTile builds the labels and their constraints
 * once. UpdateTile parses the course's CourseDates string into CourseDate entries and writes one
 * line per entry into each column from the same list. Because both columns come from one list, row
 * n of the date column and row n of the time column describe the same entry. The course is taken
 * from the configuration at construction, and UpdateTile does not read it from its data argument.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Course.Tiles
{
	public class CourseSettlementsTileView : ListItemTileView
	{
        CourseDTO Course;
		FDKLabel _titleLabel;
		FDKLabel _dateLabel;
		FDKLabel _timeLabel;
		
        public CourseSettlementsTileView(Context context, CourseInfoListItemTileConfiguration configuration) : base(context, configuration)
		{
			TouchDownVisualEffect = AlreTor.BLL.TouchVisualEffect.RippleSolid;
            Course = configuration.CourseDTO;
			
        }

		protected override void InitTile()
		{
			base.InitTile();
			
			_titleLabel = LabelFactory.Create(Context);
			// Placeholder text, which UpdateTile replaces with the styled title.
			_titleLabel.Text = "Title";
			ContentView.AddViewWithId(_titleLabel);
			
			// Nested layout holding the two columns; the outer constraint set stacks it under the
			// title.
			var labelContainerView = new SSConstraintLayout(Context);
			ContentView.AddViewWithId(labelContainerView);
			
			_dateLabel = LabelFactory.Create(Context);
			_dateLabel.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
			labelContainerView.AddViewWithId(_dateLabel);
			
			_timeLabel = LabelFactory.Create(Context);
			_timeLabel.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
			labelContainerView.AddViewWithId(_timeLabel);

			var bottomSpacer = new FrameLayout(Context);
			ContentView.AddViewWithId(bottomSpacer);
			
			labelContainerView.DefaultConstraintSet.With(cs =>
			{
				// Each column is half the screen width minus 40.Px(). It is inset 20.Px() from its
				// outer edge, and 10.Px() separates it from the other column.
				cs.ConstrainWidth(_dateLabel, Screen.Width.Percent(50) - 40.Px());
				cs.ConstrainWrapHeight(_dateLabel);
				cs.ConstrainToParent(_dateLabel, ConstraintAnchor.Left, 20.Px());
				cs.ConstrainToParent(_dateLabel, ConstraintAnchor.Top, 10.Px());
				
				cs.ConstrainWrapHeight(_timeLabel);
				cs.ConstrainToParent(_timeLabel, ConstraintAnchor.Right, 20.Px());
				cs.ConstrainWidth(_timeLabel, Screen.Width.Percent(50) - 40.Px());
				cs.ConstrainToParent(_timeLabel, ConstraintAnchor.Top, 10.Px());
				
				// Ties the time column's left edge to the date column's right edge, so the two sit
				// side by side at the same top offset.
				cs.Constrain(_timeLabel, ConstraintAnchor.Left, _dateLabel, ConstraintAnchor.Right, 10.Px());
				
				cs.ApplyTo(labelContainerView);
			});
			
			ContentView.DefaultConstraintSet.With(cs =>
			{
				cs.ConstrainWrapHeight(_titleLabel);
				cs.ConstrainToParent(_titleLabel, ConstraintAnchor.Top, 20.Px());
				cs.ConstrainToParent(_titleLabel, ConstraintAnchor.Right, 20.Px());
				cs.ConstrainToParent(_titleLabel, ConstraintAnchor.Left, 20.Px());
		
				cs.ConstrainWrapHeight(labelContainerView);
				cs.Constrain(labelContainerView, ConstraintAnchor.Top, _titleLabel.Id, ConstraintAnchor.Bottom);
				cs.ConstrainToParent(labelContainerView, ConstraintAnchor.Right);
				cs.ConstrainToParent(labelContainerView, ConstraintAnchor.Left);
				
				// A screen-wide spacer 20.Px() high under the columns gives the tile its bottom
				// padding, because the columns only wrap their content.
				cs.Constrain(bottomSpacer, ConstraintAnchor.Top, labelContainerView, ConstraintAnchor.Bottom);
				cs.ConstrainSize(bottomSpacer, Screen.Width, 20.Px());
				
				cs.ApplyTo(ContentView);
			});
		}

        public override void UpdateTile(object data)
        {
            // The title label is reset before its attributed text is added, like the date and time
            // labels.
            _titleLabel.ResetAll();
            _titleLabel.AddAttributedText("Afviklinger", StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, StyleManager.AppColor.FootballBlack.Color);
            _titleLabel.RenderAttributedText();
            
            // Splits on the two characters backslash and n, not on a newline character. Each piece
            // is one date entry whose tokens are separated by single spaces.
            var splitBreaks = Course.CourseDates.Split("\\n");
            var datesUnformatted = new List<CourseInfoViewModel.CourseDate>();
            for (int i = 0; i < splitBreaks.Length; i++)
            {
                var splitStr = splitBreaks[i].Split(" ");
                // Four tokens are read as a single day. For example, "01.05 10:00 - 12:00" gives
                // DateFrom 01.05, TimeFrom 10:00 and TimeTo 12:00, and the dash at index 2 is
                // skipped.
                if (splitStr.Length == 4)
                {
                    datesUnformatted.Add(new CourseInfoViewModel.CourseDate
                    {
                        DateFrom = splitStr[0],
                        DateTo = null,
                        TimeFrom = splitStr[1],
                        TimeTo = splitStr[3]
                    });
                }
                else if (splitStr.Length >= 5)
                {
                    // Five or more tokens are read as a date range, e.g. "01.05 02.05 10:00 -
                    // 12:00"; an entry with fewer tokens (a blank or trailing break) is skipped.
                    datesUnformatted.Add(new CourseInfoViewModel.CourseDate
                    {
                        DateFrom = splitStr[0],
                        DateTo = splitStr[1],
                        TimeFrom = splitStr[2],
                        TimeTo = splitStr[4]
                    });
                }
            }

            _dateLabel.ResetAll();
            // A new line goes before every entry but the first, so there is no trailing blank
            // line. An empty list leaves the label empty after the reset.
            for (int i = 0; i < datesUnformatted.Count; i++)
            {
	            if (i != 0)
	            {
		            _dateLabel.AddAttributedNewLine();
	            }
				_dateLabel.AddAttributedText(datesUnformatted[i].DisplayDate(), StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
            }
            _dateLabel.RenderAttributedText();

            _timeLabel.ResetAll();
            for (int i = 0; i < datesUnformatted.Count; i++)
            {
	            if (i != 0)
	            {
		            _timeLabel.AddAttributedNewLine();
	            }
	            // The times appear exactly as the tokens were written in CourseDates; only
	            // TimeFrom and TimeTo are used here.
	            _timeLabel.AddAttributedText($"{datesUnformatted[i].TimeFrom} - {datesUnformatted[i].TimeTo}", StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.FootballBlack.Color);
            }
            _timeLabel.RenderAttributedText();
            
            // The data argument goes to the base tile unchanged, while this tile's own content
            // comes only from Course.
            base.UpdateTile(data);
        }
    }
}
