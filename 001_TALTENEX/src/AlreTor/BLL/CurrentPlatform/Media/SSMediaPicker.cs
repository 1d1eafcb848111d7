/*
 * Lets a screen get an image from the camera or the device photo library and hands it on as a
 * MediaPickerImage. Initialize registers two result launchers per activity, keyed by the
 * activity's hash code, and Release removes them. TakePhoto finds that activity's launcher,
 * creates a target file and stores the callback in static fields, which the registered result
 * callback reads when the capture returns. Library picks go through MAUI's MediaPicker, copy the
 * file into the cache directory, then decode it and make a corrected copy. The instance PickImage
 * overloads show an optional prompt, then a bottom sheet of choices, and forward non-null results
 * to OnImagePicked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using AndroidX.Core.Content;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL.Media;
using Microsoft.Maui.Storage;
using File = Java.IO.File;
using Stream = System.IO.Stream;
using Uri = Android.Net.Uri;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using ReactiveUI;
using AlreTor;
using AlreTor.BLL;
using FileProvider = AndroidX.Core.Content.FileProvider;

namespace AlreTor.BLL.CurrentPlatform.Media;

public class SSMediaPicker
{
    /// <summary>
    /// Set directly or through SetOnImagePicked; PickImage(context, source) invokes it only for
    /// non-null results.
    /// </summary>
    public Action<MediaPickerImage> OnImagePicked { get; set; }
    /// <summary>
    /// Invoked when the user picks the remove entry, which exists only when PickImage is called
    /// with showRemoveOption true.
    /// </summary>
    public Action OnImageReset { get; set; }

    /// <summary>
    /// Used as the bottom sheet title in PickImage.
    /// </summary>
    public string DialogTitle { get; set; }
    public string DialogMessage { get; set; }

    /// <summary>
    /// When it has visible characters, PickImage first shows a confirmation with this text and
    /// clears it once the user confirms, so the prompt appears once until it is set again.
    /// </summary>
    public string PrePickUserMessage { get; set; }

    /// <summary>
    /// Keyed by activity.GetHashCode(), so each registered activity keeps its own launcher and
    /// lookups must use the same activity instance.
    /// </summary>
    private static Dictionary<int, ActivityResultLauncher> _cameraResultLaunchers = new Dictionary<int, ActivityResultLauncher>();
    private static Dictionary<int, ActivityResultLauncher> _libraryResultLaunchers = new Dictionary<int, ActivityResultLauncher>();

    /// <summary>
    /// These statics are shared by every instance; each TakePhoto call overwrites _file and
    /// _pickedAction, so only one capture can be pending at a time.
    /// </summary>
    private static CameraHelper _camera;
    private static Action<MediaPickerImage> _pickedAction;
    private static File _file;
    private static string _libraryPickerPhotoPath;

    /// <summary>
    /// Call from the activity's OnCreate: the AndroidX activity-result API expects launchers to be
    /// registered before the activity is started. Existing launchers for the same activity are
    /// unregistered first, so calling this twice does not leave stale ones behind.
    /// </summary>
    public static void Initialize(AppCompatActivity activity)
    {
        var sender = activity.GetHashCode();

        CleanResultLauncherDictionary(activity);

        _cameraResultLaunchers[sender] = activity.RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), new SSActivityResultCallback(result =>
        {
            // The camera writes into _file through ExtraOutput, so on OK the image is decoded from
            // that path rather than from the result intent; on any other result nothing is
            // delivered.
            if (result is { ResultCode: (int)Result.Ok })
            {
                var originalBitmap = BitmapFactory.DecodeFile(_file.AbsolutePath);
                var fixedBitmap = AlreTor.BLL.CurrentPlatform.Utilities.ImageUtils.GetFixedImage(activity, originalBitmap, _file.AbsolutePath.ToUri(), true);

                _pickedAction?.Invoke(new MediaPickerImage(originalBitmap, fixedBitmap, _file, MediaPickerSource.Camera));
                // Cleared so a later result cannot deliver to a callback from an earlier request.
                _pickedAction = null;
            }
        }));

        // Decodes the same _file used by the camera flow and passes one bitmap as both the
        // original and the fixed image.
        _libraryResultLaunchers[sender] = activity.RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), new SSActivityResultCallback(result =>
        {
            if (result is { ResultCode: (int)Result.Ok })
            {
                SSLogger.Log(result);
                var originalBitmap = BitmapFactory.DecodeFile(_file.AbsolutePath);
                _pickedAction?.Invoke(new MediaPickerImage(originalBitmap, originalBitmap, _file, MediaPickerSource.Camera));
                _pickedAction = null;
            }
        }));
    }

    /// <summary>
    /// Call when the activity is being torn down so its launchers are unregistered and its
    /// dictionary entries removed.
    /// </summary>
    public static void Release(AppCompatActivity activity)
    {
        CleanResultLauncherDictionary(activity);
    }

    /// <summary>
    /// Unregisters and disposes each launcher, then removes its key; missing or null entries are
    /// skipped, so repeated calls do nothing.
    /// </summary>
    private static void CleanResultLauncherDictionary(AppCompatActivity activity)
    {
        var sender = activity.GetHashCode();

        if (_cameraResultLaunchers.ContainsKey(sender) && _cameraResultLaunchers[sender] != null)
        {
            _cameraResultLaunchers[sender].With(x =>
            {
                x.Unregister();
                x.Dispose();
            });

            _cameraResultLaunchers[sender] = null;
            _cameraResultLaunchers.Remove(sender);
        }

        if (_libraryResultLaunchers.ContainsKey(sender) && _libraryResultLaunchers[sender] != null)
        {
            _libraryResultLaunchers[sender].With(x =>
            {
                x.Unregister();
                x.Dispose();
            });

            _libraryResultLaunchers[sender] = null;
            _libraryResultLaunchers.Remove(sender);
        }
    }

    /// <summary>
    /// Returns without launching when GetCameraLauncher finds no launcher; that lookup has already
    /// shown a message to the user.
    /// </summary>
    public static void TakePhoto(AppCompatActivity activity, Action<MediaPickerImage> picked)
    {
        var launcher = GetCameraLauncher(activity);
        if (launcher == null)
            return;

        // A new GUID-based name per call keeps captures in the app-private files directory from
        // overwriting each other.
        _file = new File(activity.FilesDir, String.Format("camera_{0}.jpg", Guid.NewGuid().ToStringWithTicks()));
        // The camera app writes through this content URI, so the authority must match a
        // FileProvider the app declares that covers FilesDir.
        var fileProviderUri = FileProvider.GetUriForFile(activity, AppResources.GetFileProviderAuthority(), _file);

        _camera = new CameraHelper(activity);
        // _pickedAction is set inside the launch action, so no callback is stored unless
        // CameraHelper actually runs it.
        _camera.LaunchCamera(() =>
        {
            _pickedAction = picked;

            var captureIntent = new Intent(MediaStore.ActionImageCapture);
            captureIntent.PutExtra(MediaStore.ExtraOutput, fileProviderUri);
            launcher.Launch(captureIntent);
        });
    }

    /// <summary>
    /// async void: the caller cannot await this, and its exceptions never reach PickImage's
    /// try/catch; they are caught and logged here instead.
    /// </summary>
    public static async void PickLibraryImage(Action<MediaPickerImage> picked)
    {
        try
        {
            var photo = await Microsoft.Maui.Media.MediaPicker.PickPhotoAsync();
            await LoadPhotoAsync(photo);
            Console.WriteLine($"CapturePhotoAsync COMPLETED: {_libraryPickerPhotoPath}");
            var orgnalBitmap = await ImageUtils.LoadBitmapAsync(_libraryPickerPhotoPath);
            var fixedBitmap = ImageUtils.GetFixedImage(AppResources.GetCurrentAppActivity(), orgnalBitmap, _libraryPickerPhotoPath.ToUri(), true);

            // A null bitmap is reported as picked(null), which the PickImage wrapper ignores.
            if (orgnalBitmap != null)
                picked?.Invoke(new MediaPickerImage(orgnalBitmap, fixedBitmap, null, MediaPickerSource.Library));
            else
                picked?.Invoke(null);
        }
        catch (Microsoft.Maui.ApplicationModel.FeatureNotSupportedException fnsEx)
        {
            SSLogger.Log(fnsEx.Message, "PickLibraryImageAsync");
        }
        catch (Microsoft.Maui.ApplicationModel.PermissionException pEx)
        {
            SSLogger.Log(pEx.Message, "PickLibraryImageAsync");
        }
        catch (Exception ex)
        {
            SSLogger.Log(ex.Message, "PickLibraryImageAsync");
        }
    }


    /// <summary>
    /// Copies the chosen photo into the MAUI cache directory under its original file name and
    /// records the copy's path; a null photo, meaning the user cancelled, clears the path.
    /// </summary>
    static async Task LoadPhotoAsync(FileResult photo)
    {
        // canceled
        if (photo == null)
        {
            _libraryPickerPhotoPath = null;
            return;
        }

        // save the file into local storage
        var newFile = System.IO.Path.Combine(Microsoft.Maui.Storage.FileSystem.CacheDirectory, photo.FileName);

        // Both streams are disposed when the copy finishes, so the file is closed before it is
        // decoded.
        using (var stream = await photo.OpenReadAsync())
        using (var newStream = System.IO.File.OpenWrite(newFile))
            await stream.CopyToAsync(newStream);

        _libraryPickerPhotoPath = newFile;
    }

    /// <summary>
    /// Returns null when Initialize has not run for this activity: debug builds show a developer
    /// alert naming the missing call, other builds show a short toast.
    /// </summary>
    private static ActivityResultLauncher GetCameraLauncher(AppCompatActivity activity)
    {
        var sender = activity.GetHashCode();

        var launcher = _cameraResultLaunchers.GetValueOrDefault(sender);
        if (launcher == null)
        {
            if (Global.IsDevDebug)
            {
                // The hint text depends on whether the bundle identifier contains the given word,
                // case-insensitively.
                var versionText = Global.AppVersion.BundleIdentifier.Contains("fodbold", StringComparison.OrdinalIgnoreCase)
                    ? $"Det er ikke muligt at åbne kameraet.{ControlChars.NewLines(2)}Er dette Fodbold 2.0, så tjek at siden har angivet UIFeature.MediaPicker i constructoren.{ControlChars.NewLines(2)}Ellers tjek at siden kalder MediaPicker.Initialize() i OnCreate."
                    : "Det er ikke muligt at åbne kameraet." + ControlChars.NewLines(2) + "Tjek at siden kalder MediaPicker.Initialize() i OnCreate.";

                DialogUtils.ShowAlert(activity, versionText, "Udviklerbesked");
            }
            else
            {
                DialogUtils.Toast.Show(activity, "Det er desværre ikke muligt at åbne kameraet i øjeblikket");
            }
            return launcher;
        }
        else
        {
            return launcher;
        }
    }

    /// <summary>
    /// Same lookup as GetCameraLauncher, but on the library launcher dictionary.
    /// </summary>
    private static ActivityResultLauncher GetLibraryLauncher(AppCompatActivity activity)
    {
        var sender = activity.GetHashCode();

        var launcher = _libraryResultLaunchers.GetValueOrDefault(sender);
        if (launcher == null)
        {
            if (Global.IsDevDebug)
            {
                var versionText = Global.AppVersion.BundleIdentifier.Contains("fodbold", StringComparison.OrdinalIgnoreCase)
                    ? $"Det er ikke muligt at åbne kameraet.{ControlChars.NewLines(2)}Er dette Fodbold 2.0, så tjek at siden har angivet UIFeature.MediaPicker i constructoren.{ControlChars.NewLines(2)}Ellers tjek at siden kalder MediaPicker.Initialize() i OnCreate."
                    : "Det er ikke muligt at åbne kameraet." + ControlChars.NewLines(2) + "Tjek at siden kalder MediaPicker.Initialize() i OnCreate.";

                DialogUtils.ShowAlert(activity, versionText, "Udviklerbesked");
            }
            else
            {
                DialogUtils.Toast.Show(activity, "Det er desværre ikke muligt at åbne kameraet i øjeblikket");
            }
            return launcher;
        }
        else
        {
            return launcher;
        }
    }

    /// <summary>
    /// Shows the picker without the remove entry.
    /// </summary>
    public SSMediaPicker PickImage(AppCompatActivity context)
    {
        return PickImage(context, false);
    }

    public SSMediaPicker PickImage(AppCompatActivity context, bool showRemoveOption)
    {
        // Falls back to built-in texts when a text resource is missing.
        var title = AppResources.GetTextResource("info") ?? "Info";
        var confirmText = AppResources.GetTextResource("update") ?? "Opdater";
        var cancelText = AppResources.GetTextResource("cancel") ?? "Annuller";

        if (PrePickUserMessage.HasVisibleCharacters())
        {
            var message = PrePickUserMessage;

            // On confirm the message is cleared before re-entering, so the second pass skips this
            // prompt and shows the sheet; cancelling ends the flow.
            DialogUtils.ShowConfirmation(context, title, message, confirmText, cancelText, dialog =>
            {
                PrePickUserMessage = null;
                PickImage(context, showRemoveOption);
            }, dialog =>
            {
                // do nothing ...
            });

            return this;
        }

        // The sheet returns a position, which is looked up in this list, so the order is: remove
        // (only when requested), library, camera, cancel. With showRemoveOption false, index 0 is
        // library.
        var items = new List<RecyclerViewHolderModel>();
        if (showRemoveOption)
        {
            items.Add(new RecyclerViewHolderModel
            {
                TitleText = "Fjern billede",
                Payload = "delete"
            });
        }

        items.Add(new RecyclerViewHolderModel
        {
            TitleText = "Vælg i bibliotek",
            Payload = "library"
        });

        items.Add(new RecyclerViewHolderModel
        {
            TitleText = "Tag billede",
            Payload = "camera"
        });

        items.Add(new RecyclerViewHolderModel
        {
            TitleText = "Annuller",
            Payload = "cancel"
        });

        BottomSheet.ShowPickerList(context, DialogTitle, items.ToArray(), -1, false, index =>
        {
            var recyclerViewHolderItem = items[index];
            // The "cancel" entry has no case, so choosing it just closes the sheet.
            if (recyclerViewHolderItem.Payload is string payload)
            {
                switch (payload)
                {
                    case "library":
                        PickImage(context, MediaPickerSource.Library);
                        break;

                    case "camera":
                        PickImage(context, MediaPickerSource.Camera);
                        break;

                    case "delete":
                        OnImageReset?.Invoke();
                        break;
                }
            }
        });

        return this;
    }

    /// <summary>
    /// Only synchronous exceptions while starting a pick are caught here; results arrive later
    /// through the wrapped callbacks.
    /// </summary>
    public SSMediaPicker PickImage(AppCompatActivity context, MediaPickerSource source)
    {
        try
        {
            switch (source)
            {
                case MediaPickerSource.Camera:
                    TakePhoto(context, (picked) =>
                    {
                        if (picked != null)
                            OnImagePicked?.Invoke(picked);
                    });

                    break;

                case MediaPickerSource.Library:
                    PickLibraryImage((picked) =>
                    {
                        if (picked != null)
                            OnImagePicked?.Invoke(picked);
                    });

                    break;
            }
        }
        catch (Exception ex)
        {
            // Debug builds show the raw exception message; other builds show a generic error text.
            if (Global.IsDevDebug)
            {
                DialogUtils.ShowAlert(context, ex.Message, AppResources.GetTextResource("error"));
            }
            else
            {
                DialogUtils.ShowAlert(context, "Der opstod en fejl under håndtering af billedvælger.", AppResources.GetTextResource("error"));
            }
        }
        // Returns this so calls can be chained with the Set methods.
        return this;
    }

    /// <summary>
    /// Setters return this so a picker can be configured in one chained expression.
    /// </summary>
    public SSMediaPicker SetOnImagePicked(Action<MediaPickerImage> action)
    {
        OnImagePicked = action;
        return this;
    }

    public SSMediaPicker SetOnImageReset(Action action)
    {
        OnImageReset = action;
        return this;
    }
}
