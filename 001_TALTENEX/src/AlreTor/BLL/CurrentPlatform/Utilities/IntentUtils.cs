/*
 * Builds and starts Android intents for the dialer, browser, email and SMS apps, a Google Maps
 * search and the Play Store. ImplicitToExplicit turns an implicit service intent into an explicit
 * one. Each starter calls StartActivity directly, so on a device with no matching app the call
 * throws.
 */
#nullable disable
using Android.Content;
using Android.Content.PM;
using Android.Text;
using System.Net;

namespace AlreTor.BLL.CurrentPlatform.Utilities;

public static class IntentUtils
{
  public static void StartPhoneDialer(Context context, string phoneNo)
  {
    // DIAL opens the dialer with the number already filled in; the user still has to place the
    // call.
    Intent data = new Intent("android.intent.action.DIAL");
    data.SetData(Android.Net.Uri.Parse($"tel:{phoneNo}"));
    context.StartActivity(data);
  }

  public static void StartBrowser(Context context, string url)
  {
    Intent data = new Intent("android.intent.action.VIEW");
    data.SetData(Android.Net.Uri.Parse(url));
    context.StartActivity(data);
  }

  public static void StartEmailChooser(
    Context context,
    string recipient,
    string subject = "",
    string message = "")
  {
    Intent intent = new Intent("android.intent.action.SEND");
    intent.SetType("plain/text");
    // The recipient goes in as a one-element array because the EMAIL extra takes a string array.
    intent.PutExtra("android.intent.extra.EMAIL", new string[1]
    {
      recipient
    });
    intent.PutExtra("android.intent.extra.SUBJECT", subject);
    intent.PutExtra("android.intent.extra.TEXT", message);
    // Wrapping the intent in a chooser makes the system show the app picker every time.
    context.StartActivity(Intent.CreateChooser(intent, "Send email"));
  }

  public static void StartEmailChooser(
    Context context,
    string recipient,
    string subject,
    string message,
    string mimeType)
  {
    Intent intent = new Intent("android.intent.action.SEND");
    intent.SetType(mimeType);
    intent.PutExtra("android.intent.extra.EMAIL", new string[1]
    {
      recipient
    });
    intent.PutExtra("android.intent.extra.SUBJECT", subject);
    // For text/html the message is parsed as HTML and flattened to plain text before sending; any
    // other type sends it unchanged.
    intent.PutExtra("android.intent.extra.TEXT", mimeType == "text/html" ? Html.FromHtml(message).ToString() : message);
    context.StartActivity(Intent.CreateChooser(intent, "Send email"));
  }

  public static void StartSmsChooser(Context context, string text)
  {
    Intent intent = new Intent("android.intent.action.VIEW");
    intent.SetType("vnd.android-dir/mms-sms");
    intent.PutExtra("sms_body", text);
    context.StartActivity(intent);
  }

  public static void StartSmsChooser(Context context, string number, string text)
  {
    Intent intent = new Intent("android.intent.action.VIEW", Android.Net.Uri.Parse("sms:" + number));
    // The body extra is added only when the text passes HasVisibleCharacters.
    if (text.HasVisibleCharacters())
      intent.PutExtra("sms_body", text);
    context.StartActivity(intent);
  }

  public static void StartNavigationApp(Context context, string addressString)
  {
    // UrlEncode escapes the address for the query string and turns spaces into +, so "a b" becomes
    // a+b.
    IntentUtils.StartBrowser(context, "https://www.google.com/maps/search/?api=1&query=" + WebUtility.UrlEncode(addressString));
  }

  public static void OpenGooglePlay(Context context, string appBundleId)
  {
    Intent data = new Intent("android.intent.action.VIEW");
    data.SetData(Android.Net.Uri.Parse("market://details?id=" + appBundleId));
    context.StartActivity(data);
  }

  public static Intent ImplicitToExplicit(Context context, Intent implicitIntent)
  {
    // Takes the first matching service, and with no match the [0] index throws. The copy leaves
    // the original intent unchanged.
    ResolveInfo resolveInfo = context.PackageManager.QueryIntentServices(implicitIntent, 0)[0];
    string packageName = resolveInfo.ServiceInfo.PackageName;
    string name = resolveInfo.ServiceInfo.Name;
    ComponentName componentName = new ComponentName(packageName, name);
    Intent explicitIntent = new Intent(implicitIntent);
    explicitIntent.SetComponent(componentName);
    return explicitIntent;
  }
}
