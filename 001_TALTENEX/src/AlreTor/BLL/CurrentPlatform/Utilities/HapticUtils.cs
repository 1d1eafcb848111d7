/*
 * Wraps Android view haptic feedback so that each kind is requested only when the SDK check for
 * its API level passes; otherwise the call does nothing. Notify maps success, warning and error
 * onto confirm, long-press and reject feedback. NotifyUISafe uses the same mapping but posts the
 * work to the main thread.
 */
#nullable disable
using Android.Views;
using Microsoft.Maui.ApplicationModel;
using System;

namespace AlreTor.BLL.CurrentPlatform.Utilities;

public static class HapticUtils
{
  /// <summary>
  /// Leaves the level comparison to VersionUtils.AndroidSdk.Check; each method below passes the
  /// level that its feedback constant needs.
  /// </summary>
  private static bool API(int level) => VersionUtils.AndroidSdk.Check(level);

  public static void ClockTickFeedback(View view)
  {
    if (HapticUtils.API(21))
      view.PerformHapticFeedback(FeedbackConstants.ClockTick);
  }

  public static void ConfirmFeedback(View view)
  {
    if (HapticUtils.API(30))
      view.PerformHapticFeedback(FeedbackConstants.Confirm);
  }

  public static void ContextClickFeedback(View view)
  {
    if (HapticUtils.API(23))
      view.PerformHapticFeedback(FeedbackConstants.ContextClick);
  }

  public static void GestureEndFeedback(View view)
  {
    if (HapticUtils.API(30))
      view.PerformHapticFeedback(FeedbackConstants.GestureEnd);
  }

  public static void GestureStartFeedback(View view)
  {
    if (HapticUtils.API(30))
      view.PerformHapticFeedback(FeedbackConstants.GestureStart);
  }

  public static void KeyboardPressFeedback(View view)
  {
    if (HapticUtils.API(27))
      view.PerformHapticFeedback(FeedbackConstants.KeyboardPress);
  }

  public static void KeyboardReleaseFeedback(View view)
  {
    if (HapticUtils.API(27))
      view.PerformHapticFeedback(FeedbackConstants.KeyboardRelease);
  }

  public static void KeyboardTapFeedback(View view)
  {
    if (HapticUtils.API(8))
      view.PerformHapticFeedback(FeedbackConstants.KeyboardTap);
  }

  public static void LongPressFeedback(View view)
  {
    if (HapticUtils.API(3))
      view.PerformHapticFeedback(FeedbackConstants.LongPress);
  }

  public static void RejectFeedback(View view)
  {
    if (HapticUtils.API(30))
      view.PerformHapticFeedback(FeedbackConstants.Reject);
  }

  public static void TextHandleMoveFeedback(View view)
  {
    if (HapticUtils.API(27))
      view.PerformHapticFeedback(FeedbackConstants.TextHandleMove);
  }

  public static void VirtualKeyPressFeedback(View view)
  {
    if (HapticUtils.API(5))
      view.PerformHapticFeedback(FeedbackConstants.VirtualKey);
  }

  public static void VirtualKeyReleaseFeedback(View view)
  {
    if (HapticUtils.API(27))
      view.PerformHapticFeedback(FeedbackConstants.VirtualKeyRelease);
  }

  /// <summary>
  /// Success and Error go through level-30 checks while Warning goes through level 3, so on one
  /// device the three can differ in whether anything is felt.
  /// </summary>
  public static class Notify
  {
    public static void Success(View view) => HapticUtils.ConfirmFeedback(view);

    public static void Warning(View view) => HapticUtils.LongPressFeedback(view);

    public static void Error(View view) => HapticUtils.RejectFeedback(view);
  }

  /// <summary>
  /// Each method queues the feedback with BeginInvokeOnMainThread and returns at once, so it can be
  /// called from a background thread. The view is captured and used later on the main thread.
  /// </summary>
  public static class NotifyUISafe
  {
    public static void Success(View view)
    {
      MainThread.BeginInvokeOnMainThread(new Action(() => HapticUtils.ConfirmFeedback(view)));
    }

    public static void Warning(View view)
    {
      MainThread.BeginInvokeOnMainThread(new Action(() => HapticUtils.LongPressFeedback(view)));
    }

    public static void Error(View view)
    {
      MainThread.BeginInvokeOnMainThread(new Action(() => HapticUtils.RejectFeedback(view)));
    }
  }
}
