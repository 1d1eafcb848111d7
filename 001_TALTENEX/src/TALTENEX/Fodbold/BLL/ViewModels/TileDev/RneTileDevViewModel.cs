/*
 * Shows one info box tile under a slim page header titled "InfoBoxTile Test". On first resume the
 * header is built here, and building it also publishes the tiles. Then base.OnAssociatedViewResume
 * runs the shared first-resume steps of TileDevViewModelBase. The tile's text joins a localized
 * prefix with the logged-in local person's full name. The tile also carries two small ghost-style
 * buttons.
 */
using System.Collections.Generic;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels.TileDev
{
    public class RneTileDevViewModel: TileDevViewModelBase
    {
        public RneTileDevViewModel()
        {
            ViewTitle = "InfoBoxTile Test";
        }

		public override void OnAssociatedViewResume(bool firstResume)
		{
			if (firstResume)
			{
				// Header setup goes first because InitPageHeaderItems ends by calling InitTiles,
				// so header and tiles are filled together before the base resume logic runs.
				InitPageHeaderItems();
			}
			base.OnAssociatedViewResume(firstResume);
		}

		protected override void InitPageHeaderItems()
		{
			PageHeaderItems = new List<TileModel>
			{
				new TileModel
				{
					CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
					Extras = new SlimPageHeaderConfiguration
					{
						Title = ViewTitle
					}
				}
			};
			// Unlike the base version, this override also fills the tiles, so any call that
			// rebuilds the header republishes the tiles too.
			InitTiles();
		}

		public override void InitTiles()
		{
			// Outer list is sections and inner list is items, the shape PublishTiles expects; here
			// there is one section with a single tile.
			var listItems = new List<List<ListItemModel>>
			{
				new List<ListItemModel>
				{
					new ListItemModel
					{
						// The payload is the localized "contact_person_for" text followed directly
						// by AuthorizationUtils.LocalPerson.FullName, with no separator added in
						// code.
						CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
						Payload = TXT.Get("contact_person_for") + AuthorizationUtils.LocalPerson.FullName,
						TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
						{
							AlignLabelAccordingToLeftSideAccessories = false,
							ShowVisualClickEffect = false,
							UnderlyingViewModelProviderId = RuntimeID,
							TileBackgroundColor = StyleManager.AppColor.LightGray.ColorInfo,
							IconImageVerticalAlignment = Alignment.Top,
							DetailTextColor = StyleManager.AppColor.DarkGray.ColorInfo,
							DetailFontSize = StyleManager.AppFont.Body.Size,
							DetailFontWeight = MontserratFontWeight.Light,
							LeftSideImage = new AlreTor.BLL.Media.ImageReference("Info_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource),
							LeftSideImageSize = StyleManager.Dimension.Images.InfoBoxIcon,
							ActionButtonConfigurations = new ButtonConfiguration[]
								{
									new ButtonConfiguration()
										.SetText("Knap 1")
										.SetIconBundleResource("Email_80")
										.SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeSmall)
										.SetSize(SizeCategory.Normal)
										.SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
										.SetButtonAction(ip => { }),
									new ButtonConfiguration()
										.SetText("Knap 2")
										.SetIconBundleResource("Info_80")
										.SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeSmall)
										.SetSize(SizeCategory.Normal)
										.SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
										.SetButtonAction(ip => { }),
								},
						},
					}
				}
			};
			// PublishTiles flags the section edges and numbers the items before assigning
			// SectionedListItems.
			PublishTiles(listItems);
        }
    }
}
