/*
 * Loads the club websites the signed-in user can edit and shows them as a list of tiles. The
 * command calls the club CMS service with the local user's ID and stores the result in ClubList.
 * Each club is then wrapped into a list item with its logo, name and CMS URL, and the items are
 * published as one section. An empty result shows a single no-data message instead. Selecting a
 * tile copies its club into SelectedClub, and the class also supplies a help context menu and a
 * one-time page header.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using ReactiveUI;
using DynamicData;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class ClubCMSClubListViewModel : ViewModelBase
    {
        #region VARIABLES, PROPERTIES

        private PersonClubAssignmentDTO _selectedClub = null;
        private List<PersonClubAssignmentDTO> _clubList = null;

        public PersonClubAssignmentDTO SelectedClub
        {
            get { return _selectedClub; }
            set { this.RaiseAndSetIfChanged(ref _selectedClub, value); }
        }

        public List<PersonClubAssignmentDTO> ClubList
        {
            get { return _clubList; }
            set { this.RaiseAndSetIfChanged(ref _clubList, value); }
        }

        #endregion


        #region API

        /// <summary>
        /// Each read of this property creates a new command, so the caller must execute the
        /// instance it got. The result is ClubList after the load, or null when any step throws.
        /// </summary>
        public ReactiveCommand<Unit, List<PersonClubAssignmentDTO>> GetClubCMSClubList { get { return ReactiveCommand.CreateFromTask(async (_) => await GetClubCMSClubListImpl()); } }

        #endregion


        public ClubCMSClubListViewModel()
        {
            ViewTitle = "Klubliste";
            ViewSummary = "Liste over Klub-CMS hjemmesider, som du er redaktør på.";
            AnalyticsTrackingSegment = TrackingAppSegment.CMS;
        }


        #region Private Methods

        /// <summary>
        /// Keeps IsBusy set while the service call and tile building run, and clears it on both the
        /// success path and the exception path.
        /// </summary>
        private async Task<List<PersonClubAssignmentDTO>> GetClubCMSClubListImpl()
        {
            try
            {
                IsBusy = true;

                var model = await ServiceAPI.ClubCMS.GetClubCMSClubList(AuthorizationUtils.LocalUser.UserID);
                // A null model leaves ClubList and the shown tiles as they were, so the returned
                // value is the previously loaded list, or null on the first load.
                if (model != null)
                {
                    this.ClubList = model;

                        var listItems = ListItemModelFactory.Wrap(model, TileIdentifier.ListItem);
                        listItems.ForEach(x =>
                        {
                            // The tile code reads Payload here, while OnAssociatedListItemSelected
                            // reads Data. Both must hold a PersonClubAssignmentDTO, or the cast
                            // throws.
                            var clubAssignment = (PersonClubAssignmentDTO)x.Payload;

                            var itemConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                            {
                                AlignLabelAccordingToLeftSideAccessories = true,
                                DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                                TitleFontSize = StyleManager.AppFont.Body.Size,
                                TitleFontWeight = MontserratFontWeight.Bold,
                                LeftSideImage = new ImageReference(clubAssignment.ClubLogo, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                                LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
                                LeftSideImageInspectionTitle = clubAssignment.ClubName,
                                LeftSideImageInspectionEnabled = true,
                                LeftSideImageShape = Shape2D.Circle,
                                LeftsideImageMargins = new MarginsF(20, 0, 20, 0),
                                LeftSideImageLeftMargin = 20
                            };

                            x.Title = clubAssignment.ClubName;
                            x.Subtitle = clubAssignment.ClubCMSUrl;
                            x.TileConfiguration = itemConfiguration;
                        });

                        // An empty but non-null model still reaches ShowTiles, which turns it into
                        // the no-data section.
                        ShowTiles(listItems);
                }

                IsBusy = false;

                return this.ClubList;
            }
            catch
            {
                // This also covers failures after ClubList was assigned, so ClubList can hold new
                // data even though null is returned.
                IsBusy = false;
                return null;
            }
        }

        /// <summary>
        /// Sets a context menu with one help entry that opens a fixed help page in the browser.
        /// </summary>
        public override void InitContextMenu()
        {
            var helpItem = new ContextMenuViewModel.ItemViewModel
            {
                Title = TXT.Help,
                Icon = IconType.Help_Outline,
                SelectAction = () => RequestBrowser("http://clubhelp.example/app/cms-news/")
            };

            var items = new List<ContextMenuViewModel.ItemViewModel> { helpItem };
            this.ContextMenuItems = items;
        }
        #endregion


        #region PAGE HEADER ITEMS

        protected override void InitPageHeaderItems()
        {
            // The header is built only once, and later calls keep the first set of tiles.
            if (PageHeaderItems != null)
                return;

            var headerTileModels = new List<TileModel>();

            var pageHeaderConfiguration = new ControlConfiguration.PageHeaderConfiguration
            {
                Title = ViewTitle,
                Summary = ViewSummary,
                SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center
            };

            // The floating header with the title and summary comes first, followed by the gray
            // content header. The list order is the order of the tiles.
            headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageHeaderConfiguration });
            headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });

            PageHeaderItems = headerTileModels;
        }

        #endregion


        #region VIEW MODEL LIST ITEM INTERACTIONS

        private const string NoClubsHeadline = "Ingen klubber at vise";
        private const string NoClubsDescription = "Hvis din klub anvender TALTENEX's Klub-CMS som hjemmesideværktøj, kan du blive online journalist og oprette hold/klubnyheder helt ude på banen. Nyheden oprettes lige her i Fodbold app'en og ryger direkte online på klubbenshjemmeside!\r\n\r\nTag fat i din webmaster i klubben.";

        /// <summary>
        /// Replaces SectionedListItems with one section holding every item, or with the sections of
        /// the no-data description.
        /// </summary>
        private void ShowTiles(List<ListItemModel> resultItems)
        {
            List<List<TALTENEX.Fodbold.BLL.Model.ListItemModel>> sections = new List<List<TALTENEX.Fodbold.BLL.Model.ListItemModel>>();

            // A null or empty list takes the else branch. For example, a user with zero assigned
            // clubs sees the headline, a blank line, and then the description.
            if (resultItems.NotNullAndAny())
            {
                sections.Add(resultItems);
            }
            else
            {
                // The headline and description are joined with two newlines into one text, with no
                // illustration and no button.
                sections.AddRange(TALTENEX.Fodbold.BLL.Model.ListItemModelFactory.NoDataDescription.SectionedList(NoDataIllustration.None, $"{NoClubsHeadline}{Environment.NewLine}{Environment.NewLine}{NoClubsDescription}", (ButtonConfiguration)null));
            }

            SectionedListItems = sections;
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // The base handling runs first, then the selected item's data becomes SelectedClub,
            // which raises a change notification only when the reference differs.
            SelectedClub = (PersonClubAssignmentDTO)listItem.Data;
        }

        #endregion
    }
}
