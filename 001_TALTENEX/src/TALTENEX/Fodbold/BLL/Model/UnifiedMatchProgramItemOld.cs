/*
 * Flattens match data from several source DTO shapes into one display item for a match program,
 * with helpers that build the text and values a view shows. Each From overload copies a different
 * subset of fields, so anything its source lacks keeps its default (null, 0, false or
 * DateTime.MinValue). The list overloads give one item per input, in input order. Derived members
 * such as the scores, the stadium line and the match date-time parse stored text (MatchResult,
 * MatchTime) each time they are read, so they always follow the latest property values. The only
 * outside state read is the config test flag in the constructor and
 * GlobalApp.Instance.MaxLongTeamNameLength in the name-selection helpers.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Helper;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.Model
{
	/// <summary>
	/// Mutable view item; every property has a public setter, so callers may adjust the item after
	/// a From overload builds it.
	/// </summary>
	public class UnifiedMatchProgramItemOld : BaseGroupableDTO
	{
		public enum ItemKind
		{
			Match,
			MatchProgram,

		}

		public bool AwayTeamDropped { get; set; }
		public string AwayTeamName { get; set; }
		public bool HomeTeamDropped { get; set; }
		public string HomeTeamName { get; set; }
		public LiveScoreStatus LiveScoreStatus { get; set; }
		/// <summary>
		/// Computed on each read from LiveScoreStatus and has no setter, so to change it, set
		/// LiveScoreStatus.
		/// </summary>
		public bool IsLive => LiveScoreStatus == LiveScoreStatus.Live;
		public string LiveScoreImgUrl { get; set; }
		public DateTime MatchDate { get; set; }
		public int MatchId { get; set; }
		public bool MatchPlayed { get; set; }
		/// <summary>
		/// Read as "home - away" text by HomeScore and AwayScore, which split it on the first '-'
		/// and read its two parts.
		/// </summary>
		public string MatchResult { get; set; }
		public string MatchState { get; set; }
		public string MatchStateShort { get; set; }
		/// <summary>
		/// Expected as "hour:minute" text; MatchDateTime and GetMatchDateTime combine it with the
		/// date part of MatchDate.
		/// </summary>
		public string MatchTime { get; set; }
		public int PoolId { get; set; }
		public string PoolName { get; set; }
		public string RowName { get; set; }
		public int? Round { get; set; }
		public bool ShowResult { get; set; }
		public string StadiumAddress { get; set; }
		public string StadiumCity { get; set; }
		public string StadiumName { get; set; }
		public string StadiumZip { get; set; }
		public string TvChannelImageName { get; set; }
		public string TvChannelImageUrl { get; set; }
		public string TvChannelName { get; set; }

		public bool IsRendered { get; set; }
		public string HomeTeamShort { get; set; }
		public string AwayTeamShort { get; set; }
		public string HomeTeamLogo { get; set; }
		public string HomeTeamLogoExt { get; set; }
		public string HomeTeamLogoUrl { get; set; }
		public string AwayTeamLogo { get; set; }
		public string AwayTeamLogoExt { get; set; }
		public string AwayTeamLogoUrl { get; set; }
		public double DistanceToStadium { get; set; }
		public string AwayTeamId { get; set; }
		public bool CupTournament { get; set; }
		public string ExaminerName { get; set; }
		public string FieldName { get; set; }
		public string HomeTeamId { get; set; }
		public string LinesmanExaminerName { get; set; }
		public string MatchNumber { get; set; }
		public string MatchName { get; set; }
		public string OrganizerId { get; set; }
		public string OrganizerName { get; set; }
		public string Referee4thName { get; set; }
		public string RefereeLine1Name { get; set; }
		public string RefereeLine2Name { get; set; }
		public string RefereeName { get; set; }
		public int RowId { get; set; }
		public FodaGender RowGender { get; set; }
		public string StadiumCountry { get; set; }
		public string StadiumId { get; set; }
		public string StadiumLocalCity { get; set; }
		public string StadiumNumber { get; set; }
		public double StadiumLatitude { get; set; }
		public double StadiumLongitude { get; set; }
		public string UnionId { get; set; }
		public string AwayClubId { get; set; }
		public string HomeClubId { get; set; }
		public Guid AwayClubGuid { get; set; }
		public Guid HomeClubGuid { get; set; }
		public bool HomeTeamCard { get; set; }
		public bool AwayTeamCard { get; set; }
		public bool HomeLiveScoreReporting { get; set; }
		public bool AwayLiveScoreReporting { get; set; }
		public bool IsTeamCardAllow { get; set; }
		public bool IsTeamCardPublic { get; set; }
		public string IsTeamCardPublicText { get; set; }

		public bool IsTeamCardDispensationPublic { get; set; }
		public List<MatchTeamCardDTO.Player> AwayTeamPlayers { get; set; }
		public List<MatchTeamCardDTO.Player> HomeTeamPlayers { get; set; }
		public bool AwayTeamHidePlayers { get; set; }
		public bool HomeTeamHidePlayers { get; set; }
		public int AwayTeamCoopType { get; set; }
		public int HomeTeamCoopType { get; set; }
		public string MatchRulesLink { get; set; }
		public int MatchExtraTime { get; set; }
		public int MatchHalfTime { get; set; }
		public int MatchLengthOrdinary { get; set; }

		public string ShareLink { get; set; }
		public int? MatchTeamCardNoOfMinPlayers { get; set; }
		public string MatchTeamCardNoOfMinPlayersText { get; set; }
		public MatchTeamCardTypeDTO MatchTeamCardType { get; set; }
		public string MatchStateName { get; set; }
		public bool ShowMatchTeamCardWarning { get; set; }
		public string MatchTeamCardConditionRequiredText { get; set; }
		public bool HomeLineUp { get; set; }
		public bool AwayLineUp { get; set; }

		public ItemKind Kind { get; set; }

		public List<UnifiedMatchProgramItemOld> ListOutput { get; private set; }

		public string ScoreTextDisplay { get; set; }

		public bool IsReloadItem { get; set; }
		public string ReloadText { get; set; }
		public DateTime ReloadEndDate { get; set; }

		public string MatchTitle { get; set; }

		public string MatchDetailsText { get; set; }

		public string MatchVideoImgUrl { get; set; }
		public bool HasMatchVideo { get; set; }
		public RefMatchProgramDTO RefMatch { get; set; }
		/// <summary>
		/// Indexes the short day-name table by the numeric DayOfWeek, where Sunday is 0 and
		/// Saturday is 6. The table must therefore hold seven entries starting with Sunday.
		/// </summary>
		public string DisplayDayName => DateHelper.DanishDayNamesShort[(int) MatchDate.DayOfWeek];
		/// <summary>
		/// Day of the month without zero padding, so the 5th gives "5", not "05".
		/// </summary>
		public string DisplayDayNumber => MatchDate.Day.ToString();

		/// <summary>
		/// Returns null when MatchResult is null, empty or blank. Otherwise it takes the text
		/// before the first '-', trims it and converts it, e.g. "3 - 1" gives "3 " then 3.
		/// </summary>
		public int? HomeScore
		{
			get
			{
				if (!MatchResult.HasVisibleCharacters()) return null;

				return MatchResult.Split('-')[0].Trim().ToNullableInt();
			}
		}

		/// <summary>
		/// Same rule as HomeScore but reads the second part, e.g. "2-4" gives 4. It expects at
		/// least one '-' in any non-blank result. With more dashes, only the text between the first
		/// and second dash is read.
		/// </summary>
		public int? AwayScore
		{
			get
			{
				if (!MatchResult.HasVisibleCharacters()) return null;

				return MatchResult.Split('-')[1].Trim().ToNullableInt();
			}
		}

		/// <summary>
		/// Only shows a score when ShowResult is set. A null HomeScore prints as "" because
		/// Nullable.ToString gives an empty string when there is no value.
		/// </summary>
		public string DisplayHomeScore
		{
			get
			{
				if (ShowResult) return HomeScore.ToString();

				return "";
			}
		}

		public string DisplayAwayScore
		{
			get
			{
				if (ShowResult) return AwayScore.ToString();

				return "";
			}
		}

		/// <summary>
		/// Builds "name, city" for the stadium. A blank value or a lone "-" placeholder counts as
		/// missing, and when both are missing the result is "". Example: "Park" and "Aarhus" give
		/// "Park, Aarhus".
		/// </summary>
		public string DisplayStadium
		{
			get
			{
				// These start empty so that a null, blank or "-" value from the source drops out
				// instead of reaching the joined text.
				var sn = "";
				var sc = "";

				if (StadiumName.HasVisibleCharacters() && StadiumName.Trim() != "-") sn = StadiumName;
				if (StadiumCity.HasVisibleCharacters() && StadiumCity.Trim() != "-") sc = StadiumCity;

				if (!sn.HasVisibleCharacters() && !sc.HasVisibleCharacters()) return "";

				return string.Join(", ", sn, sc).Trim();
			}
		}

		public bool StadiumArtificialGrass { get; set; }
		public string StadiumDressingRoomHome { get; set; }
		public string StadiumDressingRoomAway { get; set; }
		public bool HasPosition { get; set; }
		public List<RefMatchRefereeDTO> Referees { get; set; }
		public bool ShowOrdinaryResult { get; set; }
		public int OrdinaryHomeScore { get; set; }
		public int OrdinaryAwayScore { get; set; }
		public string ExtraScoreText { get; set; }

		/// <summary>
		/// The object initializers in the From overloads run after this constructor, so every item
		/// they build also gets IsTest from the match program test flag in the app service config.
		/// </summary>
		public UnifiedMatchProgramItemOld()
		{
			IsTest = TALTENEX.Fodbold.BLL.DAL.AppService.Config.Test.MatchProgram;
		}

		/// <summary>
		/// A missing LiveScoreStatusId becomes 0 before ToEnum converts it, and a missing
		/// DistanceToStadium becomes 0. MatchNumber is the numeric MatchId as text. This is the
		/// only overload that fills DistanceToStadium.
		/// </summary>
		public static UnifiedMatchProgramItemOld From(MatchProgramExtendedDTO matchProgram)
		{
			var item = new UnifiedMatchProgramItemOld
			{
				AwayTeamDropped = matchProgram.AwayTeamDropped,
				HomeTeamDropped = matchProgram.HomeTeamDropped,
				LiveScoreStatus = matchProgram.LiveScoreStatusId.GetValueOrDefault().ToEnum<LiveScoreStatus>(),
				LiveScoreImgUrl = matchProgram.LiveScoreImgUrl,
				MatchDate = matchProgram.MatchDate,
				MatchId = matchProgram.MatchId,
				MatchNumber = matchProgram.MatchId.ToString(),
				MatchPlayed = matchProgram.IsMatchPlayed,
				MatchStateShort = matchProgram.MatchStateShortName,
				MatchTime = matchProgram.MatchTime,
				PoolId = matchProgram.PoolId,
				RowName = matchProgram.RowName,
				PoolName = matchProgram.PoolName,
				MatchResult = matchProgram.MatchResult,
				ShowResult = matchProgram.ShowResult,
				HomeTeamName = matchProgram.HomeTeamName,
				AwayTeamName = matchProgram.AwayTeamName,
				StadiumName = matchProgram.StadiumName,
				HomeTeamLogoUrl = matchProgram.HomeTeamLogoUrl,
				AwayTeamLogoUrl = matchProgram.AwayTeamLogoUrl,
				DistanceToStadium = matchProgram.DistanceToStadium.GetValueOrDefault(),
				HasMatchVideo = matchProgram.HasMatchVideo,
				MatchVideoImgUrl = matchProgram.MatchVideoImgUrl,
			};

			return item;
		}
		
		/// <summary>
		/// MatchResult is rebuilt from the separate scores in the "home - away" form that HomeScore
		/// and AwayScore parse, with a missing score taken as 0: home 2 and no away score give "2 -
		/// 0". ShowResult is not copied, so it stays false, and DisplayHomeScore and
		/// DisplayAwayScore return "" for these items.
		/// </summary>
		public static UnifiedMatchProgramItemOld From(NTeamMatchDTO matchProgram)
		{
			var item = new UnifiedMatchProgramItemOld
			{
				MatchDate = matchProgram.MatchDate,
				MatchId = matchProgram.Id,
				MatchNumber = matchProgram.Id.ToString(),
				MatchTime = matchProgram.MatchTime,
				MatchResult = $"{matchProgram.HomeScore.GetValueOrZero()} - {matchProgram.AwayScore.GetValueOrZero()}",
				HomeTeamName = matchProgram.HomeTeam,
				AwayTeamName = matchProgram.AwayTeam,
				MatchName = matchProgram.MatchName,
				StadiumName = matchProgram.StadiumName,
				StadiumCity = matchProgram.StadiumCity,
				StadiumAddress = matchProgram.StadiumAddress,
				StadiumCountry = matchProgram.StadiumCountry,
				HomeTeamLogoUrl = matchProgram.HomeTeamLogoUrl,
				AwayTeamLogoUrl = matchProgram.AwayTeamLogoUrl,
			};

			return item;
		}

		/// <summary>
		/// Same mapping as the extended overload, minus RowName, PoolName and DistanceToStadium,
		/// which stay at their defaults.
		/// </summary>
		public static UnifiedMatchProgramItemOld From(MatchProgramDTO matchProgram)
		{
			var item = new UnifiedMatchProgramItemOld
			{
				AwayTeamDropped = matchProgram.AwayTeamDropped,
				HomeTeamDropped = matchProgram.HomeTeamDropped,
				LiveScoreStatus = matchProgram.LiveScoreStatusId.GetValueOrDefault().ToEnum<LiveScoreStatus>(),
				LiveScoreImgUrl = matchProgram.LiveScoreImgUrl,
				MatchDate = matchProgram.MatchDate,
				MatchId = matchProgram.MatchId,
				MatchNumber = matchProgram.MatchId.ToString(),
				MatchPlayed = matchProgram.IsMatchPlayed,
				MatchStateShort = matchProgram.MatchStateShortName,
				MatchTime = matchProgram.MatchTime,
				PoolId = matchProgram.PoolId,
				MatchResult = matchProgram.MatchResult,
				ShowResult = matchProgram.ShowResult,
				HomeTeamName = matchProgram.HomeTeamName,
				AwayTeamName = matchProgram.AwayTeamName,
				StadiumName = matchProgram.StadiumName,
				HomeTeamLogoUrl = matchProgram.HomeTeamLogoUrl,
				AwayTeamLogoUrl = matchProgram.AwayTeamLogoUrl,
				HasMatchVideo = matchProgram.HasMatchVideo,
				MatchVideoImgUrl = matchProgram.MatchVideoImgUrl,
			};

			return item;
		}

		/// <summary>
		/// Maps each element through the single-item overload above, so both always produce the
		/// same fields.
		/// </summary>
		public static List<UnifiedMatchProgramItemOld> From(List<MatchProgramDTO> matches)
		{
			var matchList = new List<UnifiedMatchProgramItemOld>();
			matches.ForEach(x => { matchList.Add(From(x)); });

			return matchList;
		}

		/// <summary>
		/// The source logo URL goes into both HomeTeamLogo and HomeTeamLogoUrl, and the same for
		/// away, so code that reads either property finds it.
		/// </summary>
		public static UnifiedMatchProgramItemOld From(MatchProgram matchProgram)
		{
			var item = new UnifiedMatchProgramItemOld
			{
				AwayTeamDropped = matchProgram.AwayTeamDropped,
				HomeTeamDropped = matchProgram.HomeTeamDropped,
				LiveScoreStatus = matchProgram.LiveScoreStatusId.GetValueOrDefault().ToEnum<LiveScoreStatus>(),
				LiveScoreImgUrl = matchProgram.LiveScoreImgUrl,
				MatchDate = matchProgram.MatchDate,
				MatchId = matchProgram.MatchId,
				MatchNumber = matchProgram.MatchId.ToString(),
				MatchPlayed = matchProgram.IsMatchPlayed,
				MatchStateShort = matchProgram.MatchStateShort,
				MatchTime = matchProgram.MatchTime,
				PoolId = matchProgram.PoolId,
				MatchResult = matchProgram.MatchResult,
				ShowResult = matchProgram.ShowResult,
				HomeTeamName = matchProgram.HomeTeamName,
				AwayTeamName = matchProgram.AwayTeamName,
				StadiumName = matchProgram.StadiumName,
				HomeTeamLogo = matchProgram.HomeTeamLogoUrl,
				AwayTeamLogo = matchProgram.AwayTeamLogoUrl,
				HasMatchVideo = matchProgram.HasMatchVideo,
				MatchVideoImgUrl = matchProgram.MatchVideoImgUrl,

				HomeTeamLogoUrl = matchProgram.HomeTeamLogoUrl,
				AwayTeamLogoUrl = matchProgram.AwayTeamLogoUrl,
			};

			return item;
		}

		/// <summary>
		/// Builds each item inline instead of calling From(MatchProgram). Unlike that overload, it
		/// leaves MatchNumber, HomeTeamLogoUrl and AwayTeamLogoUrl unset, so a mapping change in
		/// one is not picked up by the other.
		/// </summary>
		public static List<UnifiedMatchProgramItemOld> From(List<MatchProgram> matchProgramList)
		{
			var list = new List<UnifiedMatchProgramItemOld>();

			foreach (var matchProgram in matchProgramList)
			{
				var item = new UnifiedMatchProgramItemOld
				{
					AwayTeamDropped = matchProgram.AwayTeamDropped,
					HomeTeamDropped = matchProgram.HomeTeamDropped,
					LiveScoreStatus = matchProgram.LiveScoreStatusId.GetValueOrDefault().ToEnum<LiveScoreStatus>(),
					LiveScoreImgUrl = matchProgram.LiveScoreImgUrl,
					MatchDate = matchProgram.MatchDate,
					MatchId = matchProgram.MatchId,
					MatchPlayed = matchProgram.IsMatchPlayed,
					MatchStateShort = matchProgram.MatchStateShort,
					MatchTime = matchProgram.MatchTime,
					PoolId = matchProgram.PoolId,
					MatchResult = matchProgram.MatchResult,
					ShowResult = matchProgram.ShowResult,
					HomeTeamName = matchProgram.HomeTeamName,
					AwayTeamName = matchProgram.AwayTeamName,
					StadiumName = matchProgram.StadiumName,
					HomeTeamLogo = matchProgram.HomeTeamLogoUrl,
					AwayTeamLogo = matchProgram.AwayTeamLogoUrl,
					HasMatchVideo = matchProgram.HasMatchVideo,
					MatchVideoImgUrl = matchProgram.MatchVideoImgUrl,
				};

				list.Add(item);
			}

			return list;
		}

		/// <summary>
		/// The fullest mapping. The string ids for match, row and pool go through ToInt, while
		/// team, club and stadium ids stay strings. The source dressing-room and TV-logo fields map
		/// to the differently named Stadium and TvChannelImageUrl properties. Referees takes the
		/// source list itself, not a copy, so later changes to that list show through this item.
		/// </summary>
		public static UnifiedMatchProgramItemOld From(MatchDTO match)
		{
			var item = new UnifiedMatchProgramItemOld
			{
				MatchId = match.Id.ToInt(),
				MatchNumber = match.Number,
				MatchDate = match.Date,
				MatchTime = match.Time,
				RowId = match.RowId.ToInt(),
				RowName = match.RowName,
				PoolId = match.PoolId.ToInt(),
				PoolName = match.PoolName,
				MatchResult = match.MatchResult,
				HomeTeamCard = match.HomeTeamCard,
				AwayTeamCard = match.AwayTeamCard,
				HomeTeamPlayers = match.HomeTeamPlayers,
				AwayTeamPlayers = match.AwayTeamPlayers,
				MatchTeamCardType = match.MatchTeamCardType,
				MatchTeamCardConditionRequiredText = match.MatchTeamCardConditionRequiredText,

				HomeTeamLogo = match.HomeTeamLogo,
				HomeTeamLogoExt = match.HomeTeamLogoExt,
				HomeTeamLogoUrl = match.HomeTeamLogoUrl,
				AwayTeamLogo = match.AwayTeamLogo,
				AwayTeamLogoExt = match.AwayTeamLogoExt,
				AwayTeamLogoUrl = match.AwayTeamLogoUrl,
				Round = match.Round,
				LiveScoreStatus = match.LiveScoreStatus,
				HomeTeamName = match.HomeTeam,
				AwayTeamName = match.AwayTeam,
				HomeTeamId = match.HomeTeamId,
				AwayTeamId = match.AwayTeamId,
				HomeTeamShort = match.HomeTeamShort,
				AwayTeamShort = match.AwayTeamShort,
				HomeClubGuid = match.HomeClubGuid,
				AwayClubGuid = match.AwayClubGuid,
				StadiumId = match.StadiumId,
				StadiumAddress = match.StadiumAddress,
				StadiumCity = match.StadiumCity,
				StadiumCountry = match.StadiumCountry,
				StadiumLatitude = match.StadiumLatitude,
				StadiumLocalCity = match.StadiumLocalCity,
				StadiumLongitude = match.StadiumLongitude,
				StadiumName = match.StadiumName,
				StadiumNumber = match.StadiumNumber,
				StadiumZip = match.StadiumZip,
				StadiumArtificialGrass = match.StadiumArtificialGrass,
				StadiumDressingRoomHome = match.HomeDressingRoom,
				StadiumDressingRoomAway = match.AwayDressingRoom,
				HomeClubId = match.HomeClubId,
				AwayClubId = match.AwayClubId,
				IsTeamCardPublic = match.IsTeamCardPublic,
				IsTeamCardPublicText = match.IsTeamCardPublicText,
				AwayLineUp = match.AwayLineUp,
				AwayLiveScoreReporting = match.AwayLiveScoreReporting,
				AwayTeamCoopType = match.AwayTeamCoopType,
				AwayTeamDropped = match.AwayTeamDropped,
				AwayTeamHidePlayers = match.AwayTeamHidePlayers,
				CupTournament = match.CupTournament,
				ExaminerName = match.ExaminerName,
				FieldName = match.FieldName,
				HomeLineUp = match.HomeLineUp,
				HomeLiveScoreReporting = match.HomeLiveScoreReporting,
				HomeTeamCoopType = match.HomeTeamCoopType,
				HomeTeamDropped = match.HomeTeamDropped,
				HomeTeamHidePlayers = match.HomeTeamHidePlayers,
				IsTeamCardAllow = match.IsTeamCardAllow,
				IsTeamCardDispensationPublic = match.IsTeamCardDispensationPublic,
				LinesmanExaminerName = match.LinesmanExaminerName,
				MatchExtraTime = match.MatchExtraTime,
				MatchHalfTime = match.MatchHalfTime,
				MatchLengthOrdinary = match.MatchLengthOrdinary,
				MatchPlayed = match.MatchPlayed,
				MatchRulesLink = match.MatchRulesLink,
				MatchState = match.MatchState,
				MatchStateName = match.MatchStateName,
				MatchTeamCardNoOfMinPlayers = match.MatchTeamCardNoOfMinPlayers,
				MatchTeamCardNoOfMinPlayersText = match.MatchTeamCardNoOfMinPlayersText,
				OrganizerId = match.OrganizerId,
				OrganizerName = match.OrganizerName,
				Referee4thName = match.Referee4thName,
				RefereeLine1Name = match.RefereeLine1Name,
				RefereeLine2Name = match.RefereeLine2Name,
				RefereeName = match.RefereeName,
				RowGender = match.RowGender,
				ShareLink = match.ShareLink,
				TvChannelImageUrl = match.TVChannelLogo,
				TvChannelName = match.TVChannelName,
				UnionId = match.UnionId,
				HasPosition = match.HasPosition,

				Referees = match.MatchReferees,
			};

			return item;
		}

		/// <summary>
		/// One item per MatchDTO, in input order, each built by the single-item overload.
		/// </summary>
		public static List<UnifiedMatchProgramItemOld> From(List<MatchDTO> matchList)
		{
			var l = new List<UnifiedMatchProgramItemOld>();

			foreach (var m in matchList)
			{
				l.Add(From(m));
			}

			return l;
		}
		
		/// <summary>
		/// RefereeMatch wins when both parts are present. For a referee round, the stadium name is
		/// put into HomeTeamName so the round shows its venue in the usual team line. When the DTO
		/// has neither part, the result is null. RefMatch keeps the source DTO in both cases.
		/// </summary>
		public static UnifiedMatchProgramItemOld From(RefMatchProgramDTO match)
		{
			UnifiedMatchProgramItemOld item = null;

			if (match.RefereeMatch != null)
			{
				item = new UnifiedMatchProgramItemOld
				{
					RefMatch = match,
					HomeTeamName = match.RefereeMatch.HomeTeamName,
					AwayTeamName = match.RefereeMatch.AwayTeamName,
					MatchDate = match.RefereeMatch.DateTime,
					StadiumName = match.RefereeMatch.StadiumName,
					FieldName = match.RefereeMatch.FieldName,
					MatchStateName = match.RefereeMatch.MatchStateName,
					MatchStateShort = match.RefereeMatch.MatchStateShortName,
					RowName = match.RefereeMatch.RowName,
				};
			}
			else if (match.RefereeRound != null)
			{
				item = new UnifiedMatchProgramItemOld
				{
					RefMatch = match,
					HomeTeamName = match.RefereeRound.StadiumName,
					MatchDate = match.RefereeRound.DateTime,
				};
			}

			return item;
		}

		/// <summary>
		/// Adds whatever the single-item overload returns, null included. The output count
		/// therefore always equals the input count, and entries whose source had neither a match
		/// nor a round are null.
		/// </summary>
		public static List<UnifiedMatchProgramItemOld> From(List<RefMatchProgramDTO> refMatches)
		{
			var matches = new List<UnifiedMatchProgramItemOld>();
			refMatches.ForEach(x => { matches.Add(From(x)); });

			return matches;
		}

		/// <summary>
		/// Uses the short name only when the full name is longer than the app-wide limit and a
		/// short name has text. Example: limit 20, a 25-character name and short "ABC" give "ABC".
		/// HomeTeamName must not be null, because its Length is read first.
		/// </summary>
		public string HomeTeamNameSelected()
		{
			return HomeTeamName.Length > GlobalApp.Instance.MaxLongTeamNameLength && !HomeTeamShort.IsNullEmptyOrWhiteSpace() ? HomeTeamShort : HomeTeamName;
		}

		/// <summary>
		/// Same rule as HomeTeamNameSelected, applied to the away team.
		/// </summary>
		public string AwayTeamNameSelected()
		{
			return AwayTeamName.Length > GlobalApp.Instance.MaxLongTeamNameLength && !AwayTeamShort.IsNullEmptyOrWhiteSpace() ? AwayTeamShort : AwayTeamName;
		}

		/// <summary>
		/// Keeps the date part of MatchDate and replaces the time with the parsed hour and minute,
		/// seconds 0: "19:30" gives 19:30:00 on the match day. A blank time, or one without ':',
		/// returns MatchDate unchanged.
		/// </summary>
		public DateTime MatchDateTime()
		{
			try
			{
				if (MatchTime.HasVisibleCharacters() && MatchTime.Contains(":"))
				{
					var matchTimeSplit = MatchTime.Split(':');

					var hour = matchTimeSplit[0].ToInt();
					var min = matchTimeSplit[1].ToInt();

					return new DateTime(MatchDate.Year, MatchDate.Month, MatchDate.Day, hour, min, 0);
				}

				return MatchDate; //Ensure it cannot throw an error
			}
			catch (Exception ex)
			{
				return MatchDate;
			}
		}

		/// <summary>
		/// Full team names joined as "Home - Away", with no shortening.
		/// </summary>
		public string DisplayMatchup()
		{
			return string.Format("{0} - {1}", HomeTeamName, AwayTeamName);
		}

		public string HomeVsAway()
		{
			return HomeVsAway("-");
		}

		/// <summary>
		/// Format slot {2} holds the delimiter, so it is printed between the two names: "vs" gives
		/// "Home vs Away".
		/// </summary>
		public string HomeVsAway(string delimiter)
		{
			return string.Format("{0} {2} {1}", HomeTeamName, AwayTeamName, delimiter);
		}

		public string HomeVsAwayShort()
		{
			return HomeVsAwayShort("-");
		}

		/// <summary>
		/// Uses the short names as stored. A null short name prints as empty, leaving only the
		/// delimiter on that side.
		/// </summary>
		public string HomeVsAwayShort(string delimiter)
		{
			return string.Format("{0} {2} {1}", HomeTeamShort, AwayTeamShort, delimiter);
		}

		public string HomeVsAwaySelected()
		{
			return HomeVsAwaySelected("-");
		}

		/// <summary>
		/// Picks each side's name through the length rule in HomeTeamNameSelected and
		/// AwayTeamNameSelected before joining.
		/// </summary>
		public string HomeVsAwaySelected(string delimiter)
		{
			return string.Format("{0} {2} {1}", HomeTeamNameSelected(), AwayTeamNameSelected(), delimiter);
		}

		/// <summary>
		/// Each present part is appended with ", ". Trim then removes the final space and
		/// TrimEnd(',') the final comma, e.g. "U19, Pool 2, " becomes "U19, Pool 2". With both
		/// parts blank the result is "".
		/// </summary>
		public string RowPool()
		{
			var result = "";

			if (RowName.HasVisibleCharacters())
			{
				result += RowName + ", ";
			}

			if (PoolName.HasVisibleCharacters())
			{
				result += PoolName + ", ";
			}

			return result.Trim().TrimEnd(',');
		}

		/// <summary>
		/// A null configuration gives "". Any RowPoolDisplay value not listed in the switch also
		/// leaves the result empty.
		/// </summary>
		public string RowPoolDisplay(UnifiedMatchProgramConfiguration configuration)
		{
			var result = "";

			if (configuration == null)
			{
				return result;
			}

			switch (configuration.RowPoolDisplay)
			{
				case RowPoolDisplayMode.Pool:
					// Pool and Row modes take the name as stored, even when it is blank; only null
					// is turned into "".
					result = PoolName ?? "";
					break;
				case RowPoolDisplayMode.Row:
					result = RowName ?? "";
					break;
				// Same joining as RowPool, so the final trim step removes the trailing ", ".
				case RowPoolDisplayMode.RowPool:
					if (RowName.HasVisibleCharacters())
					{
						result += RowName + ", ";
					}

					if (PoolName.HasVisibleCharacters())
					{
						result += PoolName + ", ";
					}

					break;
			}

			// The trim also applies to the single-name modes, so a comma or spaces at the end of a
			// pool or row name are removed too.
			return result.Trim().TrimEnd(',');
		}

		/// <summary>
		/// Repeats the parsing and fallback of MatchDateTime step for step, so a change to one must
		/// be made to both to keep them giving the same value.
		/// </summary>
		public DateTime GetMatchDateTime()
		{
			try
			{
				if (MatchTime.HasVisibleCharacters() && MatchTime.Contains(":"))
				{
					var matchTimeSplit = MatchTime.Split(':');

					var hour = matchTimeSplit[0].ToInt();
					var min = matchTimeSplit[1].ToInt();

					return new DateTime(MatchDate.Year, MatchDate.Month, MatchDate.Day, hour, min, 0);
				}

				return MatchDate; //Ensure it cannot throw an error
			}
			catch (Exception ex)
			{
				return MatchDate;
			}
		}
	}
}
