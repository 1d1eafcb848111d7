/*
 * Shows a refreshment's summary and description texts by inflating the coach_license_summary
 * layout into itself and filling its two text fields in the constructor.
 */
using Android.Content;
using AlreTor.BLL.CurrentPlatform.Views;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using TALTENEX.Fodbold.Droid;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using System.Reactive;
using System.Reactive.Linq;
using Android.Graphics;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense
{
    public class CoachLicenseRefreshmentSummaryView : ReactiveRelativeLayoutBase
    {
        private TextView _summaryField;
        private TextView _descriptionField;

        public CoachLicenseRefreshmentSummaryView(Context context, string summary, string description) : base(context)
        {
            // Inflation precedes the text assignments; the fields are null until InflateLayout
            // looks them up.
            InflateLayout();

            _summaryField.Text = summary;
            _descriptionField.Text = description;
        }

        private void InflateLayout()
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // Attaching to this layout lets the following FindViewById calls find the inflated
            // fields.
            inflater.Inflate(Resource.Layout.coach_license_summary, this, true);

            _summaryField = FindViewById<TextView>(Resource.Id.coach_license_summary_summary);
            _descriptionField = FindViewById<TextView>(Resource.Id.coach_license_summary_description);
        }
    }
}
