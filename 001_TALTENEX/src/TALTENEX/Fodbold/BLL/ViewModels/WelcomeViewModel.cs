/*
 * Welcome screen view model that adds nothing to ReactiveViewModelBase; its constructor only
 * chains to the base constructor.
 */
using System.ComponentModel.Design;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using AlreTor.BLL.ViewModels;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class WelcomeViewModel: ReactiveViewModelBase
    {
        public WelcomeViewModel(): base()
        {

        }
    }
}
