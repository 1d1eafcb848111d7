/*
 * GradientDrawable that is always set to a rectangle. The constructors give a plain shape, a solid
 * fill, a solid fill with rounded corners, or a two-colour gradient with rounded corners. Two
 * helpers change the corner radius or the gradient colours afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace AlreTor.BLL.CurrentPlatform.Drawing
{
    public class SSRectangleDrawable : GradientDrawable
    {


        public SSRectangleDrawable()
        {
            SetShape(ShapeType.Rectangle);
        }



        public SSRectangleDrawable(Color backgroundColor)
        {
            SetShape(ShapeType.Rectangle);
            // Casting the Color to int packs it as an ARGB value, the form GradientDrawable
            // expects.
            SetColor((int)backgroundColor);
        }

        public SSRectangleDrawable(Color backgroundColor, int cornerRadius)
        {
            SetShape(ShapeType.Rectangle);
            SetColor((int)backgroundColor);
            // Android takes eight radii here, an x and a y radius for each corner, so repeating
            // one value rounds all four corners equally.
            SetCornerRadii(new float[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius });
        }

        public SSRectangleDrawable(Color gradientColor1, Color gradientColor2, int cornerRadius)
        {


            SetShape(ShapeType.Rectangle);
            // Each colour becomes a gradient stop in order, so the first colour is where the
            // gradient starts.
            SetColors(new int[] { gradientColor1.ToArgb(), gradientColor2.ToArgb() });
            SetCornerRadii(new float[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius });

        }


        public void SetCornerRadius(int cornerRadius)
        {
            // Replaces any radii set before with the same radius on every corner.
            SetCornerRadii(new float[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius, cornerRadius });
        }




        public void SetGradientBackground(params Color[] gradientColors)
        {
            List<int> argbColorList = new List<int>();
            gradientColors.ForEach(x => argbColorList.Add(x.ToArgb()));
            // Colours keep the order they were passed in and replace any solid fill or earlier
            // gradient.
            SetColors(argbColorList.ToArray());
        }



    }




}
