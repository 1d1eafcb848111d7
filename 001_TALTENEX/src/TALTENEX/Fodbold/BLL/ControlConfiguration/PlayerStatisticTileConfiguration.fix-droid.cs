namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public partial class PlayerStatisticTileConfiguration
	{
		/// <summary>The title of the search filter chosen before the tile shows.</summary>
		public string preSelectedSearchFilterTitled { get; set; }
	}
}
