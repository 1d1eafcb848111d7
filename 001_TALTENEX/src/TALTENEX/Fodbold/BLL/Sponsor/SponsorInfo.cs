/*
 * Fetches sponsor banners for a SponsorInfo through the service API and caches them by banner type
 * and request keys. Cache entries are kept in a static dictionary shared by all instances.
 * GetSponsorModels builds a key, asks ReadBannerCache for a fresh entry, and on a miss calls the
 * API and stores the result through WriteBannerCache. Every cache hit resets the entry's
 * timestamp, which gives a sliding expiry. IsLastBannerRequestFromCache reports whether the most
 * recent read was served from the cache.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using Newtonsoft.Json;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static TALTENEX.Fodbold.BLL.ViewModels.Legacy.SponsorViewModel;

namespace TALTENEX.Fodbold.BLL.Sponsor
{
    [JsonObject]
    public class SponsorInfo
    {
        /// <summary>
        /// Static, so it reflects the last read by any caller. It is reset to false at the start of
        /// every ReadBannerCache call.
        /// </summary>
        public static bool IsLastBannerRequestFromCache = false;
        /// <summary>
        /// Maps a cache key to a pair: the banner list, and the DateTime ticks at which it was last
        /// written or read.
        /// </summary>
        private static Dictionary<string, Tuple<List<SponsorBannerModel>, long>> bannerCache = new Dictionary<string, Tuple<List<SponsorBannerModel>, long>>();
        
        public SponsorBannerType BannerType { get; set; }
        public int? RowID { get; set; }
        public int? ClubID { get; set; }
        public string[] KeyValuePairs { get; set; }

        /// <summary>
        /// Marked for Json.NET to use when deserializing, which leaves every property at its
        /// default until the serializer sets it.
        /// </summary>
        [JsonConstructor]
        public SponsorInfo()
        {
        }
        public SponsorInfo(SponsorBannerType bannerType)
        {
            this.BannerType = bannerType;
        }
        /// <summary>
        /// A call with only a banner type resolves to the single-argument constructor, so
        /// KeyValuePairs stays null there.
        /// </summary>
        public SponsorInfo(SponsorBannerType bannerType, params string[] keyValuePairs)
        {
            this.BannerType = bannerType;
            this.KeyValuePairs = keyValuePairs;
        }
        /// <summary>
        /// Returns null without touching the cache or the API when UserAccount.ShouldShowSponsor()
        /// is false.
        /// </summary>
        public static async Task<List<SponsorBannerModel>> GetSponsorModels(SponsorInfo sponsorInfo)
        {
            if (UserAccount.ShouldShowSponsor())
            {
                List<SponsorBannerModel> bannerModels = null;
                string cacheKey;
                switch (sponsorInfo.BannerType)
                {
                    case SponsorBannerType.PoolMatchProgram:
                        // For pool match programs the club is always sent as "0", whatever ClubID
                        // holds. RowID 12 gives the key PoolMatchProgram_RowID_12_ClubID_0. A null
                        // RowID formats as an empty string.
                        cacheKey = GetBannerCacheKey(sponsorInfo.BannerType, "RowID", sponsorInfo.RowID.ToString(), "ClubID", "0");
                        bannerModels = ReadBannerCache(cacheKey);
                        if (bannerModels == null)
                        {
                            // On a miss, the list that is returned is the same object placed in
                            // the cache, so a caller that changes it also changes the cached
                            // entry.
                            bannerModels = (await ServiceAPI.Sponsor.GetSponsorBanners(sponsorInfo.BannerType, "RowID", sponsorInfo.RowID.ToString(), "ClubID", "0")).ToSponsorBannerModelList();
                            WriteBannerCache(cacheKey, bannerModels);
                        }
                        break;
                    case SponsorBannerType.TeamMatchProgram:
                        // Team match programs include the real ClubID. The values RowID 12 and
                        // ClubID 7 give TeamMatchProgram_RowID_12_ClubID_7, and a null ClubID
                        // leaves an empty segment.
                        cacheKey = GetBannerCacheKey(sponsorInfo.BannerType, "RowID", sponsorInfo.RowID.ToString(), "ClubID", sponsorInfo.ClubID.ToString());
                        bannerModels = ReadBannerCache(cacheKey);
                        if (bannerModels == null)
                        {
                            bannerModels = (await ServiceAPI.Sponsor.GetSponsorBanners(sponsorInfo.BannerType, "RowID", sponsorInfo.RowID.ToString(), "ClubID", sponsorInfo.ClubID.ToString())).ToSponsorBannerModelList();
                            WriteBannerCache(cacheKey, bannerModels);
                        }
                        break;
                    default:
                        // Other banner types use the instance's KeyValuePairs as they are. When
                        // that array is null, the key is just the banner type name.
                        cacheKey = GetBannerCacheKey(sponsorInfo.BannerType, sponsorInfo.KeyValuePairs);
                        bannerModels = ReadBannerCache(cacheKey);
                        if (bannerModels == null)
                        {
                            bannerModels = (await ServiceAPI.Sponsor.GetSponsorBanners(sponsorInfo.BannerType, sponsorInfo.KeyValuePairs)).ToSponsorBannerModelList();
                            WriteBannerCache(cacheKey, bannerModels);
                        }
                        break;
                }

                return bannerModels;
            }
            return null;
        }

        /// <summary>
        /// A hit needs an entry that has at least one banner and is younger than one hour (one
        /// minute when Global.IsDevDebug). A hit returns a copy made by ToList.
        /// </summary>
        private static List<SponsorBannerModel> ReadBannerCache(string key)
        {
            IsLastBannerRequestFromCache = false;
            if (bannerCache.ContainsKey(key))
            {
                var tuple = bannerCache[key];
                var cachedList = tuple.Item1;
                var cachedTime = new DateTime(tuple.Item2);
                var expiration = Global.IsDevDebug ? cachedTime.AddMinutes(1) : cachedTime.AddHours(1);
                // An entry written at minute 0 and read at minute 30 is a hit and is rewritten
                // with the current time, so with the one-hour limit it now expires at minute 90.
                if (cachedList.NotNullAndAny() && DateTime.Now < expiration)
                {
                    IsLastBannerRequestFromCache = true;
                    WriteBannerCache(key, cachedList);
                    return cachedList.ToList();
                }
                else if(DateTime.Now >= expiration)
                {
                    bannerCache.Remove(key);
                }
            }
            return null;
        }

        private static void WriteBannerCache(string key, List<SponsorBannerModel> bannerModels)
        {
            // Overwrites any existing entry and stamps it with the current local time.
            bannerCache[key] = new Tuple<List<SponsorBannerModel>, long>(bannerModels, DateTime.Now.Ticks);
        }

        /// <summary>
        /// Joins the banner type name and each string with underscores, turning spaces inside a
        /// value into underscores. Type X with "Club Name" gives X_Club_Name.
        /// </summary>
        private static string GetBannerCacheKey(SponsorBannerType bannerType, params string[] keyValuePairs)
        {
            var key = bannerType.ToString();
            keyValuePairs?.ForEach(x =>
            {
                key += "_" + x.Replace(' ', '_');
            });
            return key;
        }

        /// <summary>
        /// When Global.IsDevDebug is set, this returns one fixed banner type for every input.
        /// Otherwise it returns sourceType unchanged.
        /// </summary>
        public static SponsorBannerType GetBannerType(SponsorBannerType sourceType)
        {
            if (Global.IsDevDebug)
            {
                return SponsorBannerType.KampKlarActivities;
            }
            return sourceType;
        }
    }
}

namespace TALTENEX.Fodbold.BLL.Model
{
    public partial class TileModel
    {
        /// <summary>
        /// The sponsor a content header shows; null when the tile has none.
        /// </summary>
        public TALTENEX.Fodbold.BLL.Sponsor.SponsorInfo Sponsor { get; set; }
    }
}
