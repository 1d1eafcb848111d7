// A sponsor banner: shows the sponsor banners of a banner type (or banners given to it) one at a time; a tap opens the banner's link.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Sponsor;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using SponsorBannerModel = TALTENEX.Fodbold.BLL.ViewModels.Legacy.SponsorViewModel.SponsorBannerModel;

namespace TALTENEX.Fodbold.Droid.AppUI.Sponsor
{
	public class BannerView2 : FrameLayout
	{
		// The banner art is four times as wide as it is high.
		const float BannerAspect = 0.25f;

		readonly float _widthRatio;
		SponsorInfo _sponsorInfo;
		List<SponsorBannerModel> _banners;
		ImageView _imageView;
		int _index;
		int _rotation;
		bool _suspended;

		public event EventHandler Loaded;
		public event EventHandler LoadFailure;
		public event EventHandler ShouldCollapse;
		public event EventHandler IsExpanding;
		public event EventHandler DidShow;

		/// <summary>
		/// The height when shown; 0 takes it from the width (the part widthRatio of the screen) and the banner shape.
		/// </summary>
		public int BannerHeight { get; set; }

		/// <summary>
		/// The bottom margin the banner gets when it is shown.
		/// </summary>
		public int BottomMarginWhenExpanded { get; set; }

		public bool IsCollapsed { get; private set; } = true;

		/// <summary>
		/// The size its caller gave the banner stays when it is shown or collapsed.
		/// </summary>
		protected bool KeepsLayoutSize { get; set; }

		/// <summary>
		/// Banners already loaded; InitView shows them.
		/// </summary>
		public BannerView2(Context context, List<SponsorBannerModel> banners, float widthRatio) : base(context)
		{
			_widthRatio = widthRatio;
			_banners = banners;
		}

		/// <summary>
		/// Loads the banners of the type. For the row-bound types (live score, pool and team match
		/// program) the values are the row and the club; else they are key-value pairs.
		/// </summary>
		public BannerView2(Context context, SponsorBannerType bannerType, float widthRatio, params string[] values) : base(context)
		{
			_widthRatio = widthRatio;
			Update(CreateSponsorInfo(bannerType, values));
		}

		static SponsorInfo CreateSponsorInfo(SponsorBannerType bannerType, string[] values)
		{
			switch (bannerType)
			{
				case SponsorBannerType.LivescoreView:
				case SponsorBannerType.PoolMatchProgram:
				case SponsorBannerType.TeamMatchProgram:
					return new SponsorInfo(bannerType)
					{
						RowID = values.Length > 0 && int.TryParse(values[0], out var row) ? row : null,
						ClubID = values.Length > 1 && int.TryParse(values[1], out var club) ? club : null
					};
				default:
					return new SponsorInfo(bannerType, values);
			}
		}

		/// <summary>
		/// Loads the banners of the sponsor info and shows them.
		/// </summary>
		public async void Update(SponsorInfo sponsorInfo)
		{
			_sponsorInfo = sponsorInfo;
			List<SponsorBannerModel> banners = null;
			try
			{
				banners = await SponsorInfo.GetSponsorModels(sponsorInfo);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}

			// A later update has replaced this one.
			if (_sponsorInfo != sponsorInfo)
				return;

			_banners = banners;
			if (_banners == null || _banners.Count == 0)
			{
				LoadFailure?.Invoke(this, EventArgs.Empty);
				return;
			}

			InitView();
		}

		/// <summary>
		/// Shows the first banner and turns to the next after each banner's duration.
		/// </summary>
		public void InitView()
		{
			if (_banners == null || _banners.Count == 0)
				return;

			if (_imageView == null)
			{
				_imageView = new ImageView(Context);
				_imageView.SetScaleType(ImageView.ScaleType.FitCenter);
				_imageView.Click += (s, e) => OpenBanner();
				AddView(_imageView, new LayoutParams(LP.MatchParent, LP.MatchParent));
			}

			_index = 0;
			Show(_banners[0], true);
			Rotate(++_rotation);
		}

		void Show(SponsorBannerModel banner, bool first)
		{
			_imageView.LoadFromUriCached(Context, banner.ImageUrl.ToUri(), true, ImageView.ScaleType.FitCenter,
				() =>
				{
					Expand();
					if (first)
						Loaded?.Invoke(this, EventArgs.Empty);
					DidShow?.Invoke(this, EventArgs.Empty);
				},
				e =>
				{
					if (first)
						LoadFailure?.Invoke(this, EventArgs.Empty);
				});
		}

		async void Rotate(int rotation)
		{
			while (_banners != null && _banners.Count > 1 && rotation == _rotation)
			{
				await Task.Delay(Math.Max(1, _banners[_index].Duration) * 1000);
				if (rotation != _rotation || _suspended)
					continue;

				_index = (_index + 1) % _banners.Count;
				Show(_banners[_index], false);
			}
		}

		void OpenBanner()
		{
			var banner = _banners?[_index];
			if (banner?.Url.HasVisibleCharacters() != true)
				return;

			var intent = new Intent(Intent.ActionView, banner.Url.ToUri());
			intent.AddFlags(ActivityFlags.NewTask);
			Context.StartActivity(intent);
		}

		void Expand()
		{
			if (!IsCollapsed)
				return;

			IsCollapsed = false;
			IsExpanding?.Invoke(this, EventArgs.Empty);

			var height = BannerHeight > 0 ? BannerHeight : (int)(Screen.Width * _widthRatio * BannerAspect);
			var parameters = LayoutParameters;
			if (parameters != null && !KeepsLayoutSize)
			{
				parameters.Height = height;
				if (parameters is MarginLayoutParams margins)
					margins.BottomMargin = BottomMarginWhenExpanded;
				LayoutParameters = parameters;
			}
			Visibility = ViewStates.Visible;
		}

		public void Collapse()
		{
			IsCollapsed = true;
			var parameters = LayoutParameters;
			if (parameters != null && !KeepsLayoutSize)
			{
				parameters.Height = 0;
				if (parameters is MarginLayoutParams margins)
					margins.BottomMargin = 0;
				LayoutParameters = parameters;
			}
			ShouldCollapse?.Invoke(this, EventArgs.Empty);
		}

		public void CollapseBanner() => Collapse();

		public void Suspend() => _suspended = true;

		public void Resume() => _suspended = false;

		/// <summary>
		/// Ends the rotation and forgets the banners.
		/// </summary>
		public void Destroy()
		{
			_rotation++;
			_sponsorInfo = null;
			_banners = null;
		}
	}
}
