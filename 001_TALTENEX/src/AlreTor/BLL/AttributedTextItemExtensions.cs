using AlreTor.BLL.Text;

namespace AlreTor.BLL
{
    /// <summary>
    /// Fluent helpers that change the given item in place and return that same instance, so calls
    /// can be chained. Each weight group comes in three forms: weight only, weight plus text, and
    /// weight plus text and size. A null item throws NullReferenceException on the first
    /// assignment.
    /// </summary>
    public static class AttributedTextItemExtensions
    {
        //Light

        /// <summary>
        /// Attributes the text in a format where it is displayed as light.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <returns></returns>
        public static AttributedTextItem Light(this AttributedTextItem item)
        {
            // Only the weight changes. Text and TextSize keep their current values.
            item.FontWeight = SystemFontWeight.Light;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as light.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <returns></returns>
        public static AttributedTextItem Light(this AttributedTextItem item, string text)
        {
            // Replaces any earlier Text. TextSize is left as it was.
            item.Text = text;
            item.FontWeight = SystemFontWeight.Light;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as light.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <param name="textSize">Set the text size here.</param>
        /// <returns></returns>
        public static AttributedTextItem Light(this AttributedTextItem item, string text, float textSize)
        {
            // Sets text, size and weight in one call. A later call in the same chain overwrites
            // all three.
            item.Text = text;
            item.TextSize = textSize;
            item.FontWeight = SystemFontWeight.Light;
            return item;
        }


        //Regular

        /// <summary>
        /// Attributes the text in a format where it is displayed as regular.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <returns></returns>
        public static AttributedTextItem Regular(this AttributedTextItem item)
        {
            // Only the weight changes. Text and TextSize keep their current values.
            item.FontWeight = SystemFontWeight.Regular;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as regular.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <returns></returns>
        public static AttributedTextItem Regular(this AttributedTextItem item, string text)
        {
            // Replaces any earlier Text. TextSize is left as it was.
            item.Text = text;
            item.FontWeight = SystemFontWeight.Regular;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as regular.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <param name="textSize">Set the text size here.</param>
        /// <returns></returns>
        public static AttributedTextItem Regular(this AttributedTextItem item, string text, float textSize)
        {
            // Sets text, size and weight together. The size is stored exactly as passed, without
            // any unit conversion here.
            item.Text = text;
            item.TextSize = textSize;
            item.FontWeight = SystemFontWeight.Regular;
            return item;
        }

        //Medium

        /// <summary>
        /// Attributes the text in a format where it is displayed as medium.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <returns></returns>
        public static AttributedTextItem Medium(this AttributedTextItem item)
        {
            // Only the weight changes, so an earlier Light or Bold call on this item is
            // overridden.
            item.FontWeight = SystemFontWeight.Medium;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as medium.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <returns></returns>
        public static AttributedTextItem Medium(this AttributedTextItem item, string text)
        {
            // Replaces any earlier Text. TextSize is left as it was.
            item.Text = text;
            item.FontWeight = SystemFontWeight.Medium;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as medium.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <param name="textSize">Set the text size here.</param>
        /// <returns></returns>
        public static AttributedTextItem Medium(this AttributedTextItem item, string text, float textSize)
        {
            // Sets text, size and weight together. The last weight call in a chain wins.
            item.Text = text;
            item.TextSize = textSize;
            item.FontWeight = SystemFontWeight.Medium;
            return item;
        }

        //Semibold

        /// <summary>
        /// Attributes the text in a format where it is displayed as semibold.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <returns></returns>
        public static AttributedTextItem Semibold(this AttributedTextItem item)
        {
             // Maps to SystemFontWeight.SemiBold. Note the different casing between the method
             // name and the enum member.
             item.FontWeight = SystemFontWeight.SemiBold;
             return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as semibold.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <returns></returns>
        public static AttributedTextItem Semibold(this AttributedTextItem item, string text)
        {
            // Replaces any earlier Text and sets SemiBold. TextSize is left as it was.
            item.Text = text;
            item.FontWeight = SystemFontWeight.SemiBold;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as semibold.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <param name="textSize">Set the text size here.</param>
        /// <returns></returns>
        public static AttributedTextItem Semibold(this AttributedTextItem item, string text, float textSize)
        {
            // Sets text, size and SemiBold together.
            item.Text = text;
            item.TextSize = textSize;
            item.FontWeight = SystemFontWeight.SemiBold;
            return item;
        }

        //Bold

        /// <summary>
        /// Attributes the text in a format where it is displayed as bold.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <returns></returns>
        public static AttributedTextItem Bold(this AttributedTextItem item)
        {
            // Only the weight changes. Text and TextSize keep their current values.
            item.FontWeight = SystemFontWeight.Bold;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as bold.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <returns></returns>
        public static AttributedTextItem Bold(this AttributedTextItem item, string text)
        {
            // Replaces any earlier Text. TextSize is left as it was.
            item.Text = text;
            item.FontWeight = SystemFontWeight.Bold;
            return item;
        }

        /// <summary>
        /// Attributes the text in a format where it is displayed as bold.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Set the actual text here.</param>
        /// <param name="textSize">Set the text size here.</param>
        /// <returns></returns>
        public static AttributedTextItem Bold(this AttributedTextItem item, string text, float textSize)
        {
            // Sets text, size and weight together. The last weight call in a chain wins.
            item.Text = text;
            item.TextSize = textSize;
            item.FontWeight = SystemFontWeight.Bold;
            return item;
        }

        //Misc

        /// <summary>
        /// Sets the text to the specified text without any other attributes applied.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Text to set to the attributed text item.</param>
        /// <returns></returns>
        public static AttributedTextItem SetText(this AttributedTextItem item, string text)
        {
            // Leaves FontWeight and TextSize untouched, so any weight set earlier in the chain is
            // kept.
            item.Text = text;
            return item;
        }

        /// <summary>
        /// Sets the text to the specified text without any other attributes applied except text size.
        /// </summary>
        /// <param name="item">Attributed text item.</param>
        /// <param name="text">Text to set to the attributed text item.</param>
        /// <param name="textSize">Text size.</param>
        /// <returns></returns>
        public static AttributedTextItem SetTextSize(this AttributedTextItem item, string text, float textSize)
        {
            // Despite the name, this also replaces Text. FontWeight is left as it was.
            item.Text = text;
            item.TextSize = textSize;
            return item;
        }

    }
}
