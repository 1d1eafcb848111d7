/*
 * Renders a tile with an info box above a vertical stack of club image rows. InitTile builds the
 * info box, the empty stack and the spacers once. UpdateTile receives the list of club images as
 * its data and restyles the title. It then builds one detail row per image, with club name, image
 * type, upload text and the image loaded from its URL. Spacers separate the rows but none follows
 * the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport.Tiles;

public class PassportImagesClubImagesTileView : ListItemTileView
{
    /// <summary>
    /// Holds the list from the latest UpdateTile call; the row loop compares each item with its
    /// last element.
    /// </summary>
    private List<ClubImage> _clubImages;
    private PassportImagesClubTileConfiguration config;
    private InfoBoxView _infoBox;
    private LinearLayout _imageStackView;

    public PassportImagesClubImagesTileView(Context context, PassportImagesClubTileConfiguration configuration) : base(context, configuration)
    {
    }

    protected override void InitTile()
    {
        base.InitTile();
        var conf = (PassportImagesClubTileConfiguration)Configuration;

        _infoBox = new InfoBoxView(Context);
        StackView.AddView(_infoBox);
        _infoBox.IconImageReference = new ImageReference("Info_80", ImageReference.ReferenceType.EmbeddedResource);
        _infoBox.IconImageTintColor = StyleManager.AppColor.FootballBlack.ColorInfo;
        _infoBox.IconImageVerticalAlignment = Alignment.VCenter;
        _infoBox.Build();
        _infoBox.ShowGrayBoxed();
        _infoBox.Label.Text = conf.InfoText;
        _infoBox.Label.SetFont(conf.DetailFontWeight, conf.DetailFontSize);
        _infoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));
        StackView.AddSpacerView(10.Px());

        // Separate container so UpdateTile can clear and refill the image rows without touching
        // the info box or spacers in StackView.
        _imageStackView = new LinearLayout(Context)
        {
            Orientation = Orientation.Vertical
        };
        StackView.AddView(_imageStackView);
        _imageStackView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

        StackView.AddSpacerView(20.Px());
    }

    /// <summary>
    /// _imageStackView is cleared before rows are added, so each call replaces the rows already
    /// there.
    /// </summary>
    public override void UpdateTile(string title, object data)
    {
        base.UpdateTile(data);
        // data must be a List<ClubImage> or null; any other type throws InvalidCastException, and
        // null leaves the stack empty after clearing.
        _clubImages = (List<ClubImage>)data;

        Label.ResetAll();
        Label.AddAttributedText(title, StyleManager.AppFont.ListItemTitle.Font, 17, StyleManager.AppColor.FootballBlack.Color);
        Label.RenderAttributedText();
        _imageStackView.RemoveAllViews();
        
        _clubImages?.ForEach((x) =>
        {
            var detailTextRows = new List<Controls.DetailTextRow>();
            // Text rows shrink from 14 bold for the club name to 12 regular for the type to 10
            // light for the upload line.
            detailTextRows.Add(new DetailTextRow(x.ClubName, StyleManager.AppFont.Bold(), 14, StyleManager.AppColor.FootballBlack.Color));
            detailTextRows.Add(new DetailTextRow(x.Type, StyleManager.AppFont.Regular(), 12, StyleManager.AppColor.FootballBlack.Color));
            // Updated is formatted as dd-MM-yyyy, and the uploader goes on a second line.
            detailTextRows.Add(new DetailTextRow($"Uploadet d. {x.Updated:dd-MM-yyyy}\naf {x.UpdatedBy}", StyleManager.AppFont.Light(), 10, StyleManager.AppColor.FootballBlack.Color));
            
            
            // The image is sized by the shared ProfilesList dimension, so every row's image has
            // the same size.
            var imageSettings = new DetailImageSettings(x.ImgUrl, StyleManager.Dimension.Images.ProfilesList);

            var profileDetailView = new DetailView(Context, detailTextRows, imageSettings);
            _imageStackView.Add(profileDetailView);
            profileDetailView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));

            // With three images, two spacers are added. An earlier item that compares equal to the
            // last one under != also gets no spacer after it.
            if (x != _clubImages?.Last())
            {
                _imageStackView.AddSpacerView(10.Px());
            }
        });
    }
}
