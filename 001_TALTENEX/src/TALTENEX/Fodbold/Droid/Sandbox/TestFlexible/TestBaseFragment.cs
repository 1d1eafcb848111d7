/*
 * A pager-child placeholder fragment that inflates a blank layout and paints its root a random
 * colour each time its view is created.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.Sandbox.TestFlexible
{
	public class TestBaseFragment : FragmentBase
	{
		public TestBaseFragment()
		{
			Mode = PageMode.PagerChild;
		}
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Set after base.OnCreate so the fragment is embedded in its container and not shown
			// as a separate dialog window.
			ShowsDialog = false;
		}
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_blank, container, false);
			(view as FrameLayout).SetBackgroundColor(ColorInfo.Random().NativeColor());
			return view;
		}
	}
}
