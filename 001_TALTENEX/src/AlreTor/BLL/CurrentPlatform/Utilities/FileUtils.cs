/*
 * File-system helpers: deleting a Java file tree depth-first, creating a named folder under the
 * shared Pictures directory, and writing a bitmap as PNG to one fixed file in external storage.
 */
#nullable disable
using Android.Graphics;
using System;
using System.IO;


#nullable enable
namespace AlreTor.BLL.CurrentPlatform.Utilities;

public static class FileUtils
{
  public static bool DeleteRecursive(Java.IO.File item)
  {
    try
    {
      if (item != null)
      {
        if (item.IsDirectory)
        {
          // Children are deleted before the directory itself, because a directory has to be empty
          // before it can be deleted.
          Java.IO.File[] files = item.ListFiles();
          if (files != null)
            files.ForEach<Java.IO.File>(x => FileUtils.DeleteRecursive(x));
        }
        item.Delete();
      }
      // Returns true whenever nothing throws, even if a Delete call returned false.
      return true;
    }
    catch (Exception ex)
    {
      throw ex;
    }
  }

  public static Java.IO.File CreatePicturesDirectory(string dirName)
  {
    try
    {
      Java.IO.File directory = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), dirName);
      if (!directory.Exists())
        directory.Mkdirs();
      return directory;
    }
    catch (Exception ex)
    {
      throw ex;
    }
  }

  public static (bool success, string path) SaveBitmap(Bitmap bmp)
  {
    try
    {
      // Every call writes the same share.png, and FileMode.Create replaces any earlier file.
      string path = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "share.png");
      FileStream fileStream = new FileStream(path, FileMode.Create);
      // PNG is lossless, so the quality value of 100 does not change the output.
      bmp.Compress(Bitmap.CompressFormat.Png, 100, fileStream);
      fileStream.Close();
      return (true, path);
    }
    catch
    {
      return (false, null);
    }
  }
}
