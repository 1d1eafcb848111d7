/*
 * A player profile: boot brand, position, foot, height, weight and start year; the ints read 0
 * when unset.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class Profile
	{
		public BootBrand BootBrand { get; set; }
		public Position Position { get; set; }
		public int Height { get; set; }
		public int Weight { get; set; }
		public Foot Foot { get; set; }
		public int StartYear { get; set; }
	}
}
