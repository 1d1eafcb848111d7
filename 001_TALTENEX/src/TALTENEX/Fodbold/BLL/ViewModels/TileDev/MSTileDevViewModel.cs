/*
 * Publishes a development tile list of one section holding a single version row, after awaiting
 * the manager course list request for the current person. Selecting a row only logs the event.
 */
namespace TALTENEX.Fodbold.BLL.ViewModels.TileDev;

using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Text;
using ReactiveUI;
using static TALTENEX.Fodbold.BLL.Lib;

public class MSTileDevViewModel : TileDevViewModelBase
{
	public MSTileDevViewModel()
	{
	}

	/// <summary>
	/// PublishTiles runs only after the course list request completes, so the tiles appear after
	/// that round trip.
	/// </summary>
	public override async void InitTiles()
	{
		var cvm = new CourseListViewModel();
		await ServiceAPI.QRCourse.GetManagerCourseList(AppResources.GetCurrentPersonID());

		var sourceList1 = new System.Collections.Generic.List<System.Collections.Generic.List<ListItemModel>>()
		{
			new System.Collections.Generic.List<ListItemModel>
			{
				new ListItemModel
				{
					Title = "Tile 2",
					CellIdentifier = TileIdentifier.VersionListItem.ToString(),
					ShowChevron = true,
					TileConfiguration = new ListItemTileConfiguration(TileIdentifier.VersionListItem),
				}
			}
		};

		PublishTiles(sourceList1);
	}

	public override void OnAssociatedListItemSelected(ListItemModel listItem)
	{
		SSLogger.Log("OnAssociatedListItemSelected");
	}
}
