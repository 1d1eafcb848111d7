/*
 * Builds the content for the about-version page: a header with a floating title followed by a gray
 * content header, a list holding a single version item, and a context menu that appears only in
 * debug mode.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;
using static TALTENEX.Fodbold.BLL.ViewModels.ContextMenuViewModel;

namespace ValvaVex.ViewModel.About
{
	/// <summary>
	/// View model for the about version page
	/// </summary>
	public class VersionViewModel : ViewModelBase
	{
		public const string AppVersionDescriptionLinkButtonText = "Se indholdet af versionen her";
		public const string AppVersionDescriptionLinkUrl = "https://app-updates.example/opdateringer/";

		/// <summary>
		/// Initializes a new instance of the <see cref="VersionViewModel"/> class.
		/// </summary>
		public VersionViewModel()
		{
			this.AnalyticsTrackingSegment = TrackingAppSegment.DI;
		}

		/// <summary>
		/// Initializes the page header items.
		/// </summary>
		protected override void InitPageHeaderItems()
		{
			// Header items are built only once, so a later call keeps the existing list instead of
			// rebuilding it.
			if (PageHeaderItems != null)
			{
				return;
			}

			List<TileModel> items = new List<TileModel>();

			PageHeaderConfiguration floatConfig = new PageHeaderConfiguration
			{
				Title = "Om fodbold".ToUpper()
			};
			items.Add
			(
				new TileModel
				{
					CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
					Extras = floatConfig
				}
			);

			// This tile is added second, so it follows the floating header in PageHeaderItems
			// order.
			items.Add
			(
				new TileModel
				{
					CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
					CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
				}
			);

			this.PageHeaderItems = items;
		}

		/// <summary>
		/// Initializes the form items.
		/// </summary>
		public void InitForm()
		{
			ListItemModel appVersionItemModel = new ListItemModel
			{
				CellIdentifier = TileIdentifier.VersionListItem.ToString(),
				TileConfiguration = new ListItemTileConfiguration(TileIdentifier.VersionListItem)
			};

			// Each call replaces FlatListItems with a new one-item list, so repeated calls do not
			// add duplicate items.
			this.FlatListItems = new List<ListItemModel>
			{
				appVersionItemModel
			};
		}

		///<inheritdoc/>
		public override void InitContextMenu()
		{
			// When Global.IsDevDebug is false, ContextMenuItems is left unchanged and no menu item
			// is added.
			if (Global.IsDevDebug)
			{
				List<ItemViewModel> contextMenuItems = new List<ItemViewModel>
				{
					new ItemViewModel
						{
							// Selecting this item runs RequestDumpViewStack.
							Title = $"Dump view stack til console output",
							Subtitle = "Vises kun i debug tilstand",
							Icon = IconType.Settings,
							SelectAction = () => RequestDumpViewStack()
						},
				};

				this.ContextMenuItems = contextMenuItems;
			}
		}
	}
}
