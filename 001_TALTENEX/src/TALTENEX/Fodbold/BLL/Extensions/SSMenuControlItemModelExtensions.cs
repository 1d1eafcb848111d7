/*
 * Fluent helpers for SSMenuControlItemModel objects. ConfigureTabBarItem gives an item its icon,
 * title, tab-bar font, spacing and click handler, and returns the same item for chaining. The
 * SetIndexes overloads number a list or an array of items by position.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.Extensions
{
	public static class SSMenuControlItemModelExtensions
	{
		/// <summary>
		/// Passes index 0, so items configured through this overload all share index path 0 until
		/// SetIndexes renumbers them.
		/// </summary>
		public static SSMenuControlItemModel ConfigureTabBarItem(this SSMenuControlItemModel itemModel, string icon, string title, Action<SSMenuControlItemModel> clickAction)
		{
			ConfigureTabBarItem(itemModel, icon, title, 0, clickAction);

			return itemModel;
		}

		public static SSMenuControlItemModel ConfigureTabBarItem(this SSMenuControlItemModel itemModel, string icon, string title, int index, Action<SSMenuControlItemModel> clickAction)
		{
			// An icon text starting with "http" (ordinal, case-sensitive) becomes a remote URL
			// reference. Anything else, such as a resource name, becomes an embedded resource.
			ImageReference iconRef = icon.StartsWith("http", StringComparison.Ordinal) ? new ImageReference(icon, ImageReference.ReferenceType.RemoteUrl) : new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource);

			itemModel
			            .SetIndexPath(index)
			            .SetIcon(iconRef)
			            .SetTitle(title)
			            .SetTitleFont(Lib.AppResources.GetTabBarFont())
			            .SetTitleFontSize(9)
			            .SetVerticalSpacing(5.Px())
			            .SetItemClicked(item =>
			            {
				            // The click action is called only when the item is clicked, so a null
				            // action fails then and not at configuration time.
				            clickAction(item);
			            });

			return itemModel;
		}

		/// <summary>
		/// Assigns index paths in enumeration order: three items get 0, 1 and 2. It returns the
		/// same list.
		/// </summary>
		public static List<SSMenuControlItemModel> SetIndexes(this List<SSMenuControlItemModel> itemModels)
		{
			var i =0;
			foreach (SSMenuControlItemModel item in itemModels)
			{
				item.SetIndexPath(i);
				i++;
			}
			return itemModels;
		}
		
		/// <summary>
		/// Array version of the list overload, with the same 0-based numbering in array order.
		/// </summary>
		public static SSMenuControlItemModel[] SetIndexes(this SSMenuControlItemModel[] itemModels)
		{
			var i = 0;
			foreach (SSMenuControlItemModel item in itemModels)
			{
				item.SetIndexPath(i);
				i++;
			}
			return itemModels;
		}

		
	}
}
