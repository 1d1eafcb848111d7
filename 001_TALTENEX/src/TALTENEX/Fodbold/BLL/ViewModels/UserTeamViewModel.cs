/*
 * Adds and removes teams in the user's team list through `UserTeamDTO` and reports each outcome as
 * a toast, an alert and a boolean callback. After a successful change it broadcasts invalidation
 * flags on the message bus, which `UserTeamListViewModel` turns into its `InValid` state. It also
 * mirrors the list's emptiness from "UserTeam_Empty" messages into `Empty`. The user id is
 * refreshed on "ViewModel_RefreshUser", but the device id is read only once at construction.
 */
using System;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using static AlreTor.BLL.RxUI.RxInteraction;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class UserTeamViewModel : ViewModelBase
    {
        int userId, deviceId;
        /// <summary>
        /// Builds a new array from text lookups on every read.
        /// </summary>
        public string[] TabBarTitles { get { return new[] { TXT.Get("teams"), TXT.Get("matchprogram") }; } }
        /// <summary>
        /// Stays null until the first "UserTeam_Empty" message arrives, so null means unknown
        /// rather than empty.
        /// </summary>
        public bool? Empty { get => empty; set => this.RaiseAndSetIfChanged(ref this.empty, value); }

        bool? empty;

        public UserTeamViewModel(bool fetchUserContent = true) : base(fetchUserContent)
        {
            userId = UserAccount.GetUserId();
            deviceId = CoreSettings.GetDeviceID();

            RxMessageBus.Listen<Tuple<string, bool>>().Where(x => x.Item1 == "UserTeam_Empty").Subscribe(x => Empty = x.Item2);
            RxMessageBus.Listen<object>("ViewModel_RefreshUser").Subscribe(x => userId = UserAccount.GetUserId());

            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }

        /// <summary>
        /// Handlers are attached before `Insert` starts the request. The callback receives the
        /// server's `IsSuccess` on completion, false on a transfer failure and false if setup
        /// throws. A failed completion shows an alert only when the server returned a non-blank
        /// message.
        /// </summary>
        public void InsertUserTeam(int teamId, int poolId, Action<bool> completeAction)
        {
            try
            {
                UserTeamDTO userTeamDTO = new UserTeamDTO();
                userTeamDTO.OnComplete += (sender, e) =>
                {
                    IsBusy = false;
                    bool isSuccess = userTeamDTO.Result.DBReturn.IsSuccess;
                    if (isSuccess)
                    {
                        InvalidateUserTeamLists();
                        Command.ShowToast("Holdet blev tilføjet til Mine hold");
                    }
                    else if (!userTeamDTO.Result.DBReturn.Message.IsNullEmptyOrWhiteSpace())
                    {
                        Command.ShowAlertDialog(userTeamDTO.Result.DBReturn.Message);
                    }

                    completeAction?.Invoke(userTeamDTO.Result.DBReturn.IsSuccess);
                };
                userTeamDTO.OnFailure += (sender, e) =>
                {
                    IsBusy = false;
                    Command.ShowAlertDialog(TXT.Get("data_transfer_error_message"), TXT.Get("ok"));
                    completeAction?.Invoke(false);
                };

                // Sends a new DTO carrying only the team and pool ids, together with the stored
                // user and device ids.
                userTeamDTO.Insert(new UserTeamDTO() { TeamId = teamId, PoolId = poolId }, userId, deviceId);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                completeAction?.Invoke(false);
            }
        }

        /// <summary>
        /// Follows the same flow as `InsertUserTeam`, but identifies the entry only by its
        /// user-team id and shows a removal toast.
        /// </summary>
        public void DeleteUserTeam(int userTeamId, Action<bool> completeAction)
        {
            try
            {
                UserTeamDTO userTeamDTO = new UserTeamDTO();
                userTeamDTO.OnComplete += (sender, e) =>
                {
                    IsBusy = false;
                    bool isSuccess = userTeamDTO.Result.DBReturn.IsSuccess;
                    if (isSuccess)
                    {
                        InvalidateUserTeamLists();
                        Command.ShowToast("Holdet blev fjernet fra Mine hold");
                    }
                    else if (!userTeamDTO.Result.DBReturn.Message.IsNullEmptyOrWhiteSpace())
                    {
                        Command.ShowAlertDialog(userTeamDTO.Result.DBReturn.Message);
                    }

                    completeAction?.Invoke(userTeamDTO.Result.DBReturn.IsSuccess);
                };
                userTeamDTO.OnFailure += (sender, e) =>
                {
                    IsBusy = false;
                    Command.ShowAlertDialog(TXT.Get("data_transfer_error_message"), TXT.Get("ok"));
                    completeAction?.Invoke(false);
                };

                userTeamDTO.Delete(userTeamId);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                completeAction?.Invoke(false);
            }
        }

        void InvalidateUserTeamLists()
        {
            // Both flags travel in one dictionary. The list view model's key filter matches the
            // list flag and sets its `InValid` to true, while the match-program flag is left for
            // other listeners.
            RxMessageBus.SendMessage(new System.Collections.Generic.Dictionary<string, bool>() { { "UserTeam_ListInvalid", true }, { "UserTeam_MatchProgramInvalid", true } });
        }
    }
}
