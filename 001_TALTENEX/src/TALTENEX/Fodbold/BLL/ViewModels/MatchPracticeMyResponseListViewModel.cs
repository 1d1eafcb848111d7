/*
 * Backs the list of the signed-in user's pending responses to other teams' practice-match
 * requests. GetResponses loads them for the userId read once in the constructor and replaces a
 * null or empty reply with an empty list. It copies each item's Date into GroupDateTime and hands
 * the list to GroupSectionedDataItems for sectioned display. DeleteResponse removes one response
 * by id and, unlike the load, keeps IsBusy set while the call runs. Both commands return null
 * instead of throwing when the service call fails.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchPracticeMyResponseListViewModel : ViewModelBase<MatchRequestDTO>
    {

        int userId;
        long personId;
        bool userLoggedIn;

        List<MatchRequestDTO> responses;
        public List<MatchRequestDTO> Responses
        {
            get { return responses; }
            set
            {
                this.RaiseAndSetIfChanged(ref responses, value);
            }
        }

        public ReactiveCommand<Unit, List<MatchRequestDTO>> GetResponses
        {
            get;
            private set;
        }

        public ReactiveCommand<int, DBReturnDTO> DeleteResponse
        {
            get;
            private set;
        }

        public MatchPracticeMyResponseListViewModel()
        {
            GetResponses = ReactiveCommand.CreateFromTask<List<MatchRequestDTO>>((_) => GetResponsesImpl());
            DeleteResponse = ReactiveCommand.CreateFromTask<int, DBReturnDTO>((id) => DeleteResponseImpl(id));

            UserAccount.ReadUserAndPerson(out this.userId, out this.personId, out this.userLoggedIn);

            ViewTitle = "Mine bud";
            ViewSubtitle = "Denne liste viser dine ventende bud"+ System.Environment.NewLine + "på andre holds træningskampsønsker.";

            NoResultMessage ="Du har ingen ventende bud.";
        }

        async Task<List<MatchRequestDTO>> GetResponsesImpl()
        {
            try
            {
                IsBusy = true;

                var result = await ServiceAPI.MatchPractice.GetPracticeMatchMyResponseList(this.userId);
                // NotNullAndAny treats a null reply and a zero-item reply alike, so Responses is
                // never null after this line, and an empty list stands for nothing to show.
                Responses = result.Item2.NotNullAndAny() ? result.Item2 : new List<MatchRequestDTO>();

                Responses?.ForEach(x => x.GroupDateTime = x.Date);

                GroupSectionedDataItems(Responses);

                IsBusy = false;
               
                return Responses;
            }
            catch
            {
                // An exception resets IsBusy and returns null.
                IsBusy = false;
                return null;
            }
        }

        async Task<DBReturnDTO> DeleteResponseImpl(int id)
        {
            try
            {
                IsBusy = true;

                // IsBusy is reset whether or not this call throws.
                var result = await ServiceAPI.MatchPractice.DeleteTeamPracticeMatchResponse(id);

                IsBusy = false;

                return result;
            }
            catch
            {
                IsBusy = false;
                // Null is the only failure signal callers get; on success the service's
                // DBReturnDTO is passed back unchanged.
                return null;
            }
        }
    }
}
