// The payload of a feed tile that links to related content: its background, icon, link and text.
using AlreTor.BLL.Text;

namespace TALTENEX.Fodbold.BLL.Model
{
    public class RelatedContentListItemModel
    {
        public string BackgroundImageRef { get; set; }

        public string IconBundleRef { get; set; }

        public string DeepLinkUrl { get; set; }

        public AttributedTextItem[] ContentDescription { get; set; }
    }
}
