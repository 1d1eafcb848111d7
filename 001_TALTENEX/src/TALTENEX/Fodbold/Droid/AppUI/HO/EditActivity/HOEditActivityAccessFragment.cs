/*
 * Shows the access tab of the edit-activity pager as a flat list. The constructor passes the
 * parent's provider id to the tab's view model so it works on the same underlying data.
 * ViewDidLoad adds a RecyclerView whose row taps set SelectedListIndexPath, then sets up the Rx
 * bindings. OnResume refreshes the list items each time the tab resumes, and ViewWillClose cleans
 * up the view model.
 */
using Android.Runtime;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL.DataSet;

#pragma warning disable 109

namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditActivity;

public class HOEditActivityAccessFragment : FragmentBase, IViewFor<HOEditActivityAccessViewModel>
{
	public new HOEditActivityAccessViewModel ViewModel
	{
		get => (HOEditActivityAccessViewModel)this.BaseViewModel;
		set => this.BaseViewModel = value;
	}

	object IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (HOEditActivityAccessViewModel)value;
	}

	public HOEditActivityAccessFragment(string underlyingViewModelProviderId)
	{
		this.Mode = PageMode.PagerChild;
		this.PageBackgroundColor = BLL.Styling.StyleManager.AppColor.BackgroundGray.Color;
		// The subscriptions stay active while the tab is off screen in the pager.
		this.UnsubscribeValueObservablesOnDisappear = false;
		this.UIFeatures = [UIFeature.FlatListView];
		this.ViewModel = new HOEditActivityAccessViewModel(underlyingViewModelProviderId)
		{
			PageMode = this.Mode,
			AssociatedUIFeatures = this.UIFeatures,
		};
	}

	public HOEditActivityAccessFragment()
	{
	}

	public override void ViewDidLoad()
	{
		base.ViewDidLoad();

		InitView();

		this.SetupRX();
	}

	public override void OnResume()
	{
		base.OnResume();
		ViewModel.UpdateListItems();
	}

	protected override void ViewWillClose()
	{
		base.ViewWillClose();

		this.ViewModel?.CleanUp();
	}

	private void InitView()
	{
		this.RecyclerView = RecyclerViewFactory.Add(this.SafeView, ip => { ViewModel.SelectedListIndexPath = ip; }, UIFeatures);
	}
}
