/*
 * Holds the activity being edited and its team, and builds the page header with the club logo and
 * a three-tab bar. On construction it registers itself in ViewModelProvider so the tab view models
 * can find it by RuntimeID, then starts loading the activity. The loaded activity is kept twice:
 * Activity for edits and SavedActivity as the baseline that ActivityDidChange compares against.
 * The header tiles are built once, on the first resume of the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using SystemFontWeight = AlreTor.BLL.SystemFontWeight;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity
{
    public class HOEditActivityViewModel : HOViewModelBase
    {
        #region Page Request

        /// <summary>
        /// Navigation request for the page named "HOEditActivityPage", carrying the activity id and
        /// team that this view model's constructor takes.
        /// </summary>
        public class HOEditActivityPageRequest : AppPageManager.PageRequest
        {
            public int ActivityId { get; private set; }

            public HOTeamDTO HOTeam { get; private set; }


            public HOEditActivityPageRequest(int activityId, HOTeamDTO hoTeam) : base("HOEditActivityPage")
            {
                ActivityId = activityId;
                HOTeam = hoTeam;
            }
        }

        #endregion

        private TeamActivityModel _activity;
        private HOTeamDTO _hoTeam;
        /// <summary>
        /// Baseline copy of the loaded activity; HOEditActivityTasksViewModel updates single fields
        /// of it after successful server saves.
        /// </summary>
        private TeamActivityModel _savedActivity;


        #region Model Variables

        public TeamActivityModel Activity
        {
            get { return _activity; }
            set { this.RaiseAndSetIfChanged(ref _activity, value); }
        }

        public HOTeamDTO HOTeam
        {
            get { return _hoTeam; }
            set { this.RaiseAndSetIfChanged(ref _hoTeam, value); }
        }

        (string Title, string IconName)[] Tabs
        {
            // Returns a new array on every read; the entry order gives the tab index paths 0, 1
            // and 2 set in InitPageHeaderItems.
            get
            {
                return new (string Title, string IconName)[]
                {
                (TXT.Get("activity"), "MO_Calendar_80"),
                ("Adgang", "AddRemovePerson_80"),
                ("Opgaver", "List_80"),
                };
            }
        }

        public TeamActivityModel SavedActivity
        {
            get { return _savedActivity; }
            set { this.RaiseAndSetIfChanged(ref _savedActivity, value); }
        }

        /// <summary>
        /// Compares JSON snapshots of the current and saved activity. It throws if either is still
        /// null, for example before loading finishes. SavedActivity is a copy of Activity, so edits
        /// made on Activity do not change it.
        /// </summary>
        public bool ActivityDidChange
        {
            get
            {
                string current = _activity.ToJson(false);
                string saved = _savedActivity.ToJson(false);

                return current != saved;
            }
        }

        #endregion

        #region Reactive Commands

        public ReactiveCommand<int, TeamActivityModel> GetTeamActivity
        {
            get
            {
                // Returns a new command on every read; the constructor runs it once.
                return ReactiveCommand.CreateFromTask((int x) => GetTeamActivityImpl(x));
            }
        }

        #endregion

        #region Init

        public HOEditActivityViewModel(int activityId, HOTeamDTO hoTeam)
        {
            // Registered before loading starts, so a tab view model built with this RuntimeID gets
            // this instance even while the load is still running.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            ViewTitle = "Rediger aktivitet";

            // The load finishes later, so Activity and SavedActivity may still be null when the
            // constructor returns.
            GetTeamActivity.Execute(activityId).Subscribe();

            HOTeam = hoTeam;

            // Tracking
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        private async Task<TeamActivityModel> GetTeamActivityImpl(int activityId)
        {
            // Set loading indicator
            IsBusy = true;

            // IsBusy is cleared right after the call returns, before the result is checked.
            var response = await ServiceAPI.HOTeamActivity.GetTeamActivity(activityId);

            // Remove loading indicator
            IsBusy = false;

            // A null reply leaves both Activity and SavedActivity as they were.
            if (response != null)
            {
                this.Activity = response;
                // This stores a copy, not a reference, so the baseline keeps the loaded values.
                this.SavedActivity = this.Activity.FromJson(this.Activity.ToJson());
            }

            return response;
        }
        #endregion

        #region Life cycle
        public override void OnAssociatedViewResume(bool firstResume)
        {
            // Header items are built on the first resume only; HOTeam is already set by then
            // because the constructor assigns it.
            if (firstResume)
            {
                this.InitPageHeaderItems();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            // Keeps an existing header list as it is, so the tiles are built at most once.
            if (this.PageHeaderItems != null)
            {
                return;
            }

            var tileModels = new List<TileModel>();

            // The header shows the club logo from HOTeam.ClubLogoUrl, the view title and the team
            // name in the body font.
            DynamicHeaderConfiguration dynamicHeaderConfiguration = new DynamicHeaderConfiguration()
            {
                TopImage = new ImageReference(HOTeam.ClubLogoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                Title = this.ViewTitle,
                TextRows = new List<TextRow>()
                {
                    new TextRow(this.HOTeam.Name, (float)AppFont.Body.Size, SystemFontWeight.Regular, AppColor.FootballBlack.ColorInfo)
                }
            };

            tileModels.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                Extras = dynamicHeaderConfiguration
            });

            var tabBarConfiguration = new TabBarConfiguration();

            // Each tab becomes a menu item whose index path is its position in Tabs. The click
            // handler reads tabBarConfiguration.ItemClicked at click time, so a handler set after
            // this method runs is the one called.
            tabBarConfiguration.ItemModels = this.Tabs.Select((tab, index) =>
            new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                .SetIndexPath(index)
                .SetIcon(new ImageReference(tab.IconName, ImageReference.ReferenceType.EmbeddedResource))
                .SetTitle(tab.Title)
                .SetTitleFont(Lib.AppResources.GetTabBarFont())
                .SetVerticalSpacing(5)
                .SetItemClicked((item) =>
                {
                    tabBarConfiguration.ItemClicked.Invoke(item);
                })).ToArray();

            tileModels.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfiguration
            });

            // Ends the header with a content header tile on the gray background.
            tileModels.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = AppColor.BackgroundGray.ColorInfo
            });

            // Setting PageHeaderItems here makes the guard at the top return early on later calls.
            this.PageHeaderItems = tileModels;
        }
        #endregion
    }
}
