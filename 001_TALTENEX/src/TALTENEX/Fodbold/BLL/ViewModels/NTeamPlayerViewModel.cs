/*
 * Shows one national-team player. The constructor keeps gender and team type and builds GetPlayer,
 * which fetches the player by id and stores the reply in Player. The formatting properties and
 * InitForm all read Player, so they must run after GetPlayer has set it. InitForm turns club,
 * position, height and the statistics into two list items. InitPageHeaderItems builds the header
 * tiles once and passes the gender and team type ids to the sponsor banner.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Utilities;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class NTeamPlayerViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field of Player. Assigning it directly raises no change notification; only
        /// Player's setter raises one.
        /// </summary>
        public NTeamPlayerDTO player;

        public NTeamPlayerDTO Player
        {
            get { return player; }
            set { this.RaiseAndSetIfChanged(ref player, value); }
        }

        public string PlayerBirthdayText
        {
            get
            {
                // Builds the text from the day, the Danish month name in lower case, and the year.
                // Month runs from 1 to 12, so a March birthday reads index 2 of the zero-based
                // name table.
                var day = Player.DateOfBirth.Day;
                var month = DateUtils.DanishMonthNames[Player.DateOfBirth.Month - 1].ToLower();
                var year = Player.DateOfBirth.Year;

                return $"{day}. {month} {year}";
            }
        }
        public string PlayerAgeText
        {
            get
            {
                return $"{Player.DateOfBirth.Age()} år";
            }
        }
        public string PlayerHeightText
        {
            get
            {
                // Zero or negative heights show a dash instead of a unit, while 183 gives "183
                // cm". Weight below follows the same rule in kg.
                if (Player.Height <= 0)
                    return "-";
                return $"{Player.Height} cm";
            }
        }
        public string PlayerWeightText
        {
            get
            {
                if (Player.Weight <= 0)
                    return "-";
                return $"{Player.Weight} kg";
            }
        }

        public Gender Gender { get; set; }
        public NTeamTeamTypeDTO TeamType { get; set; }
        
        public ReactiveCommand<Unit, NTeamPlayerDTO> GetPlayer { get; private set; }

        public NTeamPlayerViewModel(NTeamPlayerDTO p, Gender gender, NTeamTeamTypeDTO teamType)
        {
            this.Gender = gender;
            this.TeamType = teamType;

            // The command keeps only the id of the passed player, so each run fetches that player
            // again from the service.
            GetPlayer = ReactiveCommand.CreateFromTask(_ => GetPlayerImpl(p.Id));

            AnalyticsTrackingSegment = TrackingAppSegment.LH;
            AddAnalyticsTrackingParameter("PlayerId", p.Id);
        }

        /// <summary>
        /// Sets IsBusy before the request and clears it whether the call returned or threw. When a
        /// reply arrived, its single item replaces Player.
        /// </summary>
        async Task<NTeamPlayerDTO> GetPlayerImpl(int playerId)
        {
            IsBusy = true;

            ServiceResult<NTeamPlayerDTO> response = null;
            try
            {
                response = await ServiceAPI.NTeam.GetPlayer(playerId);
            }
            catch
            {
                // A failed request (no answer, or a reply that is not XML) throws; it loads no
                // player, as a reply that does not parse, instead of leaving the page busy and
                // ending the app through the command's error.
            }

            IsBusy = false;

            if (response != null)
                this.Player = response.Single;


            return null;
        }

        /// <summary>
        /// Reads Player directly, so calling it before GetPlayer has set Player throws. The left
        /// labels pair row by row with club, position and height text, in a 30/70 width split.
        /// </summary>
        public void InitForm()
        {
            var positionAndClubPart = new ListItemModel()
            {
                Title = "Information",
                CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
                TileConfiguration = new TwoColumnTextListItemTileConfiguration 
                { 
                    ColumnWeights = (.3f, .7f),
                    LeftTextRows = new TextRow[] { new TextRow("Klub"), new TextRow("Position"), new TextRow("Højde") },
                    RightTextRows = new TextRow[] { new TextRow(Player.ClubName), new TextRow(Player.PositionName), new TextRow(PlayerHeightText) },
                    ShowVisualClickEffect = false
                }
            };


            // Hands the player's statistics to the statistics tile as its payload, on a gray tile
            // with a white cell.
            var statisticsPart = new ListItemModel()
            {
                CellIdentifier = TileIdentifier.NTeamPlayerStatistics.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.NTeamPlayerStatistics) { ShowVisualClickEffect = false, TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo, 
                CellBackgroundColor = StyleManager.AppColor.White.ColorInfo},
                Payload = this.Player.Statistics
            };


            FlatListItems = new List<ListItemModel>() { positionAndClubPart, statisticsPart }; 
        }

        protected override void InitPageHeaderItems()
        {
            // Header tiles are built only once; later calls keep the first list.
            if (PageHeaderItems != null)
                return;

            var items = new List<TileModel>();

            items.Add(new TileModel { CellIdentifier = TileIdentifier.PersonPageHeader.ToString(), Extras = new PersonPageHeaderConfiguration { ImageUrl = "", Title = "", Summary = "", WaistUpPortrait = true } });


            var genderID = (int)Gender;

            // If TeamType is null, reading Id throws and the exception is swallowed, so 0 is sent
            // to the sponsor banner as the team type id.
            var teamTypeId = 0;
            try
            {
                teamTypeId = TeamType.Id;
            }
            catch
            {

            }

            // Sponsor parameters are key/value pairs in order. For example, gender value 1 and
            // team type 3 give NTeamGenderID, 1, NTeamType, 3.
            items.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo, Sponsor = new Sponsor.SponsorInfo(SponsorBannerType.NationalTeam_PlayerInfo, new string[] { "NTeamGenderID", genderID.ToString(), "NTeamType", teamTypeId.ToString() }) }); 

            PageHeaderItems = items; 
        }
    }
}
