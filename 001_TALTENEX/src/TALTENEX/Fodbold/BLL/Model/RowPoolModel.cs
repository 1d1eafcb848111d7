using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// A pool of a tournament row (series), as picked in search.
/// </summary>
public partial class RowPoolModel
{
    public RowPoolModel()
    {
    }

    public RowPoolModel(int rowId, int poolId)
    {
        RowId = rowId;
        PoolId = poolId;
    }

    public Row Row { get; set; }

    public int RowId { get; set; }

    public int PoolId { get; set; }
}
