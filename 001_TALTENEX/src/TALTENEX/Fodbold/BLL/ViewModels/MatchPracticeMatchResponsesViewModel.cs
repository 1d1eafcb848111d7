/*
 * Lists the responses (bids) to one match request and lets the requester accept or reject each
 * one. The constructor keeps only the request's Id, reads the user and person ids, and listens on
 * the shared MessageBus under the contract "MatchPracticeMatchResponsesDirty" to keep
 * ResponsesDirty current. Loading publishes the list through Responses and then sends false on
 * that contract, which clears the flag in every listening instance, this one included; a true sent
 * by any sender sets it. Accept and Reject call the same status service, with true or false.
 */
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchPracticeMatchResponsesViewModel : ViewModelBase
    {
        private int userId;
        private long personId;
        private int matchRequestId;
        private List<MatchResponseDTO> responses;

        public List<MatchResponseDTO> Responses
        {
            get => responses;
            set => this.RaiseAndSetIfChanged(ref responses, value);
        }

        public string SubHeaderInfoText => "Bud på kampen";

        /// <summary>
        /// Set only by the MessageBus subscription in the constructor; no member here sets it to
        /// true.
        /// </summary>
        public bool ResponsesDirty { get; private set; }

        public ReactiveCommand<Unit, List<MatchResponseDTO>> GetResponses => ReactiveCommand.CreateFromTask(_ => GetResponsesImpl());

        public ReactiveCommand<int, DBReturnDTO> Accept => ReactiveCommand.CreateFromTask<int, DBReturnDTO>(i => AcceptImpl(i));

        public ReactiveCommand<int, DBReturnDTO> Reject => ReactiveCommand.CreateFromTask<int, DBReturnDTO>(i => RejectImpl(i));

        public MatchPracticeMatchResponsesViewModel(MatchRequestDTO matchRequest)
        {
            // Only the Id is kept, and a null matchRequest throws here rather than being checked
            // later.
            matchRequestId = matchRequest.Id;

            UserAccount.ReadUserAndPerson(out userId, out personId);
            
            ViewTitle = "Bud";
            NoResultMessage = "Der er endnu ingen, der har budt ind på kampen.";

            // MessageBus.Current is shared across the app, so a message on this contract from any
            // sender reaches every listening instance.
            MessageBus.Current.Listen<bool>("MatchPracticeMatchResponsesDirty").Subscribe(x => ResponsesDirty = x);
        }

        private async Task<List<MatchResponseDTO>> GetResponsesImpl()
        {
            try
            {
                if (BusyCount == 0) IsBusy = true;

                var r = await ServiceAPI.MatchPractice.GetPracticeMatchResponseList(matchRequestId);

                IsBusy = false;

                // A null or empty service list becomes a new empty list, so Responses is never
                // null after a successful load.
                List<MatchResponseDTO> responses = r.responses.NotNullAndAny() 
                    ? r.responses.ToList()
                    : new List<MatchResponseDTO>();

                // When Global.IsDevDebug is set, blank Mobile and Phone fields on each response's
                // creator are filled with fixed values, which changes the DTOs themselves.
                if (Global.IsDevDebug)
                {
                    responses.ForEach(x =>
                    {
                        if (x.CreatedBy.Person.Mobile.IsNullEmptyOrWhiteSpace()) x.CreatedBy.Person.Mobile = "654321";
                        if (x.CreatedBy.Person.Phone.IsNullEmptyOrWhiteSpace()) x.CreatedBy.Person.Phone = "123456";
                    });
                }

                Responses = responses;
                
                // The message is sent after Responses is set, so listeners see the list as clean
                // only once it is in place.
                MessageBus.Current.SendMessage<bool>(false, "MatchPracticeMatchResponsesDirty");

                return Responses;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }

        private async Task<DBReturnDTO> AcceptImpl(int matchResponseId)
        {
            try
            {
                IsBusy = true;

                // The third argument chooses the new status: true here accepts, and false in
                // RejectImpl rejects.
                var r = await ServiceAPI.MatchPractice.ChangeTeamPracticeMatchResponseStatus(matchResponseId, userId, true);

                IsBusy = false;

                return r;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }

        private async Task<DBReturnDTO> RejectImpl(int matchResponseId)
        {
            try
            {
                IsBusy = true;

                var r = await ServiceAPI.MatchPractice.ChangeTeamPracticeMatchResponseStatus(matchResponseId, userId, false);

                IsBusy = false;

                return r;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }
    }
}
