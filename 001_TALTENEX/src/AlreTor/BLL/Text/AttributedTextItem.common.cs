/*
 * Builds line breaks as attributed text items that keep the default styling; every property read
 * or call creates a new instance.
 */
namespace AlreTor.BLL.Text
{
    public partial class AttributedTextItem
    {   
        public static AttributedTextItem Newline
        {
            get
            {
                return new AttributedTextItem()
                {
                    Text = "\r\n"
                };
            }
        }

        /// <summary>
        /// The count is passed unchanged to ControlChars.NewLines, which supplies the text.
        /// </summary>
        public static AttributedTextItem Newlines(int count)
        {
            return new AttributedTextItem()
            {
                Text = ControlChars.NewLines(count)
            };
        }
    }
}
