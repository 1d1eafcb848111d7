/*
 * Lets the user resolve a scheduling conflict for one team activity, identified by the id given at
 * construction. GetConflictHandling loads the conflict data from ServiceAPI and keeps any
 * competition rounds it contains. PickCompetition lets the user choose one of those rounds.
 * SaveConflictHandling sends the ResetActivity choice and the chosen round to the service, and
 * DeleteActivity removes the activity; both first ask for confirmation. Each command reports
 * through bindable properties: Error, the busy flags and the two result statuses. Load must run
 * before PickCompetition, because the round list is only filled by a successful load.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using static AlreTor.BLL.RxUI.RxInteraction;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
  public class HOTeamActivityConflictHandlingViewModel : HOViewModelBase
  {
    #region Constructor
    /// <summary>
    /// Each command wraps its Impl method and emits that method's return value. The value is null
    /// when the user cancels or an exception is caught, so subscribers must handle null.
    /// </summary>
    public HOTeamActivityConflictHandlingViewModel(int activityId, ConflictTextModel conflict)
    {
      _activityId = activityId;
      this.Conflict = conflict;

      GetConflictHandling = ReactiveCommand.CreateFromTask(_ =>
      {
        return this.GetConflictHandlingImpl();
      });

      SaveConflictHandling = ReactiveCommand.CreateFromTask(_ =>
      {
        return this.SaveConflictHandlingImpl();
      });

      DeleteActivity = ReactiveCommand.CreateFromTask(_ =>
      {
        return this.DeleteActivityImpl();
      });

      this.AnalyticsTrackingSegment = TrackingAppSegment.KK;
    }

    #endregion

    #region Public properties
    public ConflictTextModel Conflict { get; private set; }
    /// <summary>
    /// Fixed at false, so the missing-round check in SaveConflictHandlingImpl only takes effect if
    /// this is changed.
    /// </summary>
    public bool IsCompetitionConflict => false;

    public HOTeamActivityConflictHandling ConflictHandling
    {
      get => conflictHandling;
      set => this.RaiseAndSetIfChanged(ref conflictHandling, value);
    }

    public ErrorInfo Error
    {
      get => errorInfo;
      set => this.RaiseAndSetIfChanged(ref errorInfo, value);
    }

    /// <summary>
    /// The nullable value is passed unchanged to InsertConflictHandling, so null (no choice made)
    /// reaches the service as-is.
    /// </summary>
    public bool? ResetActivity
    {
      get => resetActivity;
      set => this.RaiseAndSetIfChanged(ref resetActivity, value);
    }

    public bool IsBusySavingConflictHandling
    {
      get => isBusySavingConflictHandling;
      set => this.RaiseAndSetIfChanged(ref isBusySavingConflictHandling, value);
    }

    public bool IsBusyDeletingActivity
    {
      get => isBusyDeletingActivity;
      set => this.RaiseAndSetIfChanged(ref isBusyDeletingActivity, value);
    }

    public DBReturnStatus SaveConflictHandlingResult
    {
      get => saveConflictHandlingResult;
      set => this.RaiseAndSetIfChanged(ref saveConflictHandlingResult, value);
    }

    public DBReturnStatus DeleteActivityResult
    {
      get => deleteActivityResult;
      set => this.RaiseAndSetIfChanged(ref deleteActivityResult, value);
    }

    public List<HOTeamActivityConflictCompetitionRoundData> ConflictCompetitionRounds
    {
      get => conflictCompetitionRounds;
      set => this.RaiseAndSetIfChanged(ref conflictCompetitionRounds, value);
    }

    public HOTeamActivityConflictCompetitionRoundData NewConflictCompetitionRound
    {
      get => newConflictCompetitionRound;
      set => this.RaiseAndSetIfChanged(ref newConflictCompetitionRound, value);
    }
    #endregion

    #region Commands

    public ReactiveCommand<Unit, HOTeamActivityConflictHandling> GetConflictHandling { get; private set; }
    private async Task<HOTeamActivityConflictHandling> GetConflictHandlingImpl()
    {
      try
      {
        this.IsBusy = true;

        // Awaits the service call; IsBusy is cleared only when the call returns normally.
        var res = await ServiceAPI.HOTeamActivity.GetConflict(_activityId);

        this.IsBusy = false;

        // A null response sets Error but still falls through. ConflictHandling then becomes null.
        // ConflictCompetitionRounds is only replaced when the response has at least one round, so
        // an empty list keeps the earlier value.
        if (res == null)
          this.Error = new ErrorInfo("Ingen data at vise");
        else if (res.CompetitionRoundList.NotNullAndAny())
          this.ConflictCompetitionRounds = res.CompetitionRoundList;

        this.ConflictHandling = res;
        return this.ConflictHandling;
      }
      catch (Exception ex)
      {
        this.Error = new ErrorInfo("Ingen data at vise", ex);
        // The previous ConflictHandling is left untouched on failure.
        return null;
      }
    }

    public ReactiveCommand<Unit, DBReturnStatus> SaveConflictHandling { get; private set; }
    private async Task<DBReturnStatus> SaveConflictHandlingImpl()
    {
      try
      {
        if (this.IsCompetitionConflict && this.ConflictHandling.CompetitionRoundList.NotNullAndAny() && this.NewConflictCompetitionRound == null)
        {
          Command.ShowAlertDialog("Hovsa! Du mangler vist at vælge et stævne");
          return null;
        }

        // A cancelled confirmation returns null before any busy flag, service call or result
        // property is touched.
        if ((await Command.AwaitConfirmationDialog("Vil du opdatere aktiviteten?", Command.CancelOption(), Command.ConfirmOption(TXT.Get("update")))).IsNegative())
          return null;

        this.IsBusySavingConflictHandling = true;
        // A fixed 500 ms wait runs after the busy flag is raised and before the service call.
        await Task.Delay(500);

        // Reads the backing field directly. The round key is null when no round has been picked.
        var res = await ServiceAPI.HOTeamActivity.InsertConflictHandling(_activityId, this.resetActivity, this.NewConflictCompetitionRound?.StadiumIdAndRound);
        this.IsBusySavingConflictHandling = false;
        // Both dirty notifications are sent whenever the service call returns, whatever status it
        // reports, so other views reload this activity.
        RxMessageBus.SendMessage(true, "HOActivityInfoIsDirty");
        RxMessageBus.SendMessage(_activityId, "HOTeamActivitiesListIsDirty");

        this.SaveConflictHandlingResult = res;
        return res;
      }
      catch (Exception ex)
      {
        // The exception becomes a status on SaveConflictHandlingResult, while the command itself
        // emits null.
        this.SaveConflictHandlingResult = DBReturnStatus.FromException(ex);
        return null;
      }
    }

    public ReactiveCommand<Unit, DBReturnStatus> DeleteActivity { get; private set; }
    private async Task<DBReturnStatus> DeleteActivityImpl()
    {
      try
      {
        if ((await Command.AwaitConfirmationDialog("Vil du slette aktiviteten?", Command.CancelOption(), Command.DeleteOption())).IsNegative())
          return null;

        this.IsBusyDeletingActivity = true;
        await Task.Delay(500);

        // Uses the same confirm, busy flag and 500 ms delay sequence as saving. No dirty messages
        // are sent here.
        var res = await ServiceAPI.HOTeamActivity.DeleteTeamActivity(_activityId, false, false);
        this.IsBusyDeletingActivity = false;

        this.DeleteActivityResult = res;
        return res;
      }
      catch (Exception ex)
      {
        this.DeleteActivityResult = DBReturnStatus.FromException(ex);
        return null;
      }
    }

    /// <summary>
    /// Builds one picker item per loaded round, titled with its name and date and carrying the
    /// round as payload. ForEach requires ConflictCompetitionRounds to be non-null, which holds
    /// only after a load that returned rounds.
    /// </summary>
    public void PickCompetition()
    {
      var items = new List<PickerSheetListItemModel>();
      var list = this.ConflictCompetitionRounds;
      list.ForEach(x =>
      {
        items.Add(new PickerSheetListItemModel
        {
          Title = x.StadiumNameAndDate,
          Payload = x,
          ItemSelected = (y) =>
          {
            var model = (PickerSheetListItemModel)y;
            // Matches the payload by reference against the current list. If the list was replaced
            // since the sheet opened, this yields null.
            this.NewConflictCompetitionRound = this.ConflictCompetitionRounds.FirstOrDefault(a => a == model.Payload);
          }
        });
      });
      // The preselected index is -1 when nothing is chosen; otherwise it is the first round with
      // the same name and date. For example, with rounds [A, B, C] and B chosen, the index is 1.
      this.RequestPickerSheet("Vælg stævne", items.ToArray(), this.NewConflictCompetitionRound == null ? -1 : Array.FindIndex(list.ToArray(), x => x.StadiumNameAndDate == this.NewConflictCompetitionRound.StadiumNameAndDate));
    }
    #endregion

    #region Private properties
    private int _activityId;
    private HOTeamActivityConflictHandling conflictHandling;
    private ErrorInfo errorInfo;
    private bool? resetActivity;
    private bool isBusySavingConflictHandling;
    private bool isBusyDeletingActivity;
    private DBReturnStatus saveConflictHandlingResult;
    private DBReturnStatus deleteActivityResult;
    private List<HOTeamActivityConflictCompetitionRoundData> conflictCompetitionRounds;
    private HOTeamActivityConflictCompetitionRoundData newConflictCompetitionRound;
    #endregion
  }
}
