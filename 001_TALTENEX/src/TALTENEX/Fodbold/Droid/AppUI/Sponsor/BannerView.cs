using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL.CurrentPlatform;
using Android.Content;
using TALTENEX.Fodbold.BLL.Sponsor;
using SponsorBannerModel = TALTENEX.Fodbold.BLL.ViewModels.Legacy.SponsorViewModel.SponsorBannerModel;

namespace TALTENEX.Fodbold.Droid.AppUI.Sponsor
{
	/// <summary>
	/// A sponsor banner placed by its caller (which sets its size); T names the kind of layout it
	/// goes into. It loads the banners of a sponsor info and shows them like BannerView2.
	/// </summary>
	public class BannerView<T> : BannerView2
	{
		/// <summary>
		/// Whether the art is loaded through a held image target; the banner shows it either way.
		/// </summary>
		public bool LoadWithPicassoTarget { get; set; }

		public BannerView(Context context) : base(context, (List<SponsorBannerModel>)null, 1f)
		{
			KeepsLayoutSize = true;
		}

		/// <summary>
		/// Starts fading the banner to the alpha; the fade runs on the view's animator.
		/// </summary>
		public Task FadeAlphaTo(float alpha)
		{
			AndroidViewExtensions.FadeAlphaTo(this, alpha);
			return Task.CompletedTask;
		}

		public static BannerView<T> Create(Context context, SponsorInfo sponsorInfo)
		{
			var banner = new BannerView<T>(context);
			banner.Update(sponsorInfo);
			return banner;
		}
	}
}
