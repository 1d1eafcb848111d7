/*
 * An item decoration that draws page dots centered near the bottom of a horizontal list: one grey
 * dot per adapter item. A highlight slides between the dots as the first visible item scrolls out.
 * GetItemOffsets reserves a band under every item for the dots. Sizes are converted from dp once
 * per instance using the system display density.
 */
using System;
using Android.Graphics;
using Android.Views.Animations;
using AndroidX.RecyclerView.Widget;
using Color = Android.Graphics.Color;

namespace AlreTor.BLL.CurrentPlatform.Views;

public class RecyclerViewPageIndicator : RecyclerView.ItemDecoration
{
    private readonly AccelerateDecelerateInterpolator interpolator;
    private readonly Paint paint;
    private readonly int size = ConvertDpToPixels(4);
    private readonly int spacing = ConvertDpToPixels(6);

    public RecyclerViewPageIndicator()
    {
        interpolator = new AccelerateDecelerateInterpolator();
        paint = new Paint
                {
                    AntiAlias = true,
                    StrokeCap = Paint.Cap.Round,
                    StrokeWidth = ConvertDpToPixels(2)
                };

        paint.SetStyle(Paint.Style.Fill);
    }

    public override void OnDrawOver(Android.Graphics.Canvas c, RecyclerView parent, RecyclerView.State state)
    {
        base.OnDrawOver(c, parent, state);
        // A missing adapter counts as zero items, so no dots are drawn.
        var itemCount = parent.GetAdapter()?.ItemCount ?? 0;

        var indicatorsAreaWidth = size * itemCount;
        var indicatorsSpacingWidth = Math.Max(0, itemCount - 1) * spacing;
        var indicatorTotalWidth = indicatorsAreaWidth + indicatorsSpacingWidth;
        // Gives the center of the first dot. With size 8, spacing 12, three items and width 400,
        // the total is 48 and the start is (400 - 48 + 8) / 2 = 180. The dots sit at 180, 200 and
        // 220, centered on 200, two dot sizes above the bottom.
        var indicatorStartX = (parent.Width - indicatorTotalWidth + size) / 2f;
        var indicatorPosY = parent.Height - size * 2;

        DrawInactiveIndicators(c, indicatorStartX, indicatorPosY, itemCount);

        // The cast requires a LinearLayoutManager; any other layout manager makes it throw.
        var layoutManager = (LinearLayoutManager)parent.GetLayoutManager();
        var firstVisibleItemPosition = layoutManager.FindFirstVisibleItemPosition();
        if (firstVisibleItemPosition == RecyclerView.NoPosition)
        {
            return;
        }

        var firstItemView = layoutManager.FindViewByPosition(firstVisibleItemPosition);
        // Progress is how far the first visible item has slid left, as a fraction of its width,
        // eased by the interpolator. For example, Left -100 on an item 400 wide gives 0.25 before
        // easing.
        var progress = interpolator.GetInterpolation(firstItemView.Left * -1 / (float) firstItemView.Width);

        DrawHighlights(c, indicatorStartX, indicatorPosY, firstVisibleItemPosition, progress);
    }

    private void DrawInactiveIndicators(Android.Graphics.Canvas c, float indicatorStartX, float indicatorPosY, int itemCount)
    {
        paint.Color = Color.ParseColor("#C4C4C4");

        var itemWidth = size + spacing;

        var start = indicatorStartX;
        for (var i = 0; i < itemCount; i++)
        {
            c.DrawCircle(start, indicatorPosY, size / 2f, paint);
            start += itemWidth;
        }
    }

    private void DrawHighlights(Android.Graphics.Canvas c, float indicatorStartX, float indicatorPosY, int position, float progress)
    {
        paint.Color = Color.Argb(60, 91, 91, 91);
        var itemWidth = size + spacing;

        if (progress == 0f)
        {
            var highlightStart = indicatorStartX + itemWidth * position;
            c.DrawCircle(highlightStart, indicatorPosY, size / 2f, paint);
        }
        else
        {
            // The highlight moves toward the next dot by progress times one dot-plus-gap step, and
            // reaches that dot when progress hits 1.
            var highlightStart = indicatorStartX + itemWidth * position;
            var partialLength = size * progress + spacing * progress;

            c.DrawCircle(highlightStart + partialLength, indicatorPosY, size / 2f, paint);
        }
    }

    public override void GetItemOffsets(Android.Graphics.Rect outRect, Android.Views.View view, RecyclerView parent, RecyclerView.State state)
    {
        base.GetItemOffsets(outRect, view, parent, state);
        // Only the bottom offset is set, three dot sizes, and it applies to every item.
        outRect.Bottom = size * 3;
    }

    private static int ConvertDpToPixels(int dpSize)
    {
        var densityMultiplier = Android.Content.Res.Resources.System.DisplayMetrics.Density;
        // Adds 0.5 before truncating, which rounds: 4 dp at density 2.625 gives 10.5 + 0.5 = 11
        // px.
        return (int)(dpSize * densityMultiplier + 0.5f);
    }
}
