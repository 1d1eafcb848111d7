/*
 * Picks the view that renders a card from the card model's runtime type, and computes how large an
 * opened card may be drawn. GetCardView and GetCardInfoView each test the model against the same
 * six DTO types. Each returns the matching specialised view, or a plain base view for any other
 * model. GetOpenCardSize reads the current screen size and keeps shrinking the width until the
 * height fits.
 */
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.AccessCard;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.CompanyCard;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.RefereeIDCard;
using WalletLib.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using WalletLib.BLL.Models;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
	public class CardDelegate : CardDelegateBase
	{
		#region public members

		public virtual CardViewBase GetCardView(Android.Content.Context context, CardModel cardModel, int cardWidth)
		{
			// Type patterns never match null, so a null cardModel falls through to the default
			// base view. The first matching case wins, so any DTO type that derives from another
			// listed type must come before it.
			switch (cardModel)
			{
				case ACardDTO accessCard:
					return new AccessCard.AccessCardView(context, accessCard, cardWidth);
				case ClubCardDTO clubCard:
					return new ClubCard.ClubCardView(context, clubCard, cardWidth);
				case ClubAccessCardDTO clubAccessCard:
					return new ClubAccessCard.ClubAccessCardView(context, clubAccessCard, cardWidth);
				case CoachLicenseDTO coachLicenseCard:
					return new CoachLicense.CoachLicenseCardView(context, coachLicenseCard, cardWidth);
				case RefereeCardDTO refereeIDCard:
					return new RefereeIDCard.RefereeIDCardView(context, refereeIDCard, cardWidth);
				case CompanyCardDTO companyCard:
					return new CompanyCard.CompanyCardView(context, companyCard, cardWidth);
				default:
					return new CardViewBase(context, cardWidth);
			}
		}

		public virtual CardInfoViewBase GetCardInfoView(Android.Content.Context context, CardModel cardModel, int cardWidth)
		{
			// The cases come in a different order than in GetCardView. That only matters if one of
			// these DTO types derives from another, because the first match wins.
			switch (cardModel)
			{
				case ACardDTO accessCard:
					return new AccessCard.AccessCardInfoView(context, accessCard, cardWidth);
				case RefereeCardDTO refereeIDCard:
					return new RefereeIDCard.RefereeIDCardInfoView(context, refereeIDCard, cardWidth);
				case CoachLicenseDTO coachLicenseCard:
					return new CoachLicense.CoachLicenseCardInfoView(context, coachLicenseCard, cardWidth);
				case ClubCardDTO clubCard:
					return new ClubCard.ClubCardInfoView(context, clubCard, cardWidth);
				case ClubAccessCardDTO clubAccessCard:
					return new ClubAccessCard.ClubAccessCardInfoView(context, clubAccessCard, cardWidth);
				case CompanyCardDTO companyCard:
					return new CompanyCard.CompanyCardInfoView(context, companyCard, cardWidth);
				default:
					return new CardInfoViewBase(context, cardWidth);
			}
		}


		/// <summary>
		/// Shrinks the card until its height fits in 80% of the screen height. The result is built
		/// with the width as the first argument, so Width carries the card width and Height
		/// carries the card height.
		/// </summary>
		public static System.Drawing.Size GetOpenCardSize()
		{
			int screenH = AlreTor.BLL.CurrentPlatform.Screen.Height.Percent(80);
			int cardWidth = AlreTor.BLL.CurrentPlatform.Screen.Width;
			var cardHeight = cardWidth * SizeFormat.CreditCard.AspectRatio();
			// Each pass cuts the width to 98% and recomputes the height from the same ratio, so
			// the height drops by about 2% per pass. A card 10% too tall needs five passes, since
			// 0.98^5 ≈ 0.904.
			while (cardHeight > screenH)
			{
				cardWidth = cardWidth.Percent(98);
				cardHeight = cardWidth * SizeFormat.CreditCard.AspectRatio();
			}
			// Only the height is fractional here; the width has stayed an int through every pass.
			return new System.Drawing.Size(cardWidth, cardHeight.RoundedInt());
		}
		#endregion
	}
}
