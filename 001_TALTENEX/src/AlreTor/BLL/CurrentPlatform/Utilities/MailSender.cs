/*
 * Opens the platform email composer through MAUI's Email API. An instance holds the recipients,
 * subject and body, and ShowComposer reports success as a bool and shows an alert on failure. The
 * static Compose overloads create an instance and start ShowComposer without awaiting it.
 * SendEmail builds the message directly, can wait before composing, and ignores every failure.
 */
#nullable disable
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#nullable enable
namespace AlreTor.BLL.CurrentPlatform.Utilities;

public class MailSender
{
  private readonly string[] _recipients;
  private readonly string _subject;
  private readonly string _bodyText;
  private readonly bool _isHtml;

  public MailSender(string[] recipients, string subject, string bodyText, bool html)
  {
    this._recipients = recipients;
    this._subject = subject;
    this._bodyText = bodyText;
    this._isHtml = html;
  }

  public async Task<bool> ShowComposer()
  {
    try
    {
      await Email.ComposeAsync(new EmailMessage()
      {
        Subject = this._subject,
        Body = this._bodyText,
        To = this._recipients.ToList<string>()
      });
      // True means the composer call finished without an exception, not that any mail was sent.
      return true;
    }
    catch (FeatureNotSupportedException ex)
    {
      RxInteraction.Command.ShowAlertDialog("Afsendelse af email er ikke muligt på enheden!", "Info", "OK");
      return false;
    }
    catch (Exception ex)
    {
      RxInteraction.Command.ShowAlertDialog("Afsendelse af email er ikke muligt på enheden!", "Info", "OK");
      return false;
    }
  }

  public static void Compose(string recipient) => Compose(recipient, null, null);

  public static void Compose(string recipient, string subject, string bodyText)
  {
    MailSender.Compose(new string[1]{ recipient }, subject, bodyText, false, null);
  }

  public static void Compose(
    string[] recipients,
    string subject,
    string bodyText,
    bool html,
    Action<bool, string> completeAction)
  {
    // The task is not awaited, so this returns before the composer opens, and any alert shows
    // later.
    new MailSender(recipients, subject, bodyText, html).ShowComposer();
  }

  public static async Task SendEmail(string subject, string body, List<string> recipients, int delayMS = 0)
  {
    try
    {
      // A delayMS of 0 or less skips the wait.
      if (delayMS > 0)
        await Task.Delay(delayMS);
      await Email.ComposeAsync(new EmailMessage()
      {
        Subject = subject,
        Body = body,
        To = recipients
      });
      return;
    }
    catch (FeatureNotSupportedException ex)
    {
      // Both catch blocks return normally, so the caller cannot tell whether the composer opened.
      return;
    }
    catch (Exception ex)
    {
      return;
    }
  }

  public static async Task SendEmail(
    string subject,
    string body,
    List<string> recipients,
    List<string> attachments,
    int delayMS = 0)
  {
    try
    {
      if (delayMS > 0)
        await Task.Delay(delayMS);
      EmailMessage message = new EmailMessage()
      {
        Subject = subject,
        Body = body,
        To = recipients
      };
      // Each string is taken as a file path for an EmailAttachment, and a null list adds no
      // attachments.
      attachments?.ForEach(x => message.Attachments.Add(new EmailAttachment(x)));
      await Email.ComposeAsync(message);
      return;
    }
    catch (FeatureNotSupportedException ex)
    {
      return;
    }
    catch (Exception ex)
    {
      return;
    }
  }
}
