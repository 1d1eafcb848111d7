/*
 * Loads the national-team match program for one gender and a span of years, with an optional
 * calendar subscription, and builds the page header. The gender-only constructor first fetches the
 * team types and picks a default one. The other constructor is given the team type and skips that
 * fetch. GetMatches sends the years, gender and team type to the service, stores the matches and
 * decides whether to offer a calendar button. InitPageHeaderItems builds its tiles only once, so
 * it must run after a match fetch for the calendar button to appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using System.Reactive.Linq;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels.NTeam
{
    public class NTeamViewModel : ViewModelBase
    {
        private string _iCalMessage;
        private string _iCalUrl;
        /// <summary>
        /// This is true only when the last successful match fetch returned both a non-blank message
        /// and a non-blank URL. InitPageHeaderItems reads it once.
        /// </summary>
        private bool _iCalEnabled;
        private bool? _triggerICal;
        public Gender Gender { get; private set; }
        public int YearFrom { get; private set; }
        public int YearTo { get; private set; }
        private (string Name, string IconBundleKey)[] Tabs => new[]
        {
            (Name: TXT.Get("matches"), IconBundleKey: "MO_Calendar_80")
        };

        private TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamTeamTypeDTO teamType;
        public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamTeamTypeDTO TeamType 
        { 
            get => this.teamType;
            set => this.RaiseAndSetIfChanged(ref this.teamType, value); 
        }

        private List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamTeamTypeDTO> teamTypes;
        private List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamTeamTypeDTO> TeamTypes
        { 
            get => this.teamTypes;
            set => this.RaiseAndSetIfChanged(ref this.teamTypes, value); 
        }

        private List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamMatchDTO> matches;
        public List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamMatchDTO> Matches 
        { 
            get => this.matches;
            set => this.RaiseAndSetIfChanged(ref this.matches, value); 
        }

        /// <summary>
        /// The calendar button sets this to true and then to null. The setter only notifies on a
        /// change, so resetting to null lets every click raise true again.
        /// </summary>
        public bool? TriggerICal
        {
            get => _triggerICal;
            set => this.RaiseAndSetIfChanged(ref _triggerICal, value);
        }

        public string ICalUrl
        {
            get => _iCalUrl;
            set => this.RaiseAndSetIfChanged(ref _iCalUrl, value);
        }

        public ReactiveCommand<Unit, List<NTeamMatchDTO>> GetMatches { get; private set; }

        public ReactiveCommand<Unit, List<NTeamTeamTypeDTO>> GetTeamTypes { get; private set; }

        public NTeamViewModel(Gender gender)
        {
            this.Gender = gender;

            // By default the span runs from the current calendar year to the next one.
            this.YearFrom = DateTime.Now.Year;
            this.YearTo = DateTime.Now.AddYears(1).Year;

            // Only this constructor switches screen tracking to manual.
            this.AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;

            this.GetMatches = ReactiveCommand.CreateFromTask((_) => GetMatchesImpl());
            this.GetTeamTypes = ReactiveCommand.CreateFromTask((_) => GetTeamTypesImpl());

            ViewModelProvider.Instance.Set(this.RuntimeID, this);
            // The fetch is started without waiting. Until it finishes, TeamType is null and IsBusy
            // is true, so executing GetMatches in that window returns null.
            this.GetTeamTypes.Execute().Subscribe();
        }

        public NTeamViewModel(Gender gender, NTeamTeamTypeDTO teamType, int? yearFrom = null, int? yearTo = null)
        {
            this.Gender = gender;
            this.TeamType = teamType;
            this.YearFrom = yearFrom ?? DateTime.Now.Year;
            this.YearTo = yearTo ?? DateTime.Now.AddYears(1).Year;


            // This constructor creates only GetMatches, so GetTeamTypes stays null for instances
            // built this way.
            this.GetMatches = ReactiveCommand.CreateFromTask((_) => GetMatchesImpl());

            ViewModelProvider.Instance.Set(this.RuntimeID, this);
        }

        private async Task<List<NTeamMatchDTO>> GetMatchesImpl()
        {
            try
            {
                // GetTeamTypesImpl also sets IsBusy. A call made while either method is running
                // returns null rather than waiting.
                if (this.IsBusy)
                {
                    return null;
                }

                this.IsBusy = true;
                // A null TeamType throws here, and the catch then returns an empty list.
                var matchToICal = await ServiceAPI.NTeam.GetMatchesAndICal(YearFrom, YearTo, Gender, TeamType.Id);
                this.IsBusy = false;
                this.Matches = matchToICal.matches;

                _iCalMessage = matchToICal.calMessage;
                // The URL is written to the backing field, so ICalUrl raises no change
                // notification here.
                _iCalUrl = matchToICal.calUrl;
                _iCalEnabled = !_iCalMessage.IsNullEmptyOrWhiteSpace() && !_iCalUrl.IsNullEmptyOrWhiteSpace();

                return matchToICal.matches;
            }
            catch
            {
                // On any failure, Matches and the calendar fields keep their previous values and
                // an empty list is returned.
                this.IsBusy = false;
                return new List<NTeamMatchDTO>();
            }
        }

        public async Task<List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NTeamTeamTypeDTO>> GetTeamTypesImpl()
        {
            IsBusy = true;

            try
            {
                var teamTypesAudit = await ServiceAPI.NTeam.FetchTeamTypes(Gender);
                // The explicit == true treats any result other than true as failed authorization
                // and falls back to an empty list.
                if (teamTypesAudit.AuthSuccess == true)
                {
                    this.TeamTypes = teamTypesAudit.value;
                }
                else
                {
                    this.TeamTypes = new List<NTeamTeamTypeDTO>();
                }

                // The default selection is the entry with Id 330. SingleOrDefault gives null when
                // none matches and throws when several match. In the second case the catch runs
                // with TeamTypes already set.
                this.TeamType = this.TeamTypes.SingleOrDefault(x => x.Id == 330);
                IsBusy = false;
                // This returns the same list that was just stored in TeamTypes.
                return teamTypes;
            }
            catch
            {
                IsBusy = false;
                return new List<NTeamTeamTypeDTO>();
            }
        }

        /// <summary>
        /// The async void wrapper lets the view start the fetch without awaiting it. GetMatchesImpl
        /// already catches its own exceptions.
        /// </summary>
        public async void GetICalAndMatches()
        {
            await this.GetMatches.Execute();
        }
        
        public void InitPageHeader()
        {
            InitPageHeaderItems();
        }

        protected override void InitPageHeaderItems()
        {
            // The tiles are built once per instance. Later calls keep the first header, including
            // whether the calendar button was present.
            if (this.PageHeaderItems != null)
            {
                return;
            }

            var pageHeaders = new List<TileModel>();

            // The title reads TeamType.Name, so TeamType must be set before the header is built.
            var pageHeaderConfiguration = new PageHeaderConfiguration
            {
                Title = this.TeamType.Name,

                Summary = this.Gender == Gender.Male ? "Herrer/drenge" : "Kvinder/piger",
                SummaryTextAlignment = TextAlignment.Center
            };

            var buttonConfigurations = new List<ButtonConfiguration>();

            if (_iCalEnabled)
            {
                buttonConfigurations.Add(new ButtonConfiguration()
                                             .SetText("Føj til kalender")
                                             .SetIconBundleResource("MO_Calendar_Add_80")
                                             .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                             .SetAction(() =>
                                                        {
                                                            this.TriggerICal = true;
                                                            this.TriggerICal = null;
                                                        }));
            }

            // The button group is added even when it holds no buttons.
            var buttonGroupConfiguration = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.All,
                buttonConfigurations.ToArray());

            pageHeaderConfiguration.ChildControlConfigurations.Add(buttonGroupConfiguration);

            pageHeaders.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = pageHeaderConfiguration
            });

            // The sponsor banner is keyed by the gender's integer value and the team type Id.
            pageHeaders.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = new SponsorInfo(SponsorBannerType.NationalTeam_MatchProgram, "NTeamGenderID", ((int)this.Gender).ToString(), "NTeamType", this.TeamType.Id.ToString())
            });

            this.PageHeaderItems = pageHeaders;
        }
    }
}
