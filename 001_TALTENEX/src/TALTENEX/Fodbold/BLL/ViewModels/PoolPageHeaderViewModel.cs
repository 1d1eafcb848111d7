/*
 * Holds one pool info record for a pool page header and raises a ReactiveUI change notification
 * whenever a different record is assigned, so bound views can refresh.
 */
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.UI;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class PoolPageHeaderViewModel : ViewModelBase
	{
		private PoolInfoDTO _pool;
		public PoolInfoDTO Pool
		{
			get { return _pool; }
			set { this.RaiseAndSetIfChanged(ref _pool, value); }
		}

		#region Constructors

		public PoolPageHeaderViewModel(PoolInfoDTO pool)
		{
			Pool = pool;
		}

		#endregion
	}
}
