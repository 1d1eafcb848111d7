/*
 * Fetches the videos for one match and pool, using IDs fixed at construction, through a
 * ReactiveCommand. It publishes the list in Videos and preselects its first entry as Video.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchVideoButtonViewModel : ViewModelBase
    {
        #region Properties

        public List<MatchVideoDTO> Videos
        {
            get => videos;
            set => this.RaiseAndSetIfChanged(ref videos, value);
        }

        public MatchVideoDTO Video
        {
            get => video;
            set => this.RaiseAndSetIfChanged(ref video, value);
        }

        #endregion

        #region FetchReactiveCommand

        public ReactiveCommand<Unit, List<MatchVideoDTO>> GetMatchVideoList { get; }

        #endregion

        #region Variables

        private List<MatchVideoDTO> videos;
        private MatchVideoDTO video;
        private int matchId;
        private int poolId;

        #endregion

        #region Constructor

        public MatchVideoButtonViewModel(int matchId, int poolId)
        {
            this.matchId = matchId;
            this.poolId = poolId;

            // Each execution runs a fresh fetch with the stored matchId and poolId.
            GetMatchVideoList = ReactiveCommand.CreateFromTask(_ => GetMatchVideoListImpl());
        }

        #endregion

        #region FetchFunctions

        private async Task<List<MatchVideoDTO>> GetMatchVideoListImpl()
        {
            IsBusy = true;

            try
            {
                // Videos is assigned before IsBusy is cleared, so observers of either change see
                // the new list.
                Videos = await ServiceAPI.MatchVideo.GetMatchVideoList(matchId, poolId);
                IsBusy = false;

                // If the list is null or empty, Video keeps whatever value it had before.
                if (Videos.NotNullAndAny())
                {
                    Video = Videos[0];
                }

                return Videos;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }

        #endregion
    }
}
