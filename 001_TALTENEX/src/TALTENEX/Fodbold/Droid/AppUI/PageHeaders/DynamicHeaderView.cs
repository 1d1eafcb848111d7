/*
 * Draws a rounded white card header with an optional circular top logo, a centred upper-case
 * title, a block of styled text rows and the page header controls from its configuration. The
 * constructor copies the title and rows, and AddedToSuperview builds the layout and calls Fill.
 * Fill renders the texts and adds the child controls. Later redraws come through
 * UpdateTexts(title, textRows) or through the configuration's CommitUpdates callback.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using Activity = Android.App.Activity;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

public class DynamicHeaderView : ModuleView
{
    #region properties
    protected FDKCircularImageView TopLogoImageView { get; set; }
    protected FDKLabel TitleLabel { get; set; }
    protected FDKLabel TextRowsLabel { get; set; }
    protected bool ShowTopLogo => _configuration.TopImage is not null;
    #endregion
    
    #region members
    private RelativeLayout _topTopLogoImageViewContainer;
    private DynamicHeaderConfiguration _configuration;
    /// <summary>
    /// Kept apart from the configuration so that UpdateTexts(title, textRows) can replace them. The
    /// parameterless UpdateTexts always draws from these fields.
    /// </summary>
    private string _title;
    private List<TextRow> _textRows;
    #endregion

    #region init
    public DynamicHeaderView(Context context, DynamicHeaderConfiguration configuration) : base(context)
    {
        _configuration = configuration;
        _title = configuration.Title;
        _textRows = configuration.TextRows;
    }

    protected override void AddedToSuperview()
    {
        int topImageHeight = 66.Px();
        int headerTop = 0;
        ContentView.SetRoundedBackground(StyleManager.AppColor.White.Color,StyleManager.CornerRadius.CardView);
        if (ShowTopLogo)
        {
            // With a logo, the card is pushed down by half the 66 px logo height, 33 px, so the
            // lower half of the round container overlaps the card. The title then starts 33 px
            // down; without a logo it starts 20 px down.
            headerTop = topImageHeight / 2;
            ContentView.SetLayoutMargins(0, headerTop, 0, 0);
        }
        else
        {
            headerTop = 20.Px();
            ContentView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
        }
        _topTopLogoImageViewContainer = new RelativeLayout(Context);
        _topTopLogoImageViewContainer.SetRoundedBackground(StyleManager.AppColor.White.Color, topImageHeight/2);
        _topTopLogoImageViewContainer.SetRelativeLayoutParameters(topImageHeight,topImageHeight, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
        // The container is always created and added and is only hidden with Gone when there is no
        // top image, so TopLogoImageView exists after attachment either way.
        _topTopLogoImageViewContainer.Visibility = ShowTopLogo ? ViewStates.Visible : ViewStates.Gone;
        Add(_topTopLogoImageViewContainer);
        _topTopLogoImageViewContainer.SetRelativeLayoutParameters(topImageHeight,topImageHeight, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
        
        // The image is 66 - 16 = 50 px across, which leaves an 8 px white ring inside the
        // container.
        TopLogoImageView = new FDKCircularImageView(Context, topImageHeight - 16.Px(), true);
        TopLogoImageView.SetBackgroundColor(StyleManager.AppColor.White.Color);
        TopLogoImageView.SetScaleType(ImageView.ScaleType.CenterInside);
        TopLogoImageView.SetImageReference(_configuration.TopImage);
        TopLogoImageView.Rounded = true;
        _topTopLogoImageViewContainer.Add(TopLogoImageView);
        TopLogoImageView.SetRelativeLayoutParameters(TopLogoImageView.Size, TopLogoImageView.Size, new LayoutRuleInfo(LayoutRules.CenterInParent));
        
        InitHeaderView();

        HeaderView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        TitleLabel = LabelFactory.Create(Context);
        TitleLabel.Gravity = GravityFlags.Center;
        HeaderView.AddViewWithId(TitleLabel);
        TextRowsLabel = LabelFactory.Create(Context);
        TextRowsLabel.Gravity = GravityFlags.Center;
        HeaderView.AddViewWithId(TextRowsLabel);
        
        // The title hangs from headerTop and the text rows sit directly below it. Both fill the
        // width less 10 px insets, with 15 px left below the rows.
        new[]
        {
            TitleLabel.ConstrainTop(headerTop),
            TitleLabel.ConstrainFillWidth(10.Px()),
            TitleLabel.ConstrainWrapHeight(),
            
            TextRowsLabel.ConstrainTopToBottom(TitleLabel),
            TextRowsLabel.ConstrainFillWidth(10.Px()),
            TextRowsLabel.ConstrainWrapHeight(),
            TextRowsLabel.ConstrainBottom(15.Px())
        }.Activate();
        
        Fill();
        // Set after Fill, so only later CommitUpdates calls reach this view. They redraw from
        // _title and _textRows, not from the configuration's current Title or TextRows.
        _configuration.CommitUpdates = UpdateTexts;
    }

    private void Fill()
    {
        UpdateTexts();
        AddPageHeaderControls(_configuration.ChildControlConfigurations);
    }
    #endregion

    #region attached events

    private void UpdateTexts()
    {
        // A size of zero or less keeps the inherited TitleFontSize.
        if (_configuration.TitleFontSize > 0)
        {
            TitleFontSize = _configuration.TitleFontSize;
        }
        TitleLabel.ResetAll();
        // Without visible characters, the title label is rendered empty.
        if (_title.HasVisibleCharacters())
        {
            TitleLabel.AddAttributedText(_title.ToUpper(), TitleFont, TitleFontSize,
                StyleManager.AppColor.FootballBlack.Color);
        }
        TitleLabel.RenderAttributedText();

        TextRowsLabel.ResetAll();
        // Each row keeps its own weight, size and colour. A newline goes between rows but not
        // after the last one, and a null list leaves the label empty.
        _textRows?.ForEach(x =>
        {
            TextRowsLabel.AddAttributedText(x.Text, StyleManager.AppFont.FromSystemFontWeight(x.TextFontWeight), x.TextSize, x.TextColor.NativeColor(), 2);
            if (x != _textRows.Last())
            {
                TextRowsLabel.AddAttributedNewLine();
            }
        });

        if (_textRows.NotNullAndAny())
        {
            new[]
            {
                TextRowsLabel.ConstrainWrapHeight()
            }.Activate();
        }
        
        TextRowsLabel.RenderAttributedText();
    }
    
    public void UpdateTexts(string title, List<TextRow> textRows){
        _title = title;
        _textRows = textRows;
        UpdateTexts();
    }

    /// <summary>
    /// Matching is by Identifier against the ButtonGroupView children of StackView. Configurations
    /// of other kinds are never added here, but they still go with the whole list to
    /// UpdatePageHeaderControls afterwards.
    /// </summary>
    public void UpdatePageHeaderControlsAccess(List<IControlConfiguration> configurations)
    {
        // A page's button group that the header does not show yet is added; a shown one is updated.
        AddPageHeaderControls(configurations?.Where(x => x is ButtonGroupConfiguration g && !StackView.Children().Any(v => v is Controls.ButtonGroupView b && b.Configuration.Identifier == g.Identifier)).ToList());
        UpdatePageHeaderControls(configurations);
    }
    #endregion
}
