// Plain Android stand-in (stubs/): points, paths and outlines keep what is set on them.
namespace Android.Graphics
{
    public partial class Point : Java.Lang.Object
    {
        public Point() { }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }

    public partial class PointF : Java.Lang.Object
    {
        public PointF() { }

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public partial class Path : Java.Lang.Object
    {
        /// <summary>The box around the points the path was given.</summary>
        public void ComputeBounds(RectF bounds, bool exact)
        {
            var xs = new System.Collections.Generic.List<float>();
            var ys = new System.Collections.Generic.List<float>();
            foreach (var op in Operations)
            {
                var n = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Skip(op.Split(' '), 1), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)));
                var count = op.StartsWith("R") ? 4 : n.Length;
                for (int i = 0; i + 1 < count; i += 2)
                {
                    xs.Add(n[i]);
                    ys.Add(n[i + 1]);
                }
            }
            if (xs.Count == 0)
            {
                bounds.Left = bounds.Top = bounds.Right = bounds.Bottom = 0;
                return;
            }
            bounds.Left = System.Linq.Enumerable.Min(xs);
            bounds.Top = System.Linq.Enumerable.Min(ys);
            bounds.Right = System.Linq.Enumerable.Max(xs);
            bounds.Bottom = System.Linq.Enumerable.Max(ys);
        }

        public System.Collections.Generic.List<string> Operations { get; } = new System.Collections.Generic.List<string>();

        public void MoveTo(float x, float y) => Operations.Add($"M {x} {y}");

        public void LineTo(float x, float y) => Operations.Add($"L {x} {y}");

        public void QuadTo(float x1, float y1, float x2, float y2) => Operations.Add($"Q {x1} {y1} {x2} {y2}");

        /// <summary>
        /// The radii and the direction are dropped here, so only the rectangle's edges are kept,
        /// while Android's path gets rounded corners.
        /// </summary>
        public void AddRoundRect(RectF rect, float[] radii, Direction dir) => Operations.Add($"RR {rect.Left} {rect.Top} {rect.Right} {rect.Bottom}");

        public void AddRoundRect(RectF rect, float rx, float ry, Direction dir) => Operations.Add($"RR {rect.Left} {rect.Top} {rect.Right} {rect.Bottom} {rx} {ry}");

        public void AddRect(RectF rect, Direction dir) => Operations.Add($"R {rect.Left} {rect.Top} {rect.Right} {rect.Bottom}");

        public void Close() => Operations.Add("Z");

        public void Reset() => Operations.Clear();

        public sealed partial class Direction : Java.Lang.Enum
        {
            Direction() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

            public static Direction Cw { get; } = new Direction();
            public static Direction Ccw { get; } = new Direction();
        }
    }

    public sealed partial class Outline : Java.Lang.Object
    {
        public Rect Rect { get; private set; }

        public float Radius { get; private set; }

        public float Alpha { get; set; } = 1f;

        public void SetRoundRect(int left, int top, int right, int bottom, float radius)
        {
            Rect = new Rect(left, top, right, bottom);
            Radius = radius;
        }

        public void SetRect(int left, int top, int right, int bottom) => SetRoundRect(left, top, right, bottom, 0);

        public void SetOval(int left, int top, int right, int bottom) => SetRoundRect(left, top, right, bottom, System.Math.Min(right - left, bottom - top) / 2f);
    }
}
