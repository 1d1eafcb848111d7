/*
 * Formats club details for display: kit colour names joined as "shirt - shorts - socks", and the
 * contact or shipping details as an array of text rows. Each Has…KitColorNames check needs all
 * three names of that kit to have visible characters. The matching string method formats whatever
 * is present, so a blank field leaves an empty slot between the dashes.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class ClubInfoDTOExtensions
    {
        //--------------------------------------         
        //COLORS   
        //--------------------------------------         
        public static bool HasHomeKitColorNames(this ClubInfoDTO dto)
        {
            return dto.Shirt1.HasVisibleCharacters() && dto.Shorts1.HasVisibleCharacters() && dto.Socks1.HasVisibleCharacters();
        }

        public static string HomeKitColorNameString(this ClubInfoDTO dto)
        {
            // Example: Shirt1 "Rød", Shorts1 "Hvid" and Socks1 "Rød" give "Rød - Hvid - Rød".
            return string.Format("{0} - {1} - {2}", dto.Shirt1, dto.Shorts1, dto.Socks1);
        }

        public static bool HasAwayKitColorNames(this ClubInfoDTO dto)
        {
            return dto.Shirt2.HasVisibleCharacters() && dto.Shorts2.HasVisibleCharacters() && dto.Socks2.HasVisibleCharacters();
        }

        public static string AwayKitColorNameString(this ClubInfoDTO dto)
        {
            return string.Format("{0} - {1} - {2}", dto.Shirt2, dto.Shorts2, dto.Socks2);
        }

        //--------------------------------------         
        //CONTACT/SHIPPING ADDRESS  
        //--------------------------------------         
        public static TextRow[] AddressTextRows(this ClubInfoDTO clubInfo)
        {
            // Rows are added in a fixed order and each blank field is skipped, so the array is
            // empty when every field is blank.
            var result = new System.Collections.Generic.List<TextRow>();
            if (!clubInfo.MailAdress1.IsNullEmptyOrWhiteSpace())
            {
                result.Add(new TextRow(clubInfo.MailAdress1));
            }

            // Zip and city share one row, for example "5000 Odense", and that row is added only
            // when both are non-blank.
            if (!clubInfo.MailZip.IsNullEmptyOrWhiteSpace() && !clubInfo.MailCity.IsNullEmptyOrWhiteSpace())
            {
                result.Add(new TextRow(String.Format("{0} {1}", clubInfo.MailZip, clubInfo.MailCity)));
            }

            if (!clubInfo.Telephone1.IsNullEmptyOrWhiteSpace())
            {
                // Both telephone numbers get the same "Tlf.:" label, so two phone rows look alike
                // apart from the number.
                result.Add(new TextRow(String.Format("{0} {1}", "Tlf.:", clubInfo.Telephone1)));
            }

            if (!clubInfo.Telephone2.IsNullEmptyOrWhiteSpace())
            {
                result.Add(new TextRow(String.Format("{0} {1}", "Tlf.:", clubInfo.Telephone2)));
            }

            if (!clubInfo.Fax.IsNullEmptyOrWhiteSpace())
            {
                result.Add(new TextRow(String.Format("{0} {1}", "Fax:", clubInfo.Fax)));
            }

            if (!clubInfo.MailEmail.IsNullEmptyOrWhiteSpace())
            {
                result.Add(new TextRow(String.Format("{0} {1}", "Email:", clubInfo.MailEmail)));
            }

            return result.ToArray();
        }
    }
}
