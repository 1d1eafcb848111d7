using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// What a pool page opens on: a row's pool, and a team in it (TeamId 0 opens the pool itself).
/// </summary>
public partial class RowPoolTeamModel
{
    public RowPoolTeamModel()
    {
    }

    public RowPoolTeamModel(int rowId, int poolId, int teamId)
    {
        RowId = rowId;
        PoolId = poolId;
        TeamId = teamId;
    }

    public Row Row { get; set; } = new Row();

    public Pool Pool { get; set; } = new Pool();

    public int RowId { get; set; }

    public int PoolId { get; set; }

    public int TeamId { get; set; }

    /// <summary>
    /// The pool itself, no team.
    /// </summary>
    public static RowPoolTeamModel FromRowPoolModel(RowPoolModel rowPool)
    {
        return new RowPoolTeamModel(rowPool.RowId, rowPool.PoolId, 0) { Row = rowPool.Row, Pool = rowPool.Pool };
    }
}
