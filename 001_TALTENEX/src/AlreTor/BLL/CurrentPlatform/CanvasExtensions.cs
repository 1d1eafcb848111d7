/*
 * Draws a path on a canvas, optionally shifting the canvas first so the path's bounding box starts
 * at the origin.
 */
using Android.Graphics;
using Path = Android.Graphics.Path;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class CanvasExtensions
    {
        public static void DrawPath(this Canvas canvas, Path path, Paint paint, bool translateHack)
        {
            if (translateHack == true) {
                var boundsF = new RectF();
                path.ComputeBounds(boundsF, true);
                // The shift stays on the canvas after the call; bounds at (10, 20) move later
                // drawing by (-10, -20).
                canvas.Translate(boundsF.Left * -1, boundsF.Top * -1);
            }
            canvas.DrawPath(path, paint);
        }
    }

}
