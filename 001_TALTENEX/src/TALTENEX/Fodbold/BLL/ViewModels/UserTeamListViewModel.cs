/*
 * Loads the logged-in user's saved teams into a bindable list and shares the result with other
 * view models over a message bus. The fetch runs through a command or, after a login message,
 * directly. It stops early with an inline prompt and an empty list when the user is not logged in
 * or the subscription has expired. Otherwise it subscribes to the completion and failure events of
 * a data object before starting the request. On success it publishes whether the list is empty and
 * the team/pool pairs as text. `InValid` starts true, can be set from bus messages and is cleared
 * after each successful load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.Helper;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class UserTeamListViewModel : ViewModelBase
    {
        /// <summary>
        /// Read at construction and re-read on each "ViewModel_RefreshUser" message, so the next
        /// fetch uses the current user.
        /// </summary>
        int userId;

        List<UserTeamDTO> userTeams;
        public ReactiveCommand<Unit, Unit> FetchUserTeamsCommand { get; private set; }
        public List<UserTeamDTO> UserTeams
        {
            get => this.userTeams;
            set => this.RaiseAndSetIfChanged(ref this.userTeams, value);
        }

        private Exception fetchUserTeamsException;
        public Exception FetchUserTeamsException
        {
            get => fetchUserTeamsException;
            set => this.RaiseAndSetIfChanged(ref this.fetchUserTeamsException, value);
        }

        public SubscriptionHelper.SubscriptionState Subscription { get; set; }

        /// <summary>
        /// Joins each team's TeamId and PoolId with a comma and separates pairs with semicolons.
        /// For example, (5, 12) and (7, 3) build "5,12;7,3;", which is trimmed to "5,12;7,3". A
        /// null or empty list gives "".
        /// </summary>
        public string TeamPoolCSV
        {
            get
            {
                if (UserTeams.NullOrEmpty()) return "";
                string teamPoolString = "";
                UserTeams.ForEach(t => teamPoolString += string.Format("{0},{1};", t.TeamId, t.PoolId));
                teamPoolString = teamPoolString.TrimEnd(';');
                return teamPoolString;
            }
        }

        public bool InValid { get; private set; } = true;

        public UserTeamListViewModel(object viewContext) : base(viewContext)
        {
            userId = UserAccount.GetUserId();

            FetchUserTeamsCommand = ReactiveCommand.Create(FetchUserTeams);
            // Exceptions thrown while the command runs `FetchUserTeams` are stored here instead of
            // reaching the caller.
            FetchUserTeamsCommand.ThrownExceptions.Subscribe(ex => FetchUserTeamsException = ex);

            // Any dictionary message that carries the "UserTeam_ListInvalid" key sets `InValid` to
            // that key's value, for example the one `UserTeamViewModel` sends after an insert or
            // delete.
            RxMessageBus.Listen<Dictionary<string, bool>>().Where(x => x.ContainsKey("UserTeam_ListInvalid")).Subscribe(x => InValid = x["UserTeam_ListInvalid"]);
            RxMessageBus.Listen<object>("ViewModel_RefreshUser").Subscribe(x =>
            {
                userId = UserAccount.GetUserId();
            });

            RxMessageBus.Listen<bool>("LocalUser_LoggedIn").Subscribe(x =>
            {
                // Calls the fetch directly, not through the command, so its exceptions bypass
                // `ThrownExceptions`.
                if (x) FetchUserTeams();
            });

            AnalyticsTrackingSegment = TrackingAppSegment.MH;
        }

        void FetchUserTeams()
        {
            var isLoggedIn = UserAccount.IsLoggedIn();
            var subscription = new SubscriptionHelper.SubscriptionState();

            if (!isLoggedIn)
            {
                if (UserMessageConfig.InlineEnabled && IsViewVisible)
                {
                    var commandLogin = new Command() { CommandName = "Log ind", CommandAction = new SSAction(x => RxMessageBus.SendMessage<Tuple<TargetView, System.Action>>(new Tuple<TargetView, Action>(TargetView.Action, null), "UserTeam_RequestLogin")) };
                    Command.ShowInlineView("Du skal være logget ind for at anvende 'Mine hold'", new Command[] { commandLogin });
                }
                UserTeams = new List<UserTeamDTO>();
                return;
            }

            if (subscription.IsExpired)
            {
                if (UserMessageConfig.InlineEnabled && IsViewVisible)
                {
                    var commandBuy = new Command() { CommandName = "Køb abonnemet", CommandAction = new SSAction(x => RxMessageBus.SendMessage<object>(null, "UserTeam_RequestSubscription")) };
                    Command.ShowInlineView(subscription.ExpirationInfoShort, new Command[] { commandBuy });
                }
                UserTeams = new List<UserTeamDTO>();
                return;
            }

            Command.HideInlineView();
            IsBusy = true;

            UserTeamDTO userTeamDTO = new UserTeamDTO();
            IDisposable subscription1 = null;
            // The variable is declared first so the handler can dispose its own subscription. Only
            // the first completion or failure event of this request is handled.
            subscription1 = Observable.Merge(
                Observable.FromEventPattern<DtoEventArgs>(userTeamDTO, "OnComplete"),
                Observable.FromEventPattern<DtoEventArgs>(userTeamDTO, "OnFailure")
            )
            .ObserveOn(System.Threading.SynchronizationContext.Current)
            .Subscribe(result => {
                IsBusy = false;
                switch (result.EventArgs.EventName)
                {
                    case "OnComplete":

                        var empty = userTeamDTO.Result.List.NullOrEmpty();
                        RxMessageBus.SendMessage(Tuple.Create("UserTeam_Empty", empty));

                        if (empty)
                        {
                            // The backing field is cleared without notification, and then the
                            // empty list is assigned through the property, which raises a single
                            // change.
                            userTeams = null;
                            TriggerNoTeamsMessage();
                            UserTeams = new List<UserTeamDTO>();
                        }
                        else
                        {
                            UserTeams = userTeamDTO.Result.List;
                        }

                        // Sent after `UserTeams` is updated, so the CSV matches the new list; an
                        // empty result sends "".
                        RxMessageBus.SendMessage(new Dictionary<string, string>() { { "UserTeam_TeamPoolCSV", TeamPoolCSV } });

                        InValid = false;
                        break;
                    case "OnFailure":
                        // A failure that carries an exception is stored but leaves `UserTeams`
                        // unchanged. A failure without one clears the list.
                        if (result.EventArgs.Exception != null)
                        {
                            FetchUserTeamsException = result.EventArgs.Exception;
                        }
                        else
                        {
                            UserTeams = new List<UserTeamDTO>();
                        }

                        break;
                }
                subscription1.Dispose();
            });
            // Starts the request only after the event subscription exists, so no completion or
            // failure event is missed.
            userTeamDTO.GetList(userId);
        }

        void DisableUserTeamLists()
        {
            RxMessageBus.SendMessage(new Dictionary<string, bool>() { { "UserTeam_ListDisabled", true } });
        }

        /// <summary>
        /// Shows the no-teams descriptor only when inline messages are enabled and the view is
        /// visible.
        /// </summary>
        public void TriggerNoTeamsMessage()
        {
            if (UserMessageConfig.InlineEnabled && IsViewVisible)
            {
                var inlineCommand = new RxInteractionDescriptor_UserTeamNoTeamsMessage() { Alignment = Alignment.Top, Margins = new Margins(0, 40, 0,0) };
                Command.ShowFromDescriptor(inlineCommand);
            }
        }
    }
}
