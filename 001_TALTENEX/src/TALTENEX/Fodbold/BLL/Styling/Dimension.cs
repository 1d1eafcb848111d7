/*
 * Collects layout measurements as static properties, each a whole number converted by the Px
 * extension every time it is read. Some values also read live screen state:
 * DefaultListItemTileWidth and the HtmlDimensionsMeasuringWidth entries subtract from
 * Screen.Width, and FloatingMenuBottomMargin adds the system navigation bar height from
 * DisplayHelper. Images groups icon, logo and photo sizes. FilterButtonHeight is the one value
 * held in a field rather than a property.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using AlreTor.BLL.Geometry;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Styling
{
    public static partial class StyleManager
    {
        #region class Dimension ------------------------------------------------------------------
        public class Dimension
        {
            #region Related to TileView
            public static int TileInnerSpacing => 10.Px();
			public static int TileOuterPadding => 20.Px();
			public static int WalletCardOuterPadding => 30.Px();
			#endregion

			#region Related to FormControlStackView
			public static int FormControlStackViewSpacing => 10.Px();
			public static int FormControlSideMargin => 10.Px();
			public static int FormControlInnerPadding => 15.Px();
			public static int FormControlInnerSpacing => 7.Px();
			/// <summary>
			/// Built fresh on each read from FormControlSideMargin, which goes into the first and
			/// third Margins arguments with zero in the other two. Changing the side margin
			/// therefore updates this value as well.
			/// </summary>
			public static Margins FormControlSideMargins => new Margins(FormControlSideMargin, 0, FormControlSideMargin, 0);
			#endregion

			#region Related to AppNavigationBar
			public static int AppNavigationBarHeight => 58.Px();
			#endregion

			#region Related to TileTitle
			public static int TileTitleTopMargin => 20.Px();
            public static int TileTitleSideMargin => 20.Px();
			#endregion

			#region Related to TileView
			public static int TileCompactMargin => 10.Px();
			public static int TileFeedMargin => 5.Px();
			#endregion

			#region Related to PageHeaderView
			public static int PageHeaderSideMargin => 15.Px();
            public static int PageHeaderTopMargin => 10.Px();
			public static int PageHeaderBottomMargin => 20.Px();
			#endregion

			#region Related to Floating menu
			/// <summary>
			/// The navigation bar height is added as DisplayHelper reports it, without Px; only the
			/// extra 10 goes through Px. The result changes if that bar height changes between
			/// reads.
			/// </summary>
			public static int FloatingMenuBottomMargin => DisplayHelper.SharedInstance.SystemNavigationBarHeight + 10.Px();
			#endregion

			#region Related to ListViewHeaderFooterTile
			public static int SectionHeaderHeight => 40.Px();
            #endregion

            #region Related to Badge pill heights
            public static int BadgePillHeightSmall => 20.Px();
            public static int BadgePillHeightNormal => 25.Px();
            public static int BadgePillHeightLarge => 30.Px();
            public static int BadgePillHeightXLarge => 40.Px();
            #endregion

            #region Related to list item tiles
            /// <summary>
            /// Recomputed from Screen.Width on every read, so it follows the current width. It is
            /// zero or negative when the width is 40.Px() or less.
            /// </summary>
            public static int DefaultListItemTileWidth => Screen.Width - 40.Px();
            #endregion

            #region Buttons
            public struct FilterButtonHeight
            {
                /// <summary>
                /// This is a static field, not a property. Px runs once, when the struct's static
                /// fields are initialized, so later reads return that stored number, and any code
                /// can assign a new value to it.
                /// </summary>
                public static int ListTopAligned = 40.Px();
            }
            #endregion

            #region Class HtmlDimensionsMeasuringWidth

            /// <summary>
            /// Both widths are taken from Screen.Width on each read. FullWidth subtracts 20.Px()
            /// and ListItemWebTileView subtracts 60.Px().
            /// </summary>
            public class HtmlDimensionsMeasuringWidth
            {
                public static int FullWidth => Screen.Width - 20.Px();

                public static int ListItemWebTileView => Screen.Width - 60.Px();
            }

            #endregion

            #region Sub class Images
            /// <summary>
            /// Map structures for images standard widths in points (pt)
            /// </summary>
            public class Images
            {
                #region Default
                public static int Default => 38.Px();
                #endregion

                #region Inspection
                public static int Inspection => 250.Px();
                #endregion

				#region Club or team logo
				/// <summary>
				/// These sizes go through Px like the rest of Dimension. Several separate
				/// properties share one value, such as 25 for InfoBoxIcon, MenuIcon,
				/// ButtonIconSizeLarge, DetailList and TaskIcon, so each can change on its own.
				/// </summary>
				public static int ClubOrTeamLogoSizeLarge => 60.Px();
				public static int ClubOrTeamListLogo => 35.Px();
				#endregion

				#region MatchupView
				public static int MatchupLogoSizeSmall => 18.Px();
				public static int MatchupLogoSizeNormal => 30.Px();
				public static int MatchupLogoSizeLarge => 44.Px();
				#endregion

				#region List views
				public static int BasicListIcon => 32.Px();
				#endregion

				#region InfoBoxView
				public static int InfoBoxIcon => 25.Px();
				#endregion

				#region FloatingMenu
				public static int MenuIcon => 25.Px();
				#endregion

				#region SupplementaryInfo
				public static int SupplementaryIcon => 20.Px();
                #endregion

				#region Button icon sizes
				public static int ButtonIconSizeXSmall => 10.Px();
				public static int ButtonIconSizeSmall => 15.Px();
				public static int ButtonIconSizeNormal => 20.Px();
				public static int ButtonIconSizeLarge => 25.Px();
				public static int ButtonIconSizeXLarge => 32.Px();
				#endregion

				#region Profile images
				public static int ProfileInfo => 100.Px();
				public static int ProfilesList => 60.Px();
				public static int PersonList => 35.Px();
				public static int DetailList => 25.Px();
				public static int ExerciseList => 45.Px();
                #endregion

                #region News images
                public static int NewsThumbnail => 50.Px();
                #endregion

                #region Task images
                public static int TaskIcon => 25.Px();
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
