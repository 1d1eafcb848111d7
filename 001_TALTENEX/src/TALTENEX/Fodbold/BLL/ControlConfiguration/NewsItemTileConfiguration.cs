/*
 * Settings for a news tile carrying a NewsItem, a News object and a list of NewsUnionDTO entries.
 * All three are null until assigned, the list included.
 */
using System.Collections.Generic;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class NewsItemTileConfiguration : ListItemTileConfiguration
	{
		public NewsItemTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public NewsItemTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor) : base (identifier, cellBackgroundColor)
		{
		}

		public NewsItem NewsItem { get; set; }

		public News News { get; set; }

		public List<NewsUnionDTO> Unions { get; set;  }
	}
}
