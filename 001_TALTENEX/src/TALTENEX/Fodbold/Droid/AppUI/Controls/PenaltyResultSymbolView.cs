/*
 * Shows a penalty icon centered in a relative layout and forwards taps on the whole view to
 * OnClicked. HandleClick is separate; it shows an alert with the team names and penalty score.
 */
using System;
using Android.Content;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Graphics;
using Android.Widget;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
	public class PenaltyResultSymbolView : RelativeLayout
	{
		/// <summary>
		/// Exposed for callers; nothing in this class applies it to the view's own size.
		/// </summary>
		public int PreferredOuterSize => 35.Px();
		public int SymbolSize => 25.Px();

		public Action OnClicked { get; set; }

		public PenaltyResultSymbolView (Context context) : base(context)
		{
			InitView();
		}

		void InitView()
		{
			var img = new ImageView(Context);
			img.SetImageResource(Resource.Drawable.penalty);
			img.SetScaleType(ImageView.ScaleType.FitXy);
			img.SetRelativeLayoutParameters(SymbolSize,
				new LayoutRuleInfo(LayoutRules.CenterInParent));
			this.Add(img);

			this.Click += (s, e) => {
				OnClicked?.Invoke();
			};
		}

		public void HandleClick(UnifiedMatch match, int penaltyHomeScore, int penaltyAwayScore)
		{
			// The message reads like "Home - Away, 5-4", using the two penalty scores passed in.
			DialogUtils.ShowAlert(Context, $"{match.HomeTeamName} - {match.AwayTeamName}, {penaltyHomeScore}-{penaltyAwayScore}", "Straffespark");
		}
	}
}
