/*
 * Builds the page header shown on a match event report page. The fragment keeps the configuration
 * it was given and, in InitView, asks PageHeaderFactory to add the header to StackView. In
 * InitContent the view picks a title from the report type and then runs the base setup. A result
 * report then shows a fixed two-line label with the match id. Any other report starts at 0 - 0 and
 * subscribes to the view model, which updates the score and the live image.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using System.Reactive.Linq;
using System.Threading;
using TALTENEX.Fodbold.BLL.ViewModels;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class MatchEventReportPageHeaderFragment : PageHeaderFragment
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and InitView then passes null to
        /// the factory.
        /// </summary>
        private MatchPageHeaderConfiguration _configuration;
        public MatchEventReportPageHeaderFragment(MatchPageHeaderConfiguration configuration) : base()
        {
            _configuration = configuration;
        }

        public MatchEventReportPageHeaderFragment() : base()
        {
        }

        protected override void InitView()
        {
            // The factory's return value becomes HeaderView, so the header is in place only after
            // InitView has run.
            HeaderView = PageHeaderFactory.AddMatchEventReport(StackView, _configuration);
        }
    }

    public class MatchEventReportPageHeaderView : MatchPageHeaderView
    {
        /// <summary>
        /// Looked up again from the shared provider on every access, and the cast throws if the
        /// provider id maps to another view model type.
        /// </summary>
        private MatchEventReportViewModel ViewModel => (MatchEventReportViewModel)TALTENEX.Fodbold.BLL.ViewModels.ViewModelProvider.Instance.Get(MatchConfiguration.UnderlyingViewModelProviderId);

        public MatchEventReportPageHeaderView(Android.Content.Context context, MatchPageHeaderConfiguration configuration) : base(context, configuration)
        {
        }


        protected override void SetupRXValueObservables()
        {
            // ObserveOn uses the context of whichever thread runs this setup, so updates reach the
            // labels on that thread. The two items of ScoreDisplay go to UpdateScoreDisplay in
            // order.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ScoreDisplay).ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                UpdateScoreDisplay(x.Item1, x.Item2);
            }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsLiveScoreActive).ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                // Gone, not Invisible, so the hidden image takes up no space.
                LiveImage.Visibility = x ? ViewStates.Visible : ViewStates.Gone;
            }));
        }

        protected override void InitContent()
        {
            // Livescore is checked first. If neither case matches, MatchTitle keeps whatever value
            // it had before the base setup runs.
            if (MatchConfiguration.MatchEventReportType == MatchEventReportType.Livescore)
            {
                MatchTitle = "LIVESCOREINDBERETNING";
            }
            else if (MatchConfiguration.IsMatchResultReport)
            {
                MatchTitle = "RESULTATINDBERETNING";
            }

            base.InitContent();

            // Result reports never subscribe to the view model. The label shows a light line over
            // a bold match id, for example "KAMP" above "1234".
            if (MatchConfiguration.IsMatchResultReport)
            {
                CenterLabel.SetSingleLine(false);
                CenterLabel.AddAttributedText("KAMP", StyleManager.AppFont.Light(), 13, StyleManager.AppColor.FootballBlack.Color);
                CenterLabel.AddAttributedNewLine();
                CenterLabel.AddAttributedText($"{MatchConfiguration.Match.MatchId}", StyleManager.AppFont.Bold(), 14, StyleManager.AppColor.FootballBlack.Color);
                CenterLabel.RenderAttributedText();
            }
            else
            {
                // The score is seeded with 0 - 0 so something shows before the first emission
                // arrives.
                UpdateScoreDisplay("0", "0");
                SetupRX();
            }
        }

        protected override void UpdatePageHeaderControls(System.Collections.Generic.List<AlreTor.BLL.ControlConfiguration.IControlConfiguration> configurations)
        {
            base.UpdatePageHeaderControls(configurations);
            // Runs after the base update, so the text is rebuilt from the configuration, giving
            // for example "2 - 1".
            CenterLabel.Text = MatchConfiguration.HomeScoreDisplay + " - " + MatchConfiguration.AwayScoreDisplay;
        }
    }
}
