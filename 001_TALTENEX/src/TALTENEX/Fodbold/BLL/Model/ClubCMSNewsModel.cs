/*
 * Holds one club news article for Newtonsoft.Json. UploadImage, IsDeleted and IsPublished are left
 * out of the JSON. AnyContent tells whether the article has any visible text or image to show.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.Model {
    [JsonObject]
    public class ClubCMSNewsModel {
        public string Guid { get; set; }
        public string Headline { get; set; }
        public string LeadText { get; set; }
        public string Content { get; set; }
        public string ImageText { get; set; }
        public string Author { get; set; }
        public int FolderId { get; set; }
        public string Image { get; set;  }
        public int[] Categories { get; set;  }
        public string Url { get; set; }
        public long Created { get; set; }
        public long Saved { get; set; }
        public long PublishedDateTime { get; set; }
        public int ClubId { get; set; }

        [JsonIgnore]
        public string UploadImage { get; set; }
        [JsonIgnore]
        public bool IsDeleted { get; set; } = false;
        [JsonIgnore]
        public bool IsPublished => (PublishedDateTime > 0);
        public ImageAnchor ImageAnchor { get; set; } = ImageAnchor.Center;

        /// <summary>
        /// Checks Headline, LeadText, Content, ImageText and Image in that order and returns true
        /// at the first one with visible characters. An article with only Url, Author or Categories
        /// set counts as having no content.
        /// </summary>
        public bool AnyContent() {
            if (Headline.HasVisibleCharacters()) return true;
            if (LeadText.HasVisibleCharacters()) return true;
            if (Content.HasVisibleCharacters()) return true;
            if (ImageText.HasVisibleCharacters()) return true;
            if (Image.HasVisibleCharacters()) return true;
            return false;
        }
    }
}
