/*
 * Shows a full-screen splash overlay with a randomly chosen background image and a centred logo on
 * a red background. Run builds a SplashView with the given flags and calls Start, which builds the
 * layout, shows it through a FullScreenOverlayView, and posts a delayed callback on the main
 * looper. When the delay ends, TimedOut is raised, and Stop is called if AutoStop is set. When
 * AutoStop is off, Run subscribes to TimedOut so the splash still gets stopped.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AndroidX.ConstraintLayout.Widget;

namespace TALTENEX.Fodbold.Droid.AppUI.Splash
{
	public class SplashView : FullScreenOverlayBaseContentView
	{
		public bool AnimatedStart { get; set; } = true;
		public bool AutoStop { get; set; } = true;

		public event EventHandler<EventArgs> Stopped;

		private ImageView _splashImageView;
		private bool _stopping;
		private ImageView _taltenexLogo;
		private FullScreenOverlayView.FullScreenOverlayView _dialog;

		public SplashView(Context context)
			: base(context)
		{
		}

		public static void Run(Context context, bool animatedStart, bool autoStop)
		{
			var splash = new SplashView(context)
			{
				AnimatedStart = animatedStart,
				AutoStop = autoStop
			};

			if (!autoStop)
			{
				// With autoStop false the delayed callback in Start only raises TimedOut, so this
				// handler is what calls Stop in that case.
				splash.TimedOut += (sender, args) => splash.Stop(true);
			}
			splash.Start();
		}

		public void Start()
		{
			InitView();
			// Posting to the main looper makes the callback run on the UI thread whatever thread
			// called Start; the delay comes from GlobalApp's
			// SponsorSplashViewDurationAfterInactivationMS.
			new Android.OS.Handler(Android.OS.Looper.MainLooper).PostDelayed(() =>
			{
				RaiseTimedOut();

				if (AutoStop)
				{
					Stop(true);
				}

			}, GlobalApp.Instance.SponsorSplashViewDurationAfterInactivationMS);
		}

		public void Stop(bool animated)
		{
			// The _stopping flag makes Stop run once; later calls, such as both the timeout path
			// and a TimedOut handler, return at once.
			if (_stopping) return;
			_stopping = true;
		}

		private void InitView()
		{
			this.SetBackgroundColor(StyleManager.AppColor.BackgroundRed.Color);

			var rootLayout = new SSConstraintLayout(Context);
			AddView(rootLayout);
			
			rootLayout.FillLayout();

			rootLayout.AddDefaultConstraintSetIfNeeded();

			var aspectRatio = 2.1638362f;
			_splashImageView = new ImageView(Context);
			// FitEnd aligns the image to the end of its bounds, matching the bottom constraint
			// below.
			_splashImageView.SetScaleType(ImageView.ScaleType.FitEnd);
            _splashImageView.SetResourceImage(SplashScreenUtils.GetRandomSplashImageName());
			rootLayout.AddViewWithId(_splashImageView);

			_taltenexLogo = new ImageView(Context);
			_taltenexLogo.SetImageResource(Resource.Drawable.taltenex_ios_logo_white_only);
			_taltenexLogo.SetScaleType(ImageView.ScaleType.FitCenter);

			var taltenexLogoWidth = Screen.Width.Percent(45);
			// The height is 123% of the width; on a 1000 px wide screen the logo is 450 by 553 px,
			// depending on how Percent rounds.
			var taltenexLogoHeight = taltenexLogoWidth.Percent(123);

			rootLayout.AddViewWithId(_taltenexLogo);

			rootLayout.DefaultConstraintSet.With(cs =>
			{
				cs.ConstrainWidth(_splashImageView, Screen.Width);
				// CeilingedInt applies to aspectRatio before the multiply, so 2.1638362 becomes 3
				// and the height is three times the screen width.
				cs.ConstrainHeight(_splashImageView, Screen.Width * aspectRatio.CeilingedInt());
				cs.ConstrainToParent(_splashImageView, ConstraintAnchor.Bottom);
				cs.ConstrainToParent(_splashImageView, ConstraintAnchor.Left);
				cs.ConstrainCenterX(_taltenexLogo);
				// The logo's vertical centre sits at 42% of the layout height, slightly above the
				// middle.
				cs.ConstrainCenterYAtPercent(_taltenexLogo, 42);
				cs.ConstrainSize(_taltenexLogo, taltenexLogoWidth, taltenexLogoHeight);

				cs.ApplyTo(rootLayout);
			});

			// The overlay is created from SSApplication.CurrentActivity, so an activity must be
			// current when Start runs.
			_dialog = FullScreenOverlayView.FullScreenOverlayView.Create(SSApplication.CurrentActivity).With(o =>
			{
				o.IsTransparent = true;
				o.HideSystemBars = true;
				o.AnimateContentOnClose = true;
				o.SetContentType(FullScreenOverlayView.FullScreenOverlayView.ContentType.View);
				o.SetView(this);
				o.SetLayout(FullScreenOverlayView.FullScreenOverlayView.Layout.Default);
				o.Click += (sender, e) =>
				{
				};
				o.Show();
			});
		}

		private void TearDown()
		{
		}
	}
}
