// The statistics view of a card count: a value and its caption with a yellow or red card beside the value.
using Android.Content;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Views
{
	public class TeamStatisticsCardCountView : TeamStatisticsSingleValueView
	{
		public ImageView CardImageView { get; private set; }

		public TeamStatisticsCardCountView(Context context) : base(context)
		{
		}

		/// <summary>
		/// The image gets its id from NextControlId before it is added, because SetupConstraints
		/// connects it to the value label by that id. It starts Gone, so a statistic without a card
		/// shows only the value.
		/// </summary>
		protected override void InitView()
		{
			base.InitView();

			CardImageView = new ImageView(Context);
			CardImageView.Id = NextControlId();
			CardImageView.Visibility = Android.Views.ViewStates.Gone;
			AddView(CardImageView);
		}

		protected override void SetupConstraints()
		{
			base.SetupConstraints();

			DefaultConstraintSet.With(x =>
			{
				// The card is 12 by 16 px. Its right edge sits 6 px left of the value label. Its
				// top and bottom are pinned to the label's, so it is centred vertically on the
				// value.
				x.ConstrainWidth(CardImageView, 12.Px());
				x.ConstrainHeight(CardImageView, 16.Px());
				x.Connect(CardImageView.Id, ConstraintSet.Right, ValueLabel.Id, ConstraintSet.Left, 6.Px());
				x.Connect(CardImageView.Id, ConstraintSet.Top, ValueLabel.Id, ConstraintSet.Top);
				x.Connect(CardImageView.Id, ConstraintSet.Bottom, ValueLabel.Id, ConstraintSet.Bottom);

				x.ApplyTo(this);
			});
		}

		public void ShowYellowCard() => ShowCard("MatchEvent_YellowCard");

		public void ShowRedCard() => ShowCard("MatchEvent_RedCard");

		/// <summary>
		/// Both card kinds share one image view, so calling ShowYellowCard and then ShowRedCard
		/// leaves only the red card. Nothing in this class sets the image back to Gone.
		/// </summary>
		void ShowCard(string imageName)
		{
			CardImageView.SetImageReference(new ImageReference(imageName, ImageReference.ReferenceType.EmbeddedResource));
			CardImageView.Visibility = Android.Views.ViewStates.Visible;
		}
	}
}
