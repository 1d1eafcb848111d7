using AlreTor.BLL.UI;

namespace AlreTor.BLL.Drawing
{
    /// <summary>
    /// A theme of colours handed to views that can be coloured (IColorizable).
    /// </summary>
    public class ColorInfoSet
    {
        /// <summary>
        /// Applies this set to the target when it is an IColorizable; any other object is left as it is.
        /// Returns whether the colours were applied.
        /// </summary>
        public bool InjectIntoIColorizable(object target)
        {
            if (target is not IColorizable colorizable)
                return false;
            colorizable.ApplyColors(this);
            return true;
        }
    }
}
