/*
 * Overridable hooks that return the editable div id and an HTML-decoding step, which here returns
 * its input unchanged.
 */
namespace AlreTor.RichTextEditor
{
    public class RichTextEditorDelegate
    {
        public virtual string GetContentEditableDivID ()
        {
            return "editor";
        }
        public virtual string HtmlDecode (string s)
        {
            return s;
        }
    }
}
