/*
 * Drives a three-step form that builds a new team activity and sends it to the server. The
 * constructor registers the instance in ViewModelProvider under RuntimeID. It also creates the
 * activity with open, public defaults and empty access and task lists; the step view models look
 * the instance up by that id and edit Activity in place. PageIndex selects the step and is clamped
 * to the Steps table, from which the title and header rows are derived. InsertTeamActivity
 * validates the activity, posts it, announces the change on the message bus and sets ClosePage,
 * which CloseDialog also sets once a cancel is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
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
using static AlreTor.BLL.RxUI.RxInteraction;
using SystemFontWeight = AlreTor.BLL.SystemFontWeight;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity
{
    /// <summary>
    /// Host of the three-step create-activity flow (details, access, tasks). It owns the new
    /// activity that the step view models fill in, and registers itself so that they can find it
    /// through RuntimeID. The last step inserts the activity.
    /// </summary>
    public class HOCreateActivityViewModel : HOViewModelBase
    {
        /// <summary>
        /// Opens the "HOCreateActivityPage" for the given team.
        /// </summary>
        public class HOCreateActivityPageRequest : AppPageManager.PageRequest
        {
            public HOTeamDTO HOTeam { get; private set; }

            /// <summary>
            /// The string names the page to open; the team travels with the request.
            /// </summary>
            public HOCreateActivityPageRequest(HOTeamDTO hoTeam) : base("HOCreateActivityPage")
            {
                HOTeam = hoTeam;
            }
        }

        /// <summary>
        /// Indexed by PageIndex; its length also sets the upper bound of that index.
        /// </summary>
        static readonly (string Title, string Summary)[] Steps =
        {
            ("Opret aktivitet", "Trin 1 af 3: aktivitetens stamdata, tid og sted"),
            ("Adgang", "Trin 2 af 3: hvem kan se aktiviteten"),
            ("Opgaver", "Trin 3 af 3: opgaver til aktiviteten"),
        };

        KOTeamActivityModel _activity;
        int _pageIndex;
        bool? _closePage;

        public KOTeamActivityModel Activity
        {
            get => _activity;
            set => this.RaiseAndSetIfChanged(ref _activity, value);
        }

        public HOTeamDTO HOTeam { get; private set; }

        /// <summary>
        /// The step shown: 0 details, 1 access, 2 tasks.
        /// </summary>
        public int PageIndex
        {
            get => _pageIndex;
            // Clamped to 0..Steps.Length - 1 before the change check: setting 5 stores 2 and
            // setting -1 stores 0, so PageTitle and PageSummary can index Steps without a bounds
            // check.
            set => this.RaiseAndSetIfChanged(ref _pageIndex, Math.Max(0, Math.Min(value, Steps.Length - 1)));
        }

        /// <summary>
        /// Computed from PageIndex on each read; the PageIndex setter raises a change only for
        /// PageIndex itself.
        /// </summary>
        public string PageTitle => Steps[PageIndex].Title;

        /// <summary>
        /// The header's text rows for the step shown: the team, then what the step is for.
        /// </summary>
        public List<TextRow> PageSummary => new List<TextRow>
        {
            new TextRow(HOTeam.Name, (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo),
            new TextRow(Steps[PageIndex].Summary, (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Light, StyleManager.AppColor.FootballBlack.ColorInfo)
        };

        /// <summary>
        /// Height of the floating button row, set by the page once it has laid the buttons out.
        /// </summary>
        public int FloatingContainerHeight { get; set; }

        /// <summary>
        /// Set when the flow is over (created or cancelled); the page pops itself.
        /// </summary>
        public bool? ClosePage
        {
            get => _closePage;
            private set => this.RaiseAndSetIfChanged(ref _closePage, value);
        }

        public ReactiveCommand<Unit, DBReturnStatus> InsertTeamActivity
            => ReactiveCommand.CreateFromTask(_ => InsertTeamActivityImpl());

        public HOCreateActivityViewModel(HOTeamDTO hoTeam)
        {
            // Registered first, so the step view models created afterwards can fetch this instance
            // by RuntimeID.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            HOTeam = hoTeam;
            // PageIndex is still 0 here, so the view title is the first step's.
            ViewTitle = PageTitle;

            // All id lists start empty rather than null, so the steps can add to them directly.
            Activity = new KOTeamActivityModel
            {
                TeamId = hoTeam.Id,
                ClubId = hoTeam.ClubGUID,
                IsPublic = true,
                IsOpenForSignup = true,
                IsOpenForSignOff = true,
                VisibleToAll = true,
                UseReminderSettingsFromActivityType = true,
                PersonAccessList = new List<decimal>(),
                GroupAccessList = new List<int>(),
                TeamTasksList = new List<int>(),
            };

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // The header is built only on the first resume, before the base class handles the
            // resume.
            if (firstResume)
            {
                InitPageHeaderItems();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            // Built once; the header's title and text rows are taken from PageIndex as it is at
            // this point.
            if (PageHeaderItems != null)
            {
                return;
            }

            PageHeaderItems = new List<TileModel>
            {
                new TileModel
                {
                    CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                    Extras = new DynamicHeaderConfiguration
                    {
                        TopImage = new ImageReference(HOTeam.ClubLogoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                        Title = PageTitle,
                        TextRows = PageSummary
                    }
                },
                new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                }
            };
        }

        /// <summary>
        /// Checks the details step; stops at the first gap so that one message shows at a time.
        /// </summary>
        public bool ValidateForm()
        {
            string error = null;
            // Ticks of 0 is the default DateTime, taken as a time not yet set. The checks run in
            // order and the first gap wins, so a missing type is reported even when the name is
            // also empty. Equal start and end times fail the last check.
            if (Activity.TypeId <= 0)
                error = "Du mangler at vælge en type";
            else if (Activity.SignUpTypeId <= 0)
                error = "Du mangler at vælge en tilmeldingstype";
            else if (Activity.Name.IsNullEmptyOrWhiteSpace())
                error = "Du mangler at angive en overskrift";
            else if (Activity.StartTime.Ticks == 0)
                error = "Du mangler at angive et starttidspunkt";
            else if (Activity.EndTime.Ticks == 0)
                error = "Du mangler at angive en sluttidspunkt";
            else if (Activity.StartTime >= Activity.EndTime)
                error = "Sluttidspunktet skal være senere end starttidspunktet";

            if (error != null)
            {
                ShowAlertDialog(error, "Fejl", "Ok");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cancel: asks before throwing away what was entered, closes at once when nothing was.
        /// </summary>
        public void CloseDialog()
        {
            // When name, type and start time are all still at their defaults, nothing was entered
            // and the page closes without asking; any one of them set brings up the confirmation.
            if (Activity.Name.IsNullEmptyOrWhiteSpace() && Activity.TypeId <= 0 && Activity.StartTime.Ticks == 0)
            {
                ClosePage = true;
                return;
            }

            ShowConfirmationDialog("Vil du annullere oprettelsen af aktiviteten?", TXT.Cancel, true,
                new Command { CommandName = TXT.No, CommandAction = new SSAction(_ => { }) },
                new Command
                {
                    CommandName = TXT.Yes,
                    CommandAction = new SSAction(x =>
                    {
                        // Dismissing the dialog by touching outside it keeps the page open.
                        if (!x.IsCancelledByTouchOutside)
                        {
                            ClosePage = true;
                        }
                    })
                });
        }

        async Task<DBReturnStatus> InsertTeamActivityImpl()
        {
            // A failed validation returns null without sending a request; ValidateForm has already
            // shown the message.
            if (!ValidateForm())
            {
                return null;
            }

            IsBusy = true;
            var response = await ServiceAPI.HOTeamActivity.InsertTeamActivity(Activity);
            IsBusy = false;

            // A null response means the call failed; it is reported and turned into a status by
            // DBReturnStatus.FromNullResponse.
            if (response == null)
            {
                ShowAlertDialog(TXT.ServerCommunicationErrorMessage, TXT.Error, TXT.Ok);
                return DBReturnStatus.FromNullResponse();
            }

            if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, TXT.Error, TXT.Ok);
                return response;
            }

            // Sends the server's ReturnValue under the HOTeamActivitiesListIsDirty key before
            // closing, so subscribers to that key learn of the new activity.
            RxMessageBus.SendMessage(response.ReturnValue, "HOTeamActivitiesListIsDirty");
            // Falls back to a fixed text when the server message has no visible characters.
            ShowToast(response.MessageText.HasVisibleCharacters() ? response.MessageText : "Aktiviteten er oprettet");
            ClosePage = true;
            return response;
        }
    }
}
