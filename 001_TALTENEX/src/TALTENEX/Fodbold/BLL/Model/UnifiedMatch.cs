/*
 * Turns match records from many service and request types into one flat match model, and derives
 * the display values the screens read from it. Each static From overload copies the fields its
 * source offers into a new UnifiedMatch and leaves the rest at their defaults. The list overloads
 * map each item in input order. Read-only properties and helper methods then derive scores, names,
 * times and stadium text from whatever fields were filled. Explicit home and away scores take
 * precedence, and without them the scores are parsed from the MatchResult text, so the two must
 * agree. TeamMatchup reads the finished model to build a match-up from it.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Helper;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Text;
using KlubOffice = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;

namespace TALTENEX.Fodbold.BLL.Model
{
    /// <summary>
    /// Almost every member is a plain settable property with no checks. The derived members read
    /// the current field values each time they are called, so changing MatchResult, MatchTime or
    /// the stadium fields after mapping changes what they return.
    /// </summary>
    public class UnifiedMatch
    {
        /// <summary>
        /// Every field starts at its type default: strings and lists null, numbers 0, flags false.
        /// Any list a From overload does not set, such as Referees or StadiumImages, therefore
        /// stays null.
        /// </summary>
        public UnifiedMatch()
        {
        }

        public enum ItemKind
        {
            Match,
            MatchProgram
        }

        public int MatchId { get; set; }

        public DateTime MatchDate { get; set; }

        /// <summary>
        /// Holds the time exactly as it was set. Only the public getter alters it on the way out.
        /// </summary>
        private string matchTime;

        public string MatchTime
        {
            get
            {
                // Strips one leading zero, so "09:30" reads as "9:30" and "00:00" as "0:00".
                // MatchDateTime and GetMatchDateTime split this trimmed value on ':', which still
                // parses. A null stays null.
                if (matchTime != null && matchTime.StartsWith("0"))
                {
                    return matchTime.Substring(1);
                }
                else
                {
                    return matchTime;
                }
            }

            set
            {
                matchTime = value;
            }
        }

        /// <summary>
        /// Kept as text. Most overloads fill it with MatchId.ToString(), while the MatchDTO
        /// overload copies the source's own Number.
        /// </summary>
        public string MatchNumber { get; set; }

        public string MatchName { get; set; }
        public string MatchTitle { get; set; }
        public string MatchDetailsText { get; set; }
        public bool MatchPlayed { get; set; }
        /// <summary>
        /// Text of the form "home - away". HomeScore and AwayScore parse it whenever no explicit
        /// score was set.
        /// </summary>
        public string MatchResult { get; set; }
        public string MatchState { get; set; }
        public string MatchStateShort { get; set; }

        /// <summary>
        /// Only the live-score overload fills this. Every other source leaves it null.
        /// </summary>
        public int? Minute { get; set; }

        public int PoolId { get; set; }
        public string PoolName { get; set; }
        public int RowId { get; set; }
        public string RowName { get; set; }
        public int? Round { get; set; }

        /// <summary>
        /// DisplayHomeScore and DisplayAwayScore return empty text unless this is true. The
        /// MatchDTO and RefMatchProgramDTO overloads always set it to true, and the other overloads
        /// copy it from the source or leave it false.
        /// </summary>
        public bool ShowResult { get; set; }
        public bool IsCupTournament { get; set; }

        public bool HasPosition { get; set; }

        public int OrganizerId { get; set; }
        public string OrganizerName { get; set; }
        public string UnionId { get; set; }

        public string MatchRulesLink { get; set; }
        public int MatchExtraTime { get; set; }
        public int MatchHalfTime { get; set; }
        public int MatchLengthOrdinary { get; set; }

        public string ShareLink { get; set; }
        public string ICalUrl { get; set; }


        public int? MatchTeamCardNoOfMinPlayers { get; set; }
        public string MatchTeamCardNoOfMinPlayersText { get; set; }
        public MatchTeamCardTypeDTO MatchTeamCardType { get; set; }
        public string MatchStateName { get; set; }
        public bool ShowMatchTeamCardWarning { get; set; }
        public string MatchTeamCardConditionRequiredText { get; set; }
        public bool IsPenaltyAfterDraw { get; set; }
        /// <summary>
        /// Penalty shoot-out scores are kept apart from the ordinary result. HomeScore, AwayScore
        /// and IsTied never read them.
        /// </summary>
        public int? PenaltyHomeScore { get; set; }
        public int? PenaltyAwayScore { get; set; }

        public bool IsTeamCardAllow { get; set; }
        public bool IsTeamCardPublic { get; set; }
        public string IsTeamCardPublicText { get; set; }

        public bool IsLiveScorePerson { get; set; }


        #region Home team
        public bool HomeTeamDropped { get; set; }
        public string HomeTeamId { get; set; }
        public string HomeTeamName { get; set; }
        public string HomeTeamShort { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        public string HomeClubId { get; set; }
        public Guid HomeClubGuid { get; set; }

        public bool HomeTeamCard { get; set; }

        /// <summary>
        /// A three-state value copied unchanged from MatchDTO: null, true or false.
        /// </summary>
        public bool? HomeTeamCardStatus { get; set; }

        public List<MatchTeamCardDTO.Player> HomeTeamPlayers { get; set; }

        public bool HomeTeamHidePlayers { get; set; }
        public int HomeTeamCoopType { get; set; }

        public int HomeTeamMOMId { get; set; }
        public PersonDTO HomeTeamMOM { get; set; }

        /// <summary>
        /// Explicit home score, set only by overloads whose source has a numeric score. When it has
        /// a value, HomeScore returns it and ignores MatchResult.
        /// </summary>
        private int? _homeScore { get; set; }
        /// <summary>
        /// The match result parsed to home score
        /// </summary>
        public int? HomeScore
        {
            get
            {
                // Example: _homeScore of 2 with MatchResult "3 - 1" gives 2. With _homeScore null,
                // the same text gives 3.
                if (_homeScore.HasValue)
                {
                    return _homeScore;
                }
                else if (MatchResult.HasVisibleCharacters())
                {
                    // Index 0 always exists after Split, even for text without a '-'. So "3" on
                    // its own gives a home score of 3, while AwayScore gives null for the same
                    // text.
                    return MatchResult.Split('-')[0].Trim().ToNullableInt();
                }
                return null;
            }
        }

        #endregion

        #region Away team
        public bool AwayTeamDropped { get; set; }
        public string AwayTeamId { get; set; }
        public string AwayTeamName { get; set; }
        public string AwayTeamShort { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public string AwayClubId { get; set; }
        public Guid AwayClubGuid { get; set; }


        public bool AwayTeamCard { get; set; }
        public bool? AwayTeamCardStatus { get; set; }

        public List<MatchTeamCardDTO.Player> AwayTeamPlayers { get; set; }

        public bool AwayTeamHidePlayers { get; set; }
        public int AwayTeamCoopType { get; set; }


        public int AwayTeamMOMId { get; set; }

        public PersonDTO AwayTeamMOM { get; set; }

        /// <summary>
        /// Explicit away score, the counterpart of _homeScore. It is set by the same overloads and
        /// takes precedence over MatchResult in AwayScore.
        /// </summary>
        private int? _awayScore { get; set; }
        /// <summary>
        /// The match result parsed to away score
        /// </summary>
        public int? AwayScore
        {
            // Prefers the explicitly set score. Otherwise it parses the part of MatchResult after
            // the first '-', so "3 - 1" gives 1. A result with no '-' gives null.
            get
            {
                if (_awayScore.HasValue)
                {
                    return _awayScore;
                }
                else if (MatchResult.HasVisibleCharacters())
                {
                    var parts = MatchResult.Split('-');
                    return parts.Length > 1 ? parts[1].Trim().ToNullableInt() : null;
                }
                return null;
            }
        }



        #endregion


        /// <summary>
        /// True when either side has a team card flag.
        /// </summary>
        public bool AnyTeamCard
        {
            get
            {
                return HomeTeamCard || AwayTeamCard;
            }
        }

        /// <summary>
        /// Live-score goals kept separately from HomeScore and AwayScore. Only the MatchExtended
        /// overload fills them, and no derived member here reads them.
        /// </summary>
        public int? LiveScoreHomeScore { get; set; }
        public int? LiveScoreAwayScore { get; set; }
        /// <summary>
        /// Overloads derive this either with ToEnum on the status id or with a direct cast. In both
        /// cases a missing id becomes 0.
        /// </summary>
        public LiveScoreStatus LiveScoreStatus { get; set; }
        /// <summary>
        /// True only for the Live member. Every other status, including the 0 value a missing id
        /// produces, gives false.
        /// </summary>
        public bool IsLive
        {
            get
            {
                return LiveScoreStatus == LiveScoreStatus.Live;
            }
        }
        public string LiveScoreImgUrl { get; set; }
        public bool AllowMatchLiveScore { get; set; }

        #region Stadium
        public string StadiumAddress { get; set; }
        public string StadiumCity { get; set; }
        public string StadiumName { get; set; }
        public string StadiumZip { get; set; }
        public string StadiumZipCity { get; set; }
        public string StadiumCountry { get; set; }
        public string StadiumId { get; set; }
        public string StadiumLocalCity { get; set; }

        /// <summary>
        /// Left at 0 when no coordinate is known. CanGeoLocateStadium treats 0 as no coordinate.
        /// </summary>
        public double StadiumLatitude { get; set; }
        public double StadiumLongitude { get; set; }
        public bool StadiumArtificialGrass { get; set; }

        public string StadiumDressingRoomHome { get; set; }
        public string StadiumDressingRoomAway { get; set; }

        public string FieldName { get; set; }

        /// <summary>
        /// Distance to stadium in km
        /// </summary>
        public double DistanceToStadium { get; set; }

        /// <summary>
        /// May be null. The Match and MatchExtended overloads copy ImageList through a
        /// null-conditional, so a missing stadium gives null, while the NTeamMatchDTO overload sets
        /// an empty list.
        /// </summary>
        public List<StadiumImageModel> StadiumImages { get; set; }

        public string StadiumPublicNotice { get; set; }

        #endregion

        public TeamClothesDTO TeamClothes { get; set; }

        #region Tv channel
        public string TvChannelImageUrl { get; set; }
        public string TvChannelName { get; set; }
        #endregion

        public string MatchVideoImgUrl { get; set; }
        public bool HasMatchVideo { get; set; }

        public List<RefMatchRefereeDTO> Referees { get; set; }
        public List<DAL.AppService.DTO.Match.MatchPersonModel> MatchPersonList { get; set; }

        public DFPBannerPositionDTO DFPBanner { get; set; }
        /// <summary>
        /// The referee program entry this match was built from. The RefMatchProgramDTO overload
        /// sets it.
        /// </summary>
        public RefMatchProgramDTO RefMatch { get; set; }

        /// <summary>
        /// True whenever RefMatch holds an object, whatever that object contains.
        /// </summary>
        public bool IsRefMatch
        {
            get
            {
                if (RefMatch == null) return false;
                return true;
            }
        }

        /// <summary>
        /// The referee selection entry this match was built from, kept by its From overload.
        /// </summary>
        public RefereeMatchSelect RefMatchSelect { get; set; }

        /// <summary>
        /// Filled only by the NTeamMatchDTO overload, which marks the match as a national one.
        /// </summary>
        private NationalMatch _national { get; set; }
        public NationalMatch National
        {
            get
            {
                if (_national != null)
                {
                    return _national;
                }
                // Without stored data, each call builds a fresh object with IsNationalMatch false.
                // Changes made to that object are not kept, and the next call returns a new one.
                return new NationalMatch() { IsNationalMatch = false };
            }
        }

        public string DisplayDayName
        {
            get
            {
                // DayOfWeek counts from Sunday as 0 to Saturday as 6, so the array needs seven
                // entries ordered from Sunday.
                return DateHelper.DanishDayNamesShort[(int)MatchDate.DayOfWeek];
            }
        }

        public string DisplayDayNumber
        {
            get
            {
                // Day of the month with no leading zero, for example "5".
                return MatchDate.Day.ToString();
            }
        }

        public string DisplayStadium
        {
            get
            {
                string name = "";
                string city = "";

                // A lone "-" is treated the same as an empty name and left out.
                if (StadiumName.HasVisibleCharacters() && StadiumName.Trim() != "-")
                {
                    name = StadiumName;
                }

                if (StadiumCity.HasVisibleCharacters() && StadiumCity.Trim() != "-")
                {
                    city = StadiumCity;
                }

                // When neither name nor city is usable, the result is empty rather than a bare
                // separator.
                if (!name.HasVisibleCharacters() && !city.HasVisibleCharacters())
                {
                    return "";
                }

                // Example: name "Stadium A" and city "Town B" give "Stadium A, Town B".
                var result = String.Join(", ", new[] { name, city });

                return result.Trim();
            }
        }

        public string DisplayHomeScore
        {
            get
            {
                // Hidden results show as empty text. When shown, a null score also gives "",
                // because ToString on an empty nullable returns an empty string.
                if (!ShowResult)
                {
                    return "";
                }

                return HomeScore.ToString();
            }
        }

        public string DisplayAwayScore
        {
            get
            {
                if (!ShowResult)
                {
                    return "";
                }

                return AwayScore.ToString();
            }
        }

        /// <summary>
        /// Set by each From overload by its own rule: from the result text, from the ordinary
        /// scores, or copied from the source. ShowResult is not considered.
        /// </summary>
        public bool HasResult { get; set; }
        public bool IsTied
        {
            get
            {
                // Only a match with both scores known can count as tied. A missing side gives
                // false, not a guess.
                if (HomeScore.HasValue && AwayScore.HasValue)
                {
                    return HomeScore.Value == AwayScore.Value;
                }

                return false;
            }
        }

        public bool ShowLiveScoreExtraTime { get; set; }
        public bool ShowLiveScorePenalty { get; set; }

        /// <summary>
        /// The KlubOffice overloads store their source request model here so callers can get it
        /// back from the list item.
        /// </summary>
        public object Attachment { get; set; }

        #region Conversion functions


        /// <summary>
        /// Scores are not set directly here. HomeScore and AwayScore parse them later from
        /// MatchResult, and HasResult is true when that text has visible characters. A missing
        /// distance becomes 0, and a missing live-score status id becomes 0 before the enum
        /// conversion.
        /// </summary>
        public static UnifiedMatch From(MatchProgramExtendedDTO mp)
        {
            return new UnifiedMatch()
            {
                AwayTeamDropped = mp.AwayTeamDropped,
                HomeTeamDropped = mp.HomeTeamDropped,
                LiveScoreStatus = mp.LiveScoreStatusId.GetValueOrDefault().ToEnum<LiveScoreStatus>(),
                LiveScoreImgUrl = mp.LiveScoreImgUrl,
                MatchDate = mp.MatchDate,
                MatchId = mp.MatchId,
                MatchNumber = mp.MatchId.ToString(),
                MatchPlayed = mp.IsMatchPlayed,
                MatchStateShort = mp.MatchStateShortName,
                MatchTime = mp.MatchTime,
                PoolId = mp.PoolId,
                RowName = mp.RowName,
                PoolName = mp.PoolName,
                MatchResult = mp.MatchResult,
                ShowResult = mp.ShowResult,
                HomeTeamName = mp.HomeTeamName,
                AwayTeamName = mp.AwayTeamName,
                StadiumName = mp.StadiumName,
                HomeTeamLogoUrl = mp.HomeTeamLogoUrl,
                AwayTeamLogoUrl = mp.AwayTeamLogoUrl,
                DistanceToStadium = mp.DistanceToStadium.GetValueOrDefault(),
                HasMatchVideo = mp.HasMatchVideo,
                MatchVideoImgUrl = mp.MatchVideoImgUrl,
                PenaltyHomeScore = mp.PenaltyHomeScore,
                PenaltyAwayScore = mp.PenaltyAwayScore,
                HasResult = mp.MatchResult.HasVisibleCharacters()
            };
        }

        /// <summary>
        /// Produces one entry per input item, in the same order.
        /// </summary>
        public static List<UnifiedMatch> From(List<MatchProgramExtendedDTO> mpList)
        {
            List<UnifiedMatch> matches = new List<UnifiedMatch>();
            foreach (var item in mpList)
            {
                matches.Add(UnifiedMatch.From(item));
            }
            return matches;
        }

        /// <summary>
        /// Sets the explicit scores and Minute but not MatchResult. ShowResult and HasResult
        /// therefore keep their defaults of false, and DisplayHomeScore returns "" even when a
        /// score is present.
        /// </summary>
        public static UnifiedMatch From(MatchProgramLiveScoreDTO match)
        {
            UnifiedMatch um = new UnifiedMatch();

            um.MatchId = match.MatchId;
            um.PoolId = match.PoolId;
            um.MatchDate = match.MatchDate;
            um.MatchTime = match.MatchTime;

            // Turns the nullable numeric id into text, or null when the id is absent.
            um.HomeTeamId = match.HomeTeamId == null ? null : match.HomeTeamId.Value.ToString();
            um.HomeTeamName = match.HomeTeamName;
            um._homeScore = match.HomeScore;
            um.HomeTeamLogoUrl = match.HomeTeamLogoUrl;

            um.AwayTeamId = match.AwayTeamId == null ? null : match.AwayTeamId.Value.ToString();
            um.AwayTeamName = match.AwayTeamName;
            um._awayScore = match.AwayScore;
            um.AwayTeamLogoUrl = match.AwayTeamLogoUrl;

            um.RowId = match.RowId;
            um.RowName = match.RowName;

            um.PoolName = match.PoolName;

            um.Minute = match.Minute;

            return um;
        }

        /// <summary>
        /// Builds a national-team match. The result text is rebuilt from the numeric scores,
        /// referee names are copied into new referee objects, and the national details go into
        /// _national so that National reports IsNationalMatch true.
        /// </summary>
        public static UnifiedMatch From(NTeamMatchDTO match)
        {
            UnifiedMatch um = new UnifiedMatch();

            um.MatchId = match.Id;
            um.MatchNumber = match.Id.ToString();

            um.MatchName = match.MatchName;

            um.MatchDate = match.MatchDate;
            um.MatchTime = match.MatchTime;

            um.HomeTeamName = match.HomeTeam;
            um.HomeTeamLogoUrl = match.HomeTeamLogoUrl;

            um.AwayTeamName = match.AwayTeam;
            um.AwayTeamLogoUrl = match.AwayTeamLogoUrl;

            um.StadiumName = match.StadiumName;
            um.StadiumCity = match.StadiumCity;
            um.StadiumZip = match.StadiumZip;
            um.StadiumAddress = match.StadiumAddress;
            um.StadiumCountry = match.StadiumCountry;
            // Starts with an empty list rather than null, so callers can enumerate images without
            // a null check.
            um.StadiumImages = new List<StadiumImageModel>();

            um.TvChannelName = match.TVChannel;
            um.TvChannelImageUrl = match.TVChannelLogoUrl;

            um._homeScore = match.HomeScore;
            um._awayScore = match.AwayScore;

            // Builds the text only when both scores exist, for example 2 and 0 give "2 - 0". One
            // missing score gives "", so HasResult is false.
            um.MatchResult = match.HomeScore == null || match.AwayScore == null ? "" : $"{match.HomeScore} - {match.AwayScore}";
            um.HasResult = um.MatchResult.HasVisibleCharacters();

            List<RefMatchRefereeDTO> refems = new List<RefMatchRefereeDTO>();
            // Precondition: match.Referees must not be null, because foreach over a null
            // collection throws NullReferenceException. Each referee keeps only first name, last
            // name, type name and country.
            foreach (var item in match.Referees)
            {
                refems.Add(new RefMatchRefereeDTO()
                {
                    Person = new PersonDTO()
                    {
                        FirstName = item.FirstName,
                        LastName = item.LastName
                    },
                    RefereeTypeName = item.RefereeTypeName,
                    CountryName = item.CountryName
                });
            }

            um.Referees = refems;


            // Copies the national-match details as they are, including Players and MatchEvents.
            um._national = new NationalMatch()
            {
                IsNationalMatch = true,
                TeamTypeName = match.TeamTypeName,
                GenderName = match.GenderName,
                TicketLink = match.TicketLink,
                TicketSoldOut = match.TicketSoldOut,
                PositionLink = match.PositionLink,
                LiveScoreLink = match.LiveScoreLink,
                Spectators = match.Spectators,
                TvChannelStreamLink = match.TVChannelStreamLink,
                LocalRemarks = match.LocalRemarks,
                HeadCoachFirstName = match.HeadCoachFirstName,
                HeadCoachLastName = match.HeadCoachLastName,
                HeadCoachImageUrl = match.HeadCoachImageUrl,
                AssistentCoachFirstName = match.AssistentCoachFirstName,
                AssistentCoachLastName = match.AssistentCoachLastName,
                AssistentCoachImageUrl = match.AssistentCoachImageUrl,
                Players = match.Players,
                MatchEvents = match.MatchEvents,
                TeamSide = match.TeamSide,
                OpponentTeamSide = match.OpponentTeamSide
            };

            return um;
        }

        /// <summary>
        /// Maps the same fields as the MatchProgramExtendedDTO overload except RowName, PoolName
        /// and DistanceToStadium, which stay null and 0. Scores again come from parsing
        /// MatchResult.
        /// </summary>
        public static UnifiedMatch From(MatchProgramDTO match)
        {
            return new UnifiedMatch()
            {
                AwayTeamDropped = match.AwayTeamDropped,
                HomeTeamDropped = match.HomeTeamDropped,
                LiveScoreStatus = match.LiveScoreStatusId.GetValueOrDefault().ToEnum<LiveScoreStatus>(),
                LiveScoreImgUrl = match.LiveScoreImgUrl,
                MatchDate = match.MatchDate,
                MatchId = match.MatchId,
                MatchNumber = match.MatchId.ToString(),
                MatchPlayed = match.IsMatchPlayed,
                MatchStateShort = match.MatchStateShortName,
                MatchTime = match.MatchTime,
                PoolId = match.PoolId,
                MatchResult = match.MatchResult,
                ShowResult = match.ShowResult,
                HomeTeamName = match.HomeTeamName,
                AwayTeamName = match.AwayTeamName,
                StadiumName = match.StadiumName,
                HomeTeamLogoUrl = match.HomeTeamLogoUrl,
                AwayTeamLogoUrl = match.AwayTeamLogoUrl,
                HasMatchVideo = match.HasMatchVideo,
                MatchVideoImgUrl = match.MatchVideoImgUrl,
                PenaltyHomeScore = match.PenaltyHomeScore,
                PenaltyAwayScore = match.PenaltyAwayScore,
                HasResult = match.MatchResult.HasVisibleCharacters()
            };
        }

        /// <summary>
        /// One entry per item, in input order.
        /// </summary>
        public static List<UnifiedMatch> From(List<MatchProgramDTO> matches)
        {
            var matchList = new List<UnifiedMatch>();
            matches.ForEach(x => matchList.Add(UnifiedMatch.From(x)));
            return matchList;
        }

        /// <summary>
        /// Differs from the MatchProgramDTO overload only in the source type and in not setting the
        /// penalty scores, which stay null.
        /// </summary>
        public static UnifiedMatch From(MatchProgram match)
        {
            return new UnifiedMatch()
            {
                AwayTeamDropped = match.AwayTeamDropped,
                HomeTeamDropped = match.HomeTeamDropped,
                LiveScoreStatus = match.LiveScoreStatusId.GetValueOrDefault().ToEnum<LiveScoreStatus>(),
                LiveScoreImgUrl = match.LiveScoreImgUrl,
                MatchDate = match.MatchDate,
                MatchId = match.MatchId,
                MatchNumber = match.MatchId.ToString(),
                MatchPlayed = match.IsMatchPlayed,
                MatchStateShort = match.MatchStateShort,
                MatchTime = match.MatchTime,
                PoolId = match.PoolId,
                MatchResult = match.MatchResult,
                ShowResult = match.ShowResult,
                HomeTeamName = match.HomeTeamName,
                AwayTeamName = match.AwayTeamName,
                StadiumName = match.StadiumName,
                HasMatchVideo = match.HasMatchVideo,
                MatchVideoImgUrl = match.MatchVideoImgUrl,
                HomeTeamLogoUrl = match.HomeTeamLogoUrl,
                AwayTeamLogoUrl = match.AwayTeamLogoUrl,
                HasResult = match.MatchResult.HasVisibleCharacters()
            };
        }

        /// <summary>
        /// This maps each item inline rather than calling the single-item overload. It sets the
        /// same fields, including MatchNumber and HasResult.
        /// </summary>
        public static List<UnifiedMatch> From(List<MatchProgram> matchProgramList)
        {
            List<UnifiedMatch> matchList = new List<UnifiedMatch>();

            foreach(var match in matchProgramList)
            {
                var newMatch = new UnifiedMatch()
                {
                    AwayTeamDropped = match.AwayTeamDropped,
                    HomeTeamDropped = match.HomeTeamDropped,
                    LiveScoreStatus = match.LiveScoreStatusId.GetValueOrDefault().ToEnum<LiveScoreStatus>(),
                    LiveScoreImgUrl = match.LiveScoreImgUrl,
                    MatchDate = match.MatchDate,
                    MatchId = match.MatchId,
                    MatchNumber = match.MatchId.ToString(),
                    MatchPlayed = match.IsMatchPlayed,
                    MatchStateShort = match.MatchStateShort,
                    MatchTime = match.MatchTime,
                    PoolId = match.PoolId,
                    MatchResult = match.MatchResult,
                    ShowResult = match.ShowResult,
                    HomeTeamName = match.HomeTeamName,
                    AwayTeamName = match.AwayTeamName,
                    StadiumName = match.StadiumName,
                    HomeTeamLogoUrl = match.HomeTeamLogoUrl,
                    AwayTeamLogoUrl = match.AwayTeamLogoUrl,
                    HasMatchVideo = match.HasMatchVideo,
                    MatchVideoImgUrl = match.MatchVideoImgUrl,
                    HasResult = match.MatchResult.HasVisibleCharacters()
                };
                matchList.Add(newMatch);
            }

            return matchList;
        }

        /// <summary>
        /// Ids arrive as text and are converted with ToInt. ShowResult is always true, so the
        /// display scores appear whenever MatchResult can be parsed. The team card and stadium
        /// details are copied as they are.
        /// </summary>
        public static UnifiedMatch From(MatchDTO match)
        {
            UnifiedMatch um = new UnifiedMatch()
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
                HomeTeamCardStatus = match.HomeTeamCardStatus,
                AwayTeamCardStatus = match.AwayTeamCardStatus,

                HomeTeamLogoUrl = match.HomeTeamLogoUrl,
                AwayTeamLogoUrl = match.AwayTeamLogoUrl,
                Round = match.Round,

                LiveScoreStatus = match.LiveScoreStatus.ToEnum<LiveScoreStatus>(),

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
                StadiumZip = match.StadiumZip,
                StadiumArtificialGrass = match.StadiumArtificialGrass,
                StadiumPublicNotice = match.StadiumPublicNotice,

                StadiumDressingRoomHome = match.HomeDressingRoom,
                StadiumDressingRoomAway = match.AwayDressingRoom,

                HomeClubId = match.HomeClubId,
                AwayClubId = match.AwayClubId,

                IsTeamCardPublic = match.IsTeamCardPublic,
                IsTeamCardPublicText = match.IsTeamCardPublicText,
                IsLiveScorePerson = match.IsLiveScorePerson,

                AllowMatchLiveScore = match.AllowMatchLiveScore,

                AwayTeamCoopType = match.AwayTeamCoopType,
                AwayTeamDropped = match.AwayTeamDropped,
                AwayTeamHidePlayers = match.AwayTeamHidePlayers,
                IsCupTournament = match.CupTournament,
                FieldName = match.FieldName,
                HomeTeamCoopType = match.HomeTeamCoopType,
                HomeTeamDropped = match.HomeTeamDropped,
                HomeTeamHidePlayers = match.HomeTeamHidePlayers,
                MatchExtraTime = match.MatchExtraTime,
                MatchHalfTime = match.MatchHalfTime,
                MatchLengthOrdinary = match.MatchLengthOrdinary,
                MatchPlayed = match.MatchPlayed,
                MatchRulesLink = match.MatchRulesLink,
                MatchState = match.MatchState,
                MatchStateName = match.MatchStateName,
                MatchTeamCardNoOfMinPlayers = match.MatchTeamCardNoOfMinPlayers,
                MatchTeamCardNoOfMinPlayersText = match.MatchTeamCardNoOfMinPlayersText,
                OrganizerName = match.OrganizerName,
                ShareLink = match.ShareLink,
                TvChannelImageUrl = match.TVChannelLogo,
                TvChannelName = match.TVChannelName,
                UnionId = match.UnionId,
                HasPosition = match.HasPosition,


                Referees = match.MatchReferees,

                ShowResult = true,

                IsPenaltyAfterDraw = match.IsPenaltyAfterDraw,

                HasResult = match.MatchResult.HasVisibleCharacters(),

                ShowLiveScoreExtraTime = match.ShowLiveScoreExtraTime,
                ShowLiveScorePenalty = match.ShowLiveScorePenalty,
            };

            return um;
        }

        /// <summary>
        /// One entry per item, in input order.
        /// </summary>
        public static List<UnifiedMatch> From(List<MatchDTO> matchList)
        {
            List<UnifiedMatch> matches = new List<UnifiedMatch>();
            foreach (var item in matchList)
            {
                matches.Add(UnifiedMatch.From(item));
            }
            return matches;
        }

        /// <summary>
        /// Chooses its mapping from which part of the entry is filled. A referee match gives a full
        /// match with explicit ordinary scores. A referee round gives an entry with only RefMatch,
        /// HomeTeamName and date. When neither is filled, the result is null.
        /// </summary>
        public static UnifiedMatch From(RefMatchProgramDTO match)
        {
            UnifiedMatch um = null;

            if (match.RefereeMatch != null)
            {
                um = new UnifiedMatch()
                {
                    RefMatch = match,
                    HasPosition = match.RefereeMatch.HasPosition,
                    MatchId = match.RefereeMatch.ID,
                    MatchDate = match.RefereeMatch.DateTime,
                    MatchStateName = match.RefereeMatch.MatchStateName,
                    MatchStateShort = match.RefereeMatch.MatchStateShortName,
                    RowId = match.RefereeMatch.RowId,
                    RowName = match.RefereeMatch.RowName,
                    PoolId = match.RefereeMatch.PoolId,
                    PoolName = match.RefereeMatch.PoolName,
                    IsCupTournament = match.RefereeMatch.CupTournament,
                    MatchRulesLink = match.RefereeMatch.MatchRulesLink,
                    HomeTeamId = match.RefereeMatch.HomeTeamId.ToString(),
                    HomeTeamName = match.RefereeMatch.HomeTeamName,
                    HomeTeamLogoUrl = match.RefereeMatch.HomeTeamLogoUrl,
                    AwayTeamId = match.RefereeMatch.AwayTeamId.ToString(),
                    AwayTeamName = match.RefereeMatch.AwayTeamName,
                    AwayTeamLogoUrl = match.RefereeMatch.AwayTeamLogoUrl,
                    StadiumId = match.RefereeMatch.StadiumId.ToString(),
                    StadiumName = match.RefereeMatch.StadiumName,
                    StadiumAddress = match.RefereeMatch.StadiumAddress,
                    StadiumLatitude = match.RefereeMatch.StadiumLatitude,
                    StadiumLongitude = match.RefereeMatch.StadiumLongitude,
                    StadiumZip = match.RefereeMatch.StadiumZipCity,
                    StadiumZipCity = match.RefereeMatch.StadiumZipCity,
                    FieldName = match.RefereeMatch.FieldName,
                    ShowResult = true,
                    _homeScore = match.RefereeMatch.MatchRefereeResult?.OrdinaryHomeScore,
                    _awayScore = match.RefereeMatch.MatchRefereeResult?.OrdinaryAwayScore,
                };

                // Runs after the initializer because it reads the finished object. MatchResult
                // stays null here, so HasResult is true exactly when the referee result gave at
                // least one ordinary score.
                um.HasResult = um.HomeScore != null || um.AwayScore != null;

                // Penalty scores are copied only when a referee result exists. Otherwise they stay
                // null.
                if (match.RefereeMatch != null && match.RefereeMatch.MatchRefereeResult != null)
                {
                    um.PenaltyHomeScore = match.RefereeMatch.MatchRefereeResult.PenaltyHomeScore;
                    um.PenaltyAwayScore = match.RefereeMatch.MatchRefereeResult.PenaltyAwayScore;
                }
            }
            else if (match.RefereeRound != null)
            {
                // The round's stadium name is placed in HomeTeamName.
                um = new UnifiedMatch()
                {
                    RefMatch = match,
                    HomeTeamName = match.RefereeRound.StadiumName,
                    MatchDate = match.RefereeRound.DateTime
                };
            }

            // Null when the entry has neither a referee match nor a referee round.
            return um;
        }


        /// <summary>
        /// Any entry whose single-item mapping returns null is added as a null item. Callers
        /// iterating the result must allow for that.
        /// </summary>
        public static List<UnifiedMatch> From(List<RefMatchProgramDTO> refMatches)
        {
            var matches = new List<UnifiedMatch>();
            refMatches.ForEach(x => matches.Add(UnifiedMatch.From(x)));
            return matches;
        }

        /// <summary>
        /// Copies the teams and schedule, then fills stadium fields only when a stadium object is
        /// present. Without one, every stadium field keeps its default.
        /// </summary>
        public static UnifiedMatch From(RefereeMatchSelect refMatch)
        {
            UnifiedMatch um = new UnifiedMatch
            {
                RefMatchSelect = refMatch,
                MatchId = refMatch.MatchId,
                PoolId = refMatch.PoolId,
                RowName = refMatch.RowName,
                MatchDate = refMatch.MatchDate,
                MatchTime = refMatch.MatchTime,
                HomeTeamName = refMatch.HomeTeamName,
                HomeTeamLogoUrl = refMatch.HomeTeamLogoUrl,
                AwayTeamName = refMatch.AwayTeamName,
                AwayTeamLogoUrl = refMatch.AwayTeamLogoUrl
            };

            if (refMatch.Stadium != null)
            {
                um.StadiumId = refMatch.Stadium.Id.ToString();
                um.StadiumName = refMatch.Stadium.Name;
                um.StadiumAddress = refMatch.Stadium.Address;
                um.StadiumZip = refMatch.Stadium.Zip;
                um.StadiumCity = refMatch.Stadium.City;
                um.StadiumArtificialGrass = refMatch.Stadium.IsArtificialTurf;
                um.StadiumPublicNotice = refMatch.Stadium.PublicNotice;

                // Each coordinate is cast to double only when present. A missing one stays 0,
                // which CanGeoLocateStadium reads as unknown.
                if (refMatch.Stadium.Latitude.HasValue)
                {
                    um.StadiumLatitude = (double)refMatch.Stadium.Latitude.Value;
                }

                if (refMatch.Stadium.Longitude.HasValue)
                {
                    um.StadiumLongitude = (double)refMatch.Stadium.Longitude.Value;
                }
            }

            return um;
        }


        public static List<UnifiedMatch> From(List<RefereeMatchSelect> refMatches)
        {
            var matches = new List<UnifiedMatch>();
            refMatches.ForEach(x => matches.Add(UnifiedMatch.From(x)));
            return matches;
        }

        /// <summary>
        /// Builds a list entry that holds only a banner position. Every match field keeps its
        /// default.
        /// </summary>
        public static UnifiedMatch From(DFPBannerPositionDTO x)
        {
            UnifiedMatch um = new UnifiedMatch()
            {
                DFPBanner = x
            };
            return um;
        }

        /// <summary>
        /// Fills the explicit scores and rebuilds MatchResult from them. HomeScore therefore
        /// returns the numeric score, and the text agrees with it.
        /// </summary>
        public static UnifiedMatch From(Match match)
        {
            UnifiedMatch um = new UnifiedMatch()
            {
                MatchId = match.Id,
                MatchDate = match.MatchDate,
                MatchTime = match.MatchTime,
                PoolId = match.PoolId,
                PoolName = match.PoolName,
                RowId = match.RowId,
                RowName = match.RowName,
            };

            um.HomeTeamId = match.HomeTeamId?.ToString();
            um.HomeTeamName = match.HomeTeamName;
            um._homeScore = match.HomeScore;
            um.HomeTeamLogoUrl = match.HomeTeamLogoUrl;

            um.AwayTeamId = match.AwayTeamId?.ToString();
            um.AwayTeamName = match.AwayTeamName;
            um._awayScore = match.AwayScore;
            um.AwayTeamLogoUrl = match.AwayTeamLogoUrl;

            um.MatchState = match.MatchStateId.ToString();
            um.MatchStateName = match.MatchStateName;
            um.MatchStateShort = match.MatchStateShortName;

            um.Round = match.Round;

            // A missing stadium or coordinate falls back to null and 0, as in the MatchExtended
            // overload.
            um.StadiumId = match.Stadium?.Id.ToString();
            um.StadiumName = match.Stadium?.Name;
            um.StadiumAddress = match.Stadium?.Address;
            um.StadiumLocalCity = match.Stadium?.LocalCity;
            um.StadiumZip = match.Stadium?.Zip;
            um.StadiumCity = match.Stadium?.City;
            um.StadiumLatitude = (double)(match.Stadium?.Latitude ?? 0);
            um.StadiumLongitude = (double)(match.Stadium?.Longitude ?? 0);
            um.StadiumArtificialGrass = match.Stadium?.IsArtificialTurf ?? false;
            um.StadiumImages = match.Stadium?.ImageList;

            um.StadiumPublicNotice = match.Stadium?.PublicNotice;

            um.FieldName = match.FieldName;


            // Casts the id straight to the enum. A null id becomes 0, and an id with no named
            // member still gives an enum value holding that number.
            um.LiveScoreStatus = (LiveScoreStatus)(match.LiveScoreStatusId ?? 0);

            um.ShowResult = match.ShowResult;

            // Example: scores 1 and 1 give "1 - 1", and IsTied is true. One null score gives "",
            // so HasResult below is false.
            um.MatchResult = match.HomeScore == null || match.AwayScore == null ? "" : $"{match.HomeScore} - {match.AwayScore}";

            um.HasResult = um.MatchResult.HasVisibleCharacters();

            return um;
        }

        /// <summary>
        /// The richest mapping, covering organizer, clothes, referees, persons and live-score data.
        /// The whole body sits in a try block, and any exception during mapping makes the method
        /// return null instead of throwing.
        /// </summary>
        public static UnifiedMatch From(MatchExtended match)
        {
            try
            {
                UnifiedMatch um = new UnifiedMatch()
                {
                    MatchId = match.Id,
                    MatchDate = match.MatchDate,
                    MatchTime = match.MatchTime,
                    PoolId = match.PoolId,
                    PoolName = match.PoolName,
                    RowId = match.RowId,
                    RowName = match.RowName
                };

                um.HomeTeamId = match.HomeTeamId?.ToString();
                um.HomeTeamName = match.HomeTeamName;
                um._homeScore = match.HomeScore;
                um.HomeTeamLogoUrl = match.HomeTeamLogoUrl;

                um.AwayTeamId = match.AwayTeamId?.ToString();
                um.AwayTeamName = match.AwayTeamName;
                um._awayScore = match.AwayScore;
                um.AwayTeamLogoUrl = match.AwayTeamLogoUrl;

                um.MatchState = match.MatchStateId?.ToString();
                um.MatchStateName = match.MatchStateName;
                um.MatchStateShort = match.MatchStateShortName;

                um.Round = match.Round;

                um.StadiumId = match.Stadium?.Id.ToString();
                um.StadiumName = match.Stadium?.Name;
                um.StadiumAddress = match.Stadium?.Address;
                um.StadiumLocalCity = match.Stadium?.LocalCity;
                um.StadiumZip = match.Stadium?.Zip;
                um.StadiumCity = match.Stadium?.City;
                um.StadiumLatitude = (double)(match.Stadium?.Latitude ?? 0);
                um.StadiumLongitude = (double)(match.Stadium?.Longitude ?? 0);
                um.StadiumArtificialGrass = match.Stadium?.IsArtificialTurf ?? false;
                um.StadiumImages = match.Stadium?.ImageList;
                um.StadiumPublicNotice = match.Stadium?.PublicNotice;
                um.FieldName = match.FieldName;

                um.LiveScoreStatus = (LiveScoreStatus)(match.LiveScoreStatusId ?? 0);

                um.ShowResult = match.ShowResult;

                // Only both scores together produce result text. Unlike the other overloads here,
                // HasResult is not derived from this text but copied from the source further down.
                um.MatchResult = match.HomeScore == null || match.AwayScore == null ? "" : $"{match.HomeScore} - {match.AwayScore}";
                um.AllowMatchLiveScore = match.AllowMatchLiveScore;

                // Empty organizer id text becomes 0. Non-numeric text makes int.Parse throw
                // FormatException, which the catch turns into a null return for the whole match.
                um.OrganizerId = match.OrganizerClubId.HasVisibleCharacters() ? int.Parse(match.OrganizerClubId) : 0;
                um.OrganizerName = match.OrganizerName;

                um.StadiumDressingRoomHome = match.HomeDressingRoom;
                um.StadiumDressingRoomAway = match.AwayDressingRoom;

                um.TvChannelName = match.TVChannelName;
                um.TvChannelImageUrl = match.TVChannelLogoUrl;

                um.HasPosition = match.HasPosition;

                um.IsCupTournament = match.IsCupTournament;

                um.ShareLink = match.ShareLink;
                um.ICalUrl = match.ICalUrl;

                um.MatchRulesLink = match.MatchRuleLink;

                um.HasMatchVideo = match.HasMatchVideo;

                um.IsTeamCardAllow = match.RegisterMatchTeamCard;

                um.HomeTeamMOM = match.HomeTeamMoM;
                um.AwayTeamMOM = match.AwayTeamMoM;

                // The referee list is converted by RefMatchRefereeDTO.GetList rather than copied
                // directly.
                um.Referees = RefMatchRefereeDTO.GetList(match.MatchRefereeList);

                um.MatchPersonList = match.MatchPersonList;

                // The argument order matters: home shirt, shorts and socks first, then the same
                // three for away.
                um.TeamClothes = new TeamClothesDTO(match.HomeShirt, match.HomeShorts, match.HomeSocks, match.AwayShirt, match.AwayShorts, match.AwaySocks);

                um.AwayClubGuid = match.AwayTeamClubGuid;
                um.HomeClubGuid = match.HomeTeamClubGuid;

                um.MatchTeamCardType = match.MatchTeamCardType;

                um.PenaltyHomeScore = match.PenaltyHomeScore;
                um.PenaltyAwayScore = match.PenaltyAwayScore;

                um.LiveScoreAwayScore = match.LiveScoreAwayScore;
                um.LiveScoreHomeScore = match.LiveScoreHomeScore;

                um.HomeClubId = match.HomeClubId?.ToString();
                um.AwayClubId = match.AwayClubId?.ToString();

                // A missing cooperation type becomes 0.
                um.HomeTeamCoopType = match.HomeTeamCoopType ?? 0;
                um.AwayTeamCoopType = match.AwayTeamCoopType ?? 0;

                um.HasResult = match.HasResult;

                return um;
            }
            catch (Exception e)
            {
                // Callers must check for null, since any failure above ends here and discards the
                // partly built object.
                return null;
            }
        }

        /// <summary>
        /// Wraps a practice match request as a match. The time is formatted from the request's own
        /// date and time, and the request itself is kept in Attachment.
        /// </summary>
        public static UnifiedMatch From(DAL.AppService.DTO.KlubOffice.PracticeMatchRequestModel model, string homeTeamName)
        {
            UnifiedMatch um = new UnifiedMatch()
            {
                MatchDate = model.MatchDateTime,
                MatchTime = model.MatchDateTime.FormatTimeHHMM(true),

                HomeTeamName = model.TeamName,
                AwayTeamName = model.OpponentTeamName,
                HomeTeamLogoUrl = model.TeamLogoUrl,
                AwayTeamLogoUrl = model.OpponentTeamLogoUrl,
                StadiumName = model.StadiumName,

                Attachment = model
            };
            return um;
        }

        /// <summary>
        /// Passes the same homeTeamName to each item and keeps input order.
        /// </summary>
        public static List<UnifiedMatch> From(List<DAL.AppService.DTO.KlubOffice.PracticeMatchRequestModel> input, string homeTeamName)
        {
            List<UnifiedMatch> matches = new List<UnifiedMatch>();
            input.ForEach(x =>
            {
                matches.Add(UnifiedMatch.From(x, homeTeamName));
            });

            return matches;
        }


        /// <summary>
        /// Uses the original date and time from the move request. A default DateTime, whose Ticks
        /// are 0, gets "00:00" as its time text, which the MatchTime getter then returns as "0:00".
        /// </summary>
        public static UnifiedMatch From(DAL.AppService.DTO.KlubOffice.MatchMovementRequestModel model)
        {
            UnifiedMatch um = new UnifiedMatch()
            {
                MatchId = model.MatchId,
                PoolId = model.PoolId,
                MatchDate = model.OrgMatchDateTime,
                MatchTime = model.OrgMatchDateTime.Ticks > 0 ? model.OrgMatchDateTime.FormatTimeHHMM(true) : "00:00",

                HomeTeamName = model.HomeTeamName,
                AwayTeamName = model.AwayTeamName,
                HomeTeamLogoUrl = model.HomeTeamLogoUrl,
                AwayTeamLogoUrl = model.AwayTeamLogoUrl,
                StadiumName = model.StadiumName,
                PoolName = model.PoolName,
                RowName = model.RowName,

                Attachment = model
            };
            return um;
        }

        public static List<UnifiedMatch> From(List<DAL.AppService.DTO.KlubOffice.MatchMovementRequestModel> input)
        {
            List<UnifiedMatch> matches = new List<UnifiedMatch>();
            input.ForEach(x =>
            {
                matches.Add(UnifiedMatch.From(x));
            });

            return matches;
        }

        #endregion

        #region Helper functions
        /// <summary>
        /// Example: with a limit of 20, a 25-character name and short name "ABC" give "ABC". A name
        /// within the limit, or a blank short name, keeps the full name.
        /// </summary>
        public string HomeTeamNameSelected()
        {
            if ((HomeTeamName.Length > GlobalApp.Instance.MaxLongTeamNameLength) && !HomeTeamShort.IsNullEmptyOrWhiteSpace())
            {
                return HomeTeamShort;
            }
            else
            {
                return HomeTeamName;
            }
        }

        /// <summary>
        /// Same rule as HomeTeamNameSelected, applied to the away team's name and short name.
        /// </summary>
        public string AwayTeamNameSelected()
        {
            if ((AwayTeamName.Length > GlobalApp.Instance.MaxLongTeamNameLength) && !AwayTeamShort.IsNullEmptyOrWhiteSpace())
            {
                return AwayTeamShort;
            }
            else
            {
                return AwayTeamName;
            }
        }

        /// <summary>
        /// Combines the calendar date of MatchDate with hours and minutes from MatchTime, with
        /// seconds set to 0. For example, "9:30" gives 09:30 on that day. Time text without ':'
        /// returns MatchDate as it stands. An out-of-range part such as "25:00" makes the DateTime
        /// constructor throw, and the catch then returns MatchDate.
        /// </summary>
        public DateTime MatchDateTime()
        {
            try
            {
                if (MatchTime.HasVisibleCharacters() && MatchTime.Contains(":"))
                {
                    var timeParts = MatchTime.Split(':');
                    int hours = timeParts[0].ToInt();
                    int minutes = timeParts[1].ToInt();
                    return new DateTime(MatchDate.Year, MatchDate.Month, MatchDate.Day, hours, minutes, 0);
                }
                else
                {
                    return MatchDate;
                }
            }
            catch (Exception ex)
            {
                return MatchDate;
            }
        }

        /// <summary>
        /// Gives the same text as HomeVsAway(): "Home - Away".
        /// </summary>
        public string DisplayMatchup()
        {
            return String.Format("{0} - {1}", HomeTeamName, AwayTeamName);
        }

        public string HomeVsAway()
        {
            return HomeVsAway("-");
        }

        /// <summary>
        /// The format places the delimiter between the two names, so "vs" gives "Home vs Away".
        /// </summary>
        public string HomeVsAway(string delimiter)
        {
            return String.Format("{0} {2} {1}", HomeTeamName, AwayTeamName, delimiter);
        }

        public string HomeVsAwayShort()
        {
            return HomeVsAwayShort("-");
        }

        /// <summary>
        /// Reads the short names, which only the MatchDTO overload fills in this file. For other
        /// sources both are null and the result is " - ".
        /// </summary>
        public string HomeVsAwayShort(string delimiter)
        {
            return String.Format("{0} {2} {1}", HomeTeamShort, AwayTeamShort, delimiter);
        }

        public string HomeVsAwaySelected()
        {
            return HomeVsAwaySelected("-");
        }

        /// <summary>
        /// Uses the length-based choice between full and short name for each side.
        /// </summary>
        public string HomeVsAwaySelected(string delimiter)
        {
            return String.Format("{0} {2} {1}", HomeTeamNameSelected(), AwayTeamNameSelected(), delimiter);
        }

        /// <summary>
        /// Example: RowName "A" and PoolName "B" build "A, B, ". Trim gives "A, B," and
        /// TrimEnd(',') gives "A, B". With neither part present, the result is "".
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
        /// Display pool/row or both based on current season
        /// </summary>
        public string RowPoolDisplay(UnifiedMatchProgramConfiguration configuration)
        {
            var result = "";
            // Without a configuration there is no mode to apply, so the result is empty.
            if (configuration == null)
            {
                return result;
            }

            // The Pool mode returns PoolName and the Row mode returns RowName. Any other mode
            // gives an empty string.
            switch (configuration.RowPoolDisplay)
            {
                case RowPoolDisplayMode.Pool:
                    result = PoolName ?? "";
                    break;
                case RowPoolDisplayMode.Row:
                    result = RowName ?? "";
                    break;
                // Builds the same text as RowPool(), including the trailing-separator cleanup done
                // after the switch.
                case RowPoolDisplayMode.RowPool:
                    {
                        if (RowName.HasVisibleCharacters())
                        {
                            result += RowName + ", ";
                        }
                        if (PoolName.HasVisibleCharacters())
                        {
                            result += PoolName + ", ";
                        }
                    }
                    break;
            }

            return result.Trim().TrimEnd(',');
        }

        /// <summary>
        /// Same logic as MatchDateTime, giving the same result for the same fields. A change to one
        /// should be made to the other as well.
        /// </summary>
        public DateTime GetMatchDateTime()
        {
            try
            {
                if (MatchTime.HasVisibleCharacters() && MatchTime.Contains(":"))
                {
                    var timeParts = MatchTime.Split(':');
                    int hours = timeParts[0].ToInt();
                    int minutes = timeParts[1].ToInt();
                    return new DateTime(MatchDate.Year, MatchDate.Month, MatchDate.Day, hours, minutes, 0);
                }
                else
                {
                    return MatchDate;
                }
            }
            catch (Exception ex)
            {
                return MatchDate;
            }
        }

        /// <summary>
        /// Builds up to three lines: name, address, then zip and city.
        /// </summary>
        public string StadiumInfoDisplayText()
        {
            var result = new StringBuilder();

            if (StadiumName.HasVisibleCharacters())
            {
                result.AppendLine(StadiumName);
            }
            if (StadiumAddress.HasVisibleCharacters())
            {
                result.AppendLine(StadiumAddress);
            }
            // Zip and city share one line, for example "1234 Town". A zip without a city is left
            // out, and a city without a zip appears on its own.
            if (StadiumZip.HasVisibleCharacters() && StadiumCity.HasVisibleCharacters())
            {
                result.AppendLine($"{StadiumZip} {StadiumCity}");
            }
            else if (StadiumCity.HasVisibleCharacters())
            {
                result.AppendLine(StadiumCity);
            }

            // Trim removes the line break that the last AppendLine adds.
            return result.ToString().Trim();
        }

        /// <summary>
        /// Returns true if there is enough data to try to geolocate stadium (lat,long or its address)
        /// </summary>
        /// <returns></returns>
        public bool CanGeoLocateStadium()
        {
            // Both coordinates must be nonzero. A latitude of 0 with a real longitude falls
            // through to the address checks.
            if (this.StadiumLatitude != 0 && this.StadiumLongitude != 0)
            {
                return true;
            }

            // Without coordinates, name, address, city and country must all be present. The first
            // blank one gives false.
            if (this.StadiumName.IsNullEmptyOrWhiteSpace())
            {
                return false;
            }

            if (this.StadiumAddress.IsNullEmptyOrWhiteSpace())
            {
                return false;
            }
            else if (this.StadiumCity.IsNullEmptyOrWhiteSpace())
            {
                return false;
            }
            else if (this.StadiumCountry.IsNullEmptyOrWhiteSpace())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Leaves ties to chance, using the default maximum.
        /// </summary>
        public void SetDummyPenaltyResult()
        {
            SetDummyPenaltyResult(false);
        }
        public void SetDummyPenaltyResult(bool forceTies, int maxScore = 9)
        {
            // Random.Next excludes its upper bound, so the default maxScore of 9 gives values from
            // 1 to 8. A maxScore below 1 makes Next throw ArgumentOutOfRangeException.
            int RandomScore()
            {
                var rnd = new Random();
                return rnd.Next(1, maxScore);
            }
            // Outside dev debug builds the method returns at once and changes nothing.
            if (!Global.IsDevDebug)
            {
                return;
            }
            var ordinaryTimeScore = RandomScore();
            PenaltyHomeScore = RandomScore();
            PenaltyAwayScore = RandomScore();
            // Forcing ties writes the same value on both sides, for example "4 - 4". IsTied then
            // becomes true only if no explicit score was set, because explicit scores take
            // precedence over MatchResult.
            if (forceTies)
            {
                MatchResult = $"{ordinaryTimeScore} - {ordinaryTimeScore}";
            }
            else
            {
                MatchResult = $"{RandomScore()} - {RandomScore()}";
            }
            // Turns on the display, so DisplayHomeScore and DisplayAwayScore show the new values.
            ShowResult = true;
        }
        #endregion
    }
    public partial class TeamMatchup
    {
        /// <summary>
        /// The match-up of a match: both teams with name and logo, and the scores when the match
        /// shows its result.
        /// </summary>
        public static TeamMatchup GetTeamMatchup(UnifiedMatch match)
        {
            // The scores are copied whether or not ShowResult is true, and ShowResult is passed
            // along for the reader to act on. A null score becomes a null string through the
            // null-conditional call.
            return new TeamMatchup
            {
                HomeTeamName = match.HomeTeamName,
                HomeTeamLogoUrl = match.HomeTeamLogoUrl,
                HomeTeamScore = match.HomeScore?.ToString(),
                AwayTeamName = match.AwayTeamName,
                AwayTeamLogoUrl = match.AwayTeamLogoUrl,
                AwayTeamScore = match.AwayScore?.ToString(),
                ShowResult = match.ShowResult,
                OnlyText = false
            };
        }
    }
}
