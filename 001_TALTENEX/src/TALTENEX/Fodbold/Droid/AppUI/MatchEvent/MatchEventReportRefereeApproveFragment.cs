/*
 * Lets a referee enter a match's final scores: ordinary time, extra time when the interaction's
 * HasPenaltyAfterDraw is false, and penalties. The constructor takes its view model from
 * ViewModelProvider by the interaction's id, then puts a new RefereeMatchReportApproveModel for
 * that match, pool and local user onto the interaction. Each score input's ScoreChanged callback
 * writes into that model. The Approve button hands the interaction to its Save callback, and it is
 * enabled only once both ordinary-time scores have values.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.MatchEvent;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent
{
    public class MatchEventReportRefereeApproveFragment : EditPageFragmentBase, IViewFor<MatchEventReportViewModel>
    {
        /// <summary>
        /// Shared with the caller: it supplies titles and the Save callback and carries the approve
        /// model the inputs fill in.
        /// </summary>
        private MatchEventReportRefereeApproveViewInteraction _viewInteraction;

        public MatchEventReportViewModel ViewModel 
        { 
            get => (MatchEventReportViewModel)BaseViewModel; 
            set => BaseViewModel = value; 
        }

        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (MatchEventReportViewModel)value!;
        }

        private FormMatchScoreInputView? _ordinaryScoreView;
        /// <summary>
        /// Stays null when HasPenaltyAfterDraw is true, because no extra-time input is built then.
        /// </summary>
        private FormMatchScoreInputView? _extraTimeScoreView;
        private FormMatchScoreInputView? _penaltyScoreView;

        private Controls.FDK.FDKButton? _submitButton;

        public MatchEventReportRefereeApproveFragment(MatchEventReportRefereeApproveViewInteraction viewInteraction) : base("Indberet resultat")
        {
            PageBackgroundColor = StyleManager.AppColor.White.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.White.Color;

            CallBaseViewModelOnAssociatedViewFinish = false;

            _viewInteraction = viewInteraction;

            AddUIFeature(UIFeature.ScrollView);

            // The view model comes from the provider by id rather than being created here; the
            // cast fails if that id maps to another view model type.
            ViewModel = (MatchEventReportViewModel)ViewModelProvider.Instance.Get(viewInteraction.UnderlyingViewModelProviderId);
            ViewModel.AssociatedViewType = GetType();

            // Must be set here, before InitView, because every ScoreChanged callback dereferences
            // this model with the null-forgiving operator.
            viewInteraction.RefMatchReportApproveModel = new RefereeMatchReportApproveModel(ViewModel.Match.MatchId, ViewModel.Match.PoolId, AuthorizationUtils.LocalUser.CentralDbPersonId);
        }

        public MatchEventReportRefereeApproveFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
        }

        private void InitView()
        {
            _ordinaryScoreView = new FormMatchScoreInputView(Context!)
            {
                Description = _viewInteraction.RefReportApproveOrdinaryTitle,
                BoxedLayout = false,
                ScoreChanged = score =>
                {
                    // Only ordinary-time changes call UpdateSubmitButton, since approval depends
                    // only on the ordinary score; extra-time and penalty inputs just store their
                    // values.
                    _viewInteraction.RefMatchReportApproveModel!.OrdinaryHomeScore = score.home;
                    _viewInteraction.RefMatchReportApproveModel.OrdinaryAwayScore = score.away;

                    UpdateSubmitButton();
                },
            };

            ScrollView!.AddStackedSubview(_ordinaryScoreView);
            _ordinaryScoreView.Build();
            _ordinaryScoreView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _ordinaryScoreView.SetMinimumHeight(70.Px());

            // Extra time is offered only when the match does not go straight to penalties after a
            // draw.
            if (_viewInteraction.HasPenaltyAfterDraw == false)
            {
                _extraTimeScoreView = new FormMatchScoreInputView(Context!)
                {
                    Description = _viewInteraction.RefReportApproveExtraTimeTitle,
                    Summary = _viewInteraction.RefReportApproveExtraTimeSubtitle,
                    BoxedLayout = false,
                    ScoreChanged = score =>
                    {
                        _viewInteraction.RefMatchReportApproveModel!.ExtraTimeHomeScore = score.home;
                        _viewInteraction.RefMatchReportApproveModel.ExtraTimeAwayScore = score.away;
                    },
                };

                _extraTimeScoreView.BoxedLayout = false;

                // Spacers go before each later input, giving 15 px gaps between them and 40 px
                // before the button.
                ScrollView.AddStackedSpacer(15.Px());
                ScrollView.AddStackedSubview(_extraTimeScoreView);
                _extraTimeScoreView.Build();
                _extraTimeScoreView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

                _extraTimeScoreView.SetMinimumHeight(70.Px());
            }

            _penaltyScoreView = new FormMatchScoreInputView(Context!)
            {
                Description = _viewInteraction.RefReportApprovePenaltyTitle,
                Summary = _viewInteraction.RefReportApprovePenaltySubtitle,
                BoxedLayout = false,
                ScoreChanged = score =>
                {
                    _viewInteraction.RefMatchReportApproveModel!.PenaltyHomeScore = score.home;
                    _viewInteraction.RefMatchReportApproveModel.PenaltyAwayScore = score.away;
                },
            };

            _penaltyScoreView.BoxedLayout = false;

            ScrollView.AddStackedSpacer(15.Px());
            ScrollView.AddStackedSubview(_penaltyScoreView);
            _penaltyScoreView.Build();
            _penaltyScoreView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _penaltyScoreView.SetMinimumHeight(70.Px());

            ScrollView.AddStackedSpacer(40.Px());

            _submitButton = ButtonFactory.CreateLargeButton(Context, TXT.Approve, ButtonConfiguration.ColorStyle.Primary, () =>
            {
                // Passes the whole interaction, with the filled approve model, to the caller; if
                // Save is null the tap does nothing.
                _viewInteraction.Save?.Invoke(_viewInteraction);
            });
            // Starts disabled; only an ordinary-time score change can enable it.
            _submitButton.Enabled = false;
            ScrollView.AddStackedSubview(_submitButton);
            // Half the screen width, with the button's own height.
            _submitButton.SetLinearLayoutParameters(Screen.Width / 2, _submitButton.ActualHeight);

            ScrollView.FadeTo(1f);
        }

        private void UpdateSubmitButton()
        {
            // Both ordinary scores must have values: home 2 with away unset leaves the button
            // disabled, and entering away 1 enables it. Extra-time and penalty values play no
            // part.
            _submitButton!.Enabled = _viewInteraction.RefMatchReportApproveModel!.OrdinaryHomeScore.HasValue && _viewInteraction.RefMatchReportApproveModel.OrdinaryAwayScore.HasValue;
        }
    }
}
