/*
 * Drives the feedback page, which offers four channels: service status, mail, Facebook and the
 * platform's app store. On the first resume it builds a slim header tile and then the list menu. A
 * selected item's enum name is parsed back to decide the action: three channels open a browser
 * link, and mail opens the mail composer. In dev builds the user first chooses between a prefilled
 * error report and ordinary feedback.
 */
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using static AlreTor.BLL.RxUI.RxInteraction;
using static TALTENEX.Fodbold.BLL.Lib;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;

namespace TALTENEX.Fodbold.BLL.ViewModels.About;

/// <summary>
/// ViewModel for feedback page item selections
/// </summary>
public class FeedbackViewModel : ViewModelBase
{
    #region Constructors
    public FeedbackViewModel()
    {
        // The title is read from the text resources before the header builds its tile from
        // ViewTitle.
        ViewTitle = TXT.Get("feedback");
        AnalyticsTrackingSegment = TrackingAppSegment.DI;
    }
    #endregion

    #region Overrides
    public override void OnAssociatedViewResume(bool firstResume)
    {
        // Header and menu are built only on the first resume, because InitPageHeaderItems also
        // calls BuildMenu.
        if (firstResume)
            InitPageHeaderItems();
            
        base.OnAssociatedViewResume(firstResume);
    }

    public override async void OnAssociatedListItemSelected(ListItemModel listItem)
    {
        base.OnAssociatedListItemSelected(listItem);

        // The identifier was written in BuildMenu as the enum member's name, which is parsed back
        // here.
        switch(listItem.NavigationIdentifier.ToEnum<FeedBackType>(true))
        {
            case FeedBackType.AppStore:
                // iOS opens the App Store, and any other platform opens Google Play.
                var url = Global.AppPlatform == Platform.iOS ? "https://apps.apple.com/app/id000000000" : "https://play.google.com/store/apps/details?id=com.example.football";
                IsBusy = true;
                RequestBrowser(url);
                IsBusy = false;
                break;
            case FeedBackType.Drift:
                IsBusy = true;
                RequestBrowser("https://status.football-app.example");
                IsBusy = false;
                break;
            case FeedBackType.Facebook:
                IsBusy = true;
                RequestBrowser("https://www.facebook.com/groups/example-group");
                IsBusy = false;
                break;
            case FeedBackType.Mail:
                var deviceId = CoreSettings.GetDeviceID();
                // The subject joins device id, version.build, platform and OS version, for example
                // "App Feedback / Device 17 / App 3.2.145 / Android 14".
                var mailSubject = $"App Feedback / Device {deviceId} / App {Global.AppVersion}.{Global.AppVersion.BuildNumber} / {Global.AppPlatform} {Global.OSVersion}";
                
                if (Global.IsDev)
                {
                    var result = await AwaitConfirmationDialog("Dette er en testversion, derfor har du mulighed for vælge mellem at sende en fejlbeskrivelse eller en almindelig feedback mail.", "Feedback (Test)", Command.Custom1Option("Fejl beskrivelse"), Command.Custom2Option("Feedback"));
                    // Only Custom1 leads to the error report; choosing "Feedback", or any other
                    // result, sends the ordinary support mail.
                    if(result == Command.RecoveryOption.Custom1)
                        CreateErrorReport(mailSubject, deviceId);
                    else
                        RequestEmailSender(mailSubject, "support@football-app.example");
                }
                else
                    RequestEmailSender(mailSubject, "support@football-app.example");
                break;
        }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Builds a single header tile with the view title in white at 32pt and no space below, then
    /// builds the menu.
    /// </summary>
    protected override void InitPageHeaderItems()
    {
        base.InitPageHeaderItems();

        var pageHeaderItems = new List<TileModel>();

        //Main metadata tile
        var metadataTileConfiguration = new SlimPageHeaderConfiguration() { Title = ViewTitle, TitleTextColor = AppColor.White.ColorInfo, TitleFontSize = 32f, SpaceBelow = 0f};
        var metadataTileModel = new TileModel() { CellIdentifier = TileIdentifier.SlimPageHeader.ToString(), Extras = metadataTileConfiguration};
        pageHeaderItems.Add(metadataTileModel);

        PageHeaderItems = pageHeaderItems;
        BuildMenu();
    }
    #endregion

    #region Helpers
    private void BuildMenu()
    {
        // Local factory so all four rows share the same red tile styling, white icon tint and
        // chevron.
        ListItemModel NewItem(string title, FeedBackType navigation, string icon)
        {
            return new ListItemModel()
            {
                Title = title,
                NavigationIdentifier = navigation.ToString(),
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                ShowChevron = true,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    CellBackgroundColor = AppColor.BackgroundRed.ColorInfo,
                    TileBackgroundColor = AppColor.TaltenexRed.ColorInfo,
                    TitleTextColor = AppColor.White.ColorInfo,
                    TitleFontSize = AppFont.H5.Size,
                    LeftSideImage = new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource, AppColor.White.ColorInfo),
                    LeftSideImageSize = Dimension.Images.MenuIcon,
                    LeftSideImageLeftMargin = 20
                }
            };
        }

        // Holds the icon resource name passed to NewItem as the icon, chosen per platform.
        var appStoreNavigationIdentifier = Global.AppPlatform == Platform.iOS ? "Appstore_80" : "GooglePlay_80";
        var appStoreTitle = Global.AppPlatform == Platform.iOS ? "App Store" : "Google Play";

        // The display order here differs from the enum's order; the order in which items are
        // listed decides what the user sees.
        FlatListItems = new List<ListItemModel>()
        {
            NewItem("Driftstatus", FeedBackType.Drift, "Health_80"),
            NewItem("Mail", FeedBackType.Mail, "MessageSettings_80"),
            NewItem("Facebook", FeedBackType.Facebook, "Facebook_80"),
            NewItem(appStoreTitle, FeedBackType.AppStore, appStoreNavigationIdentifier)
        };
    }

    /// <summary>
    /// Sends a prefilled error report to the test address. The body starts with version, build,
    /// device and user lines, followed by two Danish prompts with blank lines for the user's
    /// answers.
    /// </summary>
    private void CreateErrorReport(string mailSubject, int deviceId)
    {
        var mailTo = "apptest@football-app.example";
        // A device id of 0 is replaced by the one from AppResources before it goes into the
        // report.
        if (deviceId == 0)
            deviceId = AppResources.GetDeviceID();
        var appVersionString = Global.AppVersion.ToString();
        var appVersionBuildNumber = Global.AppVersion.BuildNumber.Value;
        var userAccount = AuthorizationUtils.LocalUser.Username;
        var userId = AuthorizationUtils.LocalUser.UserID;
        var newline = StringUtils.NewLine;

        var templateText = $"App version: {appVersionString} ({appVersionBuildNumber}){newline} Device: {deviceId}{newline} User: {userAccount} ({userId}){newline}------------------------{newline}Hvor opstod fejlen?{newline}{newline}{newline}------------------------{newline}Beskriv fejlen:{newline}{newline}";
        RequestEmailSender(mailSubject, templateText, mailTo);
    }
    #endregion

    #region Model
    /// <summary>
    /// Member names double as list item navigation identifiers, so renaming one changes the stored
    /// identifier and the parsing in OnAssociatedListItemSelected together.
    /// </summary>
    enum FeedBackType
    {
        Drift,
        Mail,
        Facebook,
        AppStore
    }
    #endregion
}
