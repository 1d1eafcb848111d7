/*
 * Renders one news item in a feed list as a tile: a rounded picture with an overlay icon centred
 * on it, a bold headline, and a bottom row holding a small badge and the union name. InitTile
 * builds the child views and their constraints and keeps them in fields. UpdateTile then fills
 * those fields from a News object, so it depends on InitTile having run first. AddedToSuperview
 * fixes the content height after the base class has been attached.
 */
using System.Runtime;

using Android.Content;
using Android.Views;
using Android.Widget;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

using ImageViews;
using ImageViews.Rounded;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;


using Android.Graphics;
namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
	public class FeedNewsItemTileView : ListItemTileView
	{
		ImageView emojiLbl;

		RoundedImageView image;
		FDKLabel title;
		FDKLabel botLbl;

		ImageView iconView;

		public FeedNewsItemTileView (Context context, ListItemTileConfiguration configuration) : base (context, configuration)
		{
			// The cell behind the tile is transparent, and the padding is horizontal only,
			// TileFeedMargin on each side.
			UnderlyingCellBackgroundColor = StyleManager.AppColor.Transparent.Color;
			CellPadding = new AlreTor.BLL.Geometry.Margins (StyleManager.Dimension.TileFeedMargin, 0, StyleManager.Dimension.TileFeedMargin, 0);
		}

		protected override void AddedToSuperview ()
		{
			base.AddedToSuperview ();

			// Gives the content a fixed height of 278 px once the tile has a parent, replacing the
			// MatchParent size set in InitTile.
			ContentView.SetRelativeLayoutParameters (LP.MatchParent, 278.Px ());
		}

		protected override void InitTile ()
		{
			base.InitTile ();

			ContentView.SetRelativeLayoutParameters (LP.MatchParent, LP.MatchParent);

			image = new RoundedImageView (Context);
			// CenterCrop fills the 150 px high box and crops any overflow instead of letterboxing.
			image.SetScaleType (ImageView.ScaleType.CenterCrop);
			image.CornerRadius = 10.Px ();
			ContentView.Add (image);

			// A 50 px square icon centred over the picture, set and shown or hidden in UpdateTile.
			iconView = new ImageView (Context);
			ContentView.Add (iconView);

			ANLayoutConstraints.Activate (
				image.ConstrainFillWidth (StyleManager.Dimension.TileOuterPadding),
				image.ConstrainTop (StyleManager.Dimension.TileOuterPadding),
				image.ConstrainHeight (150.Px ()),

				iconView.ConstrainSize (50.Px ()),
				iconView.ConstrainCenterX (image),
				iconView.ConstrainCenterY (image)
				);

			// The title has a fixed height of 40 px. It is inset by TileInnerSpacing more than the
			// picture on each side.
			title = new FDKLabel (Context, MontserratFontWeight.Bold, 15, true);
			title.SetTextColor (StyleManager.AppColor.FootballBlack.Color);
			ContentView.Add (title);

			ANLayoutConstraints.Activate (
				title.ConstrainTopToBottom (image, StyleManager.Dimension.TileInnerSpacing),
				title.ConstrainFillWidth (StyleManager.Dimension.TileOuterPadding + StyleManager.Dimension.TileInnerSpacing),
				title.ConstrainHeight (40.Px ())
				);

            // The bottom row is as tall as MatchupLogoSizeNormal and holds the badge and the union
            // label.
            var bottomInfo = new SSConstraintLayout(Context);
			ContentView.Add (bottomInfo);

			ANLayoutConstraints.Activate (
				bottomInfo.ConstrainTopToBottom (title, StyleManager.Dimension.TileInnerSpacing),
				bottomInfo.ConstrainFillWidth (StyleManager.Dimension.TileOuterPadding),
				bottomInfo.ConstrainHeight (StyleManager.Dimension.Images.MatchupLogoSizeNormal)
				);

			// A square badge box pinned to the row's left edge, with a fixed background resource
			// and a 17 px image centred inside it.
			var s = new SSConstraintLayout (Context);
			s.SetBackgroundResource (2131230981);
            bottomInfo.Add (s);

			ANLayoutConstraints.Activate (
				s.ConstrainLeft (),

				s.ConstrainCenterY (),
				s.ConstrainWidth (StyleManager.Dimension.Images.MatchupLogoSizeNormal),
				s.ConstrainHeight (StyleManager.Dimension.Images.MatchupLogoSizeNormal)
				);

			emojiLbl = new ImageView (Context);
			s.Add (emojiLbl);

			ANLayoutConstraints.Activate (
				emojiLbl.ConstrainCenterX (),
				emojiLbl.ConstrainCenterY (),

				emojiLbl.ConstrainWidth (17.Px ()),
				emojiLbl.ConstrainHeight (17.Px ())
				);

			botLbl = new FDKLabel (Context, MontserratFontWeight.Regular, 12);
            bottomInfo.Add (botLbl);

			// The label starts TileFeedMargin to the right of the badge and stretches to the row's
			// right edge.
			ANLayoutConstraints.Activate (
				botLbl.Constrain (ConstraintAnchor.Left, s, ConstraintAnchor.Right, StyleManager.Dimension.TileFeedMargin),
				botLbl.ConstrainCenterY (),
				botLbl.ConstrainRight (),
				botLbl.ConstrainWrapHeight ()
				);
		}

		public override void UpdateTile (object data)
		{
			base.UpdateTile (data);

			// Any data that is not a News throws InvalidCastException here.
			BLL.DAL.AppService.DTO.News item = (BLL.DAL.AppService.DTO.News)data;

			// With no image URL the image is cleared, so a recycled tile does not show the
			// previous item's picture.
			if (item.ImageUrl.HasCharacters ())
				image.SetImage (item.ImageUrl.ToString ().ToUri ());
			else
				image.SetImageDrawable (null);

			botLbl.Text = item.UnionName;
			title.Text = item.Headline;

			// Every item gets the same badge image.
			emojiLbl.SetImageResource (2131230943);

			// IsVideo takes priority when both flags are set. With neither flag, the icon keeps
			// its previous image but is hidden below.
			if (item.IsVideo) {
				iconView.SetImageReference (new ImageReference ("Play_80", ImageReference.ReferenceType.EmbeddedResource));
			} else if (item.IsLongRead) {
				iconView.SetImageReference (new ImageReference ("Longread_80", ImageReference.ReferenceType.EmbeddedResource));
			}

			// Gone rather than Invisible, so a reused tile never shows a stale icon for a plain
			// article.
			ANLayoutConstraints.Activate (
				iconView.ConstrainVisibility (
				(item.IsVideo || item.IsLongRead) ? ViewStates.Visible : ViewStates.Gone)
				);
		}
	}
}
