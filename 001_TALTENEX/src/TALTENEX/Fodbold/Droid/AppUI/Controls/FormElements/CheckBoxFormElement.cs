/*
 * Form row holding a single checkbox sized 35.Px(). The constructor inflates the row layout into
 * this view and adds the checkbox to that layout's container frame. RenderInputs is overridden
 * empty, so Initialize adds no further input.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Google.Android.Material.TextField;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements
{
    public class CheckBoxFormElement : BaseFormElement
    {
        public event EventHandler OnValueChanged;

        public Checkbox Checkbox                { get; set; }

        public static int DefaultHeight => 65.Px();
        
        public CheckBoxFormElement(Android.Content.Context context) : base(context)
        {
            var layoutInflater      = (LayoutInflater)base.Context.GetSystemService(Context.LayoutInflaterService);
            var view                = layoutInflater.Inflate(Resource.Layout.check_box_form_element, this, true);
            Checkbox                = new Checkbox(base.Context, 35.Px(), false);
            var containerLayout     = view.FindViewById<FrameLayout>(Resource.Id.checkboxContainer);
            containerLayout.Add(this.Checkbox);
            // Gives the checkbox frame-layout parameters taken from its own Size, so it keeps the
            // size it was built with.
            this.Checkbox.SetFrameLayoutParameters(this.Checkbox.Size);
        }


        protected override void RenderInputs()
        {
            
        }
    }
}
