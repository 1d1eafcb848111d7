/*
 * Shows practice matches under three tabs: approved, pending and drafts. InitPageHeaderItems
 * builds the page header tiles once. These are a floating header with one button labelled from
 * matchpractice_create_match, a tab bar with one item per entry in _tabFlags, and a content header
 * tile. Each tab has its own command, and every one runs GetMatchesImpl. That method marks the
 * view busy for two seconds, then wraps a list of MatchPracticeDTO items into sections grouped by
 * Date and assigns them to SectionedListItems.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using Orientation = AlreTor.BLL.Orientation;
using ControlResources = TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchPracticeMatchListViewModel : ViewModelBase
    {
        /// <summary>
        /// Tab indices come from the order of _tabFlags, not from these enum values.
        /// </summary>
        public enum TabFlag
        {
            Approved, Pending, Drafts
        }

        private List<MatchPracticeDTO> _matches;
        public List<MatchPracticeDTO> Matches { get { return _matches; } set { this.RaiseAndSetIfChanged(ref _matches, value); } }

        /// <summary>
        /// The getter creates a new command on every read, so two bindings get two separate
        /// commands that don't share their running state.
        /// </summary>
        public ReactiveCommand<Unit, List<MatchPracticeDTO>> GetApprovedMatches { get { return ReactiveCommand.CreateFromTask((_) => GetMatchesImpl(TabFlag.Approved)); } }
        public ReactiveCommand<Unit, List<MatchPracticeDTO>> GetPendingMatches  { get { return ReactiveCommand.CreateFromTask((_) => GetMatchesImpl(TabFlag.Pending)); } }
        public ReactiveCommand<Unit, List<MatchPracticeDTO>> GetDraftMatches    { get { return ReactiveCommand.CreateFromTask((_) => GetMatchesImpl(TabFlag.Drafts)); } }

        /// <summary>
        /// Drives the tab loop in InitPageHeaderItems; reordering this list changes each tab's
        /// index, because tabIndex counts list positions.
        /// </summary>
        private readonly List<TabFlag> _tabFlags = new List<TabFlag>{ TabFlag.Approved, TabFlag.Pending, TabFlag.Drafts };

        public MatchPracticeMatchListViewModel()
        {
            // Set here so InitPageHeaderItems can use ViewTitle as the header title.
            ViewTitle = TXT.Get("matchpractice_maintitle");
        }

        protected override void InitPageHeaderItems()
        {
            // This guard makes the build run once per instance; later calls keep the first list.
            if (PageHeaderItems != null)
                return;

            var list = new List<TileModel>();

            // Header
            var headerConfiguration = new PageHeaderConfiguration { Title = ViewTitle, ChildControlConfigurations = new List<AlreTor.BLL.ControlConfiguration.IControlConfiguration>
            {
                new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,Orientation.Horizontal, ButtonGroupConfiguration.Separator.All, new ButtonConfiguration[]
                {
                    new ButtonConfiguration().SetText(TXT.Get("matchpractice_create_match")).SetIconBundleResource("MO_DummyIcon_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(() =>
                    {

                    })
                })
            } };
            
            list.Add(new TileModel { CellIdentifier = ControlResources.TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = headerConfiguration });

            // TabBarConfiguration
            var tabBarConfiguration = new TabBarConfiguration();
            var tabBarItemModels = new List<SSMenuControlItemModel>();
            int tabIndex = 0;
            // The lambda captures tabIndex and increments it after each flag, so Approved, Pending
            // and Drafts get indices 0, 1 and 2 in list order.
            _tabFlags.ForEach(flag =>
            {
                switch (flag)
                {
                    case TabFlag.Approved:
                        tabBarItemModels.Add(new SSMenuControlItemModel().SetIndexPath(tabIndex).SetIcon(new ImageReference("MO_DummyIcon_80", ImageReference.ReferenceType.EmbeddedResource)).SetTitle("Godkendte").SetTitleFont(Lib.AppResources.GetTabBarFont()).SetVerticalSpacing(5)
                            .SetItemClicked(item =>
                            {
                                // ItemClicked is read when the item is clicked, not when the item
                                // is built, so a handler assigned to the configuration after this
                                // method runs still receives the click.
                                tabBarConfiguration.ItemClicked.Invoke(item);
                            }
                        ));
                        break;
                    case TabFlag.Pending:
                        tabBarItemModels.Add(new SSMenuControlItemModel().SetIndexPath(tabIndex).SetIcon(new ImageReference("MO_DummyIcon_80", ImageReference.ReferenceType.EmbeddedResource)).SetTitle("Afventer").SetTitleFont(Lib.AppResources.GetTabBarFont()).SetVerticalSpacing(5)
                            .SetItemClicked(item =>
                            {
                                tabBarConfiguration.ItemClicked.Invoke(item);
                            }
                        ));
                        break;
                    case TabFlag.Drafts:
                        tabBarItemModels.Add(new SSMenuControlItemModel().SetIndexPath(tabIndex).SetIcon(new ImageReference("MO_DummyIcon_80", ImageReference.ReferenceType.EmbeddedResource)).SetTitle("Kladder").SetTitleFont(Lib.AppResources.GetTabBarFont()).SetVerticalSpacing(5)
                            .SetItemClicked(item =>
                            {
                                tabBarConfiguration.ItemClicked.Invoke(item);
                            }
                        ));
                        break;
                }
                tabIndex++;
            });
            
            // The array is built only after the loop has added an item for every flag.
            tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();
            list.Add(new TileModel { CellIdentifier = ControlResources.TileIdentifier.TabBar.ToString(), Extras = tabBarConfiguration });
            // This third tile carries no Extras; only its cell identifier and gray background are
            // set.
            list.Add(new TileModel { CellIdentifier = ControlResources.TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });

            PageHeaderItems = list;
        }

        private async Task<List<MatchPracticeDTO>> GetMatchesImpl(TabFlag tabFlag)
        {
            IsBusy = true;
            // IsBusy is true only during this two-second wait and is cleared before the sections
            // are built.
            await Task.Delay(2000);

            IsBusy = false;

            // Items are grouped by Date into month-year sections. The dates are relative to now:
            // on 15 March they fall on 15 February and 7 March, giving two sections, while on 5
            // March both fall in February and share one section.
            var sections = ListItemModelFactory.Wrap(new List<MatchPracticeDTO>()
            {
                new MatchPracticeDTO(){ HomeTeamName = "Hold 1", AwayTeamName = "Hold 2", Date = DateTime.Now.AddMonths(-1), Time = new TimeSpan(12, 30, 0) },
                new MatchPracticeDTO(){ HomeTeamName = "Hold 1", AwayTeamName = "Hold 2", Date = DateTime.Now.AddDays(-8), Time = new TimeSpan(15, 00, 0) }
            }, nameof(MatchPracticeDTO.Date), ControlResources.TileIdentifier.MatchProgram, new MatchProgramTileConfiguration(ControlResources.TileIdentifier.MatchPracticeProgram)
            {
                ShowRowPool = true,
                ShowVisualClickEffect = true
            },
            new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

            // The sectioned list is set to the result of the wrap call.
            SectionedListItems = sections;

            // The command's result is null; the view gets the data through SectionedListItems.
            return null;
        }
    }
}
