/*
 * Shows one page notification as a scrollable page: its body text followed by one full-width
 * button per notification button, each opening its link in the browser. The model arrives through
 * the constructor, either directly or as a PageRequest payload, and its Header becomes the page
 * title. ViewDidLoad sets the navigation buttons and reactive bindings before InitView builds the
 * content.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using LP = AlreTor.BLL.CurrentPlatform.LP;
using AlreTor.BLL;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageNotification;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.PageNotification;

[Page("PageNotificationPage")]
public class PageNotificationFragment : EditPageFragmentBase
{
    private PageNotificationModel _pageNotification;

    public PageNotificationFragment(PageNotificationModel pageNotification) : base(pageNotification.Header)
    {
        _pageNotification = pageNotification;

        PageBackgroundColor = StyleManager.AppColor.White.Color;
        StatusBarStyle = VisualAppearance.Dark;

        AddUIFeature(UIFeature.ScrollView);
    }

    public PageNotificationFragment(PageRequest<PageNotificationModel> pageRequest) : this(pageRequest.Payload) { }

    public PageNotificationFragment() { }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();

        SetupRX();

        InitView();
    }

    void InitView()
    {
        ScrollView.Alpha = 1;
        ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;

        var label = new FDKLabel(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size, true);
        label.Text = _pageNotification.Text;
        ScrollView.AddStackedSubview(label);

        //Explicitly set size because GetSize() in LinearLayout.LayoutParams.cs can't find the correct size
        label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0));
        ScrollView.AddStackedSpacer(10.Px());

        // A null Buttons list adds no buttons. Each button's text is HTML-decoded, and its tap
        // opens the browser with the link of the item captured by that lambda.
        _pageNotification.Buttons?.ForEach(b =>
        {
            var btn = ButtonFactory.CreateButton(Context, new ButtonConfiguration(b.Text.FromHtmlEncoded(), ButtonConfiguration.ColorStyle.Success, AlreTor.BLL.SizeCategory.Large,
                () => { BrowserUtils.LaunchBrowser(b.Link); }));

            ScrollView.AddStackedSubview(btn);
            // The height comes from the button's ActualHeight after it joins the stack, with the
            // same 20px side margins as the text.
            btn.SetLinearLayoutParameters(LP.MatchParent, btn.ActualHeight, new Margins(20.Px(), 0, 20.Px(), 0));
        });
    }
}
