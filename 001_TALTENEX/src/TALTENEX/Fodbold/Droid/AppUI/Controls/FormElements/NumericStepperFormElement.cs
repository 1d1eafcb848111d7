/*
 * Form row that wraps a numeric stepper and uses the row's title view to show the current value,
 * as text produced by a replaceable delegate. The constructor inflates the layout, limits the
 * stepper to the range 1 to int.MaxValue and installs a default delegate. Initialize later calls
 * RenderInputs, which overwrites the title passed to Initialize with the value text. Each stepper
 * change is passed to the delegate's ValueChanged, and then the text is refreshed.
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
    public class NumericStepperFormElement : BaseFormElement
    {
        private bool showLeftIcon;
        public AlreTor.BLL.CurrentPlatform.Views.SSNumericStepper Stepper { get; set; }
        public NumericStepperFormElementDelegate Delegate { get; set; }
        public Action BackgroundClicked { get; set; }

        public static int DefaultHeight => 50.Px();
        
        public NumericStepperFormElement(Android.Content.Context context) : this(context, false)
        {
        }

        public NumericStepperFormElement(Android.Content.Context context, bool showLeftIcon) : base(context)
        {
            this.showLeftIcon       = showLeftIcon;
            
            var layoutInflater      = (LayoutInflater)base.Context.GetSystemService(Context.LayoutInflaterService);
            var view                = layoutInflater.Inflate(Resource.Layout.numeric_stepper_form_element, this, true);
            view.Click              += (s, e) =>
                                       {
                                           this.BackgroundClicked?.Invoke();
                                       };
            this.Stepper             = this.FindViewById<AlreTor.BLL.CurrentPlatform.Views.SSNumericStepper>(Resource.Id.stepper);
            this.Stepper.MinValue   = 1;
            this.Stepper.MaxValue   = int.MaxValue;
            this.Stepper.ValueChanged = Stepper_ValueChanged;

            this.Delegate           = new NumericStepperFormElementDelegate();
        }
        

        protected override void RenderInputs()
        {
            UpdateValueText();
        }

        private void Stepper_ValueChanged(int value)
        {
            // Passes the view model's current value to the delegate first, then redraws the text.
            this.Delegate.ValueChanged(this.Stepper.ViewModel.Value);
            UpdateValueText();
        }

        private void UpdateValueText()
        {
            this.titleField.Text = this.Delegate.GetValueText(this.Stepper.ViewModel.Value);
        }

        public override void HideStroke()
        {
            var strokeLayout = this.FindViewById<FrameLayout>(Resource.Id.bottomStroke);
            strokeLayout?.Gone();
        }

        public void SetValue(int value)
        {
            // Sets the view model value and refreshes the displayed text in the same call.
            this.Stepper.ViewModel.Value = value;
            this.UpdateValueText();
        }
    }

    /// <summary>
    /// Subclasses override GetValueText to format the number and ValueChanged to react to changes;
    /// the defaults show the plain number and ignore changes. A delegate swapped in after
    /// Initialize only shows its text after the next change or SetValue call.
    /// </summary>
    public class NumericStepperFormElementDelegate
    {
        public virtual string GetValueText(int value)
        {
            return value.ToString();
        }

        public virtual void ValueChanged(int value)
        {
            
        }
    }
    
}
