/*
 * Represents one user comment on a match, possibly with an image, parsed from an XML element. It
 * is tagged with the Social category, so LiveMatchInfo can keep it apart from live-score events.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.LiveMatch
{
    public class SocialEvent : BaseMatchEvent
    {
        public string Comment { get; set; }
        public string Image { get; set; }
        public string ImageExt { get; set; }
        public string ImagePath { get; set; }
        public string ImageThumbNail { get; set; }
        public string ImageCommentThumbNail { get; set; }
        public bool HasReport { get; set; }
        public int ParentEvent { get; set; }
        public float CommentTextHeight { get; set; }
        /// <summary>
        /// True only when HasVisibleCharacters holds for all three of ImagePath, ImageThumbNail and
        /// ImageCommentThumbNail. A thumbnail alone is not enough.
        /// </summary>
        public bool HasPostImage {
            get {
                return ImagePath.HasVisibleCharacters() && ImageThumbNail.HasVisibleCharacters() && ImageCommentThumbNail.HasVisibleCharacters();
            }
        }

        public SocialEvent(){}

        /// <summary>
        /// Image, ImageExt, ParentEvent and CommentTextHeight are not read from the XML and keep
        /// their defaults here.
        /// </summary>
        public SocialEvent(XElement xe)
        {
            Category = MatchEventCategory.Social;
            Comment = xe.Element("Comment").GetString();
            DeviceID = xe.Element("Device").GetInt();
            ImagePath = xe.Element("ImagePath").GetString();
            ImageThumbNail = xe.Element("ImageThumbNail").GetString();
            ImageCommentThumbNail = xe.Element("ImageCommentThumbNail").GetString();
            HasUserLike = xe.Element("HasUserLike").GetBoolean();
            HasReport = xe.Element("HasReport").GetBoolean();
            Likes = xe.Element("Likes").GetInt();
            ID = xe.Element("ID").GetInt();
            User = new UserViewDTO(xe.Element("User"));
            Created = xe.Element("Created").GetDateTime();
        }
    }
}
