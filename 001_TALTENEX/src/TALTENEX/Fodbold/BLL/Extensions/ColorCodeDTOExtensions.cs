/*
 * Treats a colour code as usable only when it is non-null, has a positive Id and has a hex value
 * with visible characters.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class ColorCodeDTOExtensions
    {
        public static bool HasValue(this ColorCodeDTO x)
        {
            return x != null && x.Id > 0 && x.HexValue.HasVisibleCharacters();
        }
    }
}
