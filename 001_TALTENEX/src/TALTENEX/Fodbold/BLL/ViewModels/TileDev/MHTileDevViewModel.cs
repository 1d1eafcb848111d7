/*
 * Builds the tile lists for a development page by assembling nested lists of ListItemModel and
 * handing them to PublishTiles. Each outer list holds sections, each inner list holds that
 * section's rows, and each row's SectionInfo carries the title of the section it sits in.
 * InitPageHeaderItems picks the header tiles by PageMode. InitTiles publishes two sections of club
 * rows, and the private InitTiles2, InitTiles3 and InitTiles4 each build and publish a different
 * layout: collapsible sections, a single ad row, or a form with a bottom button group. Helper
 * methods produce web tiles from a URL or HTML picked by number, divider rows and picker rows.
 */
namespace TALTENEX.Fodbold.BLL.ViewModels.TileDev;

using System;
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
using AlreTor.BLL.Net;

public class MHTileDevViewModel : TileDevViewModelBase
{
	/// <summary>
	/// These URL constants are what GetWebTileTestUrl returns. Because they start with "http",
	/// GetWebTile loads them as addresses rather than as markup.
	/// </summary>
	private const string SSWebView_url_short = "https://files.example/testpages/sswebview-short.html";
	private const string SSWebView_url_medium = "https://files.example/testpages/sswebview-medium.html";
	private const string SSWebView_url_long = "https://files.example/testpages/sswebview-long.html";
	private const string SSWebView_url_dr_1 = "https://www.dr.dk/";
	private const string SSWebView_url_dr_2 = "https://www.dr.dk/sporten/fodbold/landsholdet/danmark-slaar-nordirland-1-0-og-topper-em-kvalifikationsgruppe";

	/// <summary>
	/// These HTML strings share one head, with a viewport that allows zoom up to 10 and a system
	/// font stack. Their bodies grow longer in the order short, medium, normal, long by repeating
	/// the same paragraphs. They do not start with "http", so GetWebTile passes them to SetHtml.
	/// </summary>
	private const string SSWebView_html_short = "<html> <head> <meta charset='utf-8'> <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=10'> <style> html * { font-family: system-ui, -apple-system, BlinkMacSystemFont, ' Segoe UI', Roboto, Oxygen, Ubuntu, Cantarell, 'Open Sans', 'Helvetica Neue', sans-serif; } </style> </head> <body> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Tys...</p> </body> </html>";
	private const string SSWebView_html_medium = "<html> <head> <meta charset='utf-8'> <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=10'> <style> html * { font-family: system-ui, -apple-system, BlinkMacSystemFont, ' Segoe UI', Roboto, Oxygen, Ubuntu, Cantarell, 'Open Sans', 'Helvetica Neue', sans-serif; } </style> </head> <body> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> </body> </html>";
	private const string SSWebView_html_normal = "<html> <head> <meta charset='utf-8'> <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=10'> <style> html * { font-family: system-ui, -apple-system, BlinkMacSystemFont, ' Segoe UI', Roboto, Oxygen, Ubuntu, Cantarell, 'Open Sans', 'Helvetica Neue', sans-serif; } </style> </head> <body> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager igen: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> </body> </html>";
	private const string SSWebView_html_long = "<html> <head> <meta charset='utf-8'> <meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=10'> <style> html * { font-family: system-ui, -apple-system, BlinkMacSystemFont, ' Segoe UI', Roboto, Oxygen, Ubuntu, Cantarell, 'Open Sans', 'Helvetica Neue', sans-serif; } </style> </head> <body> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager igen: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager igen: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p style='font-size: 24px;'>- Antal mål</p> <p>- Antal mål2</p> <p>Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> <p>Gentager igen: Hvis antallet af spillere ikke går op, kan børnene selv spille kamp, mens du tager et par stykker til side for at øve driblinger eller sparketeknik, mens du tager et par stykker til side for at øve driblinger eller sparketeknik.</p> </body> </html>";

	/// <summary>
	/// Nothing is set up here; the page content comes from the InitPageHeaderItems and InitTiles
	/// overrides.
	/// </summary>
	public MHTileDevViewModel()
	{

	}

	/// <summary>
	/// In PagerChild mode the base class supplies the header. Every other mode replaces it with
	/// this page's own pair of header tiles.
	/// </summary>
	protected override void InitPageHeaderItems()
	{
		switch (PageMode)
		{
			case PageMode.PagerChild:
			{
				base.InitPageHeaderItems();
				break;
			}
			default:
			{
				// List order is display order: the floating header titled with ViewTitle comes
				// first, then the content header on a gray background.
				var pageHeaderItems = new System.Collections.Generic.List<TileModel>();
				pageHeaderItems.Add(new TileModel
				{
					CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
					Extras = new PageHeaderConfiguration
					{
						Title = ViewTitle
					}
				});

				pageHeaderItems.Add(new TileModel
				{
					CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
					CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
				});

				// PageHeaderItems is assigned only once the list is complete, so it never holds a
				// half-built header.
				PageHeaderItems = pageHeaderItems;
				break;
			}
		}
	}

	/// <summary>
	/// Logs the selection, runs the row's ClickAction when one is set, and then shows the row's
	/// title as a toast.
	/// </summary>
	public override void OnAssociatedListItemSelected(ListItemModel listItem)
	{
		System.SSLogger.Log("OnAssociatedListItemSelected");
		if (listItem.ClickAction != null)
		{
			listItem.ClickAction.Invoke();
		}
		 // The toast appears whether or not the row had a ClickAction.
		 ShowToast(listItem.Title);
	}

	/// <summary>
	/// Publishes two sections of two club rows each. All four rows share one configuration: a
	/// remote logo reference with the "ClubLogoDummy" fallback name, sized from the style
	/// dimensions, vertically centred, 20 from the left edge, with no click effect. Each row sets
	/// UnderlyingViewModelProviderId to this instance's RuntimeID.
	/// </summary>
	public override void InitTiles()
	{
		#region 2 sections

		// The outer list is the sequence of sections, and each inner list holds one section's
		// rows.
		var sections1 = new System.Collections.Generic.List<System.Collections.Generic.List<ListItemModel>>();
		sections1.Add(new System.Collections.Generic.List<ListItemModel>()
		{
			new ListItemModel
			{
				// Only Title and the section title differ between rows. A row's SectionInfo title
				// should match the other rows in its inner list so the section has one heading.
				Title = "Klub 1",
				Subtitle = "Detaljer",
				CellIdentifier = TileIdentifier.ListItem.ToString(),
				CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
				Section = new SectionInfo
				{
					Title = "Spilleberettigelse – Sektion 1"
				},
				TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					UnderlyingViewModelProviderId = this.RuntimeID,
					ShowVisualClickEffect = false,
					LeftSideImage = new ImageReference("1234", ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
					LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
					LeftSideImageVerticalAlignment = AlreTor.BLL.Alignment.Center,
					LeftSideImageLeftMargin = 20
				}
			},
			new ListItemModel
			{
				Title = "Klub 2",
				Subtitle = "Detaljer",
				CellIdentifier = TileIdentifier.ListItem.ToString(),
				CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
				Section = new SectionInfo
				{
					Title = "Spilleberettigelse – Sektion 1"
				},
				TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					UnderlyingViewModelProviderId = this.RuntimeID,
					ShowVisualClickEffect = false,
					LeftSideImage = new ImageReference("1234", ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
					LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
					LeftSideImageVerticalAlignment = AlreTor.BLL.Alignment.Center,
					LeftSideImageLeftMargin = 20
				}
			},
		});
		// The second section's rows carry "Sektion 2" in their SectionInfo, matching their own
		// inner list rather than the first one.
		sections1.Add(new System.Collections.Generic.List<ListItemModel>()
		{
			new ListItemModel
			{
				Title = "Klub 3",
				Subtitle = "Detaljer",
				CellIdentifier = TileIdentifier.ListItem.ToString(),
				CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
				Section = new SectionInfo
				{
					Title = "Spilleberettigelse – Sektion 2"
				},
				TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					UnderlyingViewModelProviderId = this.RuntimeID,
					ShowVisualClickEffect = false,
					LeftSideImage = new ImageReference("1234", ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
					LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
					LeftSideImageVerticalAlignment = AlreTor.BLL.Alignment.Center,
					LeftSideImageLeftMargin = 20
				}
			},
			new ListItemModel
			{
				Title = "Klub 4",
				Subtitle = "Detaljer",
				CellIdentifier = TileIdentifier.ListItem.ToString(),
				CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
				Section = new SectionInfo
				{
					Title = "Spilleberettigelse – Sektion 2"
				},
				TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					UnderlyingViewModelProviderId = this.RuntimeID,
					ShowVisualClickEffect = false,
					LeftSideImage = new ImageReference("1234", ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
					LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
					LeftSideImageVerticalAlignment = AlreTor.BLL.Alignment.Center,
					LeftSideImageLeftMargin = 20
				}
			},
		});

		// Publishing happens once, after both sections are fully built.
		PublishTiles(sections1);

		#endregion
	}

	/// <summary>
	/// Publishes eight sections that alternate between four and two rows. Every section header has
	/// two image buttons, and each button opens an alert dialog with a fixed message.
	/// </summary>
	private void InitTiles2()
	{
		var sourceList = new System.Collections.Generic.List<System.Collections.Generic.List<ListItemModel>>();
		// The local function closes over sourceList, so its result depends on how many sections
		// have been added when it is called.
		ListItemModel GetTileModel(string title, string sectionTitle)
		{
			// A section's rows are created before their inner list is added, so rows of section n
			// see Count = n-1. For example, "4.1" sees Count 3 and is collapsible, while "5.1"
			// sees Count 4 and is not. Sections 1–4 are collapsible and 5–8 are not.
			bool collapsible = sourceList.Count < 4;

			// Every section starts in the Collapsed state, even when its collapsible flag is
			// false.
			var model = new ListItemModel
			{
				Title = title,
				Section = new SectionInfo(sectionTitle).SetCollapsible(collapsible).SetCollapsibleState(AlreTor.BLL.ListSectionCollapsibleState.Collapsed),
				SectionHeaderConfiguration = new ListSectionHeaderConfiguration(sectionTitle)
				{
					Accessories =
					[
						ListItemAccessoryConfiguration.ImageButtonAccessory
						(
							new ImageReference("MO_Ball_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo),
							ip => ShowAlertDialog("Ball touched")
						),
						ListItemAccessoryConfiguration.ImageButtonAccessory
						(
							new ImageReference("Stats_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo),
							ip => ShowAlertDialog("Stats touched")
						)
					]
				},
				CellIdentifier = TileIdentifier.ListItem.ToString(),
				ShowChevron = true,
				TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
				{
					ShowVisualClickEffect = true
				},
			};
			return model;
		}

		// The order of these Add calls fixes which sections count as collapsible, so reordering or
		// inserting sections shifts that split.
		sourceList.Add(new System.Collections.Generic.List<ListItemModel>
		{
			GetTileModel("1.1", "Section 1"),
			GetTileModel("1.2", "Section 1"),
			GetTileModel("1.3", "Section 1"),
			GetTileModel("1.4", "Section 1")
		});

		sourceList.Add(new System.Collections.Generic.List<ListItemModel>
		{
			GetTileModel("2.1", "Section 2"),
			GetTileModel("2.2", "Section 2"),
		});

		sourceList.Add(new System.Collections.Generic.List<ListItemModel>
		{
			GetTileModel("3.1", "Section 3"),
			GetTileModel("3.2", "Section 3"),
			GetTileModel("3.3", "Section 3"),
			GetTileModel("3.4", "Section 3")
		});

		sourceList.Add(new System.Collections.Generic.List<ListItemModel>
		{
			GetTileModel("4.1", "Section 4"),
			GetTileModel("4.2", "Section 4")
		});

		sourceList.Add(new System.Collections.Generic.List<ListItemModel>
		{
			GetTileModel("5.1", "Section 5"),
			GetTileModel("5.2", "Section 5"),
			GetTileModel("5.3", "Section 5"),
			GetTileModel("5.4", "Section 5")
		});

		sourceList.Add(new System.Collections.Generic.List<ListItemModel>
		{
			GetTileModel("6.1", "Section 6"),
			GetTileModel("6.2", "Section 6")
		});

		sourceList.Add(new System.Collections.Generic.List<ListItemModel>
		{
			GetTileModel("7.1", "Section 7"),
			GetTileModel("7.2", "Section 7"),
			GetTileModel("7.3", "Section 7"),
			GetTileModel("7.4", "Section 7")
		});

		sourceList.Add(new System.Collections.Generic.List<ListItemModel>
		{
			GetTileModel("8.1", "Section 8"),
			GetTileModel("8.2", "Section 8")
		});

		PublishTiles(sourceList);
	}

	/// <summary>
	/// Builds a row in the "Pickers" section that carries the given NavigationIdentifier as a
	/// string. It shows a chevron and a 25-unit embedded icon tinted football black, 20 from the
	/// left.
	/// </summary>
	private static ListItemModel NewPickerItem(string title, NavigationIdentifier navigation, string icon)
	{
		return new ListItemModel
		{
			Title = title,
			Section = new SectionInfo("Pickers"),
			NavigationIdentifier = navigation.ToString(),
			CellIdentifier = TileIdentifier.ListItem.ToString(),
			ShowChevron = true,
			TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
			{
				LeftSideImage = new AlreTor.BLL.Media.ImageReference(icon, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo),
				LeftSideImageSize = 25,
				LeftSideImageLeftMargin = 20
			},
		};
	}

	/// <summary>
	/// Publishes one section holding a single ad row. The row uses the ad cell identifier, and its
	/// configuration is built with TileIdentifier.ListItem. Its payload is a PageAdsModel of 320 by
	/// 320 with an ad unit id.
	/// </summary>
	private void InitTiles3()
	{
		var sourceList = new System.Collections.Generic.List<System.Collections.Generic.List<ListItemModel>>();

		ListItemModel GetTileModel(string title, string sectionTitle)
		{
			var model = new ListItemModel
			{
				Title = title,
				Section = new SectionInfo(sectionTitle),
				SectionHeaderConfiguration = new ListSectionHeaderConfiguration(sectionTitle),
				CellIdentifier = TileIdentifier.GoogleAds.ToString(),
				ShowChevron = false,
				TileConfiguration = new GoogleAdsListItemTileConfiguration(TileIdentifier.ListItem)
				{
					ShowVisualClickEffect = true
				},
				Payload = new PageAdsModel { AdUnitId = "/AD_UNIT_ID_PLACEHOLDER", Width = 320, Height = 320 }
			};
			return model;
		}

		sourceList.Add(new System.Collections.Generic.List<ListItemModel>{GetTileModel("1.1", "Section 1")});
		PublishTiles(sourceList);
	}

	/// <summary>
	/// Publishes a single section whose only row is the form tile from
	/// GetFormListItemTileView_WithBottomAnchoredButtonGroup.
	/// </summary>
	private void InitTiles4()
	{
		var sourceList = new System.Collections.Generic.List<System.Collections.Generic.List<ListItemModel>>()
		{
			new System.Collections.Generic.List<ListItemModel>{ GetFormListItemTileView_WithBottomAnchoredButtonGroup() }
		};

		PublishTiles(sourceList);
	}

	private ListItemModel GetCollapsedSectionTileModel(string sectionTitle)
	{
		return new ListItemModel
		{
			Section = new SectionInfo(sectionTitle).SetCollapsible(false).SetCollapsibleState(AlreTor.BLL.ListSectionCollapsibleState.Collapsed),
			CellIdentifier = TileIdentifier.CollapsedSection.ToString(),
			TileConfiguration = new ListDividerConfiguration(TileIdentifier.CollapsedSection)
			{
				IsDashed = false,
				LineColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Gray.ColorInfo,
				CellBackgroundColor = ColorInfo.Transparent,
				LineThickness = 2
			}
		};
	}

	/// <summary>
	/// Maps a test number to a URL. Numbers 1 to 7 are listed and any other value falls back to the
	/// short page: 2 gives medium, 3 gives SSWebView_url_dr_2, 6 gives long, and 0 or 8 give short.
	/// </summary>
	private string GetWebTileTestUrl(int num)
	{
		return num switch
		{
			1 => SSWebView_url_short,
			2 => SSWebView_url_medium,
			3 => SSWebView_url_dr_2,
			4 => SSWebView_url_short,
			5 => SSWebView_url_short,
			6 => SSWebView_url_long,
			7 => SSWebView_url_short,
			_ => SSWebView_url_short
		};
	}

	/// <summary>
	/// Maps a test number to an HTML string. The same number does not pick the same length as
	/// GetWebTileTestUrl: 1 gives short for the URL but medium here. Values outside 1–7 give the
	/// short HTML.
	/// </summary>
	private string GetWebTileTestHtml(int num)
	{
		return num switch
		{
			1 => SSWebView_html_medium,
			2 => SSWebView_html_short,
			3 => SSWebView_html_normal,
			4 => SSWebView_html_short,
			5 => SSWebView_html_medium,
			6 => SSWebView_html_long,
			7 => SSWebView_html_medium,
			_ => SSWebView_html_short
		};
	}

	/// <summary>
	/// Wraps src in a WebContent and returns a web list-item row with the web content as Payload.
	/// Static rendering is turned off in the web tile configuration.
	/// </summary>
	private ListItemModel GetWebTile(string src, string id = null)
	{
		var webBridge = src.StartsWith("http", System.StringComparison.OrdinalIgnoreCase) ? new WebContent().SetUrl(src) : new WebContent().SetHtml(src);
		// The identifier is overwritten only when id is supplied; otherwise the WebContent keeps
		// whatever it was created with.
		if (id != null)
		{
			webBridge.Identifier = id;
		}

		var model = new ListItemModel
		{
			CellIdentifier = TileIdentifier.ListItemWeb.ToString(),
			Payload = webBridge,
			Extras = new ListItemWebTileConfiguration(null, null)
			{
				RenderStatic = false
			}
		};

		return model;
	}

	/// <summary>
	/// Builds the form tile: an info box, a divider, a price row, a divider, three colored spacers
	/// and a 40 spacer, in that order, since the form shows its elements in the order they were
	/// added. The form is titled "Betaling og tilmelding", and the bottom button group is anchored
	/// below the elements.
	/// </summary>
	public ListItemModel GetFormListItemTileView_WithBottomAnchoredButtonGroup()
	{
		var formElementConfigurations = new System.Collections.Generic.List<AlreTor.BLL.ControlConfiguration.IControlConfiguration>();

		formElementConfigurations.Add(CreateInfoBoxTileConfiguration("signUp_infobox", TXT.LoremIpsumShort, false));
		formElementConfigurations.Add(CreateFormDividerConfiguration(0, 20));

		// The price is a decimal and is formatted by ToDanishCurrency(true) for the right-hand
		// column.
		var price = 150.00M;
		var paymentDetails = CreateTwoColumnTextConfiguration("signUp_paymentDetails", true);
		// The weights add up to 1.0, splitting the row 35 to 65 between the "Pris" label and the
		// bold, left-aligned amount.
		paymentDetails.LeftWeight = 0.35f;
		paymentDetails.RightWeight = 0.65f;
		paymentDetails.RightTextAligment = AlreTor.BLL.HorizontalAlignment.Left;
		paymentDetails.LeftText = new AttributedTextItem
		{
			Text = @"Pris"
		};
		paymentDetails.RightText = new AttributedTextItem
		{
			Text = price.ToDanishCurrency(true),
			FontWeight = AlreTor.BLL.SystemFontWeight.Bold,
			Alignment = AlreTor.BLL.TextAlignment.Left
		};
		formElementConfigurations.Add(paymentDetails);

		formElementConfigurations.Add(CreateFormDividerConfiguration(10, 20));

		// Each spacer makes its own ColorInfo.Random() call, so the three 50-unit bands get their
		// colors separately each time the tile is built.
		formElementConfigurations.Add(CreateColoredFormSpacerConfiguration(50, ColorInfo.Random()));
		formElementConfigurations.Add(CreateColoredFormSpacerConfiguration(50, ColorInfo.Random()));
		formElementConfigurations.Add(CreateColoredFormSpacerConfiguration(50, ColorInfo.Random()));
		formElementConfigurations.Add(CreateFormSpacerConfiguration(40));

		var config = CreateFormConfiguration("Betaling og tilmelding", false, formElementConfigurations.ToArray());
		// A horizontal icon-button group holds one button. The separator flags are OR-combined to
		// draw both a middle separator and a top-edge line. The button's action lambda does
		// nothing when tapped.
		config.BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
				ButtonGroupConfiguration.ButtonTypes.SSIconButton,
				AlreTor.BLL.Orientation.Horizontal,
				ButtonGroupConfiguration.Separator.Middle | ButtonGroupConfiguration.Separator.TopEdge,
				new ButtonConfiguration()
					.SetIdentifier("coachPaymentRequest")
					.SetText("Anmodning om udbetaling")
					.SetIconBundleResource("Dummy_80")
					.SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetButtonAction(ip => {})
			);

		// The factory creates the row as a FormListItem from the form configuration, and the title
		// is set on the returned item afterwards.
		var item = ListItemModelFactory.Create(TileIdentifier.FormListItem, config);
		item.Title = "Betaling og tilmelding";

		return item;
	}
}
