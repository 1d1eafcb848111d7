/*
 * Turns a locally stored live score record into a LiveScoreEvent by passing it to that class's
 * constructor.
 */
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.LiveMatch;

namespace TALTENEX.Fodbold.BLL
{
    public static class LiveScoreLocalStoreExtensions
    {
        #region Methods

        public static LiveScoreEvent ToLiveScoreEvent(this LiveScoreLocalStore ls)
        {
            return new LiveScoreEvent(ls);
        }

        #endregion
    }
}
