/*
 * Builds a comma-separated label from a match's row and pool names, leaving out either name when
 * it has no visible characters.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
	public static class MatchExtendedExtensions
    {
	    public static string RowPool(this MatchExtended match)
	    {
		    var text = "";
		    if (match.RowName.HasVisibleCharacters()) text += match.RowName + ", ";
		    if (match.PoolName.HasVisibleCharacters()) text += match.PoolName + ", ";
		    // Each present part adds ", " after it. For example, "Row A, Pool 1, " trims to "Row
		    // A, Pool 1," and then loses the final comma.
		    return text.Trim().TrimEnd(',');
		}
	}
}
