using AlreTor.BLL;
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

    /// <summary>
    /// A pool picked in search: ids from the row and the pool (both kept as strings there).
    /// </summary>
    public RowPoolModel(Row row, Pool pool)
    {
        Row = row;
        Pool = pool;
        RowId = row.Id.ToInt();
        PoolId = pool.Id.ToInt();
    }

    public Row Row { get; set; } = new Row();

    public Pool Pool { get; set; } = new Pool();

    public int RowId { get; set; }

    public int PoolId { get; set; }
}
