using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Webkit;
using Android.Widget;

using AndroidX.Core.Text;

namespace AlreTor.RichTextEditor
{
    public class RichTextEditorCore : WebView
    {
        //Helpers
        static string assetHtml = "file:///android_asset/editor.html";
        /// <summary>
        /// Prefixes of the URLs the page navigates to when it reports back.
        /// ShouldOverrideUrlLoading matches them at index 0, and they are removed from the decoded
        /// URL before use.
        /// </summary>
        static string callBackScheme = "re-callback://";
        static string stateScheme = "re-state://";

        //State
        string content;
        SizeF contentSize;

        public bool ScrollingEnabled { get; set; } = true;
        public RichTextEditorDelegate Delegate { get; set; }
        public bool SelectionToolsEnabled { get; set; } = true;

        //Constructor
        public RichTextEditorCore (Context context) : this (context, null)
        {
        }
        /// <summary>
        /// Enables JavaScript, which every RE.* command and the page's callbacks depend on, and
        /// installs Client to track page readiness and intercept callback URLs. ApplyAttributes
        /// runs while isReady is still false, so its script waits in the queue until the first page
        /// finishes.
        /// </summary>
        public RichTextEditorCore (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            Delegate = new RichTextEditorDelegate ();

            VerticalScrollBarEnabled = false;
            HorizontalScrollBarEnabled = false;

            Settings.JavaScriptEnabled = true;
            SetWebChromeClient (new WebChromeClient ());
            SetWebViewClient (new Client ());

            ApplyAttributes (context, attrs);
        }

        public string BaseUrl { get; set; }
        public Action AttachedToWindow { get; set; }
        public Action ContentLoaded { get; set; }
        public SizeF ContentSize => contentSize;
        public Action<SizeF> ContentSizeMeasured { get; set; }
        public Action<SizeF> ContentSizeChanged { get; set; }
        public Action PageStarted { get; set; }
        public Action PageFinished { get; set; }

        //Content Actions
        /// <summary>
        /// LoadFromUrl loads the specifie url
        /// </summary>
        /// <param name="url">URL.</param>
        public void LoadFromUrl (string url)
        {
            LoadUrl (url);
        }
        /// <summary>
        /// LoadHtml the specified html string
        /// </summary>
        /// <param name="html"></param>
        public void LoadHtml (string html)
        {
            // BaseUrl is the base for resolving relative references in html, such as the
            // normalize.css, style.css and rich_editor.js paths that SetContent writes. The last
            // argument is the history URL.
            LoadDataWithBaseURL (BaseUrl, html, "text/html", "utf-8", "");
        }
        /// <summary>
        /// LoadFromAsset loads the html file from assets dir.
        /// </summary>
        public void LoadFromAsset ()
        {
            // When this URL finishes loading, OnPageFinished raises OnInitialized(true), because
            // the finished URL equals assetHtml.
            LoadUrl (assetHtml);
        }
        protected override void OnAttachedToWindow ()
        {
            base.OnAttachedToWindow ();
            AttachedToWindow?.Invoke ();
        }

        public Action<string> OnTextChanged { get; set; }

        void Callback (string text)
        {
            this.content = text.Replace (callBackScheme, "");
            OnTextChanged?.Invoke (this.content);
        }

        public Action<List<TextFormat>> OnTextFormatTypesChanged { get; set; }
        public Action<string, List<TextFormat>> OnDecorationStateChanged { get; set; }

        public bool BoldActive { get; private set; }
        public bool ItalicActive { get; private set; }
        public bool UnderlineActive { get; private set; }

        void StateCheck (string text)
        {
            BoldActive = false;
            ItalicActive = false;
            UnderlineActive = false;

            string state = text.Replace (stateScheme, "").ToLower ();
            List<TextFormat> types = new List<TextFormat> ();
            TextFormat[] values = (TextFormat[])Enum.GetValues (typeof (TextFormat));

            foreach (TextFormat value in values) {
                if (state.IndexOf (value.ToString ().ToLower ()) != -1) {
                    types.Add (value);

                    if (value == TextFormat.Bold)
                        BoldActive = true;
                    else if (value == TextFormat.Italic)
                        ItalicActive = true;
                    else if (value == TextFormat.Underline)
                        UnderlineActive = true;
                }
            }

            OnDecorationStateChanged?.Invoke (state, types);
            OnTextFormatTypesChanged?.Invoke (types);
        }

        /// <summary>
        /// The TypedArray is recycled after use. The script always sets left alignment and is
        /// queued until the page is ready.
        /// </summary>
        void ApplyAttributes (Context context, IAttributeSet attrs)
        {
            int[] attrsArray = new int[] { Android.Resource.Attribute.Gravity };
            TypedArray typedArray = context.ObtainStyledAttributes (attrs, attrsArray);
            ExecJS ("javascript:RE.setTextAlign(\"left\")");
            typedArray.Recycle ();
        }

        public Action<bool> OnInitialized { get; set; }
        public Action OnTextFormatWasSet { get; set; }
        /// <summary>
        /// Read each time a script is evaluated, so a change affects only later ExecJS calls.
        /// </summary>
        public bool DecodeHtmlOnGet { get; set; }

        /// <summary>
        /// Callback for a single EvaluateJavascript call. It keeps the script that produced the
        /// result so OnReceiveValue can tell getHtml results apart from all others.
        /// </summary>
        private class JSResult : Java.Lang.Object, IValueCallback
        {
            readonly string js;
            readonly bool decodeHtmlOnGet;

            readonly Action<string> resultAction;

            public JSResult (string js, bool decodeHtmlOnGet, Action<string> resultAction)
            {
                this.js = js;
                this.decodeHtmlOnGet = decodeHtmlOnGet;
                this.resultAction = resultAction;
            }
            public void OnReceiveValue (Java.Lang.Object result)
            {
                // EvaluateJavascript delivers a string result JSON-encoded, wrapped in double
                // quotes with inner characters backslash-escaped. Regex.Unescape removes the
                // escapes, and the trims remove the surrounding quotes.
                var json = Regex.Unescape ((string)result).TrimStart ('"').TrimEnd ('"');
                // The check is an exact string comparison, so only a call that passes exactly
                // JSFunctionCall.GetHtml, as GetContent does, takes this branch.
                if (js == JSFunctionCall.GetHtml) {
                    if (decodeHtmlOnGet) {
#pragma warning disable CA1861
                        // After the braces are trimmed, entities are turned back into characters,
                        // e.g. &lt;b&gt; becomes <b>.
                        resultAction?.Invoke (HttpUtility.HtmlDecode (json.ToString ().TrimStart ('{').TrimEnd ('}')));
#pragma warning restore CA1861
                        return;
                    }
                    // Braces at either end are trimmed, and the HTML is then returned with its
                    // entities left as they are.
                    resultAction?.Invoke (json.ToString ().TrimStart ('{').TrimEnd ('}'));
                    return;
                }
                else if (js != JSFunctionCall.GetHtml) {
                    // The result of any other script is parsed as HTML in legacy mode and returned
                    // as plain text without tags.
                    ISpanned str = HtmlCompat.FromHtml (json, HtmlCompat.FromHtmlModeLegacy);
                    resultAction?.Invoke (str.ToString ());
                }
            }
        }

        /// <summary>
        /// Casts the WebView back to RichTextEditorCore in every override, so it only works for the
        /// instance it is installed on in the constructor.
        /// </summary>
        class Client : WebViewClient
        {
            public override void OnPageStarted (WebView view, string url, Android.Graphics.Bitmap favicon)
            {
                base.OnPageStarted (view, url, favicon);
                var editor = (RichTextEditorCore)view;
                // isReady is cleared whenever a page starts, so queued commands wait until the
                // new page has finished loading.
                editor.isReady = false;
                editor.PageStarted?.Invoke ();
            }

            public override void OnPageFinished (WebView view, string url)
            {
                base.OnPageFinished (view, url);
                var editor = (RichTextEditorCore)view;
                // Lets ExecJS run queued and new commands against the loaded page.
                editor.isReady = true;
                if (url.Equals (assetHtml)) {
                    editor.OnInitialized?.Invoke (true);
                }
                editor.PageFinished?.Invoke ();
            }

            /// <summary>
            /// Returning true stops the WebView from navigating, so callback URLs never replace the
            /// editor page. Every URL that decodes is consumed this way, whether or not it matches
            /// a scheme. Only a URL that fails to decode returns false and loads normally.
            /// </summary>
            public override bool ShouldOverrideUrlLoading (WebView view, IWebResourceRequest request)
            {
                var url = request.Url.ToString ();
                var editor = (RichTextEditorCore)view;

                string decode;
                try {
                    decode = Java.Net.URLDecoder.Decode (url, "UTF-8");
                }
                catch (Exception) {
                    return false;
                }
                if (url.IndexOf (callBackScheme) == 0) {
                    editor.Callback (decode);
                    return true;
                }
                else if (url.IndexOf (stateScheme) == 0) {
                    editor.StateCheck (decode);
                    return true;
                }
                return true;
            }
        }

        //Actions
        public void GetContent (Action<string> onResult)
        {
            // The result goes through JSResult's getHtml branch, so x is HTML, with entities
            // decoded only when DecodeHtmlOnGet is set. It replaces the cached content before
            // onResult runs.
            ExecJS ("javascript:RE.getHtml();", x => {
                content = x;
                onResult?.Invoke (this.content);
            });
        }

        public void SetContent (string newContent)
        {
            // Wraps newContent in a full page whose editable div has id editor, and loads it
            // through LoadHtml so the relative stylesheet and script paths resolve against
            // BaseUrl. The load starts a new page, which clears isReady, so commands sent right
            // after it wait until it finishes.
            content = newContent;

            var editorStart = "<!DOCTYPE html>" +
               "<html><head>" +
               "<meta name=\"viewport\" content=\"user-scalable=no\">" +
               "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">" +
               "<link rel=\"stylesheet\" type=\"text/css\" href=\"normalize.css\">" +
               "<link rel=\"stylesheet\" type=\"text/css\" href=\"style.css\">" +
               "</head>" +
               "<body>" +
               "<div id=\"editor\" contenteditable=\"true\">";

            var editorEnd = "</div>" +
               "<script type=\"text/javascript\" src=\"rich_editor.js\"></script>" +
               "</body></html>";

            LoadHtml (editorStart + content + editorEnd);
        }

        public void SetEditorFontColor (string hexColor)
        {
            // EscapeJS is applied so that quotes, backslashes or line breaks in hexColor cannot
            // end the single-quoted JavaScript literal.
            ExecJS ("javascript:RE.setBaseTextColor('" + EscapeJS (hexColor) + "');");
        }

        public void SetEditorFontSize (int px)
        {
            // px is an int and is appended without escaping, so 14 becomes '14px'.
            ExecJS ("javascript:RE.setBaseFontSize('" + px + "px');");
        }

        public override void SetPadding (int left, int top, int right, int bottom)
        {
            base.SetPadding (left, top, right, bottom);
            // The same padding is applied to the view and, once the page is ready, to the editor
            // inside the page as CSS pixel strings.
            ExecJS ("javascript:RE.setPadding('" + left + "px', '" + top
                + "px', '" + right + "px', '" + bottom + "px');");
        }

        public override void SetPaddingRelative (int start, int top, int end, int bottom)
        {
            // Unlike SetPadding, this sends nothing to the page.
            base.SetPaddingRelative (start, top, end, bottom);
        }

        public void SetEditorBackgroundColor (Color color)
        {
            // Colors the WebView itself, not a style inside the page.
            SetBackgroundColor (color);
        }

        public void SetEditorWidth (int px)
        {
            ExecJS ("javascript:RE.setWidth('" + px + "px');");
        }

        public void SetEditorHeight (int px)
        {
            ExecJS ("javascript:RE.setHeight('" + px + "px');");
        }

        public void SetPlaceholder (string placeholder)
        {
            ExecJS ("javascript:RE.setPlaceholder('" + EscapeJS (placeholder) + "');");
        }

        public void SetInputEnabled (bool inputEnabled)
        {
            ExecJS ("javascript:RE.setInputEnabled(" + (inputEnabled ? "true" : "false") + ")");
        }

        public void LoadCSS (string cssFile)
        {
            // Builds a self-invoking script that appends a stylesheet link to the document head.
            // cssFile is escaped because it sits inside a double-quoted JavaScript string.
            var jsCSSImport = "(function() {" +
                              "    var head  = document.getElementsByTagName(\"head\")[0];" +
                              "    var link  = document.createElement(\"link\");" +
                              "    link.rel  = \"stylesheet\";" +
                              "    link.type = \"text/css\";" +
                              "    link.href = \"" + EscapeJS (cssFile) + "\";" +
                              "    link.media = \"all\";" +
                              "    head.appendChild(link);" +
                              "}) ();";
            ExecJS ("javascript:" + jsCSSImport + "");
        }

        public void Undo ()
        {
            ExecJS ("javascript:RE.undo();");
        }

        public void Redo ()
        {
            ExecJS ("javascript:RE.redo();");
        }

        public void SetBold ()
        {
            ExecJS ("javascript:RE.setBold();");
            BoldActive = !BoldActive;
            OnTextFormatWasSet?.Invoke ();
        }

        public void SetItalic ()
        {
            ExecJS ("javascript:RE.setItalic();");
            ItalicActive = !ItalicActive;
            OnTextFormatWasSet?.Invoke ();
        }

        public void SetSubscript ()
        {
            ExecJS ("javascript:RE.setSubscript();");
        }

        public void SetSuperscript ()
        {
            ExecJS ("javascript:RE.setSuperscript();");
        }

        public void SetStrikeThrough ()
        {
            ExecJS ("javascript:RE.setStrikeThrough();");
        }

        public void SetUnderline ()
        {
            ExecJS ("javascript:RE.setUnderline();");
            UnderlineActive = !UnderlineActive;
            OnTextFormatWasSet?.Invoke ();
        }

        public void SetTextColor (string hexColor)
        {
            // prepareInsert is issued before the color call. Both are made on the same thread with
            // the same isReady value, so they reach the page in this order.
            ExecJS ("javascript:RE.prepareInsert();");
            ExecJS ("javascript:RE.setTextColor('" + EscapeJS (hexColor) + "');");
        }

        public void SetTextBackgroundColor (string hexColor)
        {
            ExecJS ("javascript:RE.prepareInsert();");
            ExecJS ("javascript:RE.setTextBackgroundColor('" + EscapeJS (hexColor) + "');");
        }

        public void SetFontSize (int fontSize)
        {
            // Values outside 1–7 are only logged, and the call is still sent. Example: 9 logs an
            // error and sends '9'.
            if (fontSize > 7 || fontSize < 1) {
                Android.Util.Log.Error ("RichEditor", "Font size should have a value between 1-7");
            }
            ExecJS ("javascript:RE.setFontSize('" + fontSize + "');");
        }

        public void RemoveFormat ()
        {
            ExecJS ("javascript:RE.removeFormat();");
        }

        public void SetHeading (int heading)
        {
            ExecJS ("javascript:RE.setHeading('" + heading + "');");
        }

        public void SetIndent ()
        {
            ExecJS ("javascript:RE.setIndent();");
        }

        public void SetOutdent ()
        {
            ExecJS ("javascript:RE.setOutdent();");
        }

        public void SetAlignLeft ()
        {
            ExecJS ("javascript:RE.setJustifyLeft();");
        }

        public void SetAlignCenter ()
        {
            ExecJS ("javascript:RE.setJustifyCenter();");
        }

        public void SetAlignRight ()
        {
            ExecJS ("javascript:RE.setJustifyRight();");
        }

        public void SetBlockquote ()
        {
            ExecJS ("javascript:RE.setBlockquote();");
        }

        public void SetBullets ()
        {
            ExecJS ("javascript:RE.setBullets();");
        }

        public void SetNumbers ()
        {
            ExecJS ("javascript:RE.setNumbers();");
        }

        public void InsertImage (string url, string alt)
        {
            ExecJS ("javascript:RE.prepareInsert();");
            // url and alt are escaped separately because each sits in its own single-quoted
            // argument.
            ExecJS ("javascript:RE.insertImage('" + EscapeJS (url) + "', '" + EscapeJS (alt) + "');");
        }

        public void InsertLink (string href, string title)
        {
            ExecJS ("javascript:RE.prepareInsert();");
            ExecJS ("javascript:RE.insertLink('" + EscapeJS (href) + "', '" + EscapeJS (title) + "');");
        }

        public void FocusEditor ()
        {
            // Android focus is requested for the view first, and then the page is asked to focus
            // its editable area.
            RequestFocus ();
            ExecJS ("javascript:RE.focus();");
        }

        public void ClearFocusEditor ()
        {
            ExecJS ("javascript:RE.blurFocus();");
        }

        //EXEC JS
        private bool isReady = false;

        /// <summary>
        /// Holds the exact getHtml script text that JSResult compares against.
        /// </summary>
        private static class JSFunctionCall
        {
            public const string GetHtml = "javascript:RE.getHtml();";
        }

        /// <summary>
        /// Backslashes are doubled first so that the backslashes added later for quotes and
        /// newlines are not doubled again. For example, it's becomes it\'s and a line break becomes
        /// \n. Null stays null, which string concatenation turns into an empty argument.
        /// </summary>
        static string EscapeJS (string value)
        {
            return value?.Replace ("\\", "\\\\").Replace ("'", "\\'").Replace ("\"", "\\\"")
                .Replace ("\n", "\\n").Replace ("\r", "\\r");
        }

        protected void ExecJS (string js)
        {
            ExecJS (js, null);
        }
        /// <summary>
        /// While the page is not ready, the same script and callback are posted again every 100 ms,
        /// with no retry limit, until OnPageFinished sets isReady. Each evaluation gets a new
        /// JSResult that captures DecodeHtmlOnGet at that moment.
        /// </summary>
        protected void ExecJS (string js, Action<string> onResult)
        {
            if (isReady) {
                EvaluateJavascript (js, new JSResult (js, DecodeHtmlOnGet, onResult));
            }
            else {
                this.PostDelayed (() => {
                    ExecJS (js, onResult);
                }, 100);
            }
        }
    }
}
