/*
 * Renders a news item as a rounded list tile. The left-side image carries a centred play or
 * long-read icon. A header row holds the union name and the publish date, with the headline below
 * and a chevron on the right. Render builds the views and constraints once from InitTile.
 * UpdateTile converts a News object into strings and flags and passes them to Update, which clears
 * and refills the labels on each call.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using ConstraintAnchor = AlreTor.BLL.CurrentPlatform.ConstraintAnchor;

namespace TALTENEX.Fodbold.Droid.AppUI.News
{
    public class NewsListItemTileView : ListItemTileView
    {
        private FDKLabel titleLabel;
        private FDKLabel dateLabel;
        private FDKLabel infoLabel;
        private ImageView iconView;

        public NewsListItemTileView(Context context, NewsItemTileConfiguration configuration) : base(context, configuration)
        {
            // Rounds the tile's cell view corners to 10.
            CellViewCornerRadius = 10;
        }

        protected override void InitTile()
        {
            base.InitTile();

            Render();
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // The cast throws InvalidCastException if data is not a News object.
            var news = (TALTENEX.Fodbold.BLL.DAL.AppService.DTO.News)data;

            // A publish date is formatted in the invariant culture, giving day, abbreviated
            // English month and four-digit year separated by ". ". A missing date becomes an empty
            // string. The union name is passed as the sender shown in the header row.
            Update(news.Headline, news.PublishDate.HasValue ? news.PublishDate.Value.ToString("d. MMM. yyyy", System.Globalization.CultureInfo.InvariantCulture) : "", news.UnionName,
                news.ImageUrl, news.IsVideo, news.IsLongRead);
        }

        private void Render()
        {
            // Groups the date and the sender line in one layout, so the headline below can anchor
            // to its bottom edge.
            var textContent = new SSConstraintLayout(Context);
            ContentView.Add(textContent);

            dateLabel = LabelFactory.Create(Context, GravityFlags.Right, true);
            textContent.AddSubview(dateLabel);

            titleLabel = LabelFactory.Create(Context, true);
            textContent.AddSubview(titleLabel);

            infoLabel = LabelFactory.Create(Context, true);
            ContentView.AddSubview(infoLabel);

            ChevronImageView = new ImageView(Context);
            ChevronImageView.SetImageResource(Resource.Drawable.chevron_red);
            // Tints the chevron with the configuration's title text colour.
            ChevronImageView.SetColorFilter(Configuration.TitleTextColor.NativeColor());
            ContentView.Add(ChevronImageView);

            iconView = new ImageView(Context);
            ContentView.Add(iconView);

            // The text block starts 20 px right of the left image. The date hugs the right edge,
            // and the sender label ends 5 px before the date so a long name cannot overlap it. The
            // headline label sits 5 px under the text block, stops 10 px before the chevron and is
            // at least 38 px tall.
            ANLayoutConstraints.Activate(
                textContent.Constrain(ConstraintAnchor.Left, LeftSideImageView, ConstraintAnchor.Right, 20.Px()),
                textContent.ConstrainToParent(ConstraintAnchor.Right, 10.Px()),
                textContent.ConstrainToParent(ConstraintAnchor.Top, 10.Px()),
                textContent.ConstrainWrapHeight(),
                dateLabel.ConstrainToParent(ConstraintAnchor.Right, 10.Px()),
                dateLabel.ConstrainCenterY(),
                dateLabel.ConstrainWrapWidth(),
                dateLabel.ConstrainWrapHeight(),
                titleLabel.ConstrainToParent(ConstraintAnchor.Left),
                titleLabel.ConstrainCenterY(),
                titleLabel.Constrain(ConstraintAnchor.Right, dateLabel, ConstraintAnchor.Left, 5.Px()),
                titleLabel.ConstrainWrapHeight(),
                infoLabel.Constrain(ConstraintAnchor.Left, textContent, ConstraintAnchor.Left),
                infoLabel.Constrain(ConstraintAnchor.Right, ChevronImageView, ConstraintAnchor.Left, 10.Px()),
                infoLabel.Constrain(ConstraintAnchor.Top, textContent, ConstraintAnchor.Bottom, 5.Px()),
                infoLabel.ConstrainHeightGreaterThanOrEqualTo(38.Px()),

                ChevronImageView.ConstrainCenterY(),
                ChevronImageView.ConstrainToParent(ConstraintAnchor.Right, 10.Px()),
                ChevronImageView.ConstrainSize(22.Px()),

                iconView.ConstrainSize(30.Px()), iconView.ConstrainCenterX(LeftSideImageView), iconView.ConstrainCenterY(LeftSideImageView)

            );
        }

        void Update(string title, string date, string sender, string imgUrl, bool isVideo, bool isLongread)
        {
            // Clears all three labels first so a recycled tile shows none of the previous item's
            // text.
            infoLabel.ResetAll();
            titleLabel.ResetAll();
            dateLabel.ResetAll();
            infoLabel.Show();

            // The date is written only when there is a sender, so an item without a union name
            // shows an empty header row even if it has a date.
            if (sender.HasVisibleCharacters())
            {
                // The sender goes into titleLabel, upper-cased, at size 12 in the CTA red.
                titleLabel.AddAttributedText(sender.ToUpper(), 12, false, TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.CtaRed.Color);
                titleLabel.RenderAttributedText();
                dateLabel.AddAttributedText(date, 11, false, TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.Color);
                dateLabel.RenderAttributedText();
            }

            if (title.HasVisibleCharacters()) 
            { 
                // The headline is bold at size 14 and followed by a line break.
                infoLabel.AddAttributedText(title, 14, true, TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.Color);
                infoLabel.AddAttributedNewLine();
            }
            // Rendered even when no headline was added, so the cleared label is redrawn empty.
            infoLabel.RenderAttributedText();

            // The image is loaded only when the configuration defines a left-side image and the
            // URL has content. Otherwise the previous image is left in place.
            if (Configuration.LeftSideImage != null && !imgUrl.IsNullEmptyOrWhiteSpace())
            {
                LeftSideImageView.SetImage(imgUrl.ToString().ToUri());
            }

            // Video takes precedence when an item is both video and long-read.
            if (isVideo)
            {
                iconView.SetImageReference(new ImageReference("Play_80", ImageReference.ReferenceType.EmbeddedResource));
            }
            else if (isLongread)
            {
                iconView.SetImageReference(new ImageReference("Longread_80", ImageReference.ReferenceType.EmbeddedResource));
            }

            // Without either flag the icon is hidden, not cleared, so an older image stays set but
            // is not shown.
            ANLayoutConstraints.Activate(
                iconView.ConstrainVisibility(isVideo || isLongread ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone));


        }
    }
}
