/*
 * Holds the text for a slim page header: the constructor stores the title, which raises change
 * notifications when set, and the summary in ViewSummary.
 */
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SlimPageHeaderViewModel : ViewModelBase
    {
        private string _title;

        /// <summary>
        /// The title shown in the header.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { this.RaiseAndSetIfChanged(ref _title, value); }
        }

        public SlimPageHeaderViewModel(string title, string summary)
        {
            Title = title;
            ViewSummary = summary;
        }
    }
}
