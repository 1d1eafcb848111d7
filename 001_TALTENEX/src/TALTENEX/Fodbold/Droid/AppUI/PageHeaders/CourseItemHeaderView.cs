/*
 * Builds a course page header whose one title label shows the course title in upper case. When the
 * summary has visible characters, the label also shows the summary, a "Status" caption and the
 * course status in bold. Fill builds this content once the view is attached, through
 * AddedToSuperview. UpdateTitle rebuilds the same content with a different title. Both paths reset
 * the label, append attributed runs and render only at the end, so the label must be reset before
 * appending and rendered last.
 */
using Android.Content;
using Android.Gms.Maps;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Activity = Android.App.Activity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class CourseItemHeaderView : EntityModuleView
{
    private CoursePageHeaderConfiguration _configuration;

    public CourseItemHeaderView(Context context, CoursePageHeaderConfiguration configuration)
        : base(context)
    {
        _configuration = configuration;
        // Hides the top logo of the base module view for this header.
        ShowTopLogo = false;
    }

    protected override void AddedToSuperview()
    {
        base.AddedToSuperview();
        // Base attachment runs first, then Fill writes into TitleLabel, which comes from the base
        // view.
        Fill();
    }

    private void Fill()
    {
        // Padding shrinks when the summary block adds lines: 20 px top and bottom with a summary,
        // 35 px without, so a title-only header keeps some height.
        var titlePadding = _configuration.Summary.HasVisibleCharacters()
            ? 20.Px()
            : 35.Px();
        TitleLabel.SetPadding(0, titlePadding, 0, titlePadding);
        TitleLabel.ResetAll();
        TitleLabel.AddAttributedText(_configuration.Title.ToUpper(), StyleManager.AppFont.H3.Font,
            StyleManager.AppFont.H3.Size, StyleManager.AppColor.FootballBlack.Color);
        if (_configuration.Summary.HasVisibleCharacters())
        {
            TitleLabel.AddAttributedNewLine();
            TitleLabel.AddAttributedText(_configuration.Summary, SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            TitleLabel.AddAttributedNewLine();
            TitleLabel.AddAttributedText("Status", SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            TitleLabel.AddAttributedNewLine();
            // The status is drawn bold at body size. It is green only when it equals "Åben"
            // exactly, accents and case included, and red for any other value, including an empty
            // one.
            TitleLabel.AddAttributedText(_configuration.Course.Status, AppResources.GetFont(MontserratFontWeight.Bold), StyleManager.AppFont.Body.Size, _configuration.Course.Status == "Åben" ? StyleManager.AppColor.AppleGreen.Color : StyleManager.AppColor.CtaRed.Color);
        }
        TitleLabel.RenderAttributedText();
    }

    /// <summary>
    /// Rebuilds the label like Fill, but with newTitle and tighter padding of 15 px or 25 px.
    /// newTitle is not stored, and the configuration's summary and status are reused.
    /// </summary>
    public void UpdateTitle(string newTitle)
    {
        var titlePadding = _configuration.Summary.HasVisibleCharacters()
            ? 15.Px()
            : 25.Px();
        TitleLabel.SetPadding(0, titlePadding, 0, titlePadding);
        TitleLabel.ResetAll();
        TitleLabel.AddAttributedText(newTitle.ToUpper(), StyleManager.AppFont.H3.Font,
            StyleManager.AppFont.H3.Size, StyleManager.AppColor.FootballBlack.Color);
        if (_configuration.Summary.HasVisibleCharacters())
        {
            TitleLabel.AddAttributedNewLine();
            TitleLabel.AddAttributedText(_configuration.Summary, SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            TitleLabel.AddAttributedNewLine();
            TitleLabel.AddAttributedText("Status", SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            TitleLabel.AddAttributedNewLine();
            TitleLabel.AddAttributedText(_configuration.Course.Status, AppResources.GetFont(MontserratFontWeight.Bold), StyleManager.AppFont.Body.Size, _configuration.Course.Status == "Åben" ? StyleManager.AppColor.AppleGreen.Color : StyleManager.AppColor.CtaRed.Color);
        }
        TitleLabel.RenderAttributedText();
    }

    protected override void InitContent()
    {
        // The content stack holds only a 1 px spacer; all text goes through TitleLabel.
        StackView.AddSpacerView(1.Px());
    }
}
