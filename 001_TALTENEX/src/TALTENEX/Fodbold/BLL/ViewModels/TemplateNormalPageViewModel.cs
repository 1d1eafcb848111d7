/*
 * A page view model with no behavior of its own. It adds nothing to ViewModelBase.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TemplateNormalPageViewModel : ViewModelBase
    {
        public TemplateNormalPageViewModel() // ctor
        {
            
        }
    }
}
