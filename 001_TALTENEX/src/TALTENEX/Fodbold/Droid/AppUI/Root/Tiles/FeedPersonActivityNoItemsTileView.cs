/*
 * Shows a placeholder tile for a person-activity feed: a white content area with a centred title
 * and subtitle. InitTile builds a nested layout. UpdateTile copies text into it only when it is
 * given a two-element tuple of strings.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;


namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
	public class FeedPersonActivityNoItemsTileView : ListItemTileView
	{
		// Vars
		SSConstraintLayout _view;
		SSConstraintLayout _textView;

		FDKLabel _titleLabel;
		FDKLabel _subtitleLabel;

		public FeedPersonActivityNoItemsTileView (Context context, ListItemTileConfiguration configuration) : base (context, configuration)
		{
			// Turns off the pressed-state visual effect for this tile.
			TouchDownVisualEffect = TouchVisualEffect.None;
		}

		protected override void InitTile ()
		{
			base.InitTile ();

			// The tile itself is transparent and only the content area is painted white.
			this.SetBackgroundColor (StyleManager.AppColor.Transparent.Color);
			ContentView.SetBackgroundColor (StyleManager.AppColor.White.Color);

			_view = new SSConstraintLayout (Context);
			ContentView.AddViewWithId (_view);

			_textView = new SSConstraintLayout (Context);
			_view.AddViewWithId (_textView);

			_titleLabel = LabelFactory.Create (Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, GravityFlags.CenterHorizontal, true);
			_textView.AddViewWithId (_titleLabel);

			_subtitleLabel = LabelFactory.Create (Context, StyleManager.AppFont.ListItemSubtitle.Font, StyleManager.AppFont.ListItemSubtitle.Size, GravityFlags.CenterHorizontal, true);
			_textView.AddViewWithId (_subtitleLabel);

			// _view is 190 px high and inset 10 px at the top and sides. _textView wraps both
			// labels and is centred vertically in it, so the text block stays centred whatever its
			// length.
			ANLayoutConstraints.Activate (
				_view.ConstrainTop (10.Px ()),
				_view.ConstrainFillWidth (10.Px ()),
				_view.ConstrainHeight (190.Px ()),

				_textView.ConstrainFillWidth (),
				_textView.ConstrainWrapHeight (),
				_textView.ConstrainCenterY (),

				_titleLabel.ConstrainFillWidth (),
				_titleLabel.ConstrainWrapHeight (),

				_subtitleLabel.ConstrainTopToBottom (_titleLabel, 10.Px ()),
				_subtitleLabel.ConstrainFillWidth (),
				_subtitleLabel.ConstrainWrapHeight ()
				);
		}

		public override void UpdateTile (object data)
		{
			base.UpdateTile (data);

			// Matching through ITuple accepts any length-2 tuple of strings. For example, ("No
			// activity", "Follow a player") sets the title and subtitle. Null data, other types or
			// a null element fail the match and leave the previous text unchanged.
			if (data is System.Runtime.CompilerServices.ITuple t && t.Length == 2 &&
				t [0] is string title && t [1] is string subtitle) {
				(string, string) item = (title, subtitle);
				_titleLabel.Text = item.Item1;
				_subtitleLabel.Text = item.Item2;

			}
		}
	}
}
