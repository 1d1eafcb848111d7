/*
 * Holds the bindable state for one news item: each property keeps its value in a private field and
 * uses ReactiveUI's RaiseAndSetIfChanged, so bound views get a change notification only when a new
 * value differs from the stored one.
 */
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Newtonsoft.Json;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class NewsPlayerItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Sets no values, so every reference property starts null and Ready starts false until a
        /// caller assigns them.
        /// </summary>
        public NewsPlayerItemViewModel()
            : base()
        {

        }

        NewsUnionDTO union;
        public NewsUnionDTO Union
        {
            get { return union; }
            // Assigning the same DTO instance again raises no notification.
            set { this.RaiseAndSetIfChanged(ref union, value); }
        }

        string headline;
        public string Headline
        {
            get { return headline; }
            set { this.RaiseAndSetIfChanged(ref headline, value); }
        }

        string imageUrl;
        public string ImageUrl
        {
            get { return imageUrl; }
            set { this.RaiseAndSetIfChanged(ref imageUrl, value); }
        }

        NewsDTO news;
        public NewsDTO News
        {
            get { return news; }
            set { this.RaiseAndSetIfChanged(ref news, value); }
        }

        bool ready;
        public bool Ready
        {
            get { return ready; }
            set { this.RaiseAndSetIfChanged(ref ready, value); }
        }
    }
}
