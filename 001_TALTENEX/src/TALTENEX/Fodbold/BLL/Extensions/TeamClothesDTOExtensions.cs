/*
 * Checks whether a team's clothes record has any home or away item set.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.Extensions
{
	public static class TeamClothesDTOExtensions
	{
		/// <summary>
		/// True if any of the six home or away fields HasValue. All six are checked even after a
		/// match, and a null teamClothes throws.
		/// </summary>
		public static bool AnyClothes(this TeamClothesDTO teamClothes)
		{
			var result = false;

			if (teamClothes.HomeShirt.HasValue())
				result = true;

			if (teamClothes.HomeTrousers.HasValue())
				result = true;

			if (teamClothes.HomeSocks.HasValue())
				result = true;

			if (teamClothes.AwayShirt.HasValue())
				result = true;

			if (teamClothes.AwayTrousers.HasValue())
				result = true;

			if (teamClothes.AwaySocks.HasValue())
				result = true;

			return result;
		}
	}
}
