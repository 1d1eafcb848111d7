/*
 * Decodes a byte array into an Android Bitmap, returning null instead of throwing when decoding
 * fails or the array is null.
 */
using System;
using Android.Graphics;
using Debug = System.Diagnostics.Debug;
using Exception = System.Exception;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class ByteExtensions
    {
        public static Bitmap ToBitmap(this byte[] bytes)
        {
            try
            {
                return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

}
