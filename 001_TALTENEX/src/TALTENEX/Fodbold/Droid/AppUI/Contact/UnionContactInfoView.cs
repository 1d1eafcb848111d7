/*
 * Renders a union contact tile with a rich-text intro label, a contact button below it and an
 * underlined terms-and-conditions link below that. InitTile creates and positions the three
 * controls. The buttons forward taps to the ButtonClicked and ConditionButtonClicked actions,
 * which the owner sets. UpdateCell stores the UnionDTO and rewrites the label, but only after
 * InitTile has created that label.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Contact;

public class UnionContactInfoView : TileViewBase<UnionDTO>
{
    public UnionDTO Union { get; private set; }

    /// <summary>
    /// Both actions are invoked with ?., so a tap does nothing while the matching action is unset.
    /// </summary>
    public Action ButtonClicked { get; set; }
    public Action ConditionButtonClicked { get; set; }

    private FDKLabel _infoLabel;
    private FDKButton _button;
    private FDKButton _conditionButton;

    private bool _didInit = false;

    public UnionContactInfoView(Context context) : base(context)
    {
    }

    protected override void InitTile()
    {
        _infoLabel = new FDKLabel(Context); 
        // Each control gets its own id from NextControlId, which lets the relative layout rules
        // below refer to it with AlignLeft and Below.
        _infoLabel.Id = NextControlId();
        Add(_infoLabel);

        _button = ButtonFactory.CreateLargeButton(Context, TXT.Get("contact"), ButtonConfiguration.ColorStyle.BlackGhost, () => ButtonClicked?.Invoke());
        _button.Id = NextControlId();
        Add(_button);
        
        _conditionButton = ButtonFactory.CreateLargeButton(Context, TXT.Get("terms_and_conditions"), ButtonConfiguration.ColorStyle.Transparent, () => ConditionButtonClicked?.Invoke());
        _conditionButton.Id = NextControlId();
        // The button's default text is cleared and replaced with underlined, left-aligned regular
        // text at size 14, so the button reads as a link.
        _conditionButton.Label.ResetAll();
        _conditionButton.Label.AddAttributedUnderlineText(TXT.Get("terms_and_conditions"), AppResources.GetFont(MontserratFontWeight.Regular), 14, StyleManager.AppColor.FootballBlack.Color, AlreTor.BLL.TextAlignment.Left);
        _conditionButton.Label.RenderAttributedText();

        Add(_conditionButton);

        // The three controls form a chain. The label is aligned to the parent's left with 20.Px()
        // side margins. The button sits below the label and the link below the button, each
        // left-aligned to the control above, so moving the label moves the other two.
        _infoLabel.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(20.Px(), 0, 20.Px(), 0), 
            new LayoutRuleInfo(LayoutRules.AlignParentLeft)
        );
        
        // The button is 200.Px() wide and takes its height from _button.ActualHeight instead of
        // wrapping its content.
        _button.SetRelativeLayoutParameters(200.Px(), _button.ActualHeight, 
            new Margins(0, 20.Px(), 20.Px(), 0), 
            new LayoutRuleInfo(LayoutRules.AlignLeft, _infoLabel),
            new LayoutRuleInfo(LayoutRules.Below, _infoLabel)
        );
        
        _conditionButton.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(0, 30.Px(), 20.Px(), 0), 
            new LayoutRuleInfo(LayoutRules.AlignLeft, _button),
            new LayoutRuleInfo(LayoutRules.Below, _button)
        );
        
        _didInit = true;
    }

    public override void UpdateCell(UnionDTO data)
    {
        base.UpdateCell(data);

        // If UpdateCell runs before InitTile has created the label, it returns early. Union is not
        // assigned in that case either, so that data is dropped.
        if (_infoLabel is null)
        {
            return;
        }

        Union = data;

        // The label is cleared on every update, so a null union leaves it empty. For a non-null
        // union the added text is fixed and uses no field of the DTO.
        _infoLabel.ResetAll();
        if(Union is not null)
        {
            _infoLabel.AddAttributedText("Kontakt os", AppResources.GetFont(MontserratFontWeight.Bold), StyleManager.AppFont.H5.Size, StyleManager.AppColor.FootballBlack.Color);
            _infoLabel.AddAttributedNewLine(8);
            _infoLabel.AddAttributedText(
                "Har du brug for at kontakte TALTENEX, Lokalunion eller Divisionsforeningerne, " +
                "se alle kontaktmuligheder nedenfor.",
                AppResources.GetFont(MontserratFontWeight.Regular), StyleManager.AppFont.Body.Size,
                StyleManager.AppColor.FootballBlack.Color);

            _infoLabel.RenderAttributedText();
            _infoLabel.RenderAttributedText();
        }
    }
}
