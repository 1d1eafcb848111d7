/*
 * Renders one ClubCMSNewsModel row as a list tile. InitTile adds a hidden icon that sits
 * vertically centred against the label's right edge. UpdateTile rebuilds the label from the
 * headline, the optional lead text and, for published items, the publish date. It then sets the
 * icon to a lock for published items or a pencil for drafts.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using static AlreTor.BLL.RxUI.RxInteraction;
using ConstraintLayout = AndroidX.ConstraintLayout.Widget.ConstraintLayout;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DAL.Remote.Service;
using AndroidX.AppCompat.Widget;

namespace TALTENEX.Fodbold.Droid.AppUI.ClubCMS;

public class ClubCMSNewsListItemTile : ListItemTileView
{
    #region Widgets:
    private ImageView lockImg;
    #endregion

    public ClubCMSNewsListItemTile(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
    {
        // Touches on this tile give no touch-down visual effect.
        TouchDownVisualEffect = TouchVisualEffect.None;
    }

    protected override void InitTile()
    {
        base.InitTile();

        lockImg = new(Context);
        // The icon starts transparent and is only given an alpha in UpdateTile.
        lockImg.Alpha = 0;
        ContentView!.Add(lockImg);

        // The icon is centred vertically, its right edge is aligned with Label's right edge, and
        // its size is set to 25.Px().
        new ANLayoutConstraint[]
        {
            lockImg.ConstrainCenterY(),
            lockImg.Constrain(ConstraintAnchor.Right, Label, ConstraintAnchor.Right),
            lockImg.ConstrainSize(25.Px())
        }.Activate();
    }


    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);
        // The data must be a ClubCMSNewsModel, and any other type throws InvalidCastException.
        var x = (ClubCMSNewsModel)data;
        // The same test as the news list page: any PublishedDateTime above 0 counts as published.
        var isPublished = x.PublishedDateTime > 0;

        // The label is cleared first so that text from data previously bound to this tile is not
        // appended to.
        Label.ResetAll();
        // The headline is bold at size 13, and a placeholder is used when the headline has no
        // value.
        Label.AddAttributedText(x.Headline.ValueOrPlaceholder("(Ingen titel)"), 13, true, StyleManager.AppColor.FootballBlack.Color);
        // The lead-text line is added only when the lead text has visible characters.
        if (x.LeadText.HasVisibleCharacters())
        {
            Label.AddAttributedNewLine();
            if (isPublished)
            {
                Label.AddAttributedText(x.LeadText.ValueOrPlaceholder(""), 12, false, StyleManager.AppColor.DarkGray.Color);
            }
            else
            {
                Label.AddAttributedText(x.LeadText.ValueOrPlaceholder(""), 12, false, StyleManager.AppColor.DarkGray.Color);
            }
        }

        if (isPublished)
        {
            Label.AddAttributedNewLine();
            Label.AddAttributedText("Udgivet: ", 12, false, StyleManager.AppColor.DarkGray.Color);
            // PublishedDateTime is used as DateTime ticks and shown in dd.MM.yyyy format.
            Label.AddAttributedText(new DateTime(x.PublishedDateTime).ToString("dd.MM.yyyy"), 12, true, StyleManager.AppColor.CtaRed.Color);

            // Published items get the lock icon and drafts get the pencil, which matches the news
            // list page, where only drafts open the composer.
            lockImg.SetResourceImageWithBlackTint("Lock_24");
            lockImg.Alpha = 100;
        }
        else
        {
            lockImg.SetResourceImageWithBlackTint("Pencil_80");
            lockImg.Alpha = 100;
        }

        // Rendering comes after all the pieces have been appended, so the label shows the full
        // text at once.
        Label.RenderAttributedText();
    }
}
