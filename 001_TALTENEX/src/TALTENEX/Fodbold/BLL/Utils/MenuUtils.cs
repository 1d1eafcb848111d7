/*
 * Turns menu records into styled SSMenuControl items and wires their taps to navigation. The
 * GetGridMenu* helpers start from the ItemTemplate presets and attach a MenuUser record as each
 * item's Data; OverrideIconNames can swap icon names on the records beforehand. BuildToolBox then
 * fills an SSMenuControl with the items. For any item without its own click handler, it installs
 * one that maps the record's PageName to a NavigationIdentifier name through
 * GetNavigationIdentifier and hands that name to the caller's callback.
 * AllowNavigationOnReselectItem tells the caller which identifiers may navigate again when the
 * already selected item is tapped.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class MenuUtils
    {
        /// <summary>
        /// Returns the NavigationIdentifier member name for a page name, or null when there is no
        /// match; for example "SearchPage" yields "TournamentSearch". Several keys share an
        /// identifier: "UserAccount" and "UserAccountPage" both give "UserAccount", and four keys
        /// give "MessageCenterSettings".
        /// </summary>
        public static string GetNavigationIdentifier(int menuId, string pageName)
        {
            try
            {
                // The dictionary is rebuilt on every call and uses the default case-sensitive
                // string comparer, so "searchpage" finds nothing.
                var mappings = new Dictionary<string, NavigationIdentifier>
                    {
                        {"SearchPage", NavigationIdentifier.TournamentSearch},
                        {"UserTeamPage", NavigationIdentifier.FavoritsPage},
                        {"MatchTeamCardPage", NavigationIdentifier.MatchSelect_MatchTeamCard},
                        {"UpdateMatchCheckPage", NavigationIdentifier.MatchSelect_MatchResult},
                        {"LivescorePage", NavigationIdentifier.MatchSelect_Livescore},
                        {"HOPage", NavigationIdentifier.HO},
                        {"ExercisesPage", NavigationIdentifier.ExerciseSearch},
                        {"ExercisesPage2", NavigationIdentifier.ExerciseSearch2},
                        {"ExercisesFutsalPage", NavigationIdentifier.ExerciseFutsal},
                        {"ClubSearchPage", NavigationIdentifier.ClubSearch},
                        {"RowSearchPage", NavigationIdentifier.RowSearch},
                        {"LiveMatchSearchPage", NavigationIdentifier.LiveMatchSearch},
                        {"MatchSearchPage", NavigationIdentifier.MatchSearch},
                        {"StadiumSearchPage", NavigationIdentifier.StadiumSearch},
                        {"ClubActivityPage", NavigationIdentifier.ClubActivities},
                        {"ClubCMSNewsComposePage", NavigationIdentifier.ClubCMSNews},
                        {"RefereeMatchProgramPage", NavigationIdentifier.RefereeMatchProgram},
                        {"RefereeMatchSelectPage", NavigationIdentifier.RefereeMatchSelect},
                        {"RefereeAvailabilityPage", NavigationIdentifier.RefereeAccessibility},
                        {"RefereeAbsencePage", NavigationIdentifier.RefereeAbsence},
                        {"RefereeBecomePage", NavigationIdentifier.BecomeReferee},
                        {"RefereeStatsPage", NavigationIdentifier.RefereeStats},
                        {"NTeamMalePage", NavigationIdentifier.NationalTeamSearchMale},
                        {"NTeamFemalePage", NavigationIdentifier.NationalTeamSearchFemale},
                        {"NTeamSearchPage", NavigationIdentifier.NationalTeamSearch},
                        {"NewsPage", NavigationIdentifier.NewsList},
                        {"NewsSettingPage", NavigationIdentifier.NewsSettings},
                        {"LawsOfTheGamePage", NavigationIdentifier.LawsOfTheGameFootball},
                        {"FutsalLawsOfTheGamePage", NavigationIdentifier.LawsOfTheGameFutsal},
                        {"FokusScannerPage", NavigationIdentifier.CourseList},
                        {"FeedbackPage", NavigationIdentifier.Feedback},
                        {"CooperationPage", NavigationIdentifier.Undefined},
                        {"VersionPage", NavigationIdentifier.AppVersion},
                        {"PrivatePolicyPage", NavigationIdentifier.PrivatPolicy},
                        {"DeveloperTools", NavigationIdentifier.DeveloperTools},
                        {"DeveloperToolsPage", NavigationIdentifier.DeveloperTools},
                        {"NotificationsPage", NavigationIdentifier.Notifications},
                        {"PracticeMatchPage", NavigationIdentifier.PracticeMatch},
                        {"TeamStatistics", NavigationIdentifier.TeamStatistics},
                        {"TeamStatisticsPage", NavigationIdentifier.TeamStatistics},
                        {"PlayerMatchPage", NavigationIdentifier.PlayerMatch},
                        {"WalletPage", NavigationIdentifier.Wallet},
                        {"UserAccount", NavigationIdentifier.UserAccount},
                        {"UserAccountPage", NavigationIdentifier.UserAccount},
                        {"PassportPage", NavigationIdentifier.PassportPage},
                        {"MessageCenterSettings", NavigationIdentifier.MessageCenterSettings},
                        {"MessageCenterSettingsPage", NavigationIdentifier.MessageCenterSettings},
                        {"Settings", NavigationIdentifier.MessageCenterSettings},
                        {"SettingsPage", NavigationIdentifier.MessageCenterSettings},
                        {"KlubOfficeMenuPage", NavigationIdentifier.KlubOfficeMenu},
                        {"RefereeDialogMessageListPage", NavigationIdentifier.RefereeDialogs},
                        {"UserMenuMainLoadingItem", NavigationIdentifier.UserMenuMainLoadingItem},
                        {"CookiePage", NavigationIdentifier.CookiePage},
                        {"AppHelpPage", NavigationIdentifier.AppHelpPage},
                        {"Social_ITK", NavigationIdentifier.Social_ITK},
                        {"Social_FA", NavigationIdentifier.Social_FA},
                        {"Social_KK", NavigationIdentifier.Social_KK},
                        {"Social_KO", NavigationIdentifier.Social_KO},
                        {"Social_KCMS", NavigationIdentifier.Social_KCMS}
                    };

                // On a miss, TryGetValue leaves result at the enum's zero value. A null pageName
                // throws ArgumentNullException here, which the catch below turns into a toast and
                // a null return.
                mappings.TryGetValue(pageName, out var result);

                // A miss and an entry whose member has the value zero cannot be told apart here,
                // so both come back as null rather than a name.
                return result == default(NavigationIdentifier)
                    ? null
                    : result.ToString();
            }
            catch
            {
                // Shows a Danish error toast, then falls through to return null, so callers get
                // the same null as for an unknown page.
                DialogUtils.Toast.Show("Der opstod en fejl under opbygning af menuen.");
            }

            return null;
        }

        /// <summary>
        /// Only CookiePage and AppHelpPage return true; every other identifier falls to the default
        /// branch and yields false.
        /// </summary>
        public static bool AllowNavigationOnReselectItem(NavigationIdentifier navigationIdentifier)
        {
            switch (navigationIdentifier)
            {
                case NavigationIdentifier.CookiePage:
                    return true;
                case NavigationIdentifier.AppHelpPage:
                    return true;

                default:
                    break;
            }

            return false;
        }

        public static bool AllowNavigationOnReselectItem(string navigationIdentifier)
        {
            // Converts the name with the ToEnum extension and delegates to the enum overload, so
            // it accepts the strings GetNavigationIdentifier returns.
            return AllowNavigationOnReselectItem(navigationIdentifier.ToEnum<NavigationIdentifier>(true));
        }

        /// <summary>
        /// Fills the menu with items, either on first use or by replacing what it already shows,
        /// then runs completeAction synchronously at the end.
        /// </summary>
        public static void BuildToolBox(SSMenuControl menu, List<SSMenuControlItemModel> items, Action<string> didSelectMenuItem, Action completeAction)
        {
            // Animations stay off while items are cleared and re-added, and are switched back on
            // before completeAction runs.
            menu.AnimateChangesEnabled = false;

            // Shared by both branches below, so items are added the same way whether the menu is
            // new or reused; a null items list adds nothing.
            void didBuildMenu()
            {
                items?.ForEach(x =>
                {
                    // The cast requires every item's Data to be a Menu. MenuUser qualifies, as the
                    // OverrideIconNames overload shows; any other type throws
                    // InvalidCastException, and this method has no catch.
                    var menuItem = (DAL.AppService.DTO.FDK.Menu)x.Data;

                    // Existing handlers are kept; a handler is added only when the item has none
                    // and a callback was supplied.
                    if (x.ItemClicked is null && didSelectMenuItem != null)
                    {
                        x.SetItemClicked(y =>
                        {
                            // The identifier is resolved at tap time, so didSelectMenuItem can
                            // receive null for an unmapped page name.
                            var navigationIdentifier = GetNavigationIdentifier(menuItem.Id, menuItem.PageName);

                            didSelectMenuItem(navigationIdentifier);
                        });
                    }
                    menu.AddItem(x);
                });
            }

            // A menu that already holds item models is reused: its models are cleared and refilled
            // without another Build or Show.
            if (menu.ViewModel.ItemModels.Count > 0)
            {
                menu.ViewModel.ItemModels.Clear();
                didBuildMenu();
            }
            else
            {
                // On first use the menu must be built before items are added, and it is shown only
                // after they are in place.
                menu.Build();
                didBuildMenu();
                menu.Show(false, 0);
            }

            menu.AnimateChangesEnabled = true;
            completeAction?.Invoke();
        }

        #region GridItemModels

        /// <summary>
        /// Icon comes from an embedded resource named by IconName. The item carries the record as
        /// Data, has a border width of 2, gets no title and is disabled.
        /// </summary>
        public static SSMenuControlItemModel GetGridMenuWhiteItemModel(MenuUser menuUser)
        {
            return ItemTemplate.RoundedSquare.WhiteItem()
                            .SetIcon(new ImageReference(menuUser.IconName, ImageReference.ReferenceType.EmbeddedResource))
                            .SetBorderWidth(2)
                            .SetData(menuUser)
                            .SetEnabled(false);
        }


        /// <summary>
        /// A null list gives an empty result; otherwise there is one item per record, in input
        /// order.
        /// </summary>
        public static List<SSMenuControlItemModel> GetGridMenuWhiteItemModels(List<MenuUser> menuUsers)
        {
            var items = new List<SSMenuControlItemModel>();
            menuUsers?.ForEach(x =>
            {
                 items.Add(GetGridMenuWhiteItemModel(x));
            });

            return items;
        }


        /// <summary>
        /// Same as the white variant, but on the red template and with the record's Name as title;
        /// it is also disabled.
        /// </summary>
        public static SSMenuControlItemModel GetGridMenuRedItemModel(MenuUser menuUser)
        {
            return ItemTemplate.RoundedSquare.RedItem()
                            .SetIcon(new ImageReference(menuUser.IconName, ImageReference.ReferenceType.EmbeddedResource))
                            .SetBorderWidth(2)
                            .SetData(menuUser)
                            .SetTitle(menuUser.Name)
                            .SetEnabled(false);
        }

        public static List<SSMenuControlItemModel> GetGridMenuRedItemModels(List<MenuUser> menuUsers)
        {
            var items = new List<SSMenuControlItemModel>();
            menuUsers?.ForEach(x =>
            {
                items.Add(GetGridMenuRedItemModel(x));
            });

            return items;
        }


        /// <summary>
        /// Carries a title, but SetEnabled is not called, so the enabled state is whatever the
        /// template leaves it at.
        /// </summary>
        public static SSMenuControlItemModel GetGridMenuCtaRedOnWhiteItemModel(MenuUser menuUser)
        {
            return ItemTemplate.RoundedSquare.CtaRedOnWhiteItem()
                            .SetIcon(new ImageReference(menuUser.IconName, ImageReference.ReferenceType.EmbeddedResource))
                            .SetBorderWidth(2)
                            .SetData(menuUser)
                            .SetTitle(menuUser.Name);
        }

        public static List<SSMenuControlItemModel> GetGridMenuCtaRedOnWhiteItemModels(List<MenuUser> menuUsers)
        {
            var items = new List<SSMenuControlItemModel>();
            menuUsers?.ForEach(x =>
            {
                items.Add(GetGridMenuCtaRedOnWhiteItemModel(x));
            });

            return items;
        }

        /// <summary>
        /// Rewrites IconName in place for the two menu ids in the table; any other id leaves the
        /// record unchanged.
        /// </summary>
        public static void OverrideIconName(Menu item)
        {
            var mappings = new Dictionary<int, string>()
                    {
                        {70, "RefStats_80"},
                        {38, "RefMatchProgram_80"},
                    };

            if (mappings.TryGetValue(item.Id, out var iconName))
            {
                item.IconName = iconName;
            }
        }

        public static void OverrideIconNames(List<Menu> items)
        {
            // A null list is ignored.
            items?.ForEach(OverrideIconName);
        }

        public static void OverrideIconNames(List<MenuUser> items)
        {
            // MenuUser records go through the same Menu method, which compiles because a MenuUser
            // converts to Menu.
            items?.ForEach(OverrideIconName);
        }

        #endregion

        #region Templates

        /// <summary>
        /// Each preset method returns a new model, so callers can chain further setters without
        /// affecting other items.
        /// </summary>
        public static class ItemTemplate
        {
            public static class RoundedSquare
            {
                /// <summary>
                /// These are expression-bodied properties, so the font and the Px() conversions are
                /// re-evaluated on every access.
                /// </summary>
                static Android.Graphics.Typeface DefaultTitleFont => Lib.AppResources.GetFont(MontserratFontWeight.SemiBold);
                public static int DefaultIconSize => 26.Px();
                public static int DefaultSquareSize => 55.Px();
                public static int DefaultCornerRadius => 12.Px();
                public static int DefaultVerticalSpacing => 10.Px();

                /// <summary>
                /// Red background with white title and white icon tint.
                /// </summary>
                public static SSMenuControlItemModel RedItem()
                {
                    return new SSMenuControlItemModel()
                        .SetIconSize(DefaultIconSize)
                        .SetIconBackgroundColor(StyleManager.AppColor.CtaRed.ColorInfo)
                        .SetIconBackgroundSquareSize(DefaultSquareSize)
                        .SetIconBackgroundCornerRadius(DefaultCornerRadius)
                        .SetVerticalSpacing(DefaultVerticalSpacing)
                        .SetTitleFont(DefaultTitleFont)
                        .SetTitleColor(StyleManager.AppColor.White.ColorInfo)
                        .SetIconTintColor(StyleManager.AppColor.White.ColorInfo);
                }

                /// <summary>
                /// White background with black title and red icon tint.
                /// </summary>
                public static SSMenuControlItemModel WhiteItem()
                {
                    return new SSMenuControlItemModel()
                        .SetIconSize(DefaultIconSize)
                        .SetIconBackgroundColor(StyleManager.AppColor.White.ColorInfo)
                        .SetIconBackgroundSquareSize(DefaultSquareSize)
                        .SetIconBackgroundCornerRadius(DefaultCornerRadius)
                        .SetVerticalSpacing(DefaultVerticalSpacing)
                        .SetTitleFont(DefaultTitleFont)
                        .SetTitleColor(StyleManager.AppColor.Black.ColorInfo)
                        .SetIconTintColor(StyleManager.AppColor.CtaRed.ColorInfo);
                }

                /// <summary>
                /// Identical to WhiteItem except that the title colour is FootballBlack.
                /// </summary>
                public static SSMenuControlItemModel CtaRedOnWhiteItem()
                {
                    return new SSMenuControlItemModel()
                        .SetIconSize(DefaultIconSize)
                        .SetIconBackgroundColor(StyleManager.AppColor.White.ColorInfo)
                        .SetIconBackgroundSquareSize(DefaultSquareSize)
                        .SetIconBackgroundCornerRadius(DefaultCornerRadius)
                        .SetVerticalSpacing(DefaultVerticalSpacing)
                        .SetTitleFont(DefaultTitleFont)
                        .SetTitleColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetIconTintColor(StyleManager.AppColor.CtaRed.ColorInfo);
                }
            }

            /// <summary>
            /// Same colours and sizes as RoundedSquare, but with the Bold title font instead of
            /// SemiBold.
            /// </summary>
            public static class Circle
            {
                static Android.Graphics.Typeface DefaultTitleFont => Lib.AppResources.GetFont(MontserratFontWeight.Bold);
                public static int DefaultIconSize => 26.Px();
                /// <summary>
                /// Unlike the icon size and font, these three are static fields, so Px() runs once
                /// when Circle is first initialized and the values are fixed from then on.
                /// </summary>
                public static int DefaultSquareSize = 55.Px();
                public static int DefaultCornerRadius = 12.Px();
                public static int DefaultVerticalSpacing = 10.Px();

                public static SSMenuControlItemModel RedItem()
                {
                    return new SSMenuControlItemModel()
                        .SetIconSize(DefaultIconSize)
                        .SetIconBackgroundColor(StyleManager.AppColor.CtaRed.ColorInfo)
                        .SetIconBackgroundSquareSize(DefaultSquareSize)
                        .SetIconBackgroundCornerRadius(DefaultCornerRadius)
                        .SetVerticalSpacing(DefaultVerticalSpacing)
                        .SetTitleFont(DefaultTitleFont)
                        .SetTitleColor(StyleManager.AppColor.White.ColorInfo)
                        .SetIconTintColor(StyleManager.AppColor.White.ColorInfo);
                }

                public static SSMenuControlItemModel WhiteItem()
                {
                    return new SSMenuControlItemModel()
                        .SetIconSize(DefaultIconSize)
                        .SetIconBackgroundColor(StyleManager.AppColor.White.ColorInfo)
                        .SetIconBackgroundSquareSize(DefaultSquareSize)
                        .SetIconBackgroundCornerRadius(DefaultCornerRadius)
                        .SetVerticalSpacing(DefaultVerticalSpacing)
                        .SetTitleFont(DefaultTitleFont)
                        .SetTitleColor(StyleManager.AppColor.Black.ColorInfo)
                        .SetIconTintColor(StyleManager.AppColor.CtaRed.ColorInfo);
                }
            }
        }
        #endregion
    }
}
