/*
 * Shows a tinted image that slides up through a narrow strip again and again, as long as
 * Deactivated stays false. InitView builds the strip and the image, waits AnimateInDelay
 * milliseconds and fades the strip in. It then starts a loop in which each finished slide-in
 * starts a slide-out and the reverse. Setting Deactivated stops the loop at its next step, but the
 * slide already running still completes.
 */
using System;
using System.Threading.Tasks;
using Android.Animation;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Content;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using WalletLib.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
	public class CardGenuinenessProofView : RelativeLayout
	{
		#region private members

		private RelativeLayout _animationView;
		private ImageView _animationText;
		private bool _running;


		#endregion

		#region public members

		public bool Deactivated { get; set; }
		public Android.Graphics.Color ForegroundColor { get; set; } = StyleManager.AppColor.Black.Color;
		public int AnimateInDelay { get; set; } = 2000;
		/// <summary>
		/// Each slide lasts 1750 ms, so one full in-and-out cycle takes 3500 ms.
		/// </summary>
		long _animationdDuration = 1750;
		float _visibleAnimationAlpha = 0.15f;
		#endregion


		#region construction

		public CardGenuinenessProofView(Android.Content.Context context) : base(context)
		{
			
		}

		/// <summary>
		/// As async void, the method returns to its caller at the first await, and the caller
		/// cannot await it. Until the delay ends, the strip stays transparent.
		/// </summary>
		public async void InitView(CardViewMode viewMode, bool active)
		{
			_animationView = new RelativeLayout(Context);
			_animationView.Alpha = 0f;
			// The strip is a sixth of the screen width, and the image is 5% wide and six times as
			// tall. On a 1080 px wide screen that gives a 180 px strip and a 54 × 324 image.
			int animationViewWidth = (int)Math.Round(AlreTor.BLL.CurrentPlatform.Screen.Width / 6d);
			_animationView.LayoutParameters = new RelativeLayout.LayoutParams(animationViewWidth, LP.MatchParent);
			AddView(_animationView);
			int animationTextWidth = AlreTor.BLL.CurrentPlatform.Screen.Width.Percent(5);
			int animationTextHeight = animationTextWidth * 6;
			_animationText = new ImageView(Context);
			_animationText.SetScaleType(ImageView.ScaleType.CenterInside);
			_animationText.LayoutParameters = new RelativeLayout.LayoutParams(animationTextWidth, animationTextHeight);
			(_animationText.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterHorizontal);
			_animationView.AddView(_animationText);
			_animationText.SetImageDrawable(ContextCompat.GetDrawable(Context, Resource.Drawable.GenuinenessProof).Tint(ForegroundColor));

			await Task.Delay(AnimateInDelay);

			// Checking here means that a deactivation during the wait skips the animation
			// entirely.
			if (Deactivated)
				return;
			GenuinenessAnimateIn();
			_animationView.Animate().Alpha(1);
		}

		private void GenuinenessAnimateIn()
		{
			if (Deactivated)
				return;
			var enter = AlreTor.BLL.CurrentPlatform.Screen.Width;
			// The screen width is used as the vertical measure for both ends. On a 1080 px screen
			// the image starts at y = 1080 and stops at 540 − 162 = 378.
			var exit = AlreTor.BLL.CurrentPlatform.Screen.Width / 2 - _animationText.LayoutParameters.Height / 2;
			_animationText.SetY(enter);
			// The slide decelerates toward its stop point, and its end listener starts the
			// slide-out.
			_animationText.Animate().Y(exit).SetDuration(_animationdDuration).SetInterpolator(new DecelerateInterpolator()).SetListener(new AnimatorListener(animator =>
			{
				GenuinenessAnimateOut();
			}));
		}

		private void GenuinenessAnimateOut()
		{
			if (Deactivated)
				return;
			// The slide-out starts from wherever the slide-in stopped and accelerates to minus the
			// image height, for example −324. That places the image fully above the top before the
			// slide-in restarts from the bottom.
			var enter = _animationText.GetY();
			var exit = -_animationText.LayoutParameters.Height;
			_animationText.SetY(enter);
			_animationText.Animate().Y(exit).SetDuration(_animationdDuration).SetInterpolator(new AccelerateInterpolator()).SetListener(new AnimatorListener(animator =>
			{
				GenuinenessAnimateIn();
			}));
		}
	

		#endregion
	}
}
