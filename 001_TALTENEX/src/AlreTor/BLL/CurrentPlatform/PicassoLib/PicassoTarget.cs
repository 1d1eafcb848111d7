/*
 * Adapts Picasso's ITarget callbacks to C# delegates, so image loads can be handled with lambdas.
 * Load creates a target with loaded and failed handlers and starts the request into it.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Java.Lang;
using Square.Picasso;

namespace AlreTor.BLL.CurrentPlatform.PicassoLib
{
	public class PicassoTarget : Java.Lang.Object, Square.Picasso.ITarget
	{
		readonly Action<Bitmap, Picasso.LoadedFrom> onBitmapLoadedAction;
		readonly Action<Drawable, System.Exception> onBitmapFailedAction;
		/// <summary>
		/// Stays null with the two-argument constructor, so OnPrepareLoad then does nothing.
		/// </summary>
		readonly Action<Drawable> onPrepareLoadAction;

		public PicassoTarget(Action<Bitmap, Picasso.LoadedFrom> onBitmapLoaded, Action<Drawable, System.Exception> onBitmapFailed)
		{
			this.onBitmapLoadedAction = onBitmapLoaded;
			this.onBitmapFailedAction = onBitmapFailed;
		}

		public PicassoTarget(Action<Drawable> onPrepareLoad, Action<Bitmap, Picasso.LoadedFrom> onBitmapLoaded, Action<Drawable, System.Exception> onBitmapFailed)
		{
			this.onPrepareLoadAction = onPrepareLoad;
			this.onBitmapLoadedAction = onBitmapLoaded;
			this.onBitmapFailedAction = onBitmapFailed;
		}

		/// <summary>
		/// Forwards the Java exception as the System.Exception argument and the drawable as the
		/// first one; the one-argument overload passes null as the exception.
		/// </summary>
		public void OnBitmapFailed(Java.Lang.Exception errorDrawable, Drawable p1)
		{
			this.onBitmapFailedAction?.Invoke(p1, errorDrawable);
		}

		public void OnBitmapFailed(Drawable p0)
		{
			this.onBitmapFailedAction?.Invoke(p0, null);
		}

		public void OnBitmapLoaded(Bitmap p0, Picasso.LoadedFrom p1)
		{
			this.onBitmapLoadedAction?.Invoke(p0, p1);
		}

		public void OnPrepareLoad(Drawable p0)
		{
			this.onPrepareLoadAction?.Invoke(p0);
		}

		/// <summary>
		/// Returns the target, or null after logging if starting the load throws. Callers should
		/// keep the returned target referenced, since Picasso holds targets only weakly and may
		/// otherwise drop the callback.
		/// </summary>
		public static PicassoTarget Load(Context context, Android.Net.Uri uri, Action<Bitmap, Picasso.LoadedFrom> onBitmapLoaded, Action<Drawable, System.Exception> onBitmapFailed)
		{
			try
			{
				var target = new PicassoTarget(onBitmapLoaded, onBitmapFailed);

				Picasso.Get().Load(uri).Into(target);

				return target;
			}
			catch (System.Exception ex)
			{
				System.SSLogger.Log("Exception ({0}) in PicassoTarget.Load -> {1}", ex.GetType().Name, ex.Message);
			}

			return null;
		}
	}
}
