using ReactiveUI;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SearchViewModel : ViewModelBase
    {
        public enum SearchContext
        {
            Club,
            Row,
            LiveMatch,
            Match,
            Stadium
        }

        /// <summary>
        /// Raises change notification only when the new index path differs from the stored one.
        /// </summary>
        private IndexPath _selectedIndexPath;

        /// <summary>
        /// The index path of the selected search row.
        /// </summary>
        public IndexPath SelectedIndexPath
        {
            get { return _selectedIndexPath; }
            set { this.RaiseAndSetIfChanged(ref _selectedIndexPath, value); }
        }

        /// <summary>
        /// The context for the search view
        /// </summary>
        public SearchContext SearchPageContext { get; set; }

        /// <summary>
        /// Indicates if multidimensional page is used or a normal search view.
        /// </summary>
        public bool IsMultidimensional { get; set; }

        /// <summary>
        /// Delegates with multidimensionalList false, so this gives a normal search view for the
        /// given context.
        /// </summary>
        public SearchViewModel (SearchContext searchContext) : this(searchContext, false)
        {
            
        }

        /// <summary>
        /// Both values are stored as given and never checked here; the view reads them to pick its
        /// layout and what to search.
        /// </summary>
        public SearchViewModel (SearchContext searchContext, bool multidimensionalList)
        {
            SearchPageContext = searchContext;
            IsMultidimensional = multidimensionalList;
        }
    }
}
