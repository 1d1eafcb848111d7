/*
 * Shares a pool position through the remote pool service: the Share command runs ShareImpl, which
 * sets IsBusySharing, calls SharePoolPosition with PoolID, Union and TeamID, and stores the reply
 * in ShareResult.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SharePoolPositionViewModel : ViewModelBase
    {
        private DBReturnDTO shareResult;
        private bool isBusySharing;

        public int PoolID { get; set; }
        public string Union { get; set; }
        public int TeamID { get; set; }

        public DBReturnDTO ShareResult
        {
            get { return shareResult; }
            set { this.RaiseAndSetIfChanged(ref shareResult, value); }
        }

        public bool IsBusySharing
        {
            get { return isBusySharing; }
            set { this.RaiseAndSetIfChanged(ref isBusySharing, value); }
        }

        public ReactiveCommand<Unit, DBReturnDTO> Share { get; private set; }

        public SharePoolPositionViewModel(int poolId, string union)
        {
            PoolID = poolId;
            Union = union;

            // Share emits ShareImpl's result; because ShareImpl catches every exception, a failed
            // call emits null instead of signalling an error.
            Share = ReactiveCommand.CreateFromTask(_ => ShareImpl());
        }

        async Task<DBReturnDTO> ShareImpl()
        {
            try
            {
                IsBusySharing = true;

                await Task.Delay(500);

                ShareResult = await ServiceAPI.Pool.SharePoolPosition(PoolID, Union, TeamID);

                IsBusySharing = false;
                return ShareResult;
            }
            catch (Exception)
            {
                // IsBusySharing is cleared on both paths so a failure never leaves the busy state
                // on; ShareResult keeps its previous value here.
                IsBusySharing = false;
                return null;
            }
        }

    }
}
