// Plain Android stand-in (stubs/): a 2D affine matrix (scale, rotate, translate), as Android's
// post- and pre- operations compose them.
using System;

namespace Android.Graphics
{
    public partial class Matrix : Java.Lang.Object
    {
        // | a b c |
        // | d e f |
        float a = 1, b, c, d, e = 1, f;

        /// <summary>
        /// Only the six affine values are kept here, unlike Android's 3×3 matrix, whose third row
        /// holds a perspective that Android's mapPoints also applies.
        /// </summary>
        public Matrix() { }

        Matrix(float a, float b, float c, float d, float e, float f)
        {
            this.a = a; this.b = b; this.c = c; this.d = d; this.e = e; this.f = f;
        }

        static Matrix Multiply(Matrix l, Matrix r) => new Matrix(
            l.a * r.a + l.b * r.d, l.a * r.b + l.b * r.e, l.a * r.c + l.b * r.f + l.c,
            l.d * r.a + l.e * r.d, l.d * r.b + l.e * r.e, l.d * r.c + l.e * r.f + l.f);

        void Set(Matrix m)
        {
            a = m.a; b = m.b; c = m.c; d = m.d; e = m.e; f = m.f;
        }

        static Matrix Rotation(float degrees)
        {
            var rad = degrees * Math.PI / 180;
            float cos = (float)Math.Round(Math.Cos(rad), 6), sin = (float)Math.Round(Math.Sin(rad), 6);
            return new Matrix(cos, -sin, 0, sin, cos, 0);
        }

        public bool PostRotate(float degrees)
        {
            Set(Multiply(Rotation(degrees), this));
            return true;
        }

        public bool PreScale(float sx, float sy)
        {
            Set(Multiply(this, new Matrix(sx, 0, 0, 0, sy, 0)));
            return true;
        }

        public bool PostScale(float sx, float sy)
        {
            Set(Multiply(new Matrix(sx, 0, 0, 0, sy, 0), this));
            return true;
        }

        public bool PostTranslate(float dx, float dy)
        {
            Set(Multiply(new Matrix(1, 0, dx, 0, 1, dy), this));
            return true;
        }

        public void MapPoints(float[] pts)
        {
            for (int i = 0; i + 1 < pts.Length; i += 2)
            {
                float x = pts[i], y = pts[i + 1];
                pts[i] = a * x + b * y + c;
                pts[i + 1] = d * x + e * y + f;
            }
        }

        internal Matrix Inverted()
        {
            var det = a * e - b * d;
            return new Matrix(e / det, -b / det, (b * f - e * c) / det, -d / det, a / det, (d * c - a * f) / det);
        }
    }
}
