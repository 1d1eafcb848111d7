using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// The Conflict element of a team activity: present when the activity clashes with a match
    /// or another booking. The details are fetched separately (TeamActivity/GetConflict), so
    /// only whether there is one is kept here.
    /// </summary>
    public class HOTeamActivityConflict
    {
        /// <summary>
        /// Null for a missing or empty element, that is, no conflict.
        /// </summary>
        public static HOTeamActivityConflict GetSingle(XElement xe)
        {
            return xe == null || xe.IsEmpty ? null : new HOTeamActivityConflict();
        }
    }
}
