/*
 * Drives the information screen for one match: it turns a UnifiedMatch, plus referee data loaded
 * later, into the tiles and action buttons shown in the list. The constructor stores the match,
 * builds the commands and registers the instance under RuntimeID so that tiles and buttons can
 * call back into it. The referee-only commands are created only for referee matches.
 * InitTileModels rebuilds SectionedListItems from the current state, so tiles that show referee
 * data only appear once it runs after GetRefMatchInfo has filled RefMatchInfo. Confirming the
 * assignment and saving a stadium comment each update RefMatchInfo locally on success and rebuild
 * the tiles, and the button actions hand off to pages, maps, the browser, the image viewer or a
 * text editor.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Maps;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using Orientation = AlreTor.BLL.Orientation;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels.Match
{
    public class MatchInfoViewModel : ViewModelBase
    {
		/// <summary>
		/// Backing field for RefMatchInfo; InitTileModels reads it directly, so a null here simply
		/// leaves the referee team-clothes fallback out of the tiles.
		/// </summary>
		private RefMatchInfoDTO refMatchInfo;
		/// <summary>
		/// Text most recently entered for the stadium comment; SetStadiumCommentImpl sends this
		/// value and, on success, copies it into RefMatchInfo.StadiumComment.
		/// </summary>
		private string stadiumComment;
		/// <summary>
		/// Label for the referee confirmation button, produced by UpdateConfirmation; null or blank
		/// text keeps that tile out of InitTileModels.
		/// </summary>
		private string confirmationText;
		private List<ImageReference> imageReferences;
		/// <summary>
		/// Videos returned by the most recent server fetch; it stays untouched when a shared video
		/// is already cached.
		/// </summary>
		private List<MatchVideoDTO> videos;
		/// <summary>
		/// The video currently selected, either the cached shared video or the first entry of
		/// Videos.
		/// </summary>
		private MatchVideoDTO video;

		public List<ImageReference> ImageReferences
		{
			get { return imageReferences; }
			set { this.RaiseAndSetIfChanged(ref imageReferences, value); }
		}
		public List<MatchVideoDTO> Videos
		{
			get { return videos; }
			set { this.RaiseAndSetIfChanged(ref videos, value); }
		}
		public MatchVideoDTO Video
		{
			get { return video; }
			set { this.RaiseAndSetIfChanged(ref video, value); }
		}

		/// <summary>
		/// The match this screen shows; it is set once in the constructor and read by every tile
		/// builder and button action.
		/// </summary>
		public UnifiedMatch Match
		{
			get;
			private set;
		}
		/// <summary>
		/// Optional team the screen was opened for; PoolButtonAction uses it to open the pool
		/// focused on that team when it plays in this match.
		/// </summary>
		public int? TeamId
		{
			get;
			private set;
		}
		/// <summary>
		/// Assigning this property saves at once: after raising the change it starts
		/// SetStadiumComment, so each assignment, including the one from the comment editor's Save
		/// callback, triggers one server call.
		/// </summary>
		public string StadiumComment
		{
			get { return stadiumComment; }
			set
			{
				this.RaiseAndSetIfChanged(ref stadiumComment, value);
				SetStadiumComment.Execute().Subscribe();
			}
		}
        /// <summary>
        /// Setting this property also rewrites ConfirmationText through UpdateConfirmation, so the
        /// button label always follows the latest referee data.
        /// </summary>
        public RefMatchInfoDTO RefMatchInfo
        {
            get { return refMatchInfo; }
            set
            {
				this.RaiseAndSetIfChanged(ref refMatchInfo, value);
				UpdateConfirmation();
            }
        }
        public string ConfirmationText
        {
            get { return confirmationText; }
            set { this.RaiseAndSetIfChanged(ref confirmationText, value); }
        }


		// Commands
		public ReactiveCommand<Unit, RefMatchInfoDTO> GetRefMatchInfo
		{
			get;
			private set;
		}
		/// <summary>
		/// Records the referee's confirmation of the assignment on the server; it is created only
		/// for referee matches.
		/// </summary>
		public ReactiveCommand<Unit, DBReturnDTO> InsertMatchRefereeConfirm
		{
			get;
			private set;
		}
		/// <summary>
		/// Saves StadiumComment for the match's stadium; it is created only for referee matches and
		/// is started by the StadiumComment setter.
		/// </summary>
		public ReactiveCommand<Unit, DBReturnDTO> SetStadiumComment
		{
			get;
			private set;
		}
		/// <summary>
		/// Loads the match's video list, or reuses the video that MatchViewModel already shares.
		/// </summary>
		public ReactiveCommand<Unit, List<MatchVideoDTO>> GetMatchVideoList
		{
			get;
			private set;
		}


        // Constructor
		public MatchInfoViewModel(UnifiedMatch match, int? teamId)
        {
			Match = match;
			TeamId = teamId;

			// The video command exists for every match, while the three referee commands below
			// stay null unless IsRefMatch is true.
			GetMatchVideoList = ReactiveCommand.CreateFromTask(_ => GetMatchVideoListImpl());

			if (Match.IsRefMatch)
			{
				GetRefMatchInfo = ReactiveCommand.CreateFromTask(_ => GetRefMatchInfoImpl());
				InsertMatchRefereeConfirm = ReactiveCommand.CreateFromTask(_ => InsertMatchRefereeConfirmImpl());
				SetStadiumComment = ReactiveCommand.CreateFromTask(_ => SetStadiumCommentImpl());
			}

			// Registering under RuntimeID lets tiles that carry UnderlyingViewModelProviderId =
			// RuntimeID find this instance and route button taps back to it.
			ViewModelProvider.Instance.Set(RuntimeID, this);

			// Setup analytics tracking
			if(match.National != null && match.National.IsNationalMatch)
			{
				// National matches are tracked in their own analytics segment; when National is
				// null the match falls into the other segment.
				AnalyticsTrackingSegment = TrackingAppSegment.LH;
			}
			else
			{
				AnalyticsTrackingSegment = TrackingAppSegment.TU;
			}
			AddAnalyticsTrackingParameter("MatchId", match.MatchId);
			AddAnalyticsTrackingParameter("PoolId", match.PoolId);
		}


//*******************************************************
// Commands Implementation
//*******************************************************

		private async Task<RefMatchInfoDTO> GetRefMatchInfoImpl()
		{
			// Loads stadium images and then the referee's view of the match, storing the result in
			// RefMatchInfo. The command's own output is always null, so consumers read
			// RefMatchInfo rather than the command result. Tiles are not rebuilt here.
			IsBusy = true;

			// Stadium images are loaded first because GetStadiumTile adds the field-overview
			// button only when at least one image with a positive Id exists; a null result keeps
			// the images already held.
			var stadiumImagesResult = await ServiceAPI.Stadium.GetStadiumImages(Match.StadiumId);
			if(stadiumImagesResult != null)
			{
				Match.StadiumImages = stadiumImagesResult.Single;
			}

			RefMatchDTO refMatch = Match.RefMatch.RefereeMatch;
			var currentRefPersonId = AppResources.GetCurrentPersonID();
			// Organizer club ids of zero or less are sent as null, so a value of 0 becomes "no
			// organizer" rather than club 0; for example, an OrganizerHomeClub of 0 sends null and
			// 512 sends 512.
			int? home = refMatch.OrganizerHomeClub > 0 ? (int?)refMatch.OrganizerHomeClub : null;
			int? away = refMatch.OrganizerAwayClub > 0 ? (int?)refMatch.OrganizerAwayClub : null;
			var getRefMatchInfoResult = await ServiceAPI.Referee.GetRefMatchInfo(refMatch.ID, refMatch.PoolId, refMatch.RowId, refMatch.HomeTeamId, refMatch.AwayTeamId, refMatch.StadiumId, currentRefPersonId, home, away);

			// IsBusy is cleared before the result is applied, so the busy indicator ends as soon
			// as the network calls finish.
			IsBusy = false;

			if(getRefMatchInfoResult != null)
			{
				// Going through the property setter also refreshes ConfirmationText via
				// UpdateConfirmation.
				RefMatchInfo = getRefMatchInfoResult.Single;
			}

			// Dispatch actual match result to be consumed by others
			if (RefMatchInfo != null && RefMatchInfo.HomeScore != null && RefMatchInfo.AwayScore != null)
			{
				// Without a Match the score is tagged with match id 0.
				var track = Match?.MatchId ?? 0;
				SSLogger.Log($"MatchResult ## Dispatched from: MatchInfoViewModel ## Match: {track} (RefMatch)");
				// The score is broadcast only when both sides are known, and other views listening
				// on this message key update their header score from it; missing scores are sent
				// as their defaults only if one side is present, which this check excludes.
				RxMessageBus.SendMessage(new MatchScore(RefMatchInfo.HomeScore.GetValueOrDefault(), RefMatchInfo.AwayScore.GetValueOrDefault(), track), "MatchHeaderScoreDisplayUpdate");
			}

			return null;
		}

		/// <summary>
		/// Sends the referee's confirmation of the assignment for the current person and user. On
		/// success it stamps the local time as the confirmation moment, refreshes the button text
		/// and rebuilds the tiles so that the button turns gray. On failure it shows the server's
		/// message.
		/// </summary>
		private async Task<DBReturnDTO> InsertMatchRefereeConfirmImpl()
		{
			IsBusy = true;

			RefMatchDTO refMatch = Match.RefMatch.RefereeMatch;
			var confirmResult = await ServiceAPI.Referee.InsertMatchRefereeConfirm(refMatch.ID, refMatch.PoolId, AppResources.GetCurrentPersonID(), AppResources.GetCurrentUserID());

			IsBusy = false;

			if (confirmResult.IsParsedAndSuccess())
			{
				// The local clock stands in for the server's confirmation time, so the label shows
				// the moment the user confirmed on this device.
				RefMatchInfo.MatchConfirmed = DateTime.Now;
				UpdateConfirmation();
				InitTileModels();
			}
			else
			{
				ShowAlertDialog(confirmResult.Message);
			}

			return confirmResult;
		}

		/// <summary>
		/// Creates or updates the stadium comment. When RefMatchInfo already holds a comment with a
		/// positive Id, that Id is sent so the server updates it; otherwise 0 is sent and a new
		/// comment is created.
		/// </summary>
		private async Task<DBReturnDTO> SetStadiumCommentImpl()
		{
			IsBusy = true;
			bool isUpdate = RefMatchInfo.StadiumComment != null && RefMatchInfo.StadiumComment.Id > 0;
			// Example: with no saved comment, isUpdate is false and 0 is sent; if the server
			// answers with Value 17, the stored comment gets Id 17 and the next save updates
			// comment 17.
			DBReturnDTO commentResult = await ServiceAPI.Stadium.SetStadiumComment(StadiumComment, Match.StadiumId.ToInt(), AppResources.GetCurrentUserID(), isUpdate ? RefMatchInfo.StadiumComment.Id : 0);
			IsBusy = false;

			if (commentResult.IsParsedAndSuccess())
			{
				// The local copy is replaced rather than reloaded, so the stadium tile shows the
				// new text right after InitTileModels without another fetch.
				RefMatchInfo.StadiumComment = new StadiumCommentDTO
				{
					Id = isUpdate ? RefMatchInfo.StadiumComment.Id : commentResult.Value,
					Comment = StadiumComment
				};
				InitTileModels();
			}
			else
			{
				ShowAlertDialog(commentResult.Message);
			}

			return commentResult;
		}

		/// <summary>
		/// Resolves the video for this match. A video already shared through
		/// MatchViewModel.SharedMatchVideo is reused with no network call, leaving Videos as it was
		/// and returning null. Otherwise the list is fetched, the first entry becomes Video and is
		/// shared for later instances. Any exception is swallowed and yields null.
		/// </summary>
		private async Task<List<MatchVideoDTO>> GetMatchVideoListImpl()
		{
			var sharedVideo = MatchViewModel.SharedMatchVideo;
			if(sharedVideo != null)
			{
				Video = sharedVideo;
				return null;
			}

			IsBusy = true;
			try
			{
				// Setting Videos before the check lets bindings see an empty or null list as well
				// as a filled one.
				Videos = await ServiceAPI.MatchVideo.GetMatchVideoList(Match.MatchId, Match.PoolId);
				IsBusy = false;
				if(Videos.NotNullAndAny())
				{
					Video = Videos[0];
					// Sharing the chosen video lets later instances take the early return above
					// instead of fetching the list again.
					MatchViewModel.SharedMatchVideo = Video;
				}

				return Videos;
			}
			catch
			{
				IsBusy = false;
				return null;
			}
		}


// Tile Model Management methods
//*******************************************************

		public void InitTileModels()
		{
			// Builds SectionedListItems from scratch each call, replacing the previous list.
			// National matches get three sections: stadium and match info, coaches, then players.
			// Other matches get one section in a fixed order: referee confirmation, man of the
			// match, video, stadium, match info, team clothes and weather, each included only when
			// its condition holds. The order of the Add calls is the display order.
			var sectionedListItems = new List<List<ListItemModel>>();
			var firstSection = new List<ListItemModel>();

			if (Match.National.IsNationalMatch)
			{
				// Referee confirmation tile not eligable for national matches (test, U and A)
				if (Match.StadiumName.HasVisibleCharacters())
				{
					firstSection.Add(GetStadiumTile());
				}
				firstSection.Add(GetMatchInfoTile());
				sectionedListItems.Add(firstSection);

				sectionedListItems.Add(GetCoaches());
				sectionedListItems.Add(GetPlayers());
			}
			else
			{
				// The confirmation tile needs a label; UpdateConfirmation sets it to null when the
				// match is neither confirmed nor offers a confirm button, which hides the tile.
				if (Match.IsRefMatch && ConfirmationText.HasVisibleCharacters())
				{
					firstSection.Add(GetRefConfirmTile());
				}

				if (!Match.IsRefMatch)
				{
					// The man-of-the-match tile needs both a result text and ShowResult, so a
					// hidden result also hides the players of the match.
					if (Match.MatchResult.HasVisibleCharacters() && Match.ShowResult)
					{
						firstSection.Add(GetMomTile());
					}
					if (Match.HasMatchVideo)
					{
						firstSection.Add(GetVeoTile());
					}
				}

				if (Match.StadiumName.HasVisibleCharacters())
				{
					firstSection.Add(GetStadiumTile());
				}

				firstSection.Add(GetMatchInfoTile());

				// Clothes on the match itself take precedence; the referee data is used only when
				// the match carries no clothes object at all, not when its clothes are merely
				// empty.
				if (Match.TeamClothes != null)
				{
					var clothes = Match.TeamClothes;
                    if (clothes.AnyClothes())
                    {
						firstSection.Add(GetTeamClothesTile(clothes));
                    }
				}
				else if (Match.IsRefMatch && refMatchInfo != null)
				{
					// Reads the field directly. Nothing is added until RefMatchInfo has loaded
					// for a referee match.
					var clothes = refMatchInfo.TeamClothes;
                    if (clothes.AnyClothes())
                    {
						firstSection.Add(GetTeamClothesTile(clothes));
                    }
				}

				// The weather tile is always added for non-national matches; it carries only ids,
				// so its data is fetched by whatever renders it.
				firstSection.Add(GetWeatherTile());

				sectionedListItems.Add(firstSection);
			}

			// The list is assigned as a whole so that one change notification replaces every tile
			// at once.
			SectionedListItems = sectionedListItems;
		}

        /// <summary>
        /// Wraps team clothes in a non-clickable clothes tile. The passed DTO is changed in place:
        /// team names are copied from Match and the icon is turned off before it becomes the
        /// payload.
        /// </summary>
        private ListItemModel GetTeamClothesTile(TeamClothesDTO teamClothesDTO)
        {
			TileIdentifier identifier = TileIdentifier.TeamInfoStatisticsClothes;

			teamClothesDTO.HomeTeamName = Match.HomeTeamName;
			teamClothesDTO.AwayTeamName = Match.AwayTeamName;
			teamClothesDTO.ShowIcon = false;

			return new ListItemModel
			{
				TileConfiguration = new ListItemTileConfiguration(identifier)
				{
					ShowVisualClickEffect = false,
					UnderlyingViewModelProviderId = RuntimeID
				},
				CellIdentifier = identifier.ToString(),
				Payload = teamClothesDTO
			};
        }

		/// <summary>
		/// Builds the full-width confirmation button. When MatchConfirmed is still the default
		/// DateTime (zero ticks) the button uses the primary style and a tap starts
		/// InsertMatchRefereeConfirm; once confirmed it turns dark gray and taps do nothing.
		/// </summary>
		private ListItemModel GetRefConfirmTile()
		{
			ButtonConfiguration buttonConfiguration = new ButtonConfiguration()
				.SetText(ConfirmationText)
				.SetSize(SizeCategory.Large)
				.SetAlignment(Alignment.Center)
				.SetTopMargin(0)
				.SetRightMargin(0)
				.SetBottomMargin(10)
				.SetLeftMargin(0)
				.SetAction(() => {
					// The tick check runs at tap time, so a button built before a confirmation
					// succeeded still cannot send a second confirmation.
					if (RefMatchInfo.MatchConfirmed.Ticks == 0)
					{
						InsertMatchRefereeConfirm.Execute().Subscribe();
					}
				});

			if(RefMatchInfo.MatchConfirmed.Ticks > 0)
			{
				buttonConfiguration.SetStyle(ButtonConfiguration.ColorStyle.DarkGray);
				buttonConfiguration.SetText(ConfirmationText);
			}
			else
			{
				buttonConfiguration.SetStyle(ButtonConfiguration.ColorStyle.Primary);
				buttonConfiguration.SetText(ConfirmationText);
			}

			return new ListItemModel
			{
				CellIdentifier = TileIdentifier.SimpleButton.ToString(),
				TileConfiguration = new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
				{
					ShowVisualClickEffect = false,
					TileBackgroundColor = ColorInfo.Transparent,
					ButtonConfiguration = buttonConfiguration,
					UnderlyingViewModelProviderId = RuntimeID
				},
				SectionHeaderConfiguration = new ListSectionHeaderConfiguration
				{
					IgnoreTitle = true
				}
			};
		}

		/// <summary>
		/// Shows the home and away men of the match as one tuple payload, with image taps turned
		/// off.
		/// </summary>
		private ListItemModel GetMomTile()
		{
			var momTileConfiguration = new MomListItemTileConfiguration(TileIdentifier.MomListItem)
			{
				ShowVisualClickEffect = false,
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                TileBackgroundColor = ColorInfo.Transparent,
				PlayerImageClicked = null
			};

			return new ListItemModel
			{
				Payload = new ValueTuple<PersonDTO, PersonDTO>(Match.HomeTeamMOM, Match.AwayTeamMOM),
				CellIdentifier = TileIdentifier.MomListItem.ToString(),
				TileConfiguration = momTileConfiguration,
				SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = true }
			};
		}

		/// <summary>
		/// Builds the video tile from an embedded image resource; the same resource name is used as
		/// both the tile image and the payload.
		/// </summary>
		private ListItemModel GetVeoTile()
		{
			var imageTileConfiguration = new ListItemImageTileConfiguration()
			{
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
				TileBackgroundColor = ColorInfo.Transparent,
                ImageRef = new ImageReference("VeoTileImage", ImageReference.ReferenceType.EmbeddedResource)
            };

			return new ListItemModel
			{
				Payload = new ImageReference("VeoTileImage", ImageReference.ReferenceType.EmbeddedResource),
				CellIdentifier = TileIdentifier.ListItemImageView.ToString(),
				TileConfiguration = imageTileConfiguration
			};
		}

		/// <summary>
		/// Builds the venue tile. It has up to three action buttons (directions, field overview,
		/// edit comment), address rows that drop blank values, and then optional labelled blocks
		/// for field, public notice, dressing rooms and, for referee matches, the stadium comment.
		/// </summary>
		private ListItemModel GetStadiumTile()
		{
			List<ButtonConfiguration> actionButtons = new List<ButtonConfiguration>();
            if(Match.CanGeoLocateStadium())
            {
                actionButtons.Add(new ButtonConfiguration()
                    .SetText("Find vej")
                    .SetIconBundleResource("Maps_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetUnderlyingViewModelProviderId(RuntimeID)
                    .SetButtonAction((indexPath) => { MapButtonAction(); }));
            }

			if(Match.StadiumImages.NotNullAndAny())
			{
				// The field-overview button requires an image with a positive Id, the same filter
				// FieldOverviewButtonAction applies, so the button never opens an empty viewer.
				if(Match.StadiumImages.Where(x => x.Id > 0).NotNullAndAny())
				{
                    actionButtons.Add(new ButtonConfiguration()
                        .SetText("Baneoversigt")
                        .SetIconBundleResource("MO_Stadium_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(RuntimeID)
                        .SetButtonAction((indexPath) => { FieldOverviewButtonAction(); }));
				}
			}

			if(Match.IsRefMatch)
			{
                actionButtons.Add(new ButtonConfiguration()
                    .SetText("Rediger kommentar")
                    .SetIconBundleResource("MO_Info_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetUnderlyingViewModelProviderId(RuntimeID)
                    .SetButtonAction((indexPath) => { CommentButtonAction(); }));
			}

			var locationTileConfig = new LocationListItemTileConfiguration(TileIdentifier.LocationListItem)
			{
				ShowVisualClickEffect = false,
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
				UnderlyingViewModelProviderId = RuntimeID,
				AddExtraTopAndBottomPadding = true
			};

			// With no buttons the tile gets no button group at all; MaxColumns limits the group to
			// two buttons side by side.
			if(actionButtons.Count > 0)
			{
				locationTileConfig.ActionButtonGroup = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
					Orientation.Horizontal,
					ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
					actionButtons.ToArray());
				locationTileConfig.ActionButtonGroup.MaxColumns = 2;
			}

			var listItem = new ListItemModel
			{
				CellIdentifier = TileIdentifier.LocationListItem.ToString(),
				TileConfiguration = locationTileConfig
			};

            // Title
            listItem.Title = TXT.Get("venue");

            // Subtitle
            var rows = new List<string>();
            // National matches list each address part on its own row with double spaces collapsed;
            // other matches merge the parts into three rows.
            if(Match.National.IsNationalMatch)
			{
				rows.Add(Match.StadiumName.ReplaceDoubleSpaces());
				rows.Add(Match.StadiumCity.ReplaceDoubleSpaces());
				rows.Add(Match.StadiumAddress.ReplaceDoubleSpaces());
				rows.Add(Match.StadiumZip.ReplaceDoubleSpaces());
				rows.Add(Match.StadiumCountry.ReplaceDoubleSpaces());
			}
			else
            {
				rows.Add(Match.StadiumName);
				// Example: address "Street 1" with local city "Town" gives "Street 1, Town";
				// without a local city the row is just the address.
				rows.Add(Match.StadiumLocalCity.HasVisibleCharacters() ? Match.StadiumAddress + ", " + Match.StadiumLocalCity : Match.StadiumAddress);
				// Example: zip "1234" and city "City" give "1234 City"; a blank zip leaves only
				// the city.
				rows.Add(Match.StadiumZip.HasVisibleCharacters() ? Match.StadiumZip + " " + Match.StadiumCity : Match.StadiumCity);
			}

			if(Match.IsRefMatch)
			{
				if(Match.RefMatch.RefereeMatch.StadiumHaulageDisplay.HasVisibleCharacters())
				{
					rows.Add(Match.RefMatch.RefereeMatch.StadiumHaulageDisplay);
				}
			}

			List<TextRow> textRows = new List<TextRow>();

			foreach(string row in rows)
			{
				if(row.HasVisibleCharacters())
				{
					// The row is compared by value with the first entry of rows, so the extra
					// spacing applies only when that first entry, normally the stadium name, is
					// itself non-blank.
					if(row == rows.First()) // Add spacing after the first row
					{
						textRows.Add(new TextRow(row) { LineSpacing = 10 });
					}
					else
					{
						textRows.Add(new TextRow(row));
					}
				}
			}

			if(Match.FieldName.HasVisibleCharacters())
			{
				textRows.Add(new TextRow("BANE") { TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15 });
				textRows.Add(new TextRow(Match.FieldName));
				if(Match.StadiumArtificialGrass)
				{
					textRows.Add(new TextRow(TXT.Get("art_grass")));
				}
			}

			if(Match.StadiumPublicNotice.HasVisibleCharacters())
			{
				textRows.Add(new TextRow(TXT.Get("remark").ToUpper()) { TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15 });
				textRows.Add(new TextRow(Match.StadiumPublicNotice));
			}

            // Home and away dressing rooms are shown only to non-referees, and referees see their
            // own dressing room below instead.
            if (!Match.IsRefMatch)
            {
                if (Match.StadiumDressingRoomHome.HasVisibleCharacters())
                {
                    textRows.Add(new TextRow("OMKLÆDNING HJEMME") { TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15 });
                    textRows.Add(new TextRow(Match.StadiumDressingRoomHome));
                }

                if (Match.StadiumDressingRoomAway.HasVisibleCharacters())
                {
                    textRows.Add(new TextRow("OMKLÆDNING UDE") { TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15 });
                    textRows.Add(new TextRow(Match.StadiumDressingRoomAway));
                }
            }

			if(Match.IsRefMatch)
			{
				if(Match.RefMatch.RefereeMatch.RefDressingRoom.HasVisibleCharacters())
				{
					textRows.Add(new TextRow("OMKLÆDNING") { TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15 });
					textRows.Add(new TextRow(Match.RefMatch.RefereeMatch.RefDressingRoom));
				}

                // The comment block is always present for referee matches, falling back to "Ingen
                // kommentar" until RefMatchInfo has loaded or while the comment text is blank.
                var hasComment = RefMatchInfo != null && RefMatchInfo.StadiumComment != null && RefMatchInfo.StadiumComment.Comment.HasVisibleCharacters();
				textRows.Add(new TextRow("KOMMENTAR OM SPILLESTED") { TextSize = 12, TextFontWeight = SystemFontWeight.SemiBold, LineSpacing = 15 });
                textRows.Add(new TextRow(hasComment ? RefMatchInfo.StadiumComment.Comment : "Ingen kommentar"));
			}

			listItem.TextDetails = textRows.ToArray();

			// Section
			listItem.SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = true };

			return listItem;
		}

		/// <summary>
		/// Builds the match info tile and its button group. National matches get link buttons only
		/// for links that are present, so the group can be empty and is then left out. Other
		/// matches always get standings, rules and pool buttons, with standings and pool greyed out
		/// when unavailable. Match report, team card and organizer buttons are added only when
		/// their conditions hold.
		/// </summary>
		private ListItemModel GetMatchInfoTile()
		{
			List<ButtonConfiguration> matchInfoButtons = new List<ButtonConfiguration>();

			if(Match.National.IsNationalMatch)
			{
				// Stilling
                if(Match.National.PositionLink.HasVisibleCharacters())
                {
                    matchInfoButtons.Add(new ButtonConfiguration()
                        .SetText("Stilling")
                        .SetIconBundleResource("MO_Position_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(RuntimeID)
                        .SetButtonAction((indexPath) => { RequestBrowser(Match.National.PositionLink); }));
                }
                // Livescore
                if(Match.National.LiveScoreLink.HasVisibleCharacters())
                {
                    matchInfoButtons.Add(new ButtonConfiguration()
                        .SetText("Livescore")
                        .SetIconBundleResource("Live_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(RuntimeID)
                        .SetButtonAction((indexPath) => { RequestBrowser(Match.National.LiveScoreLink); }));
                }
                // Stream
                if(Match.National.TvChannelStreamLink.HasVisibleCharacters())
                {
                    matchInfoButtons.Add(new ButtonConfiguration()
                        .SetText("Stream")
                        .SetIconBundleResource("MatchInfo_Television")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(RuntimeID)
                        .SetButtonAction((indexPath) => { RequestBrowser(Match.National.TvChannelStreamLink); }));
                }
			}
			else
			{
                // Stilling
                matchInfoButtons.Add(new ButtonConfiguration()
                    .SetText("Stilling")
                    .SetIconBundleResource("MO_Position_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetEnabled(Match.HasPosition)
                    .SetUnderlyingViewModelProviderId(RuntimeID)
                    .SetButtonAction((indexPath) => { PoolButtonAction(PoolViewModel.PageNodeFlag.Position); }));

                // Regler
                matchInfoButtons.Add(new ButtonConfiguration()
                    .SetText("Regler")
                    .SetIconBundleResource("MO_Whistle_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetUnderlyingViewModelProviderId(RuntimeID)
                    .SetButtonAction((indexPath) => { MatchRulesUtils.OpenMatchRules(Match.IsRefMatch ? MatchRulesScope.Referee : MatchRulesScope.Player, Match.RowId, Match.PoolId, Match.MatchRulesLink, this); }));

                // Vis pulje
                matchInfoButtons.Add(new ButtonConfiguration()
                    .SetText("Vis pulje")
                    .SetIconBundleResource("MO_Calendar_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetEnabled(Match.PoolId > 0)
                    .SetUnderlyingViewModelProviderId(RuntimeID)
                    .SetButtonAction((indexPath) => { PoolButtonAction(PoolViewModel.PageNodeFlag.None); }));

                // The match report button needs a signed-in user (positive user id) and is never
                // offered on referee matches.
                if(AppResources.GetCurrentUserID() > 0 && !Match.IsRefMatch)
                {
                    // Resultat / kampfakta
                    matchInfoButtons.Add(new ButtonConfiguration()
                        .SetText("Resultat/Kampfakta")
                        .SetIconBundleResource("MO_MatchReport_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(RuntimeID)
                        .SetButtonAction((indexPath) => { BeginOpenMatchReport(Match.MatchId); }));
                }

                // The team card needs both the user-type permission and the match allowing team
                // cards, and it is never offered on referee matches.
                if (AuthorizationUtils.CheckUserType(UserType.TypeName.Match_MatchTeamCardApp) && Match.IsTeamCardAllow && !Match.IsRefMatch)
                {
                    // Holdkort
                    matchInfoButtons.Add(new ButtonConfiguration()
                        .SetText("Holdkort")
                        .SetIconBundleResource("MO_Team_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(RuntimeID)
                        .SetButtonAction((indexPath) => { TeamCardButtonAction(); }));
                }

                // Arrangør
                if(Match.OrganizerId > 0)
                {
                    matchInfoButtons.Add(new ButtonConfiguration()
                        .SetText("Arrangør")
                        .SetIconBundleResource("Club_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(RuntimeID)
                        .SetButtonAction((indexPath) => { OrganizerButtonAction(); }));
                }
			}

			var infoTileConfiguration = new MatchInfoTileConfiguration(TileIdentifier.MatchInfo)
			{
				Match = Match,
				ShowVisualClickEffect = false,
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
			};

			if(matchInfoButtons.Count > 0)
			{
				infoTileConfiguration.ActionButtonGroup = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
					Orientation.Horizontal,
					ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
					matchInfoButtons.ToArray());
				infoTileConfiguration.ActionButtonGroup.MaxColumns = 2;
			}

            // RefMatchInfo arrives after the constructor, so it is attached only when present;
            // rebuilding the tiles after the load is what brings it into this tile.
            if(Match.IsRefMatch && RefMatchInfo != null)
            {
                // These values are loaded async, therefore update config
                infoTileConfiguration.MatchInfo = RefMatchInfo;
            }

			var listItem = new ListItemModel
			{
				CellIdentifier = TileIdentifier.MatchInfo.ToString(),
				TileConfiguration = infoTileConfiguration,
				Payload = Match,
				SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = true }
			};

			return listItem;
		}

		/// <summary>
		/// The weather tile carries only match and pool ids; nothing here loads weather data.
		/// </summary>
		private ListItemModel GetWeatherTile()
		{
			var weatherTileConfig = new WeatherTileConfiguration(TileIdentifier.WeatherListItem)
			{
				ShowVisualClickEffect = false,
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
				MatchId = Match.MatchId,
				PoolId = Match.PoolId
			};

			// Model
			var listItem = new ListItemModel
			{
				CellIdentifier = TileIdentifier.WeatherListItem.ToString(),
				TileConfiguration = weatherTileConfig,
				SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = true }
			};

			return listItem;
		}

		private List<ListItemModel> GetCoaches()
		{
			var items = new List<ListItemModel>();
			// Only the first coach added gets IsFirstItem, so the section header is attached once
			// whether the head coach, the assistant or both are present.
			bool isFirst = true;

			// Head Coach
			if(Match.National.HeadCoachFirstName.HasVisibleCharacters())
			{
				string name = Match.National.HeadCoachFirstName;
				// The last name is appended only when it has visible characters, so a missing last
				// name leaves no trailing space.
				if(Match.National.HeadCoachLastName.HasVisibleCharacters())
				{
					name += " " + Match.National.HeadCoachLastName;
				}

				var sectionTitle = "Trænere";
				var listItemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					ShowVisualClickEffect = false,
					TitleFontSize = 14,
					TitleFontWeight = MontserratFontWeight.Bold,
					SubtitleFontSize = 12,
					SubtitleFontWeight = MontserratFontWeight.Regular
				};
				// The head coach image uses a waist-up portrait, the assistant's below does not.
				listItemTileConfiguration.WaistUpPortrait = true;
				listItemTileConfiguration.SetLeftSideImage(new ImageReference(Match.National.HeadCoachImageUrl, ImageReference.ReferenceType.RemoteUrl)
														  , StyleManager.Dimension.Images.PersonList, Shape2D.Circle);
				listItemTileConfiguration.LeftSideImage.PlaceholderImageResource = "ProfileImageDummy";
				listItemTileConfiguration.LeftSideImageInspectionTitle = name;
				listItemTileConfiguration.LeftSideImageInspectionEnabled = true;
				var listItem = new ListItemModel
				{
					CellIdentifier = TileIdentifier.ListItem.ToString(),
					TileConfiguration = listItemTileConfiguration,
					Title = name,
					Subtitle = "Træner",
					Section = new SectionInfo { Title = sectionTitle, IsFirstItem = isFirst },
					SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = false, Title = sectionTitle }
				};
				items.Add(listItem);

				// Clearing the flag makes an assistant coach, if present, a continuation of the
				// same "Trænere" section.
				isFirst = false;
			}
			// Assistent Coach
			if(Match.National.AssistentCoachFirstName.HasVisibleCharacters())
			{
				// When there is no head coach, the assistant becomes the first item and carries
				// the section header.
				string name = Match.National.AssistentCoachFirstName;
				if(Match.National.AssistentCoachLastName.HasVisibleCharacters())
				{
					name += " " + Match.National.AssistentCoachLastName;
				}

				var sectionTitle = "Trænere";
				var listItemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					ShowVisualClickEffect = false,
					TitleFontSize = 14,
					TitleFontWeight = MontserratFontWeight.Bold,
					SubtitleFontSize = 12,
					SubtitleFontWeight = MontserratFontWeight.Regular
				};
				listItemTileConfiguration.WaistUpPortrait = false;
				listItemTileConfiguration.SetLeftSideImage(new ImageReference(Match.National.AssistentCoachImageUrl, ImageReference.ReferenceType.RemoteUrl)
														  , StyleManager.Dimension.Images.PersonList, Shape2D.Circle);
				listItemTileConfiguration.LeftSideImage.PlaceholderImageResource = "ProfileImageDummy";
				listItemTileConfiguration.LeftSideImageInspectionTitle = name;
				listItemTileConfiguration.LeftSideImageInspectionEnabled = true;
				var listItem = new ListItemModel
				{
					CellIdentifier = TileIdentifier.ListItem.ToString(),
					TileConfiguration = listItemTileConfiguration,
					Title = name,
					Subtitle = "Ass. træner",
					Section = new SectionInfo { Title = sectionTitle, IsFirstItem = isFirst },
					SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = false, Title = sectionTitle },
					ShowVisualClickEffect = false
				};
				items.Add(listItem);

				isFirst = false;
			}

			return items;
		}

		/// <summary>
		/// Lists national-team players sorted by shirt number, with players lacking a number last
		/// and ties ordered by full name. The first and last players are flagged for section
		/// layout, and each row's payload is the player DTO.
		/// </summary>
		private List<ListItemModel> GetPlayers()
		{
			var items = new List<ListItemModel>();
			List<NTeamMatchPlayerDTO> players = Match.National.Players;

			// This rewrites ShirtNumber on the match's own player objects: a number of zero or
			// less becomes 1000 so that those players sort after every real number. Example:
			// numbers 7, 0 and 3 become 7, 1000 and 3, giving the order 3, 7, then the unnumbered
			// player.
			players.ForEach(x => x.ShirtNumber = x.ShirtNumber > 0 ? x.ShirtNumber : 1000);
			players = players.OrderBy(x => x.ShirtNumber).ThenBy(x => x.Player.FullName()).ToList();

			if(players.NotNullAndAny())
			{
				var first = players.First();
				// First and last are matched by reference, so a single-player list marks that one
				// player as both first and last.
				var last = players.Last();
				players.ForEach(x =>
				{
					var sectionTitle = "Spillere";

					// Configure the tile
					var listItemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
					{
						ShowVisualClickEffect = true,
						TitleFontSize = 14,
						TitleFontWeight = MontserratFontWeight.Bold,
                        TileBackgroundColor = StyleManager.AppColor.White.ColorInfo
                    };
					listItemTileConfiguration.WaistUpPortrait = true;
					listItemTileConfiguration.SetLeftSideImage(new ImageReference(x.Player.ProfileImageUrl, ImageReference.ReferenceType.RemoteUrl)
															  , StyleManager.Dimension.Images.PersonList, Shape2D.Circle);
					listItemTileConfiguration.LeftSideImage.PlaceholderImageResource = "ProfileImageDummy";
					listItemTileConfiguration.LeftSideImageInspectionTitle = x.Player.FullName();
					listItemTileConfiguration.LeftSideImageInspectionEnabled = true;
					var listItem = new ListItemModel
					{
						CellIdentifier = TileIdentifier.ListItem.ToString(),
						TileConfiguration = listItemTileConfiguration,
						Title = x.Player.FullName(),
						Section = new SectionInfo { Title = sectionTitle, IsFirstItem = x == first, IsLastItem = x == last },
						SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = false, Title = sectionTitle },
						ShowChevron = true,
						ShowVisualClickEffect = true,
						LeftAccessories = new[] {  ListItemAccessoryConfiguration.LabelAccessory(x.ShirtNumber == 1000 ? "" : x.ShirtNumber.ToString(), 14, SystemFontWeight.Regular
						                        , TextAlignment.Right, 25, 0) },
						Payload = x
					};
					items.Add(listItem);
				});
			}

			return items;
		}

        /// <summary>
        /// Derives the confirmation label from RefMatchInfo. A non-zero MatchConfirmed gives the
        /// confirmed text with date and time, a pending ShowConfirmButton gives the prompt, and
        /// otherwise the label is null, which keeps the tile out of InitTileModels.
        /// </summary>
        private void UpdateConfirmation()
        {
            if (RefMatchInfo.MatchConfirmed.Ticks > 0)
            {
                // "d/M" gives day and month without leading zeros, so day 5 of month 3 renders as
                // 5/3; in .NET the "/" is the current culture's date separator.
                var date = RefMatchInfo.MatchConfirmed.ToString("d/M");
                // "HH:mm" is the 24-hour clock, so quarter past two in the afternoon renders as
                // 14:15.
                var time = RefMatchInfo.MatchConfirmed.ToString("HH:mm");
                ConfirmationText = "Påsætning bekræftet d. " + date + " kl. " + time;
            }
            else if (RefMatchInfo.ShowConfirmButton)
            {
                ConfirmationText = "Bekræft påsætningen";
            }
            else
            {
                ConfirmationText = null;
            }
        }
		/// <summary>
		/// Joins each team's shirt, trousers and socks names with dashes, putting home on the first
		/// line and away on the second. Missing pieces are skipped, and when both sides end up
		/// blank the localized "not_specified" text is returned.
		/// </summary>
		public string GetClothesString(TeamClothesDTO clothes)
		{
            string output1 = "";
			if(clothes.HomeShirt != null)
			{
				output1 += clothes.HomeShirt.Name + "-";
			}
			if(clothes.HomeTrousers != null)
			{
				output1 += clothes.HomeTrousers.Name + "-";
			}
			if(clothes.HomeSocks != null)
			{
				output1 += clothes.HomeSocks.Name + "-";
			}
			// The trailing dash is trimmed because each present piece adds one; for example, shirt
			// "A" and socks "B" with no trousers give "A-B-" and then "A-B".
			output1 = output1.TrimEnd('-');

            string output2 = "";
			if(clothes.AwayShirt != null)
			{
				output2 += clothes.AwayShirt.Name + "-";
			}
			if(clothes.AwayTrousers != null)
			{
				output2 += clothes.AwayTrousers.Name + "-";
			}
			if(clothes.AwaySocks != null)
			{
				output2 += clothes.AwaySocks.Name + "-";
			}
			output2 = output2.TrimEnd('-');

            var clothesString = "";

            // When only one side has any clothes its text is returned alone, with no empty line
            // for the other side.
            if(output1.HasVisibleCharacters() && output2.HasVisibleCharacters())
            {
                clothesString = $"{output1}{Environment.NewLine}{output2}";
            }
            else if(output1.HasVisibleCharacters())
            {
                clothesString = output1;
            }
            else if(output2.HasVisibleCharacters())
            {
                clothesString = output2;
            }
			return !clothesString.IsNullEmptyOrWhiteSpace() ? clothesString : TXT.Get("not_specified");
		}


//*******************************************************
// Actionbutton methods
//*******************************************************

        private void PoolButtonAction(PoolViewModel.PageNodeFlag entryPage)
        {
			// Opens the pool page at the requested entry page. It focuses on TeamId only when that
			// team plays in this match, and falls back to the plain row and pool otherwise.
			RowPoolTeamModel team;
			// The team ids on the match are strings, so TeamId is compared in its string form; for
			// example, TeamId 42 matches a HomeTeamId of "42".
			if(TeamId.HasValue && (TeamId.ToString() == Match.HomeTeamId || TeamId.ToString() == Match.AwayTeamId))
			{
				team = new RowPoolTeamModel(Match.RowId, Match.PoolId, TeamId.Value);
			}
			else
			{
				team = RowPoolTeamModel.FromRowPoolModel(new RowPoolModel(Match.RowId, Match.PoolId));
			}
			RequestPage(new PoolViewModel.PoolPageRequest(team, entryPage, PagePresentationMode.Push));
        }

        /// <summary>
        /// Opens the team card page for this match.
        /// </summary>
        private void TeamCardButtonAction()
        {
            RequestOpenTeamCard(new TeamCardPageRequest(Match));
		}
        /// <summary>
        /// Opens the organizer club's page for Match.OrganizerId; the button is only offered when
        /// that id is positive.
        /// </summary>
        private void OrganizerButtonAction()
        {
			RequestPage(new ClubPageRequest(Match.OrganizerId, 3));
        }
        /// <summary>
        /// Hands the stadium's name, coordinates and address parts to the map request that backs
        /// the directions button.
        /// </summary>
        private void MapButtonAction()
        {
            RequestMap(new MapModel()
			{
				LocationName = Match.StadiumName,
				Latitude = Match.StadiumLatitude,
				Longitude = Match.StadiumLongitude,
				Address = Match.StadiumAddress,
				ZipCity = Match.StadiumZipCity,
				City = Match.StadiumCity,
				Zip = Match.StadiumZip
			});
        }

		/// <summary>
		/// Opens the fullscreen viewer with every stadium image that has a positive Id, as remote
		/// URLs. Nothing opens when no image qualifies.
		/// </summary>
		private void FieldOverviewButtonAction()
		{
			List<ImageReference> refs = new List<ImageReference>();
			foreach(StadiumImageModel image in Match.StadiumImages.Where(x => x.Id > 0))
			{
				refs.Add(new ImageReference
				{
					Name = image.Name,
					Reference = image.ImageUrl,
					Type = ImageReference.ReferenceType.RemoteUrl
				});
			}

			if(refs.NotNullAndAny())
			{
				RequestFullscreenImages(refs);
			}
		}

        /// <summary>
        /// Opens a text editor prefilled with the current stadium comment, or with an empty text
        /// when there is none. Submitting assigns the text to StadiumComment, whose setter saves it
        /// to the server and, on success, rebuilds the tiles.
        /// </summary>
        private void CommentButtonAction()
        {
            var hasComment = RefMatchInfo.StadiumComment != null && RefMatchInfo.StadiumComment.Comment.HasVisibleCharacters();
			TextEditPageViewInteraction vi = new TextEditPageViewInteraction()
            {
                // Generic settings
                ViewTitle = "Kommentar",
                ViewSubtitle = "",
				PresentedCloseButtonMode = PresentedPageCloseButtonMode.Submit,
                Save = (text) => { StadiumComment = text; },
                InputConfiguration = new TextInputConfiguration()
                                        .SetInitialText(hasComment ? RefMatchInfo.StadiumComment.Comment : "")
                                        .SetPlaceholder("Skriv en kommentar til spillestedet")
                                        .SetNumeric(false)
                                        .SetPresentationMode(PagePresentationMode.Present)
            };

			// Sentence capitalization is set after construction because it is a property of the
			// input configuration rather than a builder call.
			vi.InputConfiguration.TextCapitalization = TextCapitalization.Sentences;

			// The editor runs through the view interaction, and its Save callback fires only when
			// the user submits.
			StartViewInteraction(vi);
        }
    }
}
