/*
 * Filter choices for a player's match search: a list of seasons and a list of rows, where each row
 * carries its own Season value.
 */
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player
{
	public class PlayerMatchSearchFilterModel
	{
		public List<int> SeasonList { get; set; }
		public List<PlayerMatchSearchRowModel> RowList { get; set; }
	}

	public class PlayerMatchSearchRowModel
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int Season { get; set; }
	}
}
