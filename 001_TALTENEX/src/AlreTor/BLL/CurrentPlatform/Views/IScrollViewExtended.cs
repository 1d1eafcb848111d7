/*
 * Android contract for a scroll view whose children are stacked in a LinearLayout, alongside a
 * separate constraint-layout content view for free-placed content. Stacked subviews can be
 * appended, inserted at a stack index, separated by sized or coloured spacers, or all removed at
 * once. Scrolling is reported through a scroll-start callback, a direction-aware callback, a
 * last-scrolled timestamp and an end-of-scroll event.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views;

public interface IScrollViewExtended {
    Context Context { get; }
    LinearLayout StackView { get; }
    float Alpha { get; set; }


    int StackViewSpacing { get; set; }


    View AddStackedSubview(View view);

    View InsertStackedSubview(View view, int stackIndex);

    FrameLayout AddStackedSpacer(int size);

    FrameLayout AddStackedSpacer(int size, Color color);

    void SetBackgroundColor(Color color);

    View AddContentSubview(View view);

    SSConstraintLayout ContentView { get; }

    void UpdateBottomFill(Color color);

    void ScrollTo(int x, int y);

    void RemoveAllStackedSubviews();

    Action ScrollStarted { get; set; }

    Action<Direction> ScrollStartedInDirection { get; set; }

    DateTime LastScrolled { get; set; }

    event EventHandler OnScrolledToEnd;
}
