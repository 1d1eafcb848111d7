/*
 * Holds one thread message as read back for display, and derives three values from its stored
 * fields: a video reference, a combined sender label and a file-type classification. None of them
 * is cached, so each get reflects the current FileUrl, IsFileVideo and names.
 */
using System;
using AlreTor.BLL.Media;
using static AlreTor.BLL.StringExtensions;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication
{
    public class ThreadMessageModel
    {
        public int Id { get; set; }
        public string MessageText { get; set; }
        public Int64 PersonId { get; set; }
        public string PersonName { get; set; }
        public string UnionName { get; set; }
        public bool IsRead { get; set; }

        public string FileUrl { get; set; }
        public bool IsFileVideo { get; set; }

        public DateTime Created { get; set; }

        /// <summary>
        /// Builds a new VideoReference on every get, only when IsFileVideo is set and FileUrl has
        /// visible characters; otherwise null, so callers must check.
        /// </summary>
        public VideoReference VideoReference
        {
            get
            {
                if (IsFileVideo && FileUrl.HasVisibleCharacters())
                    return new VideoReference(FileUrl);

                return null;
            }
        }

        /// <summary>
        /// PersonName "A" and UnionName "B" give "A - B"; a null PersonName with UnionName "B"
        /// gives " - B".
        /// </summary>
        public string UnionAndPersonName
        {
            get
            {
                var name = PersonName;
                if (UnionName.HasVisibleCharacters())
                    name += " - " + UnionName;

                return name;
            }
        }

        /// <summary>
        /// Order matters: a blank URL gives None, then the video flag wins, so a flagged URL that
        /// IsImagePath would accept still reports Video.
        /// </summary>
        public ThreadMessageFileType FileType
        {
            get
            {
                if (FileUrl.IsNullEmptyOrWhiteSpace())
                    return ThreadMessageFileType.None;
                if (IsFileVideo)
                    return ThreadMessageFileType.Video;
                if (FileUrl.IsImagePath())
                    return ThreadMessageFileType.Image;

                return ThreadMessageFileType.File;
            }
        }
    }
}
