/*
 * Gives the same phone and email helpers for a match contact, but reads them from its nested
 * Person, which has only a mobile and a phone field. SMS also needs the person's
 * RecieveEmailAndSMS flag. Every method reads contact.Person without a null check.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class MatchContactDTOExtensions
    {
        public static bool HasPhoneNumber(this MatchContactDTO contact)
        {
            return (contact.Person.Mobile.HasVisibleCharacters() || contact.Person.Phone.HasVisibleCharacters());
        }

        public static string PreferredPhoneNumber(this MatchContactDTO contact)
        {
            // The mobile number wins over the phone number. When neither has visible characters,
            // the result is string.Empty.
            if (contact.Person.Mobile.HasVisibleCharacters())
            {
                return contact.Person.Mobile;
            }
            else if (contact.Person.Phone.HasVisibleCharacters())
            {
                return contact.Person.Phone;
            }
            return string.Empty;
        }

        public static string[] PhoneNumbers(this MatchContactDTO contact)
        {
            // Numbers are returned as mobile first, then phone, matching the priority of
            // PreferredPhoneNumber.
            var res = new List<string>();
            if (contact.Person.Mobile.HasVisibleCharacters())
            {
                res.Add(contact.Person.Mobile);
            }

            if (contact.Person.Phone.HasVisibleCharacters())
            {
                res.Add(contact.Person.Phone);
            }
            return res.ToArray();
        }

        /// <summary>
        /// A match contact gets SMS only with a phone number and consent to email and SMS.
        /// </summary>
        public static bool HasSMS(this MatchContactDTO contact)
        {
            return contact.HasPhoneNumber() && contact.Person.RecieveEmailAndSMS;
        }

        public static bool HasEmail(this MatchContactDTO contact)
        {
            // Unlike HasSMS, this does not check the RecieveEmailAndSMS flag.
            return contact.Person.Email.HasVisibleCharacters();
        }
    }
}
