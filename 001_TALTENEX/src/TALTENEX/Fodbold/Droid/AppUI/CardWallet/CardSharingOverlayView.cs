/*
 * Lays a full-size image over a card to mark it as owned or borrowed. The view is built once it is
 * added to a parent and starts with the owner image. UpdateOwnershipImage swaps in the matching
 * embedded image, but before the view is attached it does nothing because the image view is still
 * null.
 */
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Content;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using Android.Widget;
using AlreTor.BLL.Media;
using AlreTor.BLL.CurrentPlatform.Factories;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
	public class CardSharingOverlayView: SSConstraintLayout
	{
		#region protected members

		protected ImageView OwnershipImageView { get; private set; }
		#endregion

		#region construction

		public CardSharingOverlayView(Context context)
			: base(context, true)
		{
		}

		protected override void AddedToSuperview()
		{
			base.AddedToSuperview();

			InitView();
		}

		private void InitView()
		{
			// The background is fully transparent and the view is not clickable, so the view
			// itself does not claim taps.
			this.SetBackgroundColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FromRGBA(0, 0, 0, 0).ToColor());
			this.Clickable = false;
			OwnershipImageView = new ImageView(Context);
			OwnershipImageView.SetImageReference(new ImageReference("ACardSharedOverlay_Owner", ImageReference.ReferenceType.EmbeddedResource));
			AddViewWithId(OwnershipImageView);
			OwnershipImageView.FillLayout();
		}

		public void UpdateOwnershipImage(bool isCardOwner, bool isSingleCard = true)
		{
			ImageView ownershipImageView = this.OwnershipImageView;
			if (ownershipImageView == null)
			{
				return;
			}
			// The card owner gets "ACardSharedOverlay_Owner". A borrower of a single card gets
			// "ACardSharedOverlay_Borrower_Single", and a borrower of several cards gets
			// "ACardSharedOverlay_Borrower".
			ownershipImageView.SetImageReference(new ImageReference(isCardOwner ? "ACardSharedOverlay_Owner" : ("ACardSharedOverlay_Borrower" + (isSingleCard ? "_Single" : "")), 
				ImageReference.ReferenceType.EmbeddedResource));
		}
		#endregion
	}
}
