/*
 * Builds location list tiles whose action bar is a horizontal icon-button group with top-edge and
 * middle separators. Each factory adds a map, phone or matches button only for a callback that is
 * non-null, in that order, then wraps the array in a ButtonGroupConfiguration. Handlers are
 * closures: they build the MapModel, phone list or match-program settings only when pressed, so
 * they read stadium properties as they are at click time. The IndexPath-based CreateStadium
 * overload also fills the given ListItemModel.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Maps;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class LocationListItemTileConfiguration : ListItemTileConfiguration
	{
		/// <summary>
		/// Both constructors turn on SelectableLabelText, so every tile made by the factories here
		/// has it.
		/// </summary>
		public LocationListItemTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
			SelectableLabelText = true;
		}

		public LocationListItemTileConfiguration (TileIdentifier identifier, AlreTor.BLL.Drawing.ColorInfo cellBackgroundColor)
			: base (identifier, cellBackgroundColor)
		{
			SelectableLabelText = true;
		}

		/// <summary>
		/// ShowVisualClickEffect is set false here. With a null mapButtonAction the tile still gets
		/// a ButtonGroupConfiguration, built from an empty button array.
		/// </summary>
		public static LocationListItemTileConfiguration Create (string name, string address, string city, string zip, Action<MapModel> mapButtonAction = null)
		{			
			var rowConfig = new LocationListItemTileConfiguration (TileIdentifier.LocationListItem) {
				ShowVisualClickEffect = false
			};

			var allButtons = new List<ButtonConfiguration> ();

			//// Add map button ////
			if (mapButtonAction != null) {
				allButtons.Add (new ButtonConfiguration ()
					.SetText ("Kort")
					.SetIconBundleResource ("Maps_80")
					.SetIconSize (ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor (StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetButtonAction (() => {
						// The strings are captured from the parameters, so the MapModel carries
						// the values passed to Create and has no coordinates.
						mapButtonAction?.Invoke (new MapModel { 
							LocationName = name,
							Address = address,
							City = city,
							Zip = zip
						});
				}));
			}				

			//// Set buttons////
			rowConfig.ActionButtonGroup = new ButtonGroupConfiguration (ButtonGroupConfiguration.ButtonTypes.SSIconButton, AlreTor.BLL.Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, allButtons.ToArray ());

			return rowConfig;
		}

		/// <summary>
		/// Forwards to Create with an empty string as the location name.
		/// </summary>
		public static LocationListItemTileConfiguration Create (string address, string city, string zip, Action<MapModel> mapButtonAction = null) => Create ("", address, city, zip, mapButtonAction);

		// Alt efter kald, injiceres forskellige properties
		public ButtonGroupConfiguration ActionButtonGroup { get; set; }

		public Stadium StadiumModel { get; set; }

		/// <summary>
		/// Writes into listItemModel as well: Title becomes stadium.Name, TileConfiguration gets
		/// the new configuration, and TextDetails gets up to two rows.
		/// UnderlyingViewModelProviderId is copied onto the tile and each button. The button group
		/// is set on the configuration cast from listItemModel.Extras, which must hold a
		/// LocationListItemTileConfiguration. That object is returned, with the list item as the
		/// group's Payload.
		/// </summary>
		public static LocationListItemTileConfiguration CreateStadium (ListItemModel listItemModel, Stadium stadium, string viewModelProviderId, Action<MapModel> mapButtonClicked=null, Action<IndexPath> phoneButtonClicked=null, Action<IndexPath> matchButtonClicked=null)
		{
			var rowConfig = new LocationListItemTileConfiguration (TileIdentifier.LocationListItem) {
				StadiumModel = stadium,
				ShowVisualClickEffect = false,
				UnderlyingViewModelProviderId = viewModelProviderId,
			};

			listItemModel.Title = stadium.Name;
			listItemModel.TileConfiguration = rowConfig;

			var txtRows = new List<TextRow> ();

			// First row: the address alone, or "address, local city" when LocalCity has visible
			// characters. For example, Address "Vej 1" and LocalCity "Nord" give "Vej 1, Nord". No
			// row is added when Address lacks visible characters.
			if (stadium.Address.HasVisibleCharacters ())				
				txtRows.Add (new TextRow (stadium.LocalCity.HasVisibleCharacters () ? $"{stadium.Address}, {stadium.LocalCity}" : stadium.Address));

			// Needs both Zip and City: Zip "1000" with City "By" gives "1000 By". If either is
			// missing no row is added, so TextDetails may be empty.
			if (stadium.Zip.HasVisibleCharacters () && stadium.City.HasVisibleCharacters ())
				txtRows.Add (new TextRow ($"{stadium.Zip} {stadium.City}"));

			listItemModel.TextDetails = txtRows.ToArray ();

			// 3. Build buttons
			var rc = ((LocationListItemTileConfiguration)listItemModel.Extras);


			var allButtons = new List<ButtonConfiguration> ();

			//// Add map button ////
			if (mapButtonClicked != null) {
				allButtons.Add (new ButtonConfiguration ()
					.SetText ("Kort")
					.SetIconBundleResource ("Maps_80")
					.SetIconSize (ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor (StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetUnderlyingViewModelProviderId (viewModelProviderId)
					.SetButtonAction ((ip) => {
						// Unlike in Create, this MapModel carries the stadium's latitude and
						// longitude as well as its address fields.
						mapButtonClicked?.Invoke (new AlreTor.BLL.Maps.MapModel {
							LocationName = stadium.Name,
							Latitude = stadium.Latitude,
							Longitude = stadium.Longitude,
							Address = stadium.Address,
							City = stadium.City,
							Zip = stadium.Zip
						});
					}, listItemModel.IndexPath));
			}

			// The button is built even when the stadium has no phone number, and is disabled then
			// through HasPhoneNumber. Its handler forwards the index path it receives, not a phone
			// list.
			if (phoneButtonClicked != null) {
				allButtons.Add (new ButtonConfiguration ()
					.SetIdentifier ("phone")
					.SetText ("Telefon")
					.SetIconBundleResource ("ic_phone_white_36pt")
					.SetIconSize (ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor (StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetUnderlyingViewModelProviderId (viewModelProviderId)
					.SetEnabled (StadiumDTOExtensions.HasPhoneNumber (stadium))
					.SetButtonAction ((ip) => {
						phoneButtonClicked?.Invoke (ip);       
					}, listItemModel.IndexPath));
			}

			if (matchButtonClicked != null) {
				allButtons.Add (new ButtonConfiguration ()
					.SetText ("Kampe")
					.SetIconBundleResource ("MO_Ball_80")
					.SetIconSize (ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor (StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetUnderlyingViewModelProviderId (viewModelProviderId)
					.SetButtonAction ((ip) => {
						matchButtonClicked?.Invoke (ip);
					}, listItemModel.IndexPath));
			}

			//// Set buttons////
			rc.ActionButtonGroup = new ButtonGroupConfiguration (ButtonGroupConfiguration.ButtonTypes.SSIconButton, AlreTor.BLL.Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, allButtons.ToArray ());
			rc.ActionButtonGroup.Payload = listItemModel;

			return rc;
		}

		/// <summary>
		/// Variant without a ListItemModel. Its handlers take no index path and receive ready-made
		/// values: a MapModel, the stadium's phone numbers, or a match-program setup of kind
		/// ByStadium.
		/// </summary>
		public static LocationListItemTileConfiguration CreateStadium (Stadium stadium, Action<MapModel> mapButtonAction = null, Action<string[]> phoneButtonAction = null, Action<UnifiedMatchProgramConfiguration> matchButtonAction = null)
		{			
			var rowConfig = new LocationListItemTileConfiguration (TileIdentifier.LocationListItem) {
				ShowVisualClickEffect = false
			};

			var allButtons = new List<ButtonConfiguration> ();

			//// Add map button ////
			if (mapButtonAction != null) {
				allButtons.Add (new ButtonConfiguration ()
					.SetText ("Kort")
					.SetIconBundleResource ("Maps_80")
					.SetIconSize (ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor (StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetButtonAction (() => {
						mapButtonAction.Invoke (new MapModel { 
							LocationName = stadium.Name,
							Latitude = stadium.Latitude,
							Longitude = stadium.Longitude,
							Address = stadium.Address,
							City = stadium.City,
							Zip = stadium.Zip
						});
					}));
			}

			//// Add phone button ////
			if (phoneButtonAction != null) {
				allButtons.Add (new ButtonConfiguration ()
					.SetText ("Telefon")
					.SetIconBundleResource ("ic_phone_white_36pt")
					.SetIconSize (ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor (StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetEnabled (StadiumDTOExtensions.HasPhoneNumber (stadium))
					.SetButtonAction (() => {
						phoneButtonAction.Invoke (StadiumDTOExtensions.PhoneNumbers (stadium));       
					}));
			}

			//// Add matches button ////
			if (matchButtonAction != null) {
				allButtons.Add (new ButtonConfiguration ()
					.SetText ("Kampe")
					.SetIconBundleResource ("MO_Ball_80")
					.SetIconSize (ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor (StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetButtonAction (() => {
						// Built fresh on each press, so every handler call gets its own
						// configuration.
						matchButtonAction.Invoke (new UnifiedMatchProgramConfiguration { 
							MatchProgramKind = MatchProgramKind.ByStadium, 
							StadiumID = stadium.Id.ToInt (),
							ViewTitle = TXT.MatchProgram,
							ViewSubtitle = stadium.Name
						});
					}));
			}

			//// Set buttons////
			rowConfig.ActionButtonGroup = new ButtonGroupConfiguration (ButtonGroupConfiguration.ButtonTypes.SSIconButton, AlreTor.BLL.Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, allButtons.ToArray ());

			return rowConfig;
		}
	}
}
