/*
 * Android page that shows team statistics in a flexible scroll layout, made of a header plus a
 * list, and driven by a TeamStatisticsViewModel. ViewDidLoad wires the reactive subscriptions and
 * then runs the team-loading command. Once the view model publishes non-null header items,
 * InitView builds the layout through the nested data source. That data source stores the created
 * header in `header` and the list in `RecyclerView`, which later subtitle updates and scrolling
 * rely on. Message-bus events start image sharing, scroll to a statistics tile or toggle the
 * floating menu.
 */
using System;
using static System.AppPageManager;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ReactiveUI;
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics
{
    [Page("TeamStatistics")]
    public class TeamStatisticsFragment : FragmentBase, IViewFor<TeamStatisticsViewModel>
    {
        private RecyclerView _tableView;

        /// <summary>
        /// Backed by the base class's BaseViewModel, so the getter's cast throws
        /// InvalidCastException if a view model of another type was stored there.
        /// </summary>
        public new TeamStatisticsViewModel ViewModel
        {
            get { return (TeamStatisticsViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        /// <summary>
        /// Explicit ReactiveUI IViewFor implementation that forwards to the typed property;
        /// assigning a non-TeamStatisticsViewModel object fails in the cast.
        /// </summary>
        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (TeamStatisticsViewModel)value; }
        }

        #region - Constructors -

        public TeamStatisticsFragment() : this(null, false)
        {
        }

        /// <summary>
        /// Appearance and features are set first, and the view model is created last from the
        /// optional team id and the isRef flag.
        /// </summary>
        public TeamStatisticsFragment(int? teamId = null, bool isRef = false)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            BottomContentBackgroundColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundGray.Color;
            UIFeatures = new[] { UIFeature.FloatingMenu, UIFeature.SectionedListView, UIFeature.ContextMenu };
            ViewModel = new TeamStatisticsViewModel(teamId, isRef);
        }

        /// <summary>
        /// Unpacks the page request's tuple payload into the main constructor.
        /// </summary>
        public TeamStatisticsFragment(PageRequest<(int? teamId, bool isRef)> request) : this(request.Payload.teamId, request.Payload.isRef)
        {
        }

        #endregion

        /// <summary>
        /// Each subscription goes into valueObservables, and ObserveOn posts every callback to the
        /// synchronization context that is current when this method runs.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // The null filter delays building the layout until header items exist; each later
            // non-null value rebuilds it.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).Where(x => x is not null).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                this.InitView();
            }));
            // The subtitle depends on both SelectedTeam and StatisticsType, so a change to either
            // refreshes it.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedTeam).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                UpdateHeaderSubTitle();
            }));
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.StatisticsType).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                UpdateHeaderSubTitle();
            }));

            // Payload: Item1 is the first render argument, Item2 is a bitmap passed to the share
            // view, and Item3 chooses whether the filter person name and description are included.
            valueObservables.Add(ReactiveUI.MessageBus.Current.Listen<Tuple<string, Bitmap, bool>>("TeamStatistics_BeginShare").ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                ShareStatistics(x);
            }));
            valueObservables.Add(ReactiveUI.MessageBus.Current.Listen<string>("TeamStatistics_ScrollToFullView").ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                ScrollToView(x);
            }));
            // true hides the floating menu and false shows it.
            valueObservables.Add(ReactiveUI.MessageBus.Current.Listen<bool>("TeamStatistics_ShowHideFloatingMenu").ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                if (x)
                    FloatingMenu.Hide();
                else
                    FloatingMenu.Show();
            }));
        }

        /// <summary>
        /// SetupRX runs before GetAvailableTeams so the subscriptions are already active when the
        /// command changes view model values.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
            // Subscribing with no handlers just triggers the command's execution.
            ViewModel.GetAvailableTeams.Execute().Subscribe();
        }

        /// <summary>
        /// Only rows carrying a TeamProfilesStatsModel open the team profiles page; other rows do
        /// nothing here.
        /// </summary>
        protected override void OnListItemSelected(ListItemModel listItem)
        {
            if (listItem.Data is TALTENEX.Fodbold.BLL.TeamStatistics.TeamProfilesStatsModel m)
            {
                new TeamStatisticsTeamProfilesFragment(m.TeamId, m.PoolId, m.Club, m.Person, m.TeamLogo).Push();
            }
        }

        private TeamStatisticsShareView shareImage;
        /// <summary>
        /// Assigned by FlexibleDataSource.GetHeader; it stays null until the layout is built.
        /// </summary>
        public FlexibleScrollHeaderFragment header;

        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Returns early before the header exists. When StatisticsType equals 4, a fixed title and
        /// an empty logo path replace the selected team's title and logo.
        /// </summary>
        private void UpdateHeaderSubTitle()
        {
            try
            {
                if (header is null)
                    return;
                if (ViewModel.StatisticsType == 4)
                    ((header as TeamStatisticsHeaderFragment)!).UpdateTitle("dig selv", ViewModel.RoleName, "");
                else
                    ((header as TeamStatisticsHeaderFragment)!).UpdateTitle(ViewModel.SelectedTeam?.Title, ViewModel.RoleName, ViewModel.SelectedTeam?.Payload.ClubLogoImagePath);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Finds the tile whose key matches and scrolls the list to the position stored as that
        /// tile's value.
        /// </summary>
        private void ScrollToView(string _identifyer)
        {
            var selection = ViewModel.TeamStatisticsTiles.FirstOrDefault(x => x.Key == _identifyer);
            RecyclerView.SmoothScrollToPosition(selection.Value);
        }

        /// <summary>
        /// Shows a spinner and waits 350 ms. It then adds an invisible (alpha 0) share view to the
        /// page so it can lay out and render. OnRendered is assigned before BeginRendering so the
        /// callback is in place when rendering finishes.
        /// </summary>
        private async void ShareStatistics(Tuple<string, Bitmap, bool> data)
        {
            try
            {
                DialogUtils.Hud.ShowSpinner(Context);
                await Task.Delay(350);

                shareImage = new TeamStatisticsShareView(Context);
                shareImage.LayoutParameters = new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent);
                shareImage.Id = NextControlId();
                shareImage.Alpha = 0;
                FlexibleControllerPageCoordinator.Add(shareImage);
                shareImage.OnRendered = () =>
                {
                    Bitmap shareBitmap = shareImage.GetBitmap();
                    if (shareBitmap != null)
                    {
                        // Requests ReadMediaImages on SDK levels above 32 and WriteExternalStorage
                        // otherwise. The file is written only after the permission is granted.
                        PermissionHelper.Instance.Request(Activity, VersionUtils.AndroidSdk.Level > 32 ? Android.Manifest.Permission.ReadMediaImages : Android.Manifest.Permission.WriteExternalStorage, "", PermissionHelper.RequestCodes.ExternalStorage, () =>
                        {
                            var intent = new Intent(Android.Content.Intent.ActionSend);
                            intent.SetType("image/png");

                            var filename = "Fodbold statistik.png";
                            // The file goes in the app-specific external files directory under a
                            // fixed name, so each share overwrites the previous image.
                            var path = System.IO.Path.Combine(Context.GetExternalFilesDir(null).AbsolutePath, filename);

                            // The using block closes the stream before the file is handed to the
                            // share intent.
                            using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Create))
                            {
                                shareBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                            }

                            shareBitmap.Dispose();

                            FlexibleControllerPageCoordinator.RemoveView(shareImage);
                            shareImage.Dispose();
                            shareImage = null;

                            DialogUtils.Hud.Dismiss(Context);
                            var file = new Java.IO.File(path);
                            // The FileProvider authority is the package name plus ".provider",
                            // which must match a provider declared for the app.
                            var uri = AndroidX.Core.Content.FileProvider.GetUriForFile(Context, Context.ApplicationContext.PackageName + ".provider", file);
                            intent.PutExtra(Android.Content.Intent.ExtraStream, uri);

                            StartActivity(Intent.CreateChooser(intent, "Del statistik"));
                        }, () =>
                        {
                            // If permission is refused, an alert is shown and the spinner is
                            // dismissed; the hidden share view stays on the page.
                            DialogUtils.ShowAlert(Context, "Forespørgsel om tilladelse til at bruge extern lager blev afvist! Deling af billede kunne derfor ikke fuldføres.", "Info");
                            DialogUtils.Hud.Dismiss(Context);
                        });
                    }
                    else
                    {
                        // When no bitmap is produced, the hidden view is removed and the spinner
                        // dismissed without sharing.
                        FlexibleControllerPageCoordinator.RemoveView(shareImage);
                        DialogUtils.Hud.Dismiss(Context);
                    }
                };
                // The sponsor banner is awaited before rendering because BeginRendering takes it
                // as its last argument.
                var banner = await ViewModel.GetShareSponsor.Execute();
                shareImage.BeginRendering(data.Item1, ViewModel.SelectedTeam.Payload.TeamName, RowPool(ViewModel.SelectedTeam.Payload), data.Item3 ? ViewModel.ShareFilterPersonName : "", data.Item3 ? ViewModel.ShareFilterDescription : "", ViewModel.SelectedTeam.Payload.ClubLogoImagePath, data.Item2, banner);
            }
            catch (Exception ex)
            {
                // Any exception before rendering starts only dismisses the spinner.
                DialogUtils.Hud.Dismiss(Context);
            }
        }

        /// <summary>
        /// Joins RowName and PoolName, skipping parts without visible characters. For example, "A"
        /// and "B" give "A, B, ", then Trim gives "A, B," and TrimEnd gives "A, B". Only PoolName
        /// "B" gives "B", and neither gives "".
        /// </summary>
        public static string RowPool(PersonTeamsStatisticsDTO x)
        {
            string label = "";

            if (x.RowName.HasVisibleCharacters())
                label += x.RowName + ", ";
            if (x.PoolName.HasVisibleCharacters())
                label += x.PoolName + ", ";
            return label.Trim().TrimEnd(',');
        }

        /// <summary>
        /// Supplies the flexible controller with its header, content header and bottom list
        /// fragment, and writes the created header and list back onto the owning fragment.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly TeamStatisticsFragment _fragment;

            public FlexibleDataSource(TeamStatisticsFragment fragment) : base(true)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Uses the first header item whose Extras is a PageHeaderConfiguration, falling back
            /// to the base header if there is none or the factory returns null. The result is
            /// stored in fragment.header for UpdateHeaderSubTitle.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var pageHeaderVM = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (pageHeaderVM != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderVM, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
                _fragment.header = Header;

                return Header;
            }

            /// <summary>
            /// Always returns a gray content header, whatever color is passed.
            /// </summary>
            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = StyleManager.AppColor.BackgroundGray.Color
                };
            }

            /// <summary>
            /// The selection callback turns a row index into an IndexPath on the view model. The
            /// created RecyclerView is exposed through the fragment's RecyclerView property, which
            /// ScrollToView uses.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context, _fragment.UIFeatures, (index) =>
                {
                    _fragment.ViewModel.SelectedListIndexPath = IndexPath.FromRow(index);
                }, out var _tableView);
                _fragment.RecyclerView = _tableView;

                return fragment;
            }
        }
    }
}
