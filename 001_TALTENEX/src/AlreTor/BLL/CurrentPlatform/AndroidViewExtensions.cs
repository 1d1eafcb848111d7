/*
 * Extension methods that colour, show and hide, fade, slide, resize, render, enable and lay out
 * Android views, plus helpers that put busy spinners over or inside them. Layout helpers pick
 * their parameter type from the view's current parent, either a constraint layout with a default
 * constraint set, a relative, linear or frame layout. So a view must be added to its parent before
 * they are called, or they change nothing. Most fade overloads chain into the view's shared
 * property animator and run a visibility change or callback when the fade ends. Slides use view
 * animations and move the real layout when they end. Spinners are found again by tag, and the
 * loading spinner drawable is cached in one static field shared by every overlay.
 */
using Android.Content;
using Android.Animation;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Graphics.Drawable;
using Java.Lang;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL.CurrentPlatform.CustomViews;
using static AlreTor.BLL.CurrentPlatform.CustomViews.ProgressView;
using AndroidX.ConstraintLayout.Widget;
using ARelativeLayout = Android.Widget.RelativeLayout;
using ConstraintSet = AlreTor.BLL.CurrentPlatform.Views.SSConstraintSet;

namespace AlreTor.BLL.CurrentPlatform;

/// <summary>
/// An extension of Android's <see cref="View" /> class.
/// Extension methods are defined inside the namespace even
/// when being accessed outside of the namespace.
/// </summary>
public static class AndroidViewExtensions {

    /// <summary>
    /// Loaded on first use by GetLoadingActivitySpinnerImage and then handed to every loading
    /// spinner's ImageView, so all overlays draw the same drawable instance.
    /// </summary>
    static Drawable LoadingActivitySpinnerImage;
    /// <summary>
    /// Tag set on the overlay FrameLayout that ShowLoadingActivity adds. HasLoadingActivity and
    /// HideLoadingActivity find the overlay again by searching for this exact tag, and
    /// ShowLoadingActivity refuses to add a second overlay once one is found.
    /// </summary>
    const string LoadingActivitySpinnerTag = "___LoadingActivitySpinnerImage___";

    /// <summary>
    /// Paints the background only while a debugger is attached, so these colours do not appear in
    /// normal runs. It returns the same view typed as T so calls can be chained, and default(T),
    /// that is null, for a null view.
    /// </summary>
    public static T SetDebugBackgroundColor<T>(this T v, Color color) where T : View {
        if (v is null) return default(T);
        if (System.Diagnostics.Debugger.IsAttached) {
            v.SetBackgroundColor(color);
        }
        return v;
    }

    /// <summary>
    /// Follows the same debugger-only rule, but picks a new random colour on each call, so
    /// neighbouring views get different colours.
    /// </summary>
    public static T SetRandomDebugBackgroundColor<T>(this T v) where T : View {
        if (v is null) return default(T);
        if (System.Diagnostics.Debugger.IsAttached) {
            v.SetBackgroundColor(ColorInfo.Random().ToColor());
        }
        return v;
    }

    /// <summary>
    /// Unlike the debug variants, this always applies the colour, and it returns the view for
    /// chaining.
    /// </summary>
    public static T WithBackgroundColor<T>(this T v, Color color) where T : View {
        if (v is null) return default(T);
        v.SetBackgroundColor(color);
        return v;
    }

    public static View TransparentBackgroundColor(this View v) {
        if (v is null) return null;
        v.SetBackgroundColor(Color.Transparent);
        return v;
    }

    /// <summary>
    /// The rounded shape becomes the background. An outline provider taken from that background,
    /// together with ClipToOutline, makes the view's drawing follow the rounded corners.
    /// SetClipChildren is only called when the view is a ViewGroup, so that its children are
    /// clipped to its bounds.
    /// </summary>
    public static void SetRoundedBackground(this View v, Color bgColor, float cornerRadius) {
        if (v is null) return;
        v.Background = ShapeFactory.RoundedRect.CreateDrawable(bgColor, cornerRadius);
        (v as ViewGroup)?.SetClipChildren(true);
        v.OutlineProvider = ViewOutlineProvider.Background;
        v.ClipToOutline = true;
    }

    /// <summary>
    /// Uses the same clipping steps as the single-radius overload, but gives each corner its own
    /// radius, in order top-left, top-right, bottom-right, bottom-left.
    /// </summary>
    public static void SetRoundedBackground(this View v, Color bgColor, float cornerRadiusTopLeft, float cornerRadiusTopRight, float cornerRadiusBottomRight, float cornerRadiusBottomLeft) {
        if (v is null) return;
        v.Background = ShapeFactory.RoundedRect.CreateDrawable(bgColor, cornerRadiusTopLeft, cornerRadiusTopRight, cornerRadiusBottomRight, cornerRadiusBottomLeft);
        (v as ViewGroup)?.SetClipChildren(true);
        v.OutlineProvider = ViewOutlineProvider.Background;
        v.ClipToOutline = true;
    }

    /// <summary>
    /// Adds a border colour and width to the rounded shape, and clips with the same outline steps
    /// as the other overloads.
    /// </summary>
    public static void SetRoundedBackground(this View v, Color bgColor, Color borderColor, int borderWidth, float cornerRadius) {
        if (v is null) return;
        v.Background = ShapeFactory.RoundedRect.CreateDrawable(bgColor, borderColor, borderWidth, cornerRadius);
        (v as ViewGroup)?.SetClipChildren(true);
        v.OutlineProvider = ViewOutlineProvider.Background;
        v.ClipToOutline = true;
    }

    /// <summary>
    /// Only a plain ColorDrawable background yields its colour; shape, image or missing backgrounds
    /// all fall through. The view itself is not null-checked, so a null view throws.
    /// </summary>
    public static Color GetBackgroundColor(this View view) {
        if (view.Background is ColorDrawable color) {
            return color.Color;
        }
        return Color.Transparent; // or the default value you need
    }

    /// <summary>
    /// Uses the same test as GetBackgroundColor, but returns null when the background is not a
    /// plain colour, so callers can tell "no colour" apart from a real transparent colour.
    /// </summary>
    public static Color? GetNullableBackgroundColor(this View view) {
        if (view.Background is ColorDrawable color) {
            return color.Color;
        }
        return null; // or the default value you need
    }

    /// <summary>
    /// Clips drawing to the outline of the existing background without replacing it, which lets a
    /// background already set elsewhere, such as a rounded shape, define the clip.
    /// </summary>
    public static void ClipToBackground(this View v) {
        v.OutlineProvider = ViewOutlineProvider.Background;
        v.ClipToOutline = true;
    }

    /// <summary>
    /// Wrap makes the background tintable through the compat library. Mutate gives this view its
    /// own drawable state, so the tint does not spread to other views that share the same drawable
    /// resource. The view must already have a background.
    /// </summary>
    public static void Tint(this View view, Color color) {
        Drawable drawable = DrawableCompat.Wrap(view.Background);
        DrawableCompat.SetTint(drawable.Mutate(), (int)color);
        view.Background = drawable;
    }

    /// <summary>
    /// SetPadding always takes all four sides, so the other three are read back from the view to
    /// leave them unchanged; SetPaddingBottom below works the same way.
    /// </summary>
    public static void SetPaddingTop(this View v, int padding) {
        v.SetPadding(v.PaddingLeft, padding, v.PaddingRight, v.PaddingBottom);
    }

    public static void SetPaddingBottom(this View v, int padding) {
        v.SetPadding(v.PaddingLeft, v.PaddingTop, v.PaddingRight, padding);
    }

    /// <summary>
    /// Adds adjustBy to the current bottom padding and clamps the result at zero. For example,
    /// bottom padding 10 with adjustBy -15 gives 0 rather than -5.
    /// </summary>
    public static void AdjustPaddingBottom(this View v, int adjustBy) {
        v.SetPadding(v.PaddingLeft, v.PaddingTop, v.PaddingRight, (v.PaddingBottom + adjustBy).Clamp(0, int.MaxValue));
    }

    /// <summary>
    /// <see href="http://stackoverflow.com/a/5162051"/>
    /// </summary>
    public static Android.Graphics.Rect RectOnScreen(this View v) {
        // GetLocationOnScreen fills the array with the view's left and top in screen pixels. For
        // example, a location of (10, 200) with a measured size of 300x50 gives Rect(10, 200, 310,
        // 250).
        int[] location = new int[2];
        v.GetLocationOnScreen(location);

        // The measured size is used, not the laid-out Width and Height, so the rectangle only has
        // a size after a measure pass; before one, both values are 0 and the rectangle is a single
        // point.
        int width = v.MeasuredWidth;
        int height = v.MeasuredHeight;
        int right = location[0] + width;
        int bottom = location[1] + height;

        return new Android.Graphics.Rect(location[0], location[1], right, bottom);
    }

    public static void Show(this View v) {
        Visible(v);
    }

    public static void Visible(this View v) {
        if (v != null) v.Visibility = ViewStates.Visible;
    }

    public static void Invisible(this View v) {
        if (v != null) v.Visibility = ViewStates.Invisible;
    }

    public static void Hide(this View v) {
        Gone(v);
    }

    /// <summary>
    /// A null view is skipped, and any exception from setting visibility is swallowed, so Gone and
    /// Hide never throw.
    /// </summary>
    public static void Gone(this View v) {
        try {
            if (v != null) v.Visibility = ViewStates.Gone;
        } catch { }
    }

    /// <summary>
    /// Hiding uses Gone, which also frees the view's space in the layout. Unlike Visible and
    /// Invisible, there is no null check here.
    /// </summary>
    public static void Hidden(this View v, bool hidden) {
        v.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
    }

    /// <summary>
    /// Treats both Gone and Invisible as hidden, so it is not an exact inverse of the setter above,
    /// which only ever writes Gone.
    /// </summary>
    public static bool Hidden(this View v) {
        return v.Visibility == ViewStates.Gone ||
            v.Visibility == ViewStates.Invisible;
    }

    public static void VisibleOrGone(this View v, bool visibleIf) {
        v.Visibility = visibleIf ? ViewStates.Visible : ViewStates.Gone;
    }

    /// <summary>
    /// Returns false both for a null view and for a view that is not attached to any parent.
    /// </summary>
    public static bool HasParentView(this View v) {
        return v != null && v.Parent != null;
    }

    /// <summary>
    /// Alpha fade animation.
    /// <see href="https://stackoverflow.com/questions/22017521/how-do-i-animate-an-android-view-with-fade-in-effect" />
    /// </summary>
    /// <param name="v">The <see cref="View" /> to be animated.</param>
    /// <param name="alphaFrom">Alpha value from (0.0f-1.0f).</param>
    /// <param name="alphaTo">Alpha value to (0.0f-1.0f).</param>
    /// <param name="durationMS">Duration in milli-seconds.</param>
    public static void Fade(this View v, float alphaFrom, float alphaTo, long durationMS) {
        // ClearAnimation first stops any running view animation, such as the endless rotation from
        // RotateInfinite, so this fade replaces it rather than running alongside it.
        v.ClearAnimation();
        // AlphaAnimation multiplies with the view's own alpha. Resetting that alpha to 1 makes
        // alphaFrom and alphaTo the opacities actually drawn; with 0.5 left over from before, a
        // fade to 1 would only reach 0.5.
        v.SetAlpha(1.0f);
        AlphaAnimation animation = new AlphaAnimation(alphaFrom, alphaTo);
        animation.Duration = durationMS;
        // AlphaAnimation only changes what is drawn. FillAfter keeps the final alpha on screen,
        // while the View.Alpha property stays at 1.
        animation.FillAfter = true;
        v.StartAnimation(animation);
    }

    /// <summary>
    /// Alpha fade animation.
    /// <see href="https://stackoverflow.com/questions/22017521/how-do-i-animate-an-android-view-with-fade-in-effect" />
    /// </summary>
    /// <param name="v">The <see cref="View" /> to be animated.</param>
    /// <param name="alphaFrom">Alpha value from (0.0f-1.0f).</param>
    /// <param name="alphaTo">Alpha value to (0.0f-1.0f).</param>
    /// <param name="durationMS">Duration in milli-seconds.</param>
    public static void Fade(this View v, float alphaFrom, float alphaTo, long durationMS, long delayMS) {
        // Posting to the main looper starts the fade on the UI thread after delayMS, even when
        // this is called from another thread. The captured view is used as it is when the delay
        // runs out.
        new Handler(Looper.MainLooper).PostDelayed(() => {
            v.Fade(alphaFrom, alphaTo, durationMS);
        }, delayMS);
    }

    /// <summary>
    /// Fade <see cref="View" />'s alpha from one value to another.
    /// Animation runs for 350 milli-seconds.
    /// Sets <see cref="View.Visibility" /> to <see cref="ViewStates.Visible" /> when done.
    /// </summary>
    /// <param name="v">The view to be animated.</param>
    /// <param name="alphaTo">The alpha value to animate to.</param>
    public static void FadeTo(this View v, float alphaTo) {
        v.FadeAlphaTo(alphaTo);
    }

    public static void FadeTo(this View v, float alphaTo, long durationMS) {
        v.FadeAlphaTo(alphaTo, durationMS);
    }

    public static void FadeTo(this View v, float alphaTo, long durationMS, long delayMS) {
        // Chooses the end visibility from the target. Any alpha above 0 ends Visible, while 0 or
        // below ends Invisible, which keeps the view's space but stops it being drawn. The call
        // goes to the delayed FadeAlphaTo overload, with no completion.
        v.FadeAlphaTo(alphaTo, durationMS, delayMS, alphaTo > 0 ? ViewStates.Visible : ViewStates.Invisible, null);
    }

    public static void FadeTo(this View v, float alphaTo, long durationMS, System.Action completion) {
        // Passing a delay of 0 makes this the undelayed form of the completion overload below, so
        // visibility follows the same above-zero rule.
        v.FadeTo(alphaTo, durationMS, 0, completion);
    }

    public static void FadeTo(this View v, float alphaTo, long durationMS, long delayMS, System.Action completeAction) {
        v.FadeAlphaTo(alphaTo, durationMS, delayMS, alphaTo > 0 ? ViewStates.Visible : ViewStates.Invisible, completeAction);
    }

    /// <summary>
    /// Fade alpha value from one value to another over time.
    /// Sets <see cref="View.Visibility" /> to <see href="visibilityOnDone" /> when done.
    /// </summary>
    /// <param name="v">The view to be animated.</param>
    /// <param name="alphaFrom">The alpha value to animate from.</param>
    /// <param name="alphaTo">The alpha value to animate to.</param>
    /// <param name="durationMS">Duration of animation in milli-seconds.</param>
    /// <param name="visibilityOnDone">Sets view's Visibility to this value when done.</param>
    public static void FadeAlphaBetween(this View v, float alphaFrom, float alphaTo, long durationMS, ViewStates visibilityOnDone) {
        if (v != null) {
            // Alpha jumps to alphaFrom at once and then animates to alphaTo. The visibility is
            // only applied by the end listener, after the fade has finished.
            v.Alpha = alphaFrom;
            v.FadeAlphaTo(alphaTo, durationMS, visibilityOnDone);
        }
    }

    /// <summary>
    /// Fade alpha value from one value to another over time.
    /// </summary>
    /// <param name="v">The view to be animated.</param>
    /// <param name="alphaFrom">The alpha value to animate from.</param>
    /// <param name="alphaTo">The alpha value to animate to.</param>
    /// <param name="durationMS">Duration of animation in milli-seconds.</param>
    public static void FadeAlphaBetween(this View v, float alphaFrom, float alphaTo, long durationMS) {
        if (v != null) {
            v.Alpha = alphaFrom;
            v.FadeAlphaTo(alphaTo, durationMS);
        }
    }

    /// <summary>
    /// Fade alpha value from one value to another over 350 milli-seconds.
    /// Sets <see cref="View.Visibility" /> to <see cref="ViewStates.Visible" /> when done.
    /// </summary>
    /// <param name="v">The view to be animated.</param>
    /// <param name="alphaTo">The alpha value to animate to.</param>
    public static void FadeAlphaTo(this View v, float alphaTo) {
        try {
            if (v != null) {
                // Animate returns the view's single shared property animator, so this listener
                // replaces any listener an earlier fade left on it. The end callback sets Visible
                // whatever alphaTo is, so a fade to 0 through this overload leaves a transparent
                // view that is still Visible.
                v.Animate().Alpha(alphaTo).SetDuration(350).SetListener(new AnimationListenerAdapter((Animator animation) => {
                    try {
                        v.Visibility = ViewStates.Visible;
                    } catch (System.Exception ex) {
                        SSLogger.Log("FadeAlphaTo Exception: " + ex.Message);
                    }
                }));
            }
        } catch (System.Exception ex) {
            SSLogger.Log("Exception in AndroidViewExtensions.FadeAlphaTo #1: " + ex.Message);
        }
    }

    public static void FadeAlphaTo(this View v, float alphaTo, long durationMS) {
        try {
            if (v != null) {
                // SetListener(null) removes any listener an earlier fade left on the shared
                // animator, so an older visibility change or completion does not fire again when
                // this fade ends.
                v.Animate().Alpha(alphaTo).SetDuration(durationMS).SetListener(null);
            }
        } catch (System.Exception ex) {
            SSLogger.Log("Exception in AndroidViewExtensions.FadeAlphaTo: " + ex.Message);
        }
    }

    /// <summary>Fades to the alpha over durationMS, starting after delayMS.</summary>
    public static void FadeAlphaTo(this View v, float alphaTo, long durationMS, long delayMS) {
        // A null view is skipped by the null-conditional call. Unlike its neighbours, this
        // overload has no try/catch, so exceptions reach the caller.
        v?.Animate().Alpha(alphaTo).SetDuration(durationMS).SetStartDelay(delayMS).SetListener(null);
    }

    /// <summary>Fades to alpha over duration (ms); then sets viewState when given and runs completion.</summary>
    public static void FadeAlphaTo(this View v, float alpha, long duration = 350, ViewStates? viewState = null, System.Action completion = null) {
        v.FadeAlphaTo(alpha, duration, () => {
            if (viewState.HasValue) {
                v.Visibility = viewState.Value;
            }
            completion?.Invoke();
        });
    }

    public static void FadeAlphaTo(this View v, float alphaTo, long durationMS, System.Action complete) {
        try {
            if (v != null) {
                // The completion runs from the animator's end callback. Its exceptions are caught
                // and logged here, so they do not escape into the animation framework.
                v.Animate().Alpha(alphaTo).SetDuration(durationMS).SetListener(new AnimationListenerAdapter((Animator animation) => {
                    try {
                        complete?.Invoke();
                    } catch (System.Exception ex) {
                        SSLogger.Log("FadeAlphaTo Exception #3: " + ex.Message);
                    }
                }));
            }
        } catch (System.Exception ex) {
            SSLogger.Log("Exception in AndroidViewExtensions.FadeAlphaTo: " + ex.Message);
        }
    }

    public static void FadeAlphaTo(this View v, float alphaTo, long durationMS, long delayMS, System.Action complete) {
        try {
            if (v != null) {
                // The start delay pushes the whole fade later, and the completion runs only after
                // delay plus duration. For example, a delay of 200 and a duration of 300 give
                // completion after about 500 ms.
                v.Animate().Alpha(alphaTo).SetDuration(durationMS).SetStartDelay(delayMS).SetListener(new AnimationListenerAdapter((Animator animation) => {
                    try {
                        complete?.Invoke();
                    } catch (System.Exception ex) {
                        SSLogger.Log("FadeAlphaTo Exception #4: " + ex.Message);
                    }
                }));
            }
        } catch (System.Exception ex) {
            SSLogger.Log("Exception in AndroidViewExtensions.FadeAlphaTo: " + ex.Message);
        }
    }

    public static void FadeAlphaTo(this View v, float alphaTo, long durationMS, ViewStates visibilityOnDone) {
        try {
            if (v != null) {
                // Visibility is changed only when the fade finishes. A fade out to Gone therefore
                // keeps the view's space in the layout for the whole animation, and frees it at
                // the end.
                v.Animate().Alpha(alphaTo).SetDuration(durationMS).SetListener(new AnimationListenerAdapter((Animator animation) => {
                    try {
                        v.Visibility = visibilityOnDone;
                    } catch (System.Exception ex) {
                        SSLogger.Log("FadeAlphaTo Exception #5: " + ex.Message);
                    }
                }));
            }
        } catch (System.Exception ex) {
            SSLogger.Log("Exception in AndroidViewExtensions.FadeAlphaTo: " + ex.Message);
        }
    }

    public static void FadeAlphaTo(this View v, float alphaTo, long durationMS, ViewStates visibilityOnDone, System.Action completeAction) {
        try {
            if (v != null) {
                // Visibility is set before the callback, so the callback already sees the final
                // visibility. Both share one try, so a failure in setting visibility skips the
                // callback.
                v.Animate().Alpha(alphaTo).SetDuration(durationMS).SetListener(new AnimationListenerAdapter((Animator animation) => {
                    try {
                        v.Visibility = visibilityOnDone;
                        completeAction?.Invoke();
                    } catch (System.Exception ex) {
                        SSLogger.Log("FadeAlphaTo Exception #6: " + ex.Message);
                    }
                }));
            }
        } catch (System.Exception ex) {
            SSLogger.Log("Exception in AndroidViewExtensions.FadeAlphaTo: " + ex.Message);
        }
    }

    public static void FadeAlphaTo(this View v, float alphaTo, long durationMS, long delayMS, ViewStates visibilityOnDone, System.Action completeAction) {
        try {
            if (v != null) {
                // Same end order as the overload above: visibility first, then the callback, here
                // after a start delay.
                v.Animate().Alpha(alphaTo).SetDuration(durationMS).SetStartDelay(delayMS).SetListener(new AnimationListenerAdapter((Animator animation) => {
                    try {
                        v.Visibility = visibilityOnDone;
                        completeAction?.Invoke();
                    } catch (System.Exception ex) {
                        SSLogger.Log("FadeAlphaTo Exception #7: " + ex.Message);
                    }
                }));
            }
        } catch (System.Exception ex) {
            SSLogger.Log("Exception in AndroidViewExtensions.FadeAlphaTo: " + ex.Message);
        }
    }

    public static void SetLayoutHeight(this View v, int height) {
        v.SetLayoutHeight(height, false);
    }

    /// <summary>
    /// A view with no layout parameters yet is left alone. Assigning LayoutParameters asks for a
    /// new layout pass; ignoreUnchanged lets callers skip that request when the height already
    /// matches.
    /// </summary>
    public static void SetLayoutHeight(this View v, int height, bool ignoreUnchanged) {
        if (v.LayoutParameters == null) return;
        var layoutParams = v.LayoutParameters;
        if (layoutParams.Height == height && ignoreUnchanged) return;
        layoutParams.Height = height;
        v.LayoutParameters = layoutParams;
    }

    public static void SetAlpha(this View v, float alpha) {
        if (v == null) return;
        v.Alpha = alpha;
    }

    /// <summary>
    /// A fixed 0.5 alpha marks the view as disabled; ClearAlpha below brings it back to full
    /// opacity.
    /// </summary>
    public static void SetDisabledAlpha(this View v) {
        if (v == null) return;
        v.Alpha = 0.50f;
    }

    public static void ClearAlpha(this View v) {
        if (v == null) return;
        v.Alpha = 1.00f;
    }

    /// <summary>
    /// This only has an effect when the view's parameters are LinearLayout.LayoutParams. For any
    /// other type, the as-cast gives null, the assignment throws, and the empty catch leaves the
    /// view unchanged.
    /// </summary>
    public static void SetLinearWeight(this View v, float weight) {
        try {
            var lp = v.LayoutParameters;
            (lp as LinearLayout.LayoutParams).Weight = weight;
            v.LayoutParameters = lp;
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/9939424" />
    /// </summary>
    /// <param name="v">Slideable View.</param>
    /// <param name="fromX">Starting X position for the animation.</param>
    /// <param name="toX">Ending X position for the animation.</param>
    /// <param name="fromY">Starting Y position for the animation.</param>
    /// <param name="toY">Ending Y position for the animation.</param>
    public static void SlideBetween(
        this View v,
        float fromX,
        float toX,
        float fromY,
        float toY,
        long duration
    ) {
        // With Absolute dimensions, the from and to values are pixel offsets from the view's
        // laid-out position, not parent coordinates. FillAfter keeps the view drawn at the end
        // offset, while its layout position stays where it was.
        TranslateAnimation animation = new TranslateAnimation(
            Dimension.Absolute,
            fromX,
            Dimension.Absolute,
            toX,
            Dimension.Absolute,
            fromY,
            Dimension.Absolute,
            toY
        ) {
            Duration = duration,
            FillAfter = true
        };

        v.StartAnimation(animation);
    }


    public static void SlideBetween(
        this View v,
        float fromX,
        float toX,
        float fromY,
        float toY,
        long duration,
        System.Action animationEndAction,
        System.Drawing.Size originSize = default,
        System.Drawing.Point originPosition = default
    ) {
        v.SlideBetween(fromX, toX, fromY, toY, duration, animationEndAction, Dimension.Absolute, originSize, originPosition);
    }

    public static void SlideBetween(
        this View v,
        float fromX,
        float toX,
        float fromY,
        float toY,
        long duration,
        System.Action animationEndAction,
        Dimension dimension,
        System.Drawing.Size originSize = default,
        System.Drawing.Point originPosition = default
    ) {
        // FillEnabled without FillAfter lets the drawn offset drop when the animation ends. The
        // end handler then moves the real layout, so the view does not jump back to its start.
        TranslateAnimation animation = new TranslateAnimation(
            dimension,
            fromX,
            dimension,
            toX,
            dimension,
            fromY,
            dimension,
            toY
        ) {
            Duration = duration,
            FillEnabled = true,
        };

        v.StartAnimation(animation);

        // StartAnimation only schedules the animation to run over later frames, so attaching the
        // end handler right after it still catches the end.
        animation.AnimationEnd += (sender, e) => {
            // Here toX and toY are taken as the final left and top in the parent and truncated to
            // ints. For example, toX 40.7 and toY 10 with a measured size of 100x50 lay the view
            // out at (40, 10, 140, 60). A later layout pass of the parent may place it again.
            var l_ = (int)toX;
            var t_ = (int)toY;
            var r_ = l_ + v.MeasuredWidth;
            var b_ = t_ + v.MeasuredHeight;
            v.Layout(l_, t_, r_, b_);

            animationEndAction?.Invoke();
        };
    }

    public static void SlideBy(
        this View v,
        float deltaX,
        float deltaY,
        long duration,
        System.Action animationEndAction
    ) {
        // The translation runs by the delta from the view's current position. The end layout moves
        // every edge by the delta, for example Left 100 with deltaX 20 ends at Left 120.
        var fromX = v.Left;
        var fromY = v.Top;
        var toX = fromX + deltaX;
        var toY = fromY + deltaY;

        // Right and bottom are shifted by the same deltas as left and top, so the view keeps its
        // current laid-out size at the end.
        var animationEndRight = v.Right;
        var animationEndBottom = v.Bottom;
        var toR = animationEndRight + deltaX;
        var toB = animationEndBottom + deltaY;

        // The translation offsets run from 0 to the delta, so the slide is relative to where the
        // view is now and looks the same from any starting point.
        TranslateAnimation animation = new TranslateAnimation(
            Dimension.Absolute,
            0f,
            Dimension.Absolute,
            deltaX,
            Dimension.Absolute,
            0f,
            Dimension.Absolute,
            deltaY
        ) {
            Duration = duration,
            FillEnabled = true,
        };

        v.StartAnimation(animation);

        // On end, the real layout is moved by the deltas, replacing the drawn offset that
        // FillEnabled alone does not keep.
        animation.AnimationEnd += (sender, e) => {
            v.Layout(
                (int)toX,
                (int)toY,
                (int)toR,
                (int)toB);
            animationEndAction?.Invoke();
        };
    }

    // ReSharper disable once InconsistentNaming
    public static void SlideTo(this View v, float toX, float toY, long durationMS, System.Action animationEndAction) {
        v.SlideTo(toX, toY, durationMS, animationEndAction, Dimension.Absolute);
    }

    /// <summary>
    /// The target x and y are an absolute left and top in the parent, while the translation deltas
    /// come from the current Left and Top. For example, Left 50 with x 120 gives toXDelta 70.
    /// </summary>
    public static void SlideTo(this View v, float x, float y, long durationMS, System.Action animationEndAction, Dimension dimension) {
        int fromXDelta = 0;
        int fromYDelta = 0;

        var toXDelta = x - v.Left;
        var toYDelta = y - v.Top;

        float animationEndRight = v.Right;
        float animationEndBottom = v.Bottom;
        // The end rectangle uses the measured size, so the view should have been measured;
        // otherwise it ends with zero width and height.
        var newRight = x + v.MeasuredWidth;
        var newBottom = y + v.MeasuredHeight;

        TranslateAnimation animation = new TranslateAnimation(
            dimension,
            fromXDelta,
            dimension,
            toXDelta,
            dimension,
            fromYDelta,
            dimension,
            toYDelta
        ) {
            Duration = durationMS,
            FillEnabled = true
        };

        v.StartAnimation(animation);
        // Layout alone could be undone by the parent's next layout pass, so the left and top
        // margins are also set to x and y. The type test is exact, so only plain relative or
        // linear parameters get that margin update; subclasses of those types do not.
        animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {
            v.Layout((int)x, (int)y, (int)newRight, (int)newBottom);
            var lp = v.LayoutParameters;
            if (lp.GetType() == typeof(RelativeLayout.LayoutParams)) {
                (lp as RelativeLayout.LayoutParams).With(rlp => {
                    rlp.LeftMargin = (int)x;
                    rlp.TopMargin = (int)y;
                });
            } else if (lp.GetType() == typeof(LinearLayout.LayoutParams)) {
                (lp as LinearLayout.LayoutParams).With(llp => {
                    llp.LeftMargin = (int)x;
                    llp.TopMargin = (int)y;
                });
            }
            // Assigning the parameters back is what makes the new margins take effect on the next
            // layout pass.
            v.LayoutParameters = lp;
            // Writes the end rectangle to the console output each time a slide finishes.
            System.Console.WriteLine("AnimationEnd");
            System.Console.WriteLine("Layout: {0}, {1}, {2}, {3}", [x.ToString(), y.ToString(),newRight.ToString(),newBottom.ToString()]);
            animationEndAction?.Invoke();
        };
    }

    // ReSharper disable once InconsistentNaming
    public static void MoveTo(this View v, float x, float y) {
        // The immediate counterpart of SlideTo. With no animation, it lays the view out at x and y
        // with its measured size and stores the same left and top margins.
        var newRight = x + v.MeasuredWidth;
        var newBottom = y + v.MeasuredHeight;
        v.Layout((int)x, (int)y, (int)newRight, (int)newBottom);
        var lp = v.LayoutParameters;
        if (lp.GetType() == typeof(RelativeLayout.LayoutParams)) {
            (lp as RelativeLayout.LayoutParams).With(rlp => {
                rlp.LeftMargin = (int)x;
                rlp.TopMargin = (int)y;
            });
        } else if (lp.GetType() == typeof(LinearLayout.LayoutParams)) {
            (lp as LinearLayout.LayoutParams).With(llp => {
                llp.LeftMargin = (int)x;
                llp.TopMargin = (int)y;
            });
        }
        v.LayoutParameters = lp;
    }

    // ReSharper disable once InconsistentNaming
    public static void SlideToWithPresetBottom(this View v, float toX, float toY, long durationMS, System.Action animationEndAction) {
        v.SlideToWithPresetBottom(toX, toY, durationMS, animationEndAction, Dimension.Absolute);
    }

    public static void SlideToWithPresetBottom(this View v, float x, float y, long durationMS, System.Action animationEndAction, Dimension dimension) {
        int fromXDelta = 0;
        int fromYDelta = 0;

        var toXDelta = x - v.Left;
        var toYDelta = y - v.Top;

        float animationEndRight = v.Right;
        float animationEndBottom = v.Bottom;
        var newRight = x + v.MeasuredWidth;
        var newBottom = y + v.MeasuredHeight;
        // pre-set the bottom of the layout to animate to intended bottom
        v.Layout(v.Left, v.Top, v.Right, (int)newBottom);
        // Post queues the animation behind the current work on the view's message queue, so it
        // starts only after the bottom preset above has been applied.
        v.Post(() => {
            // animate the view on the UI thread otherwise spinner would look laggy
            TranslateAnimation animation = new TranslateAnimation(
                dimension,
                fromXDelta,
                dimension,
                toXDelta,
                dimension,
                fromYDelta,
                dimension,
                toYDelta
            ) {
                Duration = durationMS,
                FillEnabled = true
            };


            v.StartAnimation(animation);
            // When the slide ends, it takes the same final steps as SlideTo: it lays the view out
            // at x and y, copies them into the margins, logs, and calls back.
            animation.AnimationEnd += (object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e) => {
                v.Layout((int)x, (int)y, (int)newRight, (int)newBottom);
                var lp = v.LayoutParameters;
                if (lp.GetType() == typeof(RelativeLayout.LayoutParams)) {
                    (lp as RelativeLayout.LayoutParams).With(rlp => {
                        rlp.LeftMargin = (int)x;
                        rlp.TopMargin = (int)y;
                    });
                } else if (lp.GetType() == typeof(LinearLayout.LayoutParams)) {
                    (lp as LinearLayout.LayoutParams).With(llp => {
                        llp.LeftMargin = (int)x;
                        llp.TopMargin = (int)y;
                    });
                }
                v.LayoutParameters = lp;
                System.Console.WriteLine("AnimationEnd");
                System.Console.WriteLine("Layout: {0}, {1}, {2}, {3}", [x.ToString(), y.ToString(), newRight.ToString(), newBottom.ToString()]);
                animationEndAction?.Invoke();
            };
        });
    }

    public static void AnimateHeight(this View v, int heightTo, long durationMS, System.Action complete) {
        // Ease-out is the default curve, so the size change slows down as it nears the target.
        v.AnimateHeight(heightTo, durationMS, ViewAnimationCurve.CurveEaseOut, complete);
    }

    public static void AnimateHeight(this View v, int heightTo, long durationMS, ViewAnimationCurve curve, System.Action complete) {
        // The animation starts from the current measured height, so a view that was never measured
        // starts at 0. For example, 200 to 0 over 300 ms with the ease-out default shrinks fastest
        // at the beginning.
        ValueAnimator animator = ValueAnimator.OfInt(v.MeasuredHeight, heightTo);
        animator.SetDuration(durationMS);

        switch (curve) {
            case ViewAnimationCurve.CurveEaseIn:
                animator.SetInterpolator(new AccelerateInterpolator());
                break;
            case ViewAnimationCurve.CurveEaseOut:
                animator.SetInterpolator(new DecelerateInterpolator());
                break;
            case ViewAnimationCurve.CurveEaseInOut:
                animator.SetInterpolator(new AccelerateDecelerateInterpolator());
                break;
            // The default label is stacked with CurveLinear, so any curve value not listed above
            // gets linear timing.
            default:
            case ViewAnimationCurve.CurveLinear:
                animator.SetInterpolator(new LinearInterpolator());
                break;
        }

        // Each frame writes the interpolated height into the layout parameters and assigns them
        // back to ask for a layout pass. The view must already have layout parameters, or the
        // first update throws.
        animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) => {
            int val = (int)animator.AnimatedValue;
            ViewGroup.LayoutParams layoutParams = v.LayoutParameters;
            layoutParams.Height = val;
            v.LayoutParameters = layoutParams;
        };

        // Animator end events also fire after a cancel, so complete runs whether the animation
        // finished or was cancelled.
        animator.AnimationEnd += (sender, e) => {
            complete?.Invoke();
        };

        animator.Start();
    }

    public static void AnimateWidth(this View v, int widthTo, long durationMS, System.Action complete) {
        v.AnimateWidth(widthTo, durationMS, ViewAnimationCurve.CurveEaseOut, complete);
    }

    public static void AnimateWidth(this View v, int widthTo, long durationMS, ViewAnimationCurve curve, System.Action complete) {
        // Works exactly like AnimateHeight, but changes the width, starting from the measured
        // width.
        ValueAnimator animator = ValueAnimator.OfInt(v.MeasuredWidth, widthTo);
        animator.SetDuration(durationMS);

        switch (curve) {
            case ViewAnimationCurve.CurveEaseIn:
                animator.SetInterpolator(new AccelerateInterpolator());
                break;
            case ViewAnimationCurve.CurveEaseOut:
                animator.SetInterpolator(new DecelerateInterpolator());
                break;
            case ViewAnimationCurve.CurveEaseInOut:
                animator.SetInterpolator(new AccelerateDecelerateInterpolator());
                break;
            default:
            case ViewAnimationCurve.CurveLinear:
                animator.SetInterpolator(new LinearInterpolator());
                break;
        }

        animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) => {
            int val = (int)animator.AnimatedValue;
            ViewGroup.LayoutParams layoutParams = v.LayoutParameters;
            layoutParams.Width = val;
            v.LayoutParameters = layoutParams;
        };

        animator.AnimationEnd += (sender, e) => {
            complete?.Invoke();
        };

        animator.Start();
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/16352283"/>
    /// </summary>
    /// <param name="view">The <see cref="View"/> to rotate.</param>
    public static void RotateInfinite(this View view) {
        // The default makes one full turn every 2000 ms.
        view.RotateInfinite(2000);
    }

    public static void RotateInfinite(this View view, long durationMs) {
        // The pivot sits at half the view's own width and height, so it spins about its centre.
        // Linear timing keeps the speed even across repeats, and the rotation repeats until
        // ClearAnimation or another view animation replaces it.
        RotateAnimation animation = new RotateAnimation(0f, 360f, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);
        animation.Interpolator = new LinearInterpolator();
        animation.Duration = durationMs;
        animation.RepeatCount = Android.Views.Animations.Animation.Infinite;
        view.StartAnimation(animation);
    }

    public static void Collapse(this View v) {
        // Hands the current measured height to HeightAnimation in collapse mode, with a fixed 2000
        // ms duration.
        int finalHeight = v.MeasuredHeight;
        HeightAnimation animation = new HeightAnimation(v, finalHeight, HeightAnimation.Mode.Collapse, false);
        animation.Duration = 2000;
        v.StartAnimation(animation);
    }

    public static void Expand(this View v) {
        // Width is measured exactly against the parent when the parent has a width, and
        // unspecified otherwise. Height is measured unspecified, so MeasuredHeight reports the
        // full content height to expand to.
        int parentWidth = (v.Parent as View)?.Width ?? 0;
        v.Measure(
            View.MeasureSpec.MakeMeasureSpec(parentWidth, parentWidth > 0 ? MeasureSpecMode.Exactly : MeasureSpecMode.Unspecified),
            View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
        int finalHeight = v.MeasuredHeight;
        HeightAnimation animation = new HeightAnimation(v, finalHeight, HeightAnimation.Mode.Expand);
        // The duration is the height in density-independent pixels, read as milliseconds. For
        // example, 300 px at density 2 runs for 150 ms.
        animation.Duration = (long)(finalHeight / v.Context.Resources.DisplayMetrics.Density);
        v.StartAnimation(animation);
    }

    /// <summary>
    /// Renders the view to a <see cref="Bitmap" />.
    /// </summary>
    /// <param name="v">The view to be rendered.</param>
    /// <returns>A bitmap representation of the view.</returns>
    public static Bitmap GetBitmap(this View v) {
        // ActualSize reads the drawing rect, whose size equals the view's current width and
        // height. A zero dimension returns null here instead of reaching CreateBitmap, which
        // rejects zero sizes.
        int width = v.ActualSize().Width;
        int height = v.ActualSize().Height;
        if (width == 0 || height == 0) return null;
        Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
        Canvas canvas = new Canvas(bitmap);
        // Lays the view out at the origin with its own size before drawing. This also moves the
        // view's layout position to (0, 0) until its parent lays it out again.
        v.Layout(0, 0, width, height);
        v.Draw(canvas);
        return bitmap;
    }

    /// <summary>
    /// <see href="https://www.geeksforgeeks.org/how-to-convert-android-relativelayout-to-bitmap-in-android/"/>
    /// </summary>
    public static Bitmap RenderBitmap(this View view) {
        // The view must be laid out, since CreateBitmap needs a non-zero width and height. A call
        // with no second argument resolves to this overload, not to the drawing-cache one below.
        Bitmap bitmap = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888);

        Canvas canvas = new Canvas(bitmap);

        // The background is painted first, or white when there is none, so transparent parts of
        // the view come out white in the bitmap. The view then draws over it.
        Drawable backgroundDrawable = view.Background;
        if (backgroundDrawable != null) {
            backgroundDrawable.Draw(canvas);
        } else {
            canvas.DrawColor(Color.White);
        }
        view.Draw(canvas);
        return bitmap;
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/41288529" />
    /// </summary>
    public static Bitmap RenderBitmap(this View view, bool autoScale = true) {
        try {
            // The view's own drawing-cache flag is saved and restored, so its setting is unchanged
            // afterwards. The cache bitmap is copied because it belongs to the view. Any failure,
            // including a null cache, returns null.
            bool whatWasThis = view.DrawingCacheEnabled;
            view.DrawingCacheEnabled = true;
            view.BuildDrawingCache(autoScale);
            Bitmap bitmap = view.GetDrawingCache(autoScale).Copy(Bitmap.Config.Argb8888, true);
            view.DrawingCacheEnabled = whatWasThis;
            return bitmap;
        } catch {
            return null;
        }
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/15457140" />
    /// </summary>
    public static T FindFirstParentOfType<T>(this View v) where T : View {
        // Climbs through the parents and matches the exact runtime type only, so subclasses of T
        // do not match. The result is null when no parent matches.
        IViewParent p = v.Parent;
        while (p != null) {
            if (p.GetType() == typeof(T)) return (T)p;
            p = p.Parent;
        }
        return (T)p;
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/15457140" />
    /// </summary>
    public static T FindFirstSuperviewOfType<T>(this View v, out int levelsAbove) where T : View {
        // levelsAbove counts how many parents were climbed; it is 1 when the direct parent
        // matches. When nothing matches, it holds the number of levels walked up to the root, and
        // the result is null.
        levelsAbove = 0;
        IViewParent p = v.Parent;
        while (p != null) {
            levelsAbove++;
            if (p.GetType() == typeof(T)) return (T)p;
            p = p.Parent;
        }
        return (T)p;
    }

    public static AlreTor.BLL.CurrentPlatform.CustomViews.ProgressView StartProgressOnTop(this View v, WheelColor wheelColor, float viewAlpha = 0.0f) {
        // StopProgress first removes a tagged spinner found under the parent, so repeated calls do
        // not stack spinners.
        v.StopProgress();
        AlreTor.BLL.CurrentPlatform.CustomViews.ProgressView spv = new AlreTor.BLL.CurrentPlatform.CustomViews.ProgressView(v.Context, wheelColor);
        spv.Tag = "_ProgressView_";
        // A detached view has a null parent, so neither type check below passes and the method
        // returns null.
        var parent = (ViewGroup)v.Parent;
        if (parent is LinearLayout) {
            // The spinner gets a copy of v's parameters, and the 25-px size is written onto the
            // copy so v keeps its own size.
            var lp = new LinearLayout.LayoutParams((LinearLayout.LayoutParams)v.LayoutParameters);
            lp.Width = 25.Pixels();
            lp.Height = 25.Pixels();
            spv.LayoutParameters = lp;
        } else if (parent is RelativeLayout) {
            // Copying v's relative parameters keeps its layout rules, so the spinner takes v's
            // placement in the relative layout.
            var lp = new RelativeLayout.LayoutParams((RelativeLayout.LayoutParams)v.LayoutParameters);
            lp.Width = 25.Pixels();
            lp.Height = 25.Pixels();
            spv.LayoutParameters = lp;
            spv.IsInRelativeParent = true;
        } else return null;
        // The default viewAlpha of 0 makes v transparent while the spinner runs; StopProgress sets
        // the alpha back afterwards.
        v.SetAlpha(viewAlpha);
        spv.Start();
        // AddView appends the spinner after the parent's existing children, so in a relative
        // layout it is drawn over v.
        parent.AddView(spv);
        return spv;
    }

    /// <summary>
    /// A 25-px spinner inside the view group (relative layout parameters in a relative layout, for
    /// the caller's rules); StopProgress removes it.
    /// </summary>
    public static AlreTor.BLL.CurrentPlatform.CustomViews.ProgressView StartProgress(this ViewGroup v, WheelColor wheelColor) {
        // StopProgress searches v's parent, and that search also covers v's own children, so a
        // spinner added here earlier is found and removed. If v has no ViewGroup parent, nothing
        // is removed.
        v.StopProgress();
        var spv = new AlreTor.BLL.CurrentPlatform.CustomViews.ProgressView(v.Context, wheelColor);
        spv.Tag = "_ProgressView_";
        // A relative-layout host gets RelativeLayout parameters so the caller can add rules such
        // as centring. Other hosts get plain parameters of the same 25 size.
        spv.IsInRelativeParent = v is RelativeLayout;
        spv.LayoutParameters = v is RelativeLayout
            ? new RelativeLayout.LayoutParams(25.Pixels(), 25.Pixels())
            : new ViewGroup.LayoutParams(25.Pixels(), 25.Pixels());
        spv.Start();
        v.AddView(spv);
        return spv;
    }

    /// <summary>
    /// The search covers the whole subtree of v's parent and removes the first tagged spinner found
    /// there, whichever child it sits under. When none is found, the null access throws, the catch
    /// swallows it, and v's alpha is not restored.
    /// </summary>
    public static void StopProgress(this View v, float restoreAlpha = 1.0f) {
        try {
            if (v.Parent is not ViewGroup) return;
            var parent = (ViewGroup)v.Parent;
            var spv = (ProgressView)parent.FindViewWithTag("_ProgressView_");
            (spv.Parent as ViewGroup)?.RemoveView(spv);
            // The spinner is removed from its parent before Dispose, so a view that is still
            // attached is never disposed.
            spv.Dispose();

            v.SetAlpha(restoreAlpha);
        } catch (System.Exception) { }
    }

    public static Size ActualSize(this View v) {
        var rect = new Android.Graphics.Rect();
        // GetDrawingRect gives the visible rect in the view's own coordinates, offset by its
        // scroll, and its size is the view's width and height.
        v.GetDrawingRect(rect);
        return new Size(rect.Width(), rect.Height());
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/9398883" />
    /// <see href="https://stackoverflow.com/a/16998357" />
    /// </summary>
    public static RelativeLayout.LayoutParams SetRelativeLayoutParameters(this View v, int width, int height, params LayoutRuleInfo[] rules) {
        // Each call builds new parameters, so earlier rules and margins are dropped. A rule with
        // an anchor is added against the anchor's view id, such as below a sibling; a rule without
        // one is relative to the parent.
        var lp = new RelativeLayout.LayoutParams(width, height);
        rules.ForEachIfNotNull(r => {
            if (r.Anchor.HasValue) lp.AddRule(r.Rule, r.Anchor.Value);
            else lp.AddRule(r.Rule);
        });
        v.LayoutParameters = lp;
        return lp;
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/9398883" />
    /// <see href="https://stackoverflow.com/a/16998357" />
    /// </summary>
    public static RelativeLayout.LayoutParams SetRelativeLayoutParameters(this View v, int width, int height, int margins, params LayoutRuleInfo[] rules) {
        // Same rule handling as the overload above, with one margin value applied to all four
        // sides.
        var lp = new RelativeLayout.LayoutParams(width, height);
        rules.ForEachIfNotNull(r => {
            if (r.Anchor.HasValue) lp.AddRule(r.Rule, r.Anchor.Value);
            else lp.AddRule(r.Rule);
        });
        lp.SetMargins(margins, margins, margins, margins);
        v.LayoutParameters = lp;
        return lp;
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/9398883" />
    /// <see href="https://stackoverflow.com/a/16998357" />
    /// </summary>
    public static RelativeLayout.LayoutParams SetRelativeLayoutParameters(this View v, int width, int height, Margins margins, params LayoutRuleInfo[] rules) {
        // Same rule handling, with each side taking its own margin.
        var lp = new RelativeLayout.LayoutParams(width, height);
        rules.ForEachIfNotNull(r => {
            if (r.Anchor.HasValue) lp.AddRule(r.Rule, r.Anchor.Value);
            else lp.AddRule(r.Rule);
        });
        lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
        v.LayoutParameters = lp;
        return lp;
    }

    public static RelativeLayout.LayoutParams SetRelativeLayoutParameters(this View v, int size) {
        // A square size with no rules; the overloads below also pass size as both width and
        // height.
        return v.SetRelativeLayoutParameters(size, size);
    }

    public static RelativeLayout.LayoutParams SetRelativeLayoutParameters(this View v, int size, Margins margins) {
        return v.SetRelativeLayoutParameters(size, size, margins);
    }

    public static RelativeLayout.LayoutParams SetRelativeLayoutParameters(this View v, int size, params LayoutRuleInfo[] rules) {
        return v.SetRelativeLayoutParameters(size, size, rules);
    }

    public static RelativeLayout.LayoutParams SetRelativeLayoutParameters(this View v, int size, Margins margins, params LayoutRuleInfo[] rules) {
        return v.SetRelativeLayoutParameters(size, size, margins, rules);
    }

    public static LinearLayout.LayoutParams SetLinearLayoutParameters(this View v, int width, int height) {
        // Each LinearLayout overload replaces the view's parameters with fresh ones, so margins
        // and weight not given here are reset. The weight forms pass the weight straight into the
        // constructor.
        var lp = new LinearLayout.LayoutParams(width, height);
        v.LayoutParameters = lp;
        return lp;
    }

    public static LinearLayout.LayoutParams SetLinearLayoutParameters(this View v, int width, int height, int margins) {
        var lp = new LinearLayout.LayoutParams(width, height);
        lp.SetMargins(margins, margins, margins, margins);
        v.LayoutParameters = lp;
        return lp;
    }

    public static LinearLayout.LayoutParams SetLinearLayoutParameters(this View v, int width, int height, Margins margins) {
        var lp = new LinearLayout.LayoutParams(width, height);
        lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
        v.LayoutParameters = lp;
        return lp;
    }

    public static LinearLayout.LayoutParams SetLinearLayoutParameters(this View v, int width, int height, float weight, int margins) {
        var lp = new LinearLayout.LayoutParams(width, height, weight);
        lp.SetMargins(margins, margins, margins, margins);
        v.LayoutParameters = lp;
        return lp;
    }

    public static LinearLayout.LayoutParams SetLinearLayoutParameters(this View v, int width, int height, float weight) {
        var lp = new LinearLayout.LayoutParams(width, height, weight);
        v.LayoutParameters = lp;
        return lp;
    }

    public static LinearLayout.LayoutParams SetLinearLayoutParameters(this View v, int width, int height, float weight, Margins margins) {
        var lp = new LinearLayout.LayoutParams(width, height, weight);
        lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
        v.LayoutParameters = lp;
        return lp;
    }

    public static LinearLayout.LayoutParams SetLinearLayoutParametersFillWrap(this View v) {
        // Full width of the parent, with height wrapped around the content.
        var lp = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
        v.LayoutParameters = lp;
        return lp;
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int width, int height) {
        // Each FrameLayout overload likewise starts from fresh parameters, and the gravity, when
        // given, places the view inside the frame.
        var lp = new FrameLayout.LayoutParams(width, height);
        v.LayoutParameters = lp;
        return lp;
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int width, int height, GravityFlags gravity) {
        var lp = new FrameLayout.LayoutParams(width, height);
        lp.Gravity = gravity;
        v.LayoutParameters = lp;
        return lp;
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int width, int height, int margins) {
        var lp = new FrameLayout.LayoutParams(width, height);
        lp.SetMargins(margins, margins, margins, margins);
        v.LayoutParameters = lp;
        return lp;
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int width, int height, GravityFlags gravity, int margins) {
        var lp = new FrameLayout.LayoutParams(width, height);
        lp.Gravity = gravity;
        lp.SetMargins(margins, margins, margins, margins);
        v.LayoutParameters = lp;
        return lp;
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int width, int height, Margins margins) {
        var lp = new FrameLayout.LayoutParams(width, height);
        lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
        v.LayoutParameters = lp;
        return lp;
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int width, int height, GravityFlags gravity, Margins margins) {
        var lp = new FrameLayout.LayoutParams(width, height);
        lp.Gravity = gravity;
        lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
        v.LayoutParameters = lp;
        return lp;
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int size) {
        // Square forms that pass size as both width and height.
        return v.SetFrameLayoutParameters(size, size);
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int size, Margins margins) {
        return v.SetFrameLayoutParameters(size, size, margins);
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int size, GravityFlags gravity) {
        return v.SetFrameLayoutParameters(size, size, gravity);
    }

    public static FrameLayout.LayoutParams SetFrameLayoutParameters(this View v, int size, GravityFlags gravity, Margins margins) {
        return v.SetFrameLayoutParameters(size, size, gravity, margins);
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/3762334" />
    /// </summary>
    public static ViewGroup.LayoutParams FillLayout(this View v) {
        return v.FillLayout(0);
    }

    public static ViewGroup.LayoutParams FillLayout(this View v, bool constrainAlphaIfPossible = false) {
        // A plain FillLayout() call with no arguments resolves to the overload above, not this
        // one.
        return v.FillLayout(0, constrainAlphaIfPossible);
    }

    public static ViewGroup.LayoutParams FillLayout(this View v, int margin, bool constrainAlphaIfPossible = false) {
        // A margin of 0 or less leaves the Margins null, so existing margins are not touched. For
        // example, 8 builds Margins(8).
        Margins m = null;
        if (margin > 0) m = new Margins(margin);
        return v.FillLayout(m, constrainAlphaIfPossible);
    }

    public static ViewGroup.LayoutParams FillLayout(this View v, Margins margins, bool constrainAlphaIfPossible = false) {
        // The constraint branch needs an SSConstraintLayout parent with a default constraint set.
        // It removes the view's old edge constraints first, so the fill constraints do not
        // conflict with them.
        var cl = v.Parent as SSConstraintLayout;
        if (cl != null && cl.DefaultConstraintSet != null) {
            cl.DefaultConstraintSet.Deactivate(v, ConstraintAnchor.Left, ConstraintAnchor.Top, ConstraintAnchor.Right, ConstraintAnchor.Bottom);
            // The alpha constraint is only added for a view with a positive id, because a
            // constraint set addresses views by id.
            if (constrainAlphaIfPossible && v.Id > 0) {
                ANLayoutConstraints.Activate(
                    v.ConstrainFillWidth(),
                    v.ConstrainFillHeight(),
                    v.ConstrainAlpha(v.Alpha)
                );
            } else {
                ANLayoutConstraints.Activate(
                    v.ConstrainFillWidth(),
                    v.ConstrainFillHeight()
                );
            }
        } else if (v.Parent is ARelativeLayout) {
            // Existing parameters are cast to the parent's parameter type, so parameters made for
            // a different parent type make the cast throw. Missing parameters are created fresh.
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            } else {
                var lp = (RelativeLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = LP.MatchParent;
                lp.Height = LP.MatchParent;
                v.LayoutParameters = lp;
            }
            if (margins != null) {
                (v.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
            }
        } else if (v.Parent is LinearLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            } else {
                var lp = (LinearLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = LP.MatchParent;
                lp.Height = LP.MatchParent;
                v.LayoutParameters = lp;
            }

            if (margins != null) {
                (v.LayoutParameters as LinearLayout.LayoutParams).SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
            }
        } else if (v.Parent is FrameLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new FrameLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            } else {
                var lp = (FrameLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = LP.MatchParent;
                lp.Height = LP.MatchParent;
                v.LayoutParameters = lp;
            }
            if (margins != null) {
                (v.LayoutParameters as FrameLayout.LayoutParams).SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
            }
        }
        // For a parent of any other type, the parameters are returned unchanged.
        return v.LayoutParameters;
    }

    public static void FillLayout(this View v, View below) {
        v.FillLayout(below, 0);
    }

    public static void FillLayout(this View v, View below, int margin) {
        Margins m = null;
        if (margin > 0) m = new Margins(margin);
        v.FillLayout(below, m);
    }

    /// <summary>
    /// In a constraint layout, the view's top attaches to the bottom of below when below has an id;
    /// otherwise it attaches to the parent's top. The top margin applies in both cases.
    /// </summary>
    public static void FillLayout(this View v, View below, Margins margins, bool constrainAlphaIfPossible = false) {
        var p = v.Parent;
        var cl = p as SSConstraintLayout;
        if (cl != null && cl.DefaultConstraintSet != null) {
            int tm = margins?.Top ?? 0;
            int lm = margins?.Left ?? 0;
            int rm = margins?.Right ?? 0;
            int bm = margins?.Bottom ?? 0;
            cl.DefaultConstraintSet.With(cs => {
                cs.ConstrainFillWidth(v, lm, tm);
                cs.ConstrainToParent(v, ConstraintAnchor.Bottom, bm);
                if (below != null && below.Id > 0) {
                    cs.Constrain(v, ConstraintAnchor.Top, below, ConstraintAnchor.Bottom, tm);
                } else {
                    cs.ConstrainToParent(v, ConstraintAnchor.Top, tm);
                }
                if (constrainAlphaIfPossible && v.Id > 0)
                    cs.SetAlpha(v.Id, v.Alpha);
                // ApplyTo writes the updated set into the layout; until then the constraints are
                // not in effect.
                cs.ApplyTo(cl);
            });
        } else if (v.Parent is ARelativeLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            } else {
                var lp = (RelativeLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = LP.MatchParent;
                lp.Height = LP.MatchParent;
                v.LayoutParameters = lp;
            }
            if (margins != null) {
                (v.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
            }
            // The Below rule is added only when below has a positive id; otherwise the view fills
            // the parent from its top.
            if (below != null && below.Id > 0) {
                (v.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.Below, below.Id);
            }
        } else if (v.Parent is LinearLayout || v.Parent is FrameLayout) {
            // Linear and frame parents have no below relation, so they fill with margins only and
            // below is not used.
            v.FillLayout(margins);
        }
    }

    public static ViewGroup.LayoutParams AlignTopRight(this View v, Size size) {
        return AlignTopRight(v, size, 0, 0);
    }

    public static ViewGroup.LayoutParams AlignTopRight(this View v, Size size, int topMargin, int rightMargin) {
        // in constraint layout, align top right
        var cl = v.Parent as SSConstraintLayout;
        if (cl != null && cl.DefaultConstraintSet != null) {
            cl.DefaultConstraintSet.Deactivate(v, ConstraintAnchor.Left, ConstraintAnchor.Top, ConstraintAnchor.Right, ConstraintAnchor.Bottom);
            ANLayoutConstraints.Activate(
                v.ConstrainSize(size),
                v.ConstrainTop(topMargin),
                v.ConstrainRight(rightMargin)
            );
        } else if (v.Parent is ARelativeLayout) {
            RelativeLayout.LayoutParams lp = null;
            if (v.LayoutParameters == null) {
                lp = new RelativeLayout.LayoutParams(size.Width, size.Height);
            } else {
                lp = (RelativeLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = size.Width;
                lp.Height = size.Height;
            }
            lp.AddRule(LayoutRules.AlignParentTop);
            lp.AddRule(LayoutRules.AlignParentRight);
            if (topMargin > 0 || rightMargin > 0) {
                lp.SetMargins(0, topMargin, rightMargin, 0);
            }
            v.LayoutParameters = lp;
        } else if (v.Parent is FrameLayout) {
            FrameLayout.LayoutParams lp = null;
            if (v.LayoutParameters == null) {
                lp = new FrameLayout.LayoutParams(size.Width, size.Height);
            } else {
                lp = (FrameLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = size.Width;
                lp.Height = size.Height;
            }
            lp.Gravity = GravityFlags.Top | GravityFlags.Right;
            if (topMargin > 0 || rightMargin > 0) {
                lp.SetMargins(0, topMargin, rightMargin, 0);
            }
            v.LayoutParameters = lp;
        }
        return v.LayoutParameters;
    }

    public static void SizeLayout(this View v, int width, int height) {
        v.SizeLayout(width, height, 0);
    }

    public static void SizeLayout(this View v, int size) {
        v.SizeLayout(size, size);
    }

    public static void SizeLayout(this View v, int width, int height, int margin) {
        // In a constraint layout, MatchParent in either dimension becomes a fill constraint with
        // the margin, and other values become fixed sizes. The other branches write the sizes
        // directly and apply the margin only when it is positive.
        var cl = v.Parent as SSConstraintLayout;
        if (cl != null && cl.DefaultConstraintSet != null) {
            cl.DefaultConstraintSet.With(cs => {
                if (width == LP.MatchParent) {
                    cs.ConstrainFillWidth(v, margin);
                } else {
                    cs.ConstrainWidth(v, width);
                }
                if (height == LP.MatchParent) {
                    cs.ConstrainFillHeight(v, margin);
                } else {
                    cs.ConstrainHeight(v, height);
                }
            });
        } else if (v.Parent is ARelativeLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new RelativeLayout.LayoutParams(width, height);
            } else {
                var lp = (RelativeLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = width;
                lp.Height = height;
                v.LayoutParameters = lp;
            }
            if (margin > 0) {
                (v.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(margin, margin, margin, margin);
            }
        } else if (v.Parent is LinearLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new LinearLayout.LayoutParams(width, height);
            } else {
                var lp = (LinearLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = width;
                lp.Height = height;
                v.LayoutParameters = lp;
            }
            if (margin > 0) {
                (v.LayoutParameters as LinearLayout.LayoutParams).SetMargins(margin, margin, margin, margin);
            }
        } else if (v.Parent is FrameLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new FrameLayout.LayoutParams(width, height);
            } else {
                var lp = (FrameLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = width;
                lp.Height = height;
                v.LayoutParameters = lp;
            }
            if (margin > 0) {
                (v.LayoutParameters as FrameLayout.LayoutParams).SetMargins(margin, margin, margin, margin);
            }
        }
    }

    public static bool AlignLayout(this View v, Alignment alignment, Size size) {
        return v.AlignLayout(alignment, size, Margins.Empty);
    }

    public static bool AlignLayout(this View v, Alignment alignment, Size size, Margins margins) {
        // Returns true only in the constraint branch. The other branches return false even though
        // they set new parameters, and an unknown parent type is left untouched.
        size ??= Size.Empty;
        margins ??= Margins.Empty;
        var cl = v.Parent as SSConstraintLayout;
        if (cl != null && cl.DefaultConstraintSet != null) {
            List<ANLayoutConstraint> constraints = [];
            // Every flag adds its own constraint, so opposing flags such as Left and Right are
            // both applied in this branch.
            if (alignment.HasFlag(Alignment.HCenter))
                constraints.Add(v.ConstrainCenterX());
            if (alignment.HasFlag(Alignment.VCenter))
                constraints.Add(v.ConstrainCenterY());
            if (alignment.HasFlag(Alignment.Left))
                constraints.Add(v.ConstrainLeft(margins.Left));
            if (alignment.HasFlag(Alignment.Right))
                constraints.Add(v.ConstrainRight(margins.Right));
            if (alignment.HasFlag(Alignment.Top))
                constraints.Add(v.ConstrainTop(margins.Top));
            if (alignment.HasFlag(Alignment.Bottom))
                constraints.Add(v.ConstrainBottom(margins.Bottom));
            // A fill width uses left plus right margin; for example, 8 and 8 give 16.
            if (size.Width == LP.MatchParent) {
                constraints.Add(v.ConstrainFillWidth(margins.Left + margins.Right));
            } else if (size.Width == LP.WrapContent) {
                constraints.Add(v.ConstrainWrapWidth());
            } else {
                constraints.Add(v.ConstrainWidth(size.Width));
            }
            if (size.Height == LP.MatchParent) {
                constraints.Add(v.ConstrainFillHeight(margins.Top + margins.Bottom));
            } else if (size.Height == LP.WrapContent) {
                constraints.Add(v.ConstrainWrapHeight());
            } else {
                constraints.Add(v.ConstrainHeight(size.Height));
            }
            ANLayoutConstraints.Activate([.. constraints]);
            return true;
        } else if (v.Parent is ARelativeLayout) {
            var lp = new RelativeLayout.LayoutParams(size.Width, size.Height);
            lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
            // Precedence: Center is checked first, then HCenter, then VCenter. Left wins over
            // Right and Top over Bottom. The fresh parameters replace any rules set earlier.
            if (alignment.HasFlag(Alignment.Center))
                lp.AddRule(LayoutRules.CenterInParent);
            else if (alignment.HasFlag(Alignment.HCenter))
                lp.AddRule(LayoutRules.CenterHorizontal);
            else if (alignment.HasFlag(Alignment.VCenter))
                lp.AddRule(LayoutRules.CenterVertical);
            if (alignment.HasFlag(Alignment.Left))
                lp.AddRule(LayoutRules.AlignParentLeft);
            else if (alignment.HasFlag(Alignment.Right))
                lp.AddRule(LayoutRules.AlignParentRight);
            if (alignment.HasFlag(Alignment.Top))
                lp.AddRule(LayoutRules.AlignParentTop);
            else if (alignment.HasFlag(Alignment.Bottom))
                lp.AddRule(LayoutRules.AlignParentBottom);
            v.LayoutParameters = lp;
        } else if (v.Parent is LinearLayout parent) {
            var lp = new LinearLayout.LayoutParams(size.Width, size.Height);
            lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
            lp.Gravity = GravityFlags.NoGravity;
            // Layout gravity acts across a LinearLayout's orientation. So horizontal centring is
            // only applied in a vertical layout, and vertical centring only in a horizontal one.
            if (alignment.HasFlag(Alignment.Left))
                lp.Gravity |= GravityFlags.Left;
            else if (alignment.HasFlag(Alignment.Right))
                lp.Gravity |= GravityFlags.Right;
            else if (alignment.HasFlag(Alignment.HCenter) &&
                parent.Orientation == Android.Widget.Orientation.Vertical)
                lp.Gravity |= GravityFlags.CenterHorizontal;
            if (alignment.HasFlag(Alignment.Top))
                lp.Gravity |= GravityFlags.Top;
            else if (alignment.HasFlag(Alignment.Bottom))
                lp.Gravity |= GravityFlags.Bottom;
            else if (alignment.HasFlag(Alignment.VCenter) &&
                parent.Orientation == Android.Widget.Orientation.Horizontal)
                lp.Gravity |= GravityFlags.CenterVertical;
            v.LayoutParameters = lp;
        } else if (v.Parent is FrameLayout fLayout) {
            // In a frame, both axes combine freely; for example, HCenter with Bottom gives
            // CenterHorizontal and Bottom.
            var lp = new FrameLayout.LayoutParams(size.Width, size.Height);
            lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
            lp.Gravity = GravityFlags.NoGravity;
            if (alignment.HasFlag(Alignment.Left))
                lp.Gravity |= GravityFlags.Left;
            else if (alignment.HasFlag(Alignment.Right))
                lp.Gravity |= GravityFlags.Right;
            else if (alignment.HasFlag(Alignment.HCenter))
                lp.Gravity |= GravityFlags.CenterHorizontal;

            if (alignment.HasFlag(Alignment.Top))
                lp.Gravity |= GravityFlags.Top;
            else if (alignment.HasFlag(Alignment.Bottom))
                lp.Gravity |= GravityFlags.Bottom;
            else if (alignment.HasFlag(Alignment.VCenter))
                lp.Gravity |= GravityFlags.CenterVertical;
            v.LayoutParameters = lp;
        }
        return false;
    }

    public static void FillHWrapV(this View v) {
        v.FillHWrapV(0);
    }

    public static void FillHWrapV(this View v, int margin) {
        if (v.Parent is ARelativeLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
            } else {
                var lp = (RelativeLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = LP.MatchParent;
                lp.Height = LP.WrapContent;
                v.LayoutParameters = lp;
            }
            if (margin > 0) {
                (v.LayoutParameters as RelativeLayout.LayoutParams).SetMargins(margin, margin, margin, margin);
            }
        } else if (v.Parent is LinearLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
            } else {
                var lp = (LinearLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = LP.MatchParent;
                lp.Height = LP.WrapContent;
                v.LayoutParameters = lp;
            }
            if (margin > 0) {
                (v.LayoutParameters as LinearLayout.LayoutParams).SetMargins(margin, margin, margin, margin);
            }
        } else if (v.Parent is FrameLayout) {
            if (v.LayoutParameters == null) {
                v.LayoutParameters = new FrameLayout.LayoutParams(LP.MatchParent, LP.WrapContent);
            } else {
                var lp = (FrameLayout.LayoutParams)(object)v.LayoutParameters;
                lp.Width = LP.MatchParent;
                lp.Height = LP.WrapContent;
                v.LayoutParameters = lp;
            }
            if (margin > 0) {
                (v.LayoutParameters as FrameLayout.LayoutParams).SetMargins(margin, margin, margin, margin);
            }
        } else if (v.Parent is SSConstraintLayout) {
            // With a margin, the view is also pinned to the top with that margin. Without one,
            // only fill width and wrap height are set.
            if (margin > 0) {
                ANLayoutConstraints.Activate(
                    v.ConstrainFillWidth(margin),
                    v.ConstrainTop(margin),
                    v.ConstrainWrapHeight()
                );
            } else {
                ANLayoutConstraints.Activate(
                    v.ConstrainFillWidth(),
                    v.ConstrainWrapHeight()
                );
            }
        }
    }

    public static void Enable(this View v) {
        if (v == null) return;
        // Sets both Enabled and Clickable and brings alpha back to 1, undoing any Disable
        // overload.
        v.Enabled = v.Clickable = true;
        v.SetAlpha(1.0f);
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/1794350/112430" />
    /// </summary>
    public static void Enable(this View v, bool recursive) {
        if (v == null) return;
        v.Enable();
        // Only one level deep: the children get the non-recursive Enable, so grandchildren are not
        // changed.
        if (recursive && v is ViewGroup) {
            ((ViewGroup)v).Children()
                .Where(x => x != null)
                .ForEach(x => x.Enable());
        }
    }

    public static void Disable(this View v) {
        if (v == null) return;
        v.Enabled = v.Clickable = false;
        // Disabled views are dimmed to a fixed 0.65 alpha.
        v.SetAlpha(0.65f);
    }

    public static void Disable(this View v, bool clickable) {
        if (v == null) return;
        // Leaves Enabled as it is and only changes clickability and dimming, so the view still
        // reports itself as enabled.
        v.Clickable = clickable;
        v.SetAlpha(0.65f);
    }

    public static void Disable(this View v, float disabledAlpha) {
        if (v == null) return;
        v.Enabled = v.Clickable = false;
        v.SetAlpha(disabledAlpha);
    }

    public static void Disable(this View v, float disabledAlpha, bool recursive) {
        if (v == null) return;
        v.Enabled = v.Clickable = false;
        v.SetAlpha(disabledAlpha);
        // The children get the same disabledAlpha, again only one level deep.
        if (recursive && v is ViewGroup) {
            ((ViewGroup)v).Children()
                .Where(x => x != null)
                .ForEach(x => x.Disable(disabledAlpha));
        }
    }

    public static void SetEnabled(this View v, bool enabled) {
        // This always recurses one level. Disabling uses 0.55 alpha here, not the 0.65 of plain
        // Disable.
        if (enabled) {
            if (v != null) v.Enable(true);
        } else {
            if (v != null) v.Disable(0.55f, true);
        }
    }

    public static void SetEnabled(this View v, bool enabled, float disabledAlpha) {
        if (enabled) {
            if (v != null) v.Enable(true);
        } else {
            if (v != null) v.Disable(disabledAlpha, true);
        }
    }

    public static void SetEnabled(this View v, bool enabled, bool recursive) {
        if (enabled) {
            // The null checks in both branches make a null view a no-op.
            if (v != null) v.Enable(recursive);
        } else {
            if (v != null) v.Disable(0.55f, recursive);
        }
    }

    public static void RemoveFromSuperview(this View view) {
        // A view with no ViewGroup parent is left alone.
        if (view.Parent is ViewGroup parent) {
            parent.RemoveView(view);
        }
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/3314553" />
    /// </summary>
    public static View ExpandTouchableArea(this View v, int by, View ancestorView) {
        if (v == null) return null;
        if (ancestorView == null) return v;
        if (by == 0) return v;

        // A negative value is treated like a positive one; for example, -10 grows each side by 10,
        // and 0 returns at once.
        var absBy = System.Math.Abs(by);

        var parentView = (View)v.Parent;

        // Posting to the ancestor runs the measurement after pending layout work, so the hit rect
        // reflects where v is actually laid out.
        ancestorView.Post(() => {
            var r = new Android.Graphics.Rect();
            // The hit rect is in v's parent's coordinates, while the delegate is set on
            // ancestorView, so the area only lines up when that ancestor is v's direct parent. A
            // view holds one TouchDelegate, so a later call replaces the earlier one. For example,
            // (20,20,60,60) grown by 10 becomes (10,10,70,70).
            v.GetHitRect(r);
            r.Top -= absBy;
            r.Bottom += absBy;
            r.Left -= absBy;
            r.Right += absBy;
            ancestorView.TouchDelegate = new TouchDelegate(r, v);
        });
        return v;
    }

    /// <summary>
    /// <see href="https://stackoverflow.com/a/3314553" />
    /// </summary>
    public static View ExpandTouchableArea(this View v, int by, IViewParent ancestorView) {
        // An ancestor that is not a View returns v unchanged.
        if (!(ancestorView is View)) return v;
        return ExpandTouchableArea(v, by, (View)ancestorView);
    }

    static Color LoadingActivitySpinnerDefaultColor => Color.Black;
    static float LoadingActivitySpinnerDefaultAlpha => 1.0f;

    static Drawable GetLoadingActivitySpinnerImage() {
        // Loaded on the first call and cached; later calls return the same instance.
        if (LoadingActivitySpinnerImage == null) {
            LoadingActivitySpinnerImage = AppResources.GetImageDrawable(AppResources.GetLoadingActivitySpinnerImageResource());
        }
        return LoadingActivitySpinnerImage;
    }

    public static ViewGroup ShowLoadingActivity(this ViewGroup view) {
        // These convenience overloads fill in black, alpha 1, no fade and centre alignment, and
        // all of them end in the full overload at the bottom.
        return view.ShowLoadingActivity(LoadingActivitySpinnerDefaultColor);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, bool fadeInAnimated) {
        return view.ShowLoadingActivity(LoadingActivitySpinnerDefaultColor, LoadingActivitySpinnerDefaultAlpha, fadeInAnimated, Alignment.Center);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Alignment alignment) {
        return view.ShowLoadingActivity(LoadingActivitySpinnerDefaultColor, LoadingActivitySpinnerDefaultAlpha, false, alignment);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Color color, Alignment alignment) {
        return view.ShowLoadingActivity(color, LoadingActivitySpinnerDefaultAlpha, false, alignment);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Color color, Alignment alignment, bool fadeInAnimated) {
        return view.ShowLoadingActivity(color, LoadingActivitySpinnerDefaultAlpha, fadeInAnimated, alignment);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Color color) {
        return view.ShowLoadingActivity(color, LoadingActivitySpinnerDefaultAlpha);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Color color, float alpha) {
        return view.ShowLoadingActivity(color, alpha, false);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Color color, float alpha, bool fadeInAnimated) {
        return view.ShowLoadingActivity(color, alpha, fadeInAnimated, Alignment.Center);
    }

    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size) {
        return view.ShowLoadingActivity(size, LoadingActivitySpinnerDefaultColor);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size, bool fadeInAnimated) {
        return view.ShowLoadingActivity(size, LoadingActivitySpinnerDefaultColor, LoadingActivitySpinnerDefaultAlpha, fadeInAnimated, Alignment.Center);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size, Alignment alignment) {
        return view.ShowLoadingActivity(size, LoadingActivitySpinnerDefaultColor, LoadingActivitySpinnerDefaultAlpha, false, alignment);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size, Color color, Alignment alignment) {
        return view.ShowLoadingActivity(size, color, LoadingActivitySpinnerDefaultAlpha, false, alignment);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size, Color color, Alignment alignment, bool fadeInAnimated) {
        return view.ShowLoadingActivity(size, color, LoadingActivitySpinnerDefaultAlpha, fadeInAnimated, alignment);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size, Color color) {
        return view.ShowLoadingActivity(size, color, LoadingActivitySpinnerDefaultAlpha);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size, Color color, float alpha) {
        return view.ShowLoadingActivity(size, color, alpha, false);
    }
    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size, Color color, float alpha, bool fadeInAnimated) {
        return view.ShowLoadingActivity(size, color, alpha, fadeInAnimated, Alignment.Center);
    }

    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Color color, float alpha, bool fadeInAnimated, Alignment alignment) {
        // The default spinner size comes from the app resources.
        return view.ShowLoadingActivity(AppResources.GetLoadingActivitySpinnerSize(), color, alpha, fadeInAnimated, alignment);
    }

    public static ViewGroup ShowLoadingActivity(this ViewGroup view, Size size, Color color, float alpha, bool fadeInAnimated, Alignment alignment) {
        // Returns null when an overlay already exists anywhere under the view, so a second call
        // adds nothing.
        if (view.HasLoadingActivity()) return null;

        FrameLayout overlay = new FrameLayout(view.Context);
        overlay.Tag = LoadingActivitySpinnerTag;
        // The overlay is added before AlignLayout because AlignLayout picks parameters from the
        // parent type and does nothing while Parent is null.
        view.Add(overlay);
        overlay.AlignLayout(alignment, size);
        if (fadeInAnimated) {
            // The overlay starts at alpha 0 and fades to alpha over 250 ms.
            overlay.Alpha = 0.00f;
            overlay.FadeAlphaTo(alpha, 250);
        }


        ImageView spinner = new ImageView(view.Context);
        // Uses the shared cached drawable instead of loading a new one for each spinner.
        spinner.SetImageDrawable(GetLoadingActivitySpinnerImage());
        spinner.Tint(color);
        overlay.Add(spinner);
        // The spinner is sized only after it is added to the overlay, so it gets FrameLayout
        // parameters.
        spinner.SizeLayout(size.Width, size.Height);
        // The spinner turns once every 2000 ms until the overlay is removed.
        spinner.RotateInfinite();

        return overlay;
    }

    public static void HideLoadingActivity(this ViewGroup view) {
        try {
            ViewGroup spinner;
            if (view.HasLoadingActivity(out spinner)) {
                // The overlay from ShowLoadingActivity is a direct child of the view, so
                // RemoveView detaches it before Dispose. Any exception is logged rather than
                // thrown.
                view.RemoveView(spinner);
                spinner.Dispose();
            }
        } catch (System.Exception ex) {
            SSLogger.Log(ex);
        }
    }

    public static void HideLoadingActivity(this ViewGroup view, bool animated) {
        try {
            ViewGroup spinner;
            if (view.HasLoadingActivity(out spinner)) {
                if (animated) {
                    // Removal and Dispose wait for the 250 ms fade-out to finish, so the overlay
                    // stays attached while it fades.
                    spinner.FadeAlphaTo(0.0f, 250, () => {
                        view.RemoveView(spinner);
                        spinner.Dispose();
                    });
                } else {
                    view.RemoveView(spinner);
                    spinner.Dispose();
                }
            }
        } catch (System.Exception ex) {
            SSLogger.Log(ex);
        }
    }

    /// <summary>
    /// The first other child of the view's parent whose tag is the given text; null when there is none.
    /// </summary>
    public static View FindSiblingWithTag(this View view, string tag) {
        // Returns null for a null view or a parent that is not a ViewGroup. Tags are compared as
        // strings through ToString, so a null tag matches the first other sibling that has no tag.
        if (view?.Parent is not ViewGroup parent) return null;
        for (int i = 0; i < parent.ChildCount; i++) {
            var child = parent.GetChildAt(i);
            if (child != view && child?.Tag?.ToString() == tag) return child;
        }
        return null;
    }

    public static bool HasLoadingActivity(this ViewGroup view) {
        try {
            // FindViewWithTag checks the view itself and all its descendants, so a nested overlay
            // also counts.
            return view.FindViewWithTag(LoadingActivitySpinnerTag) as ViewGroup != null;
        } catch (System.Exception ex) {
            SSLogger.Log(ex);
        }
        return false;
    }

    public static bool HasLoadingActivity(this ViewGroup view, out ViewGroup spinner) {
        spinner = null;
        try {
            // spinner stays null both when nothing is found and when the search throws.
            spinner = view.FindViewWithTag(LoadingActivitySpinnerTag) as ViewGroup;
            return spinner != null;
        } catch (System.Exception ex) {
            SSLogger.Log(ex);
        }
        return false;
    }
}
