/*
 * Drives the screen where a result or a non-played status is reported for one UnifiedMatch. The
 * user picks a status through PickReportStatus, enters Score and, for penalties after a draw, a
 * PenaltyScore. BeginSendReport then validates, asks the user to confirm as source and calls
 * UpdateMatchResult or UpdateMatchFailure depending on the chosen ReportKind. Each outcome is
 * tracked as an analytics event and routed by the returned Value to a success dialog, a
 * missing-rights message or a generic alert. SelectedReport is first set on the first view resume,
 * and sending reads SelectedReport.Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchResultReportViewModel : ViewModelBase
    {
        UnifiedMatch _match;
        (string title, int value, ReportKind kind)? _selectedReport;
        (int home, int away) _score;
        public UnifiedMatch Match { get => _match; set => this.RaiseAndSetIfChanged(ref _match, value); }
        /// <summary>
        /// The title is the picker label, and the value is the status code UpdateMatchFailure sends
        /// (-1 marks a played match). The kind picks which send path runs.
        /// </summary>
        public (string title, int value, ReportKind kind)? SelectedReport { get => _selectedReport; set => this.RaiseAndSetIfChanged(ref _selectedReport, value); }

        /// <summary>
        /// Setting Score recalculates PenaltyScoreEnabled, so 2-2 in a penalties-after-draw match
        /// turns the penalty pickers on and 2-1 turns them off. The setter raises no change
        /// notification for Score itself.
        /// </summary>
        public (int home, int away) Score
        {
            get
            {
                return _score;
            }
            set
            {
                _score = value;
                UpdatePenaltyScoreEnabled();
            }
        }
        /// <summary>
        /// Read only when the match uses penalties after a draw and Score is level; otherwise these
        /// figures are neither validated nor sent.
        /// </summary>
        public (int home, int away) PenaltyScore { get; set; }

        /// <summary>
        /// True only for union ids 3, 9, 10, 11 and 12; for those unions PickReportStatus offers
        /// the extra postponed status.
        /// </summary>
        bool ShowMatchPostponed
        {
            get
            {
                if (this._match.UnionId.ToInt() == 3)
                {
                    return true;
                }

                if (this._match.UnionId.ToInt() == 9)
                {
                    return true;
                }

                if (this._match.UnionId.ToInt() == 10)
                {
                    return true;
                }

                if (this._match.UnionId.ToInt() == 11)
                {
                    return true;
                } 

                if (this._match.UnionId.ToInt() == 12)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Builds two identical picker columns that share one list of the strings "0" through "99";
        /// a new list is built on every read.
        /// </summary>
        public List<List<string>> OrdinaryScorePickerDisplayValues 
        {
            get
            {
                var singleSet = new List<string>();
                for (int i = 0; i < 100; i++)
                {
                    singleSet.Add(i.ToString());
                }

                return new List<List<string>> { singleSet , singleSet };
            }
        }

        /// <summary>
        /// Built the same way as OrdinaryScorePickerDisplayValues: two columns sharing one list
        /// from "0" to "99", rebuilt on each read.
        /// </summary>
        public List<List<string>> PenaltyScorePickerDisplayValues
        {
            get
            {
                var singleSet = new List<string>();
                for (int i = 0; i < 100; i++)
                {
                    singleSet.Add(i.ToString());
                }

                return new List<List<string>> { singleSet, singleSet };
            }
        }



        [Reactive]
        public bool? PenaltyScoreEnabled {get; set;}
        
        /// <summary>
        /// Same test as UpdatePenaltyScoreEnabled but evaluated at send time. It is true only for a
        /// penalties-after-draw match with a level score, e.g. 1-1; a 2-1 score sends no penalty
        /// figures.
        /// </summary>
        bool ShouldReportPenaltyScore
        {
            get
            {
                if(!this.Match.IsPenaltyAfterDraw)
                {
                    return false;
                }

                if(this.Score.home != this.Score.away)
                {
                    return false;
                }

                return true;
            }
        }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> BeginSendReport
        {
            get;
            private set;
        }
        /// <summary>
        /// Match must be assigned before UpdatePenaltyScoreEnabled, which reads
        /// Match.IsPenaltyAfterDraw. The instance is registered with ViewModelProvider under its
        /// RuntimeID. UpdateResult and UpdateFailure later clear and rebuild these initial tracking
        /// parameters.
        /// </summary>
        public MatchResultReportViewModel(UnifiedMatch match)
        {
            Match = match;
            UpdatePenaltyScoreEnabled();
            BeginSendReport = ReactiveCommand.CreateFromTask<System.Reactive.Unit, System.Reactive.Unit>(_ => this.BeginSendReportImpl());
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            this.AnalyticsTrackingSegment = TALTENEX.Fodbold.BLL.TrackingAppSegment.IN;
            this.AddAnalyticsTrackingParameter("MatchId", match.MatchId);
            this.AddAnalyticsTrackingParameter("DeviceId", Lib.AppResources.GetDeviceID());
		}
        /// <summary>
        /// Only the first resume builds the header and selects the played status ("Kamp afviklet",
        /// -1, Result); later resumes keep whatever the user picked.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                this.InitPageHeaderItems();

                this.SelectedReport = ("Kamp afviklet", -1, ReportKind.Result);
            }

            base.OnAssociatedViewResume(firstResume);
        }

        /// <summary>
        /// Returns at once if headers already exist, so repeated calls keep the first list: a match
        /// header set up for result reporting, then a gray content header.
        /// </summary>
        protected override void InitPageHeaderItems()
		{
            if (PageHeaderItems != null)
            {
                return;
            }
            var list = new List<TileModel>();

            var headerConfiguration = new MatchPageHeaderConfiguration(Match);
            headerConfiguration.IsMatchResultReport = true;
            list.Add(new TileModel { CellIdentifier = TileIdentifier.MatchPageHeader.ToString(), Extras = headerConfiguration });

			// Add a content view header
			list.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });

            PageHeaderItems = list;
		}

        /// <summary>
        /// Lists the played status first, then four no-show statuses with codes 1 to 4. The
        /// postponed status, code 0, is inserted at index 1 when ShowMatchPostponed holds.
        /// </summary>
        public void PickReportStatus()
        {
            var items = new List<PickerSheetListItemModel>
            {
                new PickerSheetListItemModel {Title = "Kamp afviklet", Payload = ("Kamp afviklet", -1, ReportKind.Result), ItemSelected = HandleReportStatusPicked },
                new PickerSheetListItemModel {Title = "Hjemmehold udeblevet med afbud", Payload = ("Hjemmehold udeblevet med afbud", 1, ReportKind.Failure), ItemSelected = HandleReportStatusPicked },
                new PickerSheetListItemModel { Title = "Hjemmehold udeblevet uden afbud", Payload = ("Hjemmehold udeblevet uden afbud", 2, ReportKind.Failure), ItemSelected = HandleReportStatusPicked },
                new PickerSheetListItemModel { Title = "Udehold udeblevet med afbud", Payload = ("Udehold udeblevet med afbud", 3, ReportKind.Failure), ItemSelected = HandleReportStatusPicked },
                new PickerSheetListItemModel { Title = "Udehold udeblevet uden afbud", Payload = ("Udehold udeblevet uden afbud", 4, ReportKind.Failure), ItemSelected = HandleReportStatusPicked }
            };

            if (this.ShowMatchPostponed)
            {
                items.Insert(1, new PickerSheetListItemModel { Title = "Kamp udsat", Payload = ("Kamp udsat", 0, ReportKind.Failure), ItemSelected = HandleReportStatusPicked });
            }

            // Find initial index
            int index = !this._selectedReport.HasValue || this._selectedReport.Value.value == 0 ? 0 : items.FindIndex(x => x.Payload is ValueTuple<string, int, ReportKind> twh && twh.Item1 == this._selectedReport.Value.title && twh.Item2 == this._selectedReport.Value.value && twh.Item3 == this._selectedReport.Value.kind);
            // The start row is 0 when nothing is selected or the stored code is 0. Otherwise it is
            // the row whose payload matches title, code and kind: code 3 lands on row 3, or on row
            // 4 when the postponed row was inserted.
            this.RequestPickerSheet(TXT.Get("pick", "status"), items.ToArray(), index);
        }

        /// <summary>
        /// Casts the payload back to the exact tuple type stored in PickReportStatus, so every
        /// picker item built there must carry that tuple.
        /// </summary>
        void HandleReportStatusPicked(object data)
        {
            var result = (PickerSheetListItemModel)data;
            this.SelectedReport = ((string title, int value, ReportKind kind))result.Payload;
        }

        /// <summary>
        /// Ends at false when penalties never apply; otherwise it is true for a level score and
        /// false for an uneven one, e.g. Score (0,0) gives true.
        /// </summary>
        void UpdatePenaltyScoreEnabled()
        {
            //Default value should not be false, because false is used to hide the additional penalty drowndown, - it's not visible
            this.PenaltyScoreEnabled = null;

            if(!this.Match.IsPenaltyAfterDraw)
            {
                this.PenaltyScoreEnabled = false;
                return;
            }

            this.PenaltyScoreEnabled = this.Score.home == this.Score.away;
        }

        /// <summary>
        /// Blocks sending only when penalties apply, the regular score is level and the penalty
        /// score is level too; it then shows an alert and returns false.
        /// </summary>
        bool ValidateScores()
        {
            if(this.Match.IsPenaltyAfterDraw && this.Score.home == this.Score.away)
            {
                var title = "Konflikt";
                if(this.PenaltyScore.home == this.PenaltyScore.away)
                {
                    ShowAlertDialog("Straffesparkskonkurrencen kan ikke ende uafgjort.", title, TXT.Ok);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns Unit in every case, and a failed validation or a cancelled confirmation simply
        /// ends here. UpdateResult and UpdateFailure are async void, so the command completes
        /// before their service calls finish.
        /// </summary>
        async Task<System.Reactive.Unit> BeginSendReportImpl() 
        {
            if (!this.ValidateScores())
            {
                return System.Reactive.Unit.Default;
            }

            var message = $"Jeg bekræfter hermed at være officiel kilde for hjemmeholdet.\n\nJeg er indforstået med at min enhed's ID bliver sendt med indberetningen.";
            var title = "Bekræft kilde";

            var dialog = await this.AwaitConfirmationDialog(message, title, RxInteraction.Command.CancelOption(), RxInteraction.Command.ConfirmOption());

            if (dialog.IsPositive())
            {
                // Relies on SelectedReport holding a value, set on first resume or by the picker.
                switch (this.SelectedReport.Value.kind)
                {
                    case ReportKind.Result:
                        this.UpdateResult();
                        break;
                    case ReportKind.Failure:
                        this.UpdateFailure();
                        break;
                }
            }

            return System.Reactive.Unit.Default;
        }

		async void UpdateResult()
		{
            this.IsBusy = true;
            DBReturnDTO result;
            // A level score in a penalties-after-draw match uses the overload that also carries
            // penalty figures; otherwise only the regular score is sent.
            if (this.ShouldReportPenaltyScore)
            {
                result = (await ServiceAPI.Match.UpdateMatchResult(this._match.MatchId, this._match.PoolId, this.Score.home, this.Score.away, this.PenaltyScore.home, this.PenaltyScore.away)).DBReturn;
            }
            else
            {
                result = (await ServiceAPI.Match.UpdateMatchResult(this._match.MatchId, this._match.PoolId, this.Score.home, this.Score.away)).DBReturn;
            }
				

            this.IsBusy = false;

            // The constructor's tracking parameters are cleared and rebuilt, so the event carries
            // the submitted scores and the success flag alongside the match and device ids.
            this.RemoveAllAnalyticsTrackingParameters();
            this.AddAnalyticsTrackingParameter("MatchId", this._match.MatchId);
            this.AddAnalyticsTrackingParameter("DeviceId", Lib.AppResources.GetDeviceID());
            this.AddAnalyticsTrackingParameter("HomeScore", this.Score.home);
            this.AddAnalyticsTrackingParameter("AwayScore", this.Score.away);
            this.AddAnalyticsTrackingParameter("Success", result.IsSuccess.ToString());
            this.TrackAnalyticsEvent("MatchResult", this.AnalyticsTrackingParameters);

            
				// A Value above 0 counts as success, and -3 goes to the missing-rights handler
				// with the server's message. Any other value, including 0, shows the generic
				// failure alert.
				if (result.Value > 0)
				{
					this.HandleOnUpdateMatchResultSuccess(result.Message);
				}
				else if (result.Value == -3)
				{
					this.HandleOnUpdateMatchResultMissingRights(result.Message);
				}
				else
				{
					this.HandleOnUpdateMatchResultFailure();
				}
				
		}

		async void UpdateFailure()
		{
            this.IsBusy = true;


            // Sends only the selected status code, e.g. 3 from the row "Udehold udeblevet med
            // afbud", with no score.
            var result = (await ServiceAPI.Match.UpdateMatchFailure(this._match.MatchId, this.SelectedReport.Value.value)).DBReturn;


            this.IsBusy = false;

            this.RemoveAllAnalyticsTrackingParameters();
            this.AddAnalyticsTrackingParameter("MatchId", this._match.MatchId);
            this.AddAnalyticsTrackingParameter("DeviceId", Lib.AppResources.GetDeviceID());
            this.AddAnalyticsTrackingParameter("Status", this.SelectedReport.Value.value);
            this.AddAnalyticsTrackingParameter("Success", result.IsSuccess.ToString());

            this.TrackAnalyticsEvent("MatchStatus", this.AnalyticsTrackingParameters);

            if (result.Value > 0)
            {
                this.HandleOnUpdateMatchResultSuccess(result.Message);
            }
            else if (result.Value == -3)
            {
                this.HandleOnUpdateMatchResultMissingRights(result.Message);
            }
            else
            {
                this.HandleOnUpdateMatchResultFailure();
            }
		}

        /// <summary>
        /// The thanks dialog offers three choices when AllowMatchLiveScore is set (home, match
        /// report, more results) and two otherwise (home, more results). Custom2 therefore triggers
        /// a different action in each branch.
        /// </summary>
        async void HandleOnUpdateMatchResultSuccess(string message)
		{
            // Request message bus broadcast that lists of matches is dirty and ergo must be fetched again. We'll just call for a dirty match select context.
            RxMessageBus.SendMessage(true, "MatchSelectContextSetDirty");

			if (_match.AllowMatchLiveScore)
			{
				var result = await RxInteraction.Command.AwaitConfirmationDialog(message, TXT.Get("thanks").ToUpper(), RxInteraction.Command.Custom1Option(TXT.Get("return_to_home")), RxInteraction.Command.Custom2Option(TXT.Get("report", "matchfacts", $"({TXT.Get("new").ToUpper()}!)")), RxInteraction.Command.Custom3Option(TXT.Get("report", "more_results")));

                switch (result)
				{
					case RxInteraction.Command.RecoveryOption.Custom1:
						this.RequestNavigateToRoot();
						break;
					case RxInteraction.Command.RecoveryOption.Custom2:
						BeginOpenMatchReport(Match.MatchId);
						break;
					case RxInteraction.Command.RecoveryOption.Custom3:
						this.RequestPage(new TALTENEX.Fodbold.BLL.PageRequests.MatchSelectPageRequest(MatchSelectViewModel.SearchContext.MatchResult));
						break;
				}
			}
			else
			{
                var result = await RxInteraction.Command.AwaitConfirmationDialog(message, TXT.Get("thanks").ToUpper(), RxInteraction.Command.Custom1Option(TXT.Get("return_to_home")), RxInteraction.Command.Custom2Option(TXT.Get("report", "more_results")));

                switch (result)
                {
                    case RxInteraction.Command.RecoveryOption.Custom1:
                        this.RequestNavigateToRoot();
                        break;
                    case RxInteraction.Command.RecoveryOption.Custom2:
                        this.RequestPage(new TALTENEX.Fodbold.BLL.PageRequests.MatchSelectPageRequest(MatchSelectViewModel.SearchContext.MatchResult));
                        break;
                }
            }
        }

		void HandleOnUpdateMatchResultFailure()
		{
			this.ShowAlertDialog("Indberetningen kunne ikke gennemføres");

		}

		void HandleOnUpdateMatchResultMissingRights(string message)
		{
			this.ShowAlertDialog(message);
		}

        /// <summary>
        /// Result sends scores through UpdateMatchResult; Failure sends the status code through
        /// UpdateMatchFailure.
        /// </summary>
        public enum ReportKind
        {
            Result,
            Failure
        }
    }
}
