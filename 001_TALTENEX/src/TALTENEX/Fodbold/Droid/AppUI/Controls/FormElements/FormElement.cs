/*
 * Base for older-style form controls. It keeps a position, a size and label styling, and its
 * constructors call the virtual Render, which adds a styled label only when label text was given.
 * x, y and size are only stored here, for subclasses to use.
 */
using System;
using TALTENEX.Fodbold.BLL.Extensions;
using Android.Widget;
using Android.Content;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Graphics;
using Android.Text.Method;
using Android.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements
{
    public class FormElement : RelativeLayout
    {
        protected int                       x;
        protected int                       y;
        protected System.Drawing.Size       size;
        
        protected string                    labelText;
        protected Color                     labelColor;
        protected int                       labelFontSize;
        protected Boolean                   labelBold;
        protected GravityFlags              labelTextAlignment;
        protected Boolean                   labelDropShadow;

        protected FDKLabel                  label;
        protected bool                      hasLabel;

        public FormElement(Context context, int x, int y, int width, int height) : base(context) 
        {
            this.x = x;
            this.y = y;
            this.size = new System.Drawing.Size(width, height);

            // Render is virtual and is called from the constructor, so an override runs before the
            // derived constructor's body; at that point it can rely only on these base fields and
            // on the derived class's field initializers.
            this.Render();
        }

        public FormElement(Context context, int x, int y, int width, int height, string labelText, Color labelColor, int labelFontSize, Boolean labelBold, GravityFlags labelTextAlignment, Boolean labelDropShadow) : base(context)
        {
            this.x = x;
            this.y = y;
            this.size = new System.Drawing.Size(width, height);

            this.labelText = labelText;
            this.labelColor = labelColor;
            this.labelFontSize = labelFontSize;
            this.labelBold = labelBold;
            this.labelTextAlignment = labelTextAlignment;
            this.labelDropShadow = labelDropShadow;

            this.Render();
        }

        protected virtual void Render()
        {
            if (this.labelText.HasVisibleCharacters())
            {
                Typeface labelTypeFace = this.labelBold ? StyleManager.AppFont.Bold() : StyleManager.AppFont.Regular();
                label = LabelFactory.Create(Context, labelTypeFace, (Single)this.labelFontSize);
                label.Gravity = this.labelTextAlignment;
                label.Text = this.labelText;
                label.SetTextColor(labelColor);
                // The fixed Id of 1 lets subclasses place their own views relative to the label.
                label.Id = 1;
                (label.LayoutParameters as RelativeLayout.LayoutParams).With(lp =>
                {
                    lp.LeftMargin = 5.Px();
                });
                this.AddView(label);
                // hasLabel becomes true only on this path, so subclasses can test it to see
                // whether the label exists.
                this.hasLabel = true;
            }
        }
    }
}
