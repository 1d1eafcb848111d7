/*
 * Builds a message-entry row inside a list tile. The row has a circular person image on the left,
 * a rounded box holding a grey placeholder label, and a send icon on the right. All three are
 * placed with a single constraint batch at the end of InitTile. The box holds only a fixed-text
 * label, so nothing in this tile takes typing or reacts to taps.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Communication
{
    public class ThreadMessageInputTileView : ListItemTileView
    {
        public ThreadMessageInputTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration) { }

        protected override void InitTile()
        {
            // The base setup runs first. The views below are then added to ContentView.
            base.InitTile();

            // The same PersonList dimension is passed again to ConstrainSize below, so the image's
            // own size and its constrained size agree. The inspection flag and title come from the
            // tile configuration.
            FDKCircularImageView leftSideImageView = new FDKCircularImageView(this.Context,
                    StyleManager.Dimension.Images.PersonList, true, Configuration.LeftSideImageInspectionEnabled, Configuration.LeftSideImageInspectionTitle, false);
            leftSideImageView.SetImageReference(Configuration.LeftSideImage);
            // AddViewWithId gives the view an id, which constraints against other views need;
            // sendImageView is added the same way.
            ContentView.AddViewWithId(leftSideImageView);

            SSConstraintLayout messageInputContainer = new SSConstraintLayout(base.Context);
            // The rounded-rectangle drawable, built from white and light grey, is what makes the
            // container look like an input box.
            messageInputContainer.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, StyleManager.AppColor.LightGray.Color, 1.Px(), 5.Px());
            ContentView.AddViewWithId(messageInputContainer);

            FDKLabel messageInputDescriptionLabel = LabelFactory.Create(base.Context, BLL.MontserratFontWeight.Regular, 14, false);
            messageInputDescriptionLabel.SetTextColor(StyleManager.AppColor.LightGray.Color);
            messageInputDescriptionLabel.Text = "Indtast besked";
            // The label goes into the container, not ContentView. Its fill-width and centre-Y
            // constraints therefore resolve against the box.
            messageInputContainer.AddViewWithId(messageInputDescriptionLabel);

            ImageView sendImageView = new ImageView(this.Context);
            // The send icon is loaded from the embedded resource "Send_80" and tinted gray.
            sendImageView.SetImageReference(new ImageReference("Send_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.Gray.ColorInfo));
            ContentView.AddViewWithId(sendImageView);

            // Horizontally the row is image | 10 px | box | 10 px | send icon, so the box takes
            // whatever width is left. The image and icon centre on the box, and only the box has a
            // top constraint. For example, with the box at top 10 px and 40 px tall, both side
            // views centre 30 px down.
            ANLayoutConstraints.Activate(
                leftSideImageView.ConstrainLeft(),
                leftSideImageView.ConstrainCenterY(messageInputContainer),
                leftSideImageView.ConstrainSize(StyleManager.Dimension.Images.PersonList),

                messageInputContainer.ConstrainTop(10.Px()),
                messageInputContainer.ConstrainLeftToRight(leftSideImageView, 10.Px()),
                messageInputContainer.ConstrainRightToLeft(sendImageView, 10.Px()),
                messageInputContainer.ConstrainHeight(40.Px()),

                messageInputDescriptionLabel.ConstrainFillWidth(10.Px()),
                messageInputDescriptionLabel.ConstrainCenterY(),

                sendImageView.ConstrainRight(),
                sendImageView.ConstrainCenterY(messageInputContainer),
                sendImageView.ConstrainSize(24.Px())

            );
        }
    }
}
