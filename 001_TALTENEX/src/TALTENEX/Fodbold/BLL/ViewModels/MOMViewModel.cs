/*
 * Holds the home and away man-of-the-match entries for a match, plus whether each side may be
 * edited, and raises ReactiveUI change notifications so bound views refresh when any of these four
 * values changes. The layout and gender are fixed at construction: gender is readable but only set
 * privately, and the layout is kept in a private field that nothing shown reads.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using AlreTor.BLL.Analytics;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MOMViewModel : ViewModelBase
    {
        private MatchLiveScoreMOMDTO awayTeamMOM;
        public MatchLiveScoreMOMDTO AwayTeamMOM
        {
            get => awayTeamMOM;
            set => this.RaiseAndSetIfChanged(ref awayTeamMOM, value);
        }

        private MatchLiveScoreMOMDTO homeTeamMOM;
        public MatchLiveScoreMOMDTO HomeTeamMOM
        {
            get => homeTeamMOM;
            set => this.RaiseAndSetIfChanged(ref homeTeamMOM, value);
        }

        public FodaGender Gender { get; private set; }

        private bool canEditHomeTeamMOM;
        public bool CanEditHomeTeamMOM
        {
            get => canEditHomeTeamMOM;
            set => this.RaiseAndSetIfChanged(ref canEditHomeTeamMOM, value);
        }

        private bool canEditAwayTeamMOM;
        public bool CanEditAwayTeamMOM
        {
            get => canEditAwayTeamMOM;
            set => this.RaiseAndSetIfChanged(ref canEditAwayTeamMOM, value);
        }

        /// <summary>
        /// Only one layout value exists, so every instance is built with MatchLivescore.
        /// </summary>
        public enum Layout { MatchLivescore };

        private Layout layout;

        public MOMViewModel(Layout layout, FodaGender gender)
        {
            this.layout = layout;
            this.Gender = gender;
        }
    }
}
