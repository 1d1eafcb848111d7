/*
 * Backs a tile that shows one team activity for a person. The GetActivity command refetches the
 * activity by id for the tile's team and stores it in Activity, which raises change notifications.
 * AllowUnsubscription decides whether the person may still sign off.
 */
namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
    using DAL.AppService.DTO;
    using DAL.AppService.DTO.HOTeamActivity;
    using global::AlreTor.BLL;
    using BLL.HO;
    using ReactiveUI;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class HOActivityInfoTileViewModel : HOViewModelBase
    {
        public HOTeamDTO HOTeam { get; private set; }

        private TeamActivityPersonModel activity;
        public TeamActivityPersonModel Activity { get => activity; set => this.RaiseAndSetIfChanged(ref activity, value); }

        public ReactiveCommand<TeamActivityPersonModel, TeamActivityPersonModel> GetActivity { get; private set; }

        public HOActivityInfoTileViewModel(HOTeamDTO hoTeam)
        {
            this.HOTeam = hoTeam;

            GetActivity = ReactiveCommand.CreateFromTask<TeamActivityPersonModel, TeamActivityPersonModel>((a) => { return GetActivityImpl(a); });
        }

        private async Task<TeamActivityPersonModel> GetActivityImpl(TeamActivityPersonModel activity)
        {
            // IsBusy is cleared before the result is checked, so any alert appears after the busy
            // state ends.
            this.IsBusy = true;

            // A missing Id becomes 0 through GetValueOrDefault.
            TeamActivityPersonModel result = await HoUtils.GetTeamActivityPerson(activity.Id.GetValueOrDefault(), HOTeam);

            this.IsBusy = false;

            // Activity is replaced only on success. A failed fetch keeps the previous value and
            // shows an alert instead.
            if (result != null)
                Activity = result;
            else
                ShowAlertDialog("Data blev ikke hentet korrekt.");

            return null;
        }

        public bool AllowUnsubscription(TeamActivityPersonModel activity)
        {
            // The checks run in order. A passed deadline or an already unsubscribed status blocks
            // sign-off before the activity's own flag is read, and a null status id converts from
            // 0.
            if (activity.TeamActivity.IsDeadlineExceeded())
                return false;

            if (activity.SignUpStatusId.GetValueOrDefault().ToEnum<SignUpStatusKind>() == SignUpStatusKind.Unsubscribed)
                return false;

            return activity.TeamActivity.IsOpenForSignoff;
        }
    }
}
