/*
 * Pool page header adding a PoolInfoDTO, null until assigned.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class PoolPageHeaderConfiguration : PageHeaderConfiguration
	{
		public PoolPageHeaderConfiguration ()
		{
		}

		public PoolInfoDTO Pool { get; set; }
	}
}
