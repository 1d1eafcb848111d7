/*
 * Handles creating or editing one referee absence and sending it to the server, or deleting it.
 * Both constructors build a private working DTO, and Init copies its values into bindable backing
 * fields. InsertAbsence copies those fields back, validates the union and calls InsertRefAbsence
 * on a fresh request DTO. DeleteAbsence first asks for confirmation, offering a series choice for
 * recurring items, and then calls DeleteRefAbsence. Both requests report back through one-shot
 * OnComplete/OnFailure subscriptions. On success they set EditComplete and post
 * "RefereeAbsenceListDirty", which the list view model listens for so it can refetch.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using static TALTENEX.Fodbold.BLL.Helper.DateHelper;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class RefereeAbsenceEditViewModel : ViewModelBase
    {
        public const string UnsetClockDisplay = "--:--";
        private long userPersonId;

        /// <summary>
        /// The DTO actually sent to the server. The bound properties below are copied into it only
        /// when InsertAbsence runs, so edits made in the view do not appear in WorkingItem before
        /// that.
        /// </summary>
        private RefAbsenceDTO workingItem;
        public RefAbsenceDTO WorkingItem
        {
            get { return workingItem; }
            set { this.RaiseAndSetIfChanged(ref workingItem, value); }
        }

        private bool editComplete;
        public bool EditComplete
        {
            get { return editComplete; }
            set { this.RaiseAndSetIfChanged(ref editComplete, value); }
        }

        private DateTime dateFrom;

        private DateTime? dateTo;

        private TimeSpan? timeFrom;

        private TimeSpan? timeTo;

        /// <summary>
        /// A plain public field, so changing it raises no change notification. Init copies it from
        /// the working item and InsertAbsence copies it back.
        /// </summary>
        public bool IsRefExaminer = false;

        private int unionId;

        /// <summary>
        /// This default text is replaced in Init by the working item's UnionName.
        /// </summary>
        private string unionName = TXT.Get("not_chosen");

        /// <summary>
        /// True only when the parameterless constructor was used. It selects the submit title, the
        /// extra "both" picker entry and the wording of the insert error.
        /// </summary>
        private bool isNew;

        private string recurrenceRule;

        private string description;

        public TimeSpan? TimeFrom
        {
            get { return timeFrom; }
            set { this.RaiseAndSetIfChanged(ref timeFrom, value); }
        }

        public TimeSpan? TimeTo
        {
            get { return timeTo; }
            set { this.RaiseAndSetIfChanged(ref timeTo, value); }
        }

        public DateTime DateFrom
        {
            get { return dateFrom; }
            set { this.RaiseAndSetIfChanged(ref dateFrom, value); }
        }

        public DateTime? DateTo
        {
            get { return dateTo; }
            set { this.RaiseAndSetIfChanged(ref dateTo, value); }
        }

        public int UnionId
        {
            get { return unionId; }
            set { this.RaiseAndSetIfChanged(ref unionId, value); }
        }

        public string UnionName
        {
            get { return unionName; }
            set { this.RaiseAndSetIfChanged(ref unionName, value); }
        }

        private bool timeEnabled = true;

        public bool TimeEnabled
        {
            get { return timeEnabled; }
            set { this.RaiseAndSetIfChanged(ref timeEnabled, value); }
        }

        private bool allDay = false;
        public bool AllDay
        {
            get { return allDay; }
            set
            {
                // TimeEnabled is updated before allDay, so it always holds the inverse of the last
                // value set through this property. InsertAbsence reads TimeEnabled, not AllDay, to
                // decide whether times are sent.
                this.TimeEnabled = !value;
                this.RaiseAndSetIfChanged(ref allDay, value);
            }
        }

        public string RecurrenceRule
        {
            get { return recurrenceRule; }
            set { this.RaiseAndSetIfChanged(ref recurrenceRule, value); }
        }

        public string Description
        {
            get { return description; }
            set { this.RaiseAndSetIfChanged(ref description, value); }
        }

        public string SubmitButtonTitle
        {
            get { return isNew ? TXT.Get("add") : TXT.Get("save"); }
        }

        public List<string> UnionPickerValues
        {
            get
            {
                // The list is rebuilt on every get: three entries when editing, and four for a new
                // absence because "both" is added only then.
                List<string> list = new List<string> { TXT.Get("not_chosen"), TXT.Get("local1"), TXT.Get("taltenex_short") };
                if (this.isNew)
                {
                    list.Add(TXT.Get("both"));
                }
                return list;
            }
        }
        public bool IsTALTENEXReferee
        {
            get;
            set;
        }

        public ReactiveCommand<Unit, Unit>? InsertAbsenceCommand { get; private set; }
        public ReactiveCommand<Unit, Unit>? DeleteAbsenceCommand { get; private set; }


        public RefereeAbsenceEditViewModel(bool isTALTENEXReferee)
        {
            this.ViewTitle = TXT.Get("new2", "absence");
            this.IsTALTENEXReferee = isTALTENEXReferee;
            // A new absence starts at the current date and time; every other field keeps its
            // default, including Id 0, which InsertAbsence sends as null.
            this.workingItem = new RefAbsenceDTO
            {
                DateFrom = DateTime.Now
            };
            this.isNew = true;
            this.Init();
        }

        public RefereeAbsenceEditViewModel(RefAbsenceDTO item, bool isTALTENEXReferee)
        {
            this.ViewTitle = TXT.Get("edit", "absence");
            this.IsTALTENEXReferee = isTALTENEXReferee;
            // A fresh DTO is filled from item, so this view model never writes to the caller's
            // instance. AllDay is not copied here; Init derives it from the two times.
            this.workingItem = new RefAbsenceDTO { Id = item.Id, DateFrom = item.DateFrom, DateTo = item.DateTo, TimeFrom = item.TimeFrom, TimeTo = item.TimeTo, Description = item.Description, UnionId = item.UnionId, UnionName = item.UnionName, IsRefExaminer = item.IsRefExaminer, IsAvailableAsExaminer = item.IsAvailableAsExaminer, RecurrenceId = item.RecurrenceId };
            this.Init();
        }

        void Init()
        {
            UserAccount localUser = this.LocalUser;
            // The person id is captured once and sent with every insert and delete request.
            this.userPersonId = localUser.PersonId;
            this.InsertAbsenceCommand = ReactiveCommand.Create(InsertAbsence);
            this.DeleteAbsenceCommand = ReactiveCommand.CreateFromTask(DeleteAbsence);
            // Backing fields are assigned directly rather than through the properties, so no
            // change notifications fire during construction.
            this.dateFrom = this.workingItem.DateFrom;
            this.dateTo = this.workingItem.DateTo;
            this.timeFrom = this.workingItem.TimeFrom;
            this.timeTo = this.workingItem.TimeTo;
            this.description = this.workingItem.Description;
            // All-day is inferred only when both times are null. For example, TimeFrom 08:00 with
            // TimeTo null gives allDay false.
            this.allDay = !timeFrom.HasValue && !timeTo.HasValue;
            this.unionId = this.workingItem.UnionId;
            this.unionName = this.workingItem.UnionName;
            this.IsRefExaminer = this.workingItem.IsRefExaminer;

            // Non-TALTENEX referees always get union 1, set through the property so bindings
            // update. This overrides the working item's union even in edit mode.
            if (!this.IsTALTENEXReferee)
            {
                this.UnionId = 1;
            }
            this.AnalyticsTrackingSegment = TrackingAppSegment.DG;
        }

        private void InsertAbsence()
        {
            // The bound values are copied back first, so the union check below sees the current
            // selection.
            workingItem.DateFrom = dateFrom;
            workingItem.DateTo = dateTo;
            workingItem.TimeFrom = timeFrom;
            workingItem.TimeTo = timeTo;
            workingItem.AllDay = this.AllDay;
            workingItem.UnionId = unionId;
            workingItem.UnionName = unionName;
            workingItem.Description = description;
            workingItem.IsRefExaminer = IsRefExaminer;

            // if vælg afdeling not yet selected - return
            if (workingItem.UnionId == 0)
            {
                RxInteraction.Command.ShowAlertDialog(TXT.Get("block_insert_absence_add_union"));
                return;
            }

            // IsBusy is raised only after validation passes, so the union alert never leaves the
            // view busy.
            this.IsBusy = true;
            // A separate DTO carries the request and raises the completion events; workingItem
            // only supplies the values.
            RefAbsenceDTO dto = new RefAbsenceDTO();
            IDisposable subscription = null;
            // Both events are merged and observed on the synchronization context current when the
            // command runs. The subscription disposes itself after the first event, so each call
            // handles exactly one outcome. The request is started only after Subscribe returns, so
            // `subscription` is assigned before the handler can use it.
            subscription = Observable.Merge(Observable.FromEventPattern<DtoEventArgs>(dto, "OnComplete"), Observable.FromEventPattern<DtoEventArgs>(dto, "OnFailure"))
                .ObserveOn(SynchronizationContext.Current).Subscribe((result) =>
                {
                    switch (result.EventArgs.EventName)
                    {
                        case "OnComplete":
                            // A negative DBReturn.Value is a server-side rejection: its message is
                            // shown and the view stays open. Zero or positive counts as success.
                            if (result.EventArgs.DBReturn.Value < 0)
                            {
                                this.IsBusy = false;
                                RxInteraction.Command.ShowAlertDialog(result.EventArgs.DBReturn.Message);
                            }
                            else
                            {
                                // EditComplete lets the view close, and the message marks the
                                // absence list dirty so it reloads on its next resume.
                                this.EditComplete = true;
                                this.IsBusy = false;
                                RxMessageBus.SendMessage<bool>(true, "RefereeAbsenceListDirty");
                            }
                            break;
                        case "OnFailure":
                            this.IsBusy = false;
                            string Error = isNew ? TXT.Get("error_inserting_absence") : TXT.Get("error_updating_absence");
                            RxInteraction.Command.ShowAlertDialog(Error);
                            break;
                    }
                    subscription.Dispose();
                });

            // An Id of 0 or less is sent as null. Times are sent as null when TimeEnabled is
            // false. recurrenceRule comes from the property, and IsAvailableAsExaminer is passed
            // through from the working item unchanged.
            dto.InsertRefAbsence(
                this.workingItem.Id <= 0 ? null : this.workingItem.Id,
                workingItem.DateFrom,
                workingItem.DateTo,
                !this.TimeEnabled ? null : workingItem.TimeFrom,
                !this.TimeEnabled ? null : workingItem.TimeTo,
                workingItem.Description,
                workingItem.UnionId,
                this.userPersonId,
                workingItem.IsAvailableAsExaminer,
                recurrenceRule
            );
        }

        private async Task DeleteAbsence()
        {
            RxInteraction.Command.RecoveryOption result = RxInteraction.Command.RecoveryOption.None;
            // A zero recurrence id means the absence is not part of a series.
            int recurId = workingItem.RecurrenceId.GetValueOrZero();

            // Recurring items get three options. Choosing the single delete resets recurId to 0,
            // so only this occurrence goes to the server. For example, with RecurrenceId 7, "Slet
            // alle" sends 7 and "Slet denne" sends 0.
            if (recurId > 0)
            {
                result = await RxInteraction.Command.AwaitConfirmationDialog(TXT.Get("recurrences_confirm_delete_series"), TXT.Get("confirm", "deletion"), RxInteraction.Command.CancelOption(), RxInteraction.Command.DeleteOption("Slet denne"), RxInteraction.Command.DeleteSeriesOption("Slet alle"));
                if (result == RxInteraction.Command.RecoveryOption.Delete)
                {
                    recurId = 0;
                }
            }
            else
            {
                result = await RxInteraction.Command.AwaitConfirmationDialog(TXT.Get("confirm_delete_absence"), TXT.Get("confirm", "deletion"), RxInteraction.Command.CancelOption(), RxInteraction.Command.DeleteOption());
            }

            // Cancel, or any other result, ends the method without a request.
            if (result == RxInteraction.Command.RecoveryOption.Delete || result == RxInteraction.Command.RecoveryOption.DeleteSeries)
            {
                this.IsBusy = true;
                RefAbsenceDTO dto = new RefAbsenceDTO();
                IDisposable subscription = null;
                // The same one-shot subscription pattern as in InsertAbsence; only the error text
                // differs.
                subscription = Observable.Merge(Observable.FromEventPattern<DtoEventArgs>(dto, "OnComplete"), Observable.FromEventPattern<DtoEventArgs>(dto, "OnFailure"))
                    .ObserveOn(SynchronizationContext.Current).Subscribe((result) =>
                    {
                        switch (result.EventArgs.EventName)
                        {
                            case "OnComplete":
                                if (result.EventArgs.DBReturn.Value < 0)
                                {
                                    this.IsBusy = false;
                                    RxInteraction.Command.ShowAlertDialog(result.EventArgs.DBReturn.Message);
                                }
                                else
                                {
                                    this.EditComplete = true;
                                    this.IsBusy = false;
                                    RxMessageBus.SendMessage<bool>(true, "RefereeAbsenceListDirty");
                                }
                                break;
                            case "OnFailure":
                                this.IsBusy = false;
                                string Error = TXT.Get("error_deleting_absence");
                                RxInteraction.Command.ShowAlertDialog(Error);
                                break;
                        }
                        subscription.Dispose();
                    });
                // The delete request starts after the subscription is in place, so its completion
                // event cannot be missed.
                dto.DeleteRefAbsence(workingItem.Id, userPersonId, recurId);
            }
        }
    }
}
