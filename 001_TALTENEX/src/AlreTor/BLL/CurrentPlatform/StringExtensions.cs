/*
 * String helpers for Android: parsing into a Uri, measuring text with a view's paint or a wrapped
 * StaticLayout, finding a text size that fits a width, decoding a downsampled bitmap, and
 * downloading a remote document to open it. OpenRemoteFile saves the file in a Downloads folder
 * under the app data directory and passes the local path to OpenDownloadedFile. That method picks
 * a file Uri or a FileProvider Uri by API level and starts a chooser. Failures in parsing,
 * decoding and opening come back as null or false.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Webkit;
using Android.Widget;
using AndroidX.Core.Content;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.Geometry;
using Rect = Android.Graphics.Rect;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class StringExtensions
    {
        public static Android.Net.Uri ToUri(this string s)
        {
            try
            {
                // Any exception from parsing yields null, so callers must check the result.
                return Android.Net.Uri.Parse(s);
            }
            catch
            {
                return null;
            }
        }

        public static Size StringSize(this string txt, TextView target)
        {
            Rect bounds = new Rect();
            // GetTextBounds gives the smallest box around the drawn glyphs in pixels, using the
            // target's current font and size.
            target.Paint.GetTextBounds(txt, 0, txt.Length, bounds);
            return new Size(bounds.Width(), bounds.Height());
        }

        public static Size[] StringSizes(this string[] texts, TextView target)
        {
            var sizes = new System.Collections.Generic.List<Size>();
            // Sizes are added in the order visited, each measured with the same target paint.
            texts.ForEachIfNotNull(t =>
            {
                sizes.Add(t.StringSize(target));
            });
            return sizes.ToArray();
        }

        public static Size StringSize(this string txt, EditText target)
        {
            return StringSize(txt, (TextView)target);
        }
        /// <summary>
        /// A throwaway StaticLayout wraps the text at width; the returned width is that given width
        /// and the height covers every wrapped line. padding is passed as extra line spacing, and a
        /// nonzero value also turns on includePad.
        /// </summary>
        public static Size StringSize(this string text, float textSize, int width, int padding = 0, float spacingMultiplier = 1f)
        {
            TextPaint textPaint = new TextPaint();
            textPaint.AntiAlias = true;
            textPaint.TextSize = textSize;

            Android.Text.Layout.Alignment alignment = Android.Text.Layout.Alignment.AlignNormal;
            float spacing = padding;
            bool includePad = padding != 0;

            StaticLayout layout = new StaticLayout(
                text,
                textPaint,
                width,
                alignment,
                spacingMultiplier,
                spacing,
                includePad
            );

            return new Size(layout.Width, layout.Height);
        }
        /// <summary>
        /// Measures like the overload above but with the given typeface and center alignment;
        /// alignment only shifts lines sideways and leaves the height unchanged.
        /// </summary>
        public static Size StringSize(this string text, float textSize, Typeface typeface, int width, int padding = 0, float spacingMultiplier = 1f)
        {
            TextPaint textPaint = new TextPaint();
            textPaint.AntiAlias = true;
            textPaint.TextSize = textSize;
            textPaint.SetTypeface(typeface);

            Android.Text.Layout.Alignment alignment = Android.Text.Layout.Alignment.AlignCenter;
            float spacing = padding;
            bool includePad = padding != 0;

            StaticLayout layout = new StaticLayout(
                text,
                textPaint,
                width,
                alignment,
                spacingMultiplier,
                spacing,
                includePad
            );

            return new Size(layout.Width, layout.Height);
        }

        /// <summary>
        /// MeasureText returns the advance width in pixels as a float, which can differ from the
        /// bounds width that StringSize uses.
        /// </summary>
        public static float StringWidth(this string txt, TextView target)
        {
            return target.Paint.MeasureText(txt);
        }

        /// <summary>
        /// Despite its name this returns full sizes from StringSizes, using the EditText's paint.
        /// </summary>
        public static Size[] StringWidths(this string[] texts, EditText target)
        {
            return texts.StringSizes(target);
        }

        /// <summary>
        /// Gets size the intended text would be if it were to be drawn with the specified typeface, size and desired width/height (limitations)
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="intendedTextSize">Intended size</param>
        /// <param name="font">Intended typeface</param>
        /// <param name="availableWidth">Max width of rectangle</param>
        /// <param name="endSubtractor">The amount to subtract from the font size once the found size is returned (when 0.1f subtractor is used, endSubtractor = 0.5f)</param>
        public static float TextSizeThatFitsWidth(this string text, float intendedTextSize, Typeface font, int availableWidth, float endSubtractor = 0.5f)
        {
            // Lowers the size in 0.1 steps until the measured width fits, then subtracts
            // endSubtractor; for example, intended 20 with a first fit at 18.3 returns 17.8 with
            // the default 0.5.
            float textSize = intendedTextSize;
            bool found = false;
            TextPaint textPaint = new TextPaint();

            textPaint.AntiAlias = true;
            textPaint.SetTypeface(font);

            while (!found)
            {
                textPaint.TextSize = textSize;

                Rect bounds = new Rect();
                textPaint.GetTextBounds(text, 0, text.Length, bounds);

                // The bounds width is passed through Px before it is compared with availableWidth.
                if (bounds.Width().Px() <= availableWidth)
                    found = true;
                else
                    textSize -= 0.1f;
            }

            return textSize - endSubtractor;
        }

        public static Bitmap LoadAndDownSampleBitmap(this string fileName, int sizeDivider)
        {
            try
            {
                BitmapFactory.Options options = new BitmapFactory.Options
                {
                    InJustDecodeBounds = true
                };
                // The bounds are read first; the decode is then sampled down by sizeDivider and
                // resized to the original width and height divided by sizeDivider.
                BitmapFactory.DecodeFile(fileName, options);
                // The first decode, with InJustDecodeBounds set, only fills OutWidth and OutHeight
                // and allocates no pixels.
                int width = options.OutWidth;
                int height = options.OutHeight;
                options.InSampleSize = sizeDivider;
                options.InJustDecodeBounds = false;

                Bitmap bmp = BitmapFactory.DecodeFile(fileName, options);
                // A 4000x3000 file with sizeDivider 4 is decoded sampled and resized to 1000x750;
                // a sizeDivider of 0 throws on the division and returns null from the catch.
                return bmp.Downsize((width / sizeDivider), height / sizeDivider);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static async Task<bool> OpenRemoteFile(this string documentUrl, Android.Content.Context context)
        {
            var service = new ServiceProxy<string>();

            string fileName = System.IO.Path.GetFileName(documentUrl);
            // The file is saved under the last segment of the URL, in a Downloads folder that is
            // created if missing.
            var downloadDirectory = new Java.IO.File(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "Downloads");
            if (!downloadDirectory.Exists())
                downloadDirectory.Mkdir();

            string localFilePath = System.IO.Path.Combine(downloadDirectory.AbsolutePath, fileName);

            var fileDownloaded = await service.GetFile(documentUrl, localFilePath);

            // The file is opened only when GetFile reports success; otherwise false is returned
            // without trying to open it.
            return fileDownloaded &&
                localFilePath.OpenDownloadedFile(context);
        }

        static bool OpenDownloadedFile(this string fileName, Context context)
        {
            try
            {
                Java.IO.File file = new Java.IO.File(fileName);

                if (!file.Exists())
                    return false;

                Intent intent = new Intent(Intent.ActionView);
                // Below API 24 a plain file Uri is used, and its MIME type comes from the
                // extension of that Uri string.
                if ((int)Build.VERSION.SdkInt < 24)
                {
                    Android.Net.Uri apkUri = Android.Net.Uri.FromFile(file);
                    intent.SetDataAndType(apkUri, MimeTypeMap.Singleton.GetMimeTypeFromExtension(MimeTypeMap.GetFileExtensionFromUrl(apkUri.ToString())));
                }
                else
                {
                    // From API 24 the file is shared through a FileProvider content Uri, and these
                    // flags let the receiving app read and write it.
                    intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    intent.AddFlags(ActivityFlags.GrantWriteUriPermission);

                    Android.Net.Uri providerUri = null;
                    try
                    {
                        // Two authorities are tried in turn, the bundle identifier plus
                        // ".fileprovider" and then plus ".provider"; if both fail the method
                        // returns false.
                        providerUri = FileProvider.GetUriForFile(
                            context, Global.AppVersion.BundleIdentifier + ".fileprovider"
                            , file);
                    }
                    catch { }
                    if (providerUri == null)
                    { try { providerUri = FileProvider.GetUriForFile(context, Global.AppVersion.BundleIdentifier + ".provider", file); } catch { } }

                    if (providerUri == null)
                        return false;

                    // Substring(1) drops the leading dot; a file name with no extension makes this
                    // throw, and the outer catch turns that into false.
                    string extension = System.IO.Path.GetExtension(fileName).Substring(1);
                    intent.SetDataAndType(providerUri, MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension));
                }
                // A chooser with this title is always shown, rather than a default app being
                // opened directly.
                context.StartActivity(Intent.CreateChooser(intent, "Åbn dokument"));
                return true;
            }
            catch (System.Exception downloadException)
            {
                downloadException.WriteToConsole();
                return false;
            }
        }
    }
}
