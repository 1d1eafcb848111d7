/*
 * Plain news summary whose only logic picks an image URL from a primary and an alternative field.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote;
using AlreTor.BLL.DAL.Remote.Service;
using System.Net.Http;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class NewsInfo  {
        #region props
        /// <summary>
        /// NewsID
        /// </summary>
        public string Id { get; set; }
        public string Headline { get; set; }
        public DateTime Date { get; set; }
        public string DateString { get; set; }

        public string Union { get; set; }

        public string ImageURL { get; set; }
        public string AltImageURL { get; set; }
        public string Url { get; set; }

        public bool IsInfoLink { get; set; }
        #endregion

        #region functions

        /// <summary>
        /// Returns ImageURL unless IsNullEmptyOrWhiteSpace flags it, then AltImageURL under the
        /// same test, and otherwise null. For example, a flagged ImageURL and an AltImageURL of
        /// "b.png" give "b.png".
        /// </summary>
        public string GetAvailableImageUrl()
        {
            if (!ImageURL.IsNullEmptyOrWhiteSpace()) return ImageURL;
            if (!AltImageURL.IsNullEmptyOrWhiteSpace()) return AltImageURL;
            return null;
        }

        #endregion
    }
}
