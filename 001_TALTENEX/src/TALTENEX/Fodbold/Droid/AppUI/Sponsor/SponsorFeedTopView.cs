using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using Rect = Android.Graphics.Rect;
using Android.Widget;

namespace TALTENEX.Fodbold.Droid.AppUI.Sponsor
{
	public class SponsorFeedTopView : FrameLayout
	{
		private RelativeLayout _innerContentView;
		private FDKLabel _label;
		private ImageView _imageView;
		private RelativeLayout _bottomView;
		private RelativeLayout _bottomRoundedView;

		public SponsorFeedTopView(Context context)
			: base(context)
		{
			InitView();
		}

		private void InitView()
		{
			var bannerHeight = 55;
			// The logo's other dimension comes from its height; 55 × 0.4060606 is about 22.33,
			// which becomes 22 after ToInt.
			var bannerWidth = (bannerHeight * 0.4060606f).ToInt();
			_innerContentView = new RelativeLayout(Context);
			_innerContentView.SetRelativeLayoutParameters(
				LP.WrapContent,
				32.Px(),
				new Margins(0, 0, 0, 0));
			AddView(_innerContentView);

			_label = LabelFactory.Create(
				Context,
				TypefaceHelper.MontserratBoldItalic(Context),
				13.0f)
				.With(o =>
				{
					o.SetRelativeLayoutParameters(
						LP.WrapContent,
						LP.WrapContent,
						new LayoutRuleInfo(LayoutRules.CenterVertical));
					o.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
					o.Text = "I samarbejde med";
					// The fixed id lets the image below reference the label with the RightOf rule.
					o.Id = 3121;
					_innerContentView.Add(o);
				});

			_imageView = new ImageView(Context)
				.With(o =>
				{
					// The 8-unit left margin puts a gap between the label and the logo.
					o.SetRelativeLayoutParameters(
						bannerHeight.Px(),
						bannerWidth.Px(),
						new Margins(8.Px(), 0, 0, 0),
						new LayoutRuleInfo(LayoutRules.CenterVertical),
						new LayoutRuleInfo(LayoutRules.RightOf, _label.Id));
					o.LoadImageResource(Context, Resource.Drawable.taltenex_ios_samarbejdslogo);
					_innerContentView.Add(o);
				});
		}
	}
}
