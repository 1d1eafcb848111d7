using System;
using System.Threading.Tasks;
using System.Reactive;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

namespace TALTENEX.Fodbold.BLL.ViewModels
{

    /// <summary>
    /// Confirms deletion of one team activity, optionally with all its recurrences and with a
    /// notice to participants. The Delete command stays disabled until DeleteRecurrences has a
    /// value.
    /// </summary>
    public class HODeleteActivityViewModel : HOViewModelBase
    {
        #region Fields

        private TeamActivityModel hoActivity;

        // Needs to be Nullable for property binding
        private bool? deleteRecurrences;
        private bool logInMessageCenter;

        private DBReturnStatus deleteResult;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the is reccurent.
        /// </summary>
        /// <value>The is reccurent.</value>
        public bool IsReccurent { get; set; }

        /// <summary>
        /// Gets or sets the info text.
        /// </summary>
        /// <value>The info text.</value>
        public string InfoText { get; private set; }

        /// <summary>
        /// Gets or sets the delete single label text.
        /// </summary>
        /// <value>The delete single label text.</value>
        public string DeleteSingleLabelText { get { return "Slet kun denne forekomst"; } }

        /// <summary>
        /// Gets or sets the delete recurrences label text.
        /// </summary>
        /// <value>The delete recurrences label text.</value>
        public string DeleteRecurrencesLabelText { get { return "Slet alle forekomster"; } }

        /// <summary>
        /// Gets or sets the log in message center label text.
        /// </summary>
        /// <value>The log in message center label text.</value>
        public string LogInMessageCenterLabelText { get { return "Send automatisk en besked til deltagere om at aktivitet er slettet"; } }

        /// <summary>
        /// Gets or sets the name of the activity
        /// </summary>
        /// <value>The name of the activity.</value>
        public string HOActivityName { get { return hoActivity.Name; } }

        /// <summary>
        /// Gets or sets the delete recurrences.
        /// </summary>
        /// <value>The delete recurrences.</value>
        public bool? DeleteRecurrences
        {
            get { return deleteRecurrences; }
            set { this.RaiseAndSetIfChanged(ref deleteRecurrences, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="HODeleteActivityViewModel"/> log in message center.
        /// </summary>
        /// <value><c>true</c> if log in message center; otherwise, <c>false</c>.</value>
        public bool LogInMessageCenter
        {
            get { return logInMessageCenter; }
            set { this.RaiseAndSetIfChanged(ref logInMessageCenter, value); }
        }

        /// <summary>
        /// Gets or sets the delete result.
        /// </summary>
        /// <value>The delete result.</value>
        public DBReturnStatus DeleteResult
        {
            get { return deleteResult; }
            set { this.RaiseAndSetIfChanged(ref deleteResult, value); }
        }

        #region Reactive Properties and Commands

        /// <summary>
        /// Gets the delete.
        /// </summary>
        /// <value>The delete.</value>
        public ReactiveCommand<Unit, DBReturnStatus> Delete
        {
            get
            {
                // A new command is built on every read, so subscribers to one instance never see
                // executions of another. The delete can run only once DeleteRecurrences is
                // non-null.
                return ReactiveCommand.CreateFromTask<Unit, DBReturnStatus>(unit => DeleteImpl(), (this).WhenAnyValue(x => x.DeleteRecurrences, x => x.HasValue));
            }
        }

        #region Delete

        /// <summary>
        /// Deletes the impl.
        /// </summary>
        /// <returns>The impl.</returns>
        async Task<DBReturnStatus> DeleteImpl()
        {
            IsBusy = true;
            // A null DeleteRecurrences is passed as false, meaning only this occurrence is
            // deleted.
            DeleteResult = await ServiceAPI.HOTeamActivity.DeleteTeamActivity(hoActivity.Id, LogInMessageCenter, DeleteRecurrences.GetValueOrDefault());
            // IsBusy is reset only if the call returns. If it throws, IsBusy stays true and
            // neither DidDelete nor the list message fires.
            IsBusy = false;
            var isSuccess = DeleteResult.IsSuccess;
            // Listeners hear about failures as well as successes. The bool is
            // DeleteResult.IsSuccess.
            DidDelete?.Invoke(this, isSuccess);
            if (isSuccess)
            {
                // Marks the activities list as stale so it reloads. This happens only after a
                // successful delete.
                RxMessageBus.SendMessage(0, "HOTeamActivitiesListIsDirty");
            }
            return DeleteResult;
        }
        #endregion

        #region Events
        public EventHandler<bool> DidDelete;
        #endregion

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HODeleteActivityViewModel"/> class.
        /// </summary>
        /// <param name="hoActivity">Ho activity.</param>
        /// <param name="isReccurent">If set to <c>true</c> is reccurent.</param>
        public HODeleteActivityViewModel(TeamActivityModel hoActivity, bool isReccurent)
        {
            this.hoActivity = hoActivity;
            IsReccurent = isReccurent;
            // A non-recurring activity has no choice to make, so DeleteRecurrences is preset to
            // false, which enables Delete at once.
            if (!isReccurent)
            {
                DeleteRecurrences = false;
            }
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        #endregion
    }
}
