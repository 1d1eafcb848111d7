/*
 * Fetches the detailed info for one match request for the current user and lets the view delete a
 * response to it. The constructor reads the user and person ids once and builds both commands.
 * GetInfo publishes the result in Info and sets or clears UserContentError, and DeleteResponse
 * passes a response id straight to the service. Both commands clear IsBusy whether the call
 * succeeds or throws.
 */
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.RxUI;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchPracticeMatchInfoViewModel : ViewModelBase
    {
        private MatchRequestDTO baseMatchRequest;
        private bool isLocalUser;
        private int userId;
        private long personId;

        [Reactive] public MatchRequestDTO Info { get; set; }

        /// <summary>
        /// Exposes the person id read at construction; nothing here changes it afterwards.
        /// </summary>
        public long PersonID => personId;

        public ReactiveCommand<Unit, MatchRequestDTO> GetInfo { get; private set; }
        
        public ReactiveCommand<int, DBReturnDTO> DeleteResponse { get; private set; }

        public MatchPracticeMatchInfoViewModel(MatchRequestDTO matchRequest)
        {
            baseMatchRequest = matchRequest;

            // The ids are read only once, so a later change of the signed-in account is not seen
            // by this instance.
            UserAccount.ReadUserAndPerson(out userId, out personId);

            GetInfo = ReactiveCommand.CreateFromTask(_ => GetInfoImpl());

            DeleteResponse = ReactiveCommand.CreateFromTask<int, DBReturnDTO>(id => DeleteResponseImpl(id));
        }

        private async Task<MatchRequestDTO> GetInfoImpl()
        {
            try
            {
                if (baseMatchRequest == null) return null;

                // IsBusy is raised only when BusyCount is zero, but it is cleared below in every
                // case.
                if (BusyCount == 0) IsBusy = true;

                var info = await ServiceAPI.MatchPractice.GetTeamPracticeMatchInfo(baseMatchRequest.Id, userId);

                IsBusy = false;

                // Info is assigned even when the result is null, which replaces any earlier info.
                Info = info;

                // A null result shows an unavailable message; a thrown exception shows the same
                // message and returns null.
                UserContentError = info == null ? new ErrorInfo() { Message = "Kampinfo er ikke tilgængelig" } : null;

                return info;
            }
            catch
            {
                IsBusy = false;
                UserContentError = new ErrorInfo() { Message = "Kampinfo er ikke tilgængelig" };
                return null;
            }            
        }

        /// <summary>
        /// IsBusy is cleared on success and on failure; a thrown call returns null.
        /// </summary>
        private async Task<DBReturnDTO> DeleteResponseImpl(int id)
        {
            try
            {
                IsBusy = true;

                var responseReturn = await ServiceAPI.MatchPractice.DeleteTeamPracticeMatchResponse(id);

                IsBusy = false;

                return responseReturn;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }
    }
}
