/*
 * Gives phone, email and name helpers for a contact that has three phone fields, which are always
 * checked in the order mobile, telephone 1, telephone 2. HasSMS only delegates to HasPhoneNumber,
 * so any contact with a phone number counts as reachable by SMS.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using System.Linq;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class ContactDTOExtensions
    {
        public static bool HasPhoneNumber(this ContactDTO contact)
        {
            return (contact.PersonMobile.HasVisibleCharacters() || contact.PersonTelephone1.HasVisibleCharacters() || contact.PersonTelephone2.HasVisibleCharacters());
        }

        public static string PreferredPhoneNumber(this ContactDTO contact)
        {
            // Returns the first non-blank number in priority order. When HasPhoneNumber is true
            // the result is never empty, and when it is false the result is string.Empty.
            if (contact.PersonMobile.HasVisibleCharacters())
            {
                return contact.PersonMobile;
            }
            else if (contact.PersonTelephone1.HasVisibleCharacters())
            {
                return contact.PersonTelephone1;
            }
            else if (contact.PersonTelephone2.HasVisibleCharacters())
            {
                return contact.PersonTelephone2;
            }
            return string.Empty;
        }

        public static string[] PhoneNumbers(this ContactDTO contact)
        {
            // Collects every non-blank number in the same priority order as PreferredPhoneNumber.
            // Duplicates are kept, so the same number in two fields appears twice.
            var res = new List<string>();
            if (contact.PersonMobile.HasVisibleCharacters())
            {
                res.Add(contact.PersonMobile);
            }
            
            if (contact.PersonTelephone1.HasVisibleCharacters())
            {
                res.Add(contact.PersonTelephone1);
            }

            if (contact.PersonTelephone2.HasVisibleCharacters())
            {
                res.Add(contact.PersonTelephone2);
            }
            return res.ToArray();
        }

        /// <summary>
        /// A contact can get an SMS when it has a phone number.
        /// </summary>
        public static bool HasSMS(this ContactDTO contact)
        {
            return contact.HasPhoneNumber();
        }

        public static bool HasEmail(this ContactDTO contact)
        {
            return contact.PersonEmail.HasVisibleCharacters();
        }

        public static string FullName(this ContactDTO contact)
        {
            // Joins the parts with one space without checking for blanks, so a missing last name
            // leaves a trailing space.
            return contact.PersonName + " " + contact.PersonLastname;
        }
    }
}
