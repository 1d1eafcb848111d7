/*
 * Shows a quarantine list in a fragment. The constructors set page styling from the page mode and
 * build the view model from a scope plus either a flag or club and pool ids. On load, the fragment
 * adds a recycler view whose row taps set the view model's selected index path, then starts the
 * bookings command.
 */
using System;
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using System.Reactive;
using System.Reactive.Linq;
using Point = AlreTor.BLL.Geometry.Point;

namespace TALTENEX.Fodbold.Droid.AppUI.Quarantine
{
	public class QuarantinesFragment : FragmentBase, IViewFor<QuarantinesViewModel>
	{
		public new QuarantinesViewModel ViewModel
		{
			get => (QuarantinesViewModel)BaseViewModel;
			set => BaseViewModel = value;
		}

		object IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (QuarantinesViewModel)value;
		}

		/// <summary>
		/// Chains to the mode constructor first, so the styling is set before the view model is
		/// created.
		/// </summary>
		public QuarantinesFragment(PageMode mode, QuarantinesViewModel.QuarantineScope scope, bool isTALTENEX) : this(mode)
		{
			this.ViewModel = new QuarantinesViewModel(scope, isTALTENEX);
		}

		public QuarantinesFragment(PageMode mode, QuarantinesViewModel.QuarantineScope scope,int clubId, int poolId) : this(mode)
		{
			this.ViewModel = new QuarantinesViewModel(scope, clubId, poolId);
		}

		public QuarantinesFragment(PageMode mode)
		{
			this.Mode = mode;

			switch (Mode)
			{
				case PageMode.Normal:
					PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
					StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
					PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
					AdjustUIOnListViewScrolledSensitivity = 1.16f;
					break;

				case PageMode.PagerChild:
					PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
					break;

				default: break;
			}

			UIFeatures = new[] { UIFeature.FlatListView };
		}

		/// <summary>
		/// Leaves Mode and ViewModel unset; ViewDidLoad dereferences ViewModel, so one must be
		/// assigned before the view loads.
		/// </summary>
		public QuarantinesFragment()
		{
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			InitView();
			SetupRX();

			// ReactiveUI command observables are cold, so without Subscribe the bookings load
			// would not run.
			ViewModel.GetBookings.Execute().Subscribe();
		}

		private void InitView()
		{
			RecyclerView = RecyclerViewFactory.Add(SafeView, (indexPath) => ViewModel.SelectedListIndexPath = indexPath, UIFeatures);
		}
	}
}
