/*
 * Gives each HO view model its own legacy HO view model, created before any derived constructor
 * runs.
 */
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class HOViewModelBase : ViewModelBase
    {
        public HOViewModel LegacyHOViewModel { get; private set; }

        public HOViewModelBase()
        {
            LegacyHOViewModel = new HOViewModel();
        }
    }
}
