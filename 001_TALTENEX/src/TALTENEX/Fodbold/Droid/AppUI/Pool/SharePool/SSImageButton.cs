/*
 * Builds a clickable layout that shows one gray-tinted image at a fixed size, centered in the
 * parent. The click action is optional: the three-argument constructor passes null, so that button
 * gets no click handler.
 */
using System;


using Android.Content;
using Android.Graphics;

using Android.Widget;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.SharePool
{
    public class SSImageButton : RelativeLayout
    {
        readonly ImageView image;

        public SSImageButton(Context context, int imageRes, System.Drawing.Size imageSize) : this(context, imageRes, imageSize, null)
        {

        }

        public SSImageButton(Context context, int imageRes, System.Drawing.Size imageSize, Action clicked) : base(context)
        {
            image = new ImageView(context);
            image.LayoutParameters = new RelativeLayout.LayoutParams(imageSize.Width, imageSize.Height).With(x => x.AddRule(LayoutRules.CenterInParent));
            image.SetImageResource(imageRes);
            image.Tint(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Gray.Color);
            // CenterInside shrinks the image to fit inside the given size while keeping its aspect
            // ratio, and never enlarges it.
            image.SetScaleType(ImageView.ScaleType.CenterInside);

            this.AddView(image);

            // The handler is attached only when an action is given, so with null nothing happens
            // on tap.
            if (clicked != null)
            {
                this.Click += (sender, e) =>
                {
                    clicked();
                };
            }
        }
    }
}
