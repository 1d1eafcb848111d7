/*
 * Copies team-card players field by field in both directions between the nested
 * MatchTeamCardDTO.Player shape and the flat MatchTeamCardPlayerDTO shape. The list helpers apply
 * the single-item converters in list order. Both directions copy the same eleven properties, so a
 * property added to one shape must be added to both converters or it is dropped on conversion.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL
{
	public static class MatchTeamCardDTOExtensions
    {
	    public static MatchTeamCardPlayerDTO ToMatchTeamCardPlayer(this MatchTeamCardDTO.Player p)
	    {
		    return new MatchTeamCardPlayerDTO
		    {
				ID = p.ID,
				PersonID = p.PersonID,
				PersonFirstName = p.PersonFirstName,
				PersonLastName = p.PersonLastName,
				PersonBirthDate = p.PersonBirthDate,
				Number = p.Number,
				IsSubstitue = p.IsSubstitue,
				HasDispensation = p.HasDispensation,
				HasDispensationToPlaySameDay = p.HasDispensationToPlaySameDay,
				IsSubstituteKeeper = p.IsSubstituteKeeper,
				ProfileImage = p.ProfileImage
		    };
	    }

	    /// <summary>
	    /// ForEach is called directly on src, so a null list throws NullReferenceException; unlike
	    /// ToLiveScoreEvents, this method has no null guard. The result is a new list in the same
	    /// order as the source.
	    /// </summary>
	    public static List<MatchTeamCardPlayerDTO> ToMatchTeamCardPlayers(this List<MatchTeamCardDTO.Player> src)
	    {
		    List<MatchTeamCardPlayerDTO> dest = new List<MatchTeamCardPlayerDTO>();

			src.ForEach(x =>
			{
				dest.Add(x.ToMatchTeamCardPlayer());
			});

		    return dest;
	    }


	    public static MatchTeamCardDTO.Player ToLegacyMatchTeamCardPlayer(this MatchTeamCardPlayerDTO p)
	    {
		    return new MatchTeamCardDTO.Player
		    {
			    ID = p.ID,
			    PersonID = p.PersonID,
			    PersonFirstName = p.PersonFirstName,
			    PersonLastName = p.PersonLastName,
			    PersonBirthDate = p.PersonBirthDate,
			    Number = p.Number,
			    IsSubstitue = p.IsSubstitue,
			    HasDispensation = p.HasDispensation,
			    HasDispensationToPlaySameDay = p.HasDispensationToPlaySameDay,
			    IsSubstituteKeeper = p.IsSubstituteKeeper,
			    ProfileImage = p.ProfileImage
		    };
	    }

		/// <summary>
		/// Has the same contract as ToMatchTeamCardPlayers, in the reverse direction: it needs a
		/// non-null list and keeps the order.
		/// </summary>
		public static List<MatchTeamCardDTO.Player> ToLegacyMatchTeamCardPlayers(this List<MatchTeamCardPlayerDTO> src)
		{
		    List<MatchTeamCardDTO.Player> dest = new List<MatchTeamCardDTO.Player>();

		    src.ForEach(x =>
		    {
			    dest.Add(x.ToLegacyMatchTeamCardPlayer());
		    });

		    return dest;
	    }
    }
}
