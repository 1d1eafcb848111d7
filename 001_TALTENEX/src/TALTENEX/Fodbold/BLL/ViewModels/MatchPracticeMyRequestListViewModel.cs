/*
 * Backs the list of practice-match requests the signed-in user has created. GetRequests loads them
 * for the userId that the constructor reads once, so both commands act for the account present at
 * construction. A null or empty reply becomes an empty list, each item's GroupDateTime is copied
 * from its Date, and the list is handed to GroupSectionedDataItems. DeleteRequest removes one
 * request by id. A message-bus channel carries a dirty flag: other code can set RequestsDirty to
 * true, and each successful load sends false on that same channel.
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
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.SQLite;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchPracticeMyRequestListViewModel : ViewModelBase<MatchRequestDTO>
    {

        int userId;
        long personId;
        bool userLoggedIn;

        List<MatchRequestDTO> requests;
        public List<MatchRequestDTO> Requests
        {
            get { return requests; }
            set
            {
                this.RaiseAndSetIfChanged(ref requests, value);
            }
        }

        /// <summary>
        /// Mirrors the last bool heard on the "MatchPracticeMatchRequestListDirty" channel, so the
        /// view can check whether GetRequests needs to run again.
        /// </summary>
        public bool RequestsDirty
        {
            get;
            private set;
        }

        public ReactiveCommand<Unit, List<MatchRequestDTO>> GetRequests
        {
            get;
            private set;
        }

        public ReactiveCommand<int, DBReturnDTO> DeleteRequest
        {
            get;
            private set;
        }

        public MatchPracticeMyRequestListViewModel()
        {
            GetRequests = ReactiveCommand.CreateFromTask<List<MatchRequestDTO>>((_) => GetRequestsImpl());
            DeleteRequest = ReactiveCommand.CreateFromTask<int, DBReturnDTO>((p) => DeleteRequestImpl(p));

            UserAccount.ReadUserAndPerson(out this.userId, out this.personId, out this.userLoggedIn);

            ViewTitle = "Mine ønsker";
            ViewSubtitle = "Denne liste viser de træningskampsønsker,"+System.Environment.NewLine+"som du har oprettet.";

            NoResultMessage ="Du har ingen kommende træningskampsønsker.";

            MessageBus.Current.Listen<bool>("MatchPracticeMatchRequestListDirty").Subscribe((x) => this.RequestsDirty = x);
        }

        async Task<List<MatchRequestDTO>> GetRequestsImpl()
        {
            try
            {
                IsBusy = true;
                var result = await ServiceAPI.MatchPractice.GetPracticeMatchRequestList(this.userId);
                Requests = result.Item2.NotNullAndAny() ? result.Item2 : new List<MatchRequestDTO>();
                Requests?.ForEach(x => x.GroupDateTime = x.Date);

                GroupSectionedDataItems(Requests);

                IsBusy = false;
                // This instance listens on the same channel, so broadcasting false clears its own
                // RequestsDirty once fresh data is in, along with any other listener's flag.
                MessageBus.Current.SendMessage<bool>(false, "MatchPracticeMatchRequestListDirty");
                return Requests;
            }
            catch
            {
                // On failure the command yields null and IsBusy is cleared.
                IsBusy = false;
                return null;
            }
        }

        async Task<DBReturnDTO> DeleteRequestImpl(int id)
        {
            try
            {
                
                // Unlike the load, deletion leaves IsBusy untouched. Any exception turns into a
                // null result, so callers must treat null as failure.
                return await ServiceAPI.MatchPractice.DeleteTeamPracticeMatchRequest(id);
            }
            catch
            {
                return null;
            }
        }

    }
}
