/*
 * Opens the platform SMS composer for one recipient, with an optional body, through MAUI's Sms
 * API.
 */
#nullable disable
using Microsoft.Maui.ApplicationModel.Communication;
using System;

#nullable enable
namespace AlreTor.BLL.CurrentPlatform.Utilities;

public class SMSUtils
{
  private string _recipient;
  private string _bodyText;

  public SMSUtils(string recipient, string bodyText)
  {
    this._recipient = recipient;
    this._bodyText = bodyText;
  }

  /// <summary>
  /// Because this is async void, Compose returns at once, nothing can await the result, and the
  /// catch swallows any failure.
  /// </summary>
  public async void ShowComposer()
  {
    try
    {
      await Sms.ComposeAsync(new SmsMessage(this._bodyText, this._recipient));
    }
    catch (Exception ex)
    {
    }
  }

  public static void Compose(string recipient)
  {
    new SMSUtils(recipient, null).ShowComposer();
  }

  public static void Compose(string recipient, string bodyText)
  {
    new SMSUtils(recipient, bodyText).ShowComposer();
  }
}
