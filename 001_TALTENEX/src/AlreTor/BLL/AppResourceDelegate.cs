using System;
using System.Diagnostics;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.GeoCoding;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Sys;
using AlreTor.BLL.Text;
using Activity = Android.App.Activity;
using Dialog = Android.App.Dialog;
using Environment = System.Environment;
using Uri = Android.Net.Uri;
#if ANDROID
#endif
#if IOS
using ObjCRuntime;
using UIKit;
#endif

namespace AlreTor.BLL 
{
    /// <summary>
    /// Default resource delegate. Apps override its virtual members to supply their own resources, fonts, texts and settings.
    /// </summary>
    public class AppResourceDelegate
    {
        public virtual AlreTor.BLL.Sys.Version.ApplicationRunmode GetApplicationRunmode()
        {
            return AlreTor.BLL.Sys.Version.ApplicationRunmode.Production;
        }

        public virtual double GetServiceProxyTimeoutMilliseconds(string apiMethod)
        {
            return 10000;
        }

        public virtual Boolean StateRestoringEnabled()
        {
            return false;
        }
        public virtual double GetTouchUpVisualEffectDuration()
        {
            return 0.75;
        }






        // Platform/Device Info
        public virtual AlreTor.BLL.Sys.Version GetAppVersion()
        {
            return Global.AppVersion;
        }

        public virtual AlreTor.BLL.Sys.Version GetOSVersion()
        {
            return null;
        }

        public virtual string GetAppName()
        {
            return null;
        }

        public virtual string GetUserPassword()
        {
            return null;
        }

        public virtual Android.Content.Context GetApplicationContext()
        {
            return null;
        }




        // Resource identifiers
        public virtual int GetLayoutResource(string name)
        {
            return 0;
        }

        public virtual int GetIdResource(string name)
        {
            return 0;
        }

        public virtual int GetAnimResource(string name)
        {
            return 0;
        }

        public virtual int GetStyleResource(string name)
        {
            return 0;
        }






        // App UI item color resources (each app should implement a standard customized color scheme for the app UI, this might be overwritten individually in different UI controls / subclasses / etc)
        public virtual int GetTouchTouchVisualEffectResource()
        {
            return 0;
        }






        // App UI item drawable resources (each app should implement a standard customized drawable scheme for the app UI)
        public virtual Drawable GetTouchTouchVisualEffectDrawable()
        {
            return null;
        }






        // Flexible UI support
        public virtual DisplayMetrics GetDisplayMetrics()
        {
            return null;
        }

        public virtual int GetFlexibleScrollDefaultHeaderMinHeight()
        {
            return 0;
        }






        // Location services
        public virtual Boolean LocationServicesEnabled()
        {
            return false;
        }

        public virtual string LocationServicesDisabledDialogMessage()
        {
            return "Gå til enhedens indstillinger for at aktivere lokalitetstjenester";
        }

        public virtual string LocationServicesDisabledDialogCaption()
        {
            return "Lokalitetstjenester er deaktiveret for denne enhed";
        }






        // UI interactions and appearance

        public virtual int GetUIInteractionWaitingLoopThreadSleepDurationMS()
        {
            return 5;
        }

        public virtual Typeface GetAppFont(SystemFontWeight weight)
        {
            return null;
        }

        public virtual Typeface GetAppFont(SystemFontWeight weight, bool italic)
        {
            return null;
        }

        public virtual string GetAppFontFamilyName(SystemFontWeight weight)
        {
            return null;
        }

        public virtual string GetSystemFontFamilyName()
        {
            return "helvetica";
        }

        public virtual string GetHtmlBodyFontSize()
        {
            return "14px";
        }

        public virtual ColorInfo GetDefaultTextColor()
        {
            return ColorInfo.FromRGB(70);
        }

        public virtual float GetDefaultTextLineSpacingMultiplier()
        {
            return 1f;
        }

        public virtual int GetProgressWheelAnimResource(VisualAppearance appearance)
        {
            return 0;
        }

        public virtual int GetImageResource(string resName)
        {
            return 0;
        }

        public virtual Bitmap GetImageBitmap(string resName)
        {
            return null;
        }

        public virtual Drawable GetImageDrawable(string resName)
        {
            return null;
        }

        public virtual void SetImageFromResource(ImageView imageView, object resIdOrName)
        {
        }

        public virtual void SetImageFromResource(ImageView imageView, object resIdOrName, Android.Graphics.Color tintColor)
        {
        }

        public virtual void SetBottomSheetSelectedItemIconImageResource(ImageView imageView)
        {
        }

        public virtual string GetSSHudSpinnerImageResource()
        {
            return null;
        }

        public virtual string GetDialogSuccessImageResource()
        {
            return null;
        }

        public virtual string GetDialogErrorImageResource()
        {
            return null;
        }

        public virtual string GetDialogWarningImageResource()
        {
            return null;
        }

        public virtual string GetLoadingActivitySpinnerImageResource()
        {
            return null;
        }

        public virtual AlreTor.BLL.Geometry.Size GetLoadingActivitySpinnerSize()
        {
            return new AlreTor.BLL.Geometry.Size(30.Px());
        }

        public virtual string GetTextResource(string identifier)
        {
            return string.Empty;
        }

        public virtual string GetGoogleMapsApiKey()
        {
            return null;
        }

        public virtual System.Net.NetworkCredential GetHttpAuthRequestCredentials()
        {
            return null;
        }

        public virtual void SetImage(ImageView imageView, string url)
        {
            imageView?.SetImage(
                url: url.ToUri()
                );
        }

        public virtual void SetImage(ImageView imageView, string url, Drawable placeholder)
        {
            if (placeholder != null)
            {
                imageView?.SetImage(
                    url: url.ToUri(),
                    placeholder: placeholder
                    );
            }
            else
            {
                imageView?.SetImage(
                    url: url.ToUri()
                    );
            }
        }

        public virtual void SetImage(ImageView imageView, string url, Drawable placeholder, System.Drawing.Size size)
        {
            try
            {
                if (url.IsHttp())
                {
                    imageView?.SetImage(
                        url: url.ToUri(),
                        placeholder: placeholder,
                        size: size,
                        scaleType: imageView.GetScaleType()
                        );
                }
                else if (placeholder != null && imageView != null)
                {
                    imageView.SetImageDrawable(placeholder);
                }
            }
            catch (Exception ex)
            {
                ex.WriteToConsole();
            }
        }

        public virtual SSMenuControlTabBarItemSelectionMarker GetSSMenuControlTabBarItemSelectionMarker()
        {
            return SSMenuControlTabBarItemSelectionMarker.Dot;
        }

        public virtual int GetSSMenuControlTabBarItemSelectionStrokeWidth()
        {
            return 30.Px();
        }

        public virtual int GetSSMenuControlTabBarItemSelectionStrokeThickness()
        {
            return 1.Px();
        }

        public virtual string GetFileProviderAuthority()
        {
            return null;
        }

        public virtual Boolean OpenSystemNavigationApp(string navigationUrl)
        {
            return false;
        }

        public virtual Boolean OpenSystemNavigationApp(GeoPoint location)
        {
            return OpenSystemNavigationApp(location: location, locationName: null);
        }

        public virtual bool OpenSystemNavigationApp(GeoPoint location, string locationName)
        {
            return false;
        }

        public virtual Activity GetCurrentAppActivity()
        {
            return null;
        }

        public virtual string GetHtmlFontFaceCSS()
        {
            return null;
        }

        public virtual Boolean IsAppDeepLink(string url)
        {
            return false;
        }

        public virtual Boolean HandleDeepLinkByApp(string url)
        {
            return false;
        }

        public virtual AlreTor.BLL.Media.IAnimatedImageView GetAnimatedImageView()
        {
            return null;
        }

        public virtual string GetSSVideoPlayCenterImageResource()
        {
            return null;
        }

        public virtual Drawable GetSSVideoPlayCenterImage()
        {
            return null;
        }

        public virtual string GetSSVideoPauseCenterImageResource()
        {
            return null;
        }

        public virtual Drawable GetSSVideoPauseCenterImage()
        {
            return null;
        }

        public virtual string GetSSVideoPlayerPlaceholderImageResource(string videoPath)
        {
            return null;
        }

        public virtual Drawable GetSSVideoPlayerPlaceholderImage(string videoPath)
        {
            return null;
        }

        public virtual string GetHtmlContentEditableDivID()
        {
            return "alretor_editable_content";
        }

        public virtual AlreTor.BLL.Sys.Version GetFacebookGraphApiTargetVersion()
        {
            return null;
        }

        public virtual string GetSelfHostedYoutubeVideoFrameUrl(string youtubeUrl)
        {
            return youtubeUrl;
        }
    }
}
