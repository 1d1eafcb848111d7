/*
 * Assembles the editor: on first attach it adds a toolbar pinned to the bottom and a
 * RichTextEditorCore filling the space above it, then loads the bundled editor page. Toolbar taps
 * on Bold, Italic and Underline call the matching Core setters. Core format changes, whether from
 * a page state report or from those setters, refresh the three toolbar buttons from Core's active
 * flags.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AlreTor.RichTextEditor
{
    public class RichTextEditorView : RelativeLayout
    {
        public List<TextFormat> FormatTypes { get; set; }

        RichTextEditorToolbarDelegate injectedToolbarDelegate;

        public RichTextEditorCore Core { get; private set; }
        public RichTextEditorToolbar Toolbar { get; private set; }

        /// <summary>
        /// The delegate is only stored here. It is applied when the toolbar is created on attach,
        /// and null keeps the toolbar's default delegate.
        /// </summary>
        public RichTextEditorView (Context context, RichTextEditorToolbarDelegate toolbarDelegate) : base (context)
        {
            injectedToolbarDelegate = toolbarDelegate;
        }

        protected override void OnAttachedToWindow ()
        {
            base.OnAttachedToWindow ();
            if (Toolbar == null) {
                InitView ();
            }
        }

        void InitView ()
        {

            Toolbar = new RichTextEditorToolbar (Context);
            // Fixed ids let the Core be laid out Above the toolbar by id.
            Toolbar.Id = 101;
            if (injectedToolbarDelegate != null) {
                Toolbar.Delegate = injectedToolbarDelegate;
            }
            // The delegate is set before AddView because adding the toolbar to an attached parent
            // triggers its first attach, which builds the buttons from that delegate.
            AddView (Toolbar);

            //setup toolbar layout params
            var margin = Toolbar.Delegate.GetPixels (1);
            var padding = Toolbar.Delegate.GetPixels (10);

            Toolbar.LayoutParameters = new LayoutParams (ViewGroup.LayoutParams.MatchParent, Toolbar.Delegate.GetPixels (40));
            (Toolbar.LayoutParameters as LayoutParams).AddRule (LayoutRules.AlignParentBottom);
            (Toolbar.LayoutParameters as LayoutParams).SetMargins (margin, 0, margin, margin);

            // Formats other than Bold, Italic and Underline are ignored. Core is assigned further
            // down but is only read when a button is tapped.
            Toolbar.OnButtonTapped = textFormat => {
                switch (textFormat) {
                    case TextFormat.Bold:
                        Core.SetBold ();
                        break;
                    case TextFormat.Italic:
                        Core.SetItalic ();
                        break;
                    case TextFormat.Underline:
                        Core.SetUnderline ();
                        break;
                }
            };

            Core = new RichTextEditorCore (Context);
            Core.Id = 102;
            Core.VerticalScrollBarEnabled = true;

            Core.OnTextFormatTypesChanged = types => {
                UpdateToolbarButtons ();
            };

            Core.OnTextFormatWasSet = () => {
                UpdateToolbarButtons ();
            };

            AddView (Core);
            // Load an initial HTML string
            Core.LoadFromAsset ();

            Core.LayoutParameters = new LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            (Core.LayoutParameters as LayoutParams).AddRule (LayoutRules.Above, Toolbar.Id);
            (Core.LayoutParameters as LayoutParams).SetMargins (padding, padding, padding, padding);
        }

        /// <summary>
        /// Runs after either Core callback and reads Core's flags rather than the reported list.
        /// </summary>
        void UpdateToolbarButtons ()
        {
            Toolbar.SetSelected (TextFormat.Bold, Core.BoldActive);
            Toolbar.SetSelected (TextFormat.Italic, Core.ItalicActive);
            Toolbar.SetSelected (TextFormat.Underline, Core.UnderlineActive);
        }
    }
}
