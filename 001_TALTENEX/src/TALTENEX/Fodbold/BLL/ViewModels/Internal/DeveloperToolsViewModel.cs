/*
 * Drives an internal tools page. On first resume it builds a red-styled page header and a
 * one-entry menu. When an entry is picked, its stored navigation name is mapped back to an enum to
 * decide what to open.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.Net;

namespace TALTENEX.Fodbold.BLL.ViewModels.Internal
{
	public class DeveloperToolsViewModel: ViewModelBase
	{
		public static bool HasAccess = false;

		public override void OnAssociatedViewResume(bool firstResume)
		{
			base.OnAssociatedViewResume(firstResume);

			// Header and menu are built once; later resumes keep the existing lists.
			if (firstResume)
			{
				this.InitPageHeaderItems();
			}
		}

		protected override void InitPageHeaderItems()
		{
			var r = new List<TileModel>();

			var headerConfig = new SlimPageHeaderConfiguration
			{
				Title = "Internt",
				TitleTextColor = StyleManager.AppColor.White.ColorInfo,
				SpaceBelow = 0
			}; 

			// The header is a slim title bar tile followed by a content header tile on the red
			// background.
			r.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
				Extras = headerConfig
			});
			
			r.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo
			});
			
			this.PageHeaderItems = r;
			
			this.BuildMenu();
		}

		void BuildMenu()
		{
			// Local factory that gives every menu entry the same red tile, white title, chevron
			// and embedded icon. The navigation enum is stored as its name, so
			// OnAssociatedListItemSelected can parse it back.
			ListItemModel NewItem(string title, NavigationIdentifier navigation, string icon)
			{
				return new ListItemModel
				{
					Title = title,
					NavigationIdentifier = navigation.ToString(),
					CellIdentifier = TileIdentifier.ListItem.ToString(),
					ShowChevron = true,
						
					TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
					{
						CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
						TileBackgroundColor = StyleManager.AppColor.TaltenexRed.ColorInfo,
						TitleTextColor = StyleManager.AppColor.White.ColorInfo,
						TitleFontSize = StyleManager.AppFont.H5.Size,
							
						LeftSideImage = new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.White.ColorInfo),
						LeftSideImageSize = StyleManager.Dimension.Images.MenuIcon,
						LeftSideImageLeftMargin = 20
					}
				};
			}
			
			var menu = new List<ListItemModel>
			{
				NewItem("ServiceLog", NavigationIdentifier.ServiceLog, "MO_DummyIcon_80"),
			};

			this.FlatListItems = menu;
		}

		public override void OnAssociatedListItemSelected(ListItemModel listItem)
		{
			// Parses the name stored by BuildMenu back into the enum. ServiceLog requests the
			// runtime log page, the bandwidth identifier shows the bandwidth alert, and any other
			// value is ignored.
			var navigation = listItem.NavigationIdentifier.ToEnum<NavigationIdentifier>(true);
			switch (navigation)
			{
				case NavigationIdentifier.BandwidthUsage_AlertDialog:
					BandwidthUsage.SharedInstance.ShowAlert(true);
					break;
				case NavigationIdentifier.ServiceLog:
					this.RequestPage("RuntimeLogPage");
					break;

				default:
					break;
			}
		}
	}
}
