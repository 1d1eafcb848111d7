/*
 * Checks the rich text editor core. Formatting commands are sent to the page as javascript URLs.
 * State reports that come back as re-state URLs replace the active formats and are passed to
 * OnTextFormatTypesChanged. HTML returned by the page arrives as a JSON string that the core
 * unescapes.
 */
using AlreTor.RichTextEditor;
using Xunit;

namespace TALTENEX.Tests.RichTextEditor
{
    public class RichTextEditorCoreTests
    {
        [Fact]
        public void Bold_on_the_text_is_sent_to_the_page_and_the_page_state_report_sets_the_active_formats()
        {
            var core = new RichTextEditorCore(Application.Context);
            var reported = new List<TextFormat>();
            // The callback replaces the list, so reported ends up holding only the latest report.
            core.OnTextFormatTypesChanged = types => reported = types;
            // The page is loaded from the asset before any content or command is sent.
            core.LoadFromAsset();
            core.SetContent("<p>Hej</p>");

            // SetBold sends the script and marks bold as active right away, before any report from
            // the page.
            core.SetBold();

            Assert.Equal("javascript:RE.setBold();", core.EvaluatedScripts.Last().Script);
            Assert.True(core.BoldActive);

            // The formats in the state URL are comma-separated and URL-encoded. Bold is not
            // listed, so it goes back to inactive.
            core.NavigateFromPage("re-state://italic%2Cunderline");

            Assert.False(core.BoldActive);
            Assert.True(core.ItalicActive);
            Assert.True(core.UnderlineActive);
            Assert.Equal(new[] { TextFormat.Italic, TextFormat.Underline }, reported);
        }

        [Fact]
        public void The_content_is_the_html_the_page_returns_unescaped()
        {
            var core = new RichTextEditorCore(Application.Context);
            core.LoadFromAsset();
            string content = null;

            // GetContent sends a script and registers the callback that later receives the page's
            // value.
            core.GetContent(x => content = x);
            var (script, callback) = core.EvaluatedScripts.Last();
            // The page's value is a JSON string literal with escaped characters and quotes, and
            // the core turns it into plain HTML.
            callback.OnReceiveValue(new Java.Lang.String("\"\\u003Cp>\\u003Cb>Hej\\u003C/b> \\\"du\\\"\\u003C/p>\""));

            Assert.Equal("javascript:RE.getHtml();", script);
            Assert.Equal("<p><b>Hej</b> \"du\"</p>", content);
        }
    }
}
