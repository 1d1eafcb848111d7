/*
 * Carries state and callbacks between a club-office mail dialog view and the code that opens it.
 * That covers the configuration, club access, the entered subject and body, recipients, and
 * actions for submitting, closing and reading HTML. The constructor always builds a resign-member
 * configuration, though the settable property can replace it.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.KlubOffice;

public class KlubOfficeMailDialogViewInteraction : RxViewInteractionConfiguration
{
    public KlubOfficeMailDialogConfiguration MailDialogConfiguration { get; set; }
    
    public ClubAccessModel ClubAccess { get; set; }
    public string InfoText { get; set; } = "Skriv eventuel bemærkning i forbindelse med afvisning af anmodning";
    
    public string MailSubjectInputText { get; set; }
    public string MailBodyInputText { get; set; }
    public bool MailBodyIsHtml { get; set; }
    
    public AssignmentModel[] AssignmentRecipients { get; set; }
    public DAL.AppService.DTO.PersonTeamAssignmentModel[] CcRecipients { get; set; }

    /// <summary>
    /// Each submit callback receives this dialog object and a list item as one tuple, so a handler
    /// can read the entered texts and recipients.
    /// </summary>
    public Action<(KlubOfficeMailDialogViewInteraction mailDialog, ListItemModel listItem)> LeftSubmitButtonAction { get; set; }
    public Action<(KlubOfficeMailDialogViewInteraction mailDialog, ListItemModel listItem)> RightSubmitButtonAction { get; set; }
    public Action SubmissionWillBegin { get; set; }
    public Action SubmissionDidEnd { get; set; }
    public Action CloseRequest { get; set; }
    public Action BeginReadHtml { get; set; }
    public Action<string> EndReadHtml { get; set; }
    
    public Action<string> OnWebViewJavaScriptError { get; set; }

    /// <summary>
    /// Uses the resign-member factory, so Subject, Body, SendCc, SendCopyToAssignment and Templates
    /// are all enabled by default.
    /// </summary>
    public KlubOfficeMailDialogViewInteraction(MailRecieversModel mailRecievers, TemplateTextModel[] templates)
    {
        MailDialogConfiguration = KlubOfficeMailDialogConfiguration.CreateResignMember(mailRecievers, templates);
    }
}
