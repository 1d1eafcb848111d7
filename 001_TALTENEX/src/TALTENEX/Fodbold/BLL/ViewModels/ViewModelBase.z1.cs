using System;
using System.Threading.Tasks;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public partial class ViewModelBase
{
    /// <summary>Fetches the shared information and keeps it in <see cref="SharedInformation"/>.</summary>
    protected async Task<SharedInformation> GetSharedInformationImpl()
    {
        return SharedInformation = await SharedInformation.Get();
    }

    /// <summary>A dialog text input; the text is reported through onChanged, or else onTextInputSubmit.</summary>
    protected TextInputConfiguration CreateTextInputConfiguration(string identifier, string dialogTitle, string initialText, string placeholder,
        bool required = false, bool isEnabled = true, Action<string>? onChanged = null, Action<string>? onTextInputSubmit = null)
    {
        return CreateTextInputConfiguration(identifier, dialogTitle, initialText, placeholder, false, false, onChanged ?? onTextInputSubmit);
    }

    /// <summary>A form dialog with two buttons.</summary>
    public void RequestFormControlsFootballDialog(string title, string message, SSAction leadingAction, SSAction trailingAction, IControlConfiguration[] formControlConfigurations)
    {
        RequestFormControlsFootballDialog(new FormControlsFootballDialogConfiguration
        {
            Title = title, Message = message, Button1Action = leadingAction, Button2Action = trailingAction, ControlConfigurations = formControlConfigurations
        });
    }

    /// <summary>A form dialog driven through a view interaction.</summary>
    public void RequestFormControlsFootballDialog(string title, string message, FootballDialogFormControlsViewInteraction viewInteraction, IControlConfiguration[] controlConfigurations)
    {
        RequestFormControlsFootballDialog(new FormControlsFootballDialogConfiguration
        {
            Title = title, Message = message, ViewInteraction = viewInteraction, ControlConfigurations = controlConfigurations
        });
    }

    /// <summary>Opens the team card of a match, optionally on its contacts or formation tab.</summary>
    public void RequestOpenTeamCard(TALTENEX.Fodbold.BLL.Model.UnifiedMatch match, bool deepLinkContacts, bool deepLinkFormation, int hoActivityId)
    {
        RequestOpenTeamCard(new TALTENEX.Fodbold.BLL.PageRequests.TeamCardPageRequest(match)
        {
            DeepLinkContacts = deepLinkContacts, DeepLinkFormation = deepLinkFormation, HOActivityId = hoActivityId
        });
    }

    /// <summary>Text inputs in columns with the given spacing between a column and a separator.</summary>
    protected MultiColumnTextInputConfiguration CreateMultiColumnTextInputConfiguration(string identifier, TextInputConfiguration[] textInputs, float[] weights, float separatorInnerSpacing)
    {
        return CreateMultiColumnTextInputConfiguration(identifier, textInputs, weights, null, separatorInnerSpacing, false);
    }
}
