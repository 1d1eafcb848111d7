/*
 * Draws a list tile that looks like a comment input but holds no editable field. On the left is a
 * circular profile image taken from the configuration's LeftSideImage, with its inspection
 * settings. To its right is a white, light-gray rounded box showing the localized
 * "write_a_comment" text in light gray. The base InitTile runs first; the views built here are
 * then added to ContentView and positioned with one batch of constraints.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Android.Text;
using Android.Text.Style;
using Android.Text.Method;
using Android.Content.Res;

using AlreTor.BLL.CurrentPlatform;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using ReactiveUI.Fody.Helpers;
using TALTENEX.Fodbold.BLL.CommentStream;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.Droid.AppUI.CommentStream
{
	public class CommentStreamDummyInputTileView : ListItemTileView
	{
		private FDKCircularImageView _profileImageView;

		public CommentStreamDummyInputTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
		}
		
		protected override void InitTile()
		{
			base.InitTile();

			// The image is sized by the PersonList dimension, and the configuration's inspection
			// flag and title are passed through to it.
			_profileImageView = new FDKCircularImageView(Context, StyleManager.Dimension.Images.PersonList, true, Configuration.LeftSideImageInspectionEnabled, Configuration.LeftSideImageInspectionTitle);
			_profileImageView.SetImageReference(Configuration.LeftSideImage);
			ContentView.AddViewWithId(_profileImageView);

			var textContainer = new SSConstraintLayout(Context);
            textContainer.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, StyleManager.AppColor.LightGray.Color, 1.Px(), 5.Px());
            ContentView.AddViewWithId(textContainer);


            // A single-line label, so a long localized text stays on one line inside the
            // fixed-height box.
            var dummyText = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 14f, multiline: false);
            dummyText.SetTextColor(StyleManager.AppColor.LightGray.Color);
            dummyText.Text = TXT.Get("write_a_comment");
            textContainer.AddViewWithId(dummyText);


            // Image: 20 px from the left edge, vertically centered, at least the PersonList size
            // in both directions. Box: starts 10 px right of the image, ends 20 px from the right
            // edge, 40 px high, vertically centered. Text: fills the box width with a 10 px inset
            // and is centered vertically.
            ANLayoutConstraints.Activate
			(
				_profileImageView.ConstrainToParent(ConstraintAnchor.Left, 20.Px()),
				_profileImageView.ConstrainCenterY(),

                _profileImageView.ConstrainMinHeight(StyleManager.Dimension.Images.PersonList),
                _profileImageView.ConstrainMinWidth(StyleManager.Dimension.Images.PersonList),

                textContainer.Constrain(ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right, 10.Px()),
				textContainer.ConstrainToParent(ConstraintAnchor.Right, 20.Px()),
                textContainer.ConstrainHeight(40.Px()),
                textContainer.ConstrainCenterY(),

                dummyText.ConstrainFillWidth(10.Px()),
                dummyText.ConstrainCenterY()
            );
		}
    }
}
