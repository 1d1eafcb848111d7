/*
 * Declares the contract for a web-based editor that loads content from a URL, an HTML string or
 * its bundled asset, and reports when loading ends and the measured size. TextFormat lists the
 * formats that the core, toolbar and view share.
 */
using System;

using Android.Util;

namespace AlreTor.RichTextEditor
{
    public interface IRichTextEditor
    {
        string BaseUrl { get; set; }
        SizeF ContentSize { get; }

        Action ContentLoaded { get; set; }
        Action<SizeF> ContentSizeMeasured { get; set; }

        void LoadFromUrl (string url);
        void LoadHtml (string html);
        void LoadFromAsset ();
    }

    public enum TextFormat
    {
        Bold,
        Italic,
        Subscript,
        Superscript,
        Strikethrough,
        Underline,
        H1,
        H2,
        H3,
        H4,
        H5,
        H6,
        OrderedList,
        UnorderedList,
        JustifyCenter,
        JustifyFull,
        JustifyLeft,
        JustifyRight
    }
}
