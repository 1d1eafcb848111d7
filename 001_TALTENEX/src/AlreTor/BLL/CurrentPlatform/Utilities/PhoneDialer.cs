/*
 * Lets the user choose and dial a phone number. The static Dial overloads return early on empty
 * input and create an instance that holds the context. ShowDialog then drops empty numbers and
 * shows a confirmation dialog whose actions carry the number as payload and open the MAUI dialer.
 */
#nullable disable
using Android.Content;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace AlreTor.BLL.CurrentPlatform.Utilities;

public class PhoneDialer
{
  /// <summary>
  /// Holds the latest instance, and with it its context, until the next Dial call replaces it.
  /// </summary>
  private static PhoneDialer instance;
  private Context _context;

  public PhoneDialer(Context context) => this._context = context;

  private void ShowDialog(List<string> nums)
  {
    string message = null;
    List<string> stringList = new List<string>();
    for (int index = 0; index < nums.Count; ++index)
    {
      if (!string.IsNullOrEmpty(nums[index]))
        stringList.Add(nums[index]);
    }
    if (stringList.Count <= 0)
      return;
    // One number gives a cancel action and a call action; several numbers give one action each
    // plus cancel at the end. With no numbers, no dialog is shown.
    if (stringList.Count == 1)
    {
      message = stringList.First<string>();
      DialogUtils.ShowConfirmation(this._context, "Ring op", message, new SSAction("Fortryd"), new SSAction("Ring op", message, action => this.OpenDialer((string) action.Payload)));
    }
    else
    {
      message = "Tryk på et nummer for at ringe op";
      List<SSAction> dialogOptions = new List<SSAction>();
      stringList.ForEach(x => dialogOptions.Add(new SSAction(x, x, action => this.OpenDialer((string) action.Payload))));
      dialogOptions.Add(new SSAction("Fortryd"));
      DialogUtils.ShowConfirmation(this._context, "Ring op", message, dialogOptions.ToArray());
    }
  }

  /// <summary>
  /// The name is fully qualified because inside this class PhoneDialer refers to the class itself.
  /// </summary>
  private void OpenDialer(string phoneNumber) => Microsoft.Maui.ApplicationModel.Communication.PhoneDialer.Open(phoneNumber);

  public static void Dial(Context context, string number)
  {
    if (number.NullOrEmpty<char>())
      return;
    PhoneDialer.Dial(context, new List<string>() { number });
  }

  public static void Dial(Context context, params string[] numbers)
  {
    if (numbers.NullOrEmpty<string>())
      return;
    PhoneDialer.Dial(context, numbers.ToList<string>());
  }

  private static void Dial(Context context, List<string> numbers)
  {
    PhoneDialer.instance = new PhoneDialer(context);
    PhoneDialer.instance.ShowDialog(numbers);
  }
}
