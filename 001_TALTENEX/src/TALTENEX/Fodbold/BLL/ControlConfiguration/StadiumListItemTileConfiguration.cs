/*
 * Builds the display configuration for a stadium row in a list. The row has up to two address
 * detail lines and a horizontal group of icon buttons for map, phone and match program. The first
 * Create overload also fills a ListItemModel and ties each button to the row's index path and
 * view-model provider. The second takes only a Stadium and passes finished values to its
 * callbacks. In both, a button exists only when its callback is given, so the group holds zero to
 * three buttons. StadiumListItemTileView reads ActionButtonGroup and StadiumModel when it draws
 * and refreshes the tile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Maps;
using AlreTor.BLL.Media;
using AlreTor.BLL.ViewModels;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class StadiumListItemTileConfiguration : ListItemTileConfiguration
    {
        #region Constructors

        /// <summary>
        /// Both constructors switch SelectableLabelText on, so every instance, including those made
        /// by Create, starts with it set.
        /// </summary>
        public StadiumListItemTileConfiguration(TileIdentifier identifier) : base(identifier)
        {
            SelectableLabelText = true;
        }

        public StadiumListItemTileConfiguration(TileIdentifier identifier, ColorInfo cellBackgroundColor) : 
            base(identifier, cellBackgroundColor)
        {
            SelectableLabelText = true;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Set by both Create overloads; StadiumListItemTileView adds its bottom button row only
        /// when this is not null.
        /// </summary>
        public ButtonGroupConfiguration ActionButtonGroup { get; set; }

        /// <summary>
        /// Set by the first Create overload and overwritten on each
        /// StadiumListItemTileView.UpdateTile; the second overload leaves it null.
        /// </summary>
        public Stadium StadiumModel { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Fills listItemModel in place and returns the object read from its Extras, which must
        /// hold a StadiumListItemTileConfiguration for the cast to succeed. The buttons are
        /// attached to that object, and leaving out any callback removes its button.
        /// </summary>
        public static StadiumListItemTileConfiguration Create(
            ListItemModel listItemModel,
            Stadium stadium, 
            string viewModelProviderId, 
            Action<MapModel> mapButtonClicked = null,
            Action<IndexPath> phoneButtonClicked = null, 
            Action<IndexPath> matchButtonClicked = null)
        {
            var configuration = 
                 new StadiumListItemTileConfiguration(TileIdentifier.StadiumListItem)
                {
                    StadiumModel = stadium,
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = viewModelProviderId,
                };
            listItemModel.Title = stadium.Name;
            listItemModel.TileConfiguration = configuration;

            // Set details
            var details = new List<TextRow>();
            // The first detail row is the address, with the local city appended after a comma when
            // it has visible characters. Address "Skolevej 2" with LocalCity "Vest" gives
            // "Skolevej 2, Vest"; with no visible address, the local city is not shown at all.
            if (stadium.Address.HasVisibleCharacters())
            {
                details.Add(new TextRow( 
                    stadium.LocalCity.HasVisibleCharacters()
                        ? stadium.Address + ", " + stadium.LocalCity 
                        : stadium.Address));
            }

            // The postal row needs both parts: a zip without a city, or the reverse, drops the
            // whole row. Zip "1234" with City "By" gives "1234 By".
            if (stadium.Zip.HasVisibleCharacters() && 
                stadium.City.HasVisibleCharacters())
            {
                details.Add(new TextRow(stadium.Zip + " "+ stadium.City ));
            }

            // When no field is visible this is an empty array, not null.
            listItemModel.TextDetails = details.ToArray();

            // Action buttons
            var lic = (StadiumListItemTileConfiguration)listItemModel.Extras;
            var actionButtons = new List<ButtonConfiguration>();

            // Buttons are appended in a fixed order (map, phone, matches), so their positions
            // shift when a callback is omitted.
            if (mapButtonClicked != null)
            {
                // The MapModel is built inside the click handler from the captured stadium, so it
                // carries the stadium's values at click time.
                actionButtons.Add(new ButtonConfiguration()
                         .SetText("Kort")
                         .SetIconBundleResource("Maps_80")
                         .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                         .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                         .SetUnderlyingViewModelProviderId(viewModelProviderId)
                         .SetButtonAction(path =>
                         { mapButtonClicked?.Invoke(new MapModel()
                         {
                             LocationName = stadium.Name,
                             Latitude = stadium.Latitude,
                             Longitude = stadium.Longitude,
                             Address = stadium.Address,
                             City = stadium.City,
                             Zip = stadium.Zip,
                         }); }, listItemModel.IndexPath));
            }

            if (phoneButtonClicked != null)
            {
                // StadiumListItemTileView.UpdateTile looks for the "phone" identifier to recompute
                // the enabled state. The button starts enabled only when this stadium has a phone
                // number.
                actionButtons.Add(new ButtonConfiguration()
                    .SetIdentifier("phone")
                    .SetText("Telefon")
                    .SetIconBundleResource("ic_phone_white_36pt")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetUnderlyingViewModelProviderId(viewModelProviderId)
                    .SetEnabled(stadium.HasPhoneNumber())
                    .SetButtonAction(path =>
                    {
                        phoneButtonClicked?.Invoke(path);
                    }, listItemModel.IndexPath));
            }

            if (matchButtonClicked != null)
            {
                actionButtons.Add(new ButtonConfiguration()
                .SetText("Kampe")
                .SetIconBundleResource("MO_Ball_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetUnderlyingViewModelProviderId(viewModelProviderId)
                .SetButtonAction(path => 
                { matchButtonClicked?.Invoke(path); }, listItemModel.IndexPath));
            }


            // The group goes onto the object taken from Extras and carries the list item model
            // itself as Payload.
            lic.ActionButtonGroup = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                actionButtons.ToArray())
            { Payload = listItemModel, };

            return lic;
        }


        /// <summary>
        /// No title, detail rows, provider id or payload are set, and StadiumModel stays null. The
        /// map callback gets a MapModel, the phone callback the stadium's phone numbers and the
        /// match callback a match-program configuration.
        /// </summary>
        public static StadiumListItemTileConfiguration Create(
            Stadium stadium,
            Action<MapModel> mapButtonAction = null,
            Action<string[]> phoneButtonAction = null,
            Action<UnifiedMatchProgramConfiguration> matchButtonAction = null)
        {
            // Action buttons
            var configuration = new StadiumListItemTileConfiguration(TileIdentifier.StadiumListItem)
                                {
                                    ShowVisualClickEffect = false,
                                };

            var actionButtons = new List<ButtonConfiguration>();

            if (mapButtonAction != null)
            {
                actionButtons.Add(new ButtonConfiguration()
                    .SetText("Kort")
                    .SetIconBundleResource("Maps_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetButtonAction(path => mapButtonAction.Invoke(new MapModel()
                    {
                        LocationName = stadium.Name,
                        Latitude = stadium.Latitude,
                        Longitude = stadium.Longitude,
                        Address = stadium.Address,
                        City = stadium.City,
                        Zip = stadium.Zip,
                    })));
            }

            if (phoneButtonAction != null)
            {
                // Enabled is fixed at creation from HasPhoneNumber, while PhoneNumbers() is read
                // again on each click.
                actionButtons.Add(new ButtonConfiguration()
                        .SetText("Telefon")
                        .SetIconBundleResource("ic_phone_white_36pt")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetEnabled(stadium.HasPhoneNumber())
                        .SetButtonAction(path => phoneButtonAction.Invoke(stadium.PhoneNumbers())));
            }

            if (matchButtonAction != null)
            {
                // The match program is filtered by this stadium: kind ByStadium, StadiumID from
                // Id.ToInt(), the fixed match-program title and the stadium name as subtitle.
                actionButtons.Add(new ButtonConfiguration()
                        .SetText("Kampe")
                        .SetIconBundleResource("MO_Ball_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetButtonAction(path => 
                        matchButtonAction.Invoke(new UnifiedMatchProgramConfiguration
                        {
                            MatchProgramKind = MatchProgramKind.ByStadium,
                            StadiumID = stadium.Id.ToInt(),
                            ViewTitle = TXT.MatchProgram,
                            ViewSubtitle = stadium.Name,
                        })));
            }


            // Unlike the first overload, the group is stored on the configuration created here and
            // has no Payload.
            configuration.ActionButtonGroup = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                actionButtons.ToArray());

            return configuration;
        }

        #endregion
    }
}
