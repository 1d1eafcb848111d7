/*
 * Returns width over height as a float; int inputs are converted first, so 16 and 9 give about
 * 1.78.
 */
namespace AlreTor.BLL.Utilities
{
    public static class MathUtils
    {
        public static float AspectRatio(float width, float height)
        {
            return width / height;
        }

        public static float AspectRatio(int width, int height)
        {
            return AspectRatio((float)width, height);
        }
    }
}
