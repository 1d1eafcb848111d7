/*
 * Builds a gray rounded card that pairs a circular image with a multi-line styled label, placed
 * with constraint helpers. One constructor takes a list of DetailTextRow values and a
 * DetailImageSettings object; the settings decide whether the image shows, which side it sits on
 * and whether a right chevron can appear. Two others write a club or team name followed by one
 * bullet line per assignment, with the logo pinned top-right. In every constructor the label's
 * text segments are appended first, rendered once, and only then are constraints activated.
 * DetailTextRow and DetailImageSettings are plain holders whose shorter constructors fill style
 * defaults.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using Assignment = TALTENEX.Fodbold.BLL.Model.Assignment;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class DetailView : SSConstraintLayout
    {
        /// <summary>
        /// Created by every constructor, even when the settings hide the image; in that case it is
        /// constrained to size 0 rather than left out.
        /// </summary>
        public ImageView LogoImageView;
        public FDKLabel TextLabel;

        /// <summary>
        /// Same as the full constructor with no chevron and an empty image title.
        /// </summary>
        public DetailView(Context context, List<DetailTextRow> textRows, DetailImageSettings imageSettings)
            : this(context, textRows, imageSettings, false, "") { }

        public DetailView(Context context, List<DetailTextRow> textRows, DetailImageSettings imageSettings, bool showChevron, string imageTitle)
            : base(context)
        {
            Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.BackgroundGray.Color, 5.Px());

            LogoImageView = new FDKCircularImageView(base.Context, imageSettings.ImageSize, imageSettings.IsPersonDummy, imageTitle);
            AddViewWithId(LogoImageView);

            if (imageSettings.ShowImage)
            {
                // Person images fall back to the profile dummy resource and everything else to the
                // club logo dummy; this name is passed with the remote URL.
                var dummy = imageSettings.IsPersonDummy ? AppResources.GetProfileDummyImageResName() : AppResources.GetClubLogoDummyImageResName();
                LogoImageView.SetImageReference(new ImageReference(imageSettings.ImageUrl, ImageReference.ReferenceType.RemoteUrl, dummy));
            }
            TextLabel = new FDKLabel(context, true);
            AddViewWithId(TextLabel);

            // A null or empty list leaves the label with no text, but it is still rendered and
            // laid out below.
            if (textRows.NotNullAndAny())
            {
                for (int i = 0; i < textRows.Count; i++)
                {
                    TextLabel.AddAttributedText(textRows[i].Text, textRows[i].Font, textRows[i].Size, textRows[i].Color);
                    // Newlines go only between rows, so three rows produce two newlines and no
                    // trailing blank line.
                    if (i < textRows.Count -1)
                    {
                        TextLabel.AddAttributedNewLine();
                    }
                }
            }
            TextLabel.RenderAttributedText();

            ImageView chevron = null;
            if (showChevron)
            {
                // The condition reduces to !ShowImage || IsPersonDummy: a chevron is added only
                // when the right edge is free, either because the image is hidden or because a
                // person image sits on the left. A visible non-person image occupies the right, so
                // no chevron is added.
                if (!imageSettings.ShowImage || (imageSettings.ShowImage && imageSettings.IsPersonDummy))
                {
                    chevron = new ImageView(base.Context);
                    chevron.SetScaleType(ImageView.ScaleType.CenterInside);
                    AddViewWithId(chevron);
                    AlreTor.BLL.SSLib.AppResources.SetImageFromResource(chevron, "MO_Chevron_Right_36", StyleManager.AppColor.FootballBlack.Color);
                }
            }
          
            if (imageSettings.ShowImage)
            {
                // Non-person images sit at the right with the text to their left; person images
                // below take the left with the text to their right.
                if (!imageSettings.IsPersonDummy)
                {
                    ANLayoutConstraints.Activate(LogoImageView.ConstrainSize(imageSettings.ImageSize),
                        LogoImageView.ConstrainCenterY(10.Px()),
                        LogoImageView.ConstrainRight(10.Px()),
                        TextLabel.ConstrainLeft(10.Px()),
                        TextLabel.ConstrainCenterY(5.Px()),
                        TextLabel.Constrain(ConstraintAnchor.Right, LogoImageView, ConstraintAnchor.Left, 10.Px()),
                        TextLabel.ConstrainWrapHeight());
                }
                else
                {
                    ANLayoutConstraints.Activate(LogoImageView.ConstrainSize(imageSettings.ImageSize),
                        LogoImageView.ConstrainCenterY(10.Px()),
                        LogoImageView.ConstrainLeft(10.Px()),
                        TextLabel.ConstrainRight(10.Px()),
                        TextLabel.ConstrainCenterY(5.Px()),
                        TextLabel.Constrain(ConstraintAnchor.Left, LogoImageView, ConstraintAnchor.Right, 10.Px()),
                        TextLabel.ConstrainWrapHeight());
                }
            }
            else
            {
                // With no image, the logo view collapses to size 0 at the right and the label
                // spans the card with 10px margins on both sides.
                ANLayoutConstraints.Activate(LogoImageView.ConstrainSize(0),
                    LogoImageView.ConstrainCenterY(),
                    LogoImageView.ConstrainRight(),
                    TextLabel.ConstrainLeft(10.Px()),
                    TextLabel.ConstrainCenterY(5.Px()),
                    TextLabel.ConstrainRight(10.Px()),
                    TextLabel.ConstrainWrapHeight());
            }

            // The label's existing right constraint is removed first so it doesn't carry two right
            // constraints. It is then pinned 30px from the right, and the 30x22px chevron sits 4px
            // from the right edge, centered vertically.
            if (chevron != null)
            {
                ANLayoutConstraints.Deactivate(TextLabel, ConstraintAnchor.Right);
                ANLayoutConstraints.Activate(TextLabel.ConstrainRight(30.Px()), chevron.ConstrainRight(4.Px()), chevron.ConstrainHeight(22.Px()), chevron.ConstrainWidth(30.Px()), chevron.ConstrainCenterY());
            }
        }

        /// <summary>
        /// A null club leaves the logo without an image reference and the label empty, but the
        /// layout is still built. A null assignments list gives just the club name.
        /// </summary>
        public DetailView(Context context, ClubModel club, List<Assignment> assignments) : base(context)
        {
            Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.BackgroundGray.Color, 5.Px());

            // A null club gives the logo an empty title; the null check below guards the text
            // and image setup.
            LogoImageView = new FDKCircularImageView(base.Context, 25.Px(), false, true, club?.Name ?? "", false);
            AddViewWithId(LogoImageView);
            TextLabel = new FDKLabel(context, true);
            AddViewWithId(TextLabel);
            FrameLayout layoutRowPool = new FrameLayout(context);
            AddViewWithId(layoutRowPool);

            if (club != null)
            {
                LogoImageView.SetImageReference(new ImageReference(club?.LogoUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetClubLogoDummyImageResName()));

                TextLabel.AddAttributedText(club.Name, StyleManager.AppFont.SemiBold(), 13f, StyleManager.AppColor.FootballBlack.Color);
                // Each assignment adds its newline before its text, so two assignments give
                // "name", "• A", "• B" with no trailing newline.
                assignments?.ForEach(x =>
                {
                    TextLabel.AddAttributedNewLine();
                    TextLabel.AddAttributedText($"{'•'} {x.Name}", StyleManager.AppFont.Light(), 12f, StyleManager.AppColor.FootballBlack.Color);
                });
            }
            TextLabel.RenderAttributedText();


            // The logo is pinned to the top rather than centered because the label can grow to
            // many lines. The 10px frame is placed below the label at the left edge; nothing is
            // added to it here.
            ANLayoutConstraints.Activate(
                LogoImageView.ConstrainSize(25.Px()),
                LogoImageView.ConstrainTop(10.Px()),
                LogoImageView.ConstrainRight(10.Px()),
                TextLabel.ConstrainLeft(10.Px()),
                TextLabel.ConstrainTop(10.Px()),
                TextLabel.Constrain(ConstraintAnchor.Right, LogoImageView, ConstraintAnchor.Left, 15.Px()),
                TextLabel.ConstrainWrapHeight(),
                layoutRowPool.ConstrainSize(10.Px()),
                layoutRowPool.ConstrainTopToBottom(TextLabel),
                layoutRowPool.ConstrainLeft());
        }


        /// <summary>
        /// Same layout as the club constructor, but every assignment line is followed by rowPool in
        /// parentheses when it has visible characters.
        /// </summary>
        public DetailView(Context context, TeamDTOBasic team, List<Assignment> assignments, string rowPool ) : base(context)
        {
            Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.BackgroundGray.Color, 5.Px());

            // A null team gives the logo an empty title; the null check below guards the rest.
            LogoImageView = new FDKCircularImageView(base.Context, 25.Px(), false, true, team?.Name ?? "", false);
            AddViewWithId(LogoImageView);
            TextLabel = new FDKLabel(context, true);
            AddViewWithId(TextLabel);
            FrameLayout layoutRowPool = new FrameLayout(context);
            AddViewWithId(layoutRowPool);

            if (team != null)
            {
                LogoImageView.SetImageReference(new ImageReference(team.LogoUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetClubLogoDummyImageResName()));

                TextLabel.AddAttributedText(team.Name, StyleManager.AppFont.SemiBold(), 13f, StyleManager.AppColor.FootballBlack.Color);
                assignments?.ForEach(x =>
                {
                    TextLabel.AddAttributedNewLine();
                    // With rowPool "A", a line reads "• Name (A)"; with a blank rowPool it reads
                    // "• Name " with an empty suffix.
                    TextLabel.AddAttributedText($"{'•'} {x.Name} {(rowPool.HasVisibleCharacters()?"("+rowPool+")":"")}", StyleManager.AppFont.Light(), 12f, StyleManager.AppColor.FootballBlack.Color);
                });
            }
            TextLabel.RenderAttributedText();


            ANLayoutConstraints.Activate(
                LogoImageView.ConstrainSize(25.Px()),
                LogoImageView.ConstrainTop(10.Px()),
                LogoImageView.ConstrainRight(10.Px()),
                TextLabel.ConstrainLeft(10.Px()),
                TextLabel.ConstrainTop(10.Px()),
                TextLabel.Constrain(ConstraintAnchor.Right, LogoImageView, ConstraintAnchor.Left, 15.Px()),
                TextLabel.ConstrainWrapHeight(),
                layoutRowPool.ConstrainSize(10.Px()),
                layoutRowPool.ConstrainTopToBottom(TextLabel),
                layoutRowPool.ConstrainLeft());
        }
    }

    /// <summary>
    /// One styled line of text for a DetailView. The one- and two-argument constructors default to
    /// the Body font and FootballBlack, and the one-argument form also uses Body size.
    /// </summary>
    public class DetailTextRow
    {
        public string Text;
        public Typeface Font;
        public float Size;
        public Color Color;

        public DetailTextRow(string text)
        {
            Text = text;
            Font = StyleManager.AppFont.Body.Font;
            Size = StyleManager.AppFont.Body.Size;
            Color = StyleManager.AppColor.FootballBlack.Color;
        }

        public DetailTextRow(string text, float size)
        {
            Text = text;
            Font = StyleManager.AppFont.Body.Font;
            Size = size;
            Color = StyleManager.AppColor.FootballBlack.Color;
        }

        public DetailTextRow(string text, Typeface font, float size, Color color)
        {
            Text = text;
            Font = font;
            Size = size;
            Color = color;
        }
    }

    /// <summary>
    /// Creates settings for specifying an image in a detailview.
    /// </summary>
    public class DetailImageSettings
    {
        /// <summary>
        /// Defaults to true, so only the bool constructor can hide the image.
        /// </summary>
        public bool ShowImage { get; set; } = true;
        public string ImageUrl { get; set; }
        public bool IsPersonDummy { get; set; }
        /// <summary>
        /// Every constructor keeps this style default except the one that takes a size.
        /// </summary>
        public int ImageSize { get; set; } = StyleManager.Dimension.Images.DetailList;

        /// <summary>
        /// Leaves ImageUrl null and IsPersonDummy false.
        /// </summary>
        public DetailImageSettings(bool showImage)
        {
            ShowImage = showImage;
        }

        public DetailImageSettings(string imageUrl)
        {
            ImageUrl = imageUrl;
        }

        /// <summary>
        /// Only this constructor sets IsPersonDummy, which switches the placeholder to the profile
        /// dummy and moves the image to the left.
        /// </summary>
        public DetailImageSettings(string imageUrl, bool isPersonDummy)
        {
            ImageUrl = imageUrl;
            IsPersonDummy = isPersonDummy;
        }

        public DetailImageSettings(string imageUrl, int imageSize)
        {
            ImageUrl = imageUrl;
            ImageSize = imageSize;
        }
    }
}
