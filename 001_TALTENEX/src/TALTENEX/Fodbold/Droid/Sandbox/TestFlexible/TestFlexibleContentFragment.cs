/*
 * A red pager-child fragment that binds a HOTeamRolesViewModel, which it creates in its
 * constructor. Once its view exists, it adds a sectioned recycler list and starts reactive
 * bindings. The view model is cleaned up in OnDestroy.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using static Android.Views.View;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.Sandbox.TestFlexible
{
	public class TestFlexibleContentFragment : FragmentBase, global::ReactiveUI.IViewFor<HOTeamRolesViewModel>
	{
		public new HOTeamRolesViewModel ViewModel
		{
			// The cast throws if BaseViewModel holds another view model type.
			get => (HOTeamRolesViewModel)BaseViewModel;
			set => BaseViewModel = value;
		}

		object global::ReactiveUI.IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (HOTeamRolesViewModel)value;
		}

		public TestFlexibleContentFragment() : base(PageMode.PagerChild)
		{
			Mode = PageMode.PagerChild;
			PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
			// UIFeatures, including this flag, is passed to RecyclerViewFactory.Add in InitView.
			AddUIFeatures(TALTENEX.Fodbold.BLL.UIFeature.SectionedListView);
			ViewModel = new HOTeamRolesViewModel();
		}
		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			// InitView runs first, so RecyclerView is assigned before SetupRX is called.
			InitView();
			SetupRX();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			// Null-conditional, because ViewModel can be unset by the time the fragment is
			// destroyed.
			ViewModel?.CleanUp();
		} // End of method


		private void InitView()
		{
			RecyclerView = RecyclerViewFactory.Add(SafeView, UIFeatures);
			RecyclerView.SetBackgroundColor(PageBackgroundColor);
		} // End of method
	}
}
