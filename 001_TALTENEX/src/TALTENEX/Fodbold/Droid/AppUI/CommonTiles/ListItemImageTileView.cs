/*
 * Shows one image across the tile's full width at a fixed height. The constructor chooses the
 * touch feedback from the configuration. InitTile sets the background colour and creates the image
 * view, then picks fit or crop scaling and takes the height from ImageHeight, with 200px as the
 * default. UpdateTile accepts either an ImageReference or an ActivityList whose Activity is an
 * ImageLinkDTO with a URL. Any other data leaves the current image in place.
 */
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class ListItemImageTileView : ListItemTileView
    {
        private ImageView _imageView;

        /// <summary>
        /// Holds the most recent activity image link. It is written only in UpdateTile.
        /// </summary>
        private ImageLinkDTO _imageLink;

        public ListItemImageTileView(Context context, ListItemImageTileConfiguration configuration) : base (context, configuration)
        {
            TouchDownVisualEffect = configuration.ShowVisualClickEffect ? TouchVisualEffect.Click : TouchVisualEffect.None;
        }
        
        protected override void InitTile()
        {
            base.InitTile();

            SetBackgroundColor(Configuration.TileBackgroundColor.ToColor());

            _imageView = new ImageView(Context);
            // The property pattern is true only for a ListItemImageTileConfiguration with FitImage
            // set. Every other configuration gets CenterCrop.
            _imageView.SetScaleType((Configuration is ListItemImageTileConfiguration { FitImage: true }) ? ImageView.ScaleType.FitCenter : ImageView.ScaleType.CenterCrop);

            ContentView.AddViewWithId(_imageView);
            // ImageHeight is cast to int, which drops any fraction. A configuration of another
            // type falls back to 200px.
            ANLayoutConstraints.Activate(_imageView.ConstrainFillWidth(),
                                         _imageView.ConstrainHeight(Configuration is ListItemImageTileConfiguration imageConfiguration ? (int)imageConfiguration.ImageHeight : 200.Px()));
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            if (data is ImageReference imageReference)
            {
                _imageView.SetImageReference(imageReference);
            }
            else if (data is ActivityList activity)
            {
                // An activity with a null ImageUrl, or one that is not an ImageLinkDTO, changes
                // nothing.
                if (activity.Activity is ImageLinkDTO link && link.ImageUrl != null)
                {
                    _imageLink = link;
                    // A URL that passes IsHttp(true) is loaded as a remote URL. Any other string
                    // is treated as an embedded resource name.
                    _imageView.SetImageReference(new ImageReference(_imageLink.ImageUrl, _imageLink.ImageUrl.IsHttp(true) ? ImageReference.ReferenceType.RemoteUrl : ImageReference.ReferenceType.EmbeddedResource));
                    // Activity images always use CenterCrop, whatever FitImage says. Because the
                    // scale type stays on the view, later ImageReference updates keep CenterCrop
                    // as well.
                    _imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                }
            }
        }
    }
}
