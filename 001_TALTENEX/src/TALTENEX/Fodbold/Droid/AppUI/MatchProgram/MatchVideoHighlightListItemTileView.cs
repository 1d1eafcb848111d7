/*
 * Adds a match information block under the video of a video list tile: a header label, a one-unit
 * separator and a horizontal team matchup view, stacked by layout constraints. InitTile first runs
 * the base tile setup and then builds this block. If the tile has a bottom-anchored button group,
 * it is re-anchored to sit below the block. UpdateTile unpacks a three-part payload from the list
 * item, stores the matchup, live score and video reference, then refreshes the match views and
 * hands the video reference to the player.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using TALTENEX.Fodbold.Droid.AppUI.Video;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.LiveMatch;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchProgram
{
	public class MatchVideoHighlightListItemTileView : VideoPlayerListItemTileView
	{
		private SSConstraintLayout _matchInfoView;
		private FDKLabel _matchInfoHeaderLabel;
		private TeamMatchupView _matchUpView;
		private SSConstraintLayout _matchScoreBoardView;
		
		private TeamMatchup _matchUp;
		private LiveScoreEvent _liveScore;
        private VideoReference _videoReference;
		
		public MatchVideoHighlightListItemTileView(Context context, VideoPlayerListItemTileConfiguration configuration) : base(context, configuration)
		{
		}

		protected override void InitTile()
		{
			base.InitTile();
			// Runs after base.InitTile because InitMatchViews adds to ContentView and constrains
			// against VideoView and BottomAnchoredButtonGroup from the base tile.
			InitMatchViews();
		}

		private void InitMatchViews()
		{
			_matchInfoView = new SSConstraintLayout(Context);
			ContentView.Add(_matchInfoView);
			_matchInfoView.SetRandomDebugBackgroundColor();
			_matchInfoHeaderLabel = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, true);
			_matchInfoHeaderLabel.Text = TXT.LoremIpsumShort;
			_matchInfoView.Add(_matchInfoHeaderLabel);
			var separator = new Android.Widget.FrameLayout(Context);
			separator.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
			_matchInfoView.Add(separator);
			_matchUpView = new TeamMatchupView(Context);
			_matchUpView.TeamLayout = Orientation.Horizontal;
			_matchInfoView.Add(_matchUpView);
			_matchUpView.Build();
			
			// Stacks the block top to bottom: it sits under the video and is at least 80 high; the
			// label is inset by 10 and sits at its top; the 1-high separator follows the label;
			// the matchup view wraps its own height.
			ANLayoutConstraints.Activate(
				_matchInfoView.ConstrainTopToBottom(VideoView),
				_matchInfoView.ConstrainFillWidth(),
				_matchInfoView.ConstrainHeightGreaterThanOrEqualTo(80),
				
				_matchInfoHeaderLabel.ConstrainTop(),
				_matchInfoHeaderLabel.ConstrainFillWidth(10),
				_matchInfoHeaderLabel.ConstrainHeightGreaterThanOrEqualTo(0),
				
				separator.ConstrainTopToBottom(_matchInfoHeaderLabel),
				separator.ConstrainFillWidth(),
				separator.ConstrainHeight(1),
				
				_matchUpView.ConstrainTopToBottom(separator),
				_matchUpView.ConstrainFillWidth(),
				_matchUpView.ConstrainWrapHeight()
			);

			// The group's old top constraint is removed first; activating the new one alone would
			// leave two conflicting top anchors.
			if (BottomAnchoredButtonGroup != null)
			{
                ANLayoutConstraints.Deactivate(BottomAnchoredButtonGroup, ConstraintAnchor.Top);
                ANLayoutConstraints.Activate(BottomAnchoredButtonGroup.ConstrainTopToBottom(_matchInfoView));
			}
		}

		public override void UpdateTile(object data)
		{
			base.UpdateTile(data);
			// Data must be a ListItemModel whose Payload is exactly a (TeamMatchup,
			// LiveScoreEvent, VideoReference) tuple; any other payload type throws
			// InvalidCastException, and null data or a null payload throws NullReferenceException.
			var (matchUp, liveScore, videoReference) = ((TeamMatchup, LiveScoreEvent, VideoReference)) ((ListItemModel) data).Payload;
			_matchUp = matchUp;
			_liveScore = liveScore;
			_videoReference = videoReference;
			UpdateMatchViews();
			UpdateVideoPlayer(_videoReference);
		}

		private void UpdateMatchViews()
		{
		}
	}
}
