using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;
using System.IO;
using Android.Graphics;
using System.Drawing;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.Media;
using AlreTor.BLL.CurrentPlatform.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Content.Res;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AndroidX.AppCompat.Content.Res;
using Android.Graphics.Drawables;
using Color = Android.Graphics.Color;

#if DEBUG
#endif

namespace AlreTor.BLL.CurrentPlatform
{
    public static class ImageViewExtensions
    {
        private static readonly HashSet<object> heldTargets = new HashSet<object>();
        private static Square.Picasso.Picasso protocolPicasso;

        public static bool HasImage(this ImageView iv)
        {
            return iv.Drawable != null;
        }

        /// <summary>
        /// Sets the width and height of the image.
        /// </summary>
        /// <param name="iv">Image View</param>
        /// <param name="width">Width for the Imageview</param>
        /// <param name="height">Height for the Imageview</param>
        public static void SetSize(this ImageView iv, int width, int height)
        {
            if (null == iv.LayoutParameters)
            {
                return;
            }

            ViewGroup.LayoutParams Parameters = iv.LayoutParameters;
            Parameters.Width = width;
            Parameters.Height = height;

            iv.LayoutParameters = Parameters;
        }

        /// <summary>
        /// Sets the margin of the imageview.
        /// </summary>
        /// <param name="iv">Image View</param>
        /// <param name="left">Left Margin</param>
        /// <param name="top">Top Margin</param>
        /// <param name="right">Right Margin</param>
        /// <param name="bottom">Bottom Margin</param>
        public static void SetMargins(this ImageView iv, int left, int top, int right, int bottom)
        {
            if (null == iv.LayoutParameters)
            {
                return;
            }

            if (iv.LayoutParameters is RelativeLayout.LayoutParams)
            {
                RelativeLayout.LayoutParams Parameters = (RelativeLayout.LayoutParams)iv.LayoutParameters;
                Parameters.LeftMargin = left;
                Parameters.TopMargin = top;
                Parameters.RightMargin = right;
                Parameters.BottomMargin = bottom;

                iv.LayoutParameters = Parameters;

            }
            else if (iv.LayoutParameters is LinearLayout.LayoutParams)
            {
                LinearLayout.LayoutParams Parameters = (LinearLayout.LayoutParams) iv.LayoutParameters;
                Parameters.LeftMargin = left;
                Parameters.TopMargin = top;
                Parameters.RightMargin = right;
                Parameters.BottomMargin = bottom;

                iv.LayoutParameters = Parameters;
                
            }
            else if (iv.LayoutParameters is FrameLayout.LayoutParams)
            {
                FrameLayout.LayoutParams Parameters = (FrameLayout.LayoutParams)iv.LayoutParameters;
                Parameters.LeftMargin = left;
                Parameters.TopMargin = top;
                Parameters.RightMargin = right;
                Parameters.BottomMargin = bottom;

                iv.LayoutParameters = Parameters;

            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Sets the pressed effect for the view
        /// </summary>
        /// <param name="v">The view to make tint</param>
        /// <param name="presset">True if the tint is shoul dbe showed, false if it should be hidden</param>
        public static void SetPressedEffect(this ImageView v, bool presset)
        {
            if (presset)
            {
                v.SetColorFilter(Color.DarkGray, PorterDuff.Mode.Darken);
            }
            else
            {
                v.ClearColorFilter();
            }
        }

        /// <summary>
        /// Sets the pressed effect for the view
        /// </summary>
        /// <param name="v">The view to make tint</param>
        /// <param name="presset">True if the tint is shoul dbe showed, false if it should be hidden</param>
        /// <param name="color">Color of the tint if shown</param>
        public static void SetPressedEffect(this ImageView v, bool presset, Color color)
        {
            if (presset)
            {
                v.SetColorFilter(color, PorterDuff.Mode.Darken);
            }
            else
            {
                v.ClearColorFilter();
            }
        }

        /// <summary>
        /// Apply a tint to the image view
        /// </summary>
        /// <param name="v">The view to tint</param>
        public static void Tint(this ImageView v, Android.Graphics.Color color)
        {
            try
            {
                v.SetColorFilter(color, Android.Graphics.PorterDuff.Mode.SrcIn);
            }
            catch (Exception ex)
            {
                SSLogger.Log("Exception in ImageViewExtensions.Tint: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes a tint to the image view
        /// </summary>
        /// <param name="v">The view to untint</param>
        public static void RemoveTint(this ImageView v)
        {
            try
            {
                v.ClearColorFilter();
            }
            catch (Exception ex)
            {
                SSLogger.Log("Exception in ImageViewExtensions.RemoveTint: " + ex.Message);
            }
        }

        public static byte[] ToByteArray(this ImageView iv)
        {
            return iv.ToByteArray(100);
        }

        public static byte[] ToByteArray(this ImageView iv, int compression)
        {
            if (null == iv)
            {
                return null;
            }

            {
                using (Android.Graphics.Bitmap Bitmap = iv.GetBitmap())
                {
                    MemoryStream ms = new MemoryStream();
                    Bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, compression, ms);

                    return ms.ToArray();
                }
            }
        }

        public static void LoadFromFile(this ImageView iv, string filePath)
        {
            try
            {
                using (Bitmap Bitmap = BitmapFactory.DecodeFile(filePath))
                {
                    iv.SetImageBitmap(Bitmap);
                }
            }
            catch (Exception ex)
            { 
                System.Console.WriteLine("Exception in dk.AlreTor.BLL.CurrentPlatform.ImageViewExtensions.LoadFromFile: {0}", ex.Message);
            }
        }

        public static void Clear(this ImageView iv)
        {
            try
            {
                iv.SetImageDrawable(null);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception in AlreTor.BLL.CurrentPlatform.ImageViewExtensions.Clear: {0}", ex.Message);
            }
        }

        public static void UnloadImage(this ImageView v)
        {
            v.SetImageBitmap(null);
        }

        public static void LoadFromUrl(this ImageView imgv, string strUrl, Action completeAction, Action failureAction)
        {
            try
            {
                // Down Load Image and Show It in ImageView
                Java.Net.URL Url = new Java.Net.URL(strUrl);
                var bmp = BitmapFactory.DecodeStream(Url.OpenConnection().InputStream);

                Handler mainLoop = new Handler(Looper.MainLooper);
                mainLoop.Post(() =>
                {
                    imgv.SetImageBitmap(bmp);
                    if (completeAction != null)
                    {
                        completeAction();
                    }
                });
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception in TALTENEXFodbold_Android.AndroidViewExtensions.LoadFromUrl: {0}", ex.Message);
                if (failureAction != null)
                {
                    failureAction();
                }
            }
        }

        public static bool PlayGifFromFile(this Android.Widget.ImageView imageView, string filePath, out Android.Graphics.Drawables.AnimatedImageDrawable animatedImage)
        {
            animatedImage = null;

            if (VersionUtils.AndroidSdk.Check(VersionUtils.Api.PIE))
            {
                if (File.Exists(filePath))
                {
                    var source = Android.Graphics.ImageDecoder.CreateSource(imageView.Context.ContentResolver, filePath.EnsurePrefix("file://").ToUri());
                    var decodedDrawable = Android.Graphics.ImageDecoder.DecodeDrawable(source, new AlreTor.BLL.CurrentPlatform.Graphics.ImageHeaderDecodedListener());
                    if (null != decodedDrawable)
                    {
                        imageView.SetImageDrawable(decodedDrawable);

                        Android.Graphics.Drawables.AnimatedImageDrawable decodedAnimation = decodedDrawable as AnimatedImageDrawable;
                        if (null != decodedAnimation)
                        {
                            animatedImage = decodedAnimation;
                            decodedAnimation.Start();
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        public static bool PlayGifFromFile(this Android.Widget.ImageView imageView, string filePath, int preferredWidth, out Android.Graphics.Drawables.AnimatedImageDrawable animatedImage)
        {
            animatedImage = null;

            if (VersionUtils.AndroidSdk.Check(VersionUtils.Api.PIE))
            {
                if (File.Exists(filePath))
                {
                    var source = Android.Graphics.ImageDecoder.CreateSource(imageView.Context.ContentResolver, filePath.EnsurePrefix("file://").ToUri());
                    var decodedDrawable = Android.Graphics.ImageDecoder.DecodeDrawable(source, new AlreTor.BLL.CurrentPlatform.Graphics.ImageHeaderDecodedListener(preferredWidth));
                    if (null != decodedDrawable)
                    {
                        imageView.SetImageDrawable(decodedDrawable);

                        Android.Graphics.Drawables.AnimatedImageDrawable decodedAnimation = decodedDrawable as AnimatedImageDrawable;
                        if (null != decodedAnimation)
                        {
                            animatedImage = decodedAnimation;
                            decodedAnimation.Start();
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        public static bool PlayGifFromBytes(this Android.Widget.ImageView imageView, byte[] bytes, int preferredWidth, out Android.Graphics.Drawables.AnimatedImageDrawable animatedImage)
        {
            animatedImage = null;

            if (bytes == null)
            {
                return false;
            }

            if (bytes.Length == 0)
            {
                return false;
            }

            try
            {
                if (VersionUtils.AndroidSdk.Check(VersionUtils.Api.S))
                {
                    var contentResolver = imageView.Context.ContentResolver;
                    var source = Android.Graphics.ImageDecoder.CreateSource(bytes);
                    var decodedDrawable = Android.Graphics.ImageDecoder.DecodeDrawable(source, new AlreTor.BLL.CurrentPlatform.Graphics.ImageHeaderDecodedListener(preferredWidth));
                    if (null != decodedDrawable)
                    {
                        imageView.SetImageDrawable(decodedDrawable);
                        Android.Graphics.Drawables.AnimatedImageDrawable decodedAnimation = decodedDrawable as AnimatedImageDrawable;
                        if (null != decodedAnimation)
                        {
                            animatedImage = decodedAnimation;
                            decodedAnimation.Start();
                        }

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return false;
        }

        public static bool PlayGifFromBytes(this Android.Widget.ImageView imageView, byte[] bytes, out Android.Graphics.Drawables.AnimatedImageDrawable animatedImage)
        {
            animatedImage = null;

            if (bytes == null)
            {
                return false;
            }

            if (bytes.Length == 0)
            {
                return false;
            }

            try
            {
                if (VersionUtils.AndroidSdk.Check(VersionUtils.Api.S))
                {
                    var contentResolver = imageView.Context.ContentResolver;
                    var source = Android.Graphics.ImageDecoder.CreateSource(bytes);
                    var decodedDrawable = Android.Graphics.ImageDecoder.DecodeDrawable(source, new AlreTor.BLL.CurrentPlatform.Graphics.ImageHeaderDecodedListener());
                    if (null != decodedDrawable)
                    {
                        imageView.SetImageDrawable(decodedDrawable);
                        Android.Graphics.Drawables.AnimatedImageDrawable decodedAnimation = decodedDrawable as AnimatedImageDrawable;
                        if (null != decodedAnimation)
                        {
                            animatedImage = decodedAnimation;
                            decodedAnimation.Start();
                        }

                        return true;
                    }
                }

            }
            catch (Exception e)
            {

                return false;
            }

            return false;
        }

        public static bool PlayGifFromUri(this Android.Widget.ImageView imageView, Android.Net.Uri uri, int preferredWidth)
        {
            try
            {
                var glideResult = Bumptech.Glide.Glide.With(imageView.Context).Load(uri).Into(imageView);
                if (null != glideResult)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        public static bool PlayGifFromUri(this Android.Widget.ImageView imageView, Android.Net.Uri uri)
        {
            try
            {
                var glideResult = Bumptech.Glide.Glide.With(imageView.Context).Load(uri).Into(imageView);
                if (null != glideResult)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        public static void LoadImageResource(this ImageView v, Context context, int res)
        {
            v.LoadImageResource(context, res, false);
        }

        public static void LoadImageResource(this ImageView v, Context context, int res, bool fit)
        {
            try
            {
                if (fit)
                    Square.Picasso.Picasso.Get()
                        .Load(res)
                        .Fit()
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
                else
                    Square.Picasso.Picasso.Get()
                        .Load(res)
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadImageResource -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadFromUriCached(this ImageView v, Context context, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType, Action onSuccess, Action<Exception> onError)
        {
            try
            {
                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                    {
                        Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Fit()
                        .CenterCrop()
                        .Into(v, onSuccess, onError);
                    }
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                    {
                        Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Fit()
                        .CenterInside()
                        .Into(v, onSuccess, onError);
                    }
                    else
                    {
                        Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Fit()
                        .Into(v, onSuccess, onError);
                    }
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                    {
                        Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .CenterCrop()
                                .Into(v, onSuccess, onError);
                    }
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                    {
                        Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .CenterInside()
                                .Into(v, onSuccess, onError);
                    }
                    else
                    {
                        Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Into(v, onSuccess, onError);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
                onError?.Invoke(ex);
            }
        }

        public static void LoadImageResource(this ImageView v, Context context, int res, bool fit, ImageView.ScaleType scaleType)
        {
            try
            {
                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadImageResource -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static Square.Picasso.Picasso LoadImageResource(this ImageView v, Context context, int res, bool fit, ImageView.ScaleType scaleType, bool cached, bool stored)
        {
            try
            {
                var picasso = Square.Picasso.Picasso.Get();
                var requestCreator = picasso.Load(res);

                if (fit)
                {
                    requestCreator = requestCreator.Fit();
                }

                if (scaleType == ImageView.ScaleType.CenterCrop)
                {
                    requestCreator = requestCreator.CenterCrop();
                }

                if (scaleType == ImageView.ScaleType.CenterInside)
                {
                    requestCreator = requestCreator.CenterInside();
                }

                if (!cached && !stored)
                {
                    requestCreator = requestCreator.MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore);
                }
                else if (!cached)
                {
                    requestCreator = requestCreator.MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache);
                }
                else if (!stored)
                {
                    requestCreator = requestCreator.MemoryPolicy(Square.Picasso.MemoryPolicy.NoStore);
                }

                requestCreator.Into(v);

                return picasso;
            }
            catch (Exception ex)
            { 
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadImageResource -> {1}", ex.GetType().Name, ex.Message);
                return null;
            }
        }

        public static void LoadImageResource(this ImageView v, Context context, int res, bool fit, ImageView.ScaleType scaleType, Action<bool> doneAction)
        {
            try
            {
                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadImageResource -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadImageResource(this ImageView v, Context context, int res, bool fit, bool fade, ImageView.ScaleType scaleType)
        {
            if (fade)
            {
                LoadImageResource(v, context, res, fit, scaleType);
                return;
            }

            try
            {
                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .NoFade()
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .NoFade()
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .Fit()
                            .NoFade()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .CenterCrop()
                            .NoFade()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .CenterInside()
                            .NoFade()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(res)
                            .NoFade()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadImageResource -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadImageResource(this ImageView v, Context context, int res, Size size, ImageView.ScaleType scaleType)
        {
            try
            {
                if (scaleType == ImageView.ScaleType.CenterCrop)
                    Square.Picasso.Picasso.Get()
                        .Load(res)
                        .Resize(size.Width, size.Height)
                        .CenterCrop()
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
                else if (scaleType == ImageView.ScaleType.CenterInside)
                    Square.Picasso.Picasso.Get()
                        .Load(res)
                        .Resize(size.Width, size.Height)
                        .CenterInside()
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
                else
                    Square.Picasso.Picasso.Get()
                        .Load(res)
                        .Resize(size.Width, size.Height)
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadImageResource -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadImageResource(this ImageView v, Context context, string resName, bool fit, ImageView.ScaleType scaleType)
        {
            try
            {
                int imgId = context.Resources.GetIdentifier(resName.ToLower(), "drawable", context.PackageName);

                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(imgId)
                            .Fit()
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(imgId)
                            .Fit()
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(imgId)
                            .Fit()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(imgId)
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(imgId)
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(imgId)
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadImageResource -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, bool fit)
        {
            try
            {
                if (fit)
                    Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Fit()
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
                else
                    Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType)
        {
            try
            {
                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadFromUriCached(this ImageView v, Context context, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType)
        {
            try
            {
                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .CenterCrop()
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .CenterInside()
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .Into(v);
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .CenterCrop()
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .CenterInside()
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Into(v);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUriCached -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri)
        {
            try
            {
                Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Fit()
                        .CenterInside()
                        .Into(v);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadFromUri(this ImageView v, Android.Net.Uri uri, Action<bool> doneAction, Action<bool> errorAction)
        {
            try
            {
                Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Fit()
                        .CenterInside()
                        .Into(v, () => { doneAction?.Invoke(true); }, (e) => { errorAction?.Invoke(false); });
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri)
        {
            LoadFromUri(v, v.Context, uri);
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, Drawable placeholder)
        {
            try
            {
                Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Fit()
                        .CenterInside()
                        .Placeholder(placeholder)
                        .Into(v);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, Drawable placeholder)
        {
            LoadFromUri(v, v.Context, uri, placeholder);
        }

        public static void LoadFromUriNoCache(this ImageView v, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType)
        {
            try
            {
                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Into(v);
                }
            }
            catch (Exception ex)
            {
                SSLogger.Log("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImageNoCache(this ImageView v, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType)
        {
            LoadFromUriNoCache(v, uri, fit, scaleType);
        }

        /// <summary>
        /// Loads an image from URI.
        /// </summary>
        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType, Action<bool> doneAction)
        {
            try
            {
                var isSSImageView = v as ISSImageView;
                bool shouldForceCaching = isSSImageView != null && isSSImageView.ForceStillImageCaching;

                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .CenterCrop()
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .CenterCrop()
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .CenterInside()
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .CenterInside()
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                    else
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .CenterCrop()
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .CenterCrop()
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .CenterInside()
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .CenterInside()
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                    else
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType, Action<bool> doneAction)
        {
            v.LoadFromUri(v.Context, uri, fit, scaleType, doneAction);
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType, Drawable placeholder)
        {
            try
            {
                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Placeholder(placeholder)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Placeholder(placeholder)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Fit()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Placeholder(placeholder)
                            .Into(v);
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .CenterCrop()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Placeholder(placeholder)
                            .Into(v);
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .CenterInside()
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Placeholder(placeholder)
                            .Into(v);
                    else
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                            .Placeholder(placeholder)
                            .Into(v);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType, Drawable placeholder)
        {
            v.LoadFromUri(v.Context, uri, fit, scaleType, placeholder);
        }

        /// <summary>
        /// Loads an image from URI.
        /// </summary>
        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType, Drawable placeholder, Action<bool> doneAction)
        {
            try
            {
                var isSSImageView = v as ISSImageView;
                bool shouldForceCaching = isSSImageView != null && isSSImageView.ForceStillImageCaching;

                if (fit)
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .CenterCrop()
                                .Placeholder(placeholder)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .CenterCrop()
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Placeholder(placeholder)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .CenterInside()
                                .Placeholder(placeholder)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .CenterInside()
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Placeholder(placeholder)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                    else
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .Placeholder(placeholder)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Fit()
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Placeholder(placeholder)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                }
                else
                {
                    if (scaleType == ImageView.ScaleType.CenterCrop)
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                   .Load(uri)
                                   .CenterCrop()
                                   .Placeholder(placeholder)
                                   .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                   .Load(uri)
                                   .CenterCrop()
                                   .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                   .Placeholder(placeholder)
                                   .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                    else if (scaleType == ImageView.ScaleType.CenterInside)
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                   .Load(uri)
                                   .CenterInside()
                                   .Placeholder(placeholder)
                                   .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                   .Load(uri)
                                   .CenterInside()
                                   .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                   .Placeholder(placeholder)
                                   .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                    else
                    {
                        if (shouldForceCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Placeholder(placeholder)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Placeholder(placeholder)
                                .Into(v, () => { doneAction?.Invoke(true); }, (e) => { doneAction?.Invoke(false); });
                        }
                    }
                } 
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType, Drawable placeholder, Action<bool> doneAction)
        {
            v.LoadFromUri(v.Context, uri, fit, scaleType, placeholder, doneAction);
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, bool fit, ImageView.ScaleType scaleType)
        {
            v.LoadFromUri(null, uri, fit, scaleType, null, null);
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, Size size, ImageView.ScaleType scaleType)
        {
            LoadFromUri(v, context, uri, null, size, scaleType);
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, Drawable placeholder, Size size, ImageView.ScaleType scaleType)
        {
            try
            {
                if (scaleType == ImageView.ScaleType.CenterCrop)
                    Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Resize(size.Width, size.Height)
                        .CenterCrop()
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Placeholder(placeholder)
                        .Into(v);
                else if (scaleType == ImageView.ScaleType.CenterInside)
                    Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Resize(size.Width, size.Height)
                        .CenterInside()
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Placeholder(placeholder)
                        .Into(v);
                else
                    Square.Picasso.Picasso.Get()
                        .Load(uri)
                        .Resize(size.Width, size.Height)
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Placeholder(placeholder)
                        .Into(v);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, Size size, ImageView.ScaleType scaleType)
        {
            v.LoadFromUri(v.Context, uri, size, scaleType);
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, Drawable placeholder, Size size, ImageView.ScaleType scaleType)
        {
            v.LoadFromUri(v.Context, uri, placeholder, size, scaleType);
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, GeometricDimension autoSize)
        {
            try
            {
                switch (autoSize)
                {
                    case GeometricDimension.Width:
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Resize(0, v.Height)
                            .Into(v);
                        break;
                    case GeometricDimension.Height:
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Resize(v.Width, 0)
                            .Into(v);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, GeometricDimension autoSize)
        {
            v.LoadFromUri(v.Context, uri, autoSize);
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, GeometricDimension autoSize, Action onSuccess, Action<Exception> onError)
        {
            Console.WriteLine("ImageViewExtensions.LoadFromUri with autosize -> " + uri.ToString());

            try
            {
                switch (autoSize)
                {
                    case GeometricDimension.Width:
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Resize(0, v.Height)
                            .Into(v, onSuccess, onError);
                        break;
                    case GeometricDimension.Height:
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Resize(v.Width, 0)
                            .Into(v, onSuccess, onError);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, GeometricDimension autoSize, Action onSuccess, Action<Exception> onError)
        {
            v.LoadFromUri(v.Context, uri, autoSize, onSuccess, onError);
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, GeometricDimension autoSize, Action onSuccess, Action<Exception> onError, Action<Exception> onException)
        {
            try
            {
                switch (autoSize)
                {
                    case GeometricDimension.Width:
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Resize(0, v.Height)
                            .Into(v, onSuccess, onError);
                        break;
                    case GeometricDimension.Height:
                        Square.Picasso.Picasso.Get()
                            .Load(uri)
                            .Resize(v.Width, 0)
                            .Into(v, onSuccess, onError);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
                if (onException != null)
                {
                    onException(ex);
                }
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, GeometricDimension autoSize, Action onSuccess, Action<Exception> onError, Action<Exception> onException)
        {
            v.LoadFromUri(v.Context, uri, autoSize, onSuccess, onError, onException);
        }

        public static void LoadFromUri(this ImageView v, Context context, Android.Net.Uri uri, GeometricDimension autoSize, bool noCaching, Action onSuccess, Action<Exception> onError, Action<Exception> onException)
        {
            try
            {
                switch (autoSize)
                {
                    case GeometricDimension.Width:
                        if (noCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Resize(0, v.Height)
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(v, onSuccess, onError);
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Resize(0, v.Height)
                                .Into(v, onSuccess, onError);
                        }
                        break;
                    case GeometricDimension.Height:
                        if (noCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Resize(v.Width, 0)
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(v, onSuccess, onError);
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Resize(v.Width, 0)
                                .Into(v, onSuccess, onError);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
                if (onException != null)
                {
                    onException(ex);
                }
            }
        }

        public static void SetImage(this ImageView v, Android.Net.Uri uri, GeometricDimension autoSize, bool noCaching, Action onSuccess, Action<Exception> onError, Action<Exception> onException)
        {
            v.LoadFromUri(v.Context, uri, autoSize, noCaching, onSuccess, onError, onException);
        }

        public static void SetImageReference(this Android.Widget.ImageView iv, ImageReference reference)
        {
            if (null == reference)
            {
                iv.SetImageBitmap(null);
                return;
            }

            var circleImageView = iv as FDKCircularImageView;
            if (circleImageView != null)
            {
                circleImageView.SourceReference = reference;
                if (circleImageView.InspectionTitle.HasCharacters())
                {
                    circleImageView.AllowInspection();
                }
            }

            switch (reference.Type)
            {
                case ImageReference.ReferenceType.NativeImage:
                    var nativeBitmap = reference.Reference as Android.Graphics.Bitmap;
                    if (nativeBitmap != null)
                    {
                        iv.SetImageBitmap(nativeBitmap);
                    }
                    break;
                case ImageReference.ReferenceType.RemoteUrl:
                    if(reference.PlaceholderImageResource.HasVisibleCharacters())
                    {
                        var placeholderDrawable = SSLib.AppResources.GetImageDrawable(reference.PlaceholderImageResource);
                        SSLib.AppResources.SetImage(iv, (string)reference.Reference, placeholderDrawable);
                    }
                    else
                    {
                        SSLib.AppResources.SetImage(iv, (string)reference.Reference);
                    }                    
                    break;
                case ImageReference.ReferenceType.EmbeddedResource:
                    if (reference.TintColor != null)
                    {
                        SSLib.AppResources.SetImageFromResource(iv, reference.Reference, reference.TintColor.NativeColor());
                    }
                    else
                    {
                        SSLib.AppResources.SetImageFromResource(iv, reference.Reference);
                    }
                    break;
                case ImageReference.ReferenceType.DrawableReference:
                    break;
            }
        }

        public static void SetImageReference(this Android.Widget.ImageView iv, ImageReference reference, Size size)
        {
            if (null == reference)
            {
                iv.SetImageBitmap(null);
                return;
            }

            var circleImageView = iv as FDKCircularImageView;
            if (circleImageView != null)
            {
                circleImageView.SourceReference = reference;
            }

            switch (reference.Type)
            {
                case ImageReference.ReferenceType.NativeImage:
                    var nativeBitmap = reference.Reference as Android.Graphics.Bitmap;
                    if (nativeBitmap != null)
                    {
                        iv.SetImageBitmap(nativeBitmap);
                    }
                    break;
                case ImageReference.ReferenceType.RemoteUrl:
                    if (reference.PlaceholderImageResource.HasVisibleCharacters())
                    {
                        var placeholderDrawable = SSLib.AppResources.GetImageDrawable(reference.PlaceholderImageResource);
                        SSLib.AppResources.SetImage(iv, (string)reference.Reference, placeholderDrawable, size);
                    }
                    else
                    {
                        SSLib.AppResources.SetImage(iv, (string)reference.Reference, null, size);
                    }
                    break;
                case ImageReference.ReferenceType.EmbeddedResource:
                    if (reference.TintColor != null)
                    {
                        SSLib.AppResources.SetImageFromResource(iv, reference.Reference, reference.TintColor.NativeColor());
                    }
                    else
                    {
                        SSLib.AppResources.SetImageFromResource(iv, reference.Reference);
                    }
                    break;
                case ImageReference.ReferenceType.DrawableReference:
                    break;
            }
        }

        public static bool SetResourceImageWithTint(this Android.Widget.ImageView iv, string name, Color tintColor)
        {
            int resId = SSLib.AppResources.GetImageResource(name);
            if(resId > 0)
            {
                iv.SetImageResource(resId);
                iv.Tint(tintColor);
            }

            return resId > 0;
        }

        public static bool SetResourceImage(this Android.Widget.ImageView iv, string name)
        {
            int resId = SSLib.AppResources.GetImageResource(name);
            if (resId > 0)
            {
                iv.SetImageResource(resId);
            }

            return resId > 0;
        }

        public static bool SetResourceImageWithBlackTint(this Android.Widget.ImageView iv, string name)
        {
            return iv.SetResourceImageWithTint(name, Color.Black);
        }

        public static bool SetResourceImageWithWhiteTint(this Android.Widget.ImageView iv, string name)
        {
            return iv.SetResourceImageWithTint(name, Color.White);
        }

        public static void LoadFromUriInBackground(this ImageView v, Context context, Android.Net.Uri uri, GeometricDimension autoSize, bool noCaching, Action<bool> onComplete, Action<Exception> onException)
        {
            AlreTor.BLL.CurrentPlatform.PicassoLib.PicassoTarget target = null;
            bool done = false;
            var complete = onComplete;
            onComplete = (loaded) =>
            {
                done = true;
                heldTargets.Remove(target);
                complete?.Invoke(loaded);
            };

            try
            {
                switch (autoSize)
                {
                    case GeometricDimension.Width:
                        if (noCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Resize(0, v.Height)
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(target = new AlreTor.BLL.CurrentPlatform.PicassoLib.PicassoTarget((Bitmap bmp, Square.Picasso.Picasso.LoadedFrom loadedFrom) =>
                                     {
                                         if(null != bmp)
                                         {
                                             v.SetImageBitmap(bmp);
                                         }

                                         if (onComplete != null)
                                         {
                                             onComplete(null != bmp);
                                         }
                                     }, (drw, e) =>
                                     {
                                         Console.WriteLine("Failed");
                                         if(onComplete != null)
                                         {
                                             onComplete(false);
                                         }
                                     }));
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Resize(0, v.Height)
                                .Into(target = new AlreTor.BLL.CurrentPlatform.PicassoLib.PicassoTarget((Bitmap bmp, Square.Picasso.Picasso.LoadedFrom loadedFrom) =>
                                     {
                                         if (null != bmp)
                                         {
                                             v.SetImageBitmap(bmp);
                                         }

                                         if (onComplete != null)
                                         {
                                             onComplete(null != bmp);
                                         }
                                     }, (drw, e) =>
                                     {
                                         Console.WriteLine("Failed");
                                         if (onComplete != null)
                                         {
                                             onComplete(false);
                                         }
                                     }));
                        }
                        break;
                    case GeometricDimension.Height:
                        if (noCaching)
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Resize(v.Width, 0)
                                .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                                .Into(target = new AlreTor.BLL.CurrentPlatform.PicassoLib.PicassoTarget((Bitmap bmp, Square.Picasso.Picasso.LoadedFrom loadedFrom) =>
                                     {
                                         if (null != bmp)
                                         {
                                             v.SetImageBitmap(bmp);
                                         }

                                         if (onComplete != null)
                                         {
                                             onComplete(null != bmp);
                                         }
                                     }, (drw, e) =>
                                     {
                                         Console.WriteLine("Failed");
                                         if (onComplete != null)
                                         {
                                             onComplete(false);
                                         }
                                     }));
                        }
                        else
                        {
                            Square.Picasso.Picasso.Get()
                                .Load(uri)
                                .Resize(v.Width, 0)
                                .Into(target = new AlreTor.BLL.CurrentPlatform.PicassoLib.PicassoTarget((Bitmap bmp, Square.Picasso.Picasso.LoadedFrom loadedFrom) =>
                                     {
                                         if (null != bmp)
                                         {
                                             v.SetImageBitmap(bmp);
                                         }

                                         if (onComplete != null)
                                         {
                                             onComplete(null != bmp);
                                         }
                                     }, (drw, e) =>
                                     {
                                         Console.WriteLine("Failed");
                                         if (onComplete != null)
                                         {
                                             onComplete(false);
                                         }
                                     }));
                        }
                        break;
                }

                if (!done)
                {
                    heldTargets.Add(target);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
                if (onException != null)
                {
                    onException(ex);
                }
            }
        }

        public static void LoadFromUriUsingProtocol(this ImageView v, Context context, Square.OkHttp3.Protocol protocol, Android.Net.Uri uri, bool fit)
        {
            try
            {
                if (null == protocolPicasso)
                {
                    var client = new Square.OkHttp3.OkHttpClient.Builder()
                                                        .Protocols(new List<Square.OkHttp3.Protocol> { Square.OkHttp3.Protocol.Http11 })
                                                        .Build();

                    protocolPicasso = new Square.Picasso.Picasso.Builder(context)
                                                    .Downloader(new Square.Picasso.OkHttp3Downloader(client))
                                                    .Build();
                }

                var picasso = protocolPicasso;


                if (fit)
                    picasso.Load(uri)
                        .Fit()
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
                else
                    picasso.Load(uri)
                        .MemoryPolicy(Square.Picasso.MemoryPolicy.NoCache, Square.Picasso.MemoryPolicy.NoStore)
                        .Into(v);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromUri -> {1}", ex.GetType().Name, ex.Message);
            }
        }

        public static void LoadFromUriUsingProtocolHttp11(this ImageView v, Context context, Android.Net.Uri uri, bool fit)
        {
            LoadFromUriUsingProtocol(v, context, Square.OkHttp3.Protocol.Http11, uri, fit);
        }

        public static void LoadFromUriUsingProtocolHttp2(this ImageView v, Context context, Android.Net.Uri uri, bool fit)
        {
            LoadFromUriUsingProtocol(v, context, Square.OkHttp3.Protocol.Http2, uri, fit);
        }

        public static void LoadFromUriUsingProtocolSpdy3(this ImageView v, Context context, Android.Net.Uri uri, bool fit)
        {
            LoadFromUriUsingProtocol(v, context, Square.OkHttp3.Protocol.Spdy3, uri, fit);
        }

        public static void LoadFromResource(this ImageView v, Context context, int imageRes, GeometricDimension autoSize, Action onSuccess, Action<Exception> onError, Action<Exception> onException)
        {
            try
            {
                switch (autoSize)
                {
                    case GeometricDimension.Width:
                        Square.Picasso.Picasso.Get()
                            .Load(imageRes)
                            .Resize(0, v.Height)
                            .Into(v, onSuccess, onError);
                        break;
                    case GeometricDimension.Height:
                        Square.Picasso.Picasso.Get()
                            .Load(imageRes)
                            .Resize(v.Width, 0)
                            .Into(v, onSuccess, onError);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromResource -> {1}", ex.GetType().Name, ex.Message);
                if (onException != null)
                {
                    onException(ex);
                }
            }
        }

        public static void LoadFromResource(this ImageView v, Context context, int imageRes, GeometricDimension calculateAspectDimension, float aspectMultiplier, Action onSuccess, Action<Exception> onError, Action<Exception> onException)
        {
            try
            {
                switch (calculateAspectDimension)
                {
                    case GeometricDimension.Width:
                        Square.Picasso.Picasso.Get()
                            .Load(imageRes)
                            .Resize((v.Height * aspectMultiplier).Ceilinged().ToInt(), v.Height)
                            .Into(v, onSuccess, onError);
                        break;
                    case GeometricDimension.Height:
                        Square.Picasso.Picasso.Get()
                            .Load(imageRes)
                            .Resize(v.Width, (v.Width * aspectMultiplier).Ceilinged().ToInt())
                            .Into(v, onSuccess, onError);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception ({0}) in ImageViewExtensions.LoadFromResource -> {1}", ex.GetType().Name, ex.Message);
                if (onException != null)
                {
                    onException(ex);
                }
            }
        }

        public static void SetImageDrawableFromResource(this ImageView v, int res)
        {
            v.SetImageDrawable(AppCompatResources.GetDrawable(v.Context, res));
        }

        public static void SetImageDrawableFromResource(this ImageView v, int res, ImageView.ScaleType scaleType)
        {
            if (scaleType == ImageView.ScaleType.CenterCrop)
            {
                Square.Picasso.Picasso.Get()
                        .Load(res)
                        .Fit()
                        .CenterCrop()
                        .Into(v);
                return;
            }
            else if (scaleType == ImageView.ScaleType.CenterInside)
            {
                Square.Picasso.Picasso.Get()
                        .Load(res)
                        .Fit()
                        .CenterInside()
                        .Into(v);
                return;
            }

            v.SetImageDrawableFromResource(res);
        }
    }
}
