// Plain stand-in (stubs/) for AndroidX: the app-compat activity and its action bar, which keeps
// what is set on it.
namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }

        protected AppCompatActivity(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ActionBar SupportActionBar { get; private set; } = new ActionBar();

        /// <summary>
        /// Ignores the toolbar and puts a new blank action bar in place, which drops whatever was
        /// set on the old one. AppCompat instead makes the toolbar itself act as the action bar.
        /// </summary>
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar();

        public virtual bool OnSupportNavigateUp()
        {
            // This always goes back and returns true. AppCompat instead navigates to the parent
            // activity and returns false when there is none.
            OnBackPressed();
            return true;
        }
    }

    public partial class ActionBar : Java.Lang.Object
    {
        public Android.Views.View CustomView { get; private set; }

        public bool DisplayShowCustomEnabled { get; private set; }

        public bool DisplayShowTitleEnabled { get; private set; } = true;

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public Android.Graphics.Drawables.Drawable BackgroundDrawable { get; private set; }

        public string Title { get; set; }

        public bool IsShowing { get; private set; } = true;

        public float Elevation { get; set; }

        public void SetDisplayShowCustomEnabled(bool showCustom) => DisplayShowCustomEnabled = showCustom;

        public void SetDisplayShowTitleEnabled(bool showTitle) => DisplayShowTitleEnabled = showTitle;

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;

        public void SetCustomView(Android.Views.View view) => CustomView = view;

        public void SetCustomView(Android.Views.View view, LayoutParams layoutParams)
        {
            view.LayoutParameters = layoutParams;
            CustomView = view;
        }

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) => BackgroundDrawable = d;

        public void Show() => IsShowing = true;

        public void Hide() => IsShowing = false;

        public new partial class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}
