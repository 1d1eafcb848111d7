/*
 * Decides whether a team board message offers SMS or phone buttons, based on the contact details
 * of the person who created it.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Extensions

{
    public static class TeamBoardMessageDTOExtensions
    {
        /// <summary>
        /// Needs a visible mobile number and RecieveEmailAndSMS set. Any null along
        /// CreatedBy.Person throws inside the try and yields false.
        /// </summary>
        public static bool ShouldShowSmsButton(this TeamBoardMessageDTO x)
        {
            try
            {
                return x.CreatedBy.Person.Mobile.HasVisibleCharacters() && x.CreatedBy.Person.RecieveEmailAndSMS;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Either the mobile or the phone number is enough. A null in the CreatedBy.Person chain
        /// gives false.
        /// </summary>
        public static bool ShouldShowPhoneButton(this TeamBoardMessageDTO x)
        {
            try
            {
                return x.CreatedBy.Person.Mobile.HasVisibleCharacters() || x.CreatedBy.Person.Phone.HasVisibleCharacters();
            }
            catch
            {
                return false;
            }
        }
        
    }
}
