using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Maps;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Sheets;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Payment;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public partial class ViewModelBase
{
    public void RequestTextPromptFootballDialog(string title, string textPromptLabelText, bool enableEmailAuthCompat, TextPromptOutputRequirements outputRequirements, SSAction leadingAction, SSAction trailingAction)
        => RequestTextPromptFootballDialog(new TextPromptFootballDialogConfiguration { Title = title, Message = textPromptLabelText, OutputRequirements = outputRequirements ?? TextPromptOutputRequirements.None(), Button1Action = leadingAction, Button2Action = trailingAction });

    public void RequestTextPromptFootballDialog(string title, string text, bool isMandatory, TextPromptOutputRequirements outputRequirements, params SSAction[] actions)
        => RequestTextPromptFootballDialog(new TextPromptFootballDialogConfiguration { Title = title, Message = text, Modal = isMandatory, OutputRequirements = outputRequirements ?? TextPromptOutputRequirements.None(), Button1Action = actions.ElementAtOrDefault(0), Button2Action = actions.ElementAtOrDefault(1) });

    protected TALTENEX.Fodbold.BLL.ControlConfiguration.MultiColumnTextInputConfiguration CreateMultiColumnTextInputConfiguration(string identifier, TALTENEX.Fodbold.BLL.ControlConfiguration.TextInputConfiguration[] textInputs, float[] weights, string[] separators)
        => CreateMultiColumnTextInputConfiguration(identifier, textInputs, weights, separators, 0, true);
}
