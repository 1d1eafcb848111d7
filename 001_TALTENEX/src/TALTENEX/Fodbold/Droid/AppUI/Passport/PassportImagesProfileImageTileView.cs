/*
 * A list tile that shows a title label with a circular profile image centred below it and a button
 * group anchored under the image. It finds its PassportImagesViewModel through ViewModelProvider
 * using the configuration's UnderlyingViewModelProviderId, and only subscribes when one is found.
 * Any non-null IsProfileImageDirty value clears the flag and reloads the image from the local
 * user's profile image. UpdateTile sets the label and loads the image from the tile data, treated
 * as a remote URL, with the dummy profile image as a fallback.
 */
using System;
using System.Drawing;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using ImageView = Android.Widget.ImageView;
using TXT = TALTENEX.Fodbold.BLL.TXT;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport
{
    public class PassportImagesProfileImageTileView : ListItemTileView
    {
        /// <summary>
        /// Created in InitTile; UpdateTile and UpdateImage both use it, so they depend on InitTile
        /// having run first.
        /// </summary>
        private FDKCircularImageView imageView;
        public string ImageUrl { get; set; }

        /// <summary>
        /// Looked up on every access rather than cached; it is null when the provider has nothing
        /// for the id.
        /// </summary>
        private PassportImagesViewModel ViewModel => (PassportImagesViewModel) ViewModelProvider.Instance.Get(Configuration.UnderlyingViewModelProviderId);

        public PassportImagesProfileImageTileView(Context c, PassportImagesProfileTileConfiguration configuration) : base(c, configuration)
        {
            SetupRX();
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            if (ViewModel != null)
            {
                valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsProfileImageDirty).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                {
                    // Any non-null value triggers this, true or false. The flag is cleared before
                    // the reload, and the image comes from the local user, not from ImageUrl.
                    ViewModel.IsProfileImageDirty = null;
                    UpdateImage(AuthorizationUtils.LocalUser.ProfileImage);
                }));
            }
        }
        
        protected override void InitTile()
        {
            base.InitTile();

            var c = (PassportImagesProfileTileConfiguration)Configuration;

            imageView = new FDKCircularImageView(Context, StyleManager.Dimension.Images.ProfileInfo, c.LeftSideImageInspectionEnabled, c.LeftSideImageInspectionTitle);
            // The dummy image stays visible until a reference has been loaded.
            imageView.SetImageResource(AppResources.GetProfileDummyImageRes());
            imageView.SetSize(StyleManager.Dimension.Images.ProfileInfo, StyleManager.Dimension.Images.ProfileInfo);
            imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            ContentView.AddViewWithId(imageView);
            
            // Centres the image horizontally directly under the label, as a square with sides of
            // imageView.Size.
            ANLayoutConstraints.Activate(
                imageView.ConstrainCenterX(),
                imageView.ConstrainTopToBottom(Label),
                imageView.ConstrainSize(imageView.Size, imageView.Size)
            );

            // Anchors the configured button group to the image with a 20 px spacing.
            InitBottomAnchoredButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration, imageView, 20.Px());
        }

        public override void UpdateTile(string title, object data)
        {
            base.UpdateTile(title, data);

            Label.ResetAll();
            Label.AddAttributedText(title, StyleManager.AppFont.ListItemTitle.Font, 17f, StyleManager.AppColor.FootballBlack.Color);
            Label.RenderAttributedText();
            
            imageView.InspectionTitle = title;
            // The data is turned into a URL string, so null data gives a null URL. The named dummy
            // resource is the fallback, and the request size is a square of imageView.Size.
            imageView.SetImageReference(new ImageReference(data?.ToString(), ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()), new Size(imageView.Size, imageView.Size));
        }

        public void UpdateImage(string imageUrl)
        {
            // Unlike UpdateTile, this sets the inspection title to the local person's full name
            // instead of the tile title.
            imageView.InspectionTitle = AuthorizationUtils.LocalPerson.FullName;
            imageView.SetImageReference(new ImageReference(imageUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()), new Size(imageView.Size, imageView.Size));
        }
    }
}
