/*
 * Converts live-score DTOs into LiveScoreEvent objects one for one, keeping their order and
 * storing each source DTO on its event as SourceModel.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.LiveMatch;

namespace TALTENEX.Fodbold.BLL
{
	public static class MatchLiveScoreExtensions
    {
	    public static List<LiveScoreEvent> ToLiveScoreEvents(this List<MatchLiveScore> matchLiveScores)
	    {
		    var lseList = new List<LiveScoreEvent>();

		    // A null input list gives an empty list rather than null. A missing TeamId becomes 0,
		    // and EventTypeId is cast to MatchEventType without a check, so an unknown id passes
		    // through as an unnamed enum value.
		    matchLiveScores?.ForEach(x =>
		    {
			    lseList.Add(new LiveScoreEvent
			    {
				    ID = x.Id,
				    Type = (MatchEventType) x.EventTypeId,
				    EventName = x.EventTypeName,
				    TeamId = x.TeamId.GetValueOrDefault(),
				    Person = x.Person.ToPersonDTO(),
				    Person2 = x.Person2.ToPersonDTO(),
				    Minute = x.Minute,
				    ExtraMinute = x.ExtraMinute,
					SourceModel = x
			    });
		    });

			return lseList;
	    }
    }
}
