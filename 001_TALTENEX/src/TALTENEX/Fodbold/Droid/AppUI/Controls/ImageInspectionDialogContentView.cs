/*
 * Dialog content that shows one image in a vertical, centered stack. The constructor stores the
 * image reference and the two layout flags before calling InitView, because InitView reads them to
 * choose between a square image with spacers and a portrait layout in which the image fills the
 * stack's height. SetupRX runs after the view is built.
 */
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class ImageInspectionDialogContentView : FootballDialogContentViewBase
    {
        /// <summary>
        /// These properties are read only in InitView, so changing them after construction does not
        /// rebuild the view.
        /// </summary>
        public ImageReference ImageRef { get; set; }
        public bool WaistUpPortrait { get; set; }
        public bool RoundedImage { get; set; } = true;

        public ImageInspectionDialogContentView(Context context, ImageReference imageReference, bool roundedImage = true, bool waistUpPortrait = false) : base(context)
        {
            ImageRef = imageReference;
            // The roundedImage argument decides whether the image is built rounded;
            // set RoundedImage before InitView runs for it to matter.
            RoundedImage = roundedImage;
            WaistUpPortrait = waistUpPortrait;
            InitView();

            SetupRX();
        }

        protected override void InitView()
        {
            // The base setup runs first, before the stack is added as a child.
            base.InitView();

            var verticalStack = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical
            };
            verticalStack.SetSpacing(0);
            verticalStack.SetGravity(GravityFlags.Center);
            AddViewWithId(verticalStack);
            // The non-portrait layout gets a 25.Px() spacer above the image.
            if (!WaistUpPortrait)
            {
                verticalStack.AddSpacerView(25.Px());
            }

            // Receives the inspection image dimension and the RoundedImage flag, which is why the
            // constructor sets that flag before InitView.
            var imageView = new FDKCircularImageView(
                Context,
                StyleManager.Dimension.Images.Inspection,
                RoundedImage,
                false,
                "",
                false);
            imageView.SetScaleType(ImageView.ScaleType.FitCenter);
            imageView.SetImageReference(ImageRef);
            imageView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            verticalStack.AddView(imageView);

            // Portrait mode turns off outline clipping on the stack, and the image is as wide as
            // the inspection dimension and as tall as its parent.
            if (WaistUpPortrait)
            {
                verticalStack.ClipToOutline = false;
                imageView.SetLinearLayoutParameters(StyleManager.Dimension.Images.Inspection, LP.MatchParent);
            }
            else
            {
                // Otherwise the image is a square of the inspection dimension, followed by a
                // padding spacer below it.
                imageView.SetLinearLayoutParameters(StyleManager.Dimension.Images.Inspection, StyleManager.Dimension.Images.Inspection);
                verticalStack.AddSpacerView(StyleManager.Dimension.FormControlInnerPadding);
            }

            // The stack spans the full content width and takes only the height its children need.
            ANLayoutConstraints.Activate(new[]
            {
                verticalStack.ConstrainFillWidth(),
                verticalStack.ConstrainWrapHeight()
            });
        }
    }
}
