/*
 * Loads the practice matches for the stored person and exposes them, grouped into sections, for
 * display. The constructor builds the GetMatches command and reads the user and person ids from
 * the local user account. Running the command calls GetMatchesImpl, which fetches matches by
 * personId, groups them and sets IsBusy around the load.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using AlreTor.BLL;

#endregion

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchPracticeConfirmedMatchesViewModel: ViewModelBase<MatchPracticeDTO>
    {
        #region Properties

        private int userId;
        private long personId;
        private bool userLoggedIn;

        private List<MatchPracticeDTO> matches;
        public ReactiveCommand<Unit, List<MatchPracticeDTO>> GetMatches { get; private set; }
        
        /// <summary>
        /// The setter raises a change notification only when the assigned list differs from the
        /// current one.
        /// </summary>
        public List<MatchPracticeDTO> Matches
        {
            get { return matches; }
            set { this.RaiseAndSetIfChanged(ref matches, value); }
        }

        public string SubHeaderInfoText
        {
            get
            {
                return "Kommende bekræftede kampe";
            }
        }

        #endregion
        
        #region Constructors

        public MatchPracticeConfirmedMatchesViewModel()
        {
            GetMatches = ReactiveCommand.CreateFromTask<List<MatchPracticeDTO>>(_ => GetMatchesImpl());
            // The personId read here is the only argument passed to the service call in
            // GetMatchesImpl.
            DAL.SQLite.Entities.UserAccount.ReadUserAndPerson(out userId, out personId, out userLoggedIn);

            ViewTitle = "Bekræftede træningskampe";
            ViewSubtitle = "Denne liste viser dine kommende bekræftede træningskampe.";
            NoResultMessage = $"Du har ingen bekræftede træningskampe.";
        }

        #endregion
        
        #region Impl

        private async Task<List<MatchPracticeDTO>> GetMatchesImpl()
        {
            try
            {
                IsBusy = true;

                var response = await MatchPractice.GetPracticeMatchList(personId);

                // A null or empty Item2 becomes a new empty list, so Matches is never null after
                // this line.
                Matches = response.Item2.NotNullAndAny() ? response.Item2 : new List<MatchPracticeDTO>();
                // Each GroupDateTime must be set before the grouping call below, so that call sees
                // the match dates.
                Matches?.ForEach(x => x.GroupDateTime = x.Date);
 
                GroupSectionedDataItems(Matches);

                // When grouping yields no sections, for example from an empty list, a true value
                // is sent on the "MatchPractice_NoMatchPractice" topic.
                if (!GroupedSectionedDataItems.NotNullAndAny())
                    RxMessageBus.SendMessage<bool>(true, "MatchPractice_NoMatchPractice");

                IsBusy = false;

                return Matches;
            } 
            catch
            {
                // Failures are swallowed and yield null instead of a list; IsBusy is reset on
                // this path as well.
                IsBusy = false;
                return null;
            }
        }

        #endregion
    }   
}
