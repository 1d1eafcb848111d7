/*
 * Holds a media URL for a player view, raising a change notification whenever the URL changes.
 */
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SSMediaPlayerViewModel : ViewModelBase
    {
        private string mediaUrl;

        public string MediaUrl
        {
            get { return mediaUrl; }
            set { this.RaiseAndSetIfChanged(ref mediaUrl, value); }
        }
    }
}
