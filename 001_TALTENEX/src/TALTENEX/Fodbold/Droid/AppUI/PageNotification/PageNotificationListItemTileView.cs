/*
 * List tile for a page notification: a left-side icon, the notification header above its short
 * text, and a right chevron. InitTile writes the icon settings into the shared Configuration
 * before the base tile is built. UpdateTile refreshes the icon, texts and layout each time a
 * PageNotificationModel is bound.
 */
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL.Media;
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageNotification;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.PageNotification;

public class PageNotificationListItemTileView : ListItemTileView
{

    public PageNotificationListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context,
        configuration)
    {
    }

    protected override void InitTile()
    {
        // These are set before base.InitTile so the base tile is built with this image, size and
        // 20px left margin already in the configuration.
        Configuration.LeftSideImage = new ImageReference("ic_warning_white_48pt", ImageReference.ReferenceType.EmbeddedResource,
            StyleManager.AppColor.DangerYellow.ColorInfo);
        Configuration.LeftSideImageSize = StyleManager.Dimension.Images.InfoBoxIcon;
        Configuration.LeftSideImageLeftMargin = 20;
        
        base.InitTile();
    }
    
    public override void UpdateTile(object data)
    {
        // The base update runs first. Everything below applies only when data is a
        // PageNotificationModel, so any other data gets just the base update.
        base.UpdateTile(data);
        
        if (data is PageNotificationModel pn)
        {
            // The image picked for the NotificationLevel is stored in Configuration and then
            // pushed to the view by UpdateLeftSideImage.
            switch (pn.NotificationLevel)
            {
                case NotificationLevel.Info:
                    Configuration.LeftSideImage = new ImageReference("ic_warning_white_48pt",
                        ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DangerYellow.ColorInfo);
                    break;
                case NotificationLevel.Warning:
                    Configuration.LeftSideImage = new ImageReference("ic_warning_white_48pt",
                        ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DangerYellow.ColorInfo);
                    break;
                case NotificationLevel.Critical:
                    Configuration.LeftSideImage = new ImageReference("ic_warning_white_48pt",
                        ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DangerYellow.ColorInfo);
                    break;
                default:
                    Configuration.LeftSideImage = new ImageReference("ic_warning_white_48pt",
                        ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DangerYellow.ColorInfo);
                    break;
            }
            UpdateLeftSideImage(Configuration.LeftSideImage);
        
            Label.ResetAll();
            // Header and short text share one label as two HTML-decoded attributed runs split by a
            // new line: the header semi-bold at body size, the short text light at size 12.
            Label.AddAttributedText(pn.Header.FromHtmlEncoded(), StyleManager.AppFont.SemiBold(), StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color, 5);
            Label.AddAttributedNewLine();
            Label.AddAttributedText(pn.Short.FromHtmlEncoded(), StyleManager.AppFont.Light(), 12, StyleManager.AppColor.DarkGray.Color, 2);
            
            Label.RenderAttributedText();
            
            // Constraints are updated after rendering so the label's layout follows the new
            // two-line text.
            UpdateLabelConstraints();
            
            UpdateRightSideChevron(true);
        }
    }
}
