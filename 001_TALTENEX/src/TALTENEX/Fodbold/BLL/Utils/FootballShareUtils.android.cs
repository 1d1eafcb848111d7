/*
 * Android sharing helpers for starting formations, text and images. ShareFormation downloads the
 * formation image to a fixed file in the documents folder and returns its path, which a caller can
 * pass to ShareImageFromFile. ShareText shows a bottom sheet that routes to the Facebook SDK or to
 * the system share chooser. Failures are shown to the user through RxInteraction alerts and
 * returned as (false, null).
 */
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Social;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.RxUI;
using System;
using System.IO;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.Utils
{
	public static class FootballShareUtils
	{
		public static async Task<(bool success, string localPath)> ShareFormation(MatchTeamCardFormationDTO teamCardFormation)
		{
			// Android dev builds stop here with a Danish explanation. Sharing through the Facebook
			// SDK needs a content provider in the manifest, and that provider can exist in only
			// one app per device. The test app leaves it out so that it can be installed beside
			// the live app.
			if (Global.AppPlatform.IsAndroid() && Global.IsDev)
			{
				RxInteraction.Command.ShowAlertDialog("Deling af startformation er ikke mulig i Android testversioner." + ControlChars.NewLines(2) +
				                                      $"Årsagen er at en Android app skal have en {'"'}Facebook Content Provider{'"'} registreret i dens manifest for at dele et billede via Facebook SDK'et." + ControlChars.NewLines(2) +
				                                      "Denne provider kan ikke optræde i mere end én app på samme enhed." +
				                                      "\r\n" + "Derfor er den ikke med i Fodbold Test af den årsag at vi ikke ville kunne have begge apps (live/test) installeret på samme tid.", TXT.Info, TXT.Ok);
				return (false, null);
			}
			// A null formation, an Id of 0 or a blank ImageUrl shows a not-available alert and
			// falls through to the (false, null) result.
			if (teamCardFormation == null || teamCardFormation.Id == 0 || teamCardFormation.ImageUrl.IsNullEmptyOrWhiteSpace())
			{
				RxInteraction.Command.ShowAlertDialog(TXT.Get("share_startingformation_not_available"));
			}
			else
			{
				RxInteraction.Command.ShowHudSpinner($"{TXT.Get("preparing_sharing")}...");
				// Every share reuses the same file name, so any previous image is deleted first
				// and each call replaces the last one.
				var localPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "TeamCardFormationShareImage.jpg");
				if (File.Exists(localPath))
					File.Delete(localPath);
				var fileDownloaded = await new ServiceProxy<bool> { Timeout = 20 }.GetFile(teamCardFormation.ImageUrl, localPath);
				// The spinner is dismissed before the result is checked, so it closes on both
				// success and failure.
				RxInteraction.Command.DismissHud();
				if (fileDownloaded)
				{
					return (true, localPath);
				}
				RxInteraction.Command.ShowAlertDialog(TXT.Get("sharing_failed"));
			}
			return (false, null);
		}

		public static void ShareText(FragmentActivity activity, string text, string shareDialogTitle)
		{
            var pickerList = new System.Collections.Generic.List<RecyclerViewHolderModel>
                             {
                                 new("Del via Facebook"),
                                 new("Vis alle delingsmuligheder"),
                                 new(TXT.Get("cancel"))
                             };
            BottomSheet.ShowPickerList(activity, shareDialogTitle, pickerList, onItemSelected: index =>
            {
                // Index 0 shares through Facebook and 1 opens the system chooser; 2, the cancel
                // row, and any other index do nothing.
                switch (index)
                {
                    case 0:
                        ShareWithFacebookSdk(activity, text);
                        break;
                    case 1:
                        ShareWithOSOptions(activity, text, shareDialogTitle);
                        break;
                }
            });
		}

        public static void ShareImageFromFile(FragmentActivity activity, string filePath, string shareDialogTitle)
        {
            var shareIntent = new Intent(Intent.ActionSend);
            shareIntent.SetType("image/*");
            shareIntent.PutExtra(Intent.ExtraStream, filePath.ToUri());
            // A null title falls back to the localized "share" text.
            activity.StartActivity(Intent.CreateChooser(shareIntent, shareDialogTitle ?? TXT.Get("share")));
        }

        /// <summary>
        /// Initialises the Facebook manager with this activity and an empty bundle on every call,
        /// then shares the text as a link.
        /// </summary>
        static void ShareWithFacebookSdk(Activity activity, string link)
        {
            FacebookManager.Instance.With(x =>
                                          {
                                              x.Initialize(activity, Android.OS.Bundle.Empty, true, true);
                                              x.ShareLink(link);
                                          });
        }

        static void ShareWithOSOptions(Activity activity, string link, string shareTitle)
        {
            var shareIntent = new Intent(Intent.ActionSend);
            shareIntent.SetType("text/plain");
            shareIntent.PutExtra(Intent.ExtraText, link);
            activity.StartActivity(Intent.CreateChooser(shareIntent, shareTitle ?? TXT.Get("share")));
        }
    }
}
