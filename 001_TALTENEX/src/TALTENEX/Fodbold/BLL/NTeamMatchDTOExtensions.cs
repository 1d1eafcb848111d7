/*
 * Formats an NTeamMatchDTO for display: the matchup, the stadium, a multi-line address, the coach
 * names and whether TV is available. It also finds the next upcoming match in flat or nested match
 * lists. MatchDateTime combines the match date with an hour:minute time string, and the next-match
 * searches compare that value with the current local time. The searches return the first future
 * match in list order, so the result is the earliest upcoming match only when the lists are sorted
 * by time.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL
{
	public static class NTeamMatchDTOExtensions
	{
		public static string DisplayMatchup(this NTeamMatchDTO m)
	    {
		    return $"{m.HomeTeam} - {m.AwayTeam}";
		}

	    /// <summary>
	    /// The city is added only when a stadium name is present, giving "Stadium, City". Without a
	    /// name, the raw StadiumName is returned, which may be null or blank.
	    /// </summary>
	    public static string DisplayStadium(this NTeamMatchDTO m)
	    {
		    string res = m.StadiumName;
		    if (res.HasVisibleCharacters() && m.StadiumCity.HasVisibleCharacters())
		    {
			    res += ", " + m.StadiumCity;
		    }

		    return res;
	    }

	    /// <summary>
	    /// Puts city, address, zip and country on separate lines in that order. Blank parts are
	    /// skipped, and double spaces inside each part are collapsed.
	    /// </summary>
	    public static string DisplayStadiumAddress(this NTeamMatchDTO m)
	    {
		    string res = "";
		    
			if (m.StadiumCity.HasVisibleCharacters())
			    res += m.StadiumCity.ReplaceDoubleSpaces() + Environment.NewLine;
			if (m.StadiumAddress.HasVisibleCharacters())
				res += m.StadiumAddress.ReplaceDoubleSpaces() + Environment.NewLine;			
			if (m.StadiumZip.HasVisibleCharacters())
			    res += m.StadiumZip.ReplaceDoubleSpaces() + Environment.NewLine;
			if (m.StadiumCountry.HasVisibleCharacters())
				res += m.StadiumCountry.ReplaceDoubleSpaces() + Environment.NewLine;

		    // TrimEnd removes every trailing newline character, so the last part carries no line
		    // break and a stadium with all parts blank gives "".
		    res = res.TrimEnd(Environment.NewLine.ToCharArray());
		    return res;
	    }

	    /// <summary>
	    /// A MatchTime of "18:30" sets hour 18 and minute 30 on MatchDate, with seconds and
	    /// milliseconds set to 0. A blank time, or one without ':', leaves MatchDate unchanged.
	    /// </summary>
	    public static DateTime MatchDateTime(this NTeamMatchDTO m)
	    {
		    DateTime res = m.MatchDate;
			
		    // The check for ':' first ensures Split returns at least two parts, so split[1]
		    // exists.
		    if (!m.MatchTime.IsNullEmptyOrWhiteSpace() && m.MatchTime.Contains(':'))
		    {
				var split = m.MatchTime.Split(':');
			    res = res.Time(split[0].ToInt(), split[1].ToInt(), 0, 0);
		    }

			return res;
	    }

		public static bool HasTV(this NTeamMatchDTO m)
	    {
		    return m.TVChannel.HasVisibleCharacters() || m.TVChannelStreamLink.IsHttp();
	    }

	    /// <summary>
	    /// Each part is trimmed separately and the two are joined with a space. An empty first name
	    /// therefore leaves a leading space, and a null part throws.
	    /// </summary>
	    public static string HeadCoachFullName(this NTeamMatchDTO dto)
	    {
		    return $"{dto.HeadCoachFirstName.Trim()} {dto.HeadCoachLastName.Trim()}";
	    }

	    public static string AssistentCoachFullName(this NTeamMatchDTO dto)
	    {
		    return $"{dto.AssistentCoachFirstName.Trim()} {dto.AssistentCoachLastName.Trim()}";
	    }


		/// <summary>
		/// Returns the index of the first match whose date-time is after now, or the last index
		/// when every match is in the past; an empty list gives 0. Example: with three matches
		/// where only the last two are in the future, the result is 1; with all three in the past,
		/// it is 2.
		/// </summary>
		public static int GetNextMatchIndex(this IList<NTeamMatchDTO> matches)
	    {
		    for (int i = 0; i < matches.Count; i++)
		    {
			    if(matches[i].MatchDateTime().Ticks > DateTime.Now.Ticks || i == matches.Count-1)
				    return i;
		    }

		    return 0;
	    }

	    /// <summary>
	    /// Scans the outer lists in order and the matches inside each in order; the first future
	    /// match gives IndexPath(j, i), with the inner index first and the outer index second. If
	    /// no match is in the future, the fallback is the last match of the last inner list. When
	    /// that inner list is empty, or the outer list is empty, the result stays IndexPath(0, 0).
	    /// </summary>
	    public static IndexPath GetNextMatchIndexPath(this IList<IList<NTeamMatchDTO>> matches)
	    {
		    IndexPath res = new IndexPath(0, 0);
		    for (int i = 0; i < matches.Count; i++)
		    {
			    var poolMatches = matches[i];
				bool foundMatch = false;
			    for (int j = 0; j < poolMatches.Count; j++)
			    {
				    if (poolMatches[j].MatchDateTime().Ticks > DateTime.Now.Ticks || (i == matches.Count - 1 && j == poolMatches.Count-1))
				    {
					    res = new IndexPath(j, i);
					    foundMatch = true;
					    break;
				    }
			    }
				
				if(foundMatch)
					break;
		    }

		    return res;
	    }

		/// <summary>
		/// A List argument binds to this overload as the better match; the result is the same as
		/// from the IList version.
		/// </summary>
		public static int GetNextMatchIndex(this List<NTeamMatchDTO> matches)
		{
			for (int i = 0; i < matches.Count; i++)
			{
				if (matches[i].MatchDateTime().Ticks > DateTime.Now.Ticks || i == matches.Count - 1)
					return i;
			}

			return 0;
		}

		/// <summary>
		/// A List&lt;List&lt;NTeamMatchDTO&gt;&gt; cannot be passed to the
		/// IList&lt;IList&lt;NTeamMatchDTO&gt;&gt; overload because IList&lt;T&gt; is invariant.
		/// This overload repeats the same logic for nested List arguments.
		/// </summary>
		public static IndexPath GetNextMatchIndexPath(this List<List<NTeamMatchDTO>> matches)
		{
			IndexPath res = new IndexPath(0, 0);
			for (int i = 0; i < matches.Count; i++)
			{
				var poolMatches = matches[i];
				bool foundMatch = false;
				for (int j = 0; j < poolMatches.Count; j++)
				{
					if (poolMatches[j].MatchDateTime().Ticks > DateTime.Now.Ticks || (i == matches.Count - 1 && j == poolMatches.Count - 1))
					{
						res = new IndexPath(j, i);
						foundMatch = true;
						break;
					}
				}

				if (foundMatch)
					break;
			}

			return res;
		}
	}
}
