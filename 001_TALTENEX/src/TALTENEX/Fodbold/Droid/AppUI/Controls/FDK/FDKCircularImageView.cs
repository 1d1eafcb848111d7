/*
 * Image view that shows a picture as a circle or a square and can open an inspection dialog when
 * tapped. Each constructor stores the size and shape options in fields and then calls Draw, which
 * sets the background, corner radius, border and oval flag from that state. Redraw and UpdateStyle
 * reuse the stored size, so a style change writes the fields first and then redraws. Inspection
 * needs a non-empty InspectionTitle and a SourceReference. The click handler that opens the dialog
 * is attached at most once, either by the title constructor or later by AllowInspection.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ImageViews.Rounded;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.Media;
// ReSharper disable once RedundantUsingDirective
// ReSharper disable once CheckNamespace

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FDK
{
    public class FDKCircularImageView : RoundedImageView
    {
        /// <summary>
        /// Defaults to a circle; the constructor that takes isRounded sets it before the first
        /// Draw.
        /// </summary>
        public bool Rounded { get; set; } = true;
        public ImageReference SourceReference { get; set; }
        /// <summary>
        /// Set by each Draw call. Redraw and UpdateStyle use the private size field instead, so the
        /// two values only agree after a redraw.
        /// </summary>
        public int Size { get; private set; }
        public bool WaistUpPortrait { get; set; }
        public bool Inspectable { get; set; }
        public string InspectionTitle { get; set; }

        public FootballDialog<ImageInspectionDialogContentView> ImageInspectionDialog { get; set; }

        /// <summary>
        /// Set after the first Draw, so the rounded placeholder background is created only once per
        /// view.
        /// </summary>
        private bool didDraw;
        private int size;
        /// <summary>
        /// These colors start transparent and are kept from the last three-argument Draw. Draw(int)
        /// and Redraw reapply them, so a later Redraw keeps custom colors.
        /// </summary>
        private Android.Graphics.Color backgroundColor = StyleManager.AppColor.Transparent.Color;
        private Android.Graphics.Color borderColor = StyleManager.AppColor.Transparent.Color;
        /// <summary>
        /// Keeps the click handler from being attached twice, which would open two dialogs per tap.
        /// </summary>
        private bool _didAddInspectionDialog;

        /// <summary>
        /// The properties are set before AddInspectionDialog because it returns early unless
        /// Inspectable is already true.
        /// </summary>
        public FDKCircularImageView(Context context, int size, bool inspectable, string title) : base(context)
        {
            this.size = size;
            this.InspectionTitle = title;
            this.Inspectable = inspectable;
            this.AddInspectionDialog();
            Draw(size);
        }

        /// <summary>
        /// This constructor draws without attaching the inspection handler, and the shorter
        /// constructors chain to it. AllowInspection can attach the handler afterwards.
        /// </summary>
        public FDKCircularImageView(Context context, int size, bool isRounded, bool inspectable, string title,
            bool isWaistUpPortrait = false) : base(context)
        {
            this.size = size;
            Rounded = isRounded;
            this.InspectionTitle = title;
            this.Inspectable = inspectable;
            WaistUpPortrait = isWaistUpPortrait;
            Draw(size);
        }

        public FDKCircularImageView(Context context, int size) : this(context, size, true, false, null)
        {
        }

        public FDKCircularImageView(Context context, int size, bool isRounded) : this(context, size, isRounded, false, null)
        {
        }

        public FDKCircularImageView(Context context, int size, bool isRounded, bool inspectable) : this(context, size, isRounded, inspectable, null)
        {
        }

        public FDKCircularImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FDKCircularImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FDKCircularImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
        }

        public void Draw(int size)
        {
            Size = size;
            if (!didDraw)
            {
                // Runs on the first draw only and creates a light gray rounded rect whose radius
                // is half the size; for example, size 48 gives radius 24.
                Background = ShapeFactory.RoundedRect.CreateDrawable(new Android.Graphics.Color(230, 230, 230), size / 2f);
            }

            SetBackgroundColor(backgroundColor);
            // A circle uses half the stored size as its radius, so Size 48 gives 24. A view that
            // is not rounded gets square corners.
            CornerRadius = Rounded ? (float)(Size.ToDouble() / 2.0) : 0;
            BorderColor = (int)borderColor;
            MutatesBackground = true;
            IsOval = Rounded;
            didDraw = true;
        }

        public void Draw(int size, Android.Graphics.Color backgroundColor, Android.Graphics.Color borderColor)
        {
            Size = size;
            this.backgroundColor = backgroundColor;
            this.borderColor = borderColor;
            if (!didDraw)
            {
                // On the first draw the placeholder uses the given background color instead of the
                // fixed gray.
                Background = ShapeFactory.RoundedRect.CreateDrawable(backgroundColor, size / 2f);
            }
            SetBackgroundColor(backgroundColor);
            CornerRadius = Rounded ? (float)(Size.ToDouble() / 2.0) : 0;
            BorderColor = (int)borderColor;
            MutatesBackground = true;
            IsOval = Rounded;
            didDraw = true;
        }

        public void Redraw()
        {
            Draw(size);
        }

        public void UpdateStyle(ListItemTileConfiguration configuration)
        {
            // Only the Circle shape maps to rounded; any other Shape2D value draws square corners.
            UpdateStyle(configuration.LeftSideImageSize, configuration.LeftSideImageShape == Shape2D.Circle, configuration.WaistUpPortrait);
        }

        public void UpdateStyle(int size, bool rounded, bool isWaistUpPortrait)
        {
            this.size = size;
            Rounded = rounded;
            WaistUpPortrait = isWaistUpPortrait;
            this.RemoveTint();
            this.Redraw();
        }

        public void ResetStyle()
        {
            // Resets to the default image dimension, rounded and not a waist-up portrait.
            UpdateStyle(StyleManager.Dimension.Images.Default, true, false);
        }

        /// <summary>
        /// Turns inspection on only when a title and an image are already present. Otherwise it
        /// does nothing and Inspectable keeps its value.
        /// </summary>
        public void AllowInspection()
        {
            if (!InspectionTitle.HasCharacters())
            {
                return;
            }

            if (SourceReference == null)
            {
                return;
            }
            
            this.Inspectable = true;
            this.AddInspectionDialog();
        }

        private void AddInspectionDialog()
        {
            if (_didAddInspectionDialog)
            {
                return;
            }
            
            if (!this.Inspectable)
            {
                return;
            }

            // Title and source are checked again on each tap because both can be set after the
            // handler is attached.
            this.Click += (s, e) =>
            {
                if (!InspectionTitle.HasCharacters())
                {
                    return;
                }

                if (SourceReference == null)
                {
                    return;
                }

                // The dialog image is oval only for rounded views that are not waist-up portraits.
                // A waist-up portrait is passed on through its own flag instead.
                var imageInspector = new ImageInspectionDialogContentView(Context, SourceReference,
                    !WaistUpPortrait && Rounded,
                    WaistUpPortrait);

                // Each tap builds a new dialog and stores it in ImageInspectionDialog, replacing
                // the previous reference.
                ImageInspectionDialog = new FootballDialog<ImageInspectionDialogContentView>(InspectionTitle, imageInspector);
                ImageInspectionDialog.Show();
            };

            _didAddInspectionDialog = true;
        }

    }
}
