/*
 * Holds which parts of a club-office mail dialog are enabled, together with the recipients and
 * templates it offers. Instances come only from three factory methods, each fixing the feature
 * set. The HasFeature_ properties test membership in that set. Button settings pair a caption with
 * a colour style and have defaults that callers may replace.
 */
using System;
using System.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;

namespace TALTENEX.Fodbold.BLL.KlubOffice;

public class KlubOfficeMailDialogConfiguration
{
    /// <summary>
    /// Features are stored as a plain array of values rather than combined bit flags.
    /// </summary>
    public enum MailFeature
    {
        Subject,
        Body,
        SendCc,
        SendCopyToAssignment,
        Templates
    }
    
    public string RecipientControlsHeadline { get; set; } = "Send evt. email";
    /// <summary>
    /// Caption and colour for each submit button. The left one defaults to the close caption in
    /// Primary, the right one to the send caption in Success.
    /// </summary>
    public ValueTuple<string, ButtonConfiguration.ColorStyle> LeftSubmitButtonSettings { get; set; } = new(TXT.Close, ButtonConfiguration.ColorStyle.Primary);
    public ValueTuple<string, ButtonConfiguration.ColorStyle> RightSubmitButtonSettings { get; set; } = new(TXT.SendEmail, ButtonConfiguration.ColorStyle.Success);

    /// <summary>
    /// Assigned only in the constructor, and every factory passes a non-null array.
    /// </summary>
    private MailFeature[] _features;

    public bool HasFeature_Subject => _features.Contains(MailFeature.Subject);
    public bool HasFeature_Body => _features.Contains(MailFeature.Body);
    public bool HasFeature_SendCc => _features.Contains(MailFeature.SendCc);
    public bool HasFeature_SendCopyToAssignment => _features.Contains(MailFeature.SendCopyToAssignment);
    public bool HasFeature_Templates => _features.Contains(MailFeature.Templates);
    
    public MailRecieversModel MailRecievers { get; private set; }
    public TemplateTextModel[] Templates { get; private set; }

    /// <summary>
    /// Private so that every instance gets its feature set from one of the factories below.
    /// </summary>
    private KlubOfficeMailDialogConfiguration(MailRecieversModel mailRecievers, TemplateTextModel[] templates,
        MailFeature[] mailFeatures)
    {
        MailRecievers = mailRecievers;
        Templates = templates;
        _features = mailFeatures;
    }
    
    /// <summary>
    /// Practice match: every feature except SendCc.
    /// </summary>
    public static KlubOfficeMailDialogConfiguration CreatePracticeMatch(MailRecieversModel mailRecievers, TemplateTextModel[] templates)
    {
        return new KlubOfficeMailDialogConfiguration(mailRecievers, templates, [MailFeature.Subject, MailFeature.Body, MailFeature.SendCopyToAssignment, MailFeature.Templates]);
    }
    
    /// <summary>
    /// New member: all five features, but no recipients model, so MailRecievers is null.
    /// </summary>
    public static KlubOfficeMailDialogConfiguration CreateNewMember(TemplateTextModel[] templates)
    {
        return new KlubOfficeMailDialogConfiguration(null, templates, [MailFeature.Subject, MailFeature.Body, MailFeature.SendCc, MailFeature.SendCopyToAssignment, MailFeature.Templates]);
    }
    
    /// <summary>
    /// Resign member: the same five features as a new member, plus the given recipients.
    /// </summary>
    public static KlubOfficeMailDialogConfiguration CreateResignMember(MailRecieversModel mailRecievers, TemplateTextModel[] templates)
    {
        return new KlubOfficeMailDialogConfiguration(mailRecievers, templates, [MailFeature.Subject, MailFeature.Body, MailFeature.SendCc, MailFeature.SendCopyToAssignment, MailFeature.Templates]);
    }
}
