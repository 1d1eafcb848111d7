/*
 * Shows either a round coloured camera icon or a fixed-width preview of a picked picture inside a
 * frame. The constructor sets default sizes and colour, then builds the preview image view with
 * the icon container above it, and finishes with Reset, which unloads and collapses the preview
 * and shows the icon. Both SetPreview overloads hide the icon and size the preview to
 * PreviewWidth, with a height that SizeWithAspect derives from the bitmap. The URL overload loads
 * through Picasso and falls back to Reset when no bitmap arrives.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Styling;
using Factories = AlreTor.BLL.CurrentPlatform.Factories;
using PicassoLib = AlreTor.BLL.CurrentPlatform.PicassoLib;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class ImagePickerPreviewControl : FrameLayout
    {
        FrameLayout _iconContainerView;
        ImageView _iconImageView;
        ImageView _previewImageView;


        public float IconOuterSize { get; set; }

        public float IconInnerSize { get; set; }

        public float PreviewWidth { get; set; }

        public ColorInfo IconBackgroundColor { get; set; }

        /// <summary>
        /// Read from the bitmap currently held by the preview view rather than from a separate
        /// flag.
        /// </summary>
        public bool HasPreview
        {
            get { return PreviewImage != null; }
        }

        public Bitmap PreviewImage
        {
            get { return _previewImageView.GetBitmap(); }
        }

        public ImagePickerPreviewControl(Context context) : base(context)
        {
            // These defaults must be set before InitView, which reads them once to size and colour
            // the views; changing them after construction does not resize views already built.
            IconOuterSize = 40;
            IconInnerSize = IconOuterSize.Percent(55);
            PreviewWidth = Screen.Width.Percent(40);
            IconBackgroundColor = StyleManager.AppColor.CtaRed.ColorInfo;
            InitView();
        }

        void InitView()
        {
            _previewImageView = new ImageView(Context);
            _previewImageView.SetScaleType(ImageView.ScaleType.FitStart);
            AddView(_previewImageView);
            _previewImageView.SetRandomDebugBackgroundColor();

            _iconContainerView = new FrameLayout(Context);
            // The radius is half the side of the square container, so with the default 40 the
            // 40x40 box gets a radius of 20 and draws as a circle.
            _iconContainerView.Background = Factories.ShapeFactory.RoundedRect.CreateDrawable(IconBackgroundColor.NativeColor(), IconOuterSize.Px() / 2);
            AddView(_iconContainerView);
            _iconContainerView.SetFrameLayoutParameters(IconOuterSize.Px(), IconOuterSize.Px());

            _iconImageView = new ImageView(Context);
            _iconImageView.SetImageReference(new AlreTor.BLL.Media.ImageReference("Camera_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.White.ColorInfo));
            _iconContainerView.Add(_iconImageView);
            _iconImageView.SetFrameLayoutParameters(IconInnerSize.Px(), IconInnerSize.Px(), GravityFlags.Center);

            Reset();
        }

        public void Reset()
        {
            _previewImageView.UnloadImage();
            // A 0x0 frame collapses the preview so only the icon shows until a bitmap is set.
            _previewImageView.SetFrameLayoutParameters(0, 0);
            _iconContainerView.Show();
        }

        public void SetPreview(Bitmap bmp)
        {
            _iconContainerView.Hide();
            _previewImageView.SetImageBitmap(bmp);
            _previewImageView.SetFrameLayoutParameters(PreviewWidth.ToInt(), bmp.SizeWithAspect(GeometricDimension.Width, PreviewWidth.ToInt()).Height);
        }

        public void SetPreview(string imageUrl)
        {
            _iconContainerView.Hide();
            // The icon is hidden before the load finishes. A null bitmap in the success callback
            // and the error callback both call Reset, which brings the icon back.
            PicassoLib.PicassoTarget.Load(Context, imageUrl.ToUri(), (bmp, from) =>
            {
                if (bmp != null)
                {
                    _previewImageView.SetImageBitmap(bmp);
                    _previewImageView.SetFrameLayoutParameters(PreviewWidth.ToInt(), bmp.SizeWithAspect(GeometricDimension.Width, PreviewWidth.ToInt()).Height);
                }
                else
                {
                    Reset();
                }
            }, (drawable, e) =>
            {
                Reset();
            });
        }
    }
}
