/*
 * Builds a floating page header on top of EntityModuleView: a title, an optional summary line
 * under it, and a set of header controls, all driven by one PageHeaderConfiguration. Nothing is
 * built until the view is attached. At that point Fill creates the subtitle label, places it under
 * the title, sizes and fills both texts, then adds the header controls. InitContent hooks the
 * configuration's CommitUpdates callback so later configuration changes rebuild the controls, and
 * UpdateTitle lets the owning fragment swap the texts afterwards.
 */
using Microsoft.Maui.Graphics;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.Styling;
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class BaseFloatingHeaderView : EntityModuleView
{
    private PageHeaderConfiguration _configuration;
    public FDKLabel TitleLbl => TitleLabel;
    public FDKLabel SubtitleLabel { get; set; }

    public BaseFloatingHeaderView(Context context, PageHeaderConfiguration configuration) : base(context)
    {
        _configuration = configuration;
        ShowTopLogo = false;
    }

    protected override void AddedToSuperview()
    {
        base.AddedToSuperview();
        Fill();
    }

    protected override void InitContent()
    {
        // The list is read when CommitUpdates is invoked, not when the callback is set, so
        // whatever ChildControlConfigurations holds at that moment is applied.
        _configuration.CommitUpdates = () =>
        {
            UpdatePageHeaderControls(_configuration.ChildControlConfigurations);
        };
    }

    void Fill()
    {
        // The subtitle label only exists after attachment, and UpdateTexts and UpdateTitle both
        // touch it, so neither may run before Fill.
        SubtitleLabel = LabelFactory.Create(Context, true);
        SubtitleLabel.Gravity = Android.Views.GravityFlags.Center;
        SubtitleLabel.AddAttributedText("", SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
        SubtitleLabel.RenderAttributedText();
        HeaderView.AddViewWithId(SubtitleLabel);

        ANLayoutConstraints.Activate(new[]
        {
            SubtitleLabel.ConstrainTopToBottom(TitleLabel),
            SubtitleLabel.ConstrainFillWidth(10.Px()),
            SubtitleLabel.ConstrainWrapHeight()
        });

        // This must come after the subtitle is added and constrained, because it sets the
        // subtitle's padding and, when there is no summary, pins its height to zero.
        UpdateTexts();

        AddPageHeaderControls(_configuration.ChildControlConfigurations);
    }

    void UpdateTexts()
    {
        // Padding depends only on whether Summary has visible text. With a summary, the title gets
        // 40px above and LineSpacing below, and the subtitle gets 40px below. Without one, the
        // title gets 30px above and below and the subtitle is collapsed.
        var defaultVerticalPadding = _configuration.Summary.HasVisibleCharacters() ? 40.Px() : 30.Px();

        if (_configuration.Summary.HasVisibleCharacters())
        {
            TitleLbl.SetPadding(0, defaultVerticalPadding, 0, _configuration.LineSpacing.Px());
            TitleLbl.ResetAll();

            SubtitleLabel.SetPadding(0, 0, 0, defaultVerticalPadding);
            SubtitleLabel.ResetAll();
        }
        else
        {
            TitleLbl.SetPadding(0, defaultVerticalPadding, 0, defaultVerticalPadding);
            TitleLbl.ResetAll();

            SubtitleLabel.SetPadding(0, 0, 0, 0);
            SubtitleLabel.ResetAll();

            ANLayoutConstraints.Activate(new[]
            {
                SubtitleLabel.ConstrainHeight(0)
            });
        }

        var title = TitleFontSize;
        // A TitleFontSize of zero or less means no override, e.g. 0 keeps the view's default
        // TitleFontSize, while 22 uses 22.
        if (_configuration.TitleFontSize > 0)
        {
            title = _configuration.TitleFontSize;
        }
        
        TitleLbl.AddAttributedText(_configuration.Title?.ToUpper(), TitleFont, title,
            StyleManager.AppColor.FootballBlack.Color);

        TitleLbl.RenderAttributedText();
        
        if (_configuration.Summary.HasVisibleCharacters())
        {
            var summary = SubtitleFontSize;
            if (_configuration.SummaryFontSize > 0)
            {
                summary = _configuration.SummaryFontSize;
            }
            
            SubtitleLabel.AddAttributedText(_configuration.Summary,
                SubtitleFont, summary, StyleManager.AppColor.FootballBlack.Color, _configuration.SummaryTextAlignment);
        
            SubtitleLabel.RenderAttributedText();
        }
    }

    /// <summary>
    /// Sets the title to newTitle in upper case with the H2 font. The subtitle then shows subTitle
    /// if it has visible characters, otherwise the configured Summary, otherwise nothing and is
    /// pinned to zero height. newTitle must not be null, since ToUpper is called on it directly.
    /// </summary>
    public void UpdateTitle(string newTitle, string subTitle)
    {
        TitleLbl.ResetAll();
        TitleLbl.AddAttributedText(newTitle.ToUpper(), StyleManager.AppFont.H2.Font, StyleManager.AppFont.H2.Size,
            StyleManager.AppColor.FootballBlack.Color);

        TitleLbl.RenderAttributedText();

        SubtitleLabel.ResetAll();

        if(subTitle.HasVisibleCharacters())
        {
            SubtitleLabel.AddAttributedText(subTitle, SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color);
            
            ANLayoutConstraints.Activate(new[]
            {
                SubtitleLabel.ConstrainWrapHeight()
            });
        }
        else if(_configuration.Summary.HasVisibleCharacters())
        {
            SubtitleLabel.AddAttributedText(_configuration.Summary, SubtitleFont, SubtitleFontSize, StyleManager.AppColor.FootballBlack.Color, _configuration.SummaryTextAlignment);
            
            ANLayoutConstraints.Activate(new[]
            {
                SubtitleLabel.ConstrainWrapHeight()
            });
        }
        else
            ANLayoutConstraints.Activate(new[]
            {
                SubtitleLabel.ConstrainHeight(0)
            });
        
        SubtitleLabel.RenderAttributedText();
    }

    /// <summary>
    /// Public pass-through so the owning fragment can replace the header controls with a new
    /// configuration list.
    /// </summary>
    public void UpdatePageHeaderControlsAcces(List<IControlConfiguration> configurations)
    {
        UpdatePageHeaderControls(configurations);
    }


}
