/*
 * Holds a live score event given to the constructor in a private field and has no other members.
 * The parameterless constructor leaves that field unset.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.LiveMatch;
using AlreTor.Analytics;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchFactsReportEventDetailsViewModel : ViewModelBase
    {
        private LiveScoreEvent livescoreEvent;
        public MatchFactsReportEventDetailsViewModel ()
        {

        }
        public MatchFactsReportEventDetailsViewModel (LiveScoreEvent lse)
        {
            livescoreEvent = lse;
        }
    }
}
