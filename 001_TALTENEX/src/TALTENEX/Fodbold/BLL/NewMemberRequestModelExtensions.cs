/*
 * Builds a new member's display name from the first and last names, skipping any part that has no
 * visible characters.
 */
using System.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class NewMemberRequestModelExtensions
    {
        public static string FullName(this NewMemberRequestModel x)
        {
            try
            {
                var sb = new StringBuilder();
                if (x.FirstName.HasVisibleCharacters())
                {
                    sb.Append(x.FirstName);
                }

                if (x.LastName.HasVisibleCharacters())
                {
                    // The space is added only when both parts are present, so a first name "A"
                    // with a blank last name gives "A" with no trailing space.
                    if(sb.Length == 0)
                        sb.Append(x.LastName);
                    else
                        sb.AppendFormat(" {0}", x.LastName);
                }

                return sb.ToString();
            }
            catch
            {
                // Any exception, such as one from a null request, returns null instead of a name.
                return null;
            }

        }
    }
}
