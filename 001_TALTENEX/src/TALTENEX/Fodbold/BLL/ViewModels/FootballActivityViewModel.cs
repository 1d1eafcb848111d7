/*
 * Declares an activity view model that adds nothing to ViewModelBase beyond an empty constructor.
 */
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class FootballActivityViewModel : ViewModelBase
    {
        #region Construtor
        public FootballActivityViewModel()
        {
        }
        #endregion
    }
}
