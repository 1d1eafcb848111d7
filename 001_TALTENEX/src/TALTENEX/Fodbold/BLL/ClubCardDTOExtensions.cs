using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class ClubCardDTOExtensions
    {
        /// <summary>
        /// Returns TRUE if all conditions are met (there are enabled sponsors in the list), otherwise false
        /// </summary>
        /// <param name="clubCard"></param>
        /// <returns></returns>
        public static bool HasEnabledSponsors(this ClubCardDTO clubCard)
        {
            // Both conditions are needed: sponsors present in the list count only when NoSponsors
            // is false.
            return clubCard.NoSponsors == false && clubCard.Sponsors.NotNullAndAny();
        }

        /// <summary>
        /// Returns TRUE if the club card has a BackpageTitle, BackpageText and/or has EnabledSponsors
        /// </summary>
        /// <param name="clubCard"></param>
        /// <returns></returns>
        public static bool HasBacksideContent(this ClubCardDTO clubCard)
        {
            // Title and text count only when they contain visible characters; whitespace alone
            // does not.
            if (clubCard.BackpageTitle.HasVisibleCharacters() || clubCard.BackpageText.HasVisibleCharacters()) return true;
            // The same check as HasEnabledSponsors.
            if (clubCard.NoSponsors == false && clubCard.Sponsors.NotNullAndAny()) return true;
            return false;
        }
    }
}
