/*
 * Builds a profile image URL from its stored parts.
 */
using System.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL;

public static class UserProfileImageDTOExtensions
{
    /// <summary>
    /// The parts are joined with no separators added, so "users/", "a/", FileName "p1" and Type
    /// "jpg" give "users/a/p1.jpg". Separators must already be part of the stored parts.
    /// </summary>
    public static string Url(this UserProfileImageDTO dto)
    {
        try
        {
            var s = new StringBuilder();
            if (string.IsNullOrWhiteSpace(dto.CategoryPath) == false)
            {
                s.Append(dto.CategoryPath);
            }
            if (string.IsNullOrWhiteSpace(dto.Path) == false)
            {
                s.Append(dto.Path);
            }
            s.Append($"{dto.FileName}.{dto.Type}");
            return s.ToString();
        }
        catch
        {
        }
        return null;
    }

}
