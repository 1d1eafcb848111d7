/*
 * Loads Montserrat typefaces from the app's assets and caches each one by file name in a static
 * dictionary, so a given font file is read only once per process. Every named Montserrat helper
 * resolves through GetFont with TrueType. SetMontserratFont instead applies a weight to a TextView
 * through AppResources.GetFont. GetFontStyleSpan builds a text span from a typeface and falls back
 * to a plain bold or normal style span on Android versions before P.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text.Style;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class TypefaceHelper
    {
        /// <summary>
        /// Keys are full file names with extension, such as "Montserrat-Bold.ttf". Entries are
        /// never removed, so every loaded Typeface is kept for the life of the process.
        /// </summary>
        static Dictionary<string, Typeface> loadedFonts = new Dictionary<string, Typeface>();

        #region Montserrat fonts
		/// <summary>
		/// Each wrapper in this region maps one weight and style to its asset base name. All of
		/// them pass TrueType, so each resolves to a .ttf file at the root of the assets folder.
		/// </summary>
		public static Typeface MontserratBlack (Context context)
		{
			return GetFont (context, "Montserrat-Black", FontType.TrueType);
		}

		public static Typeface MontserratBlackItalic (Context context)
		{
			return GetFont (context, "Montserrat-BlackItalic", FontType.TrueType);
		}

		public static Typeface MontserratBold (Context context)
		{
			return GetFont (context, "Montserrat-Bold", FontType.TrueType);
		}

		public static Typeface MontserratBoldItalic (Context context)
		{
			return GetFont (context, "Montserrat-BoldItalic", FontType.TrueType);
		}

		public static Typeface MontserratExtraBold (Context context)
		{
			return GetFont (context, "Montserrat-ExtraBold", FontType.TrueType);
		}

		public static Typeface MontserratExtraBoldItalic (Context context)
		{
			return GetFont (context, "Montserrat-ExtraBoldItalic", FontType.TrueType);
		}

		public static Typeface MontserratExtraLight (Context context)
		{
			return GetFont (context, "Montserrat-ExtraLight", FontType.TrueType);
		}

		public static Typeface MontserratExtraLightItalic (Context context)
		{
			return GetFont (context, "Montserrat-ExtraLightItalic", FontType.TrueType);
		}

		public static Typeface MontserratItalic (Context context)
		{
			return GetFont (context, "Montserrat-Italic", FontType.TrueType);
		}

		public static Typeface MontserratLight (Context context)
		{
			return GetFont (context, "Montserrat-Light", FontType.TrueType);
		}

		public static Typeface MontserratLightItalic (Context context)
		{
			return GetFont (context, "Montserrat-LightItalic", FontType.TrueType);
		}

		public static Typeface MontserratMedium (Context context)
		{
			return GetFont (context, "Montserrat-Medium", FontType.TrueType);
		}

		public static Typeface MontserratMediumItalic (Context context)
		{
			return GetFont (context, "Montserrat-MediumItalic", FontType.TrueType);
		}

		public static Typeface MontserratRegular (Context context)
		{
			return GetFont (context, "Montserrat-Regular", FontType.TrueType);
		}

		public static Typeface MontserratSemiBold (Context context)
		{
			return GetFont (context, "Montserrat-SemiBold", FontType.TrueType);
		}

		public static Typeface MontserratSemiBoldItalic (Context context)
		{
			return GetFont (context, "Montserrat-SemiBoldItalic", FontType.TrueType);
		}

		public static Typeface MontserratThin (Context context)
		{
			return GetFont (context, "Montserrat-Thin", FontType.TrueType);
		}

		public static Typeface MontserratThinItalic (Context context)
		{
			return GetFont (context, "Montserrat-ThinItalic", FontType.TrueType);
		}
		#endregion

        /// <summary>
        /// Any type other than OpenType gets ".ttf": ("Montserrat-Bold", TrueType) becomes
        /// "Montserrat-Bold.ttf", while OpenType would give "Montserrat-Bold.otf". The first
        /// request for a file loads it through the given context's assets. Later requests return
        /// the cached instance whatever context is passed.
        /// </summary>
        public static Typeface GetFont (Context context, string name, FontType type)
        {
            Typeface tf = null;
            string fileName = name + (type == FontType.OpenType ? ".otf" : ".ttf");

            // Load font from file
            if (loadedFonts.ContainsKey (fileName))
            {
                tf = loadedFonts[fileName];
            }
            else
            {
                tf = Typeface.CreateFromAsset (context.Assets, fileName);
                // The ContainsKey check above keeps Add from meeting an existing key, so a repeat
                // request never reaches this line.
                loadedFonts.Add (fileName, tf);
            }

            return tf;
        }

        /// <summary>
        /// Same as the weighted overload with MontserratFontWeight.Regular.
        /// </summary>
        public static void SetMontserratFont (TextView tv)
        {
            tv.SetTypeface (AppResources.GetFont (MontserratFontWeight.Regular), TypefaceStyle.Normal);
        }

        public static void SetMontserratFont (TextView tv, MontserratFontWeight weight)
        {
            // TypefaceStyle.Normal is always passed, so the weight comes only from the typeface
            // that AppResources returns.
            tv.SetTypeface (AppResources.GetFont (weight), TypefaceStyle.Normal);
        }

        /// <summary>
        /// Returns a span style with a font preferedFont
        /// Gets fallback font if vector drawables is used and running on API level < 28
        /// </summary>
        /// <returns>The font style span.</returns>
        /// <param name="preferedFont">Font.</param>
        public static MetricAffectingSpan GetFontStyleSpan (Android.Graphics.Typeface preferedFont)
        {
            // The TypefaceSpan constructor that takes a Typeface is used only on API 28 (P) and
            // later. Earlier versions get a StyleSpan that keeps nothing but boldness. For
            // example, Montserrat-LightItalic on API 27 becomes a Normal style over the view's own
            // font, dropping both the family and the italic.
            if (VersionUtils.AndroidSdk.Level >= (int)Android.OS.BuildVersionCodes.P) {
                return new TypefaceSpan (preferedFont);
            } else {
                return new StyleSpan (preferedFont.IsBold ? Android.Graphics.TypefaceStyle.Bold : Android.Graphics.TypefaceStyle.Normal);
            }
        }
    }

}
