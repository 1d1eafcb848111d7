/*
 * Form row with separate date and time parts. The constructor inflates the layout and finds both
 * value containers. Taps on those containers are forwarded as DateClicked and TimeClicked, and
 * taps elsewhere on the row go to BackgroundClicked. The class never writes DateValueField or
 * TimeValueField itself; they are public so that others can. ShowDate and ShowTime are read only
 * once, in OnInitialized at the end of Initialize, so they must be set before Initialize is
 * called.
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
    public class DateTimeFormElement : BaseFormElement
    {
        private bool showLeftIcon;

        public event EventHandler DateClicked;
        public event EventHandler TimeClicked;
        public Action             BackgroundClicked { get; set; }

        public TextView  DateValueField { get; set; }
        public LinearLayout DateLayout  { get; set; }

        public TextView  TimeValueField { get; set; }
        public LinearLayout TimeLayout  { get; set; }
        
        public ViewStates DateVisibility 
        { 
            get 
            {
                // Reports Visible when the layout was not found; in that case the setter ignores
                // the value.
                return this.DateLayout?.Visibility ?? ViewStates.Visible;
            }

            set
            {
                if (this.DateLayout != null)
                {
                    this.DateLayout.Visibility = value;
                }
            }
        }

        public ViewStates TimeVisibility 
        { 
            get 
            {
                return this.TimeLayout?.Visibility ?? ViewStates.Visible;
            }

            set
            {
                if (this.TimeLayout != null)
                {
                    this.TimeLayout.Visibility = value;
                }
            }
        }
        
        public bool       ShowDate                  { get; set; } = true;
        public bool       ShowTime                  { get; set; } = true;
        

        public static int DefaultHeight => 65.Px();
        
        public DateTimeFormElement(Android.Content.Context context) : base(context)
        {
            var layoutInflater      = (LayoutInflater)base.Context.GetSystemService(Context.LayoutInflaterService);
            var view                = layoutInflater.Inflate(Resource.Layout.date_time_form_element, this, true);
            // The inflated root is a child of this view, so only taps that the date and time
            // containers do not take reach this handler.
            view.Click              += (s, e) =>
                                       {
                                           this.BackgroundClicked?.Invoke();
                                       };
            this.DateLayout         = this.FindViewById<LinearLayout>(Resource.Id.dateValueContainer);
            this.DateValueField     = this.FindViewById<TextView>(Resource.Id.dateField);
            this.TimeLayout         = this.FindViewById<LinearLayout>(Resource.Id.timeValueContainer);   
            this.TimeValueField     = this.FindViewById<TextView>(Resource.Id.timeField);

            var calendarIcon        = view.FindViewById<ImageView>(Resource.Id.calendarIcon);
            calendarIcon.Tint(StyleManager.AppColor.FootballBlack.Color);
            
            this.DateLayout.Click += (sender, e) =>
            {
                DateClicked?.Raise(this);
            };
            
            this.TimeLayout.Click += (sender, e) =>
            {
                TimeClicked?.Raise(this);
            };
        }


        protected override void OnInitialized()
        {
            // This only hides. Turning ShowDate back on after initialization does not show the
            // date again; DateVisibility has to be set for that.
            if (!this.ShowDate)
            {
                DateVisibility = ViewStates.Gone;
            }

            if (!this.ShowTime)
            {
                TimeVisibility = ViewStates.Gone;
            }
        }

        public void Enable()
        {
            this.DateLayout.Enable();
            this.TimeLayout.Enable();
        }

        public void Disable()
        {
            // Both parts are disabled together with the same 0.5 argument, and Enable restores
            // both.
            this.DateLayout.Disable(0.5f);
            this.TimeLayout.Disable(0.5f);
        }
    }
}
