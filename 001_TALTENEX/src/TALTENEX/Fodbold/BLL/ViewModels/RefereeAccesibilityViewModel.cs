/*
 * Loads a referee's availability settings from the remote service as soon as the view model is
 * built, and sends the edited settings back on request. Fetching and saving work the same way:
 * each creates a new RefAccesibilityDTO and merges its OnComplete and OnFailure events into one
 * stream. The stream is handled on the captured synchronization context, and it is disposed after
 * the first event. The request is started only after that subscription exists. The fetched DTO
 * becomes Accesibility, which the view edits in place, and saving reads its fields back out with
 * userPersonId.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class RefereeAccesibilityViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays 0 when no local user exists at construction, and is sent unchanged with both the
        /// fetch and the insert requests.
        /// </summary>
        private long userPersonId;
        private RefAccesibilityDTO accesibility;
        /// <summary>
        /// Filled field by field from the fetched DTO, so it keeps the fetched values while the
        /// view edits the separate object held in Accesibility.
        /// </summary>
        private RefAccesibilityDTO orgAccesibility;
        private bool _isBusySaving;

        public float CheckboxGroupDisabledAlpha => 0.35f;
        public string ShortInfoMesage => TXT.Get("accesibility_short_infomessage");
        /// <summary>
        /// Joins the two texts with no separator and lowercases only the second.
        /// </summary>
        public string CheckboxGroupTitle_Local => TXT.Get("local1") + TXT.Get("union").ToLower();
        public string CheckboxGroupTitle_TALTENEX => TXT.Get("taltenex_short");
        /// <summary>
        /// The result is the double-matches text followed by the same joined local-union text shown
        /// in parentheses.
        /// </summary>
        public string CheckboxGroupTitle_DoubleMatches => string.Format("{0} ({1})", TXT.Get("double_matches"), TXT.Get("local1").ToLower() + TXT.Get("union").ToLower());
        public string CheckboxLabel_SeniorSenior => "Senior/Senior";
        public string CheckboxLabel_SeniorYoung => "Senior/Ungdom";
        public string CheckboxLabel_YoungYoung => "Ungdom/Ungdom";
        public string CheckboxLabel_ElevenEight => "Kun 11-mands/8-mands";
        public string CheckboxLabel_EightEight => "Kun 8-mands/8-mands";
        public string CheckboxLabel_NoNoDoubleMatches => "Ønsker ikke dobbeltkampe";
        public string CheckboxLabel_MinOneLinesmanJob => "MinOneLinesmanJob";

        public RefAccesibilityDTO Accesibility
        {
            get => accesibility;
            // Change notification fires only when a different object is assigned; setting fields
            // on the current DTO does not raise it here.
            set => this.RaiseAndSetIfChanged(ref accesibility, value);
        }
        public bool IsBusySaving
        {
            get => _isBusySaving;
            set => this.RaiseAndSetIfChanged(ref _isBusySaving, value);
        }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FetchAccesibilityCommand { get; private set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> InsertAccesibilityCommand { get; private set; }

        /// <summary>
        /// The person id must be read before the fetch runs at the end, or the request would go out
        /// with 0.
        /// </summary>
        public RefereeAccesibilityViewModel()
        {
            ViewTitle = TXT.Get("accesibility");
            ViewSummary = "Anfør din tilgængelighed nedenfor og husk at gemme dine valg nederst.";
            UserAccount localUser = LocalUser;
            if (localUser != null)
            {
                userPersonId = localUser.PersonId;
            }
            // FetchAccesibility is async void, so the command counts as finished at its first
            // await; IsBusy, not the command, tracks the actual load.
            FetchAccesibilityCommand = ReactiveCommand.Create(FetchAccesibility);
            InsertAccesibilityCommand = ReactiveCommand.Create(InsertAccesibility);
            InitPageHeaderItems();
            // Execute returns an observable that does nothing until subscribed, so this Subscribe
            // is what actually starts the first load.
            FetchAccesibilityCommand.Execute().Subscribe();
            AnalyticsTrackingSegment = TrackingAppSegment.DG;
        }

        protected override void InitPageHeaderItems()
        {
            // Keeps the header tiles from being rebuilt if they were already set.
            if (PageHeaderItems != null)
                return;

            var items = new List<TileModel>();
            var personHeaderConfig = new PersonPageHeaderConfiguration
            {
                Person = AuthorizationUtils.LocalPerson,
                Title = TXT.Get("accesibility"),
                Summary = TXT.Get("referee_accesibility_summary")
            };
            items.Add(new TileModel { CellIdentifier = TileIdentifier.PersonPageHeader.ToString(), Extras = personHeaderConfig });
            items.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), Sponsor = new SponsorInfo(SponsorBannerType.Referee) });
            PageHeaderItems = items;
        }

        private async void FetchAccesibility()
        {
            IsBusy = true;
            // IsBusy is already true during this pause, so the busy state shows before the request
            // starts.
            await Task.Delay(300);
            var dto = new RefAccesibilityDTO();
            IDisposable? subscription = null;
            // The subscription is made before GetRefAccesibility is called, so completion or
            // failure events cannot be missed.
            subscription = Observable.Merge(
                    Observable.FromEventPattern<DtoEventArgs>(dto, nameof(RefAccesibilityDTO.OnComplete)),
                    Observable.FromEventPattern<DtoEventArgs>(dto, nameof(RefAccesibilityDTO.OnFailure)))
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(result =>
                {
                    IsBusy = false;
                    // Events are told apart by the name carried in DtoEventArgs; a name matching
                    // neither case still reaches the dispose below.
                    switch (result.EventArgs.EventName)
                    {
                        case nameof(RefAccesibilityDTO.OnComplete):
                            orgAccesibility = new RefAccesibilityDTO
                            {
                                Monday = dto.Monday,
                                Tuesday = dto.Tuesday,
                                Wednesday = dto.Wednesday,
                                Thursday = dto.Thursday,
                                Friday = dto.Friday,
                                Saturday = dto.Saturday,
                                Sunday = dto.Sunday,
                                SeniorSenior = dto.SeniorSenior,
                                SeniorYoung = dto.SeniorYoung,
                                YoungYoung = dto.YoungYoung,
                                ElevenEight = dto.ElevenEight,
                                EightEight = dto.EightEight,
                                MinOneLinesmanJob = dto.MinOneLinesmanJob,
                                NoDoubleMatch = dto.NoDoubleMatch,
                                ShowTALTENEX = dto.ShowTALTENEX,
                                TALTENEXMonday = dto.TALTENEXMonday,
                                TALTENEXTuesday = dto.TALTENEXTuesday,
                                TALTENEXWednesday = dto.TALTENEXWednesday,
                                TALTENEXThursday = dto.TALTENEXThursday,
                                TALTENEXFriday = dto.TALTENEXFriday,
                                TALTENEXSaturday = dto.TALTENEXSaturday,
                                TALTENEXSunday = dto.TALTENEXSunday
                            };
                            // The filled DTO itself becomes Accesibility, so the view's edits
                            // change this object directly and later feed the insert.
                            Accesibility = dto;
                            break;
                        case nameof(RefAccesibilityDTO.OnFailure):
                            RxInteraction.Command.ShowInlineView(TXT.Get("data_transfer_error_message"), MessageType.Error);
                            break;
                    }
                    // Disposing after the first event means each DTO yields one handled response
                    // and its event handlers are detached.
                    subscription.Dispose();
                });
            dto.GetRefAccesibility(userPersonId);
        }

        private void InsertAccesibility()
        {
            // This uses its own busy flag, so saving can be shown apart from loading.
            IsBusySaving = true;
            var dto = new RefAccesibilityDTO();
            IDisposable? subscription = null;
            subscription = Observable.Merge(
                    Observable.FromEventPattern<DtoEventArgs>(dto, nameof(RefAccesibilityDTO.OnComplete)),
                    Observable.FromEventPattern<DtoEventArgs>(dto, nameof(RefAccesibilityDTO.OnFailure)))
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(result =>
                {
                    IsBusySaving = false;
                    switch (result.EventArgs.EventName)
                    {
                        case nameof(RefAccesibilityDTO.OnComplete):
                            RxInteraction.Command.ShowAlertDialog(TXT.Get("the_changes_was_saved"));
                            break;
                        case nameof(RefAccesibilityDTO.OnFailure):
                            RxInteraction.Command.ShowAlertDialog(TXT.Get("update_error"));
                            break;
                    }
                    subscription.Dispose();
                });
            // The current Accesibility fields are passed positionally in the order
            // InsertRefAccesibility expects, with userPersonId last; this runs after the
            // subscription is in place, for the same reason as in fetching.
            accesibility.With(x =>
            {
                dto.InsertRefAccesibility(
                    x.Monday, x.Tuesday, x.Wednesday, x.Thursday, x.Friday, x.Saturday, x.Sunday,
                    x.SeniorSenior, x.SeniorYoung, x.YoungYoung, x.ElevenEight, x.EightEight, x.MinOneLinesmanJob, x.NoDoubleMatch,
                    x.ShowTALTENEX, x.TALTENEXMonday, x.TALTENEXTuesday, x.TALTENEXWednesday, x.TALTENEXThursday, x.TALTENEXFriday, x.TALTENEXSaturday, x.TALTENEXSunday,
                    userPersonId);
            });
        }
    }
}
