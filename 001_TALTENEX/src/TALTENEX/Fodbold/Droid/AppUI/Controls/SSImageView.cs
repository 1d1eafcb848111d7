/*
 * Shows a remote image in an Android ImageView and reports the result through callback properties.
 * A .gif URL goes to animated decoding, and any other URL goes to a still-image loader. On API 31+
 * the GIF bytes are downloaded first and may be kept in a per-view slot or in the process-wide
 * GifCache before decoding. SSImageViewCompatLayout creates one child in its constructor: an
 * SSImageView above SDK 25, or a legacy GifImageView at SDK 25 and below. It then routes SetImage,
 * StopAnimation and the callbacks to that child.
 */
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.Utilities;
using Square.Picasso;
using System;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Animation;
using PicassoLib = AlreTor.BLL.CurrentPlatform.PicassoLib;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
	/// <summary>
	/// GIFs are decoded from memory on API 31+ and from the URL on API 26-30. Below API 26 no GIF
	/// decode path runs, so the placeholder is shown instead.
	/// </summary>
	public class SSImageView : ImageView, ISSImageView
	{
		public Bitmap Image { get; private set; }
		public Size ImageSize { get; private set; } = Size.Empty;
		public bool FitImageSize { get; set; } = true;
		
		/// <summary>
		/// Set only by the API 31+ byte decode path, which is the one StopAnimation can stop.
		/// </summary>
		private AnimatedImageDrawable _animatedImage;
		/// <summary>
		/// Kept from the latest SetImage call so that a failed GIF decode can fall back to it; a
		/// null value clears the view.
		/// </summary>
		private Drawable _placeholder;

		public Action<bool> OnDownloadComplete { get; set; }
		public Action<bool> OnDidSetImage { get; set; }
		public float StaticImageAspectRatio { get; private set; }
		public Action<float> OnStaticImageAspectRatioCalculated { get; set; }
		
		public bool ForceStillImageCaching { get; set; }
		
		/// <summary>
		/// Decode width used while the view is unmeasured (MeasuredWidth is 0); a value of 0 or
		/// less turns width fitting off.
		/// </summary>
		public int FallbackDecodedGifImageWidth { get; set; } = Screen.Width;

		public GifCachingStrategy GifCaching { get; set; } = GifCachingStrategy.CacheAll;
		/// <summary>
		/// Slot for CacheSingle; a failed download leaves the previous URL and bytes in place.
		/// </summary>
		private (string url, byte[] data) _gifCacheSingle;
		
		/// <summary>
		/// Process-wide GIF byte store keyed by URL, shared by every SSImageView and created lazily
		/// on the first Instance access.
		/// </summary>
		public class GifCache : ObjectStorage<(byte[] data, DateTime TimeoutTime)>
		{
			public new static GifCache Instance => GetInstance();

			private static GifCache? instance = null;
			
			private GifCache() {
			}

			public static GifCache GetInstance()
			{
				if (instance == null)
				{
					instance = new GifCache();
				}
				
				return instance;
			}
			
			public new static bool HasInstance => instance != null;
			
			/// <summary>
			/// Returns null for unknown URLs and evicts entries whose data is null or whose timeout
			/// has passed, so callers only receive usable bytes.
			/// </summary>
			public byte[]? Read(string url)
			{
				if (!Store.ContainsKey(url))
				{
					return null;
				}
				
				var (data, timeoutTime) = Get(url);
				
				if (data == null || DateTime.Now > timeoutTime)
				{
					Remove(url);
					return null;
				}
				
				return data;
			}

			/// <summary>
			/// Entries get DateTime.MaxValue as their timeout, so Read never expires them by time.
			/// </summary>
			public void Write(string url, byte[] data)
			{
				Set(url, (data, DateTime.MaxValue));
			}
		}
		
		public enum GifCachingStrategy
		{
			CacheNone,
			CacheSingle,
			CacheAll
		}
		
		public SSImageView(Android.Content.Context context) : base(context)
		{

		}
		
		public void SetImage(string url)
		{
			SetImage(url, null);
		}
		
		/// <summary>
		/// GIF URLs use the placeholder only when decoding fails; still URLs hand a non-null
		/// placeholder to the loader.
		/// </summary>
		public void SetImage(string url, Drawable placeholder)
		{
			_placeholder = placeholder;

			if (url.IsGif())
			{
				LoadGif(url);
			}
			else
			{
				System.SSLogger.Log($"SSImageView.SetImage (still) -- T: {DateTime.Now.FormatTimeHHMMSS()} -- " +
					$"URL: {url} -- Cached: {ForceStillImageCaching}");
				
				if (_placeholder != null)
				{
					this.SetImage(url.ToUri(), true, GetScaleType(), _placeholder, (bool success) =>
					{
						OnStillImageSet(success);
					});
				}
				else
				{
					this.SetImage(url.ToUri(), true, GetScaleType(), (bool success) =>
					{
						OnStillImageSet(success);
					});
				}
			}
		}

		/// <summary>
		/// The aspect ratio is updated only for successful loads with positive intrinsic sizes, so
		/// zero sizes never reach MathUtils.AspectRatio. OnDidSetImage fires in every case with the
		/// success flag.
		/// </summary>
		private void OnStillImageSet(bool success)
		{
			var drawable = this.Drawable;
			if (success && drawable != null && drawable.IntrinsicWidth > 0 && drawable.IntrinsicHeight > 0)
			{
				StaticImageAspectRatio = MathUtils.AspectRatio(drawable.IntrinsicHeight, drawable.IntrinsicWidth);
				OnStaticImageAspectRatioCalculated?.Invoke(StaticImageAspectRatio);
			}

			OnDidSetImage?.Invoke(success);
		}

		public void StopAnimation()
		{
			// AnimatedImageDrawable exists only from API 28, which is why this version guard is
			// needed.
			if (VersionUtils.AndroidSdk.Check(28))
			{
				_animatedImage?.Stop();
			}
		}

		/// <summary>
		/// Bytes are fetched only on API 31+; on older levels bytes stays null and decoding uses
		/// the URL. Being async void, the only completion signal is OnDidSetImage.
		/// </summary>
		private async void LoadGif(string url)
		{
			byte[]? bytes = null;
			var checkApi31 = VersionUtils.AndroidSdk.Check(31);
			var checkApi26 = VersionUtils.AndroidSdk.Check(26);
			// Used only for the log line; every branch that downloads sets it to false.
			var fromCache = true;
			
			// Cache options only apply to downloaded gifs, and only API 31+ allows us to decode from memory.
			
			if (checkApi31)
			{
				if (GifCaching == GifCachingStrategy.CacheSingle)
				{
					// Downloads only when the slot holds another URL or no data, so repeated calls
					// for the same GIF reuse the bytes.
					if (_gifCacheSingle.url != url || _gifCacheSingle.data.NullOrEmpty())
					{
						fromCache = false;
						var downloadedBytes = await FileAPI.DownloadBytes(url);
						
						if (downloadedBytes.NotNullAndAny())
						{
							_gifCacheSingle = (url, downloadedBytes);
						}
					}

					// After a failed download for a new URL no bytes are used.
					bytes = _gifCacheSingle.url == url ? _gifCacheSingle.data : null;
				}
				else if (GifCaching == GifCachingStrategy.CacheAll)
				{
					// A first call for a URL misses, downloads and stores non-empty bytes, and
					// later calls from any view read them back. Failed or empty downloads are not
					// stored, so the next call retries.
					var cachedBytes = GifCache.Instance.Read(url);

					if (cachedBytes == null)
					{
						var downloadedBytes = await FileAPI.DownloadBytes(url);
						
						if (downloadedBytes.NotNullAndAny())
						{
							GifCache.Instance.Write(url, downloadedBytes);
						}

						bytes = downloadedBytes;
						fromCache = false;
					}
					else
					{
						bytes = cachedBytes;
					}
				}
				else
				{
					// CacheNone downloads on every call and keeps nothing.
					fromCache = false;
					bytes = await FileAPI.DownloadBytes(url);
				}
				
				System.SSLogger.Log($"SSImageView.LoadGif -- T: {DateTime.Now.FormatTimeHHMMSS()} -- URL: {url} -- Cached: {fromCache}");
			}

			var isDecoded = false;
			
			if (FitImageSize && this.FallbackDecodedGifImageWidth > 0)
			{
				// For example, a view laid out at 1080 px decodes at 1080; an unmeasured view uses
				// FallbackDecodedGifImageWidth.
				var width = this.MeasuredWidth > 0 ? this.MeasuredWidth : this.FallbackDecodedGifImageWidth;

				if (checkApi31)
				{
					isDecoded = this.PlayGifFromBytes(bytes, width, out _animatedImage);
				}
				else if (checkApi26)
				{
					isDecoded = this.PlayGifFromUri(url.ToUri(), width);
				}
			}
			else if (checkApi31)
			{
				isDecoded = this.PlayGifFromBytes(bytes, out _animatedImage);
			}
			else if (checkApi26)
			{
				isDecoded = this.PlayGifFromUri(url.ToUri());
			}

			if (isDecoded)
			{
				OnDidSetImage?.Invoke(true);
				return;
			}

			// Reached when decoding fails or when no decode path applies, which is the case below
			// API 26.
			this.SetImageDrawable(_placeholder);
			OnDidSetImage?.Invoke(false);
		}
	}
    
	/// <summary>
	/// The child is chosen once, at construction, so only one of the two child fields is ever
	/// non-null. Legacy mode loads still images through Picasso.
	/// </summary>
	public class SSImageViewCompatLayout : FrameLayout, IAnimatedImageView
	{
		/// <summary>
		/// Highest SDK level that uses the legacy gif view and Picasso bitmap loading.
		/// </summary>
		private const int LegacySdkLevel = 25;
		
		/// <summary>
		/// Active sub widget.
		/// </summary>
		private SSImageView _imageView;
		
		/// <summary>
		/// GifImageView
		/// </summary>
		private Felipecsl.GifImageViewLibrary.GifImageView _legacyGifImageView;

		private bool _didInit;
		private bool _isGif;
		
		public ImageView ImageView { get {
			if (VersionUtils.AndroidSdk.Level <= LegacySdkLevel)
			{
				return _legacyGifImageView;
			}

			return _imageView;
		}}

		public float StaticImageAspectRatio { get; private set; }
		public Action<float> OnStaticImageAspectRatioCalculated { get; set; }
		public Action<bool> OnImageLoaded { get; set; }
		public bool IsLegacyMode => VersionUtils.AndroidSdk.Level <= LegacySdkLevel;
		public Action<SizeF>? OnDidUpdateImageSize { get; set; }

		public SSImageViewCompatLayout(Android.Content.Context context) : base(context)
		{
			InitViewIfNeeded();
		}
		
		private void InitViewIfNeeded()
		{
			if (_didInit)
			{
				return;
			}
			
			if (VersionUtils.AndroidSdk.Level > LegacySdkLevel)
			{
				_imageView = new SSImageView(Context);
				AddView(_imageView);

				// The ratio is mirrored locally before it is forwarded, so StaticImageAspectRatio
				// can be read on this layout in both modes.
				_imageView.OnStaticImageAspectRatioCalculated = new Action<float>(x => {
					StaticImageAspectRatio = x;
                    OnStaticImageAspectRatioCalculated?.Invoke(x);
                });
				// The child's OnDidSetImage is exposed as OnImageLoaded, the same callback the
				// legacy paths raise.
				_imageView.OnDidSetImage = new Action<bool>(x => OnImageLoaded?.Invoke(x));
				_imageView.FillLayout();
			}
			else
			{
				_legacyGifImageView = new Felipecsl.GifImageViewLibrary.GifImageView(Context);
				
				AddView(_legacyGifImageView);
				_legacyGifImageView.FillLayout();
			}
			
			_didInit = true;
		}
		
		/// <summary>
		/// _isGif is recorded in both modes but steers loading only in legacy mode, because the
		/// modern child checks the URL itself.
		/// </summary>
		public void SetImage(string url)
		{
			this._isGif = url.IsGif();

			if (VersionUtils.AndroidSdk.Level > LegacySdkLevel)
			{
				_imageView.SetImage(url);
			}
			else
			{
				if (_isGif)
				{
					LoadGifLegacy(url);
				}
				else
				{
					LoadStaticLegacy(url);
				}
			}
		}

		public void StopAnimation()
		{
			if (VersionUtils.AndroidSdk.Level > LegacySdkLevel)
			{
				_imageView.StopAnimation();
			}
			else
			{
				_legacyGifImageView.StopAnimation();
			}
		}
	
		/// <summary>
		/// Fetches the whole GIF without any caching and starts the animation only when non-empty
		/// bytes arrive.
		/// </summary>
		private async void LoadGifLegacy(string url)
		{
			var serviceProxy = new ServiceProxy<string>();
			var bytes = await serviceProxy.GetBytes(url);
			
			if (bytes.NotNullAndAny())
			{
				_legacyGifImageView.SetBytes(bytes);
				_legacyGifImageView.StartAnimation();
				
				OnImageLoaded?.Invoke(true);
			}
			else
			{
				OnImageLoaded?.Invoke(false);
			}
		}
		
		private void LoadStaticLegacy(string url)
		{
			// A null bitmap and the error callback both report failure; the aspect ratio changes
			// only on success.
			PicassoLib.PicassoTarget.Load(Context, url.ToUri(), (bmp, from) =>
			{
				if (bmp != null)
				{
					this._legacyGifImageView.SetImageBitmap(bmp);
					this.StaticImageAspectRatio = MathUtils.AspectRatio(bmp.Height, bmp.Width);
					
					OnStaticImageAspectRatioCalculated?.Invoke(this.StaticImageAspectRatio);
					OnImageLoaded?.Invoke(true);
				}
				else
				{
					OnImageLoaded?.Invoke(false);
				}
			}, (drawable, e) =>
			{
				OnImageLoaded?.Invoke(false);
			});
		}

		public void SetOnDidUpdateImageSize(Action<SizeF> action)
		{
			this.OnDidUpdateImageSize = action;
		}
	}
}
