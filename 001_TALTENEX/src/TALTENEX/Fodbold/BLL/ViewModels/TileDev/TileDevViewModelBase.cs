/*
 * Gives tile test pages shared behaviour: a slim header with the view title, a one-item context
 * menu that logs in or out, and PublishTiles. PublishTiles prepares sectioned tile lists for
 * display. On first resume the headers are set up and then the tiles, unless the app runs on
 * Android in FlexibleController page mode. Subclasses supply content by overriding InitTiles.
 */
using System.Collections.Generic;
using System.Linq;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Auth;

namespace TALTENEX.Fodbold.BLL.ViewModels.TileDev
{
    public class TileDevViewModelBase: ViewModelBase
    {
		public TileDevViewModelBase()
		{
			ViewTitle = "Tiledev";
		}

		public override void OnAssociatedViewResume(bool firstResume)
		{
            if (firstResume)
            {
                InitPageHeadersIfNeeded();

				// On Android with PageMode.FlexibleController, tiles are not built here on first
				// resume.
				if (!(Global.AppPlatform == Platform.Android && PageMode == PageMode.FlexibleController))
				{
					InitTiles();
				}
			}
			base.OnAssociatedViewResume(firstResume);
		}

		protected override void InitPageHeaderItems()
		{
			PageHeaderItems = new List<TileModel>
			{
				new TileModel
				{
					CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
					Extras = new SlimPageHeaderConfiguration
					{
						Title = ViewTitle,
						SpaceBelow = 0,
					}
				}
			};
		}

        /// <summary>
        /// The menu holds exactly one item: "Log ud" when a user is logged in, otherwise "Log ind".
        /// </summary>
        public override void InitContextMenu()
		{
			var savedContextMenuItems = new List<ContextMenuViewModel.ItemViewModel>();
			if (AuthorizationUtils.IsUserLoggedIn())
			{
				savedContextMenuItems.Add(new ContextMenuViewModel.ItemViewModel
				{
					Title = "Log ud",
					SelectAction = () =>
					{
                        RequestLogOut();
					}
				});
			}
			else
			{
				savedContextMenuItems.Add(new ContextMenuViewModel.ItemViewModel
				{
					Title = "Log ind",
					SelectAction = () =>
					{
						RequestLoginPage();
					}
				});
			}
			ContextMenuItems = savedContextMenuItems;
		}

		/// <summary>
		/// Empty default, so a page that does not override it publishes no tiles.
		/// </summary>
		public virtual void InitTiles() { }

		/// <summary>
		/// For each non-empty section, the first item's Section gets IsFirstItem and the last
		/// item's gets IsLastItem. A one-item section gets both on the same item. Then every item
		/// gets a running Index across all sections. Example: sections of 2 and 1 items get indices
		/// 0, 1, 2, and the lone item is both first and last. Empty sections are skipped for flags
		/// but still assigned.
		/// </summary>
		protected void PublishTiles(List<List<ListItemModel>> listItems)
		{
			listItems.Where(x => x.Any()).ForEach(x =>
			{
				var firstItem = x[0];
				if (firstItem.Section != null)
				{
					firstItem.Section.IsFirstItem = true;
					firstItem.Section.IsLastItem = x.Count == 1;
				}

				var lastItem = x[x.Count - 1];
				if (lastItem.Section != null)
				{
					lastItem.Section.IsFirstItem = x.Count == 1;
					lastItem.Section.IsLastItem = true;
				}
			});

			var i = 0;
			listItems.Flatten().ForEach(x => x.Index = i++);
			SectionedListItems = listItems;
		}
    }
}
