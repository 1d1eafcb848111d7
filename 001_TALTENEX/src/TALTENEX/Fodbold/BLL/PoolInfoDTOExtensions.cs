/*
 * Supplies page header text for a pool: the row name as the title and the pool name as the
 * subtitle. The name "SL" gives an empty subtitle instead.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL
{
	public static class PoolInfoDTOExtensions
    {
	    public static string PageHeaderTitle(this PoolInfoDTO poolInfo)
	    {
		    return poolInfo.RowName;
	    }

	    public static string PageHeaderSubtitle(this PoolInfoDTO poolInfo)
	    {
		    if (poolInfo.Name == "SL")
			    return "";

			return poolInfo.Name;
	    }
    }
}
