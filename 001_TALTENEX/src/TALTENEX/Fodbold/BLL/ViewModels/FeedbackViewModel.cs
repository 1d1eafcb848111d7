/*
 * Drives the feedback page. On first resume it builds a slim header and four menu items, and each
 * item stores a FeedBackType name as its navigation identifier. When an item is selected, that
 * name is parsed back to the enum and the matching action runs. The actions open a store, status
 * or social page in the browser, or compose a support mail. In development builds, the mail option
 * first asks whether to send a bug report, whose body is prefilled with version, device and user
 * details.
 */
namespace TALTENEX.Fodbold.BLL.ViewModels
{
    using global::AlreTor.BLL;
    using global::AlreTor.BLL.Media;
    using global::AlreTor.BLL.RxUI;
    using global::System.Collections.Generic;
    using ControlConfiguration;
    using Model;
    using Styling;

    public class FeedbackViewModel : ViewModelBase
    {
        /// <summary>
        /// The title is set here so the header built later in InitPageHeaderItems can read
        /// ViewTitle.
        /// </summary>
        public FeedbackViewModel()
        {
            ViewTitle = TXT.Get("feedback");
            AnalyticsTrackingSegment = TrackingAppSegment.IS;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // The header and menu are built only on the first resume, so returning to the page
            // keeps the existing items.
            if (firstResume)
            {
                this.InitPageHeaderItems();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        /// <summary>
        /// The base handler runs first. NavigationIdentifier must hold a FeedBackType name, as
        /// written by BuildMenu.
        /// </summary>
        public override async void OnAssociatedListItemSelected(Model.ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // Parses back the string that navigation.ToString() produced in BuildMenu.
            FeedBackType type = listItem.NavigationIdentifier.ToEnum<FeedBackType>(true);

            switch (type)
            {
                case FeedBackType.AppStore:

                    // iOS gets the iOS store page, and every other platform gets the Android store
                    // page, matching the label chosen in BuildMenu.
                    var url = Global.AppPlatform == Platform.iOS
                        ? "https://apps.apple.com/dk/app/fodbold/id521095398"
                        : "https://play.google.com/store/apps/details?id=dk.taltenex.Fodbold";

                    // IsBusy is raised and cleared around a synchronous call, so it only covers
                    // the browser request itself.
                    this.IsBusy = true;
                    this.RequestBrowser(url);
                    this.IsBusy = false;

                    break;

                case FeedBackType.Drift:

                    this.IsBusy = true;
                    this.RequestBrowser("https://status.football-app.example");
                    this.IsBusy = false;

                    break;

                case FeedBackType.Facebook:

                    this.IsBusy = true;
                    this.RequestBrowser("https://www.facebook.com/groups/fodboldapp");
                    this.IsBusy = false;

                    break;

                case FeedBackType.Mail:

                    var deviceID = DAL.SQLite.Entities.CoreSettings.GetDeviceID();
                    // The subject joins the device id, app version with build number, platform and
                    // OS version, separated by slashes.
                    string mailSubject = $"App Feedback / Device {deviceID} / App {Global.AppVersion}.{Global.AppVersion.BuildNumber} / {Global.AppPlatform} {Global.OSVersion}";

                    if (Global.IsDev)
                    {
                        // Development builds get a two-option dialog. The first custom option
                        // leads to the prefilled error report, and any other result leads to the
                        // plain feedback mail.
                        var command = await this.AwaitConfirmationDialog("Dette er en testversion, derfor har du mulighed for vælge mellem at sende en fejlbeskrivelse eller en almindelig feedback mail.", "Feedback (Test)", RxInteraction.Command.Custom1Option("Fejl beskrivelse"), RxInteraction.Command.Custom2Option("Feedback"));

                        if (command == RxInteraction.Command.RecoveryOption.Custom1)
                            this.CreateErrorReport(mailSubject, deviceID);
                        else
                            RequestEmailSender(mailSubject, "support@football-app.example");
                    }
                    else
                    {
                        RequestEmailSender(mailSubject, "support@football-app.example");
                    }

                    break;
            }
        }

        protected override void InitPageHeaderItems()
        {
            base.InitPageHeaderItems();

            var pageHeaderItems = new List<TileModel>();

            SlimPageHeaderConfiguration config = new SlimPageHeaderConfiguration
            {
                Title = ViewTitle,
                TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                TitleFontSize = 32f,
                SpaceBelow = 0
            };

            // The header is a single tile. Its CellIdentifier is the SlimPageHeader name, and its
            // Extras carry the configuration above.
            pageHeaderItems.Add(new TileModel { CellIdentifier = nameof(TileIdentifier.SlimPageHeader), Extras = config });

            PageHeaderItems = pageHeaderItems;

            // The menu is built together with the header, so both appear on the first resume.
            this.BuildMenu();
        }

        private void BuildMenu()
        {
            // Local factory that gives every menu item the same red styling and chevron. Only the
            // title, the navigation value and the embedded icon name vary.
            ListItemModel NewItem(string title, FeedBackType navigation, string icon)
            {
                return new ListItemModel
                {
                    Title = title,
                    NavigationIdentifier = navigation.ToString(),
                    CellIdentifier = nameof(TileIdentifier.ListItem),
                    ShowChevron = true,
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        TileBackgroundColor = StyleManager.AppColor.TaltenexRed.ColorInfo,
                        TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                        TitleFontSize = StyleManager.AppFont.H5.Size,
                        LeftSideImage = new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.White.ColorInfo),
                        LeftSideImageSize = StyleManager.Dimension.Images.MenuIcon,
                        LeftSideImageLeftMargin = 20
                    }
                };
            }

            // The label and icon of the fourth item follow the platform, matching the link opened
            // when that item is selected.
            string appLink = Global.AppPlatform == Platform.iOS ? "App Store" : "Google Play";
            string appIcon = Global.AppPlatform == Platform.iOS ? "Appstore_80" : "GooglePlay_80";

            // The order of this list sets the display order.
            this.FlatListItems = new List<ListItemModel>()
            {
                  NewItem("Driftstatus", FeedBackType.Drift , "Health_80"),
                  NewItem("Mail", FeedBackType.Mail, "MessageSettings_80"),
                  NewItem("Facebook", FeedBackType.Facebook, "Facebook_80"),
                  NewItem(appLink, FeedBackType.AppStore, appIcon),
            };
        }

        private void CreateErrorReport(string mailSubject, int deviceId)
        {
            string receiver = "apptest@football-app.example";

            // A device id of 0 from the settings store is replaced by the id from the app
            // resources. The subject passed in was built earlier and still shows the original
            // value.
            if (deviceId == 0)
            {
                deviceId = Lib.AppResources.GetDeviceID();
            }

            var version = Global.AppVersion.ToString();
            int build = (int)Global.AppVersion.BuildNumber;

            string username = Auth.AuthorizationUtils.LocalUser.Username;
            int userid = Auth.AuthorizationUtils.LocalUser.UserID;

            string nl = "\r\n";
            // The body has version, build, device and user lines, followed by two prompt sections
            // separated by dashed lines and left blank for the user. Every line ends with CRLF.
            string messageBody = $"App version: {version} ({build}){nl}" +
                                 $" Device: {deviceId}{nl}" +
                                 $" User: {username} ({userid}){nl}" +
                                 $"------------------------{nl}" +
                                 $"Hvor opstod fejlen?{nl}{nl}" +
                                 $"{nl}------------------------{nl}" +
                                 $"Beskriv fejlen:{nl}{nl}";

            this.RequestEmailSender(mailSubject, messageBody, receiver);
        }

        /// <summary>
        /// These member names are stored as strings in NavigationIdentifier and parsed back on
        /// selection, so renaming one changes both sides.
        /// </summary>
        private enum FeedBackType
        {
            Drift,
            Mail,
            Facebook,
            AppStore
        }
    }
}
