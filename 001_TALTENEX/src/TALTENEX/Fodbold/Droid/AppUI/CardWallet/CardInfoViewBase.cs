/*
 * Adds only a Build override to the card view base. It reads the dev-debug flag, does nothing with
 * it and never calls the base Build.
 */
using Android.Content;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
	public class CardInfoViewBase : CardViewBase
	{
		public CardInfoViewBase(Context context)
			: base(context)
		{
		}

		public CardInfoViewBase(Context context, int cardWidth)
			: base(context, cardWidth)
		{
		}

		public override void Build()
		{
			bool isDevDebug = Global.IsDevDebug;
		}
	}
}
