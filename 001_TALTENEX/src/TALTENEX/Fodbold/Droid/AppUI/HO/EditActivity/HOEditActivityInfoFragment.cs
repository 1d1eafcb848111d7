/*
 * Shows the info tab of the edit-activity pager as a form in a nested scroll view. The tab's view
 * model is created from the parent's provider id and builds the form in InitForm, which runs from
 * OnScrollViewSet. Each non-null OpenDelete value opens the delete confirmation form for the
 * activity. After a successful delete, it waits briefly and then navigates away, either popping
 * two levels or going to the root.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.HO;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using ReactiveUI;

#pragma warning disable 109

namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditActivity;

public class HOEditActivityInfoFragment : FragmentBase, IViewFor<HOEditActivityInfoViewModel>
{
	public new HOEditActivityInfoViewModel ViewModel
	{
		get => (HOEditActivityInfoViewModel)this.BaseViewModel;
		set => this.BaseViewModel = value;
	}

	object IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (HOEditActivityInfoViewModel)value;
	}

	public HOEditActivityInfoFragment(string underlyingViewModelProviderId)
	{
		this.Mode = PageMode.PagerChild;
		this.PageBackgroundColor = BLL.Styling.StyleManager.AppColor.BackgroundGray.Color;
		this.UnsubscribeValueObservablesOnDisappear = false;
		this.UIFeatures = [UIFeature.ScrollView];
		this.ViewModel = new HOEditActivityInfoViewModel(underlyingViewModelProviderId)
		{
			PageMode = this.Mode,
			AssociatedUIFeatures = this.UIFeatures,
		};
	}

	public HOEditActivityInfoFragment()
	{
	}
	
	protected override void SetupRXValueObservables()
	{
		base.SetupRXValueObservables();
		
		// WhereNotNull lets every non-null OpenDelete value through, and each one presents a new
		// delete form.
		this.valueObservables.Add(
            this.ViewModel.WhenAnyValue(vm => vm.OpenDelete)
	            .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
	                // The title uses the repeated-activity wording only when the activity is
	                // recurrent.
	                var scrollTitle = ViewModel.IsRecurrent ? TXT.Get("delete", "repeated", "activity") : TXT.Get("delete", "activity");
		             var deleteFragment = new HODeleteActivityFragment(ViewModel.ActivityVM.Activity, ViewModel.IsRecurrent, scrollTitle);
	                 deleteFragment.Present();
	                 // DidDelete is raised with a success flag; a failed delete causes no
	                 // navigation here.
	                 deleteFragment.ViewModel.DidDelete += async (s, success) =>
	                 {
		                 if (success)
		                 {
			                 // Waits 500 ms before navigating after a successful delete.
			                 await Task.Delay(500);

			                 // If the edit activity page is still the current page, two levels are
			                 // popped; otherwise the app returns to the root page.
			                 if (App.CurrentPageFragment is HOEditActivityFragment)
			                 {
								NavigationUtils.PopLevels(2);
			                 }
			                 else
			                 {
				                 NavigationUtils.PopToRoot(Context);
			                 }
			                
		                 }
	                 };
                })
        );

	}

	public override void ViewDidLoad()
	{
		base.ViewDidLoad();

		InitView();

		this.SetupRX();
	}
	
	/// <summary>
	/// The form is built through the view model only after the base reports that the scroll view
	/// has been set.
	/// </summary>
	protected override void OnScrollViewSet()
	{
		base.OnScrollViewSet();

		ViewModel.InitForm();
	}

	protected override void ViewWillClose()
	{
		base.ViewWillClose();

		this.ViewModel?.CleanUp();
	}

	private void InitView()
	{
		this.ScrollView = ScrollViewFactory.AddNested(this.SafeView, UIFeatures);
		this.ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;
		this.ScrollView.Alpha = 1;
	}
}
