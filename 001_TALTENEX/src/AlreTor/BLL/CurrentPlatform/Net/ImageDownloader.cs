/*
 * Downloads through DataDownloader and decodes the received bytes into an Android Bitmap, or wraps
 * a bitmap already in memory.
 */
using System;
using Android.Graphics;

namespace AlreTor.BLL.CurrentPlatform.Net
{
    public class ImageDownloader : AlreTor.BLL.Net.DataDownloader
    {
        private Bitmap image;
        public Bitmap Image { get { return image; } }

        public ImageDownloader(string url) : base(url)
        {
        }

        public ImageDownloader(string url, string id) : base(url, id)
        {
        }

        public ImageDownloader(string url, int retryMax) : base(url, retryMax)
        {
        }

        public ImageDownloader(string url, string id, int retryMax) : base(url, id, retryMax)
        {
        }

        /// <summary>
        /// Wraps an existing bitmap without a URL; Image returns it directly.
        /// </summary>
        public ImageDownloader(Bitmap image) : base(null)
        {
            this.image = image;            
        }

        protected override void DataDownloaded()
        {
            try
            {
                // If decoding throws, the exception is swallowed and Image keeps its earlier
                // value.
                image = BitmapFactory.DecodeByteArray(data, 0, data.Length);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disposes the native bitmap and clears Image; any exception is caught, so cleanup does
        /// not throw.
        /// </summary>
        public override void CleanUp()
        {
            try
            {
                image?.Dispose();
                image = null;
            }
            catch (Exception)
            {
            }
        }
    }
}
