/*
 * Answers whether a contact can be reached by SMS, phone or email for three contact DTO types
 * passed as object. Pattern matching selects the type, and any other type, or null, yields false.
 */
using TALTENEX.Fodbold.BLL.Extensions;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.Utils;

public static class ContactUtils
{
    public static bool HasSMS(object dto)
    {
        if (dto is ContactDTO contactDTO)
            return contactDTO.HasPhoneNumber();

        // For match contacts, SMS and email also require the person's RecieveEmailAndSMS flag,
        // while plain phone availability does not.
        if (dto is MatchContactDTO matchContactDTO)
            return matchContactDTO.HasPhoneNumber() && matchContactDTO.Person.RecieveEmailAndSMS;

        if (dto is TeamContactDTO teamContactDTO)
            return teamContactDTO.HasPhoneNumber;

        return false;
    }

    public static bool HasPhoneNumber(object dto)
    {
        if (dto is ContactDTO contactDTO)
            return contactDTO.HasPhoneNumber();

        if (dto is MatchContactDTO matchContactDTO)
            return matchContactDTO.HasPhoneNumber();

        if (dto is TeamContactDTO teamContactDTO)
            return teamContactDTO.HasPhoneNumber;

        return false;
    }

    public static bool HasEmail(object dto)
    {
        if (dto is ContactDTO contactDTO)
            return contactDTO.HasEmail();

        if (dto is MatchContactDTO matchContactDTO)
            return matchContactDTO.HasEmail() && matchContactDTO.Person.RecieveEmailAndSMS;

        if (dto is TeamContactDTO teamContactDTO)
            return teamContactDTO.PersonEmail.HasVisibleCharacters();

        return false;
    }

    public static bool IsReachable(object contactDTO)
    {
        // HasSMS is true only where HasPhoneNumber is also true for all three types, so the result
        // equals "has a phone number or usable email".
        if (HasSMS(contactDTO))
            return true;
        if (HasPhoneNumber(contactDTO))
            return true;
        if (HasEmail(contactDTO))
            return true;

        return false;
    }
}
