/*
 * A gray sandbox page bound to RneTileDevViewModel that shows a sectioned list with a context
 * menu. Reactive setup starts on first start. Each non-null PageHeaderItems value from the view
 * model refills the header and adds the recycler list again. Item selections in the list write
 * their index path back to the view model.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.TileDev;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Threading;
using static Android.Views.View;

namespace TALTENEX.Fodbold.Droid.Sandbox.TileDev
{
	public class RneTileDevFragment : FragmentBase, global::ReactiveUI.IViewFor<RneTileDevViewModel>
	{
		#region Properties
		public new RneTileDevViewModel ViewModel
		{
			get => (RneTileDevViewModel)BaseViewModel;
			set => BaseViewModel = value;
		}

		object global::ReactiveUI.IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (RneTileDevViewModel)value;
		}
		#endregion

		#region Constructors
		public RneTileDevFragment()
		{
			PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
			StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
			Mode = PageMode.Normal;
			AutoRevealPageTopBackgroundImage = false;
			UIFeatures = new[]
			{
				TALTENEX.Fodbold.BLL.UIFeature.SectionedListView,
				TALTENEX.Fodbold.BLL.UIFeature.ContextMenu
			};
			ViewModel = new RneTileDevViewModel();

		} // End of constructor
		#endregion

		#region Methods

		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();

			// The subscription observes on the SynchronizationContext captured when this hook runs
			// and skips null header values.
			valueObservables.Add(ViewModel
				.WhenAnyValue(vm => vm.PageHeaderItems)
				.WhereNotNull()
				.ObserveOn(SynchronizationContext.Current)
				.Subscribe(x =>
				{
					// PageHeaderItems had no content or subscription created when ViewCreated, so res-subscribe
					InitView();
				}));

		} // End of method
		protected override void OnFirstStart()
		{
			base.OnFirstStart();
			SetDefaultNavigationBarButtons();
			SetupRX();

		} // End of method


		private void InitView()
		{
			// The header is filled whether the page is pushed or presented.
			FillHeaderItems(ViewModel.PageHeaderItems, true);

			// Only a selection callback is passed, with no handler for collapsing section headers.
			RecyclerView = RecyclerViewFactory.Add(
				SafeView,
				ip => ViewModel.SelectedListIndexPath = ip,
				UIFeatures);

			RecyclerView.SetBackgroundColor(PageBackgroundColor);

		} // End of method

		#endregion
	}
}
