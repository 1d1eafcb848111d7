using System.Linq;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public partial class ViewModelBase
{
    /// <summary>Asks the list to reload; with rows given only those rows of the section are reloaded.</summary>
    public void RequestListReload(bool animateInsertionOrDeletion, int section = 0, params int[] rows)
    {
        var indexPaths = rows != null && rows.Length > 0 ? rows.Select(row => new IndexPath(row, section)).ToArray() : null;
        ListReloadRequest = (this, null, indexPaths, animateInsertionOrDeletion);
        ListReloadRequest = null;
    }
}
