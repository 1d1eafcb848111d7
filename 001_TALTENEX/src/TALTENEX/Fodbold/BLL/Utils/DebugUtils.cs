/*
 * Supplies fixed test data: pool and club ids, grid menu item lists and one sample match video
 * highlight. Both menu methods build items through a local NewItem helper that passes title, icon
 * and page name to MenuUtils.GetGridMenuCtaRedOnWhiteItemModel. The parameterless one returns a
 * fixed list, while the ranged one draws a random count of random entries from the same eight
 * definitions. Apart from the static id fields nothing keeps state, and every call builds new
 * objects.
 */
using System.Collections.Generic;
using System;
using AlreTor.BLL;
using AlreTor.BLL.MenuControl;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class DebugUtils
    {


        /// <summary>
        /// Pool IDs for testing. Only the non-TALTENEX booking pool is exposed through Default; the
        /// other field is private and not read in this class.
        /// </summary>
        public static class HardcodedPoolID
        {

            static int PoolBooking = 333771;
            static int PoolBookingNonTALTENEX = 344869;

            public static int Default
            {
                get
                {
                    return PoolBookingNonTALTENEX;
                }
            }
        }

        /// <summary>
        /// Club ids for testing. Default reads Broendby (981) at call time, so assigning a new
        /// value to that public field also changes what Default returns.
        /// </summary>
        public static class HardcodedClubID
        {
            public static int AaB = 2;
            public static int Broendby = 981;

            public static int Default
            {
                get
                {
                    return Broendby;
                }
            }
        }

        /// <summary>
        /// Returns sixteen items: the eight menu definitions listed twice in the same order, so
        /// KampKlar appears at positions 0 and 8. A new list is built on every call.
        /// </summary>
        public static List<SSMenuControlItemModel> GetGridMenuItems()
        {
            // Local helper shared by the list below; it wraps title, icon and page name in a
            // MenuUser and lets MenuUtils build the red-on-white grid item.
            SSMenuControlItemModel NewItem(string title, NavigationIdentifier navigation, string iconName, string pageName)
            {
                return MenuUtils.GetGridMenuCtaRedOnWhiteItemModel(new MenuUser { Name = title, IconName = iconName, PageName = pageName });
            }

            var list = new List<SSMenuControlItemModel>
            {
                NewItem("KampKlar", NavigationIdentifier.HO, "KK_80", "HOPage"),
                NewItem("Favoritter", NavigationIdentifier.FavoritsPage, "MO_Favorite_80", "UserTeamPage"),
                NewItem("Stats", NavigationIdentifier.MyStatistik, "Stats_80", "TeamStatisticsPage"),
                NewItem("Wallet", NavigationIdentifier.Wallet, "Wallet_80", "WalletPage"),
                NewItem("Profil", NavigationIdentifier.ProfilePage, "MO_Person_80", "UserAccountPage"),
                NewItem(TXT.PassportTitle, NavigationIdentifier.PassportPage, "Passport_80", "PassportPage"),
                NewItem("Notifikationer", NavigationIdentifier.Notifications, "Notification_80", "NotificationsPage"),
                NewItem("Beskedindstillinger", NavigationIdentifier.MessageCenterSettings, "MessageSettings_80", "MessageCenterSettings"),

                NewItem("KampKlar", NavigationIdentifier.HO, "KK_80", "HOPage"),
                NewItem("Favoritter", NavigationIdentifier.FavoritsPage, "MO_Favorite_80", "UserTeamPage"),
                NewItem("Stats", NavigationIdentifier.MyStatistik, "Stats_80", "TeamStatisticsPage"),
                NewItem("Wallet", NavigationIdentifier.Wallet, "Wallet_80", "WalletPage"),
                NewItem("Profil", NavigationIdentifier.ProfilePage, "MO_Person_80", "UserAccountPage"),
                NewItem(TXT.PassportTitle, NavigationIdentifier.PassportPage, "Passport_80", "PassportPage"),
                NewItem("Notifikationer", NavigationIdentifier.Notifications, "Notification_80", "NotificationsPage"),
                NewItem("Beskedindstillinger", NavigationIdentifier.MessageCenterSettings, "MessageSettings_80", "MessageCenterSettings")
            };

            return list;
        }

        /// <summary>
        /// Returns a random number of items, from min up to max - 1, each picked from the same
        /// eight definitions as the fixed list above.
        /// </summary>
        public static List<SSMenuControlItemModel> GetGridMenuItems(int min, int max)
        {
            SSMenuControlItemModel NewItem(string title, NavigationIdentifier navigation, string iconName, string pageName)
            {
                return MenuUtils.GetGridMenuCtaRedOnWhiteItemModel(new MenuUser { Name = title, IconName = iconName, PageName = pageName });
            }

            // Definitions are kept as plain tuples so that only the picked entries are turned into
            // menu items.
            var list = new (string, NavigationIdentifier, string, string)[]
            {
                ("KampKlar", NavigationIdentifier.HO, "KK_80", "HOPage"),
                ("Favoritter", NavigationIdentifier.FavoritsPage, "MO_Favorite_80", "UserTeamPage"),
                ("Stats", NavigationIdentifier.MyStatistik, "Stats_80", "TeamStatisticsPage"),
                ("Wallet", NavigationIdentifier.Wallet, "Wallet_80", "WalletPage"),
                ("Profil", NavigationIdentifier.ProfilePage, "MO_Person_80", "UserAccountPage"),
                (TXT.PassportTitle, NavigationIdentifier.PassportPage, "Passport_80", "PassportPage"),
                ("Notifikationer", NavigationIdentifier.Notifications, "Notification_80", "NotificationsPage"),
                ("Beskedindstillinger", NavigationIdentifier.MessageCenterSettings, "MessageSettings_80", "MessageCenterSettings") };
            // Random.Next excludes its upper bound, so min 2 and max 5 yields 2, 3 or 4 items.
            // Equal bounds skip Random and give exactly max items, and min greater than max makes
            // Random.Next throw ArgumentOutOfRangeException.
            var count = min != max ? new Random().Next(min, max) : max;

            var returnList = new List<SSMenuControlItemModel>();
            // Each pass adds exactly one item, so the loop runs count times; a count of zero or
            // below returns an empty list.
            while (returnList.Count < count)
            {
                var item = list.PickRandom();
                returnList.Add(NewItem(item.Item1, item.Item2, item.Item3, item.Item4));
            }

            SSLogger.Log($"{returnList.Count} items returned from GetGridMenuItems");
            return returnList;
        }

        /// <summary>
        /// Builds one fixed highlight of a finished match (home 2, away 3) whose clip starts at
        /// 497, lasts 25 and shows the score at 0-1 in minute 27, in the units MatchVideoHighLight
        /// uses. PoolName is left null.
        /// </summary>
        public static MatchVideoHighLight GetMatchVideoHighLight()
        {
            return new MatchVideoHighLight
            {
                MatchId = 116098,
                PoolId = 410786,
                MatchDate = new DateTime(2024, 8, 6),
                MatchTime = "13:00",
                StadiumName = "Nordby Idrætspark, Bane 2",
                HomeTeamName = "Nordby IF",
                HomeTeamShortName = "Nor",
                HomeTeamLogoUrl = "https://files.example/images/club/1749/Nordby_IF.png",
                HomeScore = 2,
                AwayTeamName = "Sydby SK",
                AwayTeamShortName ="Syd",
                AwayTeamLogoUrl = "https://files.example/images/club/1145/Sydby_SK.png",
                AwayScore = 3,
                RowName = "Serie 1 ",
                PoolName = null,
                VideoUrl = "https://c.veocdn.com/cf29d0bb-3ab9-47bc-b9e1-48d6c9fb0408/standard/machine/2372ec95/video.mp4",
                VideoStart = 497,
                VideoDuration = 25,
                VideoHomeScore = 0,
                VideoAwayScore = 1,
                VideoMinute = 27,
                VideoTitle = "MÅL!",
                VideoSubTitle = "Peter Jensen gør det til 1-0"
            };
        }

    }
}
