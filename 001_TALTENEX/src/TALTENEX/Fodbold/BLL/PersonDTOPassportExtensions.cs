/*
 * Joins the first and last names with a space and trims the result, so a missing part leaves no
 * stray space.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL
{
    public static class PersonDTOPassportExtensions
    {
        public static string FullName(this PersonDTOPassport p)
        {
            return (p.FirstName + " " + p.LastName).Trim();
        }
    }
}
