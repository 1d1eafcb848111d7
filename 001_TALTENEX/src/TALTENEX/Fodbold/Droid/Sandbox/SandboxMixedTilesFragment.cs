/*
 * Shows a sandbox page with a sectioned list, built the same way as the haptic feedback page. The
 * constructor styles the page and creates its view model. OnFirstStart adds the navigation buttons
 * and calls SetupRX, and each non-null PageHeaderItems value rebuilds the header and list through
 * InitView. Row taps only update SelectedListIndexPath, because this page does not override item
 * selection.
 */
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.CurrentPlatform.Utilities;
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.App;


namespace TALTENEX.Fodbold.Droid.Sandbox
{
	public class SandboxMixedTilesFragment : FragmentBase, IViewFor<SandboxMixedTilesViewModel>
	{
		public SandboxMixedTilesViewModel ViewModel
		{
			get { return (SandboxMixedTilesViewModel)BaseViewModel; }
			set { BaseViewModel = value; }
		}

		object? IViewFor.ViewModel
		{
			get { return ViewModel; }
			set { ViewModel = (SandboxMixedTilesViewModel)value; }
		}

		public SandboxMixedTilesFragment()
		{
			PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
			StatusBarStyle      = VisualAppearance.Dark;
			Mode                = PageMode.Normal;
			AutoRevealPageTopBackgroundImage = false;

			UIFeatures = new[]
			{
				UIFeature.SectionedListView,
				UIFeature.ContextMenu
			};

			ViewModel = new SandboxMixedTilesViewModel();
		}

		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();
			// Null header lists are skipped, and InitView runs on the SynchronizationContext
			// captured when this method runs.
			valueObservables.Add(
				ViewModel
					.WhenAnyValue(vm => vm.PageHeaderItems)
					.WhereNotNull()
					.ObserveOn(SynchronizationContext.Current)
					.Subscribe(x =>
					{
						InitView();
					}));
		}

		protected override void OnFirstStart()
		{
			base.OnFirstStart();
			SetDefaultNavigationBarButtons();
			SetupRX();
		}

		private void InitView()
		{
			FillHeaderItems(ViewModel.PageHeaderItems, true);

			// Tapping row 2 stores IndexPath.FromRow(2); the flat index is passed through as the
			// row.
			RecyclerView = RecyclerViewFactory.Add(SafeView, index =>
			{
				ViewModel.SelectedListIndexPath = IndexPath.FromRow(index);
			},
			UIFeatures);
			RecyclerView.SetBackgroundColor(PageBackgroundColor);
		}
	}
}
