/*
 * Shows a sandbox page that lists haptic feedback options and plays the chosen one against the
 * page's view. The constructor sets the page styling and creates the view model. OnFirstStart adds
 * the default navigation buttons and then calls SetupRX. The subscription from
 * SetupRXValueObservables rebuilds the header and list through InitView whenever the view model's
 * PageHeaderItems becomes non-null. A tapped row's index is written back to the view model, and
 * OnListItemSelected turns the item's payload into one HapticUtils call.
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
	public class SandboxHapticFeedbackFragment : FragmentBase, IViewFor<SandboxHapticFeedbackViewModel>
	{
		public SandboxHapticFeedbackViewModel ViewModel
		{
			get { return (SandboxHapticFeedbackViewModel)BaseViewModel; }
			set { BaseViewModel = value; }
		}

		/// <summary>
		/// The explicit interface setter casts, so assigning an object of any other type throws
		/// InvalidCastException.
		/// </summary>
		object? IViewFor.ViewModel
		{
			get { return ViewModel; }
			set { ViewModel = (SandboxHapticFeedbackViewModel)value; }
		}

		public SandboxHapticFeedbackFragment()
		{
			PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
			StatusBarStyle      = VisualAppearance.Dark;
			Mode                = PageMode.Normal;
			AutoRevealPageTopBackgroundImage = false;

			UIFeatures = new[]
			{
				UIFeature.FlatListView,
				UIFeature.ContextMenu
			};

			// The view model is created here so that ViewModel is not null when
			// SetupRXValueObservables later calls WhenAnyValue on it.
			ViewModel = new SandboxHapticFeedbackViewModel();
		}

		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();
			// WhereNotNull drops null header lists. ObserveOn uses the SynchronizationContext that
			// is current when this method runs, so InitView runs on that context for each non-null
			// value.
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

			// The row callback converts a flat index into an IndexPath; tapping row 3 sets
			// SelectedListIndexPath to IndexPath.FromRow(3).
			RecyclerView = RecyclerViewFactory.Add(SafeView, index =>
			{
				ViewModel.SelectedListIndexPath = IndexPath.FromRow(index);
			},
			UIFeatures);
			RecyclerView.SetBackgroundColor(PageBackgroundColor);
		}

		/// <summary>
		/// Only two payload kinds trigger feedback: a HapticFeedbackTypes value or a string. Any
		/// other payload, and any value with no matching case, does nothing.
		/// </summary>
		protected override void OnListItemSelected(ListItemModel listItem)
		{
			if (listItem.Payload is HapticFeedbackTypes feedbackType)
			{
				switch (feedbackType)
				{
					case HapticFeedbackTypes.Success:
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.Notify.Success(SafeView);
						break;
					case HapticFeedbackTypes.Warning:
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.Notify.Warning(SafeView);
						break;
					case HapticFeedbackTypes.Error:
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.Notify.Error(SafeView);
						break;
				}					
			}
			else if (listItem.Payload is string stringPayload)
			{
				// The match is exact and case-sensitive, so "confirm" or " CONFIRM" falls through
				// without feedback.
				switch (stringPayload)
				{
					case "GESTURE_START":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.GestureStartFeedback(SafeView);
						break;
					case "GESTURE_END":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.GestureEndFeedback(SafeView);
						break;
					case "KEYBOARD_PRESS":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.KeyboardPressFeedback(SafeView);
						break;
					case "KEYBOARD_RELEASE":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.KeyboardReleaseFeedback(SafeView);
						break;
					case "KEYBOARD_TAP":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.KeyboardTapFeedback(SafeView);
						break;
					case "LONG_PRESS":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.LongPressFeedback(SafeView);
						break;
					case "REJECT":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.RejectFeedback(SafeView);
						break;
					case "CONFIRM":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.ConfirmFeedback(SafeView);
						break;
					case "CONTEXT_CLICK":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.ContextClickFeedback(SafeView);
						break;
					case "VIRTUAL_KEY_PRESS":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.VirtualKeyPressFeedback(SafeView);
						break;
					case "VIRTUAL_KEY_RELEASE":
						AlreTor.BLL.CurrentPlatform.Utilities.HapticUtils.VirtualKeyReleaseFeedback(SafeView);
						break;
				}
			}
		}
	}
}
