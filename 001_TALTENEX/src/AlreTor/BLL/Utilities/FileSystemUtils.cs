/*
 * Walks a directory depth-first into one flat array. Each directory's files come first, then each
 * subdirectory as an entry, followed straight away by that subdirectory's own contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace AlreTor.BLL.Utilities
{
    public static class FileSystemUtils
    {
        public static FileSystemItem[] GetFileTree(string directoryPath)
        {
            var tree = new List<FileSystemItem>();
            var dri = new DirectoryInfo(directoryPath);
            var files = dri.GetFiles();
            var directories = Directory.GetDirectories(directoryPath);

            // Errors while listing the starting directory happen before this try and propagate. An
            // error in a nested call is caught here by its parent, which writes the message and
            // returns what it gathered so far.
            try
            {
                if (files != null)
                {
                    files.ForEach(x =>
                    {
                        // SizeKb receives FileInfo.Length, which is a byte count.
                        var file = new FileSystemItem()
                        {
                            Name =      x.Name,
                            SizeKb =    x.Length,
                            DirectoryName = x.DirectoryName
                        };
                        tree.Add(file);
                    });
                }
                if (directories != null)
                {
                    directories.ForEach(x =>
                    {
                        var di = new DirectoryInfo(x);
                        // Directory entries carry only Name and IsDir, so their position in the
                        // flat order is what groups their contents.
                        var directory = new FileSystemItem()
                        {
                            Name = di.Name,
                            IsDir = true
                        };
                        tree.Add(directory);

                        var subDirectoryTree = FileSystemUtils.GetFileTree(x);
                        tree.AddRange(subDirectoryTree);
                    });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return tree.ToArray();
        }
    }
}
