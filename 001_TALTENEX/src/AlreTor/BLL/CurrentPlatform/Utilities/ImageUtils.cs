/*
 * Bitmap helpers: reading the EXIF orientation from a camera path or a content URI and rotating or
 * mirroring the bitmap to match it, scaling and down-sampling, loading from files or a URL, and
 * converting to and from Base64 JPEG text. FixOrientation and GetFixedImage share one orientation
 * mapping; the first runs it on a started task and the second runs it inline. Most methods catch
 * every exception and return null or their input instead, so callers need to check the results.
 */
#nullable disable
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Media;
using AlreTor.BLL.Media.Imaging;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;


#nullable enable
namespace AlreTor.BLL.CurrentPlatform.Utilities;

public static class ImageUtils
{
  /// <summary>
  /// These are public mutable statics, so a write anywhere changes them for every later reader.
  /// </summary>
  public static int MaxUploadImageSize = 1280 /*0x0500*/;
  public static int MaxUploadImageQuality = 90;

  public static async Task<ImageMetaData> GetImageMetaData(
    Context context,
    Bitmap bitmap,
    Android.Net.Uri fileUri,
    bool fromCamera = false)
  {
    // Start queues this task on the current task scheduler, so the caller does not do the EXIF
    // file read inline.
    Task<ImageMetaData> task = new Task<ImageMetaData>(() =>
    {
      ImageMetaData imageMetaData = null;
      try
      {
        string filePath;
        // Camera images use the URI path directly; other URIs are resolved to a file path by
        // GetFilePath.
        if (fromCamera)
          filePath = fileUri.Path;
        else
          filePath = new Java.IO.File(ImageUtils.GetFilePath(context, fileUri)).AbsolutePath;
        ExifInterface exifInterface = new ExifInterface(filePath);
        int attributeInt = exifInterface.GetAttributeInt("Orientation", 1);
        exifInterface.GetAttribute("GPSLatitude");
        exifInterface.GetAttribute("GPSLongitude");
        imageMetaData = new ImageMetaData()
        {
          Orientation = attributeInt
        };
      }
      catch (Exception ex)
      {
      }
      // Stays null after any failure, so callers get null instead of an exception. The orientation
      // defaults to 1 when the tag is absent.
      return imageMetaData;
    });
    task.Start();
    await task;
    return task.Result;
  }

  public static Bitmap Rotate(Bitmap bitmap, float degrees)
  {
    Matrix m = new Matrix();
    m.PostRotate(degrees);
    // The output takes the size of the rotated bounds, so a 400x300 bitmap turned 90 degrees comes
    // back 300x400.
    return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, m, true);
  }

  private static Bitmap Flip(Bitmap bitmap, bool horizontal, bool vertical)
  {
    Matrix m = new Matrix();
    m.PreScale((float) (horizontal ? -1 : 1), (float) (vertical ? -1 : 1));
    return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, m, true);
  }

  public static Bitmap FlipHorizontal(Bitmap bitmap) => ImageUtils.Flip(bitmap, true, false);

  public static Bitmap FlipVertical(Bitmap bitmap) => ImageUtils.Flip(bitmap, false, true);

  public static async Task<Bitmap> FixOrientation(
    Context context,
    Bitmap bitmap,
    Android.Net.Uri fileUri,
    bool fromCamera = false)
  {
    Task<Bitmap> task = new Task<Bitmap>(() =>
    {
      try
      {
        // Blocks this worker on the metadata task. A null result means the orientation is unknown,
        // and the bitmap is returned as it is.
        ImageMetaData result = ImageUtils.GetImageMetaData(context, bitmap, fileUri, fromCamera).Result;
        if (result == null)
          return bitmap;
        // EXIF values: 2 means mirrored left-right, 3 upside down, 4 mirrored top-bottom, 6 needs
        // 90 degrees clockwise, and 8 needs 270. The values 1, 5 and 7, and any other value, leave
        // the bitmap unchanged.
        switch (result.Orientation)
        {
          case 2:
            return ImageUtils.FlipHorizontal(bitmap);
          case 3:
            return ImageUtils.Rotate(bitmap, 180f);
          case 4:
            return ImageUtils.FlipVertical(bitmap);
          case 6:
            return ImageUtils.Rotate(bitmap, 90f);
          case 8:
            return ImageUtils.Rotate(bitmap, 270f);
        }
      }
      catch (Exception ex)
      {
      }
      return bitmap;
    });
    task.Start();
    await task;
    bitmap = task.Result;
    return bitmap;
  }

  /// <summary>
  /// Inline version of the work FixOrientation does on a task. Any failure, including an unreadable
  /// file, reaches the outer catch and returns the input bitmap.
  /// </summary>
  public static Bitmap GetFixedImage(
    Context context,
    Bitmap bitmap,
    Android.Net.Uri fileUri,
    bool fromCamera = false)
  {
    try
    {
      ImageMetaData imageMetaData = null;
      try
      {
        string filePath;
        if (fromCamera)
          filePath = fileUri.Path;
        else
          filePath = new Java.IO.File(ImageUtils.GetFilePath(context, fileUri)).AbsolutePath;
        ExifInterface exifInterface = new ExifInterface(filePath);
        int attributeInt = exifInterface.GetAttributeInt("Orientation", 1);
        exifInterface.GetAttribute("GPSLatitude");
        exifInterface.GetAttribute("GPSLongitude");
        imageMetaData = new ImageMetaData()
        {
          Orientation = attributeInt
        };
      }
      catch (Exception ex)
      {
      }
      switch (imageMetaData.Orientation)
      {
        case 2:
          return ImageUtils.FlipHorizontal(bitmap);
        case 3:
          return ImageUtils.Rotate(bitmap, 180f);
        case 4:
          return ImageUtils.FlipVertical(bitmap);
        case 6:
          return ImageUtils.Rotate(bitmap, 90f);
        case 8:
          return ImageUtils.Rotate(bitmap, 270f);
      }
    }
    catch (Exception ex)
    {
    }
    return bitmap;
  }

  private static string GetFilePath(Context context, Android.Net.Uri uri)
  {
    // Reads the _data column from the first result row, so the provider must expose that column
    // and return at least one row.
    string[] projection = new string[1]{ "_data" };
    ICursor cursor = context.ContentResolver.Query(uri, projection, null, null, null);
    int columnIndex = cursor.GetColumnIndex("_data");
    cursor.MoveToFirst();
    return cursor.GetString(columnIndex);
  }

  /// <summary>
  /// Fits the image inside destWidth x destHeight, keeping its aspect ratio and never enlarging it;
  /// the smaller of the two ratios scales both sides. Example: 2560x1440 into 1280x1280 gives
  /// ratios 0.5 and 0.889, so 0.5 wins and the result is 1280x720. An image already inside the box
  /// comes back as the same instance.
  /// </summary>
  public static Bitmap ResizeBitmap_old(Bitmap input, int destWidth, int destHeight)
  {
    int width = input.Width;
    int height = input.Height;
    bool scaled = false;
    if (width > destWidth || height > destHeight)
    {
      scaled = true;
      float num;
      if ((float) destWidth / (float) width < (float) destHeight / (float) height)
      {
        num = (float) destWidth / (float) width;
        destHeight = (int) ((float) height * num);
      }
      else
      {
        num = (float) destHeight / (float) height;
        destWidth = (int) ((float) width * num);
      }
    }
    else
    {
      destWidth = width;
      destHeight = height;
    }
    if (scaled)
      return Bitmap.CreateScaledBitmap(input, destWidth, destHeight, true);
    return input;
  }

  public static Bitmap? ResizeBitmap(Bitmap bmp, int width, int height)
  {
    return Bitmap.CreateScaledBitmap(bmp, width, height, false);
  }

  public static Bitmap? LoadBitmap(string fileName)
  {
    try
    {
      return BitmapFactory.DecodeFile(fileName, new BitmapFactory.Options()
      {
        InSampleSize = 1,
        InJustDecodeBounds = false
      });
    }
    catch (Exception ex)
    {
      return null;
    }
  }

  public static async Task<Bitmap?> LoadBitmapAsync(string fileName)
  {
    try
    {
      return await BitmapFactory.DecodeFileAsync(fileName, new BitmapFactory.Options()
      {
        InSampleSize = 1,
        InJustDecodeBounds = false
      });
    }
    catch (Exception ex)
    {
      return null;
    }
  }

  public static Bitmap? LoadAndDownSampleBitmap(string fileName, int sizeDivider)
  {
    try
    {
      // The bounds are read first, so the decode is sampled down by sizeDivider instead of
      // loading the full image.
      BitmapFactory.Options options = new BitmapFactory.Options() { InJustDecodeBounds = true };
      BitmapFactory.DecodeFile(fileName, options);
      int width = options.OutWidth;
      int height = options.OutHeight;
      // The decoder may sample by a factor other than sizeDivider, so the final resize forces
      // width/sizeDivider x height/sizeDivider with integer division: 4000x3000 with a divider of
      // 3 ends at 1333x1000. A divider of 0 throws, and the method returns null.
      options.InSampleSize = sizeDivider;
      options.InJustDecodeBounds = false;
      Bitmap bitmap = BitmapFactory.DecodeFile(fileName, options);
      return ImageUtils.ResizeBitmap(bitmap, width / sizeDivider, height / sizeDivider);
    }
    catch (Exception ex)
    {
      return null;
    }
  }

  public static Bitmap? DownSample(Bitmap bmp, int sizeDivider)
  {
    try
    {
      // Integer division: a 1001x751 bitmap with a divider of 2 becomes 500x375. A divider of 0
      // throws inside the try and gives null.
      return ImageUtils.ResizeBitmap(bmp, bmp.Width / sizeDivider, bmp.Height / sizeDivider);
    }
    catch (Exception ex)
    {
      return null;
    }
  }

  public static async Task<Bitmap> DownloadImage(string imageUrl)
  {
    try
    {
      // A new HttpClient is created for each call. The ToBitmap extension turns the bytes into a
      // bitmap, and a null from it is passed on as null.
      Bitmap bitmap = (await new HttpClient().GetByteArrayAsync(imageUrl)).ToBitmap();
      if (bitmap != null)
        return bitmap;
      return null;
    }
    catch (HttpRequestException ex)
    {
      // A failed request or a non-success HTTP status ends here, is logged and gives null.
      System.SSLogger.Log(ex);
      return null;
    }
    catch (Exception ex)
    {
      System.SSLogger.Log(ex);
      return null;
    }
  }

  public static Bitmap? Base64ToBitmap(string base64String)
  {
    try
    {
      // Malformed Base64 throws FormatException, which is logged and gives null. Valid Base64 that
      // is not an image decodes to null without being logged.
      byte[] numArray = Convert.FromBase64String(base64String);
      return BitmapFactory.DecodeByteArray(numArray, 0, numArray.Length);
    }
    catch (Exception ex)
    {
      System.SSLogger.Log($"Exception in ImageUtils.Base64ToBitmap -> {ex}");
      return null;
    }
  }

  public static string? BitmapToBase64(this Bitmap bmp, int quality)
  {
    try
    {
      MemoryStream memoryStream = new MemoryStream();
      bmp.Compress(Bitmap.CompressFormat.Jpeg, quality, memoryStream);
      byte[] array = memoryStream.ToArray();
      return Convert.ToBase64String(array, 0, array.Length);
    }
    catch (Exception ex)
    {
      System.SSLogger.Log($"Exception in ImageUtils.BitmapToBase64 -> {ex}");
      return null;
    }
  }

  public static string CompressBase64ImageString(
    string uncompressed,
    float jpegCompression = 0.9f)
  {
    try
    {
      // The default of 0.9 becomes 90 through the multiplication, Rounded and ToInt. If the input
      // does not decode, BitmapToBase64 gets a null bitmap and its own catch returns null, so the
      // caller receives null, not the original string.
      return ImageUtils.BitmapToBase64(ImageUtils.Base64ToBitmap(uncompressed), (jpegCompression * 100f).Rounded().ToInt());
    }
    catch
    {
      return uncompressed;
    }
  }

  public static string? CenterSquareCrop(string base64String)
  {
    Bitmap bitmap = ImageUtils.Base64ToBitmap(base64String);
    return bitmap.CenterSquareCropToBase64();
  }
}
