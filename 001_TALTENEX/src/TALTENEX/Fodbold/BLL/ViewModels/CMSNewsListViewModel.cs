/*
 * Lists the club's news drafts, which are kept as JSON text files in the user's documents folder,
 * and creates and deletes them. GetNewsList reads every matching file and keeps only drafts for
 * the current Club's id and CMS URL. It stores them newest first in NewsList and turns them into
 * tiles through InitTiles and ShowTiles, which fill SectionedListItems. CreateItem writes a new
 * draft file, and DeleteItem asks for confirmation before it removes a draft through AppFileAPI.
 * The header button and the empty-list button both go through StartCreatingPost, which runs
 * CreateItem. Club is dereferenced by the constructor that sets it and by the list and create
 * methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using Orientation = AlreTor.BLL.Orientation;
using TALTENEX.Fodbold.BLL.DAL.FileIO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CMSNewsListViewModel : ViewModelBase
	{
        private ClubCMSNewsModel _clubCMSNewsModel;
        private List<ClubCMSNewsModel> _newsList;
        private DBReturnDTO<ClubCMSNewsModel> _createItemResult;

        /// <summary>
        /// Drafts are read from and written to this folder.
        /// </summary>
        private readonly string _docsFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        public ClubCMSNewsModel ClubCMSNewsModel
        {
            get => _clubCMSNewsModel;
            set => this.RaiseAndSetIfChanged(ref _clubCMSNewsModel, value);
        }


        public List<ClubCMSNewsModel> NewsList
        {
            get => _newsList;
            set => this.RaiseAndSetIfChanged(ref _newsList, value);
        }

		public DBReturnDTO<ClubCMSNewsModel> CreateItemResult
		{
			get => _createItemResult;
			set => this.RaiseAndSetIfChanged(ref _createItemResult, value);
		}

		public PersonClubAssignmentDTO Club { get; set; }

        /// <summary>
        /// Danish prompt shown in the delete confirmation dialog.
        /// </summary>
        public string DeleteItemConfirmationText { get { return "Vil du slette dette udkast? Handlingen kan ikke fortrydes!"; } }


		/// <summary>
		/// Each read of this property builds a new command, so a caller must execute and observe
		/// the same instance it got.
		/// </summary>
		public ReactiveCommand<Unit, List<ClubCMSNewsModel>> GetNewsList
		{
			get
			{
				return ReactiveCommand.CreateFromTask(_ => GetNewsListImpl());
			}
		}

		public ReactiveCommand<Unit, DBReturnDTO<ClubCMSNewsModel>> CreateItem
		{
			get
			{
				return ReactiveCommand.CreateFromTask(_ => CreateItemImpl(), canExecute: null);
			}
		}

        public ReactiveCommand<int, DBReturnDTO> DeleteItem
        {
            get
            {
                return ReactiveCommand.CreateFromTask<int, DBReturnDTO>(DeleteItemImpl, null);
            }
        }



		/// <summary>
		/// ClubName is read here, so club must not be null. The parameterless constructor leaves
		/// Club null.
		/// </summary>
		public CMSNewsListViewModel(PersonClubAssignmentDTO club)
		{
			Club = club;
			ViewTitle = "Nyheder";
			ViewSummary = "Du ser nu nyheder for" + Environment.NewLine + Club.ClubName;
			AnalyticsTrackingSegment = TrackingAppSegment.CMS;
		}

        public CMSNewsListViewModel()
        {

        }

		private async Task<List<ClubCMSNewsModel>> GetNewsListImpl()
		{
			try
			{
                var items = new List<ClubCMSNewsModel>();
                await Task.Delay(1);

                // The pattern matches the "<guid>_kcms_news.txt" names written by CreateItemImpl.
                var files = Directory.GetFiles(_docsFolder, "*_kcms_news.txt");
                files.ForEach(x =>
                {
                    var js = File.ReadAllText(x);
                    if (js != null)
                    {
                        var mod = new ClubCMSNewsModel().FromJson(js);
                        // Both values must match, so a draft from the same club under another CMS
                        // URL is skipped.
                        if (mod.ClubId == Club.ClubId && mod.Url == Club.ClubCMSUrl)
                        {
                            items.Add(new ClubCMSNewsModel().FromJson(js));
                        }
                    }
                });

                if (items.Any())
                {
                    // Created holds DateTime ticks, so descending order puts the newest draft
                    // first.
                    NewsList = items.OrderByDescending(x => x.Created).ToList();
                }
                else NewsList = items;

				// Tiles are rebuilt on every fetch; an empty list makes ShowTiles show the no-data
				// section instead.
				InitTiles(NewsList);
				
				
				return NewsList;
			}
			catch
			{
				// A missing folder, unreadable JSON or a null Club ends here, and the caller gets
				// null instead of an exception.
				return null;
			}
		}

		private async Task<DBReturnDTO<ClubCMSNewsModel>> CreateItemImpl()
		{
			try
			{
				
				await Task.Delay(1);
				var author = UserAccount.GetFullName();
				// The Guid doubles as the file name, so each new draft gets its own file.
				var news = new ClubCMSNewsModel()
				{
					Guid = System.Guid.NewGuid().ToString(),
					Created = DateTime.Now.Ticks,
					ClubId = Club.ClubId,
					Url = Club.ClubCMSUrl,
					Author = author
				};
				var js = news.ToJson();
                File.WriteAllText(Path.Combine(_docsFolder, news.Guid + "_kcms_news.txt"), js);


				// NewsList is not changed here; the new draft shows up only after GetNewsList runs
				// again.
				CreateItemResult = new DBReturnDTO<ClubCMSNewsModel>() { IsSuccess = true, Data = news };
				return CreateItemResult;
			}
			catch
			{
				// On failure a DTO with no fields set is returned and CreateItemResult keeps its
				// old value.
				return new DBReturnDTO<ClubCMSNewsModel>();
			}
		}

        

		/// <summary>
		/// index points into NewsList. Value -1 means the user cancelled, and -3 means an
		/// exception, such as an index outside the list.
		/// </summary>
		private async Task<DBReturnDTO> DeleteItemImpl(int index)
        {
            var result = await RxInteraction.Command.AwaitConfirmationDialog(DeleteItemConfirmationText, TXT.Get("confirm"), RxInteraction.Command.ConfirmOption(TXT.Get("delete")), RxInteraction.Command.CancelOption());

            if (result.IsNegative())
                return new DBReturnDTO() { Value = -1 };

            try
            {
                var item = NewsList[index];

                var res = AppFileAPI.ClubCMS.DeleteNewsDraft(item);
                if (res.IsSuccess)
                {
                    // The list is changed in place, so no property change is raised and the tiles
                    // stay as they were until RefreshTiles runs.
                    NewsList.Remove(item);
                }

                return res;
            }
            catch
            {
                return new DBReturnDTO() { Value = -3, Message = "Der opstod desværre en fejl under sletningen." };
            }
        }

		

		/// <summary>
		/// The header is built once; later calls keep the existing PageHeaderItems.
		/// </summary>
		protected override void InitPageHeaderItems()
		{
			if (PageHeaderItems != null)
			{
				return;
			}

			var headerTiles = new List<TileModel>();

			var pageHeaderConfiguration = new PageHeaderConfiguration
			{
				Title = ViewTitle,
				Summary = ViewSummary,
                SummaryTextAlignment = TextAlignment.Center
			};

			headerTiles.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
				Extras = pageHeaderConfiguration
			});

			headerTiles.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
			});

			// A single horizontal icon button whose action starts a new draft.
			var buttonGroupConfiguration = new ButtonGroupConfiguration(
				ButtonGroupConfiguration.ButtonTypes.SSIconButton,
				Orientation.Horizontal,
				ButtonGroupConfiguration.Separator.All,
				new ButtonConfiguration().SetText(TXT.Get("create", "newsitem_viewcaption")).SetIconBundleResource("MO_Calendar_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(() => { StartCreatingPost(); })
			);

			pageHeaderConfiguration.ChildControlConfigurations.Add(buttonGroupConfiguration);

			PageHeaderItems = headerTiles;
		}

		private void InitTiles(List<ClubCMSNewsModel> items)
		{
       
			var listItems = items.Wrap<ClubCMSNewsModel>(TileIdentifier.CMSNewsListItem);

			listItems.ForEach(x =>
			{
				var item = (ClubCMSNewsModel)x.Payload;
				var configuration1 = new ListItemTileConfiguration(TileIdentifier.CMSNewsListItem)
				{
					
					DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
					TitleFontSize = StyleManager.AppFont.Body.Size,
					TitleFontWeight = MontserratFontWeight.Bold
				};
		
				x.TileConfiguration = configuration1;
				
			});

			ShowTiles(listItems);
			
		}

		

		/// <summary>
		/// A non-empty list becomes one section. Null or empty input gives the no-data section with
		/// a "create news" button.
		/// </summary>
		private void ShowTiles(List<ListItemModel> resultItems)
		{
			var tileList = new List<List<ListItemModel>>();
			if (resultItems.NotNullAndAny())
			{
				tileList.Add(resultItems);
			}
			else
			{
				tileList.AddRange(ListItemModelFactory.NoDataDescription.SectionedList(
						NoDataIllustration.None,
						"Der er ingen udkast gemt på denne enhed.",
						new ButtonConfiguration("Opret nyhed", ButtonConfiguration.ColorStyle.BlackGhost, SizeCategory.Large, StartCreatingPost)
				)
				);
			}

			SectionedListItems = tileList;
		}

		/// <summary>
		/// Redraws from the current NewsList without rereading the files, for example after a
		/// deletion.
		/// </summary>
		public void RefreshTiles()
		{
			InitTiles(NewsList);
		}

		public override void OnAssociatedListItemSelected(ListItemModel listItem)
		{
			base.OnAssociatedListItemSelected(listItem);
			// listItem.Data must be a ClubCMSNewsModel, otherwise the cast throws.
			ClubCMSNewsModel = (ClubCMSNewsModel)listItem.Data;
			
		}

		private void StartCreatingPost()
		{
			// Subscribe starts the command. The result is not read here, but observers of
			// CreateItemResult see it.
			CreateItem.Execute().Subscribe();
		}

		
    }
}
