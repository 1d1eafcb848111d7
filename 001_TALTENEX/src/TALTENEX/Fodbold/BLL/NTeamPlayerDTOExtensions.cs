/*
 * Joins a player's trimmed first and last names with one space; a null name throws.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL
{
    public static class NTeamPlayerDTOExtensions
    {
        public static string FullName(this NTeamPlayerDTO dto)
        {
            return $"{dto.FirstName.Trim()} {dto.LastName.Trim()}";
        }
    }
}
