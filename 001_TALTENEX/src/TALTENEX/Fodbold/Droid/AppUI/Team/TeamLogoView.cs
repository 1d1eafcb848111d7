/*
 * Builds a fixed-size container holding a centred club-logo image. The constructor sizes the inner
 * image as the outer size minus padding. The layout is built only when the view is added to its
 * parent, so RenderOuterStroke must be set before that.
 */
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Content;
using Android.Widget;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using static Android.Widget.ImageView;
using Square.Picasso;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.Team
{
	public class TeamLogoView : ReactiveRelativeLayoutBase
	{
		public int Size { get; private set; }

		FDKCircularImageView _imageView;
		int _imagePadding;
		bool _circularImage;

		public bool RenderOuterStroke { get; set; }

		public int ImageSize
		{
			get {
				// Padding is taken from both sides. For example, a Size of 60 with a padding of 5
				// gives a 50-pixel image.
				return Size - _imagePadding * 2;		
			}
		} 

		public FDKCircularImageView ImageView
		{
			get{
				return _imageView;
			}
		}

		bool _didInit;

		public TeamLogoView(Context context, int size, bool circularImage, int imagePadding = 0) : base(context)
		{
			Size = size;
			_circularImage = circularImage;

			_imagePadding = imagePadding;
			_imageView = new FDKCircularImageView(context, ImageSize, _circularImage, true);
		}

		protected override void AddedToSuperview()
		{
			InitView();
		}

		void InitView(){
			
			// A corner radius of Size / 2 turns the 1-pixel stroke into a full circle around the
			// square view.
			if(RenderOuterStroke){
				//Add stroke to smallest view
				this.SetRoundedBackground(StyleManager.AppColor.Transparent.Color,
				                          ColorInfo.FromHex("EDEDED").NativeColor(),
				                          1.Px(), Size / 2);
			}
			else {

				this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
			}
				
			_imageView.SetScaleType(ScaleType.CenterCrop);
			_imageView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
			// The default club icon shows until other code gives the image view a different image.
			_imageView.SetImageResource(Resource.Drawable.default_club_icon);
			this.Add(_imageView);
			_imageView.SetRelativeLayoutParameters(ImageSize, ImageSize,
			                                       new LayoutRuleInfo(Android.Widget.LayoutRules.CenterInParent));

			_didInit = true;
		}
	}
}
