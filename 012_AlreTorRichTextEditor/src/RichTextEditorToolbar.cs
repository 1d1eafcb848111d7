/*
 * Builds a bar of icon buttons laid out in a horizontal row, one per TextFormat supplied by a
 * RichTextEditorToolbarDelegate, and reports taps through OnButtonTapped. Construction is deferred
 * until the first attach, so the delegate can be replaced before then. Sizes, icons, colors and
 * elevation all come from the delegate. SetSelected recolors a format's button to show whether the
 * format is active. The default delegate supplies no formats and zero pixel sizes, so a subclass
 * is needed for a visible bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AlreTor.RichTextEditor
{
    public class RichTextEditorToolbar : RelativeLayout
    {
        public RichTextEditorToolbarDelegate Delegate { get; set; }
        ScrollView scrollView;
        LinearLayout itemsStack;
        public Action<TextFormat> OnButtonTapped { get; set; }

        /// <summary>
        /// Cell with its icon centered and drawn at half opacity. It stores its TextFormat so the
        /// click handler knows which format was tapped.
        /// </summary>
        class FormationButton : RelativeLayout
        {
            public ImageView IconImageView { get; set; }

            public TextFormat TextFormat { get; set; }

            public FormationButton (Context context, int iconWidth, int iconHeight, int iconResource, TextFormat textFormat) : base (context)
            {
                IconImageView = new ImageView (context);
                var iconParams = new RelativeLayout.LayoutParams (iconWidth, iconHeight);
                iconParams.AddRule (LayoutRules.CenterInParent);
                IconImageView.LayoutParameters = iconParams;
                IconImageView.Alpha = 0.5f;
                AddView (IconImageView);

                IconImageView.SetImageResource (iconResource);
                TextFormat = textFormat;
            }
        }

        /// <summary>
        /// Filled by InitView in the delegate's order. SetSelected looks buttons up here.
        /// </summary>
        List<FormationButton> formationButtons = new List<FormationButton> ();

        public RichTextEditorToolbar (Context context) : base (context)
        {
            Delegate = new RichTextEditorToolbarDelegate ();
        }

        protected override void OnAttachedToWindow ()
        {
            base.OnAttachedToWindow ();
            // Buttons are built on the first attach, so Delegate must be set before the toolbar is
            // added to a window.
            if (scrollView == null)
                InitView ();
        }

        void InitView ()
        {
            Elevation = Delegate.GetBarElevation ();

            // A ScrollView fills the bar and holds a horizontal LinearLayout that receives the
            // buttons.
            scrollView = new ScrollView (Context);
            var scrollLayoutParams = new LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            scrollView.LayoutParameters = scrollLayoutParams;
            scrollView.VerticalFadingEdgeEnabled = false;
            scrollView.HorizontalFadingEdgeEnabled = false;
            AddView (scrollView);

            itemsStack = new LinearLayout (Context);
            itemsStack.Orientation = Orientation.Horizontal;
            var itemStackLayoutParams = new LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            itemsStack.LayoutParameters = itemStackLayoutParams;
            scrollView.AddView (itemsStack);

            //Setup formation buttons'widths and heights
            var buttonWidth = Delegate.GetPixels (40);
            // Button cells are 40 dp square with 25 dp icons, converted by the delegate. With the
            // default GetPixels every size is 0.
            var buttonHeight = Delegate.GetPixels (40);
            var iconSize = Delegate.GetPixels (25);

            var formationTypes = Delegate.GetFormationTypes ();
            // A null list leaves the bar empty.
            if (formationTypes != null) {
                var spacing = Delegate.GetPixels (2);
                var formationTypesList = formationTypes.ToList ();

                formationTypesList.ForEach (x => {
                    var button = new FormationButton (Context, iconSize, iconSize, Delegate.GetFormationIconResource (x), x);
                    button.SetBackgroundColor (Delegate.GetNormalButtonBackgroundColor ());
                    itemsStack.AddView (button);
                    formationButtons.Add (button);
                    var buttonLayoutParams = new LinearLayout.LayoutParams (buttonWidth, buttonHeight);
                    // No right margin is set, so neighbouring buttons sit 2 dp apart, with no
                    // trailing gap after the last one.
                    buttonLayoutParams.SetMargins (spacing, spacing, 0, spacing);
                    button.LayoutParameters = buttonLayoutParams;
                    // The handler reads the format from the sender, so the same code serves every
                    // button.
                    button.Click += (s, e) => {
                        var sender = (FormationButton)s;
                        OnButtonTapped?.Invoke (sender.TextFormat);
                    };
                });
            }
        }

        public void SetSelected (TextFormat textFormat, bool selected)
        {
            // SingleOrDefault throws if the delegate listed the same format twice. A format
            // without a button is ignored.
            var formationButton = formationButtons.SingleOrDefault (x => x.TextFormat == textFormat);

            if (formationButton != null)
                formationButton.SetBackgroundColor (selected ? Delegate.GetSelectedButtonBackgroundColor () : Delegate.GetNormalButtonBackgroundColor ());
        }
    }

    /// <summary>
    /// Default toolbar configuration. Subclasses override these methods to supply formats, icons
    /// and a dp-to-pixel conversion.
    /// </summary>
    public class RichTextEditorToolbarDelegate
    {
        /// <summary>
        /// return an elevation in device pixel
        /// </summary>
        public virtual float GetBarElevation ()
        {
            return 0;
        }
        public virtual TextFormat[] GetFormationTypes ()
        {
            return null;
        }
        public virtual int GetFormationIconResource (TextFormat textFormat)
        {
            return 0;
        }
        /// <summary>
        /// Convert device independent pixel to device specific pixel
        /// </summary>
        public virtual int GetPixels (int dp)
        {
            return 0;
        }
        public virtual Color GetNormalButtonBackgroundColor ()
        {
            return Color.White;
        }
        public virtual Color GetSelectedButtonBackgroundColor ()
        {
            // Light blue tint for an active format, while normal buttons use white.
            return new Color (227, 236, 254);
        }
    }
}
