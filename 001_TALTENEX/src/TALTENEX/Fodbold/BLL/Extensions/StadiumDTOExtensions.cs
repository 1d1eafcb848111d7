/*
 * Phone-number helpers for Stadium. A number counts only when HasVisibleCharacters holds for it,
 * and Phone1 always comes before Phone2.
 */
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class StadiumDTOExtensions
    {
        public static bool HasPhoneNumber(this Stadium x)
        {
            return x.Phone1.HasVisibleCharacters() || x.Phone2.HasVisibleCharacters();
        }
        
        /// <summary>
        /// Phone1 wins when both numbers are set. Returns an empty string, never null, when neither
        /// qualifies.
        /// </summary>
        public static string PreferredPhoneNumber(this Stadium x)
        {
            if(x.Phone1.HasVisibleCharacters())
                return x.Phone1;
            else if(x.Phone2.HasVisibleCharacters())
                return x.Phone2;
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns an array of zero, one or two numbers, in Phone1 then Phone2 order.
        /// </summary>
        public static string[] PhoneNumbers(this Stadium x)
        {
            var result = new List<string>();  
            
            if(x.Phone1.HasVisibleCharacters())
                result.Add(x.Phone1);

            if (x.Phone2.HasVisibleCharacters())
                result.Add(x.Phone2);

            return result.ToArray();
        }

    }
}
