/*
 * Describes a search bar list-item tile: its hint text, colours, fonts, focus and scroll
 * behaviour, and the callbacks for typed and throttled text. Callers build one through a
 * constructor or through one of two preset factories. The factories differ only in the colours
 * they assign. Properties that a factory does not set keep the initial values declared at the
 * bottom of the class.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using Android.Graphics;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class SearchBarTileConfiguration : ListItemTileConfiguration
    {	
        /// <summary>
        /// The string identifier goes into Identifier, which this class does not declare itself,
        /// and the placeholder becomes HintText.
        /// </summary>
        public SearchBarTileConfiguration(TileIdentifier tileIdentifier, string identifier, string placeholder) : base (tileIdentifier)
        {        	        
            Identifier = identifier;
            HintText = placeholder;
        }

        public SearchBarTileConfiguration(TileIdentifier tileIdentifier, ColorInfo cellBackgroundColor, string identifier, string placeholder) : base(tileIdentifier, cellBackgroundColor)
        {
            Identifier = identifier;
            HintText = placeholder;
        }

        /// <summary>
        /// Red preset: red cell and tile backgrounds, a CTA red bar, and white for the tint, the
        /// text and also the hint text.
        /// </summary>
        public static SearchBarTileConfiguration Create_CtaOnTaltenexRed(Action<string> onTextTyped, Action<string> onTextThrottled)
        {
            return new SearchBarTileConfiguration(TileIdentifier.SearchBarListItem, "searchBar", TXT.Search)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                BarBackgroundColor = StyleManager.AppColor.CtaRed.ColorInfo,
                BarTintColor = StyleManager.AppColor.White.ColorInfo,
                BarTextColor  = StyleManager.AppColor.White.ColorInfo,
                BarHintTextColor = StyleManager.AppColor.White.ColorInfo,
                TextTyped = (txt) => onTextTyped?.Invoke(txt),
                TextThrottled = (txt) => onTextThrottled?.Invoke(txt)
            };
        }

        /// <summary>
        /// Gray preset: gray backgrounds, a white bar, and the football black colour for tint, text
        /// and hint. The hint therefore does not use the LightGray default.
        /// </summary>
        public static SearchBarTileConfiguration Create_WhiteOnGray(Action<string> onTextTyped, Action<string> onTextThrottled)
        {
            return new SearchBarTileConfiguration(TileIdentifier.SearchBarListItem, "searchBar", TXT.Search)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                BarBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                BarTintColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                BarTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                BarHintTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                TextTyped = (txt) => onTextTyped?.Invoke(txt),
                TextThrottled = (txt) => onTextThrottled?.Invoke(txt)
            };
        }

		public string HintText { get; set; }
		public bool StickyFocus { get; set; }
		public bool ScrollPageContentToTopOnFocus { get; set; }
		/// <summary>
		/// The minimum length defaults to 2. This class only stores the value and does not enforce
		/// it.
		/// </summary>
		public int MinSearchStringLength { get; set; } = 2;
		/// <summary>
		/// Defaults to 650. No unit is given in this class, and the value is only stored here.
		/// </summary>
		public int ThrottleDuration { get; set; } = 650;		
		public bool ShowDeleteAll { get; set; }
		public Action<string> TextTyped { get; set; }
		public Action<string> TextThrottled { get; set; }
		/// <summary>
		/// Neither factory sets this action, so it stays null unless a caller assigns it.
		/// </summary>
		public Action<string> SetTextAction { get; set; }
        /// <summary>
        /// These initial values apply when a constructor is called directly. The factories replace
        /// the four bar colours but keep the font weight, size category and both fonts.
        /// </summary>
        public AlreTor.BLL.Drawing.ColorInfo BarBackgroundColor { get; set; } = StyleManager.AppColor.White.ColorInfo;
        public AlreTor.BLL.Drawing.ColorInfo BarTintColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;
        public AlreTor.BLL.Drawing.ColorInfo BarTextColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;
        public AlreTor.BLL.Drawing.ColorInfo BarHintTextColor { get; set; } = StyleManager.AppColor.LightGray.ColorInfo;
        public SystemFontWeight BarTextFontWeight { get; set; } = SystemFontWeight.Medium;
        public AlreTor.BLL.SizeCategory SizeCategory { get; set; } = AlreTor.BLL.SizeCategory.Small;
        public Typeface BarTextFont { get; set; } = StyleManager.AppFont.Body.Font;
        public Typeface BarHintTextFont { get; set; } = StyleManager.AppFont.Body.Font;
    }
}
