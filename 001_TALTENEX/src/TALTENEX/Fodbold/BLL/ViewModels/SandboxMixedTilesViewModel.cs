/*
 * Builds a sandbox page that shows a slim page header, a three-entry context menu and a long
 * two-section list mixing button, match, embedded-video and list-row tiles. On the first resume,
 * OnAssociatedViewResume calls InitPageHeaderItems, which sets the header and then calls
 * BuildMenu, so the list is built once per view model. BuildMenu assembles one inner list per
 * section from local factory functions, numbers every item in flattened order and assigns the
 * result to SectionedListItems. The two activity buttons find their own tile configuration again
 * on click by searching SectionedListItems for their Identifier.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using ReactiveUI;
using System.Threading.Tasks;
using static TALTENEX.Fodbold.BLL.ControlConfiguration.ListItemAccessoryConfiguration;
using Command = AlreTor.BLL.RxUI.RxInteraction.Command;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels {
    public class SandboxMixedTilesViewModel : ViewModelBase
    {
        List<List<SectionedDataItem<DataItem>>> items;
        /// <summary>
        /// The setter goes through ReactiveUI's RaiseAndSetIfChanged, so change notification is
        /// raised only when a different list is assigned.
        /// </summary>
        public List<List<SectionedDataItem<DataItem>>> Items {
            get { return items; }
            set { this.RaiseAndSetIfChanged(ref items, value); }
        }

        public SandboxMixedTilesViewModel()
        {
            // Set in the constructor because InitPageHeaderItems later copies ViewTitle into the
            // header configuration.
            this.ViewTitle = "Mixed Tiles";
            
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // Header and list building happen only on the first resume; later resumes go straight
            // to the base handling.
            if (firstResume)
            {
                InitPageHeaderItems();                 
            }

            // Runs after initialisation, so PageHeaderItems and SectionedListItems are already
            // assigned when the base handling runs.
            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            var models = new List<TileModel>();

            // The slim header takes its title from ViewTitle, so the constructor's title appears
            // here.
            var config = new SlimPageHeaderConfiguration
            {
                Title = ViewTitle
            };

            models.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
                Extras = config
            });


            this.PageHeaderItems = models;

            // Chaining BuildMenu here ties list construction to header initialisation, so both
            // happen together on the first resume.
            BuildMenu();
        }

        public override void InitContextMenu()
        {
            var items = new List<ContextMenuViewModel.ItemViewModel>
            {
                new ContextMenuViewModel.ItemViewModel
                {
                    // Async demo entry: waits half a second, shows a spinner HUD for one second,
                    // dismisses it, then awaits a yes/no confirmation and shows one of two alerts
                    // depending on whether the answer is positive.
                    Title = "XX Test",
                    Icon = IconType.Add,
                    SelectAction = async () =>
                        {
                            await Task.Delay(500);
                            ShowHudSpinner();
                            await Task.Delay(1000);
                            DismissHud();
                            var response = await AwaitConfirmationDialog("Ok?", Command.YesOption(), Command.NoOption());

                            if (response.IsPositive())
                            {
                                ShowAlertDialog("Fedt");
                            }
                            else
                            {
                                ShowAlertDialog("Pis");
                            }
                            
                        }
                },
                new ContextMenuViewModel.ItemViewModel
                {
                    Title = "Titel 2",
                    Subtitle = "Detaljer",
                    Icon = IconType.Delete,
                    SelectAction = () => Command.ShowAlertDialog("2")
                },
                new ContextMenuViewModel.ItemViewModel
                {
                    Title = "Titel 3",
                    Icon = IconType.Help_Outline,
                    SelectAction = () => Command.ShowAlertDialog("3")
                },
                
            };

            // The local items list is separate from the Items field and only feeds
            // ContextMenuItems.
            ContextMenuItems = items;
        }

        void BuildMenu()
        {
            // Used by CreateItem and SimpleItem; MatchProgramItem and WebItem declare their own
            // local tileIdentifier instead.
            var tileIdentifier = TileIdentifier.ListItem;

            // CreateItem tags its rows with _showCaseSection and SimpleItem tags its rows with
            // _experimentalSection.
            var _showCaseSection = new SectionInfo("Demo sider");

            var _buildingBlocksSection = new SectionInfo("Moduler");

            var _controlsSection = new SectionInfo("Kontroller");

            var _experimentalSection = new SectionInfo("Udvikling");

            // Produces a SimpleButton tile holding a large, centred, dark-gray button with 20 top
            // and bottom and 30 left and right margin, whose press runs clickAction.
            ListItemModel ButtonItem(string title, IndexPath indexPath, Action clickAction)
            {
                var btnConfig = new ButtonConfiguration()
                    .SetText(title)
                    .SetSize(SizeCategory.Large)
                    .SetAlignment(Alignment.Center)
                    .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
                    .SetTopMargin(20)
                    .SetRightMargin(30)
                    .SetBottomMargin(20)
                    .SetLeftMargin(30)
                    .SetAction(clickAction);

                return new ListItemModel
                {
                    CellIdentifier = TileIdentifier.SimpleButton.ToString(),
                    TileConfiguration = new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
                    {
                        ShowVisualClickEffect = false,
                        ButtonConfiguration = btnConfig,
                    }
                };
            }

            // Produces a MatchProgram tile whose Payload is a single hard-coded live match with
            // fixed teams, score, minute and pool.
            ListItemModel MatchProgramItem()
            {
                var tileIdentifier = TileIdentifier.MatchProgram;

                var match = new UnifiedMatch
                {
                    HomeTeamLogoUrl = "https://files.example/images/club/351/Thisted_FC.png",
                    AwayTeamLogoUrl = "https://files.example/images/club/944/AB.png",
                    AwayTeamName = "AB",
                    HomeTeamName = "Thisted FC",
                    MatchPlayed = true,
                    LiveScoreStatus = LiveScoreStatus.Live,
                    Minute = 56,                                                   
                    MatchDate = new DateTime(2021, 08, 14),
                    MatchId = 151842,
                    MatchResult = "1-6",
                    MatchTime = "14:00",
                    PoolId = 361873,
                    ShowResult = true,
                    StadiumName = "Sparekassen Thy Arena"
                };

                return new ListItemModel
                {
                    CellIdentifier = tileIdentifier.ToString(),
                    Payload = match,
                    TileConfiguration = new MatchProgramTileConfiguration(tileIdentifier)
                };
            }


            // Chooses one of four embedded player addresses by num (1 to 4); any other num leaves
            // src null, and string concatenation then inserts nothing between head and tail.
            ListItemModel WebItem(int num)
            {
                string src = num switch
                {                    
                    1 => "https://video.example/v.ihtml/player.html?token=VIDEO_TOKEN&source=embed&photo%5fid=85595763&autoPlay=1&autoMute=1",
                    2 => "https://video.example/v.ihtml/player.html?token=VIDEO_TOKEN&source=embed&photo%5fid=85595758&autoPlay=1&autoMute=1",
                    3 => "https://video.example/v.ihtml/player.html?token=VIDEO_TOKEN&source=embed&photo%5fid=85595766&autoPlay=1&autoMute=1",
                    4 => "https://video.example/v.ihtml/player.html?token=VIDEO_TOKEN&source=embed&photo%5fid=85595767&autoPlay=1&autoMute=1",
                    _ => null
                };


                // The zero-height div with padding-bottom 100% gives a box as tall as it is wide,
                // because percentage padding is measured against width, and the absolutely
                // positioned iframe fills it; this matches VideoAspect Square below.
                var head = "<div style=\"width:100%; height:0; position: relative; padding-bottom:100%\"><iframe src=";
                var tail = " style=\"width:100%; height:100%; position: absolute; top: 0; left: 0;\" frameborder=\"0\" border=\"0\" scrolling=\"no\" allowfullscreen " +
                            "allow=\"autoplay; fullscreen\"></iframe></div>";
                var html = head + src + tail;

                var tileIdentifier = TileIdentifier.ListItemWeb;

                // The HTML is handed to a ListItemWeb tile marked as video with square aspect; the
                // second constructor argument is empty.
                return new ListItemModel
                {                    
                    CellIdentifier = tileIdentifier.ToString(),
                    TileConfiguration = new ListItemWebTileConfiguration(html, "")
                    {
                        RenderStatic = false,
                        AutoLoad = false,
                        IsVideo = true,
                        VideoAspect = SizeFormat.Square
                    }
                };
            }

            // One inner list per section: index 0 holds the showcase tiles, index 1 the simple
            // rows.
            var itemsPerSection = new List<List<ListItemModel>>();


            // Produces a list row with a fixed subtitle, a bottom-anchored horizontal group of
            // three icon buttons and two right-side image accessories. The indexPath is handed to
            // the button group so each button's handler receives it and logs its section and row.
            ListItemModel CreateItem(string title, IndexPath indexPath, Action clickAction)
            {
                var accessories = ButtonGroupConfiguration.Create(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal,
                    ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                    indexPath,
                    new (string title, string imageName, Action<IndexPath> clickAction)[]
                    {
                        ("Knap 1", "Phone_80", (Action<IndexPath>)(ip => SSLogger.Log($"Phone at {ip.Section},{ip.Row}"))),
                        ("Knap 2", "Email_80", (Action<IndexPath>)(ip => SSLogger.Log($"Email at {ip.Section},{ip.Row}"))),
                        ("Knap 3", "KK_80", (Action<IndexPath>)(ip => SSLogger.Log($"HO at {ip.Section},{ip.Row}")))
                    });

                return new ListItemModel
                {
                    Title = title,
                    Subtitle = "123456",
                    ClickAction = clickAction,
                    Section = _showCaseSection,
                    CellIdentifier = tileIdentifier.ToString(),
                    TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
                    {
                        ShowVisualClickEffect = false,
                        BottomAnchoredButtonGroupConfiguration = accessories,
                        RenderLeftSideDateView = true,
                        SubtitleFontSize = 14f
                    },
                    ShowChevron = false,
                    IndexPath = indexPath,
                    RightAccessories = new[]
                        {
                            ImageButtonAccessory(new ImageReference("HO_Minus", ImageReference.ReferenceType.EmbeddedResource,
                                StyleManager.AppColor.CtaRed.ColorInfo), (ip) => SSLogger.Log("HO_Minus")),
                            ImageButtonAccessory(new ImageReference("HO_Plus", ImageReference.ReferenceType.EmbeddedResource,
                                StyleManager.AppColor.AppleGreen.ColorInfo), (ip) => SSLogger.Log("HO_Plus")),
                        }
                };
            }
            
            // Produces a plain row with chevron and visual click effect, tagged with the
            // experimental section.
            ListItemModel SimpleItem(string title, IndexPath indexPath, Action clickAction)
            {
                return new ListItemModel
                {
                    Title = title,                        
                    ClickAction = clickAction,
                    Section = _experimentalSection,
                    CellIdentifier = tileIdentifier.ToString(),                        
                    ShowChevron = true,
                    TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
                    {
                        ShowVisualClickEffect = true,                            
                    },
                    IndexPath = indexPath
                };
            }



            // First section. The rows passed to FromRowSection count only the CreateItem and
            // ButtonItem entries (0 to 9), so an IndexPath row differs from the position in this
            // list: "Complex 1" is the sixth entry but gets row 0.
            itemsPerSection.Add(
            [
                new ListItemModel
                {
                    // The click handler below finds this item again by this Identifier, so it must
                    // stay unique across all sections.
                    Identifier = "activityIndicatorButton1",
                    CellIdentifier = TileIdentifier.SimpleButton.ToString(),
                    TileConfiguration = new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
                    {
                        ShowVisualClickEffect = false,
                        CellGroupStyle = CellGroupStyle.Top,
                        TileBackgroundColor = ColorInfo.Transparent,
                        UnderlyingViewModelProviderId = RuntimeID,
                        ButtonConfiguration = new ButtonConfiguration()
                        .SetText("Activity test 1")
                        .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                        .SetSize(SizeCategory.Large)
                        .SetAlignment(Alignment.Center)
                        .SetTopMargin(0)
                        .SetRightMargin(0)
                        .SetBottomMargin(20)
                        .SetLeftMargin(0)
                        .SetAction(async () => {
                                // Searches the flattened SectionedListItems at click time.
                                // SingleOrDefault yields null when no item matches or throws when
                                // two items share the identifier, and the as-cast gives null if
                                // the tile is not a SimpleButtonTileConfiguration; the null check
                                // then makes the click do nothing.
                                SimpleButtonTileConfiguration configuration = SectionedListItems.Flatten().SingleOrDefault(x => x.Identifier == "activityIndicatorButton1")?.TileConfiguration as SimpleButtonTileConfiguration;
                                
                                if(configuration != null)
                                {
                                    SSLogger.Log("Click 1!");
                                    // The delegate is invoked with the null-conditional operator,
                                    // so nothing happens if it was never assigned; the spinner is
                                    // switched on, kept for two seconds, then switched off.
                                    configuration.ButtonConfiguration.SetActivityProgressActive?.Invoke(true);
                                    await Task.Delay(2000);
                                    configuration.ButtonConfiguration.SetActivityProgressActive?.Invoke(false);
                                    // From the first click onward this replaces the callback
                                    // registered through SetOnActivitySpinnerFinished with one
                                    // that shows a success HUD; the assignment comes after the
                                    // spinner is switched off.
                                    configuration.ButtonConfiguration.OnActivitySpinnerFinished = () => { this.ShowHudSuccess(); };
                                }
                                                            
                            })
                        .SetOnActivitySpinnerFinished(() => { this.ShowAlertDialog("Woop!"); })
                    }
                },
                new ListItemModel
                {
                    Identifier = "activityIndicatorButton2",
                    CellIdentifier = TileIdentifier.SimpleButton.ToString(),
                    TileConfiguration = new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
                    {
                        ShowVisualClickEffect = false,
                        CellGroupStyle = CellGroupStyle.Top,
                        TileBackgroundColor = ColorInfo.Transparent,
                        UnderlyingViewModelProviderId = RuntimeID,
                        ButtonConfiguration = new ButtonConfiguration()
                        .SetText("Activity test 2")
                        .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                        .SetSize(SizeCategory.Large)
                        .SetAlignment(Alignment.Center)
                        .SetTopMargin(0)
                        .SetRightMargin(0)
                        .SetBottomMargin(20)
                        .SetLeftMargin(0)
                        .SetAction(async () =>
                        {
                            // Same lookup as the first button, keyed on its own identifier.
                            SimpleButtonTileConfiguration configuration = SectionedListItems.Flatten().SingleOrDefault(x => x.Identifier == "activityIndicatorButton2")?.TileConfiguration as SimpleButtonTileConfiguration;
                            if (configuration != null)
                            {
                                SSLogger.Log("Click 2!");
                                // The appearance is set before activation so the spinner is drawn
                                // left of the label for this run.
                                configuration.ButtonConfiguration.ActivityIndicatorAppearance = ActivityIndicatorAppearance.SpinnerLeftOfLabel;
                                configuration.ButtonConfiguration.SetActivityProgressActive?.Invoke(true);
                                await Task.Delay(2000);
                                configuration.ButtonConfiguration.SetActivityProgressActive?.Invoke(false);
                                
                            }
                        })
                    }
                },
                WebItem(1),

                MatchProgramItem(),

                WebItem(2),

                CreateItem("Complex 1", AlreTor.BLL.DataSet.IndexPath.FromRowSection(0, 0), null),
                CreateItem("Complex 2", AlreTor.BLL.DataSet.IndexPath.FromRowSection(1, 0), null),
                CreateItem("Complex 3", AlreTor.BLL.DataSet.IndexPath.FromRowSection(2, 0), null),
                CreateItem("Complex 4", AlreTor.BLL.DataSet.IndexPath.FromRowSection(3, 0), null),

                WebItem(3),
                WebItem(4),

                CreateItem("Complex 5", AlreTor.BLL.DataSet.IndexPath.FromRowSection(4, 0), null),
                CreateItem("Complex 6", AlreTor.BLL.DataSet.IndexPath.FromRowSection(5, 0), null),
                CreateItem("Complex 7", AlreTor.BLL.DataSet.IndexPath.FromRowSection(6, 0), null),

                WebItem(1),

                ButtonItem("Click 1", AlreTor.BLL.DataSet.IndexPath.FromRowSection(7, 0), () => SSLogger.Log("Clicked 1")),
                ButtonItem("Click 2", AlreTor.BLL.DataSet.IndexPath.FromRowSection(8, 0), () => SSLogger.Log("Clicked 2")),
                ButtonItem("Click 3", AlreTor.BLL.DataSet.IndexPath.FromRowSection(9, 0), () => SSLogger.Log("Clicked 3")),
                
                WebItem(2)
            ]);

            // Second section starts with one row at row 0, section 1.
            itemsPerSection.Add(
            [
                SimpleItem("Template Flexible Page", AlreTor.BLL.DataSet.IndexPath.FromRowSection(0, 1), null)
            ]);

            // Adds 48 rows, "Simple 2" to "Simple 49", with rows i - 1 = 1 to 48, giving the
            // section 49 rows in all.
            for (var i = 2; i < 50; i++)
            {
                itemsPerSection[itemsPerSection.Count - 1].Add(SimpleItem($"Simple {i}", AlreTor.BLL.DataSet.IndexPath.FromRowSection(i - 1, 1), null));
            }

            var num = 0;
            // Numbers items in flattened order across both sections: the 19 first-section items
            // get 0 to 18, the template row gets 19 and "Simple 49" gets 67.
            itemsPerSection.Flatten().ForEach(x => x.Index = num++);

            // Assigned last, so the view receives the list with every Index already set.
            this.SectionedListItems = itemsPerSection;
        }
    }

}
