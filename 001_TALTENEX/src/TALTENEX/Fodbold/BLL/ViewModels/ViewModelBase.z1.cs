using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public partial class ViewModelBase
{
    /// <summary>Fetches the shared information and keeps it in <see cref="SharedInformation"/>.</summary>
    protected async Task<SharedInformation> GetSharedInformationImpl()
    {
        return SharedInformation = await SharedInformation.Get();
    }
}
