/*
 * Shows one refreshment course row (title, date range and hours) by inflating the
 * coach_license_refreshment_course layout into itself. Fields are looked up right after inflation
 * and filled once in the constructor.
 */
using Android.Content;
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using TALTENEX.Fodbold.Droid;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using System.Reactive;
using System.Reactive.Linq;
using Android.Graphics;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense
{
    public class CoachLicenseRefreshmentCourseView : ReactiveRelativeLayoutBase
    {
        private TextView _titleValueField;
        private TextView _datesValueField;
        private TextView _hoursField;

        public CoachLicenseRefreshmentCourseView(Context context, string name, string dateRange, int hours) : base(context)
        {
            // Must run before the text assignments, because the fields stay null until
            // InflateLayout finds them.
            InflateLayout();

            _titleValueField.Text = name;
            // The date range goes through ParseHtmlBreakTags before display, so HTML break tags in
            // the source text become line breaks rather than literal markup.
            _datesValueField.Text = dateRange.ParseHtmlBreakTags();
            _hoursField.Text = hours.ToString();
        }

        private void InflateLayout()
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // attachToRoot true makes the inflated views children of this layout, which is why
            // FindViewById on this finds them.
            inflater.Inflate(Resource.Layout.coach_license_refreshment_course, this, true);

            _titleValueField = FindViewById<TextView>(Resource.Id.coach_license_refreshment_course_field_title);
            _datesValueField = FindViewById<TextView>(Resource.Id.coach_license_refreshment_course_field_dates);
            _hoursField = FindViewById<TextView>(Resource.Id.coach_license_refreshment_course_field_hours);
        }
    }
}
